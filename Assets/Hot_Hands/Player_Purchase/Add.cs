/*
 * Plus button next to a star or diamond counter. It hides the current panel and opens the purchase
 * interface for that currency.
 */
using UnityEngine;

public class Add : MonoBehaviour {

    public GameObject m_Star_Add_Btn_GameObject;
    public GameObject m_Diamond_Add_Btn_GameObject;
    private No_Enough_Type m_Type;
    public GameObject m_Purchase_Interface_GameObject;
    public Purchase_Interface m_Purchase_Interface_CS;
    public GameObject m_Close_GameObject;

    public void Add_OnClick()
    {
        // The currency depends on which button reference is assigned. Star wins if both are set;
        // if neither is set, m_Type keeps its default n_Star.
        if (m_Star_Add_Btn_GameObject != null)
        {
            m_Type = No_Enough_Type.n_Star;
        }
        else if (m_Diamond_Add_Btn_GameObject != null)
        {
            m_Type = No_Enough_Type.n_Diamond;
        }
        m_Close_GameObject.SetActive(false);
        m_Purchase_Interface_GameObject.SetActive(true);
        m_Purchase_Interface_CS.Update_Purchase_Interface(m_Type);
        
    }
}
