// Stand-in for the engine's SphereCollider (UnityEngine): a ball of radius around center, scaled by the
// object's largest scale.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override bool Cast(Ray ray, float sweepRadius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c = transform.TransformPoint(center);
			float r = Mathf.Abs(radius) * MaxAbs(transform.lossyScale) + sweepRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = oc.sqrMagnitude - r * r;
			if (q <= 0f) return false;
			float disc = b * b - q;
			if (disc < 0f) return false;
			float dist = -b - Mathf.Sqrt(disc);
			if (dist < 0f || dist > maxDistance) return false;
			Vector3 n = (ray.GetPoint(dist) - c).normalized;
			hit.m_Distance = dist;
			hit.m_Normal = n;
			hit.m_Point = ray.GetPoint(dist) - n * sweepRadius;
			return true;
		}
	}
}
