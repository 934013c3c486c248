/*
 * Formats the rent countdown that is pushed in through SetSecondsRemaining. Each Update writes
 * minutes:seconds, or seconds.hundredths once the time is at or below the urgent threshold. It
 * colours the text red or white based on a flag the coroutine flips every half flashPeriod. The
 * coroutine also beeps on each flip to red while flashing with time left.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class TextCountdownTimer : MonoBehaviour
{
    [SerializeField] private float flashPeriod = 1f;
    [SerializeField] private bool debugFlashEnabled;
    [SerializeField] private bool debugUrgentTextEnabled;
    [SerializeField] private float urgentTextWhenTimerGoesBelow = 10f;

    private bool flash;
    private float secondsRemaining;
    private TextMeshProUGUI timerText;

    void Start()
    {
        timerText = GetComponent<TextMeshProUGUI>();
    }

    void OnEnable()
    {
        StartCoroutine(ToggleFlashColorRoutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void Update()
    {
        HandleText();
        HandleFlash();
    }

    private string GetNormalTimerText(TimeSpan timeRemaining)
    {
        // For example, 75.4 s shows as "1:15".
        return $"{timeRemaining.Minutes:0}:{timeRemaining.Seconds:00}";
    }

    private TimeSpan GetTimeRemaining()
    {
        return TimeSpan.FromSeconds(secondsRemaining);
    }

    private string GetUrgentTimerText(TimeSpan timeRemaining)
    {
        // Hundredths come from integer division: 9.876 s gives Seconds 9 and Milliseconds 876, and
        // 876 / 10 = 87, so the text is "9.87".
        return $"{timeRemaining.Seconds}.{timeRemaining.Milliseconds / 10:00}";
    }

    private void HandleFlash()
    {
        if (IsFlashing())
        {
            if (flash)
            {
                timerText.color = Color.red;
            }
            else
            {
                timerText.color = Color.white;
            }
        }
        else
        {
            timerText.color = Color.white;
        }
    }

    private void HandleText()
    {
        var timeRemaining = GetTimeRemaining();
        // This local name shadows the field, hence this.timerText below.
        string timerText;
        if (debugUrgentTextEnabled || IsUrgentTextEnabled())
        {
            timerText = GetUrgentTimerText(timeRemaining);
        }
        else
        {
            timerText = GetNormalTimerText(timeRemaining);
        }
        this.timerText.text = timerText;
    }

    private bool IsFlashing()
    {
        return debugFlashEnabled || IsUrgentTextEnabled();
    }

    private bool IsUrgentTextEnabled()
    {
        // The check is inclusive: exactly 10 s already counts as urgent, which also starts the
        // flashing.
        return GetTimeRemaining().TotalSeconds <= urgentTextWhenTimerGoesBelow;
    }

    public void SetSecondsRemaining(float secondsRemaining)
    {
        this.secondsRemaining = secondsRemaining;
    }

    private IEnumerator ToggleFlashColorRoutine()
    {
        while (true)
        {
            flash = !flash;
            // flash turns true on every second flip. With flashPeriod 1, the text is red for 0.5
            // s, white for 0.5 s, and beeps once per second.
            if (IsFlashing() && flash && secondsRemaining > 0f)
            {
                SoundEffectManager.Instance.PlayTimerBeep();
            }
            // WaitForSeconds uses scaled time, so setting Time.timeScale to 0 freezes the
            // flashing.
            yield return new WaitForSeconds(flashPeriod / 2);
        }
    }
}
