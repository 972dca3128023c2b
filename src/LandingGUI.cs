/*
 * Fills the landing screen for a caught fish. The name comes from a text file chosen by the
 * two-digit fish type, and weight and length are shown with units matched to the language.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 釣り上げた魚を見せる画面。魚名・重さ・長さを出す（アメリカ英語はポンドとインチ）。
/// </summary>
public class LandingGUI : GUIBase {
	[SerializeField] private AutoTextSetter m_FishName;
	[SerializeField] private Text m_Weight;
	[SerializeField] private Text m_WeightUnit;
	[SerializeField] private Text m_Length;
	[SerializeField] private Text m_LengthUnit;

	/// <summary>
	/// 開いた時：チュートリアルはランディングの説明へ進む
	/// </summary>
	public override void OpenStart()
	{
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
		{
			Singleton<InGameGUIManager>.Instance.TutorialLanding = true;
		}
	}

	/// <summary>
	/// 釣れた魚の表示に切り替える
	/// </summary>
	public void SettingText(Fish fish)
	{
		// For example, fish type 3 loads common/fish_name_03.
		m_FishName.setTextFileName("common/fish_name_" + ((int)fish.getFishType()).ToString("D2"));

		float weight = fish.Weight;
		float length = fish.Length;
		bool isUSA = LanguageManager.Instance.CheckUSAEnglish();
		if(isUSA)
		{
			// Values are held in kg and cm. US English multiplies by the pound factor and divides
			// by the inch length, giving pounds and inches.
			weight *= Bass3Define.OneLbs;
			length /= Bass3Define.OneInch;
		}
		m_Weight.text = weight.ToString("f2");
		m_Length.text = length.ToString("f2");
		m_WeightUnit.text = isUSA ? Bass3Define.WeightUnit_en : Bass3Define.WeightUnit_jp;
		m_LengthUnit.text = isUSA ? Bass3Define.LengthUnit_en : Bass3Define.LengthUnit_jp;
	}
}
