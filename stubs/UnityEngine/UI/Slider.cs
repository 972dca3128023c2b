// Stand-in for the engine's UI Slider (UnityEngine.UI): a value kept between 0 and 1 (the engine's default
// range; the game sets no other). A script (MonoBehaviour) as in the engine, so a drag's new value can reach
// it by message (set_value).
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}
}
