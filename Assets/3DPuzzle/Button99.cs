/*
 * Sets each prop-count label from the assigned PropsNum to 99, using the array cached in Start.
 */
using UnityEngine;

public class Button99 : MonoBehaviour {

	public PropsNum pn;
	private UILabel[] labels;

	// Use this for initialization
	void Start () {
		labels = pn.m_csPropsNumUILables;
	}
	
	public void Full99(){
		for(int i=0; i < labels.GetLength(0) ; i++){
			labels[i].text = "99";
		}
	}
}
