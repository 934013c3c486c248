/*
 * Plays the dragon's animations by firing named triggers on the Animator found among its children.
 * The Animator is cached in Start, so these methods only work once Start has run.
 */
using UnityEngine;

public class Dragon : MonoBehaviour
{
    private Animator dragonAnimator;

    void Start()
    {
        dragonAnimator = GetComponentInChildren<Animator>();
    }

    public void AcceptRent()
    {
        dragonAnimator.SetTrigger("idleBreak");
    }

    public void Die()
    {
        dragonAnimator.SetTrigger("death");
    }

    public void ToastPlayer()
    {
        dragonAnimator.SetTrigger("breatheFire");
    }
}
