using UnityEngine;

public class LeavesTrail : MonoBehaviour {

	public GameObject itemPrefab;
	private Vector2 lastSpot;
	private float distance = 0.5f;
	
	// Use this for initialization
	void Start () {
		lastSpot = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Every 0.5 units of movement a drop is rolled, with about a one-in-three chance.
		if (Vector2.Distance(lastSpot, transform.position) >= distance) {
			lastSpot = transform.position;
			if (Random.Range(0.0f, 1.0f) < 0.33f) {
				Instantiate(itemPrefab, transform.position, Quaternion.identity);
			}
		}
	}
}
