// Stand-in for the engine's SkinnedMeshRenderer (UnityEngine): the renderer of an animated model.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
