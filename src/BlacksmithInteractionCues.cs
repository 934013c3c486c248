/*
 * Shows one of two prompts at the blacksmith: one for when the sword can be bought and one for
 * when it can't. Each prompt is a GameObject with its own TextMeshProUGUI. Start writes the sword
 * price into both texts once. After that, callers switch cues with the Show methods or clear both
 * with HideAllCues.
 */
using TMPro;
using UnityEngine;

public class BlacksmithInteractionCues : MonoBehaviour
{
    [Header("Required")]
    [SerializeField] private GameObject _canBuySwordCue;
    [SerializeField] private GameObject _cantBuySwordCue;

    void Start()
    {
        SetPriceOnCues();
    }

    public void HideAllCues()
    {
        _canBuySwordCue.SetActive(false);
        _cantBuySwordCue.SetActive(false);
    }

    private void SetPriceOnCues()
    {
        // This is read in Start rather than Awake, so Globals.Awake has already set Instance. The
        // price comes from whichever difficulty is selected at that moment.
        var forgeCost = Globals.Instance.Settings.numberOfCoinsRequiredToBuySword;
        var buyCueText = $"Click to buy sword fragment for {forgeCost} coins.";
        var cantAffordCueText = $"You need {forgeCost} coins to buy the sword.";
        SetTextOnTMProGameObject(buyCueText, _canBuySwordCue);
        SetTextOnTMProGameObject(cantAffordCueText, _cantBuySwordCue);
    }

    private void SetTextOnTMProGameObject(string text, GameObject go)
    {
        // GetComponent searches only the cue object itself, so the text component must sit on that
        // root object and not on a child.
        var textUI = go.GetComponent<TextMeshProUGUI>();
        textUI.text = text;
    }

    public void ShowCanBuySwordCue()
    {
        // Hiding both cues first keeps at most one of them visible.
        HideAllCues();
        _canBuySwordCue.SetActive(true);
    }

    public void ShowCantBuySwordCue()
    {
        HideAllCues();
        _cantBuySwordCue.SetActive(true);
    }
}
