using UnityEngine;

/// <summary>
/// A projectile that damages Health on contact; damage is a pool spent per hit, and the bullet is
/// destroyed once it reaches zero.
/// </summary>
public class BulletBehaviour : MonoBehaviour {

	public float damage = 1;
	public float bulletsPerSecond = 5;
	public float bulletSpeed = 25;

	public bool penetrates;
	public bool ignoreWallImpacts;

	public float homingTurnSpeed;
	public float homingRange = 5;
	/// <summary>
	/// Counts down from 0.1 every frame, so homing only starts after the first tenth of a second.
	/// </summary>
	private float homingDelay = 0.1f; // Time bullet flies straight after being fired

	public float splashRadius;
	public float splashDamage; // Hps that all objects in radius take if damage > 0
	public bool splashIsBurn;
		
	public AudioClip bulletFireSound;
	public AudioClip bulletHitSound;

	public GameObject debris;

	// Use this for initialization
	void Start () {
			
	}

	/// <summary>
	/// Solid collisions are routed through the trigger handler so both paths share one damage rule.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) {
		OnTriggerEnter2D(collision.collider);
	}

	// Update is called once per frame
	void Update () {
		homingDelay -= Time.deltaTime;

		if (homingTurnSpeed > 0 && homingDelay <= 0) {
			// Homing behaviour

			// Look for enemies within the distance defined in the homingRange variable
			Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, homingRange, 
			                                                     1 << (gameObject.layer != 9 ? 8 : 10)); // Note, if we are a player bullet we want enemies, enemies want the player 

			// With no target in range the current velocity is kept, so the heading stays
			// unchanged.
			Vector2 newVel = rigidbody2D.velocity;
			float minDist = float.PositiveInfinity;

			foreach (Collider2D col in hitColliders) {
				// Compare to the others and look for the closest object
				if (Vector2.Distance(col.transform.position, transform.position) < minDist) {
					newVel = col.transform.position - transform.position;
					minDist = newVel.magnitude;
				}
			}
		
			// Subtracting 90 degrees lines the bullet's local up axis, its flight direction, with
			// the target vector.
			float angle = Mathf.Atan2(newVel.y, newVel.x) * Mathf.Rad2Deg - 90;
		
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0,0, angle), homingTurnSpeed * Time.deltaTime);

			// Velocity is rebuilt from the new rotation, so a homing bullet always flies at
			// exactly bulletSpeed.
			rigidbody2D.velocity = transform.rotation * new Vector2(0, bulletSpeed);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		// Handle damaging objects
		Health h = col.GetComponent<Health>();
		if (h != null) {
			// Capped at the target's remaining hps so a piercing bullet only loses what it used; a
			// 5-damage bullet hitting 2 hps keeps 3.
			float damageToDeal = Mathf.Min(h.hps, damage);

			if (gameObject.layer == 9) {
				// If we are the player's bullet, bonus damage
				h.TakeDamage(damageToDeal * 
				             GameManager.Instance.bulletBonusDamagePerc);
				// Fire bonus is applied as new burn even when the bonus is zero; TakeDamage only
				// replaces a weaker remaining burn.
				h.TakeDamage(GameManager.Instance.bulletBonusFireDamage,
				             true);

				// Roughly half of hits chill when the upgrade is owned.
				if (GameManager.Instance.chillBullets && Random.Range(0.0f, 1.0f) <= 0.5f) {
					// Chill bullets!
					MonsterBehaviour mb = h.GetComponent<MonsterBehaviour>();
					if (mb != null) {
						mb.chillTime = 2;
					}
				}
			} else {
				// Otherwise, just normal damage
				h.TakeDamage(damageToDeal * 
				             GameManager.Instance.DifficultyExponential());
			}

			if (penetrates) {
				// Lower our damage
				damage -= damageToDeal;
			} else {
				// All this damage was dealt!
				damage = 0;
			}
		} else if (!ignoreWallImpacts) {
			// No more damage!
			damage = 0;
		}

		// Splash and effects run once, on the hit that empties the damage pool.
		if (damage <= 0) {
			if (splashDamage > 0) {
				FindObjectOfType<GameManager>().DoSplashDamage(transform.position, splashRadius, 
				                                               splashDamage * 
				                                               (gameObject.layer == 9 ? GameManager.Instance.bulletBonusDamagePerc :
				                                                GameManager.Instance.DifficultyExponential()),
				                                               splashIsBurn,
				                                               1 << (gameObject.layer != 9 ? 8 : 10));
			}

			// And destroy ourselves
			if (bulletHitSound != null)
				AudioSource.PlayClipAtPoint(bulletHitSound, new Vector3(0,0,0), 0.3f);
			if (debris != null) {
				Instantiate(debris, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}
}
