/*
 * Keeps the object oriented relative to the main camera: each frame its world rotation becomes the
 * camera's rotation times the local rotation captured at Start.
 */
using UnityEngine;

public class Billboard : MonoBehaviour 
{
	private Transform 			m_trsCamera;
	private Quaternion 	 		m_quatDirection = Quaternion.identity;

	void Start()
	{

		m_trsCamera = Camera.main.transform;

		m_quatDirection.x = transform.localRotation.x;
		m_quatDirection.y = transform.localRotation.y;
		m_quatDirection.z = transform.localRotation.z;
		m_quatDirection.w = transform.localRotation.w;
	}
	
	
	void Update()
	{
		transform.rotation = m_trsCamera.rotation * m_quatDirection;
	}
}
