using UnityEngine;

/// <summary>
/// Goes on the player; touching a Coin trigger collects it.
/// </summary>
public class CoinCollection : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Collect coins by moving the player over them.
        if (other.transform.tag == "Coin")
        {
            // Counted before Destroy, which only takes effect after this frame.
            Globals.Instance.Inventory.PickUpCoin();

            Destroy(other.gameObject);
        }
    }
}
