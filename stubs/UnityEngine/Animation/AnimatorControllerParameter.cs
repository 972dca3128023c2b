// Stand-in for the engine's AnimatorControllerParameter (UnityEngine): a parameter of an animator.
namespace UnityEngine
{
	public class AnimatorControllerParameter
	{
		internal string m_Name;

		public string name
		{
			get { return m_Name; }
		}
	}
}
