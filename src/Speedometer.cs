/*
 * Debug helper that logs the average speed along Z every checkFrequencyInSeconds of wall-clock
 * time.
 */
using System;
using UnityEngine;

public class Speedometer : MonoBehaviour
{
    [SerializeField] private int checkFrequencyInSeconds = 5;

    private float lastPositionZ;
    private DateTime lastCheckTime;

    void Start()
    {
        // DateTime.Now is wall-clock time, so checks continue even when Time.timeScale is 0.
        lastCheckTime = DateTime.Now;
        lastPositionZ = GetPositionZ();
    }

    void Update()
    {
        var timeElapsedSinceLastCheck = DateTime.Now - lastCheckTime;
        if (timeElapsedSinceLastCheck.TotalSeconds > checkFrequencyInSeconds)
        {
            // The value is positive when moving toward -Z: going from z 50 to z 20 over 5 s logs
            // 6.
            Debug.Log((lastPositionZ - GetPositionZ())/ (float)timeElapsedSinceLastCheck.TotalSeconds);
            lastCheckTime = DateTime.Now;
            lastPositionZ = GetPositionZ();
        }
    }

    private float GetPositionZ()
    {
        return transform.position.z;
    }
}
