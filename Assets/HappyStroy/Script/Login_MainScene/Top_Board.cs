/*
 * Caches its own transform and logs when the leaderboard is clicked.
 */
using UnityEngine;

public class Top_Board : MonoBehaviour {

	public Transform m_Top_Board_Transform;

	private void Start(){
		m_Top_Board_Transform = transform;
	} 

	public void Top_Board_OnClick(){
		Debug.Log("排行榜");
	}
}
