/*
 * Publishes the player's control, property and props components as static fields in Awake; all
 * three must sit on this GameObject.
 */
using UnityEngine;

/// <summary>
///　角色管理
/// </summary>
public class PlayerManager : MonoBehaviour {
	public static   PlayerCtrl		m_csPlayerCtrl;
	public static 	PlayerProperty  m_csPlayerProperty;  //角色的数据管理，以及行为的管理
	public static 	PlayerProps		m_csPlayerProps;

	private void Awake(){

		PlayerManager.m_csPlayerCtrl = this.GetComponent<PlayerCtrl> ();
		PlayerManager.m_csPlayerProperty = this.GetComponent<PlayerProperty> ();
		PlayerManager.m_csPlayerProps = this.GetComponent<PlayerProps> ();
		

	}
	
}
