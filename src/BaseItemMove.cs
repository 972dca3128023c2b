using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Base for field item behaviour; subclasses override the virtual hooks, and the UI references are
/// write-only from outside.
/// </summary>
public class BaseItemMove
{
	//挙動オフフラグ
	bool	m_ItemMoveFlag = false;

	//アイテムのタイマー表示用
	Text[]			m_ItemTimerText		= null;
	GameObject		m_BackIcon			= null;
	GameObject		m_TimeBlackItem		= null;	//魚群のバック時間表示用

	/// <summary>
	/// 挙動オフフラグ プロパティ
	/// </summary>
	public bool ItemMoveFlag { get { return m_ItemMoveFlag; } }

	/// <summary>
	/// タイマー表示UI プロパティ
	/// </summary>
	public Text[] ItemTimerText 
	{
		set { m_ItemTimerText = value; }
	}

	/// <summary>
	/// 背景UI プロパティ
	/// </summary>
	public GameObject BackIcon
	{
		set { m_BackIcon = value; }
	}

	/// <summary>
	/// 魚群バック表示UI プロパティ
	/// </summary>
	public GameObject TimeBlackItem
	{
		set	{ m_TimeBlackItem = value; }
	}

	/// <summary>
	/// アイテムの中身を生成し、魚群の中に伝搬する(魚群に指示を出す)
	/// どういう効果かは魚群自体が保持している。
	/// </summary>
	public virtual void ItemAttach() {}

	/// <summary>
	/// アイテム魚群の移動処理が禁止されている時にオンされる
	/// </summary>
	public virtual void ItemUpdate() { }
}
