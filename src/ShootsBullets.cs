using UnityEngine;

/// <summary>
/// Fires bulletPrefab at the nearest enemy in range, at the rate, speed and sound of the prefab's
/// BulletBehaviour (a multi-shot's child bullets carry it).
/// </summary>
public class ShootsBullets : MonoBehaviour {

	public GameObject bulletPrefab;
	public float range = 10;
	private float fireTimer;

	// Update is called once per frame
	void Update () {
		fireTimer -= Time.deltaTime;
		if (fireTimer > 0 || Time.timeScale == 0)
			return;

		// The player's side aims at enemies, enemies at the player's side
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, range,
		                                                     1 << (gameObject.layer == 8 ? 10 : 8));
		Transform target = null;
		float minDist = float.PositiveInfinity;
		foreach (Collider2D col in hitColliders) {
			if (Vector2.Distance(col.transform.position, transform.position) < minDist) {
				target = col.transform;
				minDist = Vector2.Distance(col.transform.position, transform.position);
			}
		}
		if (target == null)
			return;

		BulletBehaviour bb = bulletPrefab.GetComponentInChildren<BulletBehaviour>();
		Vector2 dir = target.position - transform.position;
		// Same heading as a homing bullet: its local up axis along the target vector
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
		GameObject bullet = (GameObject)Instantiate(bulletPrefab, transform.position, Quaternion.Euler(0, 0, angle));
		bullet.GetComponent<Rigidbody2D>().velocity = dir.normalized * bb.bulletSpeed;

		if (bb.bulletFireSound != null)
			AudioSource.PlayClipAtPoint(bb.bulletFireSound, new Vector3(0,0,0), 0.3f);

		fireTimer = 1 / bb.bulletsPerSecond;
	}
}
