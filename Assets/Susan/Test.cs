/*
 * Test is an empty component; TestWeb asks a web service for the score list at startup and shows
 * the reply text in a UILabel.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {
}

public class TestWeb : MonoBehaviour
{
	public UILabel label;
	string comd_Base = System.Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? "http://score-service.example/json";
	string comd_Select = "/select";
	/// <summary>
	/// link_Insert appends the score as the last query value and ignores the reply.
	/// </summary>
	string comd_Insert = "/insert?name=testplayer&score=";
	
	void Start()
	{
		StartCoroutine(link_Select());
	}
	
	IEnumerator link_Insert(int score)
	{
		WWW setWeb = new WWW(comd_Base + comd_Insert + score);
		yield return setWeb;
	}
	
	IEnumerator link_Select()
	{
		WWW setWeb = new WWW(comd_Base + comd_Select);
		yield return setWeb;
		Debug.Log(setWeb.text);
		label.text = setWeb.text;
	}
}
