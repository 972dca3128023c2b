// Stand-in for the engine's Collider (UnityEngine): the base of the shapes Physics casts against. Each
// shape answers a ray (or a sphere swept along it) in world space; there is no simulation.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		/// Casts the ray against this collider alone (layers and other colliders do not matter).
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray, 0f, maxDistance, out hitInfo);
		}

		/// The shape in local space as a box (center, half size) grown by radius world units; a sphere
		/// overrides Cast.
		internal virtual void LocalBox(float radius, out Vector3 center, out Vector3 extents)
		{
			center = Vector3.zero;
			extents = Vector3.zero;
		}

		/// Sweeps a sphere of the radius (0: a ray) along the ray; a ray that starts inside misses.
		internal virtual bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, e;
			LocalBox(radius, out c, out e);
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin) - c;
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - c - o;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -e[i] || o[i] > e[i]) return false;
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				float near = Mathf.Min(t1, t2), far = Mathf.Max(t1, t2);
				if (near > enter)
				{
					enter = near;
					axis = i;
					sign = d[i] > 0f ? -1f : 1f;
				}
				exit = Mathf.Min(exit, far);
			}
			if (axis < 0 || enter > exit || enter < 0f || enter > maxDistance) return false;
			Vector3 n = Vector3.zero;
			Vector3 s = t.lossyScale;
			n[axis] = sign / (Mathf.Abs(s[axis]) < 1e-9f ? 1f : s[axis]);
			n = t.TransformDirection(n).normalized;
			hit.m_Distance = enter;
			hit.m_Normal = n;
			hit.m_Point = ray.GetPoint(enter) - n * radius;
			return true;
		}

		internal static float MaxAbs(Vector3 v)
		{
			return Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
		}
	}
}
