/// <summary>
/// An RREvent with a name and optional data, plus static name strings for game start, pause,
/// resume, win, loss, time-up and finish events.
/// </summary>
public class GameEvent : RREvent
{
    public GameEvent(string name):base(name)
    {
    }

    public GameEvent(string name,object data):base(name,data)
    {
    }

    public static string START_GAME = "Start Game";
    public static string PAUSE_GAME = "Pause Game";
    public static string RESUME_GAME = "Resume Game";
    public static string GAME_WIN = "Game Win";
    public static string GAME_LOST = "Game Lost";
    public static string GAME_TIME_UP = "Game Time Up";
    public static string GAME_FINISHED = "Game Finished";
}
