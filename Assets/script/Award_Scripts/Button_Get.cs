/*
 * One reward slot of the sign-in panel. It keeps a Button_State and shows it by switching its
 * sprite. When clicked in the claimable state, it grants the day's stars and tells the parent
 * Award_Interface to refresh.
 */
using UnityEngine;

public class Button_Get : MonoBehaviour {

    public Transform m_Button_Transform;

    public UISprite m_UISprite;

    public UIButton m_UIButton;

    private Button_State m_Button_State;

    private Award_Interface a_Award_Interface;
    void Start () 
    {
        // Looks up the owning panel through the hierarchy, so the slot must be placed under an
        // Award_Interface.
        a_Award_Interface = m_Button_Transform.GetComponentInParent<Award_Interface>();
	}

    /// <summary>
    /// 在加载时设置sprite的状态
    /// </summary>
    /// <param name="_Button_State"></param>
    public void Init_Button_State(Button_State _Button_State)
    {
        m_Button_State = _Button_State;
        Update_Button(m_Button_State);
    }

    /// <summary>
    /// 点击button之后，sprite的改变
    /// </summary>
    /// <param name="_Button_State"></param>
    public void Update_Button(Button_State _Button_State)
    {
        m_Button_State = _Button_State;
        // The sprite name is the enum name itself, so the atlas needs sprites named exactly Got,
        // Get and Unget.
        m_UISprite.spriteName = m_Button_State.ToString();
    }

    public void Button_OnClick()
    {
        // Only the Get slot responds; clicks on Got and Unget slots are ignored. The star table
        // matches Border_Choose.Choose_OnClick; for example, count 3 adds 600.
        if (m_Button_State == Button_State.Get)
        {
            a_Award_Interface.m_HasGot_Today = true;
            if (UserProperty.getInstance().RegisterCount == 0)
            {
                UserProperty.getInstance().addStar(300);
            }
            else if (UserProperty.getInstance().RegisterCount == 1)
            {
                UserProperty.getInstance().addStar(400);
            }
            else if (UserProperty.getInstance().RegisterCount == 2)
            {
                UserProperty.getInstance().addStar(500);
            }
            else if (UserProperty.getInstance().RegisterCount == 3)
            {
                UserProperty.getInstance().addStar(600);
            }
            else if (UserProperty.getInstance().RegisterCount == 4)
            {
                UserProperty.getInstance().addStar(700);
            }
            else if (UserProperty.getInstance().RegisterCount == 5)
            {
                UserProperty.getInstance().addStar(800);
            }
            else if (UserProperty.getInstance().RegisterCount == 6)
            {
                UserProperty.getInstance().addStar(1000);
            }
            // The refresh only acts because m_HasGot_Today was just set above.
            a_Award_Interface.Update_Award_Interface();
        }
        
    }
}
