/*
 * Caches the equipped rod's stats and the electric reel gauge. ChangeRod takes the rod from the
 * live Player if one exists, or else from the saved player data, and copies that row of the tackle
 * table. It falls back to the default constants when the table or the row is missing. Callers fill
 * or drain the gauge each frame, and every change goes through the clamped NowElektelVolume
 * setter.
 */
using UnityEngine;

/// <summary>
/// 装備中のタックル（ロッドとリール）の性能。ロッドを替えると、プレイヤー情報のタックル表からロッドの強さ、
/// リールの速さ、最大キャスト距離、電撃リールのゲージ量を読み直す。電撃リールのゲージは魚がファイト枠に
/// 入っている間たまり、外れると減る。
/// </summary>
public class TackleManager : Singleton<TackleManager>
{
	/// <summary>
	/// タックルの種類（プレイヤー情報のタックル表の並び。レベルで順に手に入る）
	/// </summary>
	public enum TackleType
	{
		Tackle00 = 0,
		Tackle01,
		Tackle02,
		Tackle03,
		Tackle04,
		Tackle05,
		MaxID,
	}

	// タックル表が無い時の値
	private const float DefaultRodPower = 1.0f;
	private const float DefaultReelSpeed = 1.0f;
	private const float DefaultElektelVolume = 100.0f;

	[SerializeField] private float m_ElektelAddRate = 0.5f;		// ゲージが1秒でたまる割合（最大量に対して）
	[SerializeField] private float m_ElektelSubRate = 0.25f;	// ゲージが1秒で減る割合（最大量に対して）

	private float mRodPower = DefaultRodPower;
	private float mReelSpeed = DefaultReelSpeed;
	private float mMaxCastLength = Player.CastDistanceMax;
	private float mMaxElektelVolume = DefaultElektelVolume;
	private float mNowElektelVolume = 0.0f;

	void Awake()
	{
		ChangeRod();
	}

	/// <summary>
	/// 装備中のロッドの性能を読み直す（ゲージは空になる）
	/// </summary>
	public void ChangeRod()
	{
		TackleType type;
		if (Singleton<PlayerManager>.Instance.Player != null)
		{
			type = Singleton<PlayerManager>.Instance.Player.CurrentEquipRod;
		}
		else
		{
			type = Singleton<GameManager>.Instance.PlayerData.getEquipTackle();
		}

		PlayerInfoData info = Singleton<PlayerManager>.Instance.PlayerInfoData;
		int index = (int)type;
		// A rod type outside the table, such as MaxID, gets the default values instead of
		// throwing.
		if (info != null && info.TackleStatus != null && index >= 0 && index < info.TackleStatus.Length)
		{
			TackleStatus status = info.TackleStatus[index];
			mRodPower = status.RodPower;
			mReelSpeed = status.ReelSpeed;
			mMaxCastLength = status.CastLength;
			mMaxElektelVolume = status.ElektelVolume;
		}
		else
		{
			mRodPower = DefaultRodPower;
			mReelSpeed = DefaultReelSpeed;
			mMaxCastLength = Player.CastDistanceMax;
			mMaxElektelVolume = DefaultElektelVolume;
		}
		mNowElektelVolume = 0.0f;
	}

	/// <summary>ロッドの強さ（ダメージの補正）</summary>
	public float RodPower { get { return mRodPower; } }

	/// <summary>リールの巻き速度の倍率</summary>
	public float ReelSpeed { get { return mReelSpeed; } }

	/// <summary>最大キャスト距離（m）</summary>
	public float MaxCastLength { get { return mMaxCastLength; } }

	/// <summary>電撃リールのゲージの最大量</summary>
	public float MaxElektelVolume { get { return mMaxElektelVolume; } }

	/// <summary>電撃リールのゲージの今の量</summary>
	public float NowElektelVolume
	{
		get { return mNowElektelVolume; }
		set { mNowElektelVolume = Mathf.Clamp(value, 0.0f, mMaxElektelVolume); }
	}

	/// <summary>ゲージのたまり具合（0～1）</summary>
	public float ElektelVolumeRate
	{
		// Avoids dividing by a maximum of zero or less.
		get { return mMaxElektelVolume > 0.0f ? mNowElektelVolume / mMaxElektelVolume : 0.0f; }
	}

	/// <summary>
	/// ゲージをためる（毎フレーム）
	/// </summary>
	public void AddElektelVolume()
	{
		// Both rates are fractions of the maximum per second. With a maximum of 100, an add rate
		// of 0.5 and a 0.02 s frame, the gauge gains 1 per frame and fills from empty in 2 s; at a
		// sub rate of 0.25 it empties in 4 s. Going through the property keeps the result within 0
		// to the maximum.
		NowElektelVolume = mNowElektelVolume + mMaxElektelVolume * m_ElektelAddRate * Time.deltaTime;
	}

	/// <summary>
	/// ゲージを減らす（毎フレーム）
	/// </summary>
	public void SubElektelVolume()
	{
		NowElektelVolume = mNowElektelVolume - mMaxElektelVolume * m_ElektelSubRate * Time.deltaTime;
	}
}
