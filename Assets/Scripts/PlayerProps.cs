/*
 * Turns screen touches into hits on traps, prop bubbles and stars. PlayerCtrl calls ScreenCheck
 * each frame; it casts when a touch begins, and also while the finger moves if slide-break is
 * active. RayCastOBJ tries a centre ray and then rays one screen part to the left and right,
 * handling only the first that hits. On a miss it plays a touch effect.
 */
using UnityEngine;

public class PlayerProps : MonoBehaviour {
	public int[] m_arrBagProps;   //背包中的道具
	private RaycastHit hitCenter=new RaycastHit();
	private RaycastHit hitLeft=new RaycastHit();
	private RaycastHit hitRight=new RaycastHit();

	private FXCtrl m_fxCtrl;
	private UICtrl m_uiCtrl;
	
	//射线检测层级
	public LayerMask layerMask;
	
	//虚拟屏幕分辨率（把屏幕分成多少块区域）
	public int i_ScreenPartNum;

	private float m_fOneByScreenPartNum;

	void Start(){
		this.m_arrBagProps = UserProperty.getInstance ().BagPorps;
		this.m_fxCtrl = PlayerManager.m_csPlayerCtrl.EffectCtrl;
		this.m_uiCtrl = PlayerManager.m_csPlayerCtrl.UserInterfaceCtrl;
		// For example, 8 parts on a 1024-pixel-wide screen place the side rays 128 pixels from the
		// touch.
		this.m_fOneByScreenPartNum = 1f / i_ScreenPartNum;
	}

	void Update(){
		//虚拟键盘测试道具
		if (Input.GetKeyDown (KeyCode.G)) {
			PropsManager.PropFunctionByID (PropTypeID.Glove);
		}
	}
	
	/// <summary>
	/// 虚拟屏幕检测
	/// </summary>
	public void ScreenCheck(){
		screenCheckNormal ();
		screenCheckExtra ();
	}
	
	private void screenCheckNormal(){
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				RayCastOBJ ();
			}
		}
	}
	private void screenCheckExtra(){
		//滑动破坏道具状态
		if (PlayerManager.m_csPlayerProperty.SlideBreakable && Input.touchCount>0) {
			if (Input.GetTouch(0).phase== TouchPhase.Moved){
				RayCastOBJ();
				//设置金色拳头
				this.m_fxCtrl.GoldenGlove(Input.mousePosition);
			}
		}
	}


	public void RayCastOBJ(){
		
		float partWidth = Screen.width * m_fOneByScreenPartNum;
		Vector3 offsetVLeft = Vector3.right * partWidth;

		Ray csRayCenter = Camera.main.ScreenPointToRay (Input.mousePosition);
		Ray csRayLeft = Camera.main.ScreenPointToRay (Input.mousePosition - offsetVLeft);
		Ray csRayRight = Camera.main.ScreenPointToRay (Input.mousePosition + offsetVLeft);
		bool isHitCenter=false,isHitLeft=false,isHitRight=false;
		int hitMask = layerMask.value;  //int32的levelMask.value代表所有计算出来的层级
		
		// Side rays are cast only after earlier ones miss, so at most one RayCastJudge runs per
		// check; every ray reaches 100 units on layerMask.
		isHitCenter = Physics.Raycast (csRayCenter.origin, csRayCenter.direction, out hitCenter, 100, hitMask);  
		if(!isHitCenter){
			isHitLeft = Physics.Raycast (csRayLeft.origin, csRayLeft.direction, out hitLeft, 100, hitMask);
		}   
		if(!isHitCenter && !isHitLeft){
			isHitRight = Physics.Raycast (csRayRight.origin, csRayRight.direction, out hitRight, 100, hitMask);
		}
		if (isHitCenter) {
			RayCastJudge(hitCenter);
		}
		if (isHitLeft) {
			RayCastJudge(hitLeft);
		}
		if (isHitRight) {
			RayCastJudge(hitRight);
		}
		//特效处理
		if (!isHitCenter && !isHitLeft && !isHitRight) {
			Vector3 mp = Input.mousePosition;
			// The fixed depth 41.2 places the miss effect at that distance in front of the main
			// camera.
			Vector3 worldPos=Camera.main.ScreenToWorldPoint(new Vector3(mp.x,mp.y,41.2f));
			m_fxCtrl.TouchTrap(worldPos);
		}
	}

	/// <summary>
	/// Traps shake the camera and take BreakPower damage, which is 1 unless SetBreakPower raised
	/// it. Bubbles are hit, and stars are collected here only during slide-break.
	/// </summary>
	private void RayCastJudge(RaycastHit hit){
		//障碍物和星星触发后失效
		GameObject obj = hit.collider.gameObject;
		switch (obj.tag) {
		case "Traps": //障碍物受到粒子特效――>延迟被破坏
			this.m_fxCtrl.TouchTrap(hit.point);
			//震动
			CameraEvent.SetCameraEvent(CameraEventType.Camera_Shake,0.1f);
			TrapBase trapBase=obj.GetComponent<TrapBase>();
			trapBase.TrapBreaking(PlayerManager.m_csPlayerProperty.BreakPower);
			break;
		case "PropBubble":
			PropBubble propBubble=obj.GetComponent<PropBubble>();
			propBubble.hit();
			break;
		case "Star":	//人物接触星星――>星星动画/音效最后被破坏
			if (PlayerManager.m_csPlayerProperty.SlideBreakable) {
				//道具触发
				m_fxCtrl.GetStar(obj.collider);
				m_uiCtrl.SpawnStarFlag(this.world2NGUIPos (obj.transform.position));
				PlayerManager.m_csPlayerProperty.AddStar();
				RoadPerfabs.RemoveStarObject(obj);
			} 
			break;
		}
	}

	//-----------------------------------------
	private  Vector3 world2NGUIPos (Vector3 worldPos)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint (worldPos);
		screenPos.z = 0;
		return UICamera.currentCamera.ScreenToWorldPoint (screenPos); 
	}
}
