/// <summary>
/// Holds string keys for in-game messages; each value is its name in underscore-separated words.
/// </summary>
public struct MessageKey {
   public static string TIME_UP = "Time_Up";
   public static string GAME_FINISH = "Game_Finished";
   public static string WRONG_WAY = "Wrong_Way";
   public static string OFF_TRACK = "Off_Track";
   public static string POINT_LOST = "Point_Lost";
   
   public static string COMBO = "Combo";
   public static string BONUS = "Bonus";
   
   public static string DRIFT_ONLY = "Drift_Only";
}
