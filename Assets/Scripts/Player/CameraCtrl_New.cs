/*
 * Tracks only the height of the player's trans_Head child, easing toward it and clamping the
 * result between f_YMinLimit and f_YMaxLimit.
 */
using UnityEngine;

public class CameraCtrl_New : MonoBehaviour
{
    //目标transform对象
    public Transform trans_Target;
    //跟踪速度（初始值可以设定为人物跑动速度）
    public float f_FollowSpeed;
    //相机位置最大Y值
    public float f_YMaxLimit;
    //相机位置最小Y值
    public float f_YMinLimit;

    //self transform
    private Transform m_trans;
    
    void Start()
    {
        m_trans = transform;
        trans_Target = GameObject.FindWithTag("Player").transform.FindChild("trans_Head");
    }

    void Update()
    {
        followUpdate();
    }

    //摄像机实时监控玩家移动
    #region camera_follow
    void followUpdate()
    {
        //只监视玩家Y轴
        float yMove = m_trans.position.y;
        // Moves a fraction f_FollowSpeed * deltaTime of the gap. From 2 toward 4 with speed 5 at
        // 0.02 s, the fraction is 0.1, giving 2.2 before clamping.
        yMove = Mathf.Lerp(yMove, trans_Target.position.y, f_FollowSpeed * Time.deltaTime); ;
        yMove = Mathf.Clamp(yMove, f_YMinLimit, f_YMaxLimit);
        Vector3 resultPos = m_trans.position;
        resultPos.y = yMove;
        m_trans.position = resultPos;
    }
    #endregion
}
