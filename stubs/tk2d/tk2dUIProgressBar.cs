// Stand-in for the 2D Toolkit's tk2dUIProgressBar: a gauge that keeps its progress (0 to 1).
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] private float m_Value;

	public float Value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}
