/*
 * Holds fish size-ratio data: named integer weights per size, grouped under a ratio name or a fish
 * name, plus a per-life float array. Each type is a plain holder whose setters copy a List into a
 * new array, so later edits to that list do not reach the stored data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Assertions;

/// <summary>
/// サイズの比率選択
/// </summary>
public class SelectionSizeProbability
{
	[HeaderAttribute("サイズ名")]
	[SerializeField] private string m_SizeName;
	[HeaderAttribute("確率")]
	[SerializeField] private int[] m_Probability;

	public SelectionSizeProbability() 
	{

	}

	public string FishName { get { return m_SizeName; } }
	public int[] Probability { get { return m_Probability; } }
	
	public void SetName(string name)
	{
		m_SizeName = name;
	}

	public void SetProbability(List<int> list)
	{
		m_Probability = list.ToArray();
	}
}

/// <summary>
/// サイズの比率を取得
/// 取得専用のクラス
/// </summary>
public class FishSizeProbability
{
	[HeaderAttribute("確率名")]
	[SerializeField] private string m_ProbabilityName;
	[HeaderAttribute("サイズ別確率")]
	[SerializeField] private SizeProbability[] m_SizeProbability;

	public FishSizeProbability() {
		
	}
	
	public string ProbabilityName { get { return m_ProbabilityName; } }
	public SizeProbability[] Probability { get { return m_SizeProbability; } }
	
	public void SetName(string name)
	{
		m_ProbabilityName = name;
	}
	
	/// <summary>
	/// A null list throws ArgumentNullException from ToArray, leaving the old array in place.
	/// </summary>
	public void SetSizeProbability(List<SizeProbability> list)
	{
		m_SizeProbability = list.ToArray();
	}

	/// <summary>
	/// 比率の中でサイズ別の比率
	/// </summary>
	[System.Serializable]
	public class SizeProbability {
		[HeaderAttribute("サイズ名")]
		[SerializeField] private string m_SizeName;
		[HeaderAttribute("確率")]
		[SerializeField] private int m_Probability;

		public SizeProbability() 
		{
			
		}

		public string FishName { get { return m_SizeName; } }
		public int Probability { get { return m_Probability; } }
		
		public void SetName(string name)
		{
			m_SizeName = name;
		}
		
		public void SetProbability(int list)
		{
			m_Probability = list;
		}
	}
}

/// <summary>
/// 魚の種類別サイズ比率
/// </summary>
[System.Serializable]
public class FishDifferentSizeProbability
{
	[HeaderAttribute("魚の名前")]
	[SerializeField] private string m_FishName;
	[HeaderAttribute("サイズ別確率")]
	[SerializeField] private FishSizeProbability.SizeProbability[] m_SizeProbability;
	
	public FishDifferentSizeProbability() {
		
	}

	public FishSizeProbability.SizeProbability[] Probability { get { return m_SizeProbability; } }
	public string FishName { get { return m_FishName; } }
	
	public void SetName(string name)
	{
		m_FishName = name;
	}
	
	public void SetSizeProbability(List<FishSizeProbability.SizeProbability> list)
	{
		m_SizeProbability = list.ToArray();
	}
}


/// <summary>
/// 空気抵抗 & ライフ別釣り上げ比率
/// </summary>
[System.Serializable]
public class FishLineOut
{
	[HeaderAttribute("ライフ別")]
	[SerializeField] private float[] m_LineOut;

	public FishLineOut() {

	}

	public float[] LineOut { get { return m_LineOut; } }

	public void SetLineOut(List<float> list)
	{
		m_LineOut = list.ToArray();
	}

}
