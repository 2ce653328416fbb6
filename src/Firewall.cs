using UnityEngine;
using System.Collections.Generic;

public class Firewall : MonoBehaviour {

	public float burnDamage = 10;
	/// <summary>
	/// Created lazily, so Update does nothing until something has entered the trigger.
	/// </summary>
	private List<Health> mbs;

	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter2D(Collider2D col) {
		Debug.Log("OnTriggerEnter2D");
		// Register the script component to the list, if it has one
		if (mbs == null)
			mbs = new List<Health>();

		Health mb = col.GetComponent<Health>();
		if (mb != null) {
			// An entering object takes a burn hit immediately as well as on every later frame.
			mb.TakeDamage(burnDamage * 
			              GameManager.Instance.firewallEffectiveness, true);
			mbs.Add(mb);
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		// Unregister it
		if (mbs == null)
			mbs = new List<Health>();

		Health mb = col.GetComponent<Health>();
		if (mb != null) {
			mbs.Remove(mb);
		}
	}

	// Update is called once per frame
	void Update () {
		if (mbs == null)
			return; // Not ready yet

		// Do damage to each every frame
		foreach (Health mb in mbs) {
			// A registered object may have been destroyed without an exit event, so destroyed
			// entries are skipped.
			if (mb != null) {
				mb.TakeDamage(burnDamage * 
				              GameManager.Instance.firewallEffectiveness,
				              true);
			}
		}
	}
}
