/*
 * Handles the player's side of landlord interaction. Trigger enter and exit on the Landlord tag
 * track proximity. Every frame all cues are cleared; in PLAY near the landlord, the focus ring
 * plus one cue is shown. Fire input acts with the same priority: bonk when the sword is complete,
 * else pay if coins cover the rent, else nothing.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Tenant : MonoBehaviour
{
    [Header("Required")]
    [SerializeField] private GameObject bonkLandlordCue;
    [SerializeField] private GameObject cantPayRentCue;
    [SerializeField] private Landlord landlord;
    [SerializeField] private GameObject landlordFocusRing;
    [SerializeField] private GameObject payRentCue;

    private bool isCollidingWithLandlord;

    void Update()
    {
        HandleLandlordInteractionCues();
    }

    private bool CanBonkLandlord()
    {
        return Globals.Instance.HasPlayerFoundAllSwordFragments;
    }

    private bool CanInteractWithLandlord()
    {
        return IsInteractionAllowed() && IsNearLandlord();
    }

    private bool CanPayRent()
    {
        // Exact coins are enough to pay: rent 15 with 15 coins leaves 0.
        return landlord.GetRent() <= Globals.Instance.Inventory.Coins;
    }

    private void HandleLandlordInteractionCues()
    {
        // Clearing everything first ensures at most one cue is visible after the checks below.
        bonkLandlordCue.SetActive(false);
        cantPayRentCue.SetActive(false);
        landlordFocusRing.SetActive(false);
        payRentCue.SetActive(false);

        if (CanInteractWithLandlord())
        {
            landlordFocusRing.SetActive(true);
            // Bonking takes priority, so once all fragments are held, rent can no longer be paid
            // here.
            if (CanBonkLandlord())
            {
                bonkLandlordCue.SetActive(true);
            }
            else if (CanPayRent())
            {
                payRentCue.SetActive(true);
            }
            else
            {
                cantPayRentCue.SetActive(true);
            }
        }
    }

    private void InteractWithLandlord()
    {
        
        if (CanBonkLandlord())
        {
            landlord.Bonk();
        }
        else if (CanPayRent())
        {
            // Coins are deducted before PayRent, which raises the rent. Reversing the order would
            // charge the hiked amount.
            Globals.Instance.Inventory.Coins -= landlord.GetRent();
            landlord.PayRent();
        }
    }

    private bool IsInteractionAllowed()
    {
        return Globals.Instance.PlayerCanInteractWithObjects;
    }

    private bool IsNearLandlord()
    {
        return isCollidingWithLandlord;
    }

    public void OnFire(InputAction.CallbackContext context)
    {
        // Checking performed alone filters out started and canceled callbacks, so one press acts
        // once.
        if (context.performed && CanInteractWithLandlord())
        {
            InteractWithLandlord();
        }
    }

    // Landlord object is a trigger. Get notified when colliding with player.
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Landlord")
        {
            isCollidingWithLandlord = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Landlord")
        {
            isCollidingWithLandlord = false;
        }
    }
}
