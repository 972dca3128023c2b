/*
 * Lazily creates one instance per type on first access and keeps it in a static field from then
 * on.
 */
using System;

/// <summary>
/// MonoBehaviour でないデータ管理クラスの基底。初めて使われた時に一つだけ作る。
/// </summary>
public class Singleton_Data<T> where T : class, new()
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new T();
			}
			return mInstance;
		}
	}
}
