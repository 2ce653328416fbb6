/*
 * Each frame, sits above its target and scales its width to the target's health fraction. It hides
 * at full health and destroys itself once the target is gone.
 */
using UnityEngine;

public class Healthbar : MonoBehaviour {

	public Transform target;
	private Vector3 offset = new Vector3(0, 0.9f, 0);
	private float baseScale = 1.2f;

	// Update is called once per frame
	void Update () {
		if (target == null) {
			Destroy(gameObject);
			return;
		}

		transform.position = target.position + offset;

		Health h = target.GetComponent<Health>();

		// At half health the width becomes 0.6.
		float p = h.hps / h.initHPs;

		if (p >= 1) {
			GetComponent<SpriteRenderer>().enabled = false;
		} else {
			GetComponent<SpriteRenderer>().enabled = true;
			Vector3 v = transform.localScale;
			v.x = baseScale * p;

			transform.localScale = v;
		}

	}
}
