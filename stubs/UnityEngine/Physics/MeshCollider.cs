// Stand-in for the engine's MeshCollider (UnityEngine): casts against the box that bounds its mesh (a unit
// cube unless one is set), scaled with its object.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh = Mesh.UnitCube();

		internal override void LocalBox(float radius, out Vector3 c, out Vector3 extents)
		{
			Bounds b = sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
			c = b.center;
			extents = BoxCollider.Grow(b.extents, radius, transform.lossyScale);
		}
	}
}
