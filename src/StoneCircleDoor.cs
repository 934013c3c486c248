/*
 * When the player enters this trigger, deactivates the ward GameObject found under the same
 * parent.
 */
using UnityEngine;

public class StoneCircleDoor : MonoBehaviour
{
    private GameObject shield;

    void Awake()
    {
        shield = GetAssociatedShield();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            DeactivateAssociatedShield();
        }
    }

    private void DeactivateAssociatedShield()
    {
        shield.SetActive(false);
    }

    private GameObject GetAssociatedShield()
    {
        // GetComponentInChildren skips inactive objects by default, so the ward must be active at
        // Awake.
        return transform.parent.gameObject.GetComponentInChildren<StoneCircleWard>().gameObject;
    }
}
