/*
 * Sells +20 nuke damage per purchase; the price starts at 1000 and doubles with each purchase.
 */
using UnityEngine;

public class UpgradeNuke : UpgradeButton
{
    protected override int CostForLevel()
    {
        return (int)(1000 * Mathf.Pow(2f, gm.nukeDamage / 20f));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.nukeDamage += 20f;
    }

    protected override string UpgradeName()
    {
        // Shows the damage after purchase, with a percent sign.
        return "Increase nuke damage to " + (gm.nukeDamage + 20f).ToString("f0") + "%.";
    }
}
