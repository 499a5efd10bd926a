/*
 * SpawnStarFlag creates a flying star under root and tweens it from the world point begin to end.
 * disappear adds star power to the scene's bar, if one exists, and destroys the flag.
 */
using UnityEngine;

/// <summary>
/// 列表上的星星显示问题，调用法
/// </summary>
public class SpeedStarFlagCtrl : MonoBehaviour
{
    public static void SpawnStarFlag(GameObject root, GameObject pfb_StarFlag , Vector3 begin , Vector3 end, float duration )
    {
		GameObject obj = NGUITools.AddChild(root, pfb_StarFlag);
		TweenPosition tweenPosition = obj.GetComponent<TweenPosition>();// 飞行动画

		// 对obj的NGUI的坐标系统进行一定的偏移处理
		obj.transform.position = begin;
		// Setting the world position and reading localPosition back converts begin into the
		// tween's local start; end is passed through unchanged.
		tweenPosition.from = obj.transform.localPosition;
		tweenPosition.to = end;
		tweenPosition.duration = duration;
		tweenPosition.ResetToBeginning();
    }
    
    
	private StarSpeedUpBarCtrl starSpeedUpCtrl;

	private void Start()
	{
		starSpeedUpCtrl = FindObjectOfType<StarSpeedUpBarCtrl>();
	}

	public void disappear()
	{
		if (starSpeedUpCtrl != null)
		{
			starSpeedUpCtrl.addStarPower();
		}
		Destroy(gameObject);
	}
}
