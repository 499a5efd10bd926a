/*
 * Tracks star power in a progress bar: each addStarPower adds 0.05, so about twenty flags fill it.
 * When full, showFullStarBar loops a slow pulse on the star; otherwise it plays a short pulse if
 * none is running. speedUp clears the bar, restores the star's original scale and fires the Shoes
 * prop.
 */
using UnityEngine;

/// <summary>
/// send it to the "StarSpeedBar" object in the GameScene
/// </summary>
public class StarSpeedUpBarCtrl : MonoBehaviour
{
	public GameObject go_StarBG;
	public TweenScale ts_Star;
	public UIProgressBar pb_StarBar;
	private Vector3 m_vOriginalStarScale;


	private void Start()
	{
		m_vOriginalStarScale = ts_Star.gameObject.transform.localScale;
	}
	
	public void addStarPower()
	{
		pb_StarBar.value += 0.05f;
	}

	public void showFullStarBar()
	{
		if (pb_StarBar.value >= 1)
		{
			if (!go_StarBG.activeSelf)
			{
				go_StarBG.SetActive(true);
			}
			ts_Star.enabled = true;
			ts_Star.style = UITweener.Style.PingPong;
			ts_Star.duration = 1;
			ts_Star.ResetToBeginning();

		}else if(!ts_Star.enabled)// 为真时，不需要进行
		{
			ts_Star.enabled = true;
			ts_Star.style = UITweener.Style.Once;
			ts_Star.duration = 0.1f;
			ts_Star.ResetToBeginning();

		}
	}
	
	public void speedUp()
	{
		go_StarBG.SetActive(false);
		ts_Star.enabled = false;
		ts_Star.gameObject.transform.localScale = m_vOriginalStarScale;
		pb_StarBar.value = 0;
		PropsManager.PropFunctionByID(PropTypeID.Shoes);
	}
}
