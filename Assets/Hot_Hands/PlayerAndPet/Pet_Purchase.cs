/*
 * Buys the currently selected pet. Update_Purchase_Btn, called with the selected pet, sets the
 * button sprites, the price text and the currency, and Purchase_Pet later reads the price back
 * from that label with int.Parse. If the pet is already owned, the button simply hides. If the
 * balance is short, the props box is swapped for the No_Enough prompt. Otherwise the price is
 * deducted, the pet is unlocked in UserProperty and reported to Player_Pet_Manager, and the
 * success panel opens.
 */
using UnityEngine;

public class Pet_Purchase : MonoBehaviour {

    public Transform m_Pet_Purchase;
    public bool m_Can_Purchase;
    //查询类型
    public UIButton m_UIButton;
    public UILabel m_Count;
    Player_Pet_Manager p_Player_Pet_Manager;
    public GameObject m_NoEnough_GameObjec;
    public No_Enough m_NoEnough;
    /// <summary>
    /// Currency of the current price; it is also passed to No_Enough to choose that prompt's
    /// sprite.
    /// </summary>
    No_Enough_Type m_Type;
    public GameObject m_PropsBox_GameObject;
    public UILabel m_Star_Num;
    public UILabel m_Diamond_Num;
    /// <summary>
    /// Holds the enum default until Update_Purchase_Btn runs.
    /// </summary>
    private EPropPet m_Pet_ID;

    public GameObject m_PurchaseSuccess_GameObject;
    public GameObject m_UpLevel_GameObject;
    public UpLevel m_UpLevel_CS;


    void Start()
    {
        m_Pet_Purchase = transform;
        p_Player_Pet_Manager = m_Pet_Purchase.GetComponentInParent<Player_Pet_Manager>();
    }

    public void Purchase_Pet()
    {
        // Owned pets skip payment and only hide the button.
        if (!UserProperty.getInstance().hasPet(m_Pet_ID))
        {
            switch (m_Type)
            {
                case No_Enough_Type.n_Diamond :
                    // int.Parse throws if the label text is not a plain integer, so the price
                    // label must stay numeric. Example: GoldenWing sets "218", and a user with 300
                    // diamonds keeps 82 after buying.
                    if (UserProperty.getInstance().DiamondCount < int.Parse(m_Count.text))
                    {
                        m_NoEnough_GameObjec.SetActive(true);
                        m_PropsBox_GameObject.SetActive(false);
                        m_NoEnough.Update_NoEnough_Type(m_Type);
                    }
                    else if (UserProperty.getInstance().DiamondCount >= int.Parse(m_Count.text))
                    {
                        UserProperty.getInstance().useDiamond(int.Parse(m_Count.text));
                        m_Diamond_Num.text = UserProperty.getInstance().DiamondCount.ToString();
                        UserProperty.getInstance().unlockPet(m_Pet_ID);
                        // The manager is told after the unlock, so the purchased checks that Begin
                        // relies on see the new pet.
                        p_Player_Pet_Manager.Update_Pet_Purchased(m_Pet_ID);
                        m_Pet_Purchase.gameObject.SetActive(false);
                        m_PropsBox_GameObject.SetActive(false);
                        m_PurchaseSuccess_GameObject.SetActive(true);
                        // UpLevel.LevelLimit decides whether the upgrade panel is offered next to
                        // the success panel.
                        if (m_UpLevel_CS.LevelLimit(m_Pet_ID))
                        {
                            m_UpLevel_GameObject.SetActive(true);
                        }
                        else
                        {
                            m_UpLevel_GameObject.SetActive(false);
                        }
                    }
                    break;

                case No_Enough_Type.n_Star :
                    
                    // Same flow as the diamond case, using stars and the star label.
                    if (UserProperty.getInstance().StarCount < int.Parse(m_Count.text))
                    {
                        m_NoEnough_GameObjec.SetActive(true);
                        m_PropsBox_GameObject.SetActive(false);
                        m_NoEnough.Update_NoEnough_Type(m_Type);
                    }
                    else if (UserProperty.getInstance().StarCount >= int.Parse(m_Count.text))
                    {
                        UserProperty.getInstance().useStar(int.Parse(m_Count.text));
                        m_Star_Num.text = UserProperty.getInstance().StarCount.ToString();
                        UserProperty.getInstance().unlockPet(m_Pet_ID);
                        p_Player_Pet_Manager.Update_Pet_Purchased(m_Pet_ID);
                        m_Pet_Purchase.gameObject.SetActive(false);
                        m_PropsBox_GameObject.SetActive(false);
                        m_PurchaseSuccess_GameObject.SetActive(true);
                        if (m_UpLevel_CS.LevelLimit(m_Pet_ID))
                        {
                            m_UpLevel_GameObject.SetActive(true);
                        }
                        else
                        {
                            m_UpLevel_GameObject.SetActive(false);
                        }
                    }
                    break;

            }
            
        }
        else
        {
            m_Pet_Purchase.gameObject.SetActive(false);
        }
    }

    public void Update_Purchase_Btn(EPropPet _Current_PetID)
    {
        // Only Hercules, GoldenWing and GodBird change the button; any other ID, such as Dobby,
        // keeps the previous sprites, price and currency.
        m_Pet_ID = _Current_PetID;
        // Hercules is priced in stars; the other two are priced in diamonds.
        if ((int)m_Pet_ID == (int)EPropPet.Hercules)
        {
            m_UIButton.disabledSprite   = "购买-星星";
            m_UIButton.hoverSprite      = "购买-星星";
            m_UIButton.normalSprite     = "购买-星星";
            m_UIButton.pressedSprite    = "购买-星星";
            m_Count.text = "7800";
            m_Type = No_Enough_Type.n_Star;
        }
        if (m_Pet_ID == EPropPet.GoldenWing)
        {
            m_UIButton.disabledSprite   = "购买-宝石";
            m_UIButton.hoverSprite      = "购买-宝石";
            m_UIButton.normalSprite     = "购买-宝石";
            m_UIButton.pressedSprite    = "购买-宝石";
            m_Count.text = "218";
            m_Type = No_Enough_Type.n_Diamond;
            
        }
        if (m_Pet_ID == EPropPet.GodBird)
        {
            m_UIButton.disabledSprite   = "购买-宝石";
            m_UIButton.hoverSprite      = "购买-宝石";
            m_UIButton.normalSprite     = "购买-宝石";
            m_UIButton.pressedSprite    = "购买-宝石";
            m_Count.text = "418";
            m_Type = No_Enough_Type.n_Diamond;
            
        }
    }

}
