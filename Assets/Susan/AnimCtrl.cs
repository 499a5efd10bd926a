/*
 * Thin wrapper that cross-fades the attached Animator into named states: jumps and falls blend
 * over 0.05 seconds, landing over 0.09 and running over 0.5.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class AnimCtrl : MonoBehaviour {

	private Animator m_anim;//实例化动画
	
	// Use this for initialization
	void Start () 
	{
		// Cached once in Start; the RequireComponent attribute makes sure an Animator is on the
		// object.
		m_anim = GetComponent<Animator>();
	}
	
	//跳起来
	public void JumpUp()
	{
		m_anim.CrossFade("JumpUp",0.05f);
	}
	
	//双击跳起来
	public void DoubleJumpUp()
	{
		m_anim.CrossFade("JumpUpDouble",0.05f);
	}
	
	//跑步
	public void Run()
	{
		m_anim.CrossFade("Run",0.5f);
	}
	
	public void TouchGround()
	{
		m_anim.CrossFade("TouchGround",0.09f);
	}
	
	public void FallFront()
	{
		m_anim.CrossFade("DownFront",0.05f);		
	}
	
	public void FallBack()
	{
		m_anim.CrossFade("DownBack",0.05f);
	}
	
}
