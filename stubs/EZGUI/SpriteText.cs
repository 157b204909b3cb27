// Stand-in for the EZ GUI plug-in: a line of text.
public class SpriteText : SpriteRoot {
	public string text = "";

	public string Text { get { return text; } set { text = value; } }
}
