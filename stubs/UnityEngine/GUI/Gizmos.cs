// Stand-in for the engine's Gizmos (UnityEngine): editor-only drawing; nothing is drawn.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
