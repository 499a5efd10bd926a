/*
 * Positions one road tile after its predecessor and fills it with pooled traps and stars. Awake
 * sizes the per-slot arrays from m_arrTrapTrans and measures the tile length. For each chosen
 * slot, CreateTrapOnTrans clears the old traps, flags a capped random subset of slots and places a
 * random pooled trap there. CreateStarOnRoad then lays stars, either as arcs over some traps and
 * stairs over empty slots, or as a wavy grid. The slot flags and trap objects that traps leave
 * behind steer this, so stars must come after traps. RemoveRoadTile returns the traps, stars and
 * the tile itself to RoadPerfabs.
 */
using UnityEngine;
using System.Collections;

public class RoadTile : MonoBehaviour {
	
	//首先只考虑一对一的情况：一路块连接一路块，一路块可以连接X、Y两个坐标轴上的路块
	
	// From Right to Left, increase I
	//   0   1   2   3   4   5   6   7   8   9   
	//	|___|___|___|___|___|___|___|___|___|___|
	// Each trapArry Element Represent MainScene is $6$( I'll make it as a property to program easily).
	// And Each element Point at a position x,y coordinates.
	
	public RoadTileType m_roadTpye;		// 包含runningGround与Trans
	public RoadTileType[] m_typeEnable;	// 包含诸多特异属性块。如HardGround为一种路块
	
	public bool m_bSpaceEnable;				// 路块是否存在空间
	public Transform m_trsCenterPos;		// 得到整个路块的中心坐标，从而得到长度
	public Transform[] m_arrTrapTrans;		// 陷阱：通过脚本创建，摆放在路块上的陷阱位置坐标
	private bool[] m_barrEnablePos;			// 障碍物放置位置。改mapBlock的动态信息
	
	private GameObject[] m_arrTrapObjects;	// 当创建了障碍物后，产生的障碍物对象。用于clean
	private RoadTrapDisable[] m_csArrTrapDisable;
	
	public float m_fRoadLenght;				// 路块长度
	private Transform m_thisTrans;			// 当前路块的Trans
	
	private ArrayList m_alstStarObjects = new ArrayList();	// 创建星星路块添加星星所需的alist
	
	void Awake()
	{
		m_barrEnablePos = new bool[m_arrTrapTrans.Length];
		m_arrTrapObjects = new GameObject[m_arrTrapTrans.Length];
		m_csArrTrapDisable = new RoadTrapDisable[m_arrTrapTrans.Length];
		// Example: a center scale of 4 on a tile scaled 5 gives a length of 20. The absolute value
		// keeps mirrored tiles positive.
		m_fRoadLenght = Mathf.Abs(m_trsCenterPos.localScale.x * transform.localScale.x);
		m_thisTrans = this.transform;
		for (int index = 0; index < m_arrTrapTrans.Length; index++)
		{
			m_barrEnablePos[index] = false;
			m_csArrTrapDisable[index] = m_arrTrapTrans[index].GetComponent<RoadTrapDisable>();
			
		}
	}
	
	public void ConnectRoadNode(RoadTile roadTile, int vx, int vy,float WideSpace, float HightSpace)
	{
		Vector3 v3Pos = roadTile.transform.position;	//获取前一路块的Trans[管理分离父对象转换出现的问题]
		// Assumes the tile origin is its center. Example: a previous tile at x 0 and 20 long, this
		// tile 30 long, a gap of 5 and vx 1 give 0 + 10 + 15 + 5 = 30.
		float x = v3Pos.x + roadTile.m_fRoadLenght*0.5f + this.m_fRoadLenght*0.5f +  WideSpace*vx; //计算当前路块Trans.x
		// Height does not depend on the previous tile, only on vy times the height step, and z is
		// always 0.
		float y = vy*HightSpace;
		m_thisTrans.position = new Vector3(x, y, 0);	//设置当前路块的坐标
	}
	
	public void RemoveRoadTile()
	{
		CleanTrapOnTrans();
		CleanStars();
		
		RoadPerfabs.RemoveRoadTile(this.gameObject);	//将自身对象归类为unActive
	}
	
	public void CreateTrapOnTrans()
	{
		CleanTrapOnTrans();	//清空此前创建的障碍物
		RandomTrapPosition();	//随机改变障碍物位置
		
		for (int index = 0; index < m_arrTrapTrans.Length; index++)
		{
			if (m_barrEnablePos[index] == true)
			{
				// The id may exceed the number of pooled trap prefabs, in which case GetTrapObject
				// falls back to prefab 0.
				int indexRandom = Random.Range(0, GameProperty.GAME_TRAPS_COUNT);	//获取随机数[0, 障碍物个数)
				
				m_arrTrapObjects[index] = RoadPerfabs.GetTrapObject(indexRandom);	//给障碍物对象赋值
				
				m_arrTrapObjects[index].transform.position = m_arrTrapTrans[index].position;	//将陷进对象放置到中心点[动态判别]
				m_arrTrapObjects[index].transform.rotation = m_arrTrapTrans[index].rotation;	
				
				TrapBase trap = m_arrTrapObjects[index].GetComponent<TrapBase>();	
				trap.ReSetState();	//处理自身的属性[类型]
				trap.RecordInvincible();
			}
		}
	}
	
	// 此处可以采用事件触发
	private void RandomTrapPosition()
	{
		TrapEventStruct trapEvent = TrapEvent.GetNextTrapvent();	//得到一个结构体。
		
		int iTrapNum = 0;
		for (int index = 0; index < m_arrTrapTrans.Length; index++)
		{
			// Each slot gets a coin flip, and flips stop counting once m_iCount slots are set, so
			// earlier slots fill first. Only true is written here, so the flags rely on
			// CleanTrapOnTrans having reset them.
			bool boolean = System.Convert.ToBoolean(Random.Range(0, 2));
			if (iTrapNum < trapEvent.m_iCount && boolean)
			{
				m_barrEnablePos[index] = true;	//障碍物个数控制[障碍物不能太多]
				++iTrapNum;
			}
		}
	}
	
	private void CleanTrapOnTrans()
	{
		for (int index = 0; index < m_arrTrapTrans.Length; index++)
		{
			if (m_barrEnablePos[index])
			{
				// Trap objects are looked up only through the flags, and the array entries are
				// left in place.
				RoadPerfabs.RemoveTrapObject(m_arrTrapObjects[index]);	//获取当前的Object对象将其置为unActive
				m_barrEnablePos[index] = false;
			}
		}
	}

	// 路块上的星星
	// 星星静态配置：类似泡泡在线
	public void CreateStarOnRoad()
	{
		CreateStar_BRILEBEX();
	}

	private void CreateStar_Old()
	{
		// 1.找到第一个没有障碍物的位置的坐标
		int indexTrap = 0;
		// The loop stops at the last index, so if all earlier slots hold traps, the last slot is
		// used whether or not it holds a trap.
		for (; indexTrap < m_barrEnablePos.Length-1; indexTrap++)
		{
			if (false == m_barrEnablePos[indexTrap])
			{
				break;
			}
		}
		
		CleanStars();	//消除路块上的星星
		Vector3 v3StarPos = m_arrTrapTrans[indexTrap].position; // 获取起点坐标
		StarEventStruct starEvent = StarEvent.GetNextStarEvent();	//星星结构实例化
		float deltaHight = 0;
		int increment = 1;
		for (int indexX = 0; indexX < starEvent.m_iCountX; indexX++)
		{
			float xTemp = indexX * starEvent.m_fSpaceX;	// X坐标递增
			float yTemp = starEvent.m_fHight + deltaHight;	// Y方向递增
			float zTemp = starEvent.m_fDeapth;
			deltaHight += starEvent.m_fIncreaseY*increment;
			// Example: with m_fIncreaseY 1 and m_fReturnHight 2, the column offsets run 0, 1, 2,
			// 3, 2, 1, and so on.
			if (starEvent.m_fReturnHight < Mathf.Abs(deltaHight))
			{
				increment = -increment;
			}
			for (int indexY = 0; indexY < starEvent.m_iCountY; indexY++)
			{
				GameObject objStar = RoadPerfabs.GetStarObject();
				if (objStar == null)
				{
					// On a null star, the stars placed so far stay on the tile.
					return;
				}
				objStar.transform.position = new Vector3(v3StarPos.x + xTemp, v3StarPos.y + indexY*starEvent.m_fSpaceY + yTemp, zTemp);
				m_alstStarObjects.Add(objStar);
			}
		}
	}

	private void CreateStar_BRILEBEX()
	{
		CleanStars();	//消除路块上的星星
		// For any other event type, the tile is left without stars after cleaning.
		if (StarEvent.GetEventType() == StarEventType.Star_Ground)
		{
			SpawnStarX2();
		}
		else if (StarEvent.GetEventType() == StarEventType.Star_Sky)
		{
			CreateStar_Old();
		}
	}

	// 在陷阱上方摆放弧形星星，空位上随机摆放阶梯星星
	private void SpawnStarX2()
	{
		StarEventStruct starEvent = StarEvent.GetNextStarEvent();
		for (int index = 0; index != m_barrEnablePos.Length; index++)
		{
			if (m_barrEnablePos[index])
			{
				float fArcWidth = 28.0f;		// 弧形总宽度
				int iArcCount = 7;				// 弧形星星个数
				float fArcStep = fArcWidth / iArcCount;
				float fArcHight = 16.5f;		// 弧形最高点
				float fArcCurve = 0.02f;		// 弧形弯曲程度
				TrapBase trap = m_arrTrapObjects[index].GetComponent<TrapBase>();
				// Only Thoms and FallTree traps get an arc, and other traps get no stars.
				bool bArcTrap = trap.m_iTrapID == TrapTypeID.Thoms || trap.m_iTrapID == TrapTypeID.FallTree;
				if (bArcTrap)
				{
					Vector3 v3Start = m_arrTrapTrans[index].position - fArcWidth / 2.0f * Vector3.right;
					for (int indexStar = 0; indexStar != iArcCount; indexStar++)
					{
						float xPos = v3Start.x + indexStar * fArcStep;
						float xOffset = xPos - m_arrTrapTrans[index].position.x;
						// With a step of 4, the offsets run from -14 to 10. Example: offset -14
						// gives 16.5 - 3.92 = 12.58 above the slot, and offset -2 gives 16.42.
						float yPos = v3Start.y + fArcHight + fArcCurve * (-xOffset * xOffset);
						float zPos = starEvent.m_fDeapth;
						GameObject objStar = RoadPerfabs.GetStarObject();
						if (objStar == null)
						{
							return;
						}
						objStar.transform.position = new Vector3(xPos, yPos, zPos);
						m_alstStarObjects.Add(objStar);
					}
				}
			}
			else
			{
				int iStairs = Random.Range(0, 2);
				if (iStairs == 0)
				{
					int iCountY = 2;
					int iCountX = 5;
					float fStairsWidth = 18.0f;		// 阶梯总宽度
					float fStepX = fStairsWidth / iCountX;
					float fStepY = 3.5f;
					float xPos = m_arrTrapTrans[index].position.x;
					float yPos = m_arrTrapTrans[index].position.y;
					for (int indexX = 0; indexX != iCountX; indexX++)
					{
						for (int indexY = 0; indexY != iCountY; indexY++)
						{
							// Each column moves the position right by 3.6, then up by 3.5, placing
							// one star after each move. This gives 10 stars climbing in a
							// staircase, offset one step right and up from the slot.
							if (indexY == iCountY - 1)
							{
								yPos += fStepY;
							}
							else
							{
								xPos += fStepX;
							}
							float xStar = xPos + fStepX;
							float yStar = yPos + fStepY;
							float zStar = starEvent.m_fDeapth;
							GameObject objStar = RoadPerfabs.GetStarObject();
							if (objStar == null)
							{
								return;
							}
							objStar.transform.position = new Vector3(xStar, yStar, zStar);
							m_alstStarObjects.Add(objStar);
						}
					}
				}
			}
		}
	}
	
	private void CleanStars()
	{
		// Stars are only deactivated and stay in the star in-use list until the pool recycles
		// them.
		foreach(GameObject ob in m_alstStarObjects)
		{
			RoadPerfabs.RemoveStarObject(ob);
		}
		
		m_alstStarObjects.Clear();
	}
}
