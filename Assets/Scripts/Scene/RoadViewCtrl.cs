/*
 * Scrolls decorative objects sideways in a loop. Start collects every object carrying m_strTag
 * once. Each Update moves them left by the player's MoveSpeed, and any that passes
 * m_trsDisappearPos jumps back to m_trsCreatePos.x, keeping its y and z.
 */
using UnityEngine;

public class RoadViewCtrl : MonoBehaviour
{

    public string m_strTag;

	private float m_fMoveSpeed;

	public int m_iOffset;

    public Transform m_trsDisappearPos;
    public Transform m_trsCreatePos;

    private GameObject [] m_arrViewObjects;

    void Start()
    {
		m_arrViewObjects = GameObject.FindGameObjectsWithTag(m_strTag);
    }

    void Update()
    {
        // Distance for this frame, shared by every tagged object.
        m_fMoveSpeed = PlayerManager.m_csPlayerProperty.MoveSpeed * Time.deltaTime;
        ViewObjectMove();
    }

    void ViewObjectMove()
    {

        for (int i = 0; i < m_arrViewObjects.Length; i++)
        {
            Vector3 moveViv = m_arrViewObjects[i].transform.position;
            m_arrViewObjects[i].transform.position = new Vector3(moveViv.x - m_fMoveSpeed, moveViv.y, moveViv.z);
            
            if (m_arrViewObjects[i].transform.position.x < m_trsDisappearPos.position.x)
            {
                // Only x is reset, so the overshoot past the disappear point is dropped.
                m_arrViewObjects[i].transform.position = new Vector3(m_trsCreatePos.position.x, m_arrViewObjects[i].transform.position.y, m_arrViewObjects[i].transform.position.z);
            }
        }
    }

    void ViewRenderQueue(GameObject [] arrObjects)
    {
        for (int i = 0; i < arrObjects.Length; i++)
        {
            MeshRenderer meshRenderer = arrObjects[i].GetComponent<MeshRenderer>();
            // Queues start at 3000 plus m_iOffset and rise by one per array item.
            meshRenderer.material.renderQueue = 3000 + m_iOffset + i;
        }
    }

}


/// <summary>
/// Wraps a transform with a speed ratio and its precomputed reciprocal.
/// </summary>
public class ViewStruct 
{
	
	private Transform m_trans;
	private float m_SpeedScale;			// 背景前景速度比
	private float m_OneBySpeedScale;
	public ViewStruct(Transform trans, float scale)
	{
		m_trans = trans;
		m_SpeedScale = scale;
		// Example: a scale of 0.5 stores 2. A scale of 0 gives float infinity rather than an
		// exception.
		m_OneBySpeedScale = 1.0f / m_SpeedScale;
	}
	
	public Transform Trans
	{
		get{return m_trans;}
	}
	public float SpeedScale
	{
		get{return m_SpeedScale;}
	}
	public float OneBySpeedScale
	{
		get{return m_OneBySpeedScale;}
	}
	
	
	public void Display(bool boolean)
	{
		m_trans.gameObject.SetActive(boolean);
	}
}
