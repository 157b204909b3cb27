// Stand-in for the EZ GUI plug-in: a plain sprite.
public class SimpleSprite : SpriteRoot {
}
