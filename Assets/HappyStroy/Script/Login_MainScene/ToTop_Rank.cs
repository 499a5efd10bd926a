/*
 * Writes names and scores from WebManager into the leaderboard labels on start; m_ToTop5 needs at
 * least MaxScoreNum entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToTop_Rank : MonoBehaviour {

	public List<UILabel> m_ToTop5;
	public UILabel m_MyRank;

		// Use this for initialization
	void Start () {
		Update_Rank();
	}

	public void Update_Rank(){
		Debug.Log ("1");

		WebInfo[] webList = WebManager.GetInstance().WebScores;
		for (int i = 0; i != WebManager.GetInstance().MaxScoreNum; ++i) {
			m_ToTop5[i].text = webList[i].Name + " " + webList[i].Score;
		}
	}
}
