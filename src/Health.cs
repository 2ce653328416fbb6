using UnityEngine;

public class Health : MonoBehaviour {

	public float initHPs = 1;
	public float hps = 1;
	public int pointValue = 1;

	public GameObject healthBar;
	private float burnDamage;
	private float burnBaseTime = 10;
	private float burnTime;

	public bool hasHealthBar;
		
	public GameObject spawnOnDeath;
	public int numToSpawn;
	public float deathVolume = 0.5f;
	public AudioClip deathSound;
	public AudioClip hurtSound;

	public GameObject debris;

	// This is to prevent all the enemies receiving multiple damage from the same bullet,
	// which is a bad thing when you fire a lot of bullets.
	private float invulTimer = 0.25f;
	// Destroy waits for the frame's end, so a second killing hit in the same frame must not die again.
	private bool dead;

	// Use this for initialization
	void Awake () {
		// Player max HPs can be upgraded
		if (gameObject.layer == 8) {
			initHPs = GameManager.Instance.maxHPs;
		}
		hps = initHPs;

		if (hasHealthBar) {
			GameObject hb = (GameObject)Instantiate(healthBar);
			hb.GetComponent<Healthbar>().target = transform;
		}
	}

	public bool IsBurning() {
		return burnTime > 0;
	}

	// Update is called once per frame
	void Update () {
		invulTimer -= Time.deltaTime;

		if (Input.GetKeyDown("[")) {
			Die ();
		}

		// Player might have gotten regeneration!
		if (gameObject.layer == 8) {
			// Player max HPs can be upgraded
			float amtAdded = GameManager.Instance.maxHPs - initHPs;
			initHPs = GameManager.Instance.maxHPs;
			hps += amtAdded;
		}

		if (burnTime > 0) {
			// Burn spreads its total over burnBaseTime; 10 burn over 10 seconds deals 1 per
			// second.
			float burnPerSecond = burnDamage / burnBaseTime;
			float delta = burnPerSecond * Time.deltaTime;

			burnTime -= Time.deltaTime;
			TakeDamage(delta, false, true);
		}

		if (gameObject.layer == 8) {
			hps += GameManager.Instance.regenerationRate * Time.deltaTime;
			if (hps > initHPs)
				hps = initHPs;
		}
	}

	public void TakeDamage(float amt, bool isNewBurnDamage = false, bool isExistingBurnDamage = false) {
		if (isNewBurnDamage) {
			// New burn only replaces the current one when it exceeds the remaining burn, so weaker
			// fire never shortens a stronger burn.
			if (burnDamage/burnBaseTime * burnTime < amt) {
				// We're going to replace the current burn damage with new burn damage
				burnDamage = amt;
				burnTime = burnBaseTime;
			}
		} else {
			if (invulTimer > 0)
				return;

			if (hurtSound != null && !isExistingBurnDamage) {
				AudioSource.PlayClipAtPoint(hurtSound, new Vector3(0,0,0), 0.25f);
			}
		
			// Shake the camera if the player is hurt
			if (this.name == "Player") {
				ShakeTracker.Instance.Bump();
			}
		
			hps -= amt;
			if (hps <= 0) {
				Die ();
			}
		}
	}

	public void Die() {
		if (dead)
			return;
		dead = true;

		MonsterGenerator mg = GetComponent<MonsterGenerator>();
		if (mg != null) {
			Health h = mg.monsterPrefab.GetComponent<Health>();
			if (h != null) {
				// A generator is also worth its whole output: monster value times spawns times
				// monsters per spawn, doubled.
				int addedValue = h.pointValue;
				// Now determine the true value
				addedValue *= mg.numSpawns * mg.monsterPerSpawn;
				
				// For some reason, everything is worth twice as much if it's a generator
				addedValue*= 2;
				GameManager.Instance.score += (int)(addedValue * 
				                                    GameManager.Instance.DifficultyExponential());
			}
		}
		
		GameManager.Instance.score += (int)(pointValue * 
		                                     GameManager.Instance.DifficultyExponential());

		if (spawnOnDeath != null) {
			for (int i = 0; i < numToSpawn; i++)
				Instantiate(spawnOnDeath, transform.position, transform.rotation);
		}

		if (deathSound != null) {
			AudioSource.PlayClipAtPoint(deathSound, new Vector3(0,0,0), deathVolume);
		}
		
		// Only layer 10 deaths count as enemy kills.
		if (gameObject.layer == 10) {
			GameManager.Instance.totalEnemiesKilled ++;
		}
		
		if (debris != null) {
			Instantiate(debris, transform.position, Quaternion.identity);
		}

		Destroy (gameObject);
	}
}
