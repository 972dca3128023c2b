// Stand-in for the engine's Shader (UnityEngine): how a material is drawn (nothing is drawn here).
namespace UnityEngine
{
	public class Shader : Object
	{
	}
}
