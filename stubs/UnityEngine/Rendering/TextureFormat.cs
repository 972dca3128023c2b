// Stand-in for the engine's TextureFormat (UnityEngine): how a texture's pixels are stored.
namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}
}
