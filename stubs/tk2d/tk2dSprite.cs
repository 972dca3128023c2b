// Stand-in for the 2D Toolkit's tk2dSprite: a plain sprite; everything it keeps is in tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite
{
}
