// Stand-in for the engine's LineRenderer (UnityEngine): keeps its points, colours and width.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];
		Color m_StartColor = Color.white;
		Color m_EndColor = Color.white;
		public float widthMultiplier = 1f;

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= m_Positions.Length) System.Array.Resize(ref m_Positions, index + 1);
			m_Positions[index] = position;
		}

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}
	}
}
