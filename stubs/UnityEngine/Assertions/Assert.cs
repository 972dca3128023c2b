// Stand-in for the engine's Assert (UnityEngine.Assertions): empty, as the game only imports the
// namespace (a using needs a type in it).
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
