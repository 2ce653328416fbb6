/*
 * Sells firewall upgrades for score: the price grows 1.5 times per point of
 * gm.firewallEffectiveness, and each purchase adds 0.5.
 */
using UnityEngine;

public class UpgradeFirewall : UpgradeButton
{
    protected override int CostForLevel()
    {
        return (int)(100f * Mathf.Pow(1.5f, gm.firewallEffectiveness));
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();
        gm.firewallEffectiveness += 0.5f;
    }

    protected override string UpgradeName()
    {
        // Shows the level after purchase, so 1.0 reads 150%.
        return "Increase firewall damage " + ((gm.firewallEffectiveness + 0.5f) * 100).ToString("f0") + "%.";
    }
}
