// Stand-in for the engine's TextureFormat (UnityEngine): how a texture's pixels are stored.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3
	}
}
