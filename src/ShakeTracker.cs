using UnityEngine;

/// <summary>
/// Shakes the camera it sits on for a moment after each Bump.
/// </summary>
public class ShakeTracker : MonoBehaviour {

	private static ShakeTracker _st; // solely for the Instance property

	public static ShakeTracker Instance {
		get {
			if (_st == null)
				_st = FindObjectOfType<ShakeTracker>();

			return _st;
		}
	}

	public float shakeTime = 0.3f;
	public float shakeDistance = 0.2f;
	private float shakeLeft;
	private Vector3 restPosition;

	// Use this for initialization
	void Start () {
		restPosition = transform.position;
	}

	public void Bump() {
		shakeLeft = shakeTime;
	}

	// Update is called once per frame
	void Update () {
		if (shakeLeft <= 0)
			return;

		shakeLeft -= Time.deltaTime;
		if (shakeLeft <= 0) {
			transform.position = restPosition;
			return;
		}

		// The offset dies away as the shake runs out
		float d = shakeDistance * shakeLeft / shakeTime;
		transform.position = restPosition + new Vector3(Random.Range(-d, d), Random.Range(-d, d), 0);
	}
}
