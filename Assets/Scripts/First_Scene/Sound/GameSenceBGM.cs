/*
 * Starts the looping forest background music at full volume through the attached SoundPlayer.
 */
using UnityEngine;

public class GameSenceBGM : MonoBehaviour 
{
	private SoundPlayer m_snd;

	void Start () 
	{
		m_snd = GetComponent<SoundPlayer>();
		m_snd.play("Sound/_sound/SYSTEM_BGM_Forest" ,1.0f , true);
	
	}

}
