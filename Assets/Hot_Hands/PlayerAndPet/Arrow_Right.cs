/*
 * Right arrow button that sends a rightward step (false) to the player name selector if it is
 * assigned, otherwise to the pet selector.
 */
using UnityEngine;

public class Arrow_Right : MonoBehaviour {

    public Transform m_Right_Arrow;
    public Player_Name p_Player_Name;
    public Pet_Name p_Pet_Name;

    void Start()
    {
        m_Right_Arrow = transform;
    }

    public void Arrow_OnClick()
    {
        if (p_Player_Name != null)
        {
            p_Player_Name.m_Name_Change(false);
        }
        else if (p_Pet_Name != null)
        {
            p_Pet_Name.m_Name_Change(false);
        }
    }
}
