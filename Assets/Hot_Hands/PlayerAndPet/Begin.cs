/*
 * Start button for the character and pet screen. It asks Player_Pet_Manager whether the selected
 * pet and character are owned. If both are owned, it creates all props, saves the user property
 * through GameXmlReader and loads the game scene. Otherwise it opens the purchase for whichever
 * one is unowned.
 */
using UnityEngine;

public class Begin : MonoBehaviour {

    private GameObject m_Begin_GameObject;
    public Player_Pet_Manager p_Player_Pet_Manager;
    public Player_Purchase p_Player_Purchase;
    public Pet_Purchase p_Pet_Purchase;

    void Start()
    {
        m_Begin_GameObject = gameObject;
    }

    public void Begin_OnClick()
    {
        if (p_Player_Pet_Manager.Get_Pet_Is_Purchased() && p_Player_Pet_Manager.Get_Player_Is_Purchased())
        {
            Save();
        }
        else if (!p_Player_Pet_Manager.Get_Pet_Is_Purchased() && p_Player_Pet_Manager.Get_Player_Is_Purchased())
        {
            p_Pet_Purchase.Purchase_Pet();
        }
        else if (p_Player_Pet_Manager.Get_Pet_Is_Purchased() && !p_Player_Pet_Manager.Get_Player_Is_Purchased())
        {
            p_Player_Purchase.Purchase_Player();
        }
        else if (!p_Player_Pet_Manager.Get_Pet_Is_Purchased() && !p_Player_Pet_Manager.Get_Player_Is_Purchased())
        {
            // When neither is owned, both purchase flows run, the pet first.
            p_Pet_Purchase.Purchase_Pet();
            p_Player_Purchase.Purchase_Player();
        }
    }

    private void Save()
    {
        // Props are created before the save, so the written user property includes them.
        preGameStart();
        GameXmlReader.getInstance().updateUserProperty(UserProperty.getInstance());
        LoadingSceneInfo.spawnInfoObjectAndLoad("GameSence");
    }

    private void preGameStart()
    {
        UserProperty.getInstance().createAllProp();
    }
}
