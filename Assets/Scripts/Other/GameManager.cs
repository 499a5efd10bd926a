/*
 * On scene start, loads the saved player data into the UserProperty singleton and picks the UI
 * root's fixed height from the screen aspect ratio.
 */
using UnityEngine;

/// <summary>
/// Game manager.
/// 进入GameScene场景并初始化读取
/// 主要做了对userProperty初始化读取操作
/// </summary>

public class GameManager : MonoBehaviour {

	private UIRoot m_UIRoot;
	public GameManager()
	{

	}
    
    private static bool m_bGameManagerEixt = false;
    void Awake()
    {
        if (!m_bGameManagerEixt)
        {
            m_bGameManagerEixt = true;
        }
        GameXmlReader.getInstance().readUserProperty();
		m_UIRoot = FindObjectOfType<UIRoot>();

		float ratio = (float)Screen.width / (float)Screen.height;
		// Ratios above 1.6 use 720, others 850: 1920x1080 gives 1.78 and 720, while 1280x800 gives
		// exactly 1.6 and 850.
		m_UIRoot.manualHeight = ratio > 1.6f ? 720 : 850;
    }
}
