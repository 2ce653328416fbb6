// The host: does the engine's part for the game's scripts. It builds the scene as the game's scene
// would hold it, runs frames of the Unity stand-in (stubs/UnityEngine) and passes typed input on.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scene.Load();
System.Console.WriteLine(Scene.Screen());
string line;
while (!SceneManager.quit && (line = System.Console.ReadLine()) != null)
	System.Console.WriteLine(Scene.Enter(line));

public static class Scene {

	public const float Frame = 1 / 60f;

	// What each button of the game's UI calls.
	static readonly Dictionary<string, System.Action> buttons = new Dictionary<string, System.Action> {
		["Close Help"] = () => GameManager.Instance.CloseHelp(),
		["Open Help"] = () => GameManager.Instance.OpenHelp(),
		["Pause"] = () => GameManager.Instance.Pause(),
		["Unpause"] = () => GameManager.Instance.Unpause(),
		// The new scene gets its first frame before anything can be clicked again
		["Restart"] = () => { GameManager.Instance.RestartGame(); SceneManager.RunFrame(Frame); },
		["Exit"] = () => GameManager.Instance.ExitGame(),
		["Cheat"] = () => GameManager.Instance.DoCheat(),
		["Toggle"] = () => Object.FindObjectOfType<UpgradeWindow>().Toggle(),
		["PauseTime"] = () => Object.FindObjectOfType<UpgradeWindow>().PauseTime(),
	};

	public static void Load() {
		SceneManager.builder = Build;
		Application.LoadLevel(0);
		SceneManager.RunFrame(Frame);
	}

	// A number runs that many seconds, a key is pressed for one frame, a name clicks that button.
	public static string Enter(string line) {
		line = line.Trim();
		GameObject upgrade = GameObject.Find(line);
		if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			for (int i = 0; i < System.Math.Round(seconds / Frame); i++)
				SceneManager.RunFrame(Frame);
		} else if (line == "space" || line == "[") {
			SceneManager.RunFrame(Frame, line);
		} else if (buttons.ContainsKey(line)) {
			buttons[line]();
		} else if (upgrade != null && upgrade.GetComponent<UpgradeButton>() != null) {
			upgrade.GetComponent<UpgradeButton>().Clicked();
		} else if (upgrade != null && upgrade.GetComponent<WeaponUpgradeButton>() != null) {
			upgrade.GetComponent<WeaponUpgradeButton>().Clicked();
		} else {
			return "Unknown input: " + line;
		}
		return Screen();
	}

	// Every active UI text, then every living Health.
	public static string Screen() {
		IEnumerable<string> texts = Object.FindObjectsOfType<Text>().Select(t => t.text);
		IEnumerable<string> healths = Object.FindObjectsOfType<Health>().Select(h =>
			h.name + " " + h.hps.ToString("f1") + " / " + h.initHPs.ToString("f1") + " " + (Vector2)h.transform.position);
		return string.Join(" | ", texts) + "\n" + string.Join("\n", healths);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, int layer = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		g.layer = layer;
		if (parent != null)
			g.transform.SetParent(parent.transform);
		return g;
	}

	static void Body(GameObject g, float radius, bool isTrigger, bool moves) {
		CircleCollider2D c = g.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = isTrigger;
		if (moves)
			g.AddComponent<Rigidbody2D>();
	}

	static Text Label(string name, string text, GameObject parent = null, bool active = true) {
		GameObject g = Obj(name, 0, 0, 5, parent);
		g.SetActive(active);
		Text t = g.AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Health Life(GameObject g, float hps, int pointValue, GameObject healthBar) {
		Health h = g.AddComponent<Health>();
		h.initHPs = hps;
		h.pointValue = pointValue;
		h.hasHealthBar = healthBar != null;
		h.healthBar = healthBar;
		return h;
	}

	static void Gun(GameObject g, GameObject bullet, float range) {
		ShootsBullets s = g.AddComponent<ShootsBullets>();
		s.bulletPrefab = bullet;
		s.range = range;
	}

	static BulletBehaviour Bullet(string name, int layer, float damage, float perSecond, float speed, GameObject parent = null) {
		GameObject g = Obj(name, 0, 0, layer, parent);
		Body(g, 0.2f, true, true);
		BulletBehaviour b = g.AddComponent<BulletBehaviour>();
		b.damage = damage;
		b.bulletsPerSecond = perSecond;
		b.bulletSpeed = speed;
		return b;
	}

	static GameObject Missile(float damage, GameObject splash) {
		BulletBehaviour b = Bullet("Missile", 9, damage, 2, 10);
		b.homingTurnSpeed = 180;
		b.splashRadius = 2;
		b.splashDamage = damage;
		b.debris = splash;
		return SceneManager.Prefab(b.gameObject);
	}

	static GameObject MultiShot(int count) {
		GameObject g = Obj("Multi-Shot", 0, 0, 9);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<BulletMultiShot>().spread = 10;
		for (int i = 0; i < count; i++)
			Bullet("Bullet", 9, 1, 4, 25, g);
		return SceneManager.Prefab(g);
	}

	static void Button<T>(GameObject window) where T : Component, new() {
		GameObject g = Obj(typeof(T).Name, 0, 0, 5, window);
		g.AddComponent<Image>();
		g.AddComponent<T>();
		Label("Text", "", g);
	}

	static void WeaponButton(GameObject window, string weapon, params GameObject[] tiers) {
		GameObject g = Obj(weapon, 0, 0, 5, window);
		g.AddComponent<Image>();
		WeaponUpgradeButton w = g.AddComponent<WeaponUpgradeButton>();
		w.weaponTypeName = weapon;
		w.bulletLevels = tiers;
		Label("Text", "", g);
	}

	// Layers: 8 the player's side, 9 its bullets, 10 enemies, 11 their bullets, 12 traps, 5 UI.
	public static void Build() {
		GameObject cam = Obj("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<ShakeTracker>();

		// Prefabs
		GameObject healthBar = SceneManager.Prefab(Obj("Healthbar"));
		healthBar.AddComponent<SpriteRenderer>();
		healthBar.AddComponent<Healthbar>();
		GameObject splash = SceneManager.Prefab(Obj("Splash"));
		splash.AddComponent<SpriteRenderer>();
		GameObject trail = SceneManager.Prefab(Obj("Trail"));
		trail.AddComponent<SpriteRenderer>();
		GameObject bullet = SceneManager.Prefab(Bullet("Bullet", 9, 1, 5, 25).gameObject);
		GameObject missile = Missile(2, splash);
		GameObject enemyBullet = SceneManager.Prefab(Bullet("Enemy Bullet", 11, 1, 1, 8).gameObject);

		GameObject player = SceneManager.Prefab(Obj("Player", 0, 0, 8));
		Life(player, 10, 0, healthBar);
		Gun(player, bullet, 15);
		Body(player, 0.5f, false, false);

		GameObject monster = SceneManager.Prefab(Obj("Monster", 0, 0, 10));
		Life(monster, 3, 5, null).debris = splash;
		monster.AddComponent<MonsterBehaviour>().speed = 1;
		Gun(monster, enemyBullet, 4);
		monster.AddComponent<LeavesTrail>().itemPrefab = trail;
		Body(monster, 0.5f, false, true);

		GameObject generator = SceneManager.Prefab(Obj("Generator", 0, 0, 10));
		Health gh = Life(generator, 20, 10, healthBar);
		gh.spawnOnDeath = monster;
		gh.numToSpawn = 1;
		MonsterGenerator mg = generator.AddComponent<MonsterGenerator>();
		mg.monsterPrefab = monster;
		mg.numSpawns = 3;
		mg.monsterPerSpawn = 2;
		Body(generator, 1, false, false);

		// The upgrade window starts before the manager, so its MakeSmall doesn't undo the help's pause
		GameObject window = Obj("Upgrade Window", 0, 0, 5);
		window.AddComponent<Animator>();
		window.AddComponent<UpgradeWindow>();
		window.AddComponent<UpgradeManager>();
		Button<UpgradeFirewall>(window);
		Button<UpgradeLandMines>(window);
		Button<UpgradeMaxHPs>(window);
		Button<UpgradeMaxSpeed>(window);
		Button<UpgradeNuke>(window);
		Button<UpgradeRegen>(window);
		Button<UpgradeSlowZone>(window);
		Button<UpgradeTurretMissiles>(window);
		WeaponButton(window, "Multi-Shot", MultiShot(3), MultiShot(5));
		WeaponButton(window, "Missiles", missile, Missile(4, splash));

		GameObject playerBase = Obj("playerBase", 0, -2, 8);
		Life(playerBase, 10, 0, healthBar);
		Body(playerBase, 1, false, false);

		GameManager gm = Obj("GameManager").AddComponent<GameManager>();
		gm.playerPrefab = player;
		gm.totalScoreText = Label("Score", "");
		gm.scoreText = Label("Upgrade Points", "");
		gm.waveText = Label("Wave", "");
		gm.waveAnnouncer = Label("Wave Announcer", "", null, false).transform;
		gm.waveAnnouncer.gameObject.AddComponent<Animator>();
		gm.waveCountdown = Label("Wave Countdown", "", null, false).transform;
		Label("Enemy Strength", "", gm.waveCountdown.gameObject);
		gm.respawningTimer = Label("Respawning Timer", "", null, false).transform;
		gm.respawningTimer.gameObject.AddComponent<Animator>();
		gm.mapCamera = Obj("Map Camera").AddComponent<Camera>();
		gm.mapCamera.gameObject.AddComponent<Animator>();
		gm.map = Obj("Map").transform;
		gm.map.gameObject.AddComponent<Animator>();
		gm.spawnTopLeft = Obj("Spawn TL", -12, 8).transform;
		gm.spawnTopRight = Obj("Spawn TR", 12, 8).transform;
		gm.spawnBotLeft = Obj("Spawn BL", -12, -8).transform;
		gm.spawnBotRight = Obj("Spawn BR", 12, -8).transform;
		gm.splashDamagePrefab = splash;
		gm.chillBullets = true; // Player hits chill monsters, as far as the Ice Patch upgrade slows them
		GameObject gameOver = Obj("Game Over Menu", 0, 0, 5);
		gameOver.SetActive(false);
		Label("Text", "", gameOver);
		gm.gameOverMenu = gameOver.transform;
		gm.helpPanel = Label("Help", "Help: monsters come in waves for your base. Kill them for points; space opens the upgrades.").gameObject;
		gm.waves = new GameManager.Wave[] {
			new GameManager.Wave { spawnForTL = generator },
			new GameManager.Wave { spawnForTL = generator, spawnForBR = generator },
			new GameManager.Wave { spawnForTL = generator, spawnForTR = generator, spawnForBL = generator },
			new GameManager.Wave { spawnForBL = generator, spawnForBR = generator },
			new GameManager.Wave { spawnForTL = generator, spawnForTR = generator, spawnForBL = generator, spawnForBR = generator },
		};

		// Defences
		GameObject turret = Obj("Turret", 3, 0, 8);
		Life(turret, 10, 0, healthBar);
		Gun(turret, bullet, 10);
		turret.AddComponent<MissileUpgradeChecker>().missilePrefab = missile;
		turret.AddComponent<DefensiveBuilding>();
		Body(turret, 0.5f, false, false);
		Obj("Turret Top", 3, 0, 8, turret).AddComponent<InvertParentRotate>();
		Obj("Land Mine", -6, 3, 12).AddComponent<LandMine>();
		Body(GameObject.Find("Land Mine"), 0.5f, true, false);
		Obj("Firewall", 6, -5, 12).AddComponent<Firewall>();
		Body(GameObject.Find("Firewall"), 1.5f, true, false);
		Body(Obj("Wall", 6, 3), 1, false, false);
		Obj("Waypoint N", 6, 5).AddComponent<Waypoint>();
		Obj("Waypoint S", 6, 1).AddComponent<Waypoint>();
		Obj("Waypoint W", 4, 3).AddComponent<Waypoint>();
		Obj("Waypoint E", 8, 3).AddComponent<Waypoint>();

		// Bullets pass their own side, each other and the traps
		int[,] ignored = { { 9, 8 }, { 9, 9 }, { 9, 11 }, { 9, 12 }, { 11, 10 }, { 11, 11 }, { 11, 12 } };
		for (int i = 0; i < ignored.GetLength(0); i++)
			Physics2D.IgnoreLayerCollision(ignored[i, 0], ignored[i, 1]);
	}
}
