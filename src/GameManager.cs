using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	static bool helpShown = false;

	[System.Serializable]
	public class Wave {
		public GameObject spawnForTL;
		public GameObject spawnForTR;
		public GameObject spawnForBL;
		public GameObject spawnForBR;
	}

	private static GameManager _gm; // solely for the Instance property

	/// <summary>
	/// Looks the manager up lazily and caches it; it can still return null when no GameManager
	/// exists in the scene.
	/// </summary>
	public static GameManager Instance {
		get {
			// If gm is null, find one!
			// If there isn't one, ... then we might (probably are) in editor mode, and we're going to end up with an error!
			if (_gm == null)
				_gm = FindObjectOfType<GameManager>();

			return _gm;
		}
	}

	// The player's prefabbage
	public GameObject playerPrefab;
	private Transform playerInstance; // The player is dead if this is null
	private Transform playerBaseInstance;

	private int _score; // The number of coins the player has
	public int score {
		get {
			return _score; }
		// Only increases add to totalScore, so spending points never lowers the lifetime score.
		set {
			// Did we set the value higher?
			if (value > _score)
				totalScore += value - _score;
			_score = value;
		}
	}
	public int totalScore; // The total points awarded over the course of the game
	
	// The players view on scores, waves, etc
	public UnityEngine.UI.Text scoreText;
	public UnityEngine.UI.Text totalScoreText;
	public UnityEngine.UI.Text waveText;
	public Transform waveAnnouncer;
	public Transform waveCountdown;
	public Transform respawningTimer;
	
	public Transform spawnTopLeft;
	public Transform spawnTopRight;
	public Transform spawnBotLeft;
	public Transform spawnBotRight;
	
	public Camera mapCamera;
	public Transform map;
	
	public GameObject splashDamagePrefab; // A generic object we use for splash damage. Registered only on first load.
	
	private List<GameObject> activeSpawners;

	public Wave[] waves;
	public int currWave;
	private float waveStartTimer = 5;
	private float waveStartLeft = 5;

	public float maxHPs = 10;
	public float maxSpeed = 10;
	public float regenerationRate;

	public bool turretsFireMissiles;
	public float bulletBonusDamagePerc = 1;
	public float bulletBonusFireDamage;
	public bool chillBullets;

	public float slowZoneEffectiveness = 1;
	public float landMineEffectiveness = 1;
	public float firewallEffectiveness = 1;
	public float nukeDamage = 20;
	
	public Transform gameOverMenu;

	private GameObject bulletUpgradePrefab; // Targeter's bullet upgrade!
	
	/// <summary>
	/// Waves below this index are played once; later cycles repeat only the rest of the array.
	/// </summary>
	private int trainingWaves = 3; // Number of waves before we stop the training and make the enemies really hard

	private float respawnTimer;
	public int totalEnemiesKilled;
	private UnityEngine.UI.Text enemyStrengthText;

	public GameObject helpPanel;
	
	private bool cheated;

	// Use this for initialization
	void Start () {
		playerBaseInstance = GameObject.Find ("playerBase").transform;

		// Setting score first credits 100 to totalScore, so totalScore is reset after it.
		score = 100;
		totalScore = 0;

		// Create the player near the base
		SpawnPlayer(false);

		if (!helpShown)
			OpenHelp();
	}

	public void ExitGame() {
		if (Application.isWebPlayer) {
			Application.OpenURL("http://game-site.example/");
		} else {
			Application.Quit();
		}
	}

	public void SetPlayerBullet(GameObject bulletPrefab) {
		bulletUpgradePrefab = bulletPrefab;
		GameObject.Find("Player").GetComponent<ShootsBullets>().bulletPrefab = bulletPrefab; 
	}

	public void RestartGame() {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private void SpawnPlayer(bool lowerScore) {
		GameObject playerInst = (GameObject)Instantiate(playerPrefab, Vector2.zero, Quaternion.identity);
		playerInst.name = "Player";
		playerInstance = playerInst.transform;

		// Did we have an upgrade on the player? We need to reactivate that!
		if (bulletUpgradePrefab != null) {
			SetPlayerBullet(bulletUpgradePrefab);
		}

		// A respawn halves upgrade points, using integer division, so 7 becomes 3.
		if (lowerScore) {
			score = score / 2;

			if (score < 0)
				score = 0;
		}
	}

	public bool PlayerIsDead() {
		return playerInstance == null;
	}

	private void GameOver() {
		Pause();
		gameOverMenu.gameObject.SetActive(true);

		// Builds the end screen, then destroys all Health objects and bullets so nothing acts
		// behind the menu.
		string msg = "You killed <color=red>" + totalEnemiesKilled +
					"</color> enemies";
		msg += " and reached wave <color=green>" + (currWave+1) + "</color>, earning a ";
		msg += "total of <color=blue>" + totalScore + "</color> points before your base was destroyed.";
		gameOverMenu.Find("Text").GetComponent<UnityEngine.UI.Text>().text = msg;

		Health[] healths = FindObjectsOfType<Health>();
		foreach (Health h in healths) {
			Destroy(h.gameObject);
		}
		BulletBehaviour[] bbs = FindObjectsOfType<BulletBehaviour>();
		foreach (BulletBehaviour b in bbs) {
			Destroy(b.gameObject);
		}

	}

	// Update is called once per frame
	void Update () {
		totalScoreText.text = "Score: " + totalScore + (cheated ? " (cheated)" : "");
		scoreText.text = "Upgrade Points: " + score;
		waveText.text = "Wave: " + (currWave+1);

		// GameOver runs before the pause check, so it is called again every frame once the base is
		// gone.
		if (playerBaseInstance == null)
			GameOver();

		// A timeScale of zero covers the help panel and game over, so the timers below stop as
		// well.
		if (Time.timeScale == 0)
			return; // Paused! Don't logic!

		if (playerInstance == null && playerBaseInstance != null) {
			// Player is dead, do respawn timer stuffs
			if (respawnTimer <= 0)
				respawnTimer = 3.1f;

			respawnTimer -= Time.deltaTime;

			respawningTimer.gameObject.SetActive(true);
			respawningTimer.GetComponent<UnityEngine.UI.Text>().text = "Respawning in " + respawnTimer.ToString("f0") + "...";

			// Do Shake effects on 3,2,1
			if (respawnTimer < 3 && respawnTimer + Time.deltaTime >= 3)
				respawningTimer.GetComponent<Animator>().SetTrigger("Shake");
			if (respawnTimer < 2 && respawnTimer + Time.deltaTime >= 2)
				respawningTimer.GetComponent<Animator>().SetTrigger("Shake");
			if (respawnTimer < 1 && respawnTimer + Time.deltaTime >= 1)
				respawningTimer.GetComponent<Animator>().SetTrigger("Shake");

			if (respawnTimer <= 0) {
				respawningTimer.gameObject.SetActive(false);
				SpawnPlayer(true);
			}
		}

		// Do wave countdown
		if (waveStartLeft > 0) {
			waveStartLeft -= Time.deltaTime;

			waveCountdown.gameObject.SetActive(true);
			if (enemyStrengthText == null)
				enemyStrengthText = waveCountdown.Find("Enemy Strength").GetComponent<UnityEngine.UI.Text>();

			enemyStrengthText.text = "Enemy Strength is at " + (DifficultyExponential()*100).ToString("f0") + "%";

			waveCountdown.GetComponent<UnityEngine.UI.Text>().text = "Next Wave In " + waveStartLeft.ToString("f0") + "...";
			
			if (waveStartLeft <= 0) {
				waveCountdown.gameObject.SetActive(false);

				// Show a wave announcer!
				waveAnnouncer.gameObject.SetActive(true);
				waveAnnouncer.GetComponent<UnityEngine.UI.Text>().text = "Wave " + (currWave+1);
				waveAnnouncer.GetComponent<Animator>().SetTrigger("WaveOn");

				// Animate the camera & map
				mapCamera.GetComponent<Animator>().SetTrigger("WaveOn");
				map.GetComponent<Animator>().SetTrigger("WaveOn");

				StartWave();
			}
		} else {
			// See if all our active spawners are dead
			bool aliveSpawners = false;
			// activeSpawners is only assigned in StartWave, so this branch relies on the countdown
			// having run first.
			foreach (GameObject spawn in activeSpawners) {
				if (spawn != null) {
					aliveSpawners = true;
					break;
				}
			}

			if (!aliveSpawners) {
				// We're all dead! Next wave!
				waveStartLeft = waveStartTimer;
				currWave ++;
			}
		}
	}

	public float DifficultyExponential() {
		// Grows 10% per wave: wave index 5 gives 1.1^5, about 1.61.
		return Mathf.Pow (1.1f, Instance.currWave);
	}

	public float DifficultyMultiplier() {
		return 1 + 0.05f * Instance.currWave;
	}

	private void StartWave() {
		if (playerBaseInstance == null)
			return;

		int waveIndex = currWave;

		if (currWave >= waves.Length) {
			// Past the last wave the index loops over the non-training waves: with 6 waves and 3
			// training, currWave 7 maps to 3 + 4 % 3 = 4.
			waveIndex = trainingWaves + (currWave-trainingWaves) % (waves.Length - trainingWaves);
		}

		activeSpawners = new List<GameObject>();
		if (waves[waveIndex].spawnForTL != null) {
			activeSpawners.Add((GameObject)Instantiate(waves[waveIndex].spawnForTL, spawnTopLeft.transform.position, spawnTopLeft.transform.rotation));
		}
		if (waves[waveIndex].spawnForTR != null) {
			activeSpawners.Add((GameObject)Instantiate(waves[waveIndex].spawnForTR, spawnTopRight.transform.position, spawnTopRight.transform.rotation));
		}
		if (waves[waveIndex].spawnForBL != null) {
			activeSpawners.Add((GameObject)Instantiate(waves[waveIndex].spawnForBL, spawnBotLeft.transform.position, spawnBotLeft.transform.rotation));
		}
		if (waves[waveIndex].spawnForBR != null) {
			activeSpawners.Add((GameObject)Instantiate(waves[waveIndex].spawnForBR, spawnBotRight.transform.position, spawnBotRight.transform.rotation));
		}
	}

	// Checks for everything within a certain radius and deals damage to it
	public void DoSplashDamage(Vector2 pos, float radius, float damage, bool isBurnDamage, int layerMask) {
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(pos, radius, layerMask);
		foreach (Collider2D col in hitColliders) {
			Health h = col.GetComponent<Health>();
			if (h != null) {
				// Only layer 0 blocks the line, so something behind a default-layer collider takes
				// no splash.
				RaycastHit2D r = Physics2D.Linecast(pos, col.transform.position, 1);
				if (r.collider == null) {
					h.TakeDamage(damage, isBurnDamage);
				}
			}
		}

		GameObject newSplashDamageObject = (GameObject)Instantiate(splashDamagePrefab, pos, Quaternion.identity);
		// The effect object is scaled to the radius, so its prefab is assumed to have unit size.
		newSplashDamageObject.transform.localScale = Vector3.one * radius;
	}

	public void Pause() {
		Time.timeScale = 0;
	}

	public void Unpause() {
		Time.timeScale = 1;
	}

	public void OpenHelp() {
		helpPanel.SetActive(true);
		Pause();
	}

	public void CloseHelp() {
		helpPanel.SetActive(false);
		Unpause();
	}

	public void DoCheat() {
		score += 1000;
		cheated = true;
	}
}
