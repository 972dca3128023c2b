// Stand-in for the engine's Texture (UnityEngine): an image; art is not shipped, so only its size.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width = 1;
		internal int m_Height = 1;
	}
}
