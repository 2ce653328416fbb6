/*
 * Sells +5 max HPs per purchase; the price doubles for every 10 HPs above 10.
 */
using UnityEngine;

public class UpgradeMaxHPs : UpgradeButton
{
    protected override int CostForLevel()
    {
        // At maxHPs 20 this is 100 * 2^1 = 200; below 10 it falls under 100.
        return (int)(100f * Mathf.Pow(2f, (gm.maxHPs - 10f) / 10f));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.maxHPs += 5f;
    }

    protected override string UpgradeName()
    {
        return "Increase max HPs of all player units to " + (gm.maxHPs + 5).ToString("f0") + ".";
    }
}
