/*
 * Not-enough prompt. Update_NoEnough_Type records which currency ran short and switches the
 * sprite, and Sure_OnClick closes the prompt and opens the purchase interface for that same
 * currency.
 */
using UnityEngine;

public class No_Enough : MonoBehaviour {
  
    public GameObject m_Self_GameObject;
    public UISprite m_NoEnough_UISprite;
    private No_Enough_Type m_Type;
    public GameObject m_Purchase_Interface;
    public Purchase_Interface m_Purchase_Interface_CS;

    public void Update_NoEnough_Type(No_Enough_Type _Type)
    {
        m_Type = _Type;
        switch (m_Type)
        {
            case No_Enough_Type.n_Star:
                m_NoEnough_UISprite.spriteName = "星星不足";
                break;

            case No_Enough_Type.n_Diamond:
                m_NoEnough_UISprite.spriteName = "魔钻不足";
                break;
        }
    }

    public void Sure_OnClick()
    {
        m_Self_GameObject.SetActive(false);
        m_Purchase_Interface.SetActive(true);

        m_Purchase_Interface_CS.Update_Purchase_Interface(m_Type);
    }
}

public enum No_Enough_Type
{
    /// <summary>
    /// n_Star is 0, so it is the value of any No_Enough_Type field left unset.
    /// </summary>
    n_Star = 0,
    n_Diamond,
}
