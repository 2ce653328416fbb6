using UnityEngine;

public class UpgradeSlowZone : UpgradeButton
{
    protected override int CostForLevel()
    {
        // Cost doubles per whole point, so 0.5 gives 141 after truncation.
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
        // Effectiveness 0.5 reads "50% slower".
        return "Increase Ice Patch effect to " + ((gm.slowZoneEffectiveness) * 100).ToString("f0") + "% slower.";
    }
}
