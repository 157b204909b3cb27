/// <summary>
/// Base of the game's events: a name, read back as Type, and optional data.
/// </summary>
public class RREvent
{
    private string type;
    private object data;

    public RREvent(string name)
    {
        type = name;
    }

    public RREvent(string name, object data)
    {
        type = name;
        this.data = data;
    }

    public string Type
    {
        get { return type; }
    }

    public object Data
    {
        get { return data; }
    }
}
