/*
 * Holds one score entry as an id, a name and a score, each read and written through a property
 * backed by its own private field.
 */
using UnityEngine;

public class WebInfo
{

    private int m_iID;
    private string m_strName;
    private int m_iScore;

    /// <summary>
    /// All three fields are set at once, so an entry can be created as a placeholder and filled in
    /// later through the properties.
    /// </summary>
    public WebInfo(int id, string name, int score)
    {
        m_iID = id;
        m_strName = name;
        m_iScore = score;
    }

    public int ID
    {
        get
        {
            return m_iID;
        }
        set
        {
            m_iID = value;
        }
    }

    public string Name
    {
        get
        {
            return m_strName;
        }
        set
        {
            m_strName = value;
        }
    }

    public int Score
    {
        get
        {
            return m_iScore;
        }
        set
        {
            m_iScore = value;
        }
    }
}
