/*
 * Freezes or restores scaled game time by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;

public class GlobalsPauser : MonoBehaviour
{
    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
    }
}
