// Stand-in for the engine's UI RawImage (UnityEngine.UI): an image showing a texture.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
}
