using UnityEngine;

/// <summary>
/// Spawns monsterPerSpawn monsters every spawnInterval seconds, numSpawns times, then waits to be
/// killed.
/// </summary>
public class MonsterGenerator : MonoBehaviour {

	public GameObject monsterPrefab;
	public int numSpawns = 3;
	public int monsterPerSpawn = 1;
	public float spawnInterval = 5;
	private int spawnsDone;
	private float spawnTimer;

	// Update is called once per frame
	void Update () {
		if (spawnsDone >= numSpawns)
			return;

		spawnTimer -= Time.deltaTime;
		if (spawnTimer > 0)
			return;

		spawnTimer = spawnInterval;
		spawnsDone ++;
		for (int i = 0; i < monsterPerSpawn; i++) {
			// Side by side, just below the generator
			Instantiate(monsterPrefab, transform.position + new Vector3(i - (monsterPerSpawn - 1) / 2f, -1.5f, 0), Quaternion.identity);
		}
	}
}
