/*
 * Opens and closes an animated upgrade panel through Toggle or the Space key, driving the
 * Animator's Open flag.
 */
using UnityEngine;

public class UpgradeWindow : MonoBehaviour
{
    bool isShrinking = true;

    // Use this for initialization
    void Start ()
    {
        MakeSmall();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Space))
            Toggle();
    }

    public void MakeBig()
    {
        isShrinking = false;
        GetComponent<Animator>().SetBool("Open", true);
    }

    public void MakeSmall()
    {
        // Closing always restores normal time, undoing PauseTime.
        Time.timeScale = 1f;
        isShrinking = true;
        GetComponent<Animator>().SetBool("Open", false);
    }

    public void Toggle()
    {
        if (isShrinking)
            MakeBig();
        else
            MakeSmall();
    }

    public void PauseTime()
    {
        // Pauses only while open, so a call during closing leaves time running.
        if (isShrinking == false)
            Time.timeScale = 0f;
    }
}
