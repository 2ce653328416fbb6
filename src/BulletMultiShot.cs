/*
 * Fans the child bullets out around this object's flight direction at start, then destroys this
 * object.
 */
using UnityEngine;

public class BulletMultiShot : MonoBehaviour {

	public float spread = 2;

	// Use this for initialization
	void Start () {
		int i = 0;
		int length = transform.childCount;

		while (transform.childCount > 0) {
			Transform child = transform.GetChild(0);

			float dodgy = 0;
			if (length % 2 == 0)
				dodgy = 0.5f;

			// With 4 children and spread 2 the angles come out -3, -1, 1, 3 degrees.
			child.rigidbody2D.velocity = Quaternion.Euler(0,0,(i - length/2 + dodgy)*spread) * (rigidbody2D.velocity.normalized * child.GetComponent<BulletBehaviour>().bulletSpeed);

			child.SetParent(null);
			i++;
		}

		Destroy(gameObject);
	}
}
