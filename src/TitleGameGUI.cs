using UnityEngine;

/// <summary>
/// タイトル画面の GUI。タイトルにいる間だけ Singleton&lt;TitleGameGUI&gt;.IsAlive が真になる
/// （MenuCamera がタイトルかどうかの判定に使う）。
/// </summary>
public class TitleGameGUI : Singleton<TitleGameGUI> {
	void Awake()
	{
		// Instance を引いて登録する（二つ目は消す）
		if(Instance != this)
		{
			Destroy(this);
		}
	}
}
