/*
 * Plays a chain of scale tweens. Each stage interpolates from the scale at that stage's start to
 * its own target over its own time, and the completion of one stage starts the next, so stages run
 * in array order. After the last stage an optional message is sent. Both start methods reset the
 * stage counter and cancel any pending delayed start before beginning.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// スケールを段階ごとの目標へ順に変えていくコンポーネント（ポンと出る演出など）。
/// 全段階が終わったら targetObject に methodName を送る。
/// </summary>
public class ScaleBouncingAnimation : MonoBehaviour {

	//アニメーション基本情報
	[Header("このアニメーションにおいてのステータス")]
	[SerializeField]
	private AnimationStatus[] targetStatus;
	[SerializeField]
	private float delayTime;//StartAnimationDerayで開始までの待ち時間
	[SerializeField]
	private iTween.EaseType easeType;
	[SerializeField]
	private GameObject targetObject;//完了時のメソッド受け取るゲームオブジェクト
	[SerializeField]
	private string methodName;//完了時に呼び出すメソッド名
	private int mAnimCount;//何番目のアニメーションか
	private Vector3 mStartScale;//この段階の開始スケール

	[System.Serializable]
	private struct AnimationStatus
	{
		[SerializeField]
		public Vector3 targetScale;
		[SerializeField]
		public float moveTime;
	}

	/// <summary>
	/// スケールアニメーション開始（今のスケールから）
	/// </summary>
	public void StartAnimation()
	{
		// Cancelling the pending Invoke stops an earlier delayed start from restarting the chain
		// after this one.
		CancelInvoke("StartTween");
		mAnimCount = 0;
		StartTween();
	}

	/// <summary>
	/// delayTime 待ってからスケールアニメーション開始
	/// </summary>
	public void StartAnimationDeray()
	{
		CancelInvoke("StartTween");
		mAnimCount = 0;
		Invoke("StartTween", delayTime);
	}

	void StartTween()
	{
		// A null or empty stage list starts no tween, so no completion message is sent.
		if (targetStatus == null || mAnimCount >= targetStatus.Length)
		{
			return;
		}
		// The scale is re-read for each stage, so stage two starts from wherever stage one ended,
		// including any overshoot.
		mStartScale = transform.localScale;
		Hashtable args = new Hashtable();
		args.Add("from", 0f);
		args.Add("to", 1f);
		args.Add("time", targetStatus[mAnimCount].moveTime);
		args.Add("easetype", easeType);
		args.Add("onupdate", "OnAnimationUpdateScale");
		args.Add("oncomplete", "OnScaleAnimationCompleted");
		iTween.ValueTo(gameObject, args);
	}

	void OnAnimationUpdateScale(float value)
	{
		// 補間しすぎ（はね返り）もそのまま使う
		transform.localScale = mStartScale + (targetStatus[mAnimCount].targetScale - mStartScale) * value;
	}

	void OnScaleAnimationCompleted()
	{
		mAnimCount++;
		if (mAnimCount < targetStatus.Length)
		{
			StartTween();
			return;
		}
		if (targetObject != null && !string.IsNullOrEmpty(methodName))
		{
			targetObject.SendMessage(methodName);
		}
	}
}
