// Stand-in for the engine's Material (UnityEngine): keeps its colour, main texture and the shader values set
// on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		// The renderer whose own copy this is (see Renderer.material).
		internal Renderer m_Owner;

		public Material(Shader shader)
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}
	}
}
