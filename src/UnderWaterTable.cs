/*
 * Holds the per-stage fog start and end values set in the inspector, handing out the same arrays
 * by reference.
 */
using UnityEngine;


public class UnderWaterTable : MonoBehaviour {

	[SerializeField] float[] m_StageFishFogStart;
	[SerializeField] float[] m_StageFishFogEnd;

	// Use this for initialization
	void Start () {
	}


	public float[] StageFishFogStart { get { return m_StageFishFogStart; } }
	public float[] StageFishFogEnd { get { return m_StageFishFogEnd; } }
}
