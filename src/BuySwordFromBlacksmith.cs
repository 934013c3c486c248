/*
 * Lets the player buy a sword fragment with coins while standing inside this object's trigger.
 * Trigger enter and exit with a Player-tagged collider set the nearby flag and show or hide the
 * linked objects. Each frame, Update picks the buy cue from that flag, the global interaction
 * switch and the coin count. OnFire repeats the same checks before buying.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class BuySwordFromBlacksmith : MonoBehaviour
{
    [Header("Required")]
    [SerializeField]
    private BlacksmithInteractionCues  blacksmithInteractionCues;

    [SerializeField]
    private List<GameObject>    objectsVisibleWhenPlayerNearby;
    /// <summary>
    /// Set only through PlayerIsNearSword, so the linked objects stay in step with it.
    /// </summary>
    private bool                isPlayerNearSword;

    private void Update()
    {
        this.ShowAppropriateBuyingCue();
    }

    public void OnFire()
    {
        if (this.CanPlayerInteractWithSword() && CanPlayerBuySword())
        {
            this.BuySword();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            this.PlayerIsNearSword(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            this.PlayerIsNearSword(false);
        }
    }

    private void BuySword()
    {
        int cost = this.GetNumberOfCoinsRequiredToBuySword();

        Globals.Instance.Inventory.Coins -= cost;
        Globals.Instance.Inventory.PickUpSwordFragment();

        // Cues are hidden here because Update stops once the object is deactivated below, so it
        // could not hide them itself.
        this.PlayerIsNearSword(false);
        this.blacksmithInteractionCues.HideAllCues();

        this.gameObject.SetActive(false);
    }

    private bool CanPlayerBuySword()
    {
        // Exact coins are enough: with a cost of 5 and 5 coins the purchase goes through and
        // leaves 0.
        return Globals.Instance.Inventory.Coins >= this.GetNumberOfCoinsRequiredToBuySword();
    }

    private bool CanPlayerInteractWithSword()
    {
        return Globals.Instance.PlayerCanInteractWithObjects && this.isPlayerNearSword;
    }

    private int GetNumberOfCoinsRequiredToBuySword()
    {
        return Globals.Instance.Settings.numberOfCoinsRequiredToBuySword;
    }

    private void ShowAppropriateBuyingCue()
    {
        if (this.CanPlayerInteractWithSword())
        {
            if (this.CanPlayerBuySword())
            {
                this.blacksmithInteractionCues.ShowCanBuySwordCue();
            }
            else
            {
                this.blacksmithInteractionCues.ShowCantBuySwordCue();
            }
        }
        else
        {
            this.blacksmithInteractionCues.HideAllCues();
        }
    }

    private void PlayerIsNearSword(bool isNear)
    {
        this.isPlayerNearSword = isNear;

        this.objectsVisibleWhenPlayerNearby.ForEach(o => o.SetActive(isNear));
    }
}
