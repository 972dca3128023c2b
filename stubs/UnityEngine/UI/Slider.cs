// Stand-in for the engine's UI Slider (UnityEngine.UI): a value kept between minValue and maxValue. A script
// (MonoBehaviour) as in the engine, so a drag's new value can reach it by message (set_value).
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float minValue;
		public float maxValue = 1f;
		float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}
