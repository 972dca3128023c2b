// Stand-in for the engine's BoxCollider (UnityEngine): a box of size around center, in local space.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(float radius, out Vector3 c, out Vector3 extents)
		{
			c = center;
			extents = Grow(size * 0.5f, radius, transform.lossyScale);
		}

		// A swept sphere's radius in world units, as local units on each axis.
		internal static Vector3 Grow(Vector3 extents, float radius, Vector3 scale)
		{
			if (radius <= 0f) return new Vector3(Mathf.Abs(extents.x), Mathf.Abs(extents.y), Mathf.Abs(extents.z));
			return new Vector3(Mathf.Abs(extents.x) + radius / Safe(scale.x), Mathf.Abs(extents.y) + radius / Safe(scale.y), Mathf.Abs(extents.z) + radius / Safe(scale.z));
		}

		static float Safe(float s)
		{
			s = Mathf.Abs(s);
			return s < 1e-9f ? 1f : s;
		}
	}
}
