// Stand-in for the engine's Mesh (UnityEngine): only its vertices (models are not shipped).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		public Bounds bounds
		{
			get
			{
				if (vertices == null || vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) b.Encapsulate(v);
				return b;
			}
		}

		/// A cube of side 1 around the origin: the stand-in for a model's mesh.
		internal static Mesh UnitCube()
		{
			Mesh m = new Mesh();
			m.name = "Cube";
			m.vertices = new Vector3[8];
			for (int i = 0; i < 8; i++) m.vertices[i] = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
			return m;
		}
	}
}
