/*
 * Keeps pools of preinstantiated stars, star effects, road tiles, traps and bubbles, so gameplay
 * reuses objects instead of instantiating them. Stars and star effects use flat pairs of lists: an
 * idle list and an in-use list. Roads, traps and bubbles use parallel lists of ListPoolNode, one
 * node per prefab index in both the idle and in-use list. Getting an object moves it from idle to
 * in-use and activates it. When an idle list runs dry, the oldest in-use entries are moved back
 * and handed out again. Apart from road tiles, the Remove methods only deactivate an object and do
 * not move it back. RoadSenceChange destroys and rebuilds the road and trap pools from the current
 * scene's prefabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Idle or in-use objects for one prefab index. m_Id matches that index in the parallel pool lists.
/// </summary>
public class ListPoolNode
{
	public int m_Id;
	public ArrayList m_list;

	public ListPoolNode(int id)
	{
		m_Id = id;
		m_list = new ArrayList();
	}
}

public class RoadPerfabs : MonoBehaviour
{
	// 从Unity识面板读取的

	public GameObject m_pfbStar;
	public GameObject m_pfbStarEffect;

	public GameObject[] m_arrPfbRoad;
    public GameObject[] m_arrPfbTrap;

    /// <summary>
    /// Bubble prefabs. CreateBubble picks among them by index, and each gets m_iBubbleCount pooled
    /// copies.
    /// </summary>
    public GameObject[] m_arrPfbBubble;

	// 定义池子容器，每一容器只装一种游戏物体
	private GameObject starParent;
	private GameObject bubbleParent;
	private GameObject starEffectParent;

	private GameObject roadParent;
	private GameObject trapParent;

	// 定义池子容器，每一容器装有多种游戏物体
	private static int m_iStarCount = 150;
	private static ArrayList m_pfbStarPool = new ArrayList();
	private static ArrayList m_pfbStarUsingPool = new ArrayList();

	private static int m_iStarEffectCount = 10;
	private static ArrayList m_pfbStarEffectPool = new ArrayList();
	private static ArrayList m_pfbStarEffectUsingPool = new ArrayList();

	private static int m_iRoadTileCount = 5;
	private static ArrayList m_pfbRoadTilePool = new ArrayList();
	private static ArrayList m_pfbRoadTileUsingPool = new ArrayList();

	private static int m_iTrapCount = 6;
	private static ArrayList m_pfbTrapPool = new ArrayList();
	private static ArrayList m_pfbTrapUsingPool = new ArrayList();

	private static int m_iBubbleCount = 2;
	private static ArrayList m_pfbBubblePool = new ArrayList();
	private static ArrayList m_pfbBubbleUsingPool = new ArrayList();

	/// <summary>
	/// Parking position for the pool parents and for a bubble that CreateBubble skips.
	/// </summary>
	private static Vector3 m_DefaultPos = new Vector3(-10.0f, -10.0f, -100.0f);
    
	// Use this for initialization
	void Start () {

		// Static lists survive a scene reload in Unity, so they are emptied before being filled
		// again.
		PoolsClear();

		starParent = new GameObject("StarPool");
		starParent.transform.position = m_DefaultPos;
		UsingPoolInstance(m_pfbStar, starParent, m_iStarCount, m_pfbStarPool);

		starEffectParent = new GameObject("StarEffectPool");
		starEffectParent.transform.position = m_DefaultPos;
		UsingPoolInstance(m_pfbStarEffect, starEffectParent, m_iStarEffectCount, m_pfbStarEffectPool);

		bubbleParent = new GameObject("bubblePool");
		bubbleParent.transform.position = m_DefaultPos;
		// Bubbles use the per-prefab overload, giving each prefab its own idle and in-use node.
		UsingPoolInstance(m_arrPfbBubble, bubbleParent, m_iBubbleCount, m_pfbBubblePool, m_pfbBubbleUsingPool);

		roadParent = new GameObject("roadPool");
		// These parents stay empty until RoadSenceChange, which must run after them because it
		// moves both parents.
		trapParent = new GameObject("trapPool");

		RoadSenceChange();

		DeifineMeshQueue();
	}

	/// <summary>
	/// Each count is one more than a pool's size. After clamping, every handed-out object goes back
	/// to idle, without being deactivated. Example: with 150 stars, the requested 151 is clamped to
	/// the in-use count.
	/// </summary>
	public static void ReSetUsingPool()
	{
		PushObjectByCount(m_iStarCount + 1, m_pfbStarPool, m_pfbStarUsingPool);

		PushObjectByCount(m_iStarEffectCount + 1, m_pfbStarEffectPool, m_pfbStarEffectUsingPool);

		for (int i = 0; i < m_pfbRoadTilePool.Count; i++)
		{
			PushNodeObjectByCount(m_iRoadTileCount + 1, i, m_pfbRoadTilePool, m_pfbRoadTileUsingPool);
		}

		for (int i = 0; i < m_pfbTrapPool.Count; i++)
		{
			PushNodeObjectByCount(m_iTrapCount + 1, i, m_pfbTrapPool, m_pfbTrapUsingPool);
		}

		for (int i = 0; i < m_pfbBubblePool.Count; i++)
		{
			PushNodeObjectByCount(m_iBubbleCount + 1, i, m_pfbBubblePool, m_pfbBubbleUsingPool);
		}
	}

	private static void UsingPoolInstance(GameObject pfbObject, GameObject parentObject, int nCount, ArrayList poolList)
	{
		for (int i = 0; i < nCount; i ++)
		{
			GameObject newObject = Object.Instantiate(pfbObject) as GameObject;
			poolList.Add(newObject);

			newObject.transform.parent = parentObject.transform;
			newObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds one idle node and one empty in-use node per prefab, with the same index in both
	/// lists, so later lookups can use one id for both.
	/// </summary>
	private static void UsingPoolInstance(GameObject[] pArrPfb, GameObject parentObject, int nCount, ArrayList poolList, ArrayList usingList)
	{
		int indexId = 0;
		foreach(GameObject pfb in pArrPfb)
		{
			ListPoolNode listNode = new ListPoolNode(indexId);
			poolList.Add(listNode);

			ListPoolNode lupnode = new ListPoolNode(indexId);
			usingList.Add(lupnode);

			for (int i = 0; i < nCount; i ++)
			{
				GameObject newObject = Object.Instantiate(pfb) as GameObject;
				listNode.m_list.Add(newObject);
				
				newObject.transform.parent = parentObject.transform;
				newObject.SetActive(false);
			}
		}
	}

	private static void PoolsClear()
	{
		m_pfbStarPool.Clear();
		m_pfbStarUsingPool.Clear();

		m_pfbRoadTilePool.Clear();
		m_pfbRoadTileUsingPool.Clear();

		m_pfbTrapPool.Clear();
		m_pfbTrapUsingPool.Clear();

		m_pfbBubblePool.Clear();
		m_pfbBubbleUsingPool.Clear();

		m_pfbStarEffectPool.Clear();
		m_pfbStarEffectUsingPool.Clear();
	}

	/// <summary>
	/// Destroys every road and trap object, idle or in use, then rebuilds both node pools from the
	/// prefab arrays for the current scene type. Tiles that RoadManager still lists are destroyed
	/// too, which is why SetRoadSence calls InitRoadTile afterwards.
	/// </summary>
	public void RoadSenceChange()
	{
		ClearNodeObjects(m_pfbRoadTilePool, m_pfbRoadTileUsingPool);
		ClearNodeObjects(m_pfbTrapPool, m_pfbTrapUsingPool);

        RoadSencePerfabs roadPerb = this.GetComponent<RoadSencePerfabs>();
        m_arrPfbRoad = roadPerb.GetRoadsPerfab();
        m_arrPfbTrap = roadPerb.GetTrapsPerfab();

		roadParent.transform.position = m_DefaultPos;
		UsingPoolInstance(m_arrPfbRoad, roadParent, m_iRoadTileCount, m_pfbRoadTilePool, m_pfbRoadTileUsingPool);

		trapParent.transform.position = m_DefaultPos;
		UsingPoolInstance(m_arrPfbTrap, trapParent, m_iTrapCount, m_pfbTrapPool, m_pfbTrapUsingPool);
	}

    public void CreateBubble(Transform trans)
    {
		// The integer overload gives 0 to 99. Example: a prop rate of 0.1 plus 0.05 gives 15, so
		// roughly 15 draws in 100 spawn a bubble.
		float randomPercent = Random.Range(0, 100);
        float percentForProp = (UserProperty.getInstance().CurCharacter.GetPropRate + PlayerManager.m_csPlayerProperty.PropRateAdd) * 100;
        if (randomPercent < percentForProp)
        {
            int indexRandom = Random.Range(0, m_arrPfbBubble.Length);
            bool bIsNext = false;

            EPropPet pet = UserProperty.getInstance().CurPetID;
            GameObject go = GetBubbleObject(indexRandom);
            PropTypeID propId = go.GetComponent<PropBase>().m_id;
            // With the Dobby pet a Bone bubble is skipped, and with Hercules a Hat bubble. The
            // next index is used, wrapping, so with 4 prefabs index 3 becomes 0. The skipped
            // bubble is parked at m_DefaultPos and stays in its in-use node.
            if (pet == EPropPet.Dobby)
            {
                if (propId == PropTypeID.Bone)
                {
                    indexRandom = (indexRandom + 1) % m_arrPfbBubble.Length;
                    bIsNext = true;
                    go.transform.position = m_DefaultPos;
                }
            }
            else if (pet == EPropPet.Hercules)
            {
                if (propId == PropTypeID.Hat)
                {
                    indexRandom = (indexRandom + 1) % m_arrPfbBubble.Length;
                    bIsNext = true;
                    go.transform.position = m_DefaultPos;
                }
            }
			
            if (bIsNext)
            {
                go = GetBubbleObject(indexRandom);
            }

            go.GetComponent<PropBubble>().ReSet();
            // Places the bubble 5 units above the given transform.
            go.transform.position = trans.position + Vector3.up * 5;
        }
    }
	
	// StarPool
	public static GameObject GetStarObject()
	{
		// Refills 10 stars at a time from the oldest in-use ones when the idle list is empty.
		GameObject ob = GetListObject(10, m_pfbStarPool, m_pfbStarUsingPool);
		ob.SetActive(true);
		return ob;
	}
	
	public static void RemoveStarObject(GameObject ob)
	{
		ob.SetActive(false);
	}
	
	// EffectStarPool
	public static GameObject GetStarEffect()
	{
		GameObject ob = GetListObject(10, m_pfbStarEffectPool, m_pfbStarEffectUsingPool);
		ob.SetActive(true);
		return ob;
	}
	
	public static void RemoveStarEffectObject(GameObject ob)
	{
		ob.SetActive(false);
    }

	// RoadTilePoll
	public static GameObject GetRoadTile(int id)
	{
		// A push count of 1 means an empty idle node reuses only the single oldest in-use tile of
		// that type.
		GameObject ob = GetNodeObject(id, 1, m_pfbRoadTilePool, m_pfbRoadTileUsingPool);
		ob.SetActive(true);
		return ob;
	}
	
	public static void RemoveRoadTile(GameObject ob)
	{
		ob.SetActive(false);
		// Scans every node because the caller does not pass the prefab index. The tile then goes
		// back to idle, unlike the other Remove methods.
		for (int i = 0; i < m_pfbRoadTileUsingPool.Count; i++)	// 回收到池子里，池子不会再交出路上的路块
		{
			ListPoolNode useNode = (ListPoolNode)m_pfbRoadTileUsingPool[i];
			if (useNode.m_list.Contains(ob))
			{
				useNode.m_list.Remove(ob);
				((ListPoolNode)m_pfbRoadTilePool[i]).m_list.Add(ob);
			}
		}
	}

	// TrapPool
	public static GameObject GetTrapObject(int id)
	{
		// An id past the number of trap prefabs falls back to prefab 0 inside GetNodeObject.
		GameObject ob = GetNodeObject(id, m_iTrapCount, m_pfbTrapPool, m_pfbTrapUsingPool);
		ob.SetActive(true);
		return ob;
	}
	
	public static void RemoveTrapObject(GameObject ob)
	{
		TrapBase trap = ob.GetComponent<TrapBase>();
		// Trap state is reset before the trap is deactivated, so a reused trap starts fresh.
		trap.ReSetState();
		ob.SetActive(false);
	}

    // BubblePoll
    public static GameObject GetBubbleObject(int id)
    {
        GameObject ob = GetNodeObject(id, m_iBubbleCount, m_pfbBubblePool, m_pfbBubbleUsingPool);
        ob.SetActive(true);
        return ob;
    }

    public static void RemoveBubbleObject(GameObject ob)
    {
        ob.SetActive(false);
    }

	// GameObjectPoolNoLists
	private static GameObject GetListObject(int pushCount, ArrayList poolList, ArrayList usingList)
	{
		if (poolList.Count <= 0)
		{
			// 相应的池子里已经没有够用的游戏物体了。
			// 向池子里再添加几个即将被闲置的物体
			PushObjectByCount(pushCount, poolList, usingList);
		}
		
		// Takes from the front and appends to the back of the in-use list, so the front of the
		// in-use list is always the oldest handed-out object.
		GameObject pool = (GameObject)poolList[0];
		usingList.Add(pool);
		poolList.RemoveAt(0);
		return pool;
	}
	
	private static void PushObjectByCount(int count, ArrayList poolList, ArrayList usingList)
	{
		if (count == 0)
		{
			return;
		}
		
		// Example: asking for 11 when only 4 are in use moves those 4.
		if (count > usingList.Count)
		{
			count = usingList.Count;
		}
		
		// $using$池中，从0开始$count$个元素
		ArrayList recyleList = usingList.GetRange(0, count);
		
		// 为了回收池所需
		poolList.AddRange(recyleList);
		
		// 将使用池中的对象移除
		usingList.RemoveRange(0, count);
	}
	
	// 清除list中的Object，并将list项设置为错Null。
	private static void ClearObjects(ArrayList poolList, ArrayList usingList)
	{
		// Destroys every object in both flat lists, then empties them.
		if (poolList == null || usingList == null)
		{
			return;
		}
		
		foreach (GameObject ob in poolList)
		{
			Object.DestroyObject(ob);
		}
		
		foreach (GameObject ob in usingList)
		{
			Object.DestroyObject(ob);
		}
		
		poolList.Clear();
		usingList.Clear();
	}
	
	// GameObjectPoolinNeedList
	private static GameObject GetNodeObject(int id, int pushCount, ArrayList poolList, ArrayList usingList)
	{
		// Example: with 3 prefab nodes, id 5 becomes 0.
		if (id >= poolList.Count)
		{
			id = 0;
		}
		
		ListPoolNode node = (ListPoolNode)poolList[id];
		
		if (node.m_list.Count == 0)
		{
			PushNodeObjectByCount(pushCount, id, poolList, usingList);
		}
		
		ListPoolNode useNode = (ListPoolNode)usingList[id];
		
		GameObject pool = (GameObject)node.m_list[0];
		useNode.m_list.Add(pool);
		node.m_list.RemoveAt(0);
		return pool;
	}
	
	// 特别说明
	// 将使用池中被使用的GameObject对象回收到回收池中
	private static void PushNodeObjectByCount(int count, int id, ArrayList poolList, ArrayList usingList)
	{
		if (count == 0)
		{
			return;
		}
		
		if (id > usingList.Count)
		{
			return;
		}
		
		ListPoolNode usingNode = (ListPoolNode)usingList[id];
		
		ListPoolNode recycleNode = (ListPoolNode)poolList[id];
		
		if (usingNode.m_list.Count == 0)
		{
			return;
		}
		
		if (count > usingNode.m_list.Count)
		{
			count = usingNode.m_list.Count;
		}
		
		// Moves the oldest handed-out objects of this prefab back to its idle node. Example: a
		// count of 6 against 2 in use moves both.
		ArrayList recyleList = usingNode.m_list.GetRange(0, count);
		
		recycleNode.m_list.AddRange(recyleList);
		
		usingNode.m_list.RemoveRange(0, count);
	}
	
	// 清除非空的物体
	private static void ClearNodeObjects(ArrayList poolList, ArrayList usingList)
	{
		if (poolList == null || usingList == null)
		{
			return;
		}
		
		// Walks by the idle list's length. This works because both lists were built in parallel
		// with the same node count.
		int length = poolList.Count;
		for (int index = 0; index < length; index++)
		{
			ListPoolNode usingNode = (ListPoolNode)usingList[index];
			ListPoolNode usePoolNode = (ListPoolNode)poolList[index];
			
			foreach (GameObject ob in usingNode.m_list)
			{
				Object.DestroyObject(ob);
			}
			
			foreach (GameObject ob in usePoolNode.m_list)
			{
				Object.DestroyObject(ob);
			}
		}
		
		poolList.Clear();
		usingList.Clear();
	}

	private void DeifineMeshQueue()
	{
		GameObject[] obj = GameObject.FindGameObjectsWithTag("BackView");
 
		for (int index= 0; index< obj.Length; index++)
		{
			MeshRenderer mr = obj[index].GetComponent<MeshRenderer>();
			// The first tagged object gets queue 2900, the next 2899 and so on, in the order
			// FindGameObjectsWithTag returns them.
			mr.material.renderQueue = 2900-index;
		}
	}
}
