// Stand-in for the Unity engine: time, input, application, logging, and the plain components
// (sound, animation, sprites, camera, UI) that only keep what the scripts set on them.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode {
		Space
	}

	public static class Input {
		// The key pressed for this frame, named as Unity names keys.
		internal static string key;

		public static bool GetKeyDown(string name) {
			return key == name;
		}

		public static bool GetKeyDown(KeyCode code) {
			return key == code.ToString().ToLower();
		}
	}

	public static class Application {
		public static int loadedLevel;

		public static bool isWebPlayer {
			get { return false; }
		}

		// The old scene is destroyed and the host's builder makes it anew.
		public static void LoadLevel(int level) {
			SceneManager.Load(level);
		}

		public static void Quit() {
			SceneManager.quit = true;
		}

		public static void OpenURL(string url) {
			System.Console.WriteLine(url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end) {
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
			System.Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class Animator : Component {
		public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetTrigger(string name) {
			parameters[name] = true;
		}

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
	}

	public class Camera : Component {
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Color color = Color.white;
	}
}
