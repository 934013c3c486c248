/*
 * Chooses the gameplay music each frame from sword progress and the rent timer, and tells
 * MusicManager only when the choice changes. The remaining rent time is not measured here; another
 * component must push it in through SetTimeRemainingInRentPeriod.
 */
using UnityEngine;

public class GameplayConductor : MonoBehaviour
{
    [SerializeField]
    public MusicManager  _musicManager;
    [SerializeField]
    public float        _thresholdForUrgentMusic;

    private string   _currentlyPlayingMusicId;
    /// <summary>
    /// Starts at 0 until first set, which is below any positive threshold.
    /// </summary>
    private float    _timeRemainingInRentPeriod;

    // Update is called once per frame.
    void Update()
    {
        SetGameplayMusic(FindAppropriateGameplayMusic());
    }

    /// <summary>
    /// Checks run in priority order, so a full sword wins over low time: with a threshold of 30 and
    /// 20 seconds left, the low-time music plays unless all fragments are found.
    /// </summary>
    private string FindAppropriateGameplayMusic()
    {
        if (this.HasFullSword())
        {
            return GameplayMusic.HAVE_ALL_SWORD_PIECES;
        }

        if (this.GetTimeRemainingInRentPeriod() < this._thresholdForUrgentMusic)
        {
            return GameplayMusic.ALMOST_OUT_OF_TIME;
        }
        
        if (this.GetNumberOfSwordsCollected() > 1)
        {
            return GameplayMusic.JUST_ONE_MORE_SWORD_PIECE;
        }

        return GameplayMusic.STANDARD;
    }

    private int GetNumberOfSwordsCollected()
    {
        return Globals.Instance.Inventory.SwordFragments;
    }

    private float GetTimeRemainingInRentPeriod()
    {
        return this._timeRemainingInRentPeriod;
    }

    private bool HasFullSword()
    {
        return Globals.Instance.HasPlayerFoundAllSwordFragments;
    }

    private void SetGameplayMusic(string newMusicId)
    {
        // Skipping an unchanged id stops the track from restarting every frame.
        if (this._currentlyPlayingMusicId == newMusicId)
        {
            return;
        }

        this._currentlyPlayingMusicId = newMusicId;
        this._musicManager.ChangeMusic(newMusicId);
    }

    public void SetTimeRemainingInRentPeriod(float timeRemaining)
    {
        this._timeRemainingInRentPeriod = timeRemaining;
    }

    private class GameplayMusic
    {
        public static string ALMOST_OUT_OF_TIME         = "Gameplay - Almost Out Of Time";
        public static string HAVE_ALL_SWORD_PIECES      = "Gameplay - Sword Reassembled";
        public static string JUST_ONE_MORE_SWORD_PIECE  = "Gameplay - Increasing Urgency";
        public static string STANDARD                   = "Gameplay - Plenty of Time";
    }
}
