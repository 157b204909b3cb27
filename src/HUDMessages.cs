/// <summary>
/// Holds string constants for HUD messages. Some values are display text with spaces, such as
/// "Time's Up". Others are identifier-like tokens whose value can differ from the field name:
/// BonusZone is "ZoneBonus" and StyleBonus is "AngleBonus".
/// </summary>
public struct HUDMessages {
	public static string BonusZone = "ZoneBonus";
	public static string SpeedBonus = "SpeedBonus";
	public static string StyleBonus = "AngleBonus";
	public static string Combo = "Combo";
	
	public static string TapToStart = "Tap To Start";
	public static string TimesUp = "Time's Up";
	public static string TimeLeft = "Time Left";
	public static string FinalLap = "Final Lap";
	public static string RaceFinished = "Race Finished";
	public static string OffTrack = "OffTrack";
	public static string PointsLost = "Points Lost";
	public static string CleanSection = "Clean Section";
	
	public static string CountDown3 = "CountDown3";
	public static string CountDown2 = "CountDown2";
	public static string CountDown1 = "CountDown1";
	public static string CountDown0 = "CountDown0";
	
	public static string Reverse = "Reverse";
	public static string WrongWay = "WrongWay";
	public static string Replay = "Replay";
}
