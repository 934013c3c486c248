/*
 * When the player's CharacterController bumps an object tagged Shield, tells that object's
 * StoneCircleWard to show its ward.
 */
using UnityEngine;

public class PlayerInteractionWithShield : MonoBehaviour
{
    void OnControllerColliderHit (ControllerColliderHit hit)
    {
        if (hit.gameObject.tag.Equals("Shield"))
        {
            hit.gameObject.GetComponent<StoneCircleWard>().PlayerShieldHit();
        }
    }
}
