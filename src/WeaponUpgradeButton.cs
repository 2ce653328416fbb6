/*
 * Sells rising bullet levels for one weapon type, with one shared static slot marking which
 * button's weapon is active. Update refreshes the label and greys the button when score is short;
 * Clicked charges, hands the next bullet prefab to gm.SetPlayerBullet and advances the level,
 * first calling Unclicked on the previously active button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WeaponUpgradeButton : MonoBehaviour
{
    public string weaponTypeName = "Multi-Shot";

    Text myText;

    /// <summary>
    /// Static, so it outlives scenes; OnLevelWasLoaded clears it.
    /// </summary>
    static WeaponUpgradeButton currentWeaponUpgradeType = null;
    int currentLevel = 0;
    public GameObject[] bulletLevels;
    GameManager gm;

    void OnLevelWasLoaded(int level)
    {
        currentWeaponUpgradeType = null;
    }

    // Use this for initialization
    void Start ()
    {
        gm = FindObjectOfType<GameManager>();
    }

    int CostForLevel()
    {
        // Level 0 costs 50, level 2 costs 200.
        return (int)(50 * Mathf.Pow(2f, currentLevel));
    }

    string UpgradeName()
    {
        string m = weaponTypeName + " ";
        if (currentWeaponUpgradeType != this)
            m = "<color=red>" + "Switch to:" + "</color>" + " " + m;
        else
            m = "<color=green>" + "Current:" + "</color>" + " " + m;
        if (currentLevel < bulletLevels.Length)
            m = m + (currentLevel + 1) + " - " + "$" + CostForLevel();
        else
            m = m + "MAXED!";

        return m;
    }

    // Update is called once per frame
    void Update ()
    {
        if(myText == null)
        {
            myText = transform.Find("Text").GetComponent<Text>();
        }

        myText.text = UpgradeName();

        if (gm.score < CostForLevel())
            GetComponent<Image>().color = Color.grey;
        else
            GetComponent<Image>().color = Color.white;
    }

    public void Clicked()
    {
        if (gm.PlayerIsDead())
        {
            return;
        }

        if (currentLevel >= bulletLevels.Length)
            return;

        if (gm.score < CostForLevel())
            return;

        // Switching away drops the old button one level, so returning to it re-buys its last
        // level.
        if (currentWeaponUpgradeType != null && currentWeaponUpgradeType != this)
            currentWeaponUpgradeType.Unclicked();
        currentWeaponUpgradeType = this;

        gm.score -= CostForLevel();

        // Uses the pre-increment index, so the first purchase sets bulletLevels[0].
        gm.SetPlayerBullet(bulletLevels[currentLevel]);

        currentLevel++;
    }

    public void Unclicked()
    {
        currentLevel--;
    }
}
