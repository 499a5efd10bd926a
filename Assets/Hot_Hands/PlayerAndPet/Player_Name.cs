/*
 * Character selector label. It cycles EPropCharacter values from Susan to SnowWhite with
 * wraparound, updates the name label and reports each choice to the Player_Pet_Manager assigned in
 * the inspector. It starts on Susan.
 */
using UnityEngine;

public class Player_Name : MonoBehaviour {

    public UILabel m_Player_Name;
    private EPropCharacter m_Player;
           string m_Susan;
           string m_IdeaMore;
           string m_Prince;
           string m_SnowWhite;
          /// <summary>
          /// Must be assigned in the inspector, because Start calls it without a null check.
          /// </summary>
          public Player_Pet_Manager p_Player_Pet_Manager;


    void Start()
    {
        m_Susan     = "汉娜";
        m_IdeaMore  = "主意多";
        m_Prince    = "王子";
        m_SnowWhite = "白雪公主";
        m_Player = EPropCharacter.Susan;
        m_Player_Name.text = m_Susan;
        p_Player_Pet_Manager.Change_Player(m_Player);
    }

    public void m_Name_Change(bool _Is_Left)
    {
        // Left steps up in enum order and wraps SnowWhite to Susan; right steps down and wraps
        // Susan to SnowWhite. Example: from Susan, one right click gives SnowWhite.
        if (_Is_Left)
        {
            if (m_Player == EPropCharacter.SnowWhite)
            {
                m_Player = EPropCharacter.Susan;
            }
            else if (m_Player >= EPropCharacter.Susan && m_Player < EPropCharacter.SnowWhite)
            {
                // The arithmetic assumes the values from Susan to SnowWhite are consecutive
                // integers.
                m_Player = (EPropCharacter)((int)m_Player + 1);
            }
        }
        else
        {
            if (m_Player == EPropCharacter.Susan)
            {
                m_Player = EPropCharacter.SnowWhite;
            }
            else if (m_Player > EPropCharacter.Susan && m_Player <= EPropCharacter.SnowWhite)
            {
                m_Player = (EPropCharacter)((int)m_Player - 1);
            }
        }
        if (m_Player == EPropCharacter.Susan)
        {
            m_Player_Name.text = m_Susan;
        }
        if (m_Player == EPropCharacter.IdeaMore)
        {
            m_Player_Name.text = m_IdeaMore;
        }

        if (m_Player == EPropCharacter.SnowWhite)
        {
            m_Player_Name.text = m_SnowWhite;
        }
        p_Player_Pet_Manager.Change_Player(m_Player);
    }
}
