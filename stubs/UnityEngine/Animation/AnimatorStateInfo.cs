// Stand-in for the engine's AnimatorStateInfo (UnityEngine): the state an animator layer is in and how far
// it has played (1 = once through).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal float m_NormalizedTime;

		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}

		public bool IsName(string name)
		{
			return m_Name == name || (m_Name != null && m_Name.EndsWith("." + name));
		}
	}
}
