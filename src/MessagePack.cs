/// <summary>
/// Carries one HUD message with its key, text, priority, timing and flags.
/// </summary>
public class MessagePack {	
	 public string msgKey;
	 
     public string msgToShow;
     
     public MessagePriority msgPriority;
     
     public float msgDisplayTime;
     
     public bool msgAutoUpdate;
     
     public bool msgAutoClear;
}
