/*
 * One-time purchase for a flat 500 that turns on gm.turretsFireMissiles.
 */
using UnityEngine;

public class UpgradeTurretMissiles : UpgradeButton
{
    protected override int CostForLevel()
    {
        return 500;
    }

    public override void Clicked()
    {
        if (gm.score < CostForLevel())
            return;

        gm.score -= CostForLevel();

        gm.turretsFireMissiles = true;
        // Removing the button stops a second purchase.
        Destroy(this.gameObject);
    }

    protected override string UpgradeName()
    {
        return "Your turrets now fire missiles!";
    }
}
