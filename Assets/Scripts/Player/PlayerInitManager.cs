/*
 * At scene start, stores this object's UI and effects controllers in statics. It then spawns the
 * selected character at the spawn point when no object tagged Player exists, and adds the newcomer
 * guide for new players.
 */
using UnityEngine;
public class PlayerInitManager : MonoBehaviour
{
	public GameObject go_PrefabSusan = null;
	public GameObject go_PrefabIdeaMore = null;
	public GameObject go_PrefabPrince = null;
	public GameObject go_PrefabSnowWhite = null;
	public Transform trans_SpawnCharacter = null;

	public GameObject pfb_NewFishGuider = null;
	
	static UICtrl g_csUICtrl;
	static FXCtrl g_csFXCtrl;

	/// <summary>
	/// Passes the given controller to CopyMe on the component stored in Awake, so Awake must have
	/// run first.
	/// </summary>
	public static void InitUICtrl(UICtrl uiCtrl)
	{
		g_csUICtrl.CopyMe(uiCtrl);
	}
	public static void InitFXCtrl(FXCtrl fxCtrl)
	{
		g_csFXCtrl.CopyMe(fxCtrl);
	}
	
	void Awake()
	{
		g_csUICtrl = GetComponent<UICtrl>();
		g_csFXCtrl = GetComponent<FXCtrl>();
		
		if(!GameObject.FindWithTag("Player"))
			SpawnCharacter(trans_SpawnCharacter);
		if(UserProperty.getInstance().IsNewFish)
			Instantiate(pfb_NewFishGuider);
	}
	void SpawnCharacter(Transform trans_Spawn)
	{
		// Picks the prefab matching the current character ID; an ID matching none of these
		// branches instantiates nothing.
		EPropCharacter e_PropCharacter = UserProperty.getInstance().CurCharacterID;
		if(e_PropCharacter == EPropCharacter.Susan)
		{
			Instantiate(go_PrefabSusan,trans_Spawn.position,trans_Spawn.rotation);
		}
		else if(e_PropCharacter == EPropCharacter.IdeaMore)
		{
			Instantiate(go_PrefabIdeaMore,trans_Spawn.position,trans_Spawn.rotation);
		}
		else if(e_PropCharacter == EPropCharacter.SnowWhite)
		{
			Instantiate(go_PrefabSnowWhite, trans_Spawn.position, trans_Spawn.rotation);
		}
	}
	
	
}
