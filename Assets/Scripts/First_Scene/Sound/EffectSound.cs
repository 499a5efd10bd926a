/*
 * Plays the tap, prop or pause clip once at full volume through the object's AudioSource, one
 * method per button event.
 */
using UnityEngine;

public class EffectSound : MonoBehaviour 
{

	public AudioClip tapSound;
	public AudioClip UsePropSound;
	public AudioClip PauseSound ;  
	
	public void Button_PlayTapSound()  
	{
		audio.PlayOneShot (tapSound, 1);
	}
	
	public void Button_PlayPropSound(){
		audio.PlayOneShot(UsePropSound,1);
	}
	public void Button_PlayPauseSound(){
		audio.PlayOneShot(PauseSound,1);
	}
}
