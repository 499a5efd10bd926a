/*
 * Click handler that swaps panels, hiding its own object and showing the turnplate object.
 */
using UnityEngine;

public class Get_SpecialAward : MonoBehaviour {

    public GameObject m_Local_GameObject;

    public GameObject m_Turnplate__GameObject;

    public void SpecialAward_OnClick()
    {
        m_Local_GameObject.SetActive(false);
        m_Turnplate__GameObject.SetActive(true);
    }
}
