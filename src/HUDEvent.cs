/// <summary>
/// An RREvent subclass built from a name and optional data.
/// </summary>
public class HUDEvent : RREvent
{
    public HUDEvent(string name):base(name)
    {
    }

    public HUDEvent(string name,object data):base(name,data)
    {
    }
}
