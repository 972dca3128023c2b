// Stand-in for the engine's Sprite (UnityEngine): a picture cut from a texture; art is not shipped.
namespace UnityEngine
{
	public class Sprite : Object
	{
		internal Sprite()
		{
		}
	}
}
