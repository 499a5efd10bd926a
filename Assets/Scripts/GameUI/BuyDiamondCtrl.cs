/*
 * Runs the pay-to-revive dialog. show sets the price to g_iRequredDiamond times a multiplier that
 * is raised by g_iBuyDiamondMult after each paid revive, so with the defaults the costs go 10, 20,
 * 40. Revive spends that price, saves the user data and revives the player, or opens the diamond
 * purchase panel when the player is short. Cancel ends the run, resets the multiplier and opens
 * the dead panel.
 */
using UnityEngine;
/// <summary>
/// send it to the "BuyDiamondPanel" object in the GameScene
/// </summary>
public class BuyDiamondCtrl : MonoBehaviour
{
	public static int g_iRequredDiamond = 10;			// 一开始是10个钻石
	public static int g_iBuyDiamondMult = 2;			// 在购买钻石后, 下次的钻石价格 = 上次钻石价格 * g_iBuyDiamondMult;

	public DeadPanelCtrl cs_DeadPanelCtrl;
	public GameObject go_BuyDiamondPanel;
	public UILabel lb_BuyDiamondNum;
	public UILabel lb_PlayerRestDiamond;
	public TweenScale cs_TweenScalePanel;
	
	public GameObject go_PayDiamondPanel;
	public Purchase_Interface cs_PurchaseInterface;

	private int m_iDiamondRequreMult = 1;				// 锻炼次数加成
	private int m_iBuyNum;

	public void Start()
	{
		m_iBuyNum = g_iRequredDiamond;
		m_iDiamondRequreMult = 1;
	}

	public void show()
	{
		m_iBuyNum = g_iRequredDiamond * m_iDiamondRequreMult;
		lb_BuyDiamondNum.text = "x" + m_iBuyNum.ToString();
		lb_PlayerRestDiamond.text = "您的剩余钻石数量 : " + UserProperty.getInstance().DiamondCount.ToString();
		cs_TweenScalePanel.enabled = true;
		cs_TweenScalePanel.ResetToBeginning();
		go_BuyDiamondPanel.SetActive(true);
		return;
	}

	public void unshow()
	{
		go_BuyDiamondPanel.SetActive(false);
		return;
	}

	public void Revive()
	{
		// m_iBuyNum is only recomputed in show, so Revive charges the price last displayed even
		// though the multiplier is raised first.
		if (UserProperty.getInstance().DiamondCount >= m_iBuyNum)
		{
			m_iDiamondRequreMult *= g_iBuyDiamondMult;
			UserProperty.getInstance().useDiamond(m_iBuyNum);
			GameXmlReader.getInstance().updateUserProperty(UserProperty.getInstance());
			PlayerManager.m_csPlayerCtrl.revive();
			go_BuyDiamondPanel.SetActive(false);
		}
		else
		{
			cs_PurchaseInterface.Update_Purchase_Interface(No_Enough_Type.n_Diamond);
			go_PayDiamondPanel.SetActive(true);
			go_BuyDiamondPanel.SetActive(false);
		}
		return;
	}

	public void Cancel()
	{
		PlayerManager.m_csPlayerProperty.GameOverFunc();
		m_iDiamondRequreMult = 1;
		cs_DeadPanelCtrl.show();
		go_BuyDiamondPanel.SetActive(false);
		return;
	}
}
