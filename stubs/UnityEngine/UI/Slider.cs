// Stand-in for the engine's UI Slider (UnityEngine.UI): a value kept between minValue and maxValue.
namespace UnityEngine.UI
{
	public class Slider : Behaviour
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
