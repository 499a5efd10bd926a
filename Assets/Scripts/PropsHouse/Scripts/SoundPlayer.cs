/*
 * Plays an AudioClip loaded from Resources on this object's AudioSource, which is found or added
 * on first use and then cached. Two groups, chosen by the source's loop flag, each have a static
 * on/off switch and volume factor shared by every SoundPlayer. Changing a switch or factor
 * re-applies mute and volume to each SoundPlayer that FindObjectsOfType returns. Each instance
 * keeps the volume passed to play as its base.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour 
{
	// Looped clips are the background music, the rest are sound effects
	private static bool m_bBGMOn = true;
	private static bool m_bSndOn = true;
	private static float m_fBGMVolumeFactor = 1.0f;
	private static float m_fSndVolumeFactor = 1.0f;

	private AudioSource m_audio;
	/// <summary>
	/// Base volume from the last play call; Apply multiplies it by the group's factor.
	/// </summary>
	private float m_fVolume = 1.0f;

	public void play(string path, float volume = 1.0f, bool loop = false)
	{
		AudioSource audioSource = GetAudio();
		audioSource.clip = Resources.Load(path) as AudioClip;
		audioSource.loop = loop;
		m_fVolume = volume;
		// Apply has to run after loop is set, because the loop flag decides which group's switch
		// and factor are used.
		Apply();
		audioSource.Play();
	}

	public bool isPlaying()
	{
		return GetAudio().isPlaying;
	}

	public static void ToggleSound(bool bgmOn, bool soundOn)
	{
		m_bBGMOn = bgmOn;
		m_bSndOn = soundOn;
		ApplyAll();
	}

	public static void SetBGMVolumeFactor(float factor)
	{
		m_fBGMVolumeFactor = factor;
		ApplyAll();
	}

	public static void SetSndVolumeFactor(float factor)
	{
		m_fSndVolumeFactor = factor;
		ApplyAll();
	}

	private static void ApplyAll()
	{
		SoundPlayer[] players = FindObjectsOfType<SoundPlayer>();
		for (int i = 0; i != players.Length; i++)
		{
			players[i].Apply();
		}
	}

	private void Apply()
	{
		AudioSource audioSource = GetAudio();
		if (audioSource.loop)
		{
			audioSource.mute = !m_bBGMOn;
			// Example: play at 0.8 with the music factor at 0.5 gives a source volume of 0.4.
			audioSource.volume = m_fVolume * m_fBGMVolumeFactor;
		}
		else
		{
			audioSource.mute = !m_bSndOn;
			audioSource.volume = m_fVolume * m_fSndVolumeFactor;
		}
	}

	private AudioSource GetAudio()
	{
		if (m_audio == null)
		{
			m_audio = gameObject.GetComponent<AudioSource>();
			if (m_audio == null)
			{
				m_audio = gameObject.AddComponent<AudioSource>();
			}
		}
		return m_audio;
	}
}
