/*
 * Holds the chip count that Player_Pet_Manager writes and reads back for the model it is attached
 * to, and answers the manager's ownership checks for characters and pets; Start caches the
 * transform.
 */
using UnityEngine;

public class Role_Info : MonoBehaviour 
{
	public Transform m_Role_Transform;
	private int m_Clip_Num;
	private bool m_Has_Own;
	// Use this for initialization
	void Start () 
	{
		m_Role_Transform = transform;
	}

	public void Update_Role_Info(int _Clip_Num)
	{
		m_Clip_Num = _Clip_Num;
	}

	public int Get_Role_Clip_Num()
	{
		return m_Clip_Num;
	}

	public bool Get_Player_Own(EPropCharacter _PlayerID)
	{
		m_Has_Own = true;
		
		return m_Has_Own;
	}

	public bool Get_Pet_Own(EPropPet _PetID)
	{
		m_Has_Own = true;
		
		return m_Has_Own;
	}
}
