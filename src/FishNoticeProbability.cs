/*
 * Holds serializable bite-probability tables. Each RangeNotice pairs an appeal range with a bite
 * probability, RangeNoticeParameter groups such entries into one array, and the outer class keeps
 * three arrays of those groups: a size correction for small fish, one for large fish, and per-fish
 * values. No setters exist, so the values come in through Unity serialization of the private
 * fields.
 */
using UnityEngine;

[System.Serializable]
public class FishNoticeProbability{
	//################################################################################################
	//####														クラス
	[System.Serializable] 
	/// <summary>
	/// レンジ魚アピールパラメータ
	/// </summary>
	public class RangeNotice{
		//値の範囲
		[SerializeField]
		[HeaderAttribute("アピール幅")]
		CommonClass.MaxMinParameter_Single m_AppealRange;
		//食い付き確率
		[HeaderAttribute("食い付き確率")]
		[SerializeField]
		float m_NoticeProbability;

		/// <summary>
		/// 値の範囲を取得
		/// </summary>
		public CommonClass.MaxMinParameter_Single AppealRange{
			get{
				return m_AppealRange;
			}
		}
		/// <summary>
		/// 食い付き確率を取得
		/// </summary>
		public float NoticeProbability{
			get{
				return m_NoticeProbability;
			}
		}
	}
	[System.Serializable]
	/// <summary>
	/// レンジ魚アピールパラメータ確率用
	/// </summary>
	public class RangeNoticeParameter{
		//パラメータ確率
		[HeaderAttribute("気づき値確")]
		[SerializeField]
		RangeNotice[] m_RangeNotices;

		/// <summary>
		/// パラメータ確率を取得
		/// </summary>
		public RangeNotice[] RangeNotices{
			get{
				// Returns the stored array itself rather than a copy, so changing an element
				// changes the shared table.
				return m_RangeNotices;
			}
		}
	}
	//################################################################################################
	//####														変数
	//サイズ別のアピール判定
	[SerializeField]
	[HeaderAttribute("サイズ別気づき値確率補正値(小型)")]
	RangeNoticeParameter[] m_SizeRangeNoticeCorrection;
	//サイズ別のアピール判定大型用
	[SerializeField]
	[HeaderAttribute("サイズ別気づき値確率補正値(大型)")]
	RangeNoticeParameter[] m_SizeRangeNoticeCorrection_Big;
	//魚別のアピール判定
	[SerializeField]
	[HeaderAttribute("魚別気づき値確率")]
	RangeNoticeParameter[] m_FishRangeNotice;

	/// <summary>
	/// サイズ別のアピール判定補正値を取得
	/// </summary>
	public RangeNoticeParameter[] SizeRangeNoticeCorrection{
		get{
			return m_SizeRangeNoticeCorrection;
		}
	}
	/// <summary>
	/// サイズ別のアピール判定補正値大型用を取得
	/// </summary>
	public RangeNoticeParameter[] SizeRangeNoticeCorrection_Big{
		get{
			// Nothing here chooses between the small and large tables, so callers pick one.
			return m_SizeRangeNoticeCorrection_Big;
		}
	}
	/// <summary>
	/// 魚別のアピール判定補正値を取得
	/// </summary>
	public RangeNoticeParameter[] FishRangeNotice{
		get{
			return m_FishRangeNotice;
		}
	}
}
