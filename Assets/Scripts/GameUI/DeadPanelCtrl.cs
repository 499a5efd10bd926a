/*
 * Shows the end-of-run panel with the player's results and replays its tweens. When the record was
 * broken, it also shows the new-record marker and the name input. Its buttons return to the main
 * menu or restart the game scene, and the name input saves and uploads the record holder's name.
 */
using UnityEngine;

/// <summary>
/// send it to the "DeadPanel" object in the GameScene
/// 该类中需要的依赖项有 :PlayerProperty - TweenPosition - UILable - GameObject-MainMenu - 
/// </summary>
public class DeadPanelCtrl : MonoBehaviour
{
	public GameObject go_DeadPanel;		// UI_panel
	public GameObject go_NewRecordSprt; // 排行榜图标sprite
	
	public GameObject go_NewNameInput; // 排行榜的名字
	// 通过检测w分数来进行设置的
	public UITweener[] tweenFXs;

	private PlayerProperty cs_PlayerProperty;
	public UILabel[] cs_Labels;
	public UILabel newName;
	void Start()
	{
		cs_PlayerProperty = PlayerManager.m_csPlayerProperty;
	}
	
	public void show()
	{
		// cs_Labels needs at least five entries, filled in order with the score, the distance
		// truncated to a whole number, a fixed "1", the stars and the diamonds.
		cs_Labels[0].text = cs_PlayerProperty.ResultScore.ToString();
		cs_Labels[1].text = ((int)cs_PlayerProperty.Distance).ToString();
		cs_Labels[2].text = "1";
		cs_Labels[3].text = cs_PlayerProperty.StarCount.ToString();
		cs_Labels[4].text = cs_PlayerProperty.DiamondCount.ToString();
		
		if (PlayerManager.m_csPlayerProperty.IsRecordBreaking)
		{
			go_NewRecordSprt.SetActive(true);
			go_NewNameInput.SetActive(true);
		}

		go_DeadPanel.SetActive(true);
		for (int i = 0; i != tweenFXs.Length; ++i)
		{
			tweenFXs[i].enabled = true;
			tweenFXs[i].ResetToBeginning();
		}
		
		return;
	}
	
	public void unshow()
	{
		// Only the record sprite is hidden here; the name input is hidden by NewNameInput once a
		// name is submitted.
		go_NewRecordSprt.SetActive(false);		// 先设置为不显示
		go_DeadPanel.SetActive(false);
		return;
	}

	public void ToMainMenu()
	{
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
		ApplicationManager.ToMainMenu();
		return;
	}
	
	public void ToGameScene()
	{
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
		ApplicationManager.ToGameSence();
		return;
	}
	public void NewNameInput()
	{
		go_NewNameInput.SetActive(false);
			
        
		UserProperty p_UP = UserProperty.getInstance();
		
		p_UP.MaxScoreName = newName.text;

		GameXmlReader.getInstance().updateUserProperty(p_UP);

		WebManager.GetInstance().UploadScore(p_UP.MaxScoreName,p_UP.MaxScore);

		return;
	}
}
