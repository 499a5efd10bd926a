/*
 * Connects the settings sliders and switches to SoundPlayer. Every frame, the two slider values
 * are pushed as the music and effect volume factors, so moving a slider takes effect without a
 * callback. Each switch click flips its flag, shows or hides its indicator object and collider to
 * match, and then passes both indicators' active states to SoundPlayer.ToggleSound. The
 * indicators' activeSelf is therefore the state that counts.
 */
using UnityEngine;

public class Settings_Choose : MonoBehaviour 
{
	public GameObject m_Music_GameObject;
	public GameObject m_SoundEffect_GameObject;
	public BoxCollider m_Music_BoxCollider;
	public BoxCollider m_SoundEffect_BoxCollider;
	public UISlider m_MusicVolume;
	public UISlider m_SoundEffectVolume;
	/// <summary>
	/// Both flags start true, so the first click on either switch turns it off.
	/// </summary>
	private bool m_BGM_On = true;
	private bool m_SND_On = true;

	void Update()
	{
		Update_Volume();
	}
	
	public void Update_Volume () 
	{
		SoundPlayer.SetBGMVolumeFactor(m_MusicVolume.value);	
		SoundPlayer.SetSndVolumeFactor(m_SoundEffectVolume.value);
	}

	public void Music_OnClick()
	{
		m_BGM_On = !m_BGM_On;
		m_Music_GameObject.SetActive(m_BGM_On);
		m_Music_BoxCollider.enabled = m_BGM_On;
		SoundPlayer.ToggleSound(m_Music_GameObject.activeSelf, m_SoundEffect_GameObject.activeSelf);
		Debug.Log(m_Music_GameObject.activeSelf+ "   "+ m_SoundEffect_GameObject.activeSelf);
	}

	public void SoundEffect_OnClick()
	{
		m_SND_On = !m_SND_On;
		m_SoundEffect_GameObject.SetActive(m_SND_On);
		m_SoundEffect_BoxCollider.enabled = m_SND_On;
		SoundPlayer.ToggleSound(m_Music_GameObject.activeSelf, m_SoundEffect_GameObject.activeSelf);
		Debug.Log(m_Music_GameObject.activeSelf + "   "+ m_SoundEffect_GameObject.activeSelf);
	}
}
