/*
 * Click handler that hides the gift-pack panel and returns to the choose panel.
 */
using UnityEngine;

public class Gift_Close : MonoBehaviour {

    public GameObject m_GitfPacks_GameObject;

    public GameObject m_Choose_GameObject;
       
    public void Close_OnClick()
    {
        m_GitfPacks_GameObject.SetActive(false);
        m_Choose_GameObject.SetActive(true);
    }
}
