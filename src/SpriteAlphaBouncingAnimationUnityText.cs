/*
 * Fades a UI Text's alpha from its current value to lastAlpha after an optional delay, with no
 * completion callback. The Text component is fetched on each use rather than cached.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SpriteAlphaBouncingAnimation の UI Text 版：文字のアルファを今の値から lastAlpha まで変える。
/// </summary>
[RequireComponent(typeof(Text))]
public class SpriteAlphaBouncingAnimationUnityText : MonoBehaviour {

	[SerializeField]
	private float moveTime = 0.5f;//lastAlphaまで変える時間
	[SerializeField]
	private float lastAlpha;//最後のアルファ値
	[SerializeField]
	private float delayTime;//開始までの待ち時間
	[SerializeField]
	private iTween.EaseType easeType;

	/// <summary>
	/// アルファアニメーション開始（delayTime 待ってから）
	/// </summary>
	public void StartAnimation()
	{
		// A pending start is cancelled first, so only the newest call's delay applies.
		CancelInvoke("StartTween");
		if (delayTime > 0f)
		{
			Invoke("StartTween", delayTime);
		}
		else
		{
			StartTween();
		}
	}

	void StartTween()
	{
		Hashtable args = new Hashtable();
		args.Add("from", GetComponent<Text>().color.a);
		args.Add("to", lastAlpha);
		args.Add("time", moveTime);
		args.Add("easetype", easeType);
		args.Add("onupdate", "OnAnimationUpdateTextAlpha");
		iTween.ValueTo(gameObject, args);
	}

	void OnAnimationUpdateTextAlpha(float value)
	{
		Text text = GetComponent<Text>();
		// Color is a struct, so the changed copy must be written back to take effect.
		Color col = text.color;
		col.a = value;
		text.color = col;
	}
}
