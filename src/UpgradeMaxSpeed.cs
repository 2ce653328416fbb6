/*
 * Sells +2 max speed per purchase; the price is 250 at speed 10 and doubles with each purchase.
 */
using UnityEngine;

public class UpgradeMaxSpeed : UpgradeButton
{
    protected override int CostForLevel()
    {
        // Speed 12 costs 250 * 2 = 500.
        return (int)(250f * Mathf.Pow(2f, (gm.maxSpeed - 10f) / 2f));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.maxSpeed += 2f;
    }

    protected override string UpgradeName()
    {
        return "Increase max speed to " + (gm.maxSpeed + 2).ToString("f0") + ".";
    }
}
