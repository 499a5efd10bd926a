/*
 * Runs the buy button for a locked character. Player_Pet_Manager calls Update_Purchase_Btn with
 * the character on show, which sets the button sprites, the price label and the currency. On
 * click, Purchase_Player parses that label as the price and checks the balance. If the balance
 * covers it, it spends stars or diamonds through UserProperty, unlocks the character and tells the
 * manager; if not, it opens the not-enough panel. Start finds the manager among the parents, so it
 * has to run before the first click.
 */
using UnityEngine;

public class Player_Purchase : MonoBehaviour 
{
	public Transform m_Player_Purchase;
	public bool     m_Can_Purchase;
	public UIButton m_UIButton;
	public UILabel  m_Count;
	private Player_Pet_Manager p_Player_Pet_Manager;
	public GameObject m_NoEnough_GameObjec;
	public No_Enough  m_NoEnough;
	private No_Enough_Type m_Type;
	public GameObject m_PropsBox_GameObject;
	public UILabel    m_Star_Num;
	public UILabel	  m_Diamond_Num;
	private EPropCharacter m_Character_ID;
	public GameObject m_PurchaseSuccess_GameObject;
	public GameObject m_UpLevel_GameObject;
	public UpLevel    m_UpLevel_CS;
	// Use this for initialization
	void Start () 
	{
		m_Player_Purchase 		= transform;
		p_Player_Pet_Manager 	= m_Player_Purchase.GetComponentInParent<Player_Pet_Manager>();
	}

	public void Purchase_Player()
	{
		if(p_Player_Pet_Manager.Get_Player_Is_Purchased() == false)
		{
			Debug.Log(p_Player_Pet_Manager.Get_Player());
		}

		// If the character is already owned, the button only hides itself and nothing is spent.
		if(!UserProperty.getInstance().hasCharacter(m_Character_ID))
		{
			switch(m_Type)
			{
				case No_Enough_Type.n_Diamond :
					// The price is the label text set in Update_Purchase_Btn. A balance below it,
					// for example 500 diamonds against 588, swaps the props box for the not-enough
					// panel, which is told which currency is short.
					if(UserProperty.getInstance().DiamondCount < int.Parse(m_Count.text))
					{
						m_NoEnough_GameObjec.SetActive(true );
						m_PropsBox_GameObject.SetActive(false);
						m_NoEnough.Update_NoEnough_Type(m_Type);
					}
					else if(UserProperty.getInstance().DiamondCount >= int.Parse(m_Count.text))
					{
						UserProperty.getInstance().useDiamond(int.Parse(m_Count.text));
						m_Diamond_Num.text = UserProperty.getInstance().DiamondCount.ToString();
						// unlockCharacter runs before Update_Player_Purchased, which re-reads
						// hasCharacter for the manager's flag.
						UserProperty.getInstance().unlockCharacter(m_Character_ID);
						p_Player_Pet_Manager.Update_Player_Purchased(m_Character_ID);
						m_Player_Purchase.gameObject.SetActive(false);
						m_PropsBox_GameObject	.SetActive(false);
						m_PurchaseSuccess_GameObject.SetActive(true);
						// The level-up panel is shown only when LevelLimit returns true for this
						// character.
						if(m_UpLevel_CS.LevelLimit(m_Character_ID))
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
					if(UserProperty.getInstance().StarCount < int.Parse(m_Count.text))
					{
						m_NoEnough_GameObjec.SetActive(true );
						m_PropsBox_GameObject.SetActive(false);
						m_NoEnough.Update_NoEnough_Type(m_Type);
					}
					else if(UserProperty.getInstance().StarCount >= int.Parse(m_Count.text))
					{
						// The spend comes first and the label is then refreshed from the new
						// balance; for example, 9000 stars against a price of 8888 leaves 112
						// shown.
						UserProperty.getInstance().useStar(int.Parse(m_Count.text));
						m_Star_Num.text = UserProperty.getInstance().StarCount.ToString();
						UserProperty.getInstance().unlockCharacter(m_Character_ID);
						p_Player_Pet_Manager.Update_Player_Purchased(m_Character_ID);
						m_Player_Purchase.gameObject.SetActive(false);
						m_PropsBox_GameObject.SetActive(false);
						m_PurchaseSuccess_GameObject.SetActive(true);
						if(m_UpLevel_CS.LevelLimit(m_Character_ID))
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
			m_Player_Purchase.gameObject.SetActive(false);
		}
	}

	public void Update_Purchase_Btn(EPropCharacter _Current_PlayerID)
	{
		m_Character_ID = _Current_PlayerID;
		// Only IdeaMore (8888 stars) and SnowWhite (588 diamonds) are priced here. Any other ID
		// keeps the sprites, price and currency from the previous call, while m_Character_ID still
		// changes.
		if(m_Character_ID == EPropCharacter.IdeaMore)
		{
			m_UIButton.disabledSprite	= "购买-星星";
			m_UIButton.hoverSprite		= "购买-星星";
			m_UIButton.normalSprite 	= "购买-星星";
			m_UIButton.pressedSprite 	= "购买-星星";
			m_Count.text				= "8888";
			m_Type						= No_Enough_Type.n_Star;
		}

		if(m_Character_ID == EPropCharacter.SnowWhite)
		{
			m_UIButton.disabledSprite	= "购买-宝石"; 
			m_UIButton.hoverSprite		= "购买-宝石";
			m_UIButton.normalSprite 	= "购买-宝石";
			m_UIButton.pressedSprite 	= "购买-宝石";
			m_Count.text				= "588";
			m_Type						= No_Enough_Type.n_Diamond;
		}
	}
}
