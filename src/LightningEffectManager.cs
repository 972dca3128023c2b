/*
 * Shows a timed lightning line from the rod tip to the fighting fish. Action enables it and resets
 * the countdown. Update moves both ends each frame and calls Stop when the countdown runs out or
 * the fight fish is gone.
 */
using UnityEngine;

/// <summary>
/// 電撃リールの稲妻演出。Action で竿先からファイト中の魚へ稲妻のラインを一定時間出す。
/// 出ている間は IsLightningLineEnabled が立ち、リール側はその間リールを巻き続ける。
/// </summary>
public class LightningEffectManager : Singleton<LightningEffectManager>
{
	[SerializeField] private LineRenderer m_LightningLine;		// 稲妻のライン
	[SerializeField] private float m_ShowTime = 0.5f;			// 表示時間（秒）

	private float mTimer = 0.0f;
	private bool mIsEnabled = false;

	/// <summary>
	/// 稲妻が出ているか
	/// </summary>
	public bool IsLightningLineEnabled
	{
		get { return mIsEnabled; }
	}

	/// <summary>
	/// 稲妻を出す（出ている時は時間を延ばす）
	/// </summary>
	public void Action()
	{
		mIsEnabled = true;
		// Resets rather than adds, so repeated calls keep the line shown for m_ShowTime after the
		// last call. With 0.5 s, a call at 0.3 s moves the end to 0.8 s.
		mTimer = m_ShowTime;
		if (m_LightningLine) m_LightningLine.enabled = true;
		UpdateLine();
	}

	/// <summary>
	/// 稲妻を消す
	/// </summary>
	public void Stop()
	{
		mIsEnabled = false;
		mTimer = 0.0f;
		if (m_LightningLine) m_LightningLine.enabled = false;
	}

	void Update()
	{
		if (!mIsEnabled) return;

		mTimer -= Time.deltaTime;
		// 魚が外れたら、時間が来たら消す
		if (mTimer <= 0.0f || !Singleton<FishManager>.Instance.FightFish)
		{
			Stop();
			return;
		}
		UpdateLine();
	}

	/// <summary>
	/// ラインを竿先から魚へ張る
	/// </summary>
	private void UpdateLine()
	{
		if (!m_LightningLine) return;
		Player player = Singleton<PlayerManager>.Instance.Player;
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		if (player == null || player.getRodBoneTop() == null || fish == null) return;
		m_LightningLine.SetPosition(0, player.getRodBoneTop().transform.position);
		m_LightningLine.SetPosition(1, fish.transform.position);
	}
}
