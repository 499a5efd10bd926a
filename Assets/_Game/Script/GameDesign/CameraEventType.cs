/*
 * Three camera event kinds numbered 0 to 2, with Camera_Normal first.
 */
using UnityEngine;

public enum CameraEventType
{
    Camera_Normal = 0,
    Camera_Shake,
    Camera_Stop,
}
