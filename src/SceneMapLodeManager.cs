/*
 * Loads map prefabs from Resources one frame after the request, places them under a parent and
 * hands the result to a callback. A counter rather than a flag tracks loads, so IsNowLoading stays
 * true until every outstanding request has finished.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ステージ（マップ）の読み込み。Resources からマップを読み、次のフレームで置く。読み込み中は IsNowLoading が立つ。
/// </summary>
public class SceneMapLodeManager : Singleton<SceneMapLodeManager>
{
	private int mLoadingCount = 0;

	/// <summary>
	/// 読み込み中か
	/// </summary>
	public bool IsNowLoading
	{
		get { return mLoadingCount > 0; }
	}

	/// <summary>
	/// マップを読み込んで parent の下に置く（置いたマップは onLoaded に渡す。無ければ null）
	/// </summary>
	public void LoadMap(string path, Transform parent, System.Action<GameObject> onLoaded)
	{
		// The count rises before the coroutine starts, so callers see loading immediately, even
		// during the one-frame wait.
		mLoadingCount++;
		StartCoroutine(LoadMapCoroutine(path, parent, onLoaded));
	}

	private IEnumerator LoadMapCoroutine(string path, Transform parent, System.Action<GameObject> onLoaded)
	{
		yield return null;

		GameObject map = null;
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab)
		{
			map = Instantiate(prefab, parent);
			map.name = prefab.name;
		}
		else
		{
			Singleton<DebugManager>.Instance.DebugLog("マップが見つかりません:" + path);
		}

		// The count drops before the callback runs. A missing prefab still decrements and passes
		// null.
		mLoadingCount--;
		if (onLoaded != null) onLoaded(map);
	}
}
