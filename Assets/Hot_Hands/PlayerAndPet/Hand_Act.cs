/*
 * Swings this transform back and forth about its z axis at 50 degrees per second, every frame.
 */
using UnityEngine;

public class Hand_Act : MonoBehaviour {

    public Transform m_Hand_Transform;
    private bool     m_Change;
    private Vector3  m_Direction;
    private float    m_Rotation;

    void Start()
    {
        m_Hand_Transform = transform;
        m_Direction      = new Vector3(0, 0, 1);
        m_Rotation       = 50;
    }

    void Update()
    {
        Beer_Hand_Act();
    }

    private void Beer_Hand_Act()
    {
        if (m_Change)
        {
            // The direction comes from the flag set on the previous frame, so a turn takes effect
            // one frame late.
            m_Direction = new Vector3(0, 0, 1);
        }
        else
        {
            m_Direction = new Vector3(0, 0, -1);
        }

        // eulerAngles.z lies between 0 and 360, so a small negative tilt reads as about 358. A
        // reading of 30 or more (below 180) turns the swing negative; a reading of 2 or less, or
        // 180 and above, turns it positive. This keeps the hand roughly between 0 and 30 degrees.
        if (m_Hand_Transform.eulerAngles.z >= 30 && m_Hand_Transform.eulerAngles.z < 180)
        {
            m_Change = false;
        }
        else if (m_Hand_Transform.eulerAngles.z >= 180 || m_Hand_Transform.eulerAngles.z <= 2)
        {
            m_Change = true;
        }

        m_Hand_Transform.Rotate(m_Direction, m_Rotation * Time.deltaTime);
    }

}
