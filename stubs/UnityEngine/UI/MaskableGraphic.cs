// Stand-in for the engine's UI MaskableGraphic (UnityEngine.UI): a Graphic that a mask can clip.
namespace UnityEngine.UI
{
	public class MaskableGraphic : Graphic
	{
	}
}
