// Stand-in for the engine's Collision (UnityEngine): what OnCollisionEnter is told about a contact. The
// stand-in runs no physics simulation, so it is only made by whoever reports a contact.
namespace UnityEngine
{
	public class Collision
	{
		internal Collider m_Collider;

		public GameObject gameObject
		{
			get { return m_Collider == null ? null : m_Collider.gameObject; }
		}

		public Transform transform
		{
			get { return m_Collider == null ? null : m_Collider.transform; }
		}
	}
}
