/*
 * Inspector entry pairing an ID, clip and volume; SoundEffectManager fills in source.
 */
using UnityEngine;
 
[System.Serializable]
public class SoundEffect
{
	public string				    soundEffectID;
	public AudioClip			    clip;
	[HideInInspector]
    public AudioSource          source;
    public float                volume;
}
