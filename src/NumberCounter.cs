/*
 * Displays a number with digit sprites and animates it toward a target. SetNum sets the target and
 * a speed that covers the current gap in m_CountTime seconds. Update steps mNum with MoveTowards
 * until it equals the target, and Display redraws the digits after each step.
 */
using UnityEngine;

/// <summary>
/// 数字スプライトを並べて数を表示する。SetNum で目標を決めると、表示中の数から目標まで
/// m_CountTime 秒かけて毎フレーム数えていく（下げるときも同じ）。
/// </summary>
public class NumberCounter : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite[] m_NumberSprites;	// 桁ごとのスプライト（上の桁から順）。無ければ子から集める
	[SerializeField]
	private string m_SpriteName = "num_";	// 数字スプライト名の頭（"num_" + 数字）
	[SerializeField]
	private int m_DecimalDigits;			// 小数点以下の桁数
	[SerializeField]
	private float m_CountTime = 0.5f;		// 目標まで数える時間（秒）。0 以下ならすぐ
	[SerializeField]
	private bool m_IsZeroFill;				// 上の桁の 0 も表示するか

	private float mNum;			// 表示中の数
	private float mTargetNum;	// 目標の数
	private float mSpeed;		// 1秒で進む量

	private void Awake()
	{
		if (m_NumberSprites == null || m_NumberSprites.Length == 0)
		{
			m_NumberSprites = GetComponentsInChildren<tk2dSprite>();
		}
		Display();
	}

	private void Update()
	{
		if (mNum == mTargetNum)
		{
			return;
		}
		mNum = Mathf.MoveTowards(mNum, mTargetNum, mSpeed * Time.deltaTime);
		Display();
	}

	/// <summary>
	/// 目標の数を決め、今の表示からそこまで数え始める
	/// </summary>
	public void SetNum(float num)
	{
		mTargetNum = num;
		if (m_CountTime <= 0f)
		{
			mNum = num;
		}
		// Speed is fixed from the gap at the moment of the call: going from 0 to 250 with
		// m_CountTime 0.5 gives 500 per second. The Max guard avoids dividing by zero when
		// m_CountTime is 0, where the gap is already 0.
		mSpeed = Mathf.Abs(mTargetNum - mNum) / Mathf.Max(m_CountTime, 0.0001f);
		Display();
	}

	/// <summary>
	/// 下の桁から数字スプライトを当てる。桁あふれした上の桁は切り捨てる
	/// </summary>
	private void Display()
	{
		if (m_NumberSprites == null)
		{
			return;
		}
		// The value becomes an integer of shown digits, e.g. 12.34 with two decimal digits becomes
		// 1234. The sign is dropped.
		long value = (long)Mathf.Round(Mathf.Abs(mNum) * Mathf.Pow(10f, m_DecimalDigits));
		for (int i = m_NumberSprites.Length - 1, place = 0; i >= 0; i--, place++)
		{
			tk2dSprite sprite = m_NumberSprites[i];
			// The loop divides once per sprite after the rightmost one, so sprite i shows the
			// digit at its place.
			value /= (place == 0) ? 1 : 10;
			if (!sprite)
			{
				continue;
			}
			// 一の位（小数があればその上まで）は 0 でも出す
			bool show = m_IsZeroFill || value > 0 || place <= m_DecimalDigits;
			sprite.gameObject.SetActive(show);
			if (show)
			{
				sprite.SetSprite(m_SpriteName + (value % 10).ToString());
			}
		}
	}
}
