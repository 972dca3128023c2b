// Stand-in for the engine's Physics (UnityEngine): Raycast and SphereCast against the enabled colliders of
// active objects whose layer is in the mask, giving the nearest hit. Ignore Raycast (layer 2) is left out
// of the default mask, as in the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray, 0f, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(ray, 0f, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(new Ray(origin, direction), 0f, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(new Ray(origin, direction), 0f, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(ray, radius, out hitInfo, maxDistance, layerMask);
		}

		static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Candidates(layerMask))
			{
				RaycastHit hit;
				if (!c.Cast(ray, radius, maxDistance, out hit)) continue;
				if (found && hit.m_Distance >= hitInfo.m_Distance) continue;
				hitInfo = hit;
				found = true;
			}
			return found;
		}

		static IEnumerable<Collider> Candidates(int layerMask)
		{
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
			}
		}
	}
}
