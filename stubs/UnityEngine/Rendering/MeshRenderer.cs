// Stand-in for the engine's MeshRenderer (UnityEngine): the renderer of a model.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
