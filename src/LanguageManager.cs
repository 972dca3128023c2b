/*
 * Persistent singleton holding the display language (Japanese or English) and whether English uses
 * US units. Init computes both lazily, on first property access or in Awake, whichever comes
 * first. The two toggles then change them at runtime without recomputing.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 表示言語の管理。日本語か英語のどちらか。端末の言語が日本語なら日本語、それ以外は英語。
/// 英語は米国(ポンド・インチ表示)とそれ以外(kg・cm 表示)を分ける。
/// デバッグモードではデバッグ設定の言語を使う。シーンをまたいで残る。
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
	private bool mIsInit = false;
	private SystemLanguage mLanguage = SystemLanguage.English;
	private bool mIsNotUSA = true;

	private void Awake()
	{
		// A duplicate instance destroys itself, so only the first one survives scene loads.
		if (this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Init();
	}

	private void Init()
	{
		if (mIsInit)
		{
			return;
		}
		mIsInit = true;

		mLanguage = (Application.systemLanguage == SystemLanguage.Japanese) ? SystemLanguage.Japanese : SystemLanguage.English;
		// Debug mode overrides the system language, but only if
		// Singleton<DebugManager>.IsCreateAlive is true at the moment Init runs.
		if (Singleton<DebugManager>.IsCreateAlive && Singleton<DebugManager>.Instance.DebugParams != null
			&& Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
		{
			mLanguage = (Singleton<DebugManager>.Instance.DebugParams.DebugLanguage == GameManager.DebugLanguageType.Japanese)
				? SystemLanguage.Japanese : SystemLanguage.English;
		}
		// US units follow the current culture name, separately from the language. For example,
		// culture en-GB with English gives kg and cm.
		mIsNotUSA = CultureInfo.CurrentCulture.Name != "en-US";
	}

	/// <summary>今の表示言語(Japanese か English)。</summary>
	public SystemLanguage inLanguage
	{
		get { Init(); return mLanguage; }
	}

	/// <summary>英語のうち米国以外か。</summary>
	public bool IsNotUSA
	{
		get { Init(); return mIsNotUSA; }
	}

	/// <summary>米国英語(ポンド・インチで表示する)か。</summary>
	public bool CheckUSAEnglish()
	{
		return inLanguage == SystemLanguage.English && !IsNotUSA;
	}

	public bool NotJapaneseLanguage()
	{
		return inLanguage != SystemLanguage.Japanese;
	}

	/// <summary>日本語と英語を切り替える。</summary>
	public void ChangeLanguage()
	{
		mLanguage = NotJapaneseLanguage() ? SystemLanguage.Japanese : SystemLanguage.English;
	}

	/// <summary>米国英語とそれ以外の英語を切り替える。</summary>
	public void ChangeEnglish()
	{
		mIsNotUSA = !IsNotUSA;
	}
}
