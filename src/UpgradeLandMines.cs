/*
 * Sells land mine upgrades: the price doubles per whole point of gm.landMineEffectiveness, about
 * 7% more per 0.1 step.
 */
using UnityEngine;

public class UpgradeLandMines : UpgradeButton
{
    protected override int CostForLevel()
    {
        // At 0 the price is 100; at 1 it is 200.
        return (int)(100f * Mathf.Pow(2f, gm.landMineEffectiveness));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.landMineEffectiveness += 0.1f;
    }

    protected override string UpgradeName()
    {
        return "Land Mine damage and area to " + ((gm.landMineEffectiveness + 0.1f) * 100).ToString("f0") + "%.";
    }
}
