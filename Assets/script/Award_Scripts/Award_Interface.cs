/*
 * Drives the seven-day sign-in reward panel. On start it reads the registered day count from
 * UserProperty, sets each Button_Get state and places the Border_Choose highlight. Claims come
 * from Button_Get or Border_Choose: each adds stars, sets m_HasGot_Today and then calls
 * Update_Award_Interface to refresh the panel.
 */
using UnityEngine;

public class Award_Interface : MonoBehaviour {

    public TweenScale m_Award_Tween;

    public UILabel m_StarCount;

    public System.Collections.Generic.List<Button_Get> m_Button_List;

    public Border_Choose m_Border_Choose;

    public GameObject m_SpecialAward_GameObject;      

    public bool m_HasGot_Today = false;

    private int m_DayCount;

	void Start () 
    {
        Get_Award_DayCount();
        m_Award_Tween.enabled = true;
        m_Award_Tween.ResetToBeginning();
	}


    /// <summary>
    /// Needs at least seven buttons and m_DayCount in 0..6. For example, a count of 2 marks buttons
    /// 0 and 1 Got, button 2 Get, and buttons 3 to 6 Unget, with the border at x -125.
    /// </summary>
    private void Set_Button_State()
    {
        //设置前n个button为回勾颜色,0 - m_DayCount 为回勾颜色
        for (int i = 0; i < m_DayCount; i++)
        {
            m_Button_List[i].Init_Button_State(Button_State.Got);
        }
        //第n个buttion为可领的按钮,m_Daycount 为可领的按钮
        m_Button_List[m_DayCount].Init_Button_State(Button_State.Get);
        //设置后n个button为不可领取,m_DayCount+1 之后为不可领的按钮
        for (int i = m_DayCount + 1; i < 7; i++)
        {
            m_Button_List[i].Init_Button_State(Button_State.Unget);
        }
        //更改Border的位置
        m_Border_Choose.Init_Border_Position(m_DayCount);
    }

    public void Update_Award_Interface()
    {
        if(m_HasGot_Today)
        {
            // The count is checked before RegisterToday increments it, so claiming at a count of 6
            // or more shows the special award.
            if(UserProperty.getInstance().RegisterCount<6)
            {
                m_SpecialAward_GameObject.SetActive(false);
            }
            else
            {
                m_SpecialAward_GameObject.SetActive(true);
            }
            UserProperty.getInstance().RegisterToday(); //天数+1,并保存进Xml
            m_Button_List[m_DayCount].Update_Button(Button_State.Got);
            // -1 falls to the default case in Border_Choose, which moves the highlight off to x
            // 2000.
            m_Border_Choose.Init_Border_Position(-1);
            m_StarCount.text = UserProperty.getInstance().StarCount.ToString();
        }
    }

    public void Get_Award_DayCount()
    {
        m_DayCount = UserProperty.getInstance().RegisterCount;
        m_HasGot_Today = false;
        Set_Button_State();
    }
}
