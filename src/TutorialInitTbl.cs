/*
 * Holds one Inspector-edited block of tutorial settings, read through getTutorialInit. It covers
 * the player's start pose, the distance and view angle for advancing steps, finger-icon offsets,
 * boat route points, cast-point touch positions and timings, lure-icon movement, automatic
 * cast-point movement, hint-arrow screen positions for each UI element, the analog key range, fish
 * heights, and the cast-point restriction area. No logic runs here; every value is consumed
 * elsewhere.
 */
using UnityEngine;

public class TutorialInitTbl : MonoBehaviour {

	#region Variable declaration
	/// <summary>
	/// The SerializeField attributes on these public fields add nothing, since Unity already
	/// serializes public fields of a serializable struct.
	/// </summary>
	[System.Serializable]
	public struct TutorialInit
	{
		[SerializeField][Tooltip("プレイヤー初期位置  X")]  public float InitPlayerPosX;
		[SerializeField][Tooltip("プレイヤー初期位置  Z")]	public float InitPlayerPosZ;
		[SerializeField][Tooltip("プレイヤー初期向き")]		public float InitPlayerAnzleY;

		/// <summary>
		/// A distance threshold: once the player comes this close, the tutorial advances a step.
		/// </summary>
		[SerializeField][Tooltip("どこまで近づいたら次へ進むか")]	public float NextStateLength;
		[SerializeField][Tooltip("視野角")]		public float angle;
		
		//アイコン
		[SerializeField][Tooltip("指アイコンをずらすオフセットX")]		public float FingerOffsetX;
		[SerializeField][Tooltip("指アイコンをずらすオフセットY")]		public float FingerOffsetY;

		//ボート進む時のポイント
		[SerializeField][Tooltip("ボートが進むポイント")]		public Vector3[] RoutePoint;

		//..キャストポイントタッチ位置
		[SerializeField][Tooltip("タッチポイント初期位置 X")]    public float BaseTouchPosX;
		[SerializeField][Tooltip("タッチポイント初期位置 Y")]    public float BaseTouchPosY;
		/// <summary>
		/// Per the tooltip, these offsets only move the drawn touch marker, while BaseTouchPos
		/// gives the actual starting touch point.
		/// </summary>
		[SerializeField][Tooltip("見た目だけにしたタッチポイントオフセット X")]    public float TouchPosX;
		[SerializeField][Tooltip("見た目だけにしたタッチポイントオフセット Y")]    public float TouchPosY;

		//..キャストポイント移動時間
		[SerializeField][Tooltip("アイコン移動時間")]    public float MoveTime;


		//チュートリアル用ルアーアイコン移動情報
		[SerializeField][Tooltip("ルアーアイコン移動開始時初期位置 0~4")]    public int StartLureIconPoint;

		//チュートリアル用ルアーアイコン移動情報
		[SerializeField][Tooltip("ルアーアイコン移動時間")]    public float LureIconMoveTime;

		//キャストポイントを自動で移動させる場合の時間
		[SerializeField][Tooltip("キャストポイント自動移動時間")]    public float AutoMoveCastPointTime;
		//キャストポイントを自動で移動させる場合の速度
		[SerializeField][Tooltip("キャストポイント自動移動スピード")]    public float AutoMoveCastPointSpeed;


		//チュートリアルのヒント矢印の位置
		[SerializeField][Tooltip("ハンドル表示時の矢印位置")]				public Vector2	ArrowPosition_Handle;
		/// <summary>
		/// Each ArrowPosition field is a 2D position for the hint arrow while the matching UI
		/// element is being explained; the Rod and JumpRod entries come in left and right pairs.
		/// </summary>
		[SerializeField][Tooltip("ソナー表示時の矢印位置")]					public Vector2	ArrowPosition_Sonar;
		[SerializeField][Tooltip("Fishingボタン表示時の矢印位置")]			public Vector2	ArrowPosition_FishingButton;
		[SerializeField][Tooltip("アナログキー表示時の矢印位置")]			public Vector2	ArrowPosition_AnalogKey;
		[SerializeField][Tooltip("Castingボタン表示時の矢印位置")]			public Vector2	ArrowPosition_CastingButton;
		[SerializeField][Tooltip("Actionボタン表示時の矢印位置")]			public Vector2	ArrowPosition_ActionButton;
		[SerializeField][Tooltip("Reelボタン表示時の矢印位置")]				public Vector2	ArrowPosition_ReelButton;
		[SerializeField][Tooltip("Perfect表示時の矢印位置")]				public Vector2	ArrowPosition_Perfect;
		[SerializeField][Tooltip("魚の体力表示時の矢印位置")]				public Vector2	ArrowPosition_HP;
		[SerializeField][Tooltip("フックゲージ表示時の矢印位置")]			public Vector2	ArrowPosition_Hook;
		[SerializeField][Tooltip("ロッド表示時の矢印位置 左")]				public Vector2	ArrowPosition_Rod_Left;
		[SerializeField][Tooltip("ロッド表示時の矢印位置 右")]				public Vector2	ArrowPosition_Rod_Right;
		[SerializeField][Tooltip("魚がジャンプした時のロッド表示時の矢印位置 左")]	public Vector2	ArrowPosition_JumpRod_Left;
		[SerializeField][Tooltip("魚がジャンプした時のロッド表示時の矢印位置 右")]	public Vector2	ArrowPosition_JumpRod_Right;
		/// <summary>
		/// Sets how far the analog key may travel during the tutorial.
		/// </summary>
		[SerializeField][Tooltip("アナログキーの移動範囲")]					public float AnalogKeyMoveSave;

		/// <summary>
		/// Y coordinates for placing the tutorial fish, one per array element.
		/// </summary>
		[SerializeField][Tooltip("チュートリアル用魚配置 Y座標")]				public float[] FishPointY;
		[SerializeField][Tooltip("キャストポイントを自動で動く範囲")]			public float HandleRestriction;
		/// <summary>
		/// HandleRestriction is the range the cast point may move automatically, and this field is
		/// its X centre.
		/// </summary>
		[SerializeField][Tooltip("キャストポイント中心点X")]					public float	HandleRestrictionX;
	}
	/// <summary>
	/// A single struct rather than an array, so there is one tutorial configuration.
	/// </summary>
	[SerializeField] private TutorialInit m_TutorialInit;

	#endregion

	#region Function
	/// <summary>
	/// チュートリアルの初期化情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	public TutorialInit getTutorialInit()
	{
		// Returns a struct copy; RoutePoint and FishPointY are still shared with the table.
		return m_TutorialInit;
	}
	#endregion
}
