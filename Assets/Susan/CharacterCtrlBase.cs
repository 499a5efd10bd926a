/*
 * Shared jump physics and ground probes for runner characters that move through a
 * CharacterController. Subclasses override the empty enter_JumpUp and enter_TouchGround hooks and
 * call state_JumpUp each frame while airborne. state_JumpUp picks one of two vertical models,
 * either a timed upward push followed by a constant fall speed or a velocity integrated under
 * gravity. It hands control to enter_TouchGround once the character is descending and near the
 * ground. The raycast helpers test for hits ahead along +X or below, filtered by m_lmRaycastMask.
 */
using UnityEngine;
using System.Collections;

public class CharacterCtrlBase : MonoBehaviour
{

    public float f_MaxFallSpeed = -12f;
    public float m_fJumpForce;
    public float m_fGravity;
    public float m_fJumpTime;
    public bool m_bAutoAvoid;
    public float m_fDistFall;	//跳起离地面最短距离
    public bool m_bGround;	//判断是否接近地
    public LayerMask m_lmRaycastMask;
    public Transform m_trsCheckTrans;
    /// <summary>
    /// Selects the vertical model in state_JumpUp: true integrates m_fJumpSpeed, false counts down
    /// m_fCurJumpTime.
    /// </summary>
    public bool b_JumpByGravity;

    protected Transform m_thisTrans;	//控制移动方向Transform

    protected Animator m_anim;	//动画组件
    protected CharacterController m_csCharacterCtrl;	//角色控制组件

    protected ERunnerState m_AIState;
    protected float m_fCurJumpTime;	//跳跃时间
    protected bool m_bMovement;
    protected float m_fJumpSpeed;
    protected Vector3 m_vecMoveDirection = Vector3.zero;	//角色移动方向

    protected virtual void Awake()
    {
        m_thisTrans = transform;
        m_anim = GetComponent<Animator>();
        m_csCharacterCtrl = GetComponent<CharacterController>();
    }

    // Use this for initialization
    protected virtual void Start()
    {
    }

    //跳起
    protected virtual void enter_JumpUp(bool isDoubleJump = false)
    {
    }

    protected virtual void enter_TouchGround()
    {
    }

    //跳起状态控制
    protected void state_JumpUp()
    {
        RaycastHit hit;
        bool bCalculate;
        if (b_JumpByGravity)
        {
            bCalculate = m_fJumpSpeed <= 0;
        }
        else
        {
            bCalculate = m_fCurJumpTime < 0;
        }

        // The landing probe runs only once the character is falling (speed at or below zero) or
        // the push time has run out, so takeoff isn't cut short. The linecast reaches 20 units
        // down and doesn't use m_lmRaycastMask. The comparison is squared, so m_fDistFall 1.5
        // lands when ground is closer than 1.5 units (2.25 squared).
        if (bCalculate && Physics.Linecast(m_thisTrans.position, m_thisTrans.position - Vector3.up * 20.0f, out hit))
        {
            //如果 和地面距离 小于 最短距离 执行跳起后落下动画
            if ((hit.point - m_thisTrans.position).sqrMagnitude < m_fDistFall * m_fDistFall)
            {
                enter_TouchGround();
                return;
            }
        }
        if (b_JumpByGravity)
        {
            JumpUpdateGravity();
        }
        else
        {
            JumpUpdate();
        }
    }

    protected void JumpUpdate()
    {
        //减去增加的外力
        m_fCurJumpTime -= Time.deltaTime;
        // While time remains, the character rises at m_fJumpForce units per second. After that
        // m_fGravity sets a constant speed with no acceleration, e.g. -10 drops it 10 units each
        // second.
        if (m_fCurJumpTime > 0)
        {
            m_csCharacterCtrl.Move(Vector3.up * m_fJumpForce * Time.deltaTime);
        }
        else
        {
            m_csCharacterCtrl.Move(Vector3.up * m_fGravity * Time.deltaTime);
        }
    }

    protected void JumpUpdateGravity()
    {
        // Velocity integration: with speed 8 and gravity -20, one 0.1 s frame gives speed 6 and a
        // 0.6-unit rise.
        m_fJumpSpeed += m_fGravity * Time.deltaTime;
        m_csCharacterCtrl.Move(Vector3.up * m_fJumpSpeed * Time.deltaTime);
    }

    protected bool RaycastFront(Transform trans_Cast, float dist)
    {
        RaycastHit hit;
        if (Physics.Raycast(trans_Cast.position, Vector3.right, out hit, dist, m_lmRaycastMask.value))
        {
            return true;
        }
        return false;
    }

    protected bool RaycastOnceDown(Transform trans_Cast, float dist)
    {
        RaycastHit hit;
        if (Physics.Raycast(trans_Cast.position, -Vector3.up, out hit, dist, m_lmRaycastMask.value))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Two parallel downward rays, the second 0.5 units further along +X, so ground under either
    /// the probe point or just ahead counts.
    /// </summary>
    protected bool RaycastDoubleDown(Transform trans_Cast, float dist)
    {
        RaycastHit hit;
        if (Physics.Raycast(trans_Cast.position, -Vector3.up, out hit, dist, m_lmRaycastMask.value))
        {
            return true;
        }
        Vector3 pos = trans_Cast.position;
        pos.x += 0.5f;
        if (Physics.Raycast(pos, -Vector3.up, out hit, dist, m_lmRaycastMask.value))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// After a five-second wait, flips m_bMovement and starts a new run of itself, so the flag
    /// toggles every five seconds.
    /// </summary>
    protected IEnumerator MovementTimer()
    {
        yield return new WaitForSeconds(5.0f);
        m_bMovement = !m_bMovement;
        StopCoroutine(MovementTimer());
        StartCoroutine(MovementTimer());
    }
}
