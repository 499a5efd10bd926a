/*
 * Hides the props box and shows the turntable panel when its button is clicked.
 */
using UnityEngine;

public class Turnplate_Btn : MonoBehaviour {

	public GameObject m_PropsBox;
	public GameObject m_Turnplate_GameObject;


	public void Turnplate_OnClick(){
		m_PropsBox.SetActive(false);
		m_Turnplate_GameObject.SetActive(true);
	}


}
