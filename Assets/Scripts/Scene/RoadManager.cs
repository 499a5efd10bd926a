/*
 * Builds and scrolls an endless chain of road tiles. Start stores the components in static fields
 * and calls InitRoadTile, which returns any existing tiles to the RoadPerfabs pool, lays tile type
 * 0 at the origin and appends m_iRoadNum more. While IsRun is true, each Update slides every tile
 * left and, on alternate frames, retires the front tile once it is far enough left and appends a
 * new one at the tail. m_arrRoadObject is kept in road order, with the front tile at index 0, and
 * new tiles always attach to its last item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour
{

	public static RoadPerfabs m_csRoadPerfabs;
	public static RoadManager m_csRoadManager;
	public static RoadSencePerfabs m_csRoadSencePerfans;

	/// <summary>
	/// Gap scales passed to ConnectRoadNode, where the tile event's X and Y steps are multiplied by
	/// them.
	/// </summary>
	public float m_fRoadSpace;
	public float m_fRoadHightSpace;

	private RoadTile m_rtFristTile;
	private ArrayList m_arrRoadObject = new ArrayList();		// 场景上存在的游戏物体
	private bool m_bRun = true;
	/// <summary>
	/// Tiles appended after the first one. With 3, the road holds 4 tiles after InitRoadTile.
	/// </summary>
	private int m_iRoadNum = 3;
	
	// 在游戏开始之初 
	void Start ()
	{
		m_csRoadPerfabs = this.GetComponent<RoadPerfabs>();
		m_csRoadManager = this;
		m_csRoadSencePerfans = this.GetComponent<RoadSencePerfabs>();
		InitRoadTile();
	}

	// 路块的初始化
	public void InitRoadTile()
	{
		// 1.将当前场景内的路块清除掉
		foreach (GameObject ob in m_arrRoadObject)
		{
			RoadTile roadTile = ob.GetComponent<RoadTile>();
			roadTile.RemoveRoadTile();
		}
		
		// 2.清空当前“结构集合”，并重新产生一块“第一个静态的路块”。
		m_arrRoadObject.Clear(); 
		// Relies on RoadPerfabs having already filled the road tile pool, because GetRoadTile
		// indexes its first node.
		GameObject roadObj = RoadPerfabs.GetRoadTile(0);
		m_rtFristTile = roadObj.GetComponent<RoadTile>();
		roadObj.transform.position = new Vector3(0, 0, 0);
		m_arrRoadObject.Add(roadObj);
		
		// 3.在此块路块后，添加$iRoadNum$块路块。
		for (int index = 0; index < m_iRoadNum; index++)
		{
			RoadNodeConvergence();
		}
	}
	
	public bool IsRun
	{
		get {return m_bRun;}
		set {m_bRun = value;}
	}

	// 每帧的更新
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.J))
		{
			m_csRoadSencePerfans.SetRoadSence(RoadSenceType.SenceType_Snow);
		}

		if(Input.GetKeyDown(KeyCode.K))
		{
			m_csRoadSencePerfans.SetRoadSence(RoadSenceType.SenceType_Forest);
		}
		
		if (m_bRun)
		{
			RoadObjectMove();
			RoadNodeCheck();
		}
	}
	
	
	private void RoadObjectMove()
	{
		// MoveSpeed is used when IsDead is true and MoveSpeedSoft otherwise. The step is scaled by
		// deltaTime, so the scroll rate does not depend on frame rate.
		float fCharacterMoveSpeed = PlayerManager.m_csPlayerCtrl.IsDead ? PlayerManager.m_csPlayerProperty.MoveSpeed : PlayerManager.m_csPlayerProperty.MoveSpeedSoft;
		foreach (GameObject ob in m_arrRoadObject)
		{
			Vector3 pos = ob.transform.position;
			pos.x -= fCharacterMoveSpeed * Time.deltaTime;
			ob.transform.position = pos;
		}
	}
	
	// 路的关联
	private void RoadNodeConvergence()
	{
		// The list must hold at least one tile. RoadTileEvent picks the next tile and its X/Y
		// steps from the last tile, so the list order decides what follows what.
		GameObject LastRoadObj = (GameObject)m_arrRoadObject[m_arrRoadObject.Count-1];
		RoadTile csLastRoad = LastRoadObj.GetComponent<RoadTile>();
		RoadTileEventStruct nextRoadEvent = RoadTileEvent.GetNextRoadEvent(csLastRoad);
		
		RoadTile csCurRoad = nextRoadEvent.m_csRoadTile;
		
		csCurRoad.ConnectRoadNode(csLastRoad, nextRoadEvent.m_varX, nextRoadEvent.m_varY, m_fRoadSpace, m_fRoadHightSpace);
		// Traps are made before stars because SpawnStarX2 reads the trap objects placed here to
		// shape its arcs.
		csCurRoad.CreateTrapOnTrans();
		csCurRoad.CreateStarOnRoad();
		
		m_arrRoadObject.Add(csCurRoad.gameObject);
	}

	// 路检查
	private void RoadNodeCheck()
	{
		// Runs only on odd frame counts.
		if ((Time.frameCount & 1) == 0) // 控制每两帧检查一次，Tile不会那么快刷出屏幕
		{
			return;
		}
		
		// The cached front tile is nulled after each removal and re-read here from index 0.
		if (m_rtFristTile == null)	// 默认第一个块，永远是第一个列表项
		{
			GameObject obj = (GameObject)m_arrRoadObject[0];
			m_rtFristTile = obj.GetComponent<RoadTile>();
		}
		
		// Example: a tile 20 long is retired once its x drops below -30. Each removal is paired
		// with one append, so the tile count stays the same.
		if (m_rtFristTile.transform.position.x < -m_rtFristTile.m_fRoadLenght * 1.5f)
		{
			m_rtFristTile.RemoveRoadTile();
			m_arrRoadObject.Remove(m_rtFristTile.gameObject);
			m_rtFristTile = null;
			
			RoadNodeConvergence();
		}
	}

	// 响应动态调节的路
	public void OnRoadEvent_Change(RoadEventSelection selection)
	{
		int OmitIndex = 2;	// 显示在屏幕的路的个数
		int TileCount = m_arrRoadObject.Count;
		// Indices 0 and 1 are left as they are. With 5 tiles, only indices 2 to 4 are changed.
		if (TileCount <= OmitIndex)	// 0 or 1 or 2的情况下，不想让已经出现在屏幕上的节点产生新内容。
		{
			return;
		}
		ArrayList curRoadTileObj = m_arrRoadObject.GetRange(OmitIndex, TileCount - OmitIndex);
		
		// 1.根据选择执行路块的改变操作
		foreach (GameObject obj in curRoadTileObj)
		{
			RoadTile roadTile = obj.GetComponent<RoadTile>();
			switch(selection)
			{
			case RoadEventSelection.Sel_RoadTile:
				roadTile.RemoveRoadTile();
				break;
			case RoadEventSelection.Sel_Star:
				roadTile.CreateStarOnRoad();
				break;
			case RoadEventSelection.Sel_Trap:
				roadTile.CreateTrapOnTrans();
				break;
			}
		}
		
		if (selection == RoadEventSelection.Sel_RoadTile)
		{
			// Example: 5 tiles drop to 2, then m_iRoadNum new tiles are chained onto index 1,
			// giving 5 again.
			m_arrRoadObject.RemoveRange(OmitIndex, TileCount - OmitIndex);
			for (int index = 0; index < m_iRoadNum; index++)
			{
				RoadNodeConvergence();
			}
		}
	}
}
