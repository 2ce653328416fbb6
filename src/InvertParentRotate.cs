using UnityEngine;

public class InvertParentRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Runs every frame to undo the parent's rotation, using the quaternion's z component as an
		// angle.
		transform.rotation = Quaternion.Euler(0, 0, -transform.parent.rotation.z);
	}
}
