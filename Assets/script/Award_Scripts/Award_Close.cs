/*
 * Routes the award panel's close button. Non-VIP players with a positive level counter go to the
 * gift-pack panel, and everyone else goes to the choose panel. The close object itself is hidden
 * afterwards in every case.
 */
using UnityEngine;

public class Award_Close : MonoBehaviour {

    public GameObject m_Close_GameObject;

    public GameObject m_GitfPacks_GamObject;

    public GameObject m_Choose_GameObject;

    public void Close_OnClick()
    {
        if (!UserProperty.getInstance().IsVIP)
        {
            if (PlayerProperty.LevelCounter > 0)
            {
                m_GitfPacks_GamObject.SetActive(true);
            }
            else
            {
                m_Choose_GameObject.SetActive(true);
            }
        }
        else
        {
            m_Choose_GameObject.SetActive(true);
        }
        m_Close_GameObject.SetActive(false);
    }
}
