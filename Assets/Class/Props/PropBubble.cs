/*
 * A floating bubble that rises at m_fFloatSpeed and drifts left at half the player's speed. hit
 * counts clicks, and the bubble bursts once f_ClickCount clicks are reached or 2 seconds pass.
 * Every burst spawns go_BombFX and plays a sound. Only a burst from clicks sends go_Prop flying
 * into the next bag slot, and only if the bag is not full. After bursting,
 * RoadPerfabs.RemoveBubbleObject takes the bubble back. ReSet readies it for reuse.
 */
using UnityEngine;

public class PropBubble : PropBase 
{
	public static int g_BubbleSpawnCounter = 0;

	public float m_fFloatSpeed = 2.0f;
	public float f_ClickCount;
	private float m_f_BombTime = 2.0f;
	
	private float m_f_ClickCounter;
	public GameObject go_BombFX;
	public GameObject go_Prop;
	public GameObject go_PropFlag;
	private UIRoot go_UIRoot;
	private Transform m_thisTrans;
	
	private float m_f_BombTimer;
	
	private SoundPlayer m_snd;
	
	public static PropBubble g_CurBubble = null;

	void Start () 
	{ 
		g_BubbleSpawnCounter++;
		m_f_ClickCounter = 0f;
		go_UIRoot = FindObjectOfType<UIRoot>();
		// Replaces the prefab reference with a parented instance, whose position is then synced
		// each frame in waitUpdate.
		go_PropFlag = (GameObject)Instantiate(go_PropFlag, Vector3.zero, Quaternion.identity);
		go_PropFlag.transform.parent = this.transform;
		
		m_thisTrans = this.transform; 
		
		m_snd = GameObject.Find("snd_UIFX").GetComponent<SoundPlayer>();
	}

	void Update () 
	{
		waitUpdate();
		m_f_BombTimer += Time.deltaTime;
		// Both conditions are checked every frame. If clicks are complete when time runs out, bomb
		// still collects the prop.
		if (isClickBomb() || isTimeUpBomb())
		{
			bomb();
			RoadPerfabs.RemoveBubbleObject(this.gameObject);
		}
	}

	public void hit()
	{
		m_f_ClickCounter ++;
	}
	public void StopUpdate()
	{
		// Disabling the component stops Update, so the bubble freezes until ReSet.
		enabled = false;
	}
	public void ReSet()
	{
		enabled = true;
		m_f_ClickCounter = 0f;
		m_f_BombTimer = 0f;
		// ReSet also counts as a spawn and marks this bubble as g_CurBubble.
		g_BubbleSpawnCounter++;
		g_CurBubble = this;
	}

	private void waitUpdate()
	{
		m_thisTrans.Translate(new Vector3(0, m_fFloatSpeed * Time.deltaTime, 0));
		m_thisTrans.Translate(Vector3.left * PlayerManager.m_csPlayerProperty.MoveSpeed * 0.5f * Time.deltaTime);
		go_PropFlag.transform.position = m_thisTrans.position;
	}
	
	private void bomb()
	{
		Instantiate(go_BombFX, m_thisTrans.position, m_thisTrans.rotation);
		if (m_snd != null)
		{
			m_snd.play("Sound/Prop/PROP_Bubble", 1.0f, false);
		}

		if (isClickBomb())
		{
			if (!UserProperty.getInstance().IsPropBagFull())
			{
				if (go_UIRoot != null)
				{
					Vector3 pos = world2NGUIPos(m_thisTrans.position);
					PlayerBagProps propBag = FindObjectOfType<PlayerBagProps>();
					// The fly-in target is the slot the bag will assign next.
					Vector3 propBagPos = propBag.getPropBagPos(UserProperty.getInstance().NextPropBagIndex);
					PropAutoCollect_NGUI.Begin(go_UIRoot.gameObject, go_Prop, pos, propBagPos, 0.5f);
				}
			}
			else
			{
				Debug.Log("Full");
			}
		}
	}
	
	private bool isClickBomb()
	{
		return m_f_ClickCounter >= f_ClickCount;
	}
	
	private bool isTimeUpBomb()
	{
		return m_f_BombTimer >= m_f_BombTime;
	}

	private Vector3 world2NGUIPos(Vector3 worldPos)
	{
		// Projects to the screen with the main camera, drops z, then unprojects with the UI camera
		// so the prop appears at the same screen point.
		Vector3	screenPos = Camera.main.WorldToScreenPoint(worldPos);
		screenPos.z = 0.0f;
		return UICamera.currentCamera.ScreenToWorldPoint(screenPos);
	}
	
	private Vector3 screen2NGUIPos(Vector3 screenPos)
	{
		return UICamera.currentCamera.ScreenToWorldPoint(screenPos);
	}
}
