/*
 * Sells Ice Patch upgrades: each purchase adds 0.1 to gm.slowZoneEffectiveness, and the price
 * doubles per whole point of it.
 */
using UnityEngine;

public class UpgradeSlowZone : UpgradeButton
{
    protected override int CostForLevel()
    {
        // At 0.5 the price is 100 * 2^0.5, truncated to 141.
        return (int)(100f * Mathf.Pow(2f, gm.slowZoneEffectiveness));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.slowZoneEffectiveness += 0.1f;
    }

    protected override string UpgradeName()
    {
        // This shows the value after purchase, so 0.5 reads "60% slower".
        return "Increase Ice Patch effect to " + ((gm.slowZoneEffectiveness + 0.1f) * 100).ToString("f0") + "% slower.";
    }
}
