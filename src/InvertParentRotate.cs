using UnityEngine;

public class InvertParentRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Runs every frame to undo the parent's rotation about z, in degrees.
		transform.rotation = Quaternion.Euler(0, 0, -transform.parent.rotation.eulerAngles.z);
	}
}
