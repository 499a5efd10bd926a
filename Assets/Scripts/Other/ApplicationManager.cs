/*
 * Static helpers that switch scenes by name with Application.LoadLevel, replacing the current
 * scene. Each name must match a scene included in the build.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour {

	public static void ToMainMenu()
	{
		Application.LoadLevel ("MainMenu_new");
	}

	public static void ToPropHouse()
	{
		Application.LoadLevel ("PropHouse");
	}

	public static void ToGameSence()
	{
		Application.LoadLevel ("GameSence");
	}

	public static void ToMagicStore()
	{
		Application.LoadLevel ("MagicStore");
	}

	public static void ToRankTable()
	{
		Application.LoadLevel ("ToRankTable");
	}

	public static void ToLoadingMenu()
	{
		Application.LoadLevel ("LoadingMenu");
	}

}
