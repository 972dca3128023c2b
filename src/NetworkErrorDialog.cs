/*
 * Holds one network error at a time. Open stores the error number and the close callback, logs the
 * number as an NCMBEventManager.ERROR_TYPE name and shows the object. TouchOkButton clears both,
 * hides the object and only then calls the saved callback, so that callback may reopen the dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// 通信エラーのウィンドウ。開いている間だけオブジェクトが表示される。
/// 番号は NCMBEventManager.ERROR_TYPE の値。OK ボタンで閉じ、閉じた時の処理を呼ぶ。
/// </summary>
public class NetworkErrorDialog : MonoBehaviour
{
	private int mErrorType = -1;
	private Action mOnClose;

	/// <summary>開いているエラーの番号(閉じていれば -1)。</summary>
	public int ErrorType
	{
		get { return mErrorType; }
	}

	private void Awake()
	{
		// 開く前は隠しておく
		if (mErrorType < 0)
		{
			gameObject.SetActive(false);
		}
	}

	public void Open(int errorType, Action onClose)
	{
		mErrorType = errorType;
		mOnClose = onClose;
		Debug.Log("NetworkError : " + ((NCMBEventManager.ERROR_TYPE)errorType).ToString());
		gameObject.SetActive(true);
	}

	/// <summary>
	/// OK ボタン。ウィンドウを閉じて、閉じた時の処理を呼ぶ。
	/// </summary>
	public void TouchOkButton()
	{
		Action onClose = mOnClose;
		mErrorType = -1;
		mOnClose = null;
		gameObject.SetActive(false);
		if (onClose != null)
		{
			onClose();
		}
	}
}
