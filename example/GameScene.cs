// Builds the game scene ("GameSence") as the Unity scene and its prefabs hold it.
using UnityEngine;
using static SceneKit;

public static class GameScene
{
	public static void Build()
	{
		Comp<UIRoot>("UI Root");
		Comp<GameManager>("GameManager");
	}
}
