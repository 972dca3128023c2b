// Stand-in for the engine's Scene (UnityEngine.SceneManagement): the loaded scene, known by its name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string m_Name;

		internal Scene(string name)
		{
			m_Name = name;
		}

		public string name
		{
			get { return m_Name; }
		}
	}
}
