/*
 * Sells +0.1 gm.regenerationRate per purchase; the price doubles every 0.2 of rate.
 */
using UnityEngine;

public class UpgradeRegen : UpgradeButton
{
    protected override int CostForLevel()
    {
        return (int)(100f * Mathf.Pow(2f, gm.regenerationRate * 5f));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.regenerationRate += 0.1f;
    }

    protected override string UpgradeName()
    {
        // Equals (rate + 0.1) * 10, the rate per 10 seconds after purchase; rate 0.1 reads 2.0.
        return "Increase regen of all player units to " + (gm.regenerationRate * 10f + 1).ToString("f1") + " per 10secs.";
    }
}
