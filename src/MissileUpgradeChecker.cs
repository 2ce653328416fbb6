using UnityEngine;

public class MissileUpgradeChecker : MonoBehaviour {

	private GameManager gm;
	public GameObject missilePrefab;
	
	// Use this for initialization
	void Start () {
		gm = FindObjectOfType<GameManager>();
		DoCheck();
	}
	
	// Update is called once per frame
	void Update () {
		DoCheck();
	}
	
	/// <summary>
	/// Swaps in the missile prefab once the upgrade is owned, then removes this checker so it stops
	/// polling.
	/// </summary>
	void DoCheck() {
		if (gm.turretsFireMissiles) {
			GetComponent<ShootsBullets>().bulletPrefab = missilePrefab;
			Destroy (this);
		}
	}
}
