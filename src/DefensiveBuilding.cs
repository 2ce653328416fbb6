/*
 * A static count of live instances: Start adds one, OnDestroy removes one.
 */
using UnityEngine;

public class DefensiveBuilding : MonoBehaviour {

	public static int count;

	void Start() {
		count ++;
	}

	void OnDestroy() {
		count --;
	}
}
