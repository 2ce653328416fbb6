// Stand-in for the Unity engine: the scene and the player loop, and the few calls the host
// (example/) makes in the engine's place: build the scene, keep prefabs out of it, run a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool loading;

		// Host: builds the scene; Application.LoadLevel calls it again.
		public static System.Action builder;
		// Host: set by Application.Quit.
		public static bool quit;

		// Host: keeps a built object out of the scene, as a prefab to instantiate.
		public static GameObject Prefab(GameObject g) {
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Prefab(child.gameObject);
			return g;
		}

		internal static IEnumerable<T> Live<T>() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		internal static void Load(int level) {
			foreach (GameObject g in objects.ToArray())
				DestroyNow(g);
			destroyQueue.Clear();
			Application.loadedLevel = level;
			loading = true;
			builder();
			loading = false;
			List<MonoBehaviour> built = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in built)
				b.Send("Awake");
			foreach (MonoBehaviour b in built)
				b.Send("OnLevelWasLoaded", level);
		}

		// Host: one frame of the player loop, with a key pressed for it.
		public static void RunFrame(float seconds, string key = null) {
			Time.deltaTime = seconds * Time.timeScale;
			Input.key = key;
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started) {
					b.started = true;
					b.Send("Start");
				}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && b.gameObject.activeInHierarchy)
					b.Send("Update");
			Physics2D.Step();
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Input.key = null;
		}

		// OnDestroy is sent before the object compares equal to null; children go along.
		static void DestroyNow(Object o) {
			if (o.destroyed)
				return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray())
					DestroyNow(c);
				g.transform.SetParent(null);
				objects.Remove(g);
			} else {
				(o as MonoBehaviour)?.Send("OnDestroy");
				((Component)o).gameObject.components.Remove((Component)o);
			}
			o.destroyed = true;
		}
	}
}
