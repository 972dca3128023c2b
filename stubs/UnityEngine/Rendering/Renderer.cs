// Stand-in for the engine's Renderer (UnityEngine): what draws an object (nothing is drawn here). As in the
// engine, reading material or materials gives this renderer its own copies of the shared materials.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_SharedMaterials = { new Material((Shader)null) };
		Material[] m_Materials;

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set { m_SharedMaterials = new[] { value }; }
		}

		public Material material
		{
			get
			{
				Material[] all = materials;
				return all.Length > 0 ? all[0] : null;
			}
			set { materials = new[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				// 複製したオブジェクトは元の複製を共有しているので、自分用に作り直す。
				if (m_Materials == null || m_Materials.Length != m_SharedMaterials.Length || (m_Materials.Length > 0 && m_Materials[0].m_Owner != this))
				{
					m_Materials = new Material[m_SharedMaterials.Length];
					for (int i = 0; i < m_Materials.Length; i++)
					{
						m_Materials[i] = m_SharedMaterials[i] == null ? null : new Material(m_SharedMaterials[i]);
						if (m_Materials[i] != null) m_Materials[i].m_Owner = this;
					}
					m_SharedMaterials = (Material[])m_Materials.Clone();
				}
				return m_Materials;
			}
			set
			{
				m_SharedMaterials = value;
				m_Materials = null;
			}
		}
	}
}
