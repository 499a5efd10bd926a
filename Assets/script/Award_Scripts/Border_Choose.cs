/*
 * Positions the highlight frame over the current day's reward slot and treats a click on it as a
 * claim. Day indices 0 to 6 map to fixed local x offsets. The click adds that day's stars, sets
 * the parent Award_Interface claim flag and asks it to refresh, which in turn parks this frame
 * off-screen.
 */
using UnityEngine;

public class Border_Choose : MonoBehaviour {

    public Transform m_Border_Transform;

    private Vector3 m_Border_Position;

    public Award_Interface a_Award_Interface;

	// Use this for initialization
	void Start () 
    {
        // The owning panel is found through the hierarchy, so this frame must be placed under an
        // Award_Interface for the click handler to notify it.
        a_Award_Interface = m_Border_Transform.GetComponentInParent<Award_Interface>();
	}

    /// <summary>
    /// 更改Border的位置在一次点击之后
    /// </summary>
    public void Init_Border_Position(int _DayCount)
    {
        switch (_DayCount)
        {
            case 0:
                m_Border_Position.x = -365f;
                break;
            case 1:
                m_Border_Position.x = -245f;
                break;
            case 2:
                m_Border_Position.x = -125f;
                break;
            case 3:
                m_Border_Position.x = 0f;
                break;
            case 4:
                m_Border_Position.x = 125f;
                break;
            case 5:
                m_Border_Position.x = 245f;
                break;
            case 6:
                m_Border_Position.x = 365f;
                break;
            // Any other index, such as the -1 sent after a claim, parks the frame at x 2000, well
            // past the strip of slots.
            default:
                m_Border_Position.x = 2000;
                break;
        }
        Update_Border_Position();
    }

    /// <summary>
    /// 显示Border的位置
    /// </summary>
    public void Update_Border_Position()
    {
        // Y is fixed at 22 and z keeps whatever the vector held (zero unless changed), so only x
        // varies per day.
        m_Border_Position.y = 22f;
        m_Border_Transform.localPosition = m_Border_Position;
    }

    public void Choose_OnClick()
    {
        a_Award_Interface.m_HasGot_Today = true;
        // The reward grows with the day: count 0 gives 300 stars, each next day adds 100 more up
        // to 800 at count 5, and count 6 gives 1000. Other counts add nothing but still trigger
        // the refresh.
        if(UserProperty.getInstance().RegisterCount==0)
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
        a_Award_Interface.Update_Award_Interface();
        
    }
}
