// Stand-in for the 2D Toolkit's tk2dClippedSprite: a sprite drawn in part; here the same as any sprite
// (tk2dBaseSprite), as no clipping is drawn.
public class tk2dClippedSprite : tk2dBaseSprite
{
}
