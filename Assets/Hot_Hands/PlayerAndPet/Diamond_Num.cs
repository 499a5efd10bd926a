/*
 * Shows the user's diamond count from UserProperty on a label. The count is read at Start and
 * again only when Update_DiamondCount is called.
 */
using UnityEngine;

public class Diamond_Num : MonoBehaviour {

    public UILabel m_Diamond_Num;
    private int    m_DiamondCount;

    void Start()
    {
        m_DiamondCount = UserProperty.getInstance().DiamondCount;
        m_Diamond_Num.text = m_DiamondCount.ToString();
    }

    public void Update_DiamondCount()
    {
        m_DiamondCount = UserProperty.getInstance().DiamondCount;
        m_Diamond_Num.text = m_DiamondCount.ToString();
    }

}
