/// <summary>
/// Holds the player's coin and sword-fragment counts and plays a pickup sound for each pickup.
/// Tenant spends coins by writing Coins directly.
/// </summary>
public class GlobalsInventory
{
    public int Coins { get; set; }

    public int SwordFragments { get; set; }

    public void PickUpCoin()
    {
        Coins += 1;
        SoundEffectManager.Instance.PlayPickUpCoin();
    }

    public void PickUpSwordFragment()
    {
        var totalSwordFragments = Globals.Instance.Settings.numberOfSwordFragmentsForBonking;
        SwordFragments += 1;

        // The comparison happens after the increment. With 3 fragments required, pickups 1 and 2
        // play the intermediate sound, the 3rd plays the final one, and a 4th plays the
        // intermediate sound again.
        if (SwordFragments == totalSwordFragments)
        {
            SoundEffectManager.Instance.PlayPickUpFinalSwordFragment();
        }
        else
        {
            SoundEffectManager.Instance.PlayPickUpIntermediateSwordFragment();
        }
    }
}
