/*
 * Stores four arrays of action weights for each fish (violent, move, escape, jump), which Unity
 * serializes or the setters fill from lists, and turns them on demand into a table with four rows.
 * GetParameter builds that table lazily on first use and returns the same cached instance
 * afterwards. The Set methods only replace the source arrays.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 魚の行動確率
/// </summary>
[System.Serializable]
public class FishActionProbability
{
	public FishActionProbability() {

	}

	/// <summary>
	/// One entry per fish. SetActionProbabilityParameter replaces the whole array with a copy of
	/// the list's contents.
	/// </summary>
	[HeaderAttribute("各行動のParameter")]
	[SerializeField] private ActionProbability_Parameter[] m_ActionProbabilityParameter;

	public ActionProbability_Parameter[] ActionProbabilityParameter {
		get {
			return m_ActionProbabilityParameter;
		}
	}

	/// <summary>
	/// A null list throws ArgumentNullException from ToArray before the field changes.
	/// </summary>
	public void SetActionProbabilityParameter(List<ActionProbability_Parameter> list)
	{
		m_ActionProbabilityParameter = list.ToArray();
	}

	/// <summary>
	/// それぞれの行動確率
	/// </summary>
	[System.Serializable]
	public class ActionProbability_Parameter {
		[HeaderAttribute("魚の名前")]
		[SerializeField] private string m_FishName;
		[HeaderAttribute("暴れる")]
		[SerializeField, Tooltip("前回までの行動。\n上から「暴れる」「移動」「逃げる」「ジャンプ」の順番になっている。")] private float[] m_Violent;
		[HeaderAttribute("移動")]
		[SerializeField, Tooltip("前回までの行動。\n上から「暴れる」「移動」「逃げる」「ジャンプ」の順番になっている。")] private float[] m_Move;
		[HeaderAttribute("逃げる")]
		[SerializeField, Tooltip("前回までの行動。\n上から「暴れる」「移動」「逃げる」「ジャンプ」の順番になっている")] private float[] m_Escape;
		[HeaderAttribute("ジャンプ")]
		[SerializeField, Tooltip("前回までの行動。\n上から「暴れる」「移動」「逃げる」「ジャンプ」の順番になっている")] private float[] m_Jump;
		 
		// 今回の行動確率
		private float[,] _fishTypeMove;

		// 初期化したか
		private bool isInit;

		public ActionProbability_Parameter() 
		{
			isInit = false;
		}

		public string FishName { get { return m_FishName; } }

		public float[] Violent	{ get { return m_Violent; } }
		public float[] Move		{ get { return m_Move; } }
		public float[] Escape	{ get { return m_Escape; } }
		public float[] Jump		{ get { return m_Jump; } }
		public float[,] FishTypeMove	{ get { return _fishTypeMove; } }

		/// <summary>
		/// Row r holds the r-th action (0 Violent, 1 Move, 2 Escape, 3 Jump) and column i holds its
		/// i-th weight. The width comes from Move.Length, so Move and the other three arrays each
		/// need at least four entries. Any columns past index 3 stay 0.
		/// </summary>
		void Init()
		{
			_fishTypeMove = new float[4,Move.Length];

			for(int i =0;i<4;i++) {
				if(i == 0) {
					_fishTypeMove[0,i] = 0;
					_fishTypeMove[1,i] = 0;
					_fishTypeMove[2,i] = 0;
					_fishTypeMove[3,i] = 0;
				}

				_fishTypeMove[0,i] = Violent[i];
				_fishTypeMove[1,i] = m_Move[i];
				_fishTypeMove[2,i] = m_Escape[i];
				_fishTypeMove[3,i] = m_Jump[i];

			}

			isInit = true;
		}

		/// <summary>
		/// パラメータを取得
		/// </summary>
		/// <returns></returns>
		public float[,] GetParameter()
		{
			// The table is built only once, so Set calls made after the first GetParameter do not
			// change the returned table.
			if(!isInit || _fishTypeMove == null)
			{
				Init();
			}
			return _fishTypeMove;
		}

		public void SetName(string name)
		{
			m_FishName = name;
		}

		public void SetViolent(List<float> list)
		{
			m_Violent = list.ToArray();
		}

		public void SetMove(List<float> list)
		{
			m_Move = list.ToArray();
		}

		public void SetEscape(List<float> list)
		{
			m_Escape = list.ToArray();
		}
		
		public void SetJump(List<float> list)
		{
			m_Jump = list.ToArray();
		}

	}
}
