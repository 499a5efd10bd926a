/*
 * Sets up the prop house on load. It starts a score download, caches the WebManager instance and
 * plays the background track looping at volume 0.2. Judger then decides which of the daily-award,
 * gift and choose panels are visible.
 */
using UnityEngine;

public class RegisterToday : MonoBehaviour 
{
	public GameObject m_Award_GameObject;
	public GameObject m_Gift_GameObject;
	public GameObject m_Choose_GameObject;
	public WebManager m_Rank;
	public SoundPlayer m_SoundPlayer;
	// Use this for initialization
	void Start () 
	{
		WebManager.GetInstance().DownloadScore();
		m_Rank = WebManager.GetInstance();

		m_SoundPlayer.play("Sound/_sound/UI_BGM_PropHouse", 0.2f, true);

		Judger();
	}

	private void Judger()
	{
		if(UserProperty.getInstance().IsRegisterToday == true)
		{
			m_Award_GameObject.SetActive(false);
			if(UserProperty.getInstance().IsVIP == true)
			{
				m_Gift_GameObject.SetActive(false);
				m_Choose_GameObject.SetActive(true);
				return;
			}
			else
			{
                // Non-VIP players get the gift on every third level counter from 3 up (3, 6, 9,
                // ...), which hides the choose panel below. For example, 4 gives 4 % 3 = 1, so the
                // choose panel shows instead.
                if ((PlayerProperty.LevelCounter > 2 && PlayerProperty.LevelCounter % 3 == 0))
                {
                    m_Gift_GameObject.SetActive(true);
				}
				else
				{
					m_Gift_GameObject.SetActive(false);
					m_Choose_GameObject.SetActive(true);
					return;
				}
			}
		}
		else
		{
			// If the player has not registered today, the award panel shows and the choose panel
			// is hidden below; the gift panel is left as it is.
			m_Award_GameObject.SetActive(true);
		}
		m_Choose_GameObject.SetActive(false);
	}
}
