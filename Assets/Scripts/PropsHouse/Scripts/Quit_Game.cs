using UnityEngine;

public class Quit_Game : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}

	public void Quit_OnClick()
	{
		// This has no effect when running inside the Unity Editor.
		Application.Quit();
	}
}
