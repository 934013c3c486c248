/*
 * Plays one named track at a time. Awake gives each Music entry its own AudioSource routed to the
 * mixer group, and ChangeMusic stops the current track before playing the first entry whose ID
 * matches.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Music
{
	public string 						musicID;
	public AudioClip 					clip;
	public bool 						loop;
	[HideInInspector] public AudioSource 	source;
}

public class MusicManager : MonoBehaviour
{
	public AudioMixerGroup outputAudioMixerGroup;
	public Music[] musics;

	private string currentMusicID;

	void Awake ()
	{
		foreach (Music s in musics)
		{
			s.source = gameObject.AddComponent<AudioSource>();
			s.source.clip = s.clip;
			s.source.loop = s.loop;
			s.source.outputAudioMixerGroup = outputAudioMixerGroup;
		}
	}

	public void ChangeMusic(string newMusicID)
	{
		foreach (var music in musics) 
		{
			if(music.musicID == currentMusicID)
			{
				music.source.Stop();
				break;
			}
		}
		currentMusicID = newMusicID;
		foreach (var music in musics) 
		{
			if(music.musicID == currentMusicID)
			{
				music.source.Play();
				// An ID with no entry leaves nothing playing.
				return;
			}
		}
	}
}
