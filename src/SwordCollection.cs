/*
 * Counts a sword fragment and destroys it when it enters this object's trigger.
 */
using UnityEngine;

public class SwordCollection : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "SwordFragment")
        {
            Globals.Instance.Inventory.PickUpSwordFragment();
            Destroy(other.gameObject);
        }
    }
}
