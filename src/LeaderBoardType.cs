/// <summary>
/// Stored as an int under CONST.KEY_LEADER_BOARD_TYPE: 0 online, 1 local, 2 events.
/// </summary>
public enum LeaderBoardType {
	GLOBAL = 0,
	LOCAL,
	EVENTS
}
