/*
 * Toggle button for a consumable prop that costs stars or diamonds. Set_ConSumeID must run first
 * to set the prop ID, the currency and the price. Selecting the prop charges the price through
 * UserProperty and deselecting refunds it, and each change refreshes the matching label. If the
 * balance is too low when selecting, the owning panel is hidden and the No_Enough prompt opens for
 * that currency.
 */
using UnityEngine;

public class Choose_Props : MonoBehaviour {

    public GameObject    m_Choose_GameObject;
           /// <summary>
           /// Flipped before Choose_SetActive is called, so that method can tell whether to charge
           /// or refund.
           /// </summary>
           bool          m_Is_Chose;
    public EPropConsume  m_Consume_ID;

           PayFor        m_Pay;
           /// <summary>
           /// Holds 0 until Set_ConSumeID runs, so any balance passes the check.
           /// </summary>
           int           m_PayCount;

    public UILabel m_StarNum;
    public UILabel m_DiamondNum;
    //-------------------提示不足
    public GameObject m_NoEnough_GameObject;
    public No_Enough  m_NoEnough_CS;

    public GameObject m_Close_GameObject;
                     
    public void Choose_OnClick()
    {
        if (m_Is_Chose)
        {
            // Deselecting needs no balance check because the price is given back.
            m_Is_Chose = false;
            Choose_SetActive();
        }
        else
        {
            // A PayFor value other than Star or Diamond makes the click do nothing.
            switch (m_Pay)
            {
                case PayFor.Star :
                    // Example: with 50 stars and a price of 30, the prop is selected and 20 stars
                    // remain; with 20 stars the not-enough prompt opens instead.
                    if (UserProperty.getInstance().StarCount >= m_PayCount)
                    {
                        m_Is_Chose = true;
                        Choose_SetActive();
                    }
                    else
                    {
                        m_Close_GameObject.SetActive(false);
                        m_NoEnough_GameObject.SetActive(true);
                        m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Star);
                    }
                    break;
                case PayFor.Diamond :
                    if (UserProperty.getInstance().DiamondCount >= m_PayCount)
                    {
                        m_Is_Chose = true;
                        Choose_SetActive();
                    }
                    else
                    {
                        m_Close_GameObject.SetActive(false);
                        m_NoEnough_GameObject.SetActive(true);
                        m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Diamond);
                    }
                    break;
            }
            
        }
        
    }

    private void Choose_SetActive()
    {
        switch (m_Pay)
        {
            case PayFor.Star :
                if (!m_Is_Chose)
                {
                    m_Choose_GameObject.SetActive(false);
                    // The prop is marked unchosen in the same step as the refund, so the chosen
                    // flag and the balance change together.
                    UserProperty.getInstance().checkConsumeProp(m_Consume_ID, false);
                    UserProperty.getInstance().addStar(m_PayCount);
                    m_StarNum.text = UserProperty.getInstance().StarCount.ToString();
                }
                else
                {
                    m_Choose_GameObject.SetActive(true);
                    UserProperty.getInstance().checkConsumeProp(m_Consume_ID, true);
                    UserProperty.getInstance().useStar(m_PayCount);
                    m_StarNum.text = UserProperty.getInstance().StarCount.ToString();
                }
                break;
            
            case PayFor.Diamond :
                if (!m_Is_Chose)
                {
                    m_Choose_GameObject.SetActive(false);
                    UserProperty.getInstance().checkConsumeProp(m_Consume_ID, false);
                    UserProperty.getInstance().addDiamond(m_PayCount);
                    m_DiamondNum.text = UserProperty.getInstance().DiamondCount.ToString();
                }
                else
                {
                    m_Choose_GameObject.SetActive(true);
                    UserProperty.getInstance().checkConsumeProp(m_Consume_ID, true);
                    UserProperty.getInstance().useDiamond(m_PayCount);
                    m_DiamondNum.text = UserProperty.getInstance().DiamondCount.ToString();
                }
                break;
        }
    }

    //新版配置信息后接受选项ID
    public void Set_ConSumeID(EPropConsume _ConsumeID, PayFor _Pay ,int _PayCount)
    {
        // Only stores the configuration; the selection state and the balances are not touched
        // here.
        m_Consume_ID = _ConsumeID;
        m_Pay        = _Pay;
        m_PayCount   = _PayCount;
    }

}
