using UnityEngine;

/// <summary>
/// 管理游戏中不可更改的属性
/// </summary>

public class GameProperty  {
   // 道具个数
   public const int GAME_PROPS_COUNT = 9;
   // 可出陷阱的种类个数
   public const int GAME_TRAPS_COUNT = 8;
   // 每过15秒关等级加1
   public const float GAME_LEVELE_LEVELE_UP_TIME = 15.0f;
   // 游戏中道具触发概率
   public const float GAME_PROPS_BUBBLE_PROBABILITY = 100.0f;
   // 玩家包包道具数量上限
   public const int PLAYER_BAG_PROPS_LIMIT_MAX = 4;
   // 背景音乐音量
   public static float GAME_BGM_VOLUME = 0.3f;
}
