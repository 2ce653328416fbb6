using UnityEngine;
using System.Collections.Generic;

public class Firewall : MonoBehaviour {

	public float burnDamage = 10;
	/// <summary>
	/// Created lazily, so Update does nothing until something has entered the trigger.
	/// </summary>
	private List<Health> healths;

	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter2D(Collider2D col) {
		Debug.Log("OnTriggerEnter2D");
		// Register the script component to the list, if it has one
		if (healths == null)
			healths = new List<Health>();

		Health h = col.GetComponent<Health>();
		if (h != null) {
			// An entering object takes a burn hit immediately as well as on every later frame.
			h.TakeDamage(burnDamage * 
			             GameManager.Instance.firewallEffectiveness, true);
			healths.Add(h);
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		// Unregister it
		if (healths == null)
			healths = new List<Health>();

		Health h = col.GetComponent<Health>();
		if (h != null) {
			healths.Remove(h);
		}
	}

	// Update is called once per frame
	void Update () {
		if (healths == null)
			return; // Not ready yet

		// Do damage to each every frame
		foreach (Health h in healths) {
			// A registered object may have been destroyed without an exit event, so destroyed
			// entries are skipped.
			if (h != null) {
				h.TakeDamage(burnDamage * 
				             GameManager.Instance.firewallEffectiveness,
				             true);
			}
		}
	}
}
