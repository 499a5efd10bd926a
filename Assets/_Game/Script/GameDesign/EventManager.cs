/*
 * Turns one game-level event into settings on the separate event classes. Normal resets the bird,
 * camera, road tile, star and trap events. Safe changes only the road tile and trap events. Over
 * stops the camera and sends the bird away. The road tile, star and trap events are given -1,
 * which in RoadTileEvent means no countdown, so they stay until set again.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{

    public static void SetGameEvent(GameEventType eventType)
    {
        switch (eventType)
        {
            case GameEventType.Game_Normal:
                {
                    EventGameNormal();
                }
                break;

            case GameEventType.Game_Over:
                {
                    EventGameOver();
                }
                break;

            case GameEventType.Game_Safe:
                {
                    EventGameSafe();
                }
                break;

        }
    }

    static void EventGameNormal()
    {
        // The bird and camera calls use the default time of -2, so these states do not expire.
        BirdEvent.SetBirdEvent(BirdEventType.Bird_Leave);
        CameraEvent.SetCameraEvent(CameraEventType.Camera_Normal);

        RoadTileEvent.SetRoadTileEvent(RoadTileEventType.RoadTile_Normal, -1);
        StarEvent.SetStarEvent(StarEventType.Star_Normal, -1);        //Normal
        TrapEvent.SetTrapEvent(TrapEventType.Trap_Normal, -1);        //Normal
    }

    static void EventGameSafe()
    {
        // SetRoadTileEvent looks up a RoadManager in the scene, so one must exist when this runs.
        RoadTileEvent.SetRoadTileEvent(RoadTileEventType.RoadTile_Safe, -1);
        TrapEvent.SetTrapEvent(TrapEventType.Trap_Safe, -1);
    }

    static void EventGameOver()
    {
        CameraEvent.SetCameraEvent(CameraEventType.Camera_Stop);
        BirdEvent.SetBirdEvent(BirdEventType.Bird_Leave);
    }
}
