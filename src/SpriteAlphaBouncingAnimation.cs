/*
 * Fades a tk2dSprite's alpha from its value at tween start to lastAlpha, after an optional delay.
 * It uses an iTween value tween whose updates write only the alpha channel, and on completion an
 * optional message goes to another object. The setters let callers change the duration and target
 * before calling StartAnimation.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// tk2dSprite のアルファを今の値から lastAlpha まで変えるコンポーネント。
/// 終わったら targetObject に methodName を送る。
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class SpriteAlphaBouncingAnimation : MonoBehaviour {

	[SerializeField]
	private float moveTime = 0.5f;//lastAlphaまで変える時間
	[SerializeField]
	private float lastAlpha;//最後のアルファ値
	[SerializeField]
	private float delayTime;//開始までの待ち時間
	[SerializeField]
	private iTween.EaseType easeType;
	[SerializeField]
	private GameObject targetObject;//完了時のメソッド受け取るゲームオブジェクト
	[SerializeField]
	private string methodName;//完了時に呼び出すメソッド名

	private tk2dSprite mSprite;

	private tk2dSprite Sprite
	{
		get
		{
			// 親のOnEnableから先に呼ばれることがあるので、使うときに取る
			if (mSprite == null)
			{
				mSprite = GetComponent<tk2dSprite>();
			}
			return mSprite;
		}
	}

	/// <summary>
	/// アルファアニメーション開始（delayTime 待ってから）
	/// </summary>
	public void StartAnimation()
	{
		// Cancelling a pending delayed start means only the latest call's delay counts.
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
		// The start alpha is read when the tween actually begins, after the delay. A fade from 1
		// to a lastAlpha of 0 over 0.5 seconds is at 0.5 halfway through with linear easing.
		args.Add("from", Sprite.color.a);
		args.Add("to", lastAlpha);
		args.Add("time", moveTime);
		args.Add("easetype", easeType);
		args.Add("onupdate", "OnAnimationUpdateAlpha");
		args.Add("oncomplete", "OnAlphaAnimationCompleted");
		iTween.ValueTo(gameObject, args);
	}

	public void OnAnimationUpdateAlpha(float value)
	{
		// Color is a struct, so it is copied, changed and assigned back for the sprite to pick it
		// up.
		Color col = Sprite.color;
		col.a = value;
		Sprite.color = col;
	}

	void OnAlphaAnimationCompleted()
	{
		if (targetObject != null && !string.IsNullOrEmpty(methodName))
		{
			targetObject.SendMessage(methodName);
		}
	}

	public void SetTime(float time)
	{
		moveTime = time;
	}

	public void SetlastAlpha(float alpha)
	{
		lastAlpha = alpha;
	}
}
