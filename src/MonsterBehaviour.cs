using UnityEngine;

/// <summary>
/// Walks the monster toward the player's base, faster in later waves and slower while chilled.
/// </summary>
public class MonsterBehaviour : MonoBehaviour {

	public float speed = 1;
	public float chillTime; // Seconds left of a chilling hit
	private Transform playerBase;

	// Use this for initialization
	void Start () {
		// A monster spawned as the base falls finds none
		GameObject pb = GameObject.Find ("playerBase");
		if (pb != null)
			playerBase = pb.transform;
	}

	// Update is called once per frame
	void Update () {
		if (playerBase == null)
			return; // Nothing left to walk to

		float s = speed * GameManager.Instance.DifficultyMultiplier();
		if (chillTime > 0) {
			chillTime -= Time.deltaTime;
			s *= 1 - GameManager.Instance.slowZoneEffectiveness;
		}

		transform.position = Vector2.MoveTowards(transform.position, playerBase.position, s * Time.deltaTime);
	}
}
