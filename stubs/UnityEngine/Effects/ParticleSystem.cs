// Stand-in for the engine's ParticleSystem (UnityEngine): nothing is drawn; it plays from the moment it is
// made and stays alive for its duration plus the particles' lifetime (for ever when it loops). main and
// startSize keep the values set through them.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		float m_StartLifetime = 1f;
		public bool loop;
		MinMaxCurve m_StartSize = new MinMaxCurve(1f);
		float m_SimulationSpeed = 1f;
		// 複製のたびに作られた時刻から数える (Instantiate で写さない)。
		[NonSerialized] float m_StartTime = Time.time;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public bool IsAlive()
		{
			return loop || (Time.time - m_StartTime) * m_SimulationSpeed < duration + m_StartLifetime;
		}

		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system)
			{
				m_System = system;
			}

			public MinMaxCurve startSize
			{
				get { return m_System.m_StartSize; }
				set { m_System.m_StartSize = value; }
			}

			public float simulationSpeed
			{
				get { return m_System.m_SimulationSpeed; }
				set { m_System.m_SimulationSpeed = value; }
			}
		}

		public struct MinMaxCurve
		{
			float m_Constant;

			public MinMaxCurve(float constant)
			{
				m_Constant = constant;
			}

			public float constant
			{
				get { return m_Constant; }
				set { m_Constant = value; }
			}

			public float constantMax
			{
				get { return m_Constant; }
				set { m_Constant = value; }
			}
		}
	}
}
