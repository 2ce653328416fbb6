using UnityEngine;

/// <summary>
/// Holds no state; both Unity callbacks have empty bodies.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
