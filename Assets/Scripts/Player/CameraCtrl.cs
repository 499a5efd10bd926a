/*
 * Follows the player on x and y each frame, using offsets, smoothing fractions and shake amounts
 * from the next camera event, and keeps the camera's own z.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
	// camera物体的transform组件
	Transform m_thisTrans;
	// 角色物体的transform组件
	Transform m_trmPlayer;
	
	void Start ()
    {
		m_thisTrans = transform;
		m_trmPlayer = PlayerManager.m_csPlayerProperty.transform;
	}
	
	void Update ()
    {
        CameraEventStruct cameraEvent = CameraEvent.GetNextCameraEvent();
		float shakeX = cameraEvent.m_fShakeX;
		float shakeY = cameraEvent.m_fShakeY;
		
		//让震动每次改变方向，形成震动效果
		if ((Time.frameCount & 0x01) == 0)
		{
			shakeY = -shakeY;
		}
		
		if ((Time.frameCount & 0x01) == 0)
		{
			shakeX = -shakeX;
		}
		
		float cameraX = Mathf.SmoothStep(m_thisTrans.position.x, m_trmPlayer.position.x + cameraEvent.m_fOffsetX, cameraEvent.m_fStepX);
		
		float cameraY = Mathf.SmoothStep(m_thisTrans.position.y, m_trmPlayer.position.y + cameraEvent.m_fOffsetY, cameraEvent.m_fStepY);
		
		m_thisTrans.position = new Vector3(cameraX + shakeX, cameraY + shakeY, m_thisTrans.position.z);
	}
}
