/*
 * Runs the rent clock. StartLease loads the starting rent and period from settings. While the
 * lease holds, each frame subtracts the frame time, pushes the remaining time to the conductor and
 * the countdown text, and loses the game at zero. Each payment raises the rent and shortens the
 * next period, and Bonk ends the lease with a win.
 */
using UnityEngine;

public class Landlord: MonoBehaviour
{
    [Header("Required")]
    [SerializeField] private Dragon dragon;
    [SerializeField] private GameplayConductor gameplayConductor;
    [SerializeField] private TextCountdownTimer rentDueCountdownTimer;
    [SerializeField] private TextCoins rentNotice;

    /// <summary>
    /// Update does nothing until StartLease sets this flag. Bonk and RentOverdue clear it, so the
    /// win or loss is requested only once.
    /// </summary>
    private bool leaseInEffect;
    private int rent;
    private float secondsUntilRentIsDue;
    private int totalSecondsInCurrentRentPeriod;

    void Update()
    {
        if (leaseInEffect)
        {
            secondsUntilRentIsDue -= Time.deltaTime;
            gameplayConductor.SetTimeRemainingInRentPeriod(secondsUntilRentIsDue);
            rentDueCountdownTimer.SetSecondsRemaining(secondsUntilRentIsDue);
            if (secondsUntilRentIsDue <= 0f)
            {
                RentOverdue();
            }
        }
    }

    public void Bonk()
    {
        leaseInEffect = false;
        Globals.Instance.Game.Win();
    }

    public int GetRent()
    {
        return rent;
    }

    public void PayRent()
    {
        SoundEffectManager.Instance.PlayPayRent();
        SetMoreOppressiveRent();
    }

    public void RentOverdue()
    {
        leaseInEffect = false;
        Globals.Instance.Game.Lose();
    }

    private void SetRent(int rent, int secondsUntilRentIsDue)
    {
        this.rent = rent;
        this.totalSecondsInCurrentRentPeriod = secondsUntilRentIsDue;
        this.secondsUntilRentIsDue = secondsUntilRentIsDue;
        rentNotice.SetRent(rent);
    }

    private void SetMoreOppressiveRent()
    {
        var rentHikeAfterPayment = Globals.Instance.Settings.rentHikeAfterPayment;
        var totalTimeDecrement = Globals.Instance.Settings.rentDueDecrementAfterPayment;
        dragon.AcceptRent();
        // The new period comes from the previous full period, not from the time left, and leftover
        // time is discarded. With rent 10, hike 5, period 60 and decrement 5, the first payment
        // gives rent 15 due in 55 s, and the second gives 20 due in 50 s. Once the period reaches
        // 0 or below, the next Update loses the game.
        SetRent(rent + rentHikeAfterPayment, totalSecondsInCurrentRentPeriod - totalTimeDecrement);
    }

    public void StartLease()
    {
        leaseInEffect = true;
        var startingRent = Globals.Instance.Settings.startingRent;
        var startingNumberOfSecondsUntilRentIsDue = Globals.Instance.Settings.startingNumberOfSecondsUntilRentIsDue;
        SetRent(startingRent, startingNumberOfSecondsUntilRentIsDue);
    }
}
