using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the upgrade buttons: shows the upgrade and its price, greyed while it can't be paid.
/// </summary>
public abstract class UpgradeButton : MonoBehaviour
{
    protected GameManager gm;

    Text myText;

    protected abstract int CostForLevel();

    public abstract void Clicked();

    protected abstract string UpgradeName();

    // Use this for initialization
    void Start ()
    {
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (myText == null)
        {
            myText = transform.Find("Text").GetComponent<Text>();
        }

        myText.text = UpgradeName() + " - " + "$" + CostForLevel();

        if (gm.score < CostForLevel())
            GetComponent<Image>().color = Color.grey;
        else
            GetComponent<Image>().color = Color.white;
    }
}
