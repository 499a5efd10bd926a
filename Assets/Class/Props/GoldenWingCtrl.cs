/*
 * A single static follower. Start parks it at (-10, -10, -100) and finds the player's trans_Head
 * child. After GetObject marks it in play, it eases toward that head every frame.
 */
using UnityEngine;

public class GoldenWingCtrl : MonoBehaviour
{
	public static bool m_bInGame = false;
	
	private static GameObject m_thisObject = null;
	public static GameObject GetObject()
    {
		m_bInGame = true;

		return m_thisObject;
    }
	public static void RemoveObject()
    {
		m_bInGame = false;
		m_thisObject.GetComponent<GoldenWingCtrl>().transform.position = new Vector3(-10, -10, -100);
    }


	public Transform	trans_Target;
	public float		f_FollowSpeed;
	public float		f_RotSpeed;
	private Transform 	m_trans;

	void Start ()
	{ 
		m_trans = transform;
		m_thisObject = gameObject;
		// m_thisObject must be assigned before this call, because RemoveObject reads it.
		RemoveObject();
		
		trans_Target = GameObject.FindWithTag ("Player").transform.FindChild("trans_Head");
	}

	void Update ()
	{
		if (m_bInGame)
		{
			followUpdate();
		}
	}
	
	private void followUpdate()
	{
		// Vector3.Lerp clamps its factor to 1. For example, with f_FollowSpeed 6 at 60 fps the
		// factor is 0.1, so each frame closes 10% of the remaining gap.
		m_trans.position = Vector3.Lerp(m_trans.position, trans_Target.position, f_FollowSpeed*Time.deltaTime);
	}
}
