// Builds the menu scene ("MainMenu_new", "PropHouse") as the Unity scene holds it.
using UnityEngine;
using static SceneKit;

public static class MenuScene
{
	public static void Build()
	{
		Comp<UIRoot>("UI Root");
		Comp<GameManager>("GameManager");
	}
}
