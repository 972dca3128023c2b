/*
 * Generic per-type instance lookup cached in a static field. Instance finds an existing component,
 * including inactive ones, and creates a new GameObject only when none exists. IsAlive and
 * IsCreateAlive let callers check for an instance without creating one.
 */
using System;
using UnityEngine;

/// <summary>
/// シーン内に一つだけ置くコンポーネントの基底。
/// Instance はシーン内の生きているものを（非アクティブのものも）探し、無ければ新しいオブジェクトに付けて作る。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	/// <summary>
	/// 唯一のインスタンス（破棄されていれば探し直し、無ければ作る）
	/// </summary>
	public static T Instance
	{
		get
		{
			// Unity's overloaded null check makes a destroyed component compare equal to null, so
			// after its object is destroyed the next access searches again.
			if (mInstance == null)
			{
				mInstance = UnityEngine.Object.FindObjectOfType<T>(true);
				if (mInstance == null)
				{
					mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// 既に取得済みのインスタンスが生きているか（探しも作りもしない）
	/// </summary>
	public static bool IsAlive
	{
		get { return mInstance != null; }
	}

	/// <summary>
	/// シーン内のものを探してインスタンスとして登録し、生きているかを返す（新しくは作らない）
	/// </summary>
	public static bool IsCreateAlive
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = UnityEngine.Object.FindObjectOfType<T>(true);
			}
			return mInstance != null;
		}
	}
}
