/*
 * Gives each coin's Animator a random 0–1 value for its "Starting Spin Offset" float parameter.
 */
using UnityEngine;

public class CoinStartSpinOnRandomFrame : MonoBehaviour
{
    void Start()
    {
        var animator = GetComponent<Animator>();
        animator.SetFloat("Starting Spin Offset", Random.value);
    }
}
