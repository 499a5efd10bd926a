/*
 * Binds one bag slot to the prop stored at index BagNum in the player's bag array and shows its
 * icon. On use it fires that prop, records the use and empties the slot.
 */
using UnityEngine;

public class Props : MonoBehaviour {

	// 道具贴图
	public UISprite m_UIS;

	// 玩家角色上的背包ID : 用于绑定道具索引使用
	public int PropID;
	// 背包栏道具索引
	public int BagNum;
	// 属性关联道具索引
	public int[] arr;

	public void Start(){
		getPropID();
	}

	//在游戏界面每局结束时，为每个背包窗口，贴上属于它的道具贴图
	public void getPropID(){
		arr = PlayerManager.m_csPlayerProps.m_arrBagProps;
		PropID = arr[BagNum];
		m_UIS.spriteName  = PropID.ToString();
	}


// 此处用于背包栏的道具贴图进行隐藏，并使用道具
	public void playerBagPropUse(){
		if (PropID == -1)
		{
			return;
		}
		PropsManager.PropFunctionByID((PropTypeID)PropID);

		// 在person中的道具用到的个数 + 1
		UserProperty.getInstance().UseProp(BagNum);
		// -1 marks the slot empty, so further taps return early.
		PropID = -1;

		// Icon
		m_UIS.enabled = false;
	}
}
