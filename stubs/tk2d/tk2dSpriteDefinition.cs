// Stand-in for the 2D Toolkit's tk2dSpriteDefinition: the entry of a sprite collection that a sprite shows.
// There is no art here, so it only carries the sprite's name.
public class tk2dSpriteDefinition
{
	public string name = "";
}
