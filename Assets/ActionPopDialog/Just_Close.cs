/*
 * Closes one popup panel and may reopen another, refreshing the star and diamond labels from the
 * shared UserProperty singleton first. Purchase_Active decides whether the reopen is skipped. When
 * a purchase panel is assigned, reopening happens only if the closed panel has the same name as
 * that purchase panel. The upgrade variant does the same close and reopen, then asks UpLevel for
 * the current and next-level stats of the character or pet ID stored earlier through
 * SetRoleBaseInfo.
 */
using UnityEngine;

public class Just_Close : MonoBehaviour {

    public GameObject m_Close_GameObject;
    public GameObject m_Open_GameObject;
    public UILabel m_StarCount;
    public UILabel m_DiamondCount;
    //---------------------------商城专用
    public GameObject m_Purchase_GameObject;
    /// <summary>
    /// Keeps the last name comparison; it stays false when no purchase panel is assigned, so
    /// reopening is then allowed.
    /// </summary>
    private bool m_PurchaseActive;

    //用于区分升级
    public GameObject m_Self_GameObject;
    public UpLevel m_UpLevel_CS;
    private EPropCharacter m_Current_PlayerID;
    private EPropPet m_Current_PetID;
    

    public void Close_OnClick()
    {
        if (m_DiamondCount != null)
        {
            m_DiamondCount.text = UserProperty.getInstance().DiamondCount.ToString();
        }

        if (m_StarCount != null)
        {
            m_StarCount.text = UserProperty.getInstance().StarCount.ToString();
        }
        if (m_Close_GameObject != null)
        {
            m_Close_GameObject.SetActive(false);
        }

        if (m_Open_GameObject != null && !Purchase_Active())
        {
            m_Open_GameObject.SetActive(true);
        }
    }

    private bool Purchase_Active()
    {
        if (m_Purchase_GameObject != null)
        {
            // Example: closing the purchase panel itself gives false, so m_Open_GameObject
            // reopens; closing any other panel gives true and the reopen is skipped.
            if (m_Close_GameObject.name == m_Purchase_GameObject.name)
            {
                m_PurchaseActive = false;
            }
            else
            {
                m_PurchaseActive = true;
            }
        }
        return m_PurchaseActive;
    }

    #region 升级专用
    public void UpLevel_OnClick()
    {
        if (m_Close_GameObject != null)
        {
            m_Close_GameObject.SetActive(false);
        }

        if (m_Open_GameObject != null && !Purchase_Active())
        {
            m_Open_GameObject.SetActive(true);

            // Any other name takes the pet branch, using the last pet ID passed to
            // SetRoleBaseInfo, or the enum default if none was passed.
            if (m_Self_GameObject.name == "Player_UpLevel")
            {
                m_UpLevel_CS.Current_Property(m_Current_PlayerID);
                m_UpLevel_CS.NextLevel_Property(m_Current_PlayerID);
            }
            else
            {
                m_UpLevel_CS.Current_Property(m_Current_PetID);
                m_UpLevel_CS.NextLevel_Property(m_Current_PetID);
            }
        }
    }

    public void SetRoleBaseInfo(EPropCharacter ID)
    {
        // These overloads only store the ID, so they must run before UpLevel_OnClick to show the
        // right character or pet.
        m_Current_PlayerID = ID;
    }

    public void SetRoleBaseInfo(EPropPet ID)
    {
        m_Current_PetID = ID;
    }
    #endregion

}
