// The game's jobs, played through the host's own scene and input (example/) on the Unity stand-in.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in keeps its scene in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each [Fact], so the constructor reloads the scene before every
/// test. The scene lives in statics, so the tests rely on running one at a time.
/// </summary>
public class GameTests {

	/// <summary>
	/// Holds the GameManager of the scene loaded for this test. After "Restart" it still points at
	/// the old instance, which RestartLoadsAgainAndExitQuits checks with NotSame.
	/// </summary>
	readonly GameManager gm;

	public GameTests() {
		// RunFrame sets deltaTime to seconds * Time.timeScale, and a test can end with time paused
		// at 0, as BaseDestroyedEndsTheGame does. Resetting the scale first keeps one test's pause
		// out of the next test's load.
		Time.timeScale = 1;
		Scene.Load();
		gm = GameManager.Instance;
	}

	static string Run(float seconds) {
		// Invariant culture keeps 0.3 written as "0.3" rather than "0,3" under a comma-decimal
		// culture. The returned text is what the tests search for HUD lines.
		return Scene.Enter(seconds.ToString(CultureInfo.InvariantCulture));
	}

	static GameObject Spawn(GameObject prefab, float x, float y) {
		// Instantiate hands back an Object, so the clone is cast to GameObject. The z coordinate
		// is always 0.
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	static T[] All<T>() where T : Object {
		return Object.FindObjectsOfType<T>();
	}

	static Health Find(string name) {
		// Throws if nothing of that name is found, because GetComponent is then called on null.
		return GameObject.Find(name).GetComponent<Health>();
	}

	GameObject Generator {
		// The prefab the first wave spawns. The tests place it at x = 100, far from the base, so
		// its monsters can be told apart from the others by x > 50.
		get { return gm.waves[0].spawnForTL; }
	}

	GameObject Monster {
		get { return Generator.GetComponent<MonsterGenerator>().monsterPrefab; }
	}

	static GameObject PlayerBullet {
		// Read from the player on each use, so it follows weapon purchases. The weapon tests
		// compare it with Assert.Same.
		get { return GameObject.Find("Player").GetComponent<ShootsBullets>().bulletPrefab; }
	}

	// A monster with 100 hps, past its first 0.25 s of invulnerability.
	Health Target(float x, float y) {
		Health h = Spawn(Monster, x, y).GetComponent<Health>();
		// One 0.3 s frame outlasts the 0.25 s invulnerability of a new Health. The monster moves
		// during that frame, so its health and position are set back afterwards.
		Run(0.3f);
		h.hps = 100;
		h.transform.position = new Vector3(x, y, 0);
		return h;
	}

	// No gun fires but the test's own bullets.
	static void Disarm() {
		// Only the ShootsBullets components go, not their objects. The player, the turret and the
		// monsters stay in the scene as targets.
		foreach (ShootsBullets s in All<ShootsBullets>())
			Object.Destroy(s);
	}

	static BulletBehaviour Shoot(GameObject bullet, Vector2 at) {
		BulletBehaviour b = Spawn(bullet, at.x, at.y).GetComponent<BulletBehaviour>();
		// The bullet gets one frame to move and hit. The returned reference compares equal to null
		// if the hit destroyed it.
		Run(Scene.Frame);
		return b;
	}

	[Fact]
	public void StartShowsHelpAndPausesUntilClosed() {
		Assert.Equal(100, gm.score);
		Assert.Equal(0, gm.totalScore);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Contains("Help:", Scene.Screen());
		// The help screen pauses the game until "Close Help" is entered.
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("Help:", Scene.Enter("Close Help"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudShowsScoresAndCheat() {
		Scene.Enter("Close Help");
		Scene.Enter("Cheat");
		// The HUD is read after one frame, so it shows the cheated score.
		string screen = Run(Scene.Frame);
		Assert.Contains("Score: 1000 (cheated) | Upgrade Points: 1100 | Wave: 1", screen);
	}

	[Fact]
	public void WavesCountDownSpawnAtCornersAndLoopPastTheTable() {
		Scene.Enter("Close Help");
		// One second into the first countdown it reads 4. Another 4.1 s in a single frame ends it,
		// because 1 + 4.1 = 5.1 s.
		Assert.Contains("Next Wave In 4... | Enemy Strength is at 100%", Run(1));
		Assert.Contains("| Wave 1", Run(4.1f));
		Assert.Equal(new[] { "(-12.0, 8.0)" }, All<MonsterGenerator>().Select(g => ((Vector2)g.transform.position).ToString()));
		foreach (MonsterGenerator g in All<MonsterGenerator>())
			g.GetComponent<Health>().Die();
		// Two frames let the wave notice that its last generator has died and move currWave on to
		// 1. The next countdown then starts at 5, with strength up 10%.
		Run(2 * Scene.Frame);
		Assert.Equal(1, gm.currWave);
		Assert.Contains("Next Wave In 5... | Enemy Strength is at 110%", Run(Scene.Frame));

		// Wave 6 of 5: loops over the two non-training waves, to the fourth (bottom corners)
		gm.currWave = 5;
		// 5.1 s passes the five-second countdown within one frame.
		Run(5.1f);
		Assert.Equal(new[] { -8f, -8f }, All<MonsterGenerator>().Select(g => g.transform.position.y));
	}

	[Fact]
	public void GeneratorsSpawnMonstersThatWalkOnTheBaseSlowerWhenChilled() {
		Scene.Enter("Close Help");
		Spawn(Generator, 100, 0);
		Run(Scene.Frame);
		// The generator at x = 100 has made its first pair of monsters after one frame. Twenty
		// seconds later it has made all three pairs: 3 × 2 = 6.
		Assert.Equal(2, All<MonsterBehaviour>().Count(m => m.transform.position.x > 50));
		Run(20);
		MonsterBehaviour[] monsters = All<MonsterBehaviour>().Where(m => m.transform.position.x > 50).ToArray();
		Assert.Equal(6, monsters.Length);

		gm.slowZoneEffectiveness = 0.5f;
		monsters[0].chillTime = 2;
		float chilled = monsters[0].transform.position.x, walking = monsters[1].transform.position.x;
		Run(1);
		// With slowZoneEffectiveness 0.5, the chilled monster covers half the distance of the
		// unchilled one in the same second. The comparison is to 2 decimals.
		Assert.Equal((walking - monsters[1].transform.position.x) / 2, chilled - monsters[0].transform.position.x, 2);
	}

	[Fact]
	public void ShootsAtNearestEnemyAtTheBulletsRate() {
		Scene.Enter("Close Help");
		// Without the turret, the player is the only gun. Counting bullets on layer 9 leaves out
		// anything else in the scene.
		Object.Destroy(GameObject.Find("Turret"));
		// The monster at distance 14 is nearer than the one at 14.5, so every shot goes straight
		// up. The 100 hps keep it alive for the whole 0.5 s, which yields 3 shots at velocity y =
		// 25.
		Spawn(Monster, 0, 14).GetComponent<Health>().hps = 100;
		Spawn(Monster, -14.5f, 0);
		Run(0.5f);
		BulletBehaviour[] shots = All<BulletBehaviour>().Where(b => b.gameObject.layer == 9).ToArray();
		Assert.Equal(3, shots.Length);
		Assert.All(shots, b => Assert.Equal(25, b.rigidbody2D.velocity.y, 2));
		Vector3 heading = shots[0].transform.rotation * new Vector3(0, 1, 0);
		Assert.Equal(0, heading.x, 3);
	}

	[Fact]
	public void MultiShotFansOutAndMissilesHome() {
		Scene.Enter("Close Help");
		Object.Destroy(GameObject.Find("Turret"));
		Scene.Enter("Multi-Shot");
		Spawn(Monster, 14, 0);
		Run(2 * Scene.Frame);
		float[] angles = All<BulletBehaviour>().Select(b => Mathf.Atan2(b.rigidbody2D.velocity.y, b.rigidbody2D.velocity.x) * Mathf.Rad2Deg).OrderBy(a => a).ToArray();
		// The fan is aimed at the monster on the +x axis (0 degrees), so its three bullets round
		// to -10, 0 and 10 degrees.
		Assert.Equal(new[] { -10f, 0f, 10f }, angles.Select(a => (float)System.Math.Round(a)));

		// Fired sideways past a target at 45 degrees: after 0.1 s straight, 0.1 s at 180 degrees a second
		Health target = Target(-100, 50);
		GameObject missile = GameObject.Find("Missiles").GetComponent<WeaponUpgradeButton>().bulletLevels[0];
		BulletBehaviour m = Spawn(missile, -103, 47).GetComponent<BulletBehaviour>();
		m.transform.rotation = Quaternion.Euler(0, 0, -90);
		m.rigidbody2D.velocity = new Vector2(10, 0);
		Run(0.2f);
		// 0.1 s of turning at 180 degrees a second gives 18 degrees, checked within 15 to 21. The
		// speed stays at 10.
		Assert.InRange(Mathf.Atan2(m.rigidbody2D.velocity.y, m.rigidbody2D.velocity.x) * Mathf.Rad2Deg, 15, 21);
		Assert.Equal(10, m.rigidbody2D.velocity.magnitude, 2);
	}

	[Fact]
	public void HitsSpendTheDamagePool() {
		Scene.Enter("Close Help");
		Health target = Target(-100, 50);
		target.hps = 3;
		BulletBehaviour piercing = Spawn(PlayerBullet, -100, 0).GetComponent<BulletBehaviour>();
		piercing.penetrates = true;
		piercing.damage = 5;
		piercing.transform.position = target.transform.position;
		Run(Scene.Frame);
		Assert.True(target == null);
		// The piercing bullet spends 3 of its 5 damage on a target with 3 hps, kills it, and flies
		// on with 2.
		Assert.Equal(2, piercing.damage);

		// Player bullets: bonus damage, fire and chill; a plain bullet is spent on its hit
		gm.bulletBonusDamagePerc = 2;
		gm.bulletBonusFireDamage = 10;
		gm.chillBullets = true;
		target = Target(-100, 80);
		target.hps = 3;
		MonsterBehaviour mb = target.GetComponent<MonsterBehaviour>();
		BulletBehaviour plain = Shoot(PlayerBullet, target.transform.position);
		Assert.True(plain == null);
		// One bonus-boosted hit takes 3 hps down to 1, and the fire bonus sets the target burning.
		Assert.Equal(1, target.hps, 2);
		Assert.True(target.IsBurning());
		// Up to 40 shots are allowed for a chill that may not land on every hit. Resetting hps
		// keeps the target alive between shots.
		for (int i = 0; i < 40 && mb.chillTime <= 0; i++) {
			target.hps = 100;
			Shoot(PlayerBullet, target.transform.position);
		}
		Assert.True(mb.chillTime > 0);

		// Enemy bullets grow with the difficulty
		gm.currWave = 2;
		GameObject enemyBullet = Monster.GetComponent<ShootsBullets>().bulletPrefab;
		Health player = Find("Player");
		Shoot(enemyBullet, player.transform.position);
		// At currWave 2 the enemy bullet takes 1.21 from the player's 10 hps. That is 1 × 1.1 ×
		// 1.1, matching 110% strength after one wave.
		Assert.Equal(10 - 1.21f, player.hps, 2);
	}

	[Fact]
	public void WallsStopBulletsUnlessIgnoredAndBlockSplash() {
		Scene.Enter("Close Help");
		// A wall stands at (6, 3), so a bullet spawned there is destroyed within the frame, while
		// the one with ignoreWallImpacts survives.
		BulletBehaviour stopped = Shoot(PlayerBullet, new Vector2(6, 3));
		Assert.True(stopped == null);
		BulletBehaviour through = Spawn(PlayerBullet, 6, 3).GetComponent<BulletBehaviour>();
		through.ignoreWallImpacts = true;
		Run(Scene.Frame);
		Assert.False(through == null);

		// A missile's last hit splashes the neighbours in sight, not the one behind the wall
		Disarm();
		Health target = Target(3.5f, 3), near = Target(2, 3), behind = Target(7.5f, 3);
		GameObject missile = GameObject.Find("Missiles").GetComponent<WeaponUpgradeButton>().bulletLevels[0];
		Spawn(missile, 3.5f, 3).GetComponent<BulletBehaviour>().splashRadius = 4;
		Run(Scene.Frame);
		// The target takes 2 from the hit and 2 from the splash. The neighbour 1.5 away takes only
		// the splash. The one 4 away lies inside the radius but behind the wall, so it takes
		// nothing.
		Assert.Equal(100 - 2 - 2, target.hps, 2);
		Assert.Equal(100 - 2, near.hps, 2);
		Assert.Equal(100, behind.hps, 2);
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
	}

	[Fact]
	public void DeathPaysCountsAndSpawns() {
		Scene.Enter("Close Help");
		Health generator = Spawn(Generator, 100, 0).GetComponent<Health>();
		Run(Scene.Frame);
		int monsters = All<MonsterBehaviour>().Length, bars = All<Healthbar>().Length;
		generator.Die();
		Run(Scene.Frame);
		// Its own 10, and 5 for each of the 3 x 2 monsters it makes, doubled
		Assert.Equal(100 + 10 + 5 * 3 * 2 * 2, gm.score);
		Assert.Equal(1, gm.totalEnemiesKilled);
		Assert.Equal(monsters + 1, All<MonsterBehaviour>().Length);
		Run(Scene.Frame);
		// The dead generator's health bar is gone only one frame after the death itself.
		Assert.Equal(bars - 1, All<Healthbar>().Length);

		// Two hits that kill in one frame pay and count once
		Health twice = Target(-100, 50);
		twice.hps = 1;
		int score = gm.score, kills = gm.totalEnemiesKilled;
		Spawn(PlayerBullet, -100, 50);
		Spawn(PlayerBullet, -100, 50);
		Run(Scene.Frame);
		// Both bullets land in the same frame, yet the kill pays 5 once and adds one kill.
		Assert.Equal(score + 5, gm.score);
		Assert.Equal(kills + 1, gm.totalEnemiesKilled);
	}

	[Fact]
	public void BurnHurtsOverTimeAndOnlyAStrongerBurnReplacesIt() {
		Scene.Enter("Close Help");
		Health target = Target(-100, 50);
		target.TakeDamage(10, true);
		target.TakeDamage(5, true);
		Run(1);
		// Of burns 10 and 5, only the 10 holds; it takes 1 hp in one second. After the stronger 20
		// replaces it, the next second takes 2, leaving 97.
		Assert.Equal(99, target.hps, 1);
		target.TakeDamage(20, true);
		Run(1);
		Assert.Equal(97, target.hps, 1);

		// The first 0.25 s of a new Health take no hits, burn aside
		Health fresh = Spawn(Monster, -100, 0).GetComponent<Health>();
		fresh.TakeDamage(1);
		// The monster prefab starts at 3 hps, and the blow inside its first 0.25 s leaves them
		// untouched.
		Assert.Equal(3, fresh.hps);
	}

	[Fact]
	public void PlayerUpgradesHealthBarAndCameraShake() {
		Scene.Enter("Close Help");
		Health player = Find("Player");
		Healthbar bar = All<Healthbar>().First(b => b.target == player.transform);
		Scene.Enter("UpgradeMaxHPs");
		Run(Scene.Frame);
		Assert.Equal(15, player.initHPs);
		Assert.Equal(15, player.hps);
		// The bar stays hidden while the player's health is full.
		Assert.False(bar.GetComponent<SpriteRenderer>().enabled);

		Run(0.3f);
		player.TakeDamage(7.5f);
		Transform cam = GameObject.Find("Main Camera").transform;
		Run(Scene.Frame);
		Assert.NotEqual(0, cam.position.x);
		Assert.True(bar.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0.6f, bar.transform.localScale.x, 2);
		Assert.Equal(0.9f, bar.transform.position.y, 2);
		Run(0.5f);
		Assert.Equal(0, cam.position.x);

		gm.regenerationRate = 0.5f;
		Run(2);
		// Regeneration of 0.5 a second over 2 s lifts 7.5 to 8.5.
		Assert.Equal(8.5f, player.hps, 1);
	}

	[Fact]
	public void PlayerRespawnsWithHalfThePointsAndTheWeapon() {
		Scene.Enter("Close Help");
		Scene.Enter("Multi-Shot");
		gm.score = 75;
		Find("Player").Die();
		Assert.Contains("Respawning in 3...", Run(2 * Scene.Frame));
		Assert.True(gm.PlayerIsDead());
		Run(3.1f);
		Assert.False(gm.PlayerIsDead());
		// Respawning halves the score with integer division: 75 / 2 = 37.
		Assert.Equal(37, gm.score);
		Assert.NotNull(PlayerBullet.GetComponent<BulletMultiShot>());
	}

	[Fact]
	public void BaseDestroyedEndsTheGame() {
		Scene.Enter("Close Help");
		Spawn(Generator, 100, 0);
		Spawn(PlayerBullet, -100, 50);
		Run(2 * Scene.Frame);
		// The debug key kills every unit: the generator, its two monsters, the base; the generator leaves a monster
		Scene.Enter("[");
		string screen = Run(2 * Scene.Frame);
		// The stray bullet at (-100, 50) must be gone too once the game has ended.
		Assert.Contains("You killed <color=red>3</color> enemies and reached wave <color=green>1</color>, earning a total of <color=blue>80</color> points", screen);
		Assert.Empty(All<Health>());
		Assert.Empty(All<BulletBehaviour>());
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void UpgradeButtonsShowPriceAndSellOnlyWhenAffordable() {
		// The help is never closed in this test, so frames run with time paused; buttons still
		// respond.
		Run(Scene.Frame);
		Text nuke = GameObject.Find("UpgradeNuke").transform.Find("Text").GetComponent<Text>();
		Assert.Equal("Increase nuke damage to 40%. - $2000", nuke.text);
		Assert.Equal(Color.grey, nuke.transform.parent.GetComponent<Image>().color);
		// At a score of 100 the $2000 nuke upgrade is refused, so nukeDamage stays at 20.
		Scene.Enter("UpgradeNuke");
		Assert.Equal(20, gm.nukeDamage);

		// Each button takes its price and raises its own upgrade; spending never lowers totalScore
		string[,] upgrades = {
			{ "UpgradeFirewall", "firewallEffectiveness", "150", "0.5" }, { "UpgradeLandMines", "landMineEffectiveness", "200", "0.1" },
			{ "UpgradeMaxHPs", "maxHPs", "100", "5" }, { "UpgradeMaxSpeed", "maxSpeed", "250", "2" },
			{ "UpgradeNuke", "nukeDamage", "2000", "20" }, { "UpgradeRegen", "regenerationRate", "100", "0.1" },
			{ "UpgradeSlowZone", "slowZoneEffectiveness", "200", "0.1" } };
		gm.score = 5000;
		int total = gm.totalScore;
		for (int i = 0; i < upgrades.GetLength(0); i++) {
			// Reflection reads each named public float field of GameManager before and after its
			// button is entered.
			FieldInfo field = typeof(GameManager).GetField(upgrades[i, 1]);
			float before = (float)field.GetValue(gm);
			int score = gm.score;
			Scene.Enter(upgrades[i, 0]);
			Assert.Equal(score - int.Parse(upgrades[i, 2]), gm.score);
			Assert.Equal(before + float.Parse(upgrades[i, 3], CultureInfo.InvariantCulture), (float)field.GetValue(gm), 3);
		}
		Assert.Equal(total, gm.totalScore);
		Run(Scene.Frame);
		Assert.Equal(Color.white, GameObject.Find("UpgradeMaxHPs").GetComponent<Image>().color);

		// Turret missiles sell once: the button goes
		Scene.Enter("UpgradeTurretMissiles");
		Run(Scene.Frame);
		Assert.True(gm.turretsFireMissiles);
		// The seven prices total 3000, leaving 5000 - 3000 = 2000. The $500 turret missiles then
		// leave 1500.
		Assert.Equal(2000 - 500, gm.score);
		Assert.Null(GameObject.Find("UpgradeTurretMissiles"));
		Assert.DoesNotContain("Your turrets now fire missiles!", Scene.Screen());
	}

	[Fact]
	public void WeaponButtonsBuyTiersAndSwitch() {
		Scene.Enter("Close Help");
		Text multi = GameObject.Find("Multi-Shot").transform.Find("Text").GetComponent<Text>();
		WeaponUpgradeButton multiShot = GameObject.Find("Multi-Shot").GetComponent<WeaponUpgradeButton>();
		gm.score = 200;
		Scene.Enter("Multi-Shot");
		Assert.Equal(150, gm.score);
		// The first tier costs 50 (200 down to 150) and becomes the player's bullet prefab.
		Assert.Same(multiShot.bulletLevels[0], PlayerBullet);
		Run(Scene.Frame);
		Assert.Equal("<color=green>Current:</color> Multi-Shot 2 - $100", multi.text);
		Scene.Enter("Multi-Shot");
		Scene.Enter("Multi-Shot");
		// The second tier costs 100. The third press buys nothing, so the score stays at 50.
		Assert.Equal(50, gm.score);
		Assert.Same(multiShot.bulletLevels[1], PlayerBullet);
		Assert.Contains("MAXED!", Run(Scene.Frame));

		Scene.Enter("Missiles");
		Run(Scene.Frame);
		// Missiles cost the last 50. The Multi-Shot button then offers a switch back to the tier
		// already owned.
		Assert.Equal(0, gm.score);
		Assert.Equal("<color=red>Switch to:</color> Multi-Shot 2 - $100", multi.text);
		Assert.Same(GameObject.Find("Missiles").GetComponent<WeaponUpgradeButton>().bulletLevels[0], PlayerBullet);

		gm.score = 100;
		Find("Player").Die();
		Run(Scene.Frame);
		Scene.Enter("Multi-Shot");
		// The score stays at 100 when Multi-Shot is entered one frame after the player's death.
		Assert.Equal(100, gm.score);
	}

	[Fact]
	public void UpgradeWindowOpensOnSpaceAndPausesOnlyWhileOpen() {
		Scene.Enter("Close Help");
		Animator window = GameObject.Find("Upgrade Window").GetComponent<Animator>();
		Scene.Enter("space");
		Assert.True(window.parameters["Open"]);
		Scene.Enter("PauseTime");
		Assert.Equal(0, Time.timeScale);
		Scene.Enter("space");
		Assert.False(window.parameters["Open"]);
		Assert.Equal(1, Time.timeScale);
		Scene.Enter("PauseTime");
		// PauseTime pauses only while the window is open. Closing the window restores the scale to
		// 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DefencesMineFirewallAndTurrets() {
		Scene.Enter("Close Help");
		Assert.Equal(1, DefensiveBuilding.count);
		Health mined = Spawn(Monster, -6, 3).GetComponent<Health>();
		mined.hps = 100;
		// The monster at (-6, 3) sets off the mine, which is still there at 0.9 s and gone by 1.1
		// s, leaving the monster burning.
		Run(0.9f);
		Assert.NotNull(GameObject.Find("Land Mine"));
		Run(0.2f);
		Assert.Null(GameObject.Find("Land Mine"));
		Assert.True(mined.IsBurning());

		GameObject turret = GameObject.Find("Turret");
		Assert.NotSame(turret.GetComponent<MissileUpgradeChecker>().missilePrefab, turret.GetComponent<ShootsBullets>().bulletPrefab);
		gm.turretsFireMissiles = true;
		GameObject missile = turret.GetComponent<MissileUpgradeChecker>().missilePrefab;
		Run(Scene.Frame);
		// One frame after turretsFireMissiles is set, the turret's bullet prefab becomes the
		// missile and the checker removes itself.
		Assert.Same(missile, turret.GetComponent<ShootsBullets>().bulletPrefab);
		Assert.Null(turret.GetComponent<MissileUpgradeChecker>());

		// The firewall burns what is inside it every frame, and lets go of what walks out
		Disarm();
		Health burnt = Spawn(Monster, 6, -5).GetComponent<Health>();
		burnt.hps = 100;
		Run(Scene.Frame);
		Assert.True(burnt.IsBurning());
		// Thirteen seconds let the monster walk out of the firewall at (6, -5) and its burn run
		// out.
		Run(13);
		Assert.False(burnt.IsBurning());

		Object.Destroy(turret);
		Run(Scene.Frame);
		// Destroying the turret, the one defensive building counted at the start, takes the count
		// back to 0.
		Assert.Equal(0, DefensiveBuilding.count);
	}

	[Fact]
	public void WaypointsLinkInSightAndDropDestroyedOnes() {
		Waypoint north = GameObject.Find("Waypoint N").GetComponent<Waypoint>();
		Assert.Equal(new[] { "Waypoint W", "Waypoint E" }, north.GetNeighbours().Select(w => w.name));
		Object.Destroy(GameObject.Find("Waypoint W"));
		Run(Scene.Frame);
		// A destroyed waypoint drops out of its neighbours' lists after one frame.
		Assert.Equal(new[] { "Waypoint E" }, north.GetNeighbours().Select(w => w.name));
	}

	[Fact]
	public void RestartLoadsAgainAndExitQuits() {
		Scene.Enter("Close Help");
		Scene.Enter("Multi-Shot");
		Scene.Enter("Restart");
		Assert.NotSame(gm, GameManager.Instance);
		Assert.Equal(100, GameManager.Instance.score);
		// The static weapon choice is null again after the reload, although Multi-Shot was bought
		// before it.
		Assert.Null(typeof(WeaponUpgradeButton).GetField("currentWeaponUpgradeType", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
		Scene.Enter("Exit");
		Assert.True(SceneManager.quit);
	}

	[Fact]
	public void TurretTopUndoesItsParentAndMonstersLeaveTrails() {
		Transform top = GameObject.Find("Turret Top").transform;
		top.parent.rotation = Quaternion.Euler(0, 0, 90);
		Run(Scene.Frame);
		// Time is still paused by the help here, yet after one frame the top's world up vector
		// points along +x, even though its parent has turned 90 degrees.
		Assert.Equal(1, (top.rotation * new Vector3(0, 1, 0)).x, 3);

		Scene.Enter("Close Help");
		Spawn(Monster, 100, 0);
		// Thirty seconds of walking leave at least one trail clone behind the monster.
		Run(30);
		Assert.NotNull(GameObject.Find("Trail(Clone)"));
	}
}
