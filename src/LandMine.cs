/*
 * Arms on any trigger contact. After detTimer seconds it deals burn splash damage to layer 10
 * only, then destroys itself.
 */
using UnityEngine;

public class LandMine : MonoBehaviour {

	public float explosionRadius = 5;
	public float damage = 10;
	public float detTimer = 1;
	private bool triggered;

	void Update () {
		if (triggered) {
			detTimer -= Time.deltaTime;
			if (detTimer <= 0) {
				// Radius and damage are both scaled by landMineEffectiveness times
				// bulletBonusDamagePerc; with 2 and 1, a radius 5, damage 10 mine covers radius 10
				// with 20 burn damage.
				FindObjectOfType<GameManager>().DoSplashDamage(transform.position, 
				                                               explosionRadius * 
				                                               GameManager.Instance.landMineEffectiveness *
				                                               GameManager.Instance.bulletBonusDamagePerc,
				                                               damage * 
				                                               GameManager.Instance.landMineEffectiveness * 
				                                               GameManager.Instance.bulletBonusDamagePerc,
				                                               true,
				                                               1 << 10);

				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Later contacts change nothing, and the running countdown is not reset.
	/// </summary>
	void OnTriggerEnter2D() {
		// You shall most certainly die...
		triggered = true;
	}
}
