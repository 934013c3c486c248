/*
 * Plays short sound effects by fixed names. Awake gives each entry its own AudioSource with its
 * clip, volume and mixer group, and the public Play methods look up an entry by ID.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundEffectManager : MonoBehaviour
{
    public AudioMixerGroup  _outputAudioMixerGroup;
    [SerializeField]
    private SoundEffect[]   _soundEffects;

    /// <summary>
    /// Assigned in Awake, so the last manager to wake is the one reached, and calls made before any
    /// Awake find it null.
    /// </summary>
    public static SoundEffectManager Instance { get; private set; }

    private void Awake()
    {
        // Allow this class to be accessed everywhere.
        Instance = this;

        foreach (SoundEffect soundEffect in this._soundEffects)
        {
            soundEffect.source                      = gameObject.AddComponent<AudioSource>();
            soundEffect.source.clip                 = soundEffect.clip;
            soundEffect.source.outputAudioMixerGroup= _outputAudioMixerGroup;
            soundEffect.source.volume               = soundEffect.volume;
        }
    }

    private void PlayAudioClip(string soundEffectId)
    {
        // Every entry with a matching ID plays, and an unknown ID plays nothing.
        foreach (SoundEffect soundEffect in this._soundEffects)
        {
            if (soundEffect.soundEffectID == soundEffectId)
            {
                soundEffect.source.Play();
            }
        }
    }

    /// <summary>
    /// These IDs must match the inspector entries exactly.
    /// </summary>
    public void PlayPayRent()
    {
        this.PlayAudioClip("Pay Rent");
    }

    public void PlayPickUpCoin()
    {
        this.PlayAudioClip("Pick Up Coin");
    }

    public void PlayPickUpFinalSwordFragment()
    {
        this.PlayAudioClip("Pick Up Final Sword Fragment");
    }

    public void PlayPickUpIntermediateSwordFragment()
    {
        this.PlayAudioClip("Pick Up Intermediate Sword Fragment");
    }

    public void PlayTimerBeep()
    {
        this.PlayAudioClip("Timer Beep");
    }
}
