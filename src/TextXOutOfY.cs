/*
 * Draws "value / max" every frame, green once value reaches max and white otherwise. Other
 * components set both numbers.
 */
using TMPro;
using UnityEngine;

public class TextXOutOfY : MonoBehaviour
{
    private int max;
    private TextMeshProUGUI textComponent;
    private int value;

    void Awake()
    {
        textComponent = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        UpdateText();
    }

    public void SetMax(int max)
    {
        this.max = max;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    private void UpdateText()
    {
        var amountOutOf = $"{value} / {max}";
        textComponent.text = amountOutOf;
        // Both numbers start at 0, so an unset counter shows "0 / 0" in green; 2 of 3 stays white.
        if (value >= max)
        {
            textComponent.color = Color.green;
        }
        else
        {
            textComponent.color = Color.white;
        }
    }
}
