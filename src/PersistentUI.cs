/*
 * Refreshes the always-visible HUD every frame. The coin count and coin label show until all sword
 * fragments are found, then a sword-complete label replaces them. The sword counter gets the
 * required count as its max and the fragments held as its value; the counters redraw themselves in
 * their own Update.
 */
using UnityEngine;

public class PersistentUI : MonoBehaviour
{
    [SerializeField] private TextXOutOfY _coinText;
    [SerializeField] private GameObject _coinLabel;
    [SerializeField] private TextXOutOfY _swordFragmentText;
    [SerializeField] private GameObject _swordCompleteLabel;

    void Update()
    {
        SetAppropriateRentView();
        _coinText.SetValue(Globals.Instance.Inventory.Coins);
        _swordFragmentText.SetMax(Globals.Instance.Settings.numberOfSwordFragmentsForBonking);
        _swordFragmentText.SetValue(Globals.Instance.Inventory.SwordFragments);
    }

    private bool CanPlayerBonkLandlord()
    {
        return Globals.Instance.HasPlayerFoundAllSwordFragments;
    }

    private void SetAppropriateRentView()
    {
        _coinLabel.SetActive(!CanPlayerBonkLandlord());
        _coinText.gameObject.SetActive(!CanPlayerBonkLandlord());
        _swordCompleteLabel.SetActive(CanPlayerBonkLandlord());
    }
}
