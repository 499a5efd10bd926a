/*
 * Fills the purchase interface for one currency: it sets the header sprite and gives each of the
 * first four User_Purchase entries its package amount. For stars these amounts are diamond prices;
 * for diamonds they are the values that User_Purchase maps to payment calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class Purchase_Interface : MonoBehaviour {

    public GameObject m_Self_GameObject;
    public UISprite m_UISprite;
    private No_Enough_Type m_Type;

    /// <summary>
    /// Needs at least four entries, because the indexing throws otherwise. Entries past the fourth
    /// are left untouched.
    /// </summary>
    public List<User_Purchase> m_Purchase_CS;

    public void Update_Purchase_Interface(No_Enough_Type _Type)
    {
        m_Type = _Type;
        switch (m_Type)
        {
            case No_Enough_Type.n_Star :
            m_UISprite.spriteName = "购买星星";
                m_Purchase_CS[0].Update_UISprite(m_Type, 60);
                m_Purchase_CS[1].Update_UISprite(m_Type, 140);
                m_Purchase_CS[2].Update_UISprite(m_Type, 500);
                m_Purchase_CS[3].Update_UISprite(m_Type, 1200);
                break;
            case No_Enough_Type.n_Diamond :
                m_UISprite.spriteName = "购买魔钻";
                m_Purchase_CS[0].Update_UISprite(m_Type, 2);
                m_Purchase_CS[1].Update_UISprite(m_Type, 4);
                m_Purchase_CS[2].Update_UISprite(m_Type, 10);
                m_Purchase_CS[3].Update_UISprite(m_Type, 20);
                break;
        }
    }
}
