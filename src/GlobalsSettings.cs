/*
 * One difficulty's tuning values. Globals keeps a list of these, and components read the selected
 * one live through Globals.Instance.Settings.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalsSettings
{
    [Header("Difficulty - Landlord")]
    public int startingRent;
    public int rentHikeAfterPayment;
    public int startingNumberOfSecondsUntilRentIsDue;
    /// <summary>
    /// Subtracted from the previous period's full length at each payment.
    /// </summary>
    public int rentDueDecrementAfterPayment;

    [Header("Difficulty - Other")]
    public int numberOfSwordFragmentsForBonking;
    public int numberOfCoinsRequiredToBuySword;

    [Header("Difficulty - Coin Spawning")]
    public float spawnFenceSize = 100;
    public int initialCoinOffering = 600;
    public float coinSpawnsPerSecond = 2;
}
