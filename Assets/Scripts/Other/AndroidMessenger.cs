/*
 * Bridges Android payment and exit callbacks into the game. Purchase results are passed to the
 * purchase scripts. In the game scene, a first-type payment also closes the diamond panel and
 * revives the player. Exit is handed to the current Android activity, which Start obtains.
 */
using UnityEngine;

public class AndroidMessenger : MonoBehaviour {    

    public User_Purchase m_pur;
    public Gitf_Purchase m_gp;

    public bool gameSence_State;
    public GameObject daimondPan;
    public GameObject revivedPan;
    public BuyDiamondCtrl buydiamondCtrl;

    AndroidJavaClass jarc;
    AndroidJavaObject jaro;

    void Start()
    {
        jarc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jaro = jarc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void paySuccess_1 (string s)
    {
        m_pur.Pur_Success(s);
        if(gameSence_State)
        {
            daimondPan.SetActive(false);

            //恢复游戏
            buydiamondCtrl.Revive();

        }      
    }

    public void paySuccess_2 (string s)
    {
        if(m_gp)
        m_gp.Get_Purchased();
    }

    public void egame_MoreGame()
    {
        Application.OpenURL("http://www.play.cn");
    }

    public void ExitGame()
    {
        // Start must have run first, because jaro is only set there.
        jaro.Call("EgameExit");
    }

}
