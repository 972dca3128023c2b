/*
 * Edits the player name. EndEdit trims and checks the text and saves valid names through
 * GameManager, and every path then refreshes the label from the stored name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイヤー名の入力欄。編集できる間（SetUpDateFlag(true)）は自分の名前を表示し、
/// 確定した入力を NG ワードで確かめてから保存する。他人のプロフィールでは止めておく。
/// </summary>
public class TextInput : MonoBehaviour {
	[SerializeField] private Text m_NameText;	// 名前の表示
	private bool mUpDateFlag = true;			// 編集・表示の更新をするか

	public void SetUpDateFlag(bool flag)
	{
		mUpDateFlag = flag;
		if(flag)
		{
			ShowName();
		}
	}

	/// <summary>
	/// 入力の確定（ソフトキーボードから）。空や NG ワードを含む名前は保存しない
	/// </summary>
	public void EndEdit(string text)
	{
		// While updates are off, the input is ignored and the label is left unchanged.
		if(!mUpDateFlag)
		{
			return;
		}
		// Null becomes empty, and trimming makes whitespace-only input empty, so that input is
		// rejected.
		string name = (text ?? string.Empty).Trim();
		if(name.Length == 0 || IsNGWord(name))
		{
			Debug.Log("使えない名前です:" + name);
		}
		else
		{
			Singleton<GameManager>.Instance.PlayerName = name;
			// 次にメインメニューを開いた時にプロフィールを送る
			Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect = true;
			Singleton<GameManager>.Instance.Save();
		}
		// This also runs after a rejection, so the label goes back to the stored name instead of
		// showing the rejected text.
		ShowName();
	}

	private void ShowName()
	{
		if(m_NameText != null)
		{
			m_NameText.text = Singleton<GameManager>.Instance.PlayerName;
		}
	}

	/// <summary>
	/// 日本語・英語の NG ワードを含むか（英語の一覧は頭文字が大文字なので、大文字小文字を区別せずに比べる）
	/// </summary>
	private static bool IsNGWord(string name)
	{
		foreach(string word in NGWord.Japanese)
		{
			if(name.Contains(word))
			{
				return true;
			}
		}
		foreach(string word in NGWord.English)
		{
			if(name.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return true;
			}
		}
		return false;
	}
}
