/*
 * One package button in the purchase interface. Update_UISprite sets its currency and amount, and
 * Purchase_OnClick matches the amount against fixed packages. Star packages are paid in diamonds
 * at 100 stars per diamond. Diamond packages record the amount to credit in Diamond_want and then
 * call a payment method on the current Android activity. Pur_Success, the callback, credits that
 * amount afterwards.
 */
using UnityEngine;

public class User_Purchase : MonoBehaviour {

    public UIButton      m_UIButton;
    public UILabel       m_UILabel;
    public UILabel       m_UILabel_Star;
    public UILabel       m_UILabel_Diamond;
    private No_Enough_Type m_Type;
    private int          m_Count;
    private int          pay_Diamond;
    public GameObject    m_PurchaseSuccess_GameObject;
    public GameObject    m_NoEnough_GameObject;
    public No_Enough     m_NoEnough_CS;
    //-----------------------------购钻石
    public Diamond_want Diamonds_want_to_buy;
    private AndroidJavaClass jarc;
    private AndroidJavaObject jaro;
    private bool Is_PurSuc;

        
    void Start()
    {
        // UnityPlayer.currentActivity is the Java activity that receives the payment calls made
        // below.
        jarc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jaro = jarc.GetStatic<AndroidJavaObject>("currentActivity");
        pay_Diamond = 0;
    }

    public void Update_UISprite(No_Enough_Type _Type , int _Count)
    {
        m_Type = _Type;
        m_Count = _Count;
        switch (m_Type)
        {
            case No_Enough_Type.n_Star :
                m_UIButton.disabledSprite = "购买-宝石";
                m_UIButton.hoverSprite    = "购买-宝石";
                m_UIButton.normalSprite   = "购买-宝石";
                m_UIButton.pressedSprite  = "购买-宝石";
                // For star packages, the label shows the diamond cost.
                m_UILabel.text = m_Count.ToString();
                break;

            case No_Enough_Type.n_Diamond :
                m_UIButton.disabledSprite = "购买-RMB";
                m_UIButton.hoverSprite    = "购买-RMB";
                m_UIButton.normalSprite   = "购买-RMB";
                m_UIButton.pressedSprite  = "购买-RMB";
                m_UILabel.text = m_Count.ToString();
                break;
        }
    }

    public void Purchase_OnClick()
    {
        switch (m_Type)
        {

            case No_Enough_Type.n_Star :
                //---------------------60
                if (m_Count == 60)
                {
                    if (UserProperty.getInstance().DiamondCount >= m_Count)
                    {
                        // Stars are added only when useDiamond reports success, so a failed
                        // deduction adds nothing.
                        if (UserProperty.getInstance().useDiamond(m_Count))
                        {
                            UserProperty.getInstance().addStar(6000);
                            m_PurchaseSuccess_GameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        m_NoEnough_GameObject.SetActive(true);
                        m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Diamond);
                    }
                }
                //---------------------140
                if (m_Count == 140)
                {
                    if (UserProperty.getInstance().DiamondCount >= m_Count)
                    {
                        if (UserProperty.getInstance().useDiamond(m_Count))
                        {
                            UserProperty.getInstance().addStar(14000);
                            m_PurchaseSuccess_GameObject.SetActive(true);
                        }
                    } 
                    else
                    {
                        m_NoEnough_GameObject.SetActive(true);
                        m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Diamond);
                    }
                }
                //---------------------500
                if (m_Count == 500)
                {
                    if (UserProperty.getInstance().DiamondCount >= m_Count)
                    {
                        if (UserProperty.getInstance().useDiamond(m_Count))
                        {
                            UserProperty.getInstance().addStar(50000);
                            m_PurchaseSuccess_GameObject.SetActive(true);
                        }
                    } 
                    else
                    {
                        m_NoEnough_GameObject.SetActive(true);
                        m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Diamond);
                    }
                }
                //---------------------1200
                if (m_Count == 1200)
                {
                    if (UserProperty.getInstance().DiamondCount >= m_Count)
                    {
                        if (UserProperty.getInstance().useDiamond(m_Count))
                        {
                            UserProperty.getInstance().addStar(120000);
                            m_PurchaseSuccess_GameObject.SetActive(true);
                        }
                    } 
                    else
                    {
                        m_NoEnough_GameObject.SetActive(true);
                        m_NoEnough_CS.Update_NoEnough_Type(No_Enough_Type.n_Diamond);
                    }
                }
                // The labels refresh after every outcome. The diamond label goes through Unity's
                // bool conversion, so it may be unassigned, but the star label must be set.
                m_UILabel_Star.text     = UserProperty.getInstance().StarCount.ToString();
                if (m_UILabel_Diamond)
                {
                    m_UILabel_Diamond.text  = UserProperty.getInstance().DiamondCount.ToString();
                }
                break;
            case No_Enough_Type.n_Diamond:

                // Amounts 2, 4, 10 and 20 map to 60, 140, 500 and 1200 diamonds, and an unlisted
                // amount does nothing. The diamond count is stored before the Java call because
                // the callback reads it back from Diamond_want.
                if (m_Count == 2)
                {
                    Diamonds_want_to_buy.Diamonds_want = 60;
                    jaro.Call("egamePay_Tool1");
                }
                if (m_Count == 4)
                {
                    Diamonds_want_to_buy.Diamonds_want = 140;
                    jaro.Call("egamePay_Tool2");
                }
                if (m_Count == 10)
                {
                    Diamonds_want_to_buy.Diamonds_want = 500;
                    jaro.Call("egamePay_Tool3");
                }
                if (m_Count == 20)
                {
                    Diamonds_want_to_buy.Diamonds_want = 1200;
                    jaro.Call("egamePay_Tool4");
                }
                break;
        }

    }
    //-----------------回调购钻石
    public void Pur_Success(string _PurSuc)
    {
        // The string argument is not read. The credited amount is whatever Diamond_want holds from
        // the last package click, so another click before the callback changes what gets credited.
        UserProperty.getInstance().addDiamond(Diamonds_want_to_buy.Diamonds_want);
        if (m_UILabel_Diamond)
        {
            m_UILabel_Diamond.text = UserProperty.getInstance().DiamondCount.ToString();
        }
        if (m_PurchaseSuccess_GameObject)
        {
            m_PurchaseSuccess_GameObject.SetActive(true);
        }
	}

}
