/*
 * Pauses the game by zeroing Time.timeScale and muting sound, then shows the pause panel and
 * restarts its three position tweens and its background fade; resuming goes through the pause
 * panel's countdown.
 */
using UnityEngine;
/// <summary>
/// send it to the "pauseBT" object in the GameScene
/// </summary>
public class PauseButton : MonoBehaviour
{
	public GameObject PausePanel;
	public TweenPosition
		tp_Back2Game,
		tp_MainMenu,
		tp_PauseBoard;
	public TweenAlpha ta_PauseBG;


	public void pauseGame(){
		if (Time.timeScale != 0)
		{
			Time.timeScale = 0;
		}
		SoundPlayer.ToggleSound(false,false);
		PausePanel.SetActive(true);
		
		tp_Back2Game.enabled = true;
		tp_Back2Game.ResetToBeginning();
		
		tp_MainMenu.enabled = true;
		tp_MainMenu.ResetToBeginning();
		
		tp_PauseBoard.enabled = true;
		tp_PauseBoard.ResetToBeginning();

		ta_PauseBG.enabled = true;
		ta_PauseBG.ResetToBeginning();
		
		
	}
}
