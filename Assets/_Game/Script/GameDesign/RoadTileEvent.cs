/*
 * Chooses the next road tile from the last one placed. GetNextRoadEvent records that tile, then
 * fills one shared struct by type. Normal picks a random entry from the tile's m_typeEnable, and
 * Safe takes its first entry. Both load the prefab through RoadPerfabs at type value minus one and
 * set zero spacing. A count limits how many calls a non-Normal type lasts, and -1 means unlimited.
 * SetRoadTileEvent also tells the scene's RoadManager that the road tile selection has changed.
 */
using UnityEngine;

public class RoadTileEventStruct
{
    public RoadTileEventStruct(RoadTile rt, int sx, int sy, int vx, int vy)
    {
        this.Set(rt, sx, sy, vx, vy);
    }

    /// <summary>
    /// The spacing arguments are ints stored into float fields.
    /// </summary>
    public void Set(RoadTile rt, int sx, int sy, int vx, int vy)
    {
        m_csRoadTile = rt;
        m_fSpaceX = sx;
        m_fSpaceY = sy;
        m_varX = vx;
        m_varY = vy;
    }

    public RoadTile m_csRoadTile;
    public float m_fSpaceX;
    public float m_fSpaceY;
    public int m_varX;
    public int m_varY;
}

public class RoadTileEvent : MonoBehaviour
{
    //Val
    static RoadTileEventType m_eventType = RoadTileEventType.RoadTile_Normal;
    static int m_iEventCount = -1;
    /// <summary>
    /// Starts with a null tile until the first GetNextRoadEvent fills it.
    /// </summary>
    static RoadTileEventStruct m_resRoadTileEvent = new RoadTileEventStruct(null, 0, 0, 0, 0);
    static RoadTile m_rtLast;

    //Function
    public static RoadTileEventStruct GetNextRoadEvent(RoadTile lastRt)
    {
        // lastRt must be non-null and have a non-empty m_typeEnable, because both branches read
        // from it.
        m_rtLast = lastRt;
        EventSwitch(ref m_resRoadTileEvent);
        return m_resRoadTileEvent;
    }

    public static void SetRoadTileEvent(RoadTileEventType eventType, int count = -1)
    {
        m_iEventCount = count;
        m_eventType = eventType;

        // FindObjectOfType returns null when no RoadManager is active, and the next line then
        // throws a NullReferenceException.
        RoadManager rm = GameObject.FindObjectOfType<RoadManager>();
        rm.OnRoadEvent_Change(RoadEventSelection.Sel_RoadTile);
    }

    public static RoadTileEventStruct GetRoadEventInfo()
    {
        return m_resRoadTileEvent;
    }

    //Logic
    static void EventSwitch(ref RoadTileEventStruct res)
    {
        switch (m_eventType)
        {
            case RoadTileEventType.RoadTile_Normal:
                {
                    EventNormal(ref res);
                }
                break;

            case RoadTileEventType.RoadTile_Safe:
                {
                    EventSafe(ref res);
                }
                break;
        }
        // The countdown runs after the tile is chosen, so a count of N gives exactly N tiles of
        // the set type. Example: Safe with a count of 2 gives Safe (count 1), then Safe (count 0 →
        // Normal). A count of 0 becomes -1 and is then treated as unlimited.
        EventCounter();
    }

    static void EventCounter()
    {
        if (m_iEventCount == -1)
        {
            return;
        }
        m_iEventCount--;
        if (m_iEventCount == 0)
        {
            m_eventType = RoadTileEventType.RoadTile_Normal;
            m_iEventCount = -1;
        }
    }

    static RoadTileType GetEnableTileId(RoadTile rt)
    {
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to Length
        // - 1 can come back.
        int rand = Random.Range(0, rt.m_typeEnable.Length);
        return rt.m_typeEnable[rand];
    }

    static void EventNormal(ref RoadTileEventStruct res)
    {
        RoadTileType tempType = GetEnableTileId(m_rtLast);
        // Type values are one higher than prefab indexes: type 1 loads prefab 0.
        RoadTile rtTemp = RoadPerfabs.GetRoadTile((int)tempType - 1).GetComponent<RoadTile>();

        int defaultDX = 0;
        if (!m_rtLast.m_bSpaceEnable)
        {
            defaultDX = 0;
        }


        res.Set(rtTemp, 0, 0, defaultDX, 0);
    }

    static void EventSafe(ref RoadTileEventStruct res)
    {
        // Always takes the first allowed type, so Safe mode is deterministic for a given last
        // tile.
        RoadTileType tempType = m_rtLast.m_typeEnable[0];
        RoadTile rtTemp = RoadPerfabs.GetRoadTile((int)tempType - 1).GetComponent<RoadTile>();

        res.Set(rtTemp, 0, 0, 0, 0);
    }
}
