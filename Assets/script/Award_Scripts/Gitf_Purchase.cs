/*
 * Starts an Android payment through the current Unity activity. Get_Purchased then applies the
 * rewards and refreshes any assigned labels.
 */
using UnityEngine;

public class Gitf_Purchase : MonoBehaviour {

    public UISprite m_UISprite;

    public bool m_Purchased;

    public Gift_Close m_PurSuc_CS;

    public UILabel m_UILabel_Star;

    public UILabel m_UILabel_Diamond;

    AndroidJavaClass jarc;
    AndroidJavaObject jaro;

    void Start()
    {
        // Fetches the running activity through UnityPlayer so that Java methods can be called on
        // it.
        jarc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jaro = jarc.GetStatic<AndroidJavaObject>("currentActivity");
    }
  
    public void Purchase_OnClick()
    {
        // Only fires while the sprite shows the purchase image. Get_Purchased blanks the sprite
        // name, so any later purchase click does nothing.
        if(m_UISprite.spriteName=="购买")
        {
            jaro.Call("egamePay_Tool5");
        }
        
    }

    public void Get_Purchased()
    {
        m_UISprite.spriteName = string.Empty;
        m_Purchased = true;
        m_PurSuc_CS.Close_OnClick();

        UserProperty.getInstance().IsVIP = true;
        UserProperty.getInstance().unlockCharacter(EPropCharacter.SnowWhite);
        UserProperty.getInstance().unlockPet(EPropPet.GoldenWing);
        UserProperty.getInstance().addStar(28888);
        // Storage is updated after all grants, so VIP, unlocks and stars are saved together.
        // Labels are refreshed only when they are assigned.
        GameXmlReader.getInstance().updateUserProperty(UserProperty.getInstance());
        if(m_UILabel_Diamond)
            m_UILabel_Diamond.text = UserProperty.getInstance().DiamondCount.ToString();
        if (m_UILabel_Star)
            m_UILabel_Star.text = UserProperty.getInstance().StarCount.ToString();
    }
}
