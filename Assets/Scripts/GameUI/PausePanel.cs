/*
 * Back2Game hands resuming to the BackGameTimer countdown instead of unpausing directly;
 * Back2MainMenu restores time scale and sound before leaving the scene.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    public BackGameTimer backGameTimer;

    public void Back2Game()
	{
        backGameTimer.gameObject.SetActive(true);
        backGameTimer.ResetToBeginning();
		if(this.gameObject.activeSelf)
        gameObject.SetActive(false); 
	}

    public void Back2MainMenu()
	{
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
		SoundPlayer.ToggleSound(true,true);
		ApplicationManager.ToMainMenu();
	}
}
