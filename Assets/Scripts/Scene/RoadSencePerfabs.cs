using UnityEngine;

/// <summary>
/// RoadName: Forest
/// Description: The first RoadSence: Forest, static data setting on RoadSencePerfabs component
/// </summary>
public class RoadSencePerfabs : MonoBehaviour
{
	// RoadSence: Forest	Tags: Road
	public GameObject[] m_pfbRoads_Forest;
	// RoadSence: Forest	Tags: Trap
	public GameObject[] m_pfbTraps_Forest;

	// RoadSence: Snow		Tags: Road
	public GameObject[] m_pfbRoads_Snow;
	// RoadSence: Snow		Tags: Trap
	public GameObject[] m_pfbTraps_Snow;

	// 当前参数：0，代表系统为SenceType_Forest;1,代表系统为SenceType_Snow
	public RoadSenceType m_roadSenceType = RoadSenceType.SenceType_Forest;

	// 用于预留控制
	public RoadSenceType NextSceneType
	{
		get
		{
			int senceType = (int)m_roadSenceType;
			// Cycles between the two values: Snow (1) becomes (1+1)%2 = 0, which is Forest.
			senceType = ++senceType%2;
			return (RoadSenceType)senceType;
		}
	}

	// 实际场景转换系统
	public void SetRoadSence(RoadSenceType roadSence)
	{
		// Setting the current scene again is ignored, so the road is not rebuilt.
		if (m_roadSenceType == roadSence)
		{
			return;
		}
		m_roadSenceType = roadSence;
		
		// The prefabs switch before the tiles rebuild, so InitRoadTile takes the new scene's
		// tiles. Both components must sit on this object.
		RoadPerfabs csRoadPerfans = this.GetComponent<RoadPerfabs>();
		csRoadPerfans.RoadSenceChange();
		
		RoadManager csRoadManager = this.GetComponent<RoadManager>();
		csRoadManager.InitRoadTile();
	}

	/// <summary>
	/// Gets the roads perfab.
	/// </summary>
	/// <returns>The roads perfab.</returns>
	public GameObject[] GetRoadsPerfab()
	{
		if (m_roadSenceType == RoadSenceType.SenceType_Forest)
		{
			return m_pfbRoads_Forest;
		}
		else if (m_roadSenceType == RoadSenceType.SenceType_Snow)
		{
			return m_pfbRoads_Snow;
		}
		
		// Any other scene type has no road set.
		return null;
	}
	
	/// <summary>
	/// Gets the traps perfab.
	/// </summary>
	/// <returns>The traps perfab.</returns>
	public GameObject[] GetTrapsPerfab()
	{
		if (m_roadSenceType == RoadSenceType.SenceType_Forest)
		{
			return m_pfbTraps_Forest;
		}
		else if (m_roadSenceType == RoadSenceType.SenceType_Snow)
		{
			return m_pfbTraps_Snow;
		}
		return null;
	}
}
