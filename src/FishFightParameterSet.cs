using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ファイル生成用
/// </summary>
[System.Serializable]
public class FishFightParameterSet{
	//########################################################################
	//												クラス

	//体当たりしてくるときのテンションスピードサイズ判定
	[System.Serializable]
	public class TensionSpeedSizeDecision{
		//判定別の強さ
		[HeaderAttribute("サイズ別")]
		[SerializeField]
		float m_TensionSizeSpeed;
		//サイズ判定
		[HeaderAttribute("サイズ判定")]
		[SerializeField]
		float[] m_SizeDecision;

		/// <summary>
		/// 体当たりしてくるときのテンションスピードサイズ判定を設定する
		/// </summary>
		/// <param name="list">体当たりしてくるときのテンションスピードサイズ判定</param>
		public void SetHookStrengtht(float list){
			m_TensionSizeSpeed = list;
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(List<float> list){
			// The list is copied into a new array, so later changes to the caller's list do not
			// reach this object.
			m_SizeDecision = list.ToArray();
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(float[] list){
			// The array is stored by reference, so the caller and this object share it.
			// ChangeDecision on a shared array changes both.
			m_SizeDecision = list;
		}
		/// <summary>
		/// 体当たりしてくるときのテンションスピードサイズ判定を取得する
		/// </summary>
		public float TensionSizeSpeed{
			get{
				return m_TensionSizeSpeed;
			}
		}
		/// <summary>
		/// サイズ判定を取得する
		/// </summary>
		public float[] SizeDecision{
			get{
				// The returned array is the live backing field. Writing into it changes the stored
				// bands, which is how the Change methods on the outer class work.
				return m_SizeDecision;
			}
		}
	}
	//ルアーレベルフックパラメータ
	[System.Serializable]
	public class HookSizeDecision{
		//判定別の強さ
		[HeaderAttribute("サイズ別")]
		[SerializeField]
		float[] m_HookStrength;

		/// <summary>
		/// フック強さを設定する
		/// </summary>
		/// <param name="list">フック強さ</param>
		public void SetHookStrengtht(List<float> list){
			m_HookStrength = list.ToArray();
		}
		/// <summary>
		/// フック強さを取得する
		/// </summary>
		public float[] HookStrength{
			get{
				return m_HookStrength;
			}
		}
	}
	//重量変化によるリール値変化パラメータ
	[System.Serializable]
	public class ReelWeightChangeRate{
		//判定別の強さ
		[HeaderAttribute("サイズ別")]
		[SerializeField]
		float m_ReelRate;
		//サイズ判定
		[HeaderAttribute("サイズ判定")]
		[SerializeField]
		float[] m_SizeDecision;

		/// <summary>
		/// リール変化値を設定する
		/// </summary>
		/// <param name="list">リール変化値</param>
		public void SetReelRate(float list){
			m_ReelRate = list;
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(List<float> list){
			m_SizeDecision = list.ToArray();
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(float[] list){
			m_SizeDecision = list;
		}
		/// <summary>
		/// リール変化値を取得する
		/// </summary>
		public float ReelRate{
			get{
				return m_ReelRate;
			}
		}
		/// <summary>
		/// サイズ判定を取得する
		/// </summary>
		public float[] SizeDecision{
			get{
				return m_SizeDecision;
			}
		}
	}
	//重量別の体力補正
	[System.Serializable]
	public class LifeSizeDecision{
		//判定別の強さ
		[HeaderAttribute("サイズ別")]
		[SerializeField]
		float m_Life;
		//サイズ判定
		[HeaderAttribute("サイズ判定")]
		[SerializeField]
		float m_SizeDecision;

		/// <summary>
		/// ライフ補正値を設定する
		/// </summary>
		/// <param name="list">ライフ補正値</param>
		public void SetLife(float list){
			m_Life = list;
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(float list){
			m_SizeDecision = list;
		}
		/// <summary>
		/// ライフ補正値を取得する
		/// </summary>
		public float Life{
			get{
				return m_Life;
			}
		}
		/// <summary>
		/// サイズ判定を取得する
		/// </summary>
		public float SizeDecision{
			get{
				return m_SizeDecision;
			}
		}
	}
	//タップ時の補正値(体力、リールストック)
	[System.Serializable]
	public class TapEvaluationDecision{
		//ダメージ補正値
		[SerializeField]
		[HeaderAttribute("タップタイミング判定によるダメージ補正")]
		float m_DamageCorrection;
		//巻き取りスピード補正値
		[SerializeField]
		[HeaderAttribute("タップタイミング判定による巻取りスピード補正")]
		float m_ReelInSpeedCorrection;

		/// <summary>
		/// ダメージ補正値を設定する
		/// </summary>
		/// <param name="list">ダメージ補正値</param>
		public void SetDamageCorrection(float list){
			m_DamageCorrection = list;
		}
		/// <summary>
		/// 巻き取りスピード補正値を設定する
		/// </summary>
		/// <param name="list">巻き取りスピード補正値</param>
		public void SetReelInSpeedCorrection(float list){
			m_ReelInSpeedCorrection = list;
		}
		/// <summary>
		/// ダメージ補正値を取得する
		/// </summary>
		public float DamageCorrection{
			get{
				return m_DamageCorrection;
			}
		}
		/// <summary>
		/// 巻き取りスピード補正値を取得する
		/// </summary>
		public float ReelInSpeedCorrection{
			get{
				return m_ReelInSpeedCorrection;
			}
		}
	}
	//サイズ判定
	[System.Serializable]
	public class SizeProbability{
		//確率
		[HeaderAttribute("サイズ別確率")]
		[SerializeField]
		float m_Probability;
		//サイズ判定
		[SerializeField]
		[HeaderAttribute("サイズ判定")]
		float[] m_SizeDecision;

		/// <summary>
		/// 確率を設定する
		/// </summary>
		/// <param name="list">確率</param>
		public void SetProbability(float list){
			m_Probability = list;
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(List<float> list){
			m_SizeDecision = list.ToArray();
		}
		/// <summary>
		/// サイズ判定を設定する
		/// </summary>
		/// <param name="list">サイズ判定</param>
		public void SetSizeDecision(float[] list){
			m_SizeDecision = list;
		}
		/// <summary>
		/// 確率を取得する
		/// </summary>
		public float Probability{
			get{
				return m_Probability;
			}
		}
		/// <summary>
		/// サイズ判定を取得する
		/// </summary>
		public float[] SizeDecision{
			get{
				return m_SizeDecision;
			}
		}
		/// <summary>
		/// 判定を逆の形にする
		/// </summary>
		public void ChangeDecision(){
			// Order matters: [0] must be copied into [1] before it is overwritten with -1. After
			// this the entry is an open band read by GetSizeProbability as matching weights above
			// the old [0]. Example: {8, 20} becomes {-1, 8}. Calling it twice turns the bound into
			// -1 as well, so it is meant to run once per loaded table.
			m_SizeDecision[1] = m_SizeDecision[0];
			m_SizeDecision[0] = -1.0f;
		}
	}
	//逃げて深く潜る確率クラス
	[System.Serializable]
	public class EscapeDeepMoveProbability{
		//ライフの判定
		[HeaderAttribute("ライフ割合")]
		[SerializeField]
		float[] m_LifeRate;
		//重量の判定
		[SerializeField]
		[HeaderAttribute("サイズ別確率")]
		SizeProbability[] m_SizeProbability;

		/// <summary>
		/// ライフ割合を設定する
		/// </summary>
		/// <param name="list">ライフ割合</param>
		public void SetLifeRate(List<float> list){
			m_LifeRate = list.ToArray();
		}
		/// <summary>
		/// ライフ割合を設定する
		/// </summary>
		/// <param name="list">ライフ割合</param>
		public void SetLifeRate(float[] list){
			m_LifeRate = list;
		}
		/// <summary>
		/// サイズ別確率を設定する
		/// </summary>
		/// <param name="list">サイズ別確率</param>
		public void SetSizeProbability(List<SizeProbability> list){
			m_SizeProbability = list.ToArray();
		}
		/// <summary>
		/// ライフの割合を取得
		/// </summary>
		public float[] LifeRate{
			get{
				return m_LifeRate;
			}
		}
		/// <summary>
		/// サイズ確率クラス
		/// </summary>
		public SizeProbability[] SizeProbability{
			get{
				return m_SizeProbability;
			}
		}

		/// <summary>
		/// サイズから確率を取得する
		/// </summary>
		/// <param name="Weight">重量</param>
		/// <returns>確率</returns>
		public float GetSizeProbability(float Weight){
			// Entries are tested in array order and the first matching band wins, so overlapping
			// bands resolve to the earlier entry. Each entry needs a SizeDecision of at least two
			// elements, or indexing [1] throws.
			for(int i = 0; i < m_SizeProbability.Length; i++){
				// A negative lower bound marks an open band with no lower limit, leaving only the
				// upper edge at [1]. Example: {-1, 5} matches any weight above 5.
				if(m_SizeProbability[i].SizeDecision[0] < 0){
					if(m_SizeProbability[i].SizeDecision[1] < Weight){
						// Stored probabilities are fractions and are returned scaled to percent.
						// Example: 0.25 returns 25.
						return m_SizeProbability[i].Probability*100;
					}
				}else if(m_SizeProbability[i].SizeDecision[1] < 0){
					if(m_SizeProbability[i].SizeDecision[0] > Weight){
						return m_SizeProbability[i].Probability*100;
					}
				}else{
					// Both edges are strict, so a weight exactly on a boundary matches neither
					// neighbouring band and can fall through to 0.
					if(m_SizeProbability[i].SizeDecision[0] < Weight && m_SizeProbability[i].SizeDecision[1] > Weight){
						return m_SizeProbability[i].Probability*100;
					}
				}
			}
			// No band matched, or the table is empty. Callers get a 0 percent chance rather than
			// an error. A null table throws here instead.
			return 0;
		}
	}
	//########################################################################
	//												変数
	//体当たりしてくるときのテンションスピード判定
	[HeaderAttribute("体当たりしてくるときのについて魚の重量補正")]
	[SerializeField]
	TensionSpeedSizeDecision[] m_TensionSizeSpeed;
	//体当たりしてくるときの魚の残体力補正
	[HeaderAttribute("当たりしてくるときのについて魚の残体力補正")]
	[SerializeField]
	SizeProbability[] m_AttackFishLifeCorrection;
	//フック判定
	[HeaderAttribute("ルアーレベル別フック強度")]
	[SerializeField]
	HookSizeDecision[] m_HookSizeDecision;
	//リール変化値
	[SerializeField]
	[HeaderAttribute("重量によるリール範囲の変化数値")]
	ReelWeightChangeRate[] m_ReelWeightChangeRate;
	//サイズ別の体力補正
	[SerializeField]
	[HeaderAttribute("重量別体力補正")]
	LifeSizeDecision[] m_LifeSizeDecision;
	//コンボ値
	[SerializeField]
	[HeaderAttribute("コンボによる追加ダメージ")]
	float[] m_ComboDamageDecision;
	//タップ補正値
	[SerializeField]
	[HeaderAttribute("タップ判定による補正値")]
	TapEvaluationDecision[] m_TapEvaluationDecision;
	//オーバーアピール
	[SerializeField]
	[HeaderAttribute("オーバーアピールの確率")]
	SizeProbability[] m_OverAppealProbability;
	//逃げて深く潜る
	[SerializeField]
	[HeaderAttribute("奥へ移動する確率")]
	EscapeDeepMoveProbability[] m_EscapeDeepMoveProbability;
	//巻取りによる魚の体力補正値
	[SerializeField]
	[HeaderAttribute("魚の体力補正値(巻取り)")]
	SizeProbability[] m_SubLineFishLifeCorrection;
	//巻取りによる魚の重さ補正値
	[SerializeField]
	[HeaderAttribute("魚の重さ補正(巻取り)")]
	SizeProbability[] m_SubLineFishWeightCorrection;
	//プレイヤー体当たりによる補正値
	[HeaderAttribute("プレイヤー攻撃のためたゲージによる補正値")]
	[SerializeField]
	HookSizeDecision[] m_PlayerAttackGaugeCorrection;
	//プレイヤーのエフェクトがあたっているときに魚が受けるダメージとスピード低下
	[SerializeField]
	[HeaderAttribute("ラインのエフェクトが出ている時間")]
	HookSizeDecision[] m_PlayerLineEffectTime;
	//プレイヤーのウエイトによる影響値
	[SerializeField]
	[HeaderAttribute("プレイヤーのランクと重さによる影響値")]
	HookSizeDecision[] m_PlayerRankWaitCorrection;
	//########################################################################
	//											取得・セット
	/// <summary>
	/// 体当たりしてくるときのテンションスピード判定を設定する
	/// </summary>
	/// <param name="list">体当たりしてくるときのテンションスピード判定</param>
	public void SetTensionSizeSpeed(List<TensionSpeedSizeDecision> list){
		// Each table setter takes a snapshot of the list into an array. Lists built by a loader
		// must be complete before the setter is called.
		m_TensionSizeSpeed = list.ToArray();
	}
	/// <summary>
	/// フック強さを設定する
	/// </summary>
	/// <param name="list">フック強さ</param>
	public void SetHookSizeDecision(List<HookSizeDecision> list){
		m_HookSizeDecision = list.ToArray();
	}
	/// <summary>
	/// 当たりしてくるときのについて魚の残体力補正を設定する
	/// </summary>
	/// <param name="list">当たりしてくるときのについて魚の残体力補正</param>
	public void SetAttackFishLifeCorrection(List<SizeProbability> list){
		m_AttackFishLifeCorrection = list.ToArray();
	}
	/// <summary>
	/// リール変化値を設定する
	/// </summary>
	/// <param name="list">リール変化値</param>
	public void SetReelWeightChangeRate(List<ReelWeightChangeRate> list){
		m_ReelWeightChangeRate = list.ToArray();
	}
	/// <summary>
	/// サイズ別の体力補正を設定する
	/// </summary>
	/// <param name="list">サイズ別の体力補正</param>
	public void SetLifeSizeDecision(List<LifeSizeDecision> list){
		m_LifeSizeDecision = list.ToArray();
	}
	/// <summary>
	/// コンボ値を設定する
	/// </summary>
	/// <param name="list">コンボ値</param>
	public void SetComboDamageDecision(List<float> list){
		m_ComboDamageDecision = list.ToArray();
	}
	/// <summary>
	/// タップ補正値を設定する
	/// </summary>
	/// <param name="list">タップ補正値</param>
	public void SetTapEvaluationDecision(List<TapEvaluationDecision> list){
		m_TapEvaluationDecision = list.ToArray();
	}
	/// <summary>
	/// オーバーアピールを設定する
	/// </summary>
	/// <param name="list">オーバーアピール</param>
	public void SetOverAppealProbability(List<SizeProbability> list){
		m_OverAppealProbability = list.ToArray();
	}
	/// <summary>
	/// 逃げて深く潜るを設定する
	/// </summary>
	/// <param name="list">逃げて深く潜る</param>
	public void SetEscapeDeepMoveProbability(List<EscapeDeepMoveProbability> list){
		m_EscapeDeepMoveProbability = list.ToArray();
	}
	/// <summary>
	/// 巻取りによる魚の体力補正値を設定する
	/// </summary>
	/// <param name="list">巻取りによる魚の体力補正値</param>
	public void SetSubLineFishLifeCorrection(List<SizeProbability> list){
		m_SubLineFishLifeCorrection = list.ToArray();
	}
	/// <summary>
	/// 巻取りによる魚の重さ補正値を設定する
	/// </summary>
	/// <param name="list">巻取りによる魚の重さ補正値</param>
	public void SetSubLineFishWeightCorrection(List<SizeProbability> list){
		m_SubLineFishWeightCorrection = list.ToArray();
	}
	/// <summary>
	/// プレイヤー体当たりによる補正値を設定する
	/// </summary>
	/// <param name="list">体当たりによる補正値</param>
	public void SetPlayerAttackGaugeCorrection(List<HookSizeDecision> list){
		m_PlayerAttackGaugeCorrection = list.ToArray();
	}
	/// <summary>
	/// プレイヤーのエフェクトがあたっているときに魚が受けるダメージとスピード低下を設定する
	/// </summary>
	/// <param name="list">エフェクトがあたっているときに魚が受けるダメージとスピード低下</param>
	public void SetPlayerLineEffectTime(List<HookSizeDecision> list){
		m_PlayerLineEffectTime = list.ToArray();
	}
	/// <summary>
	/// プレイヤーのウエイトによる影響値を設定する
	/// </summary>
	/// <param name="list">プレイヤーのウエイトによる影響値</param>
	public void SetPlayerRankWaitCorrection(List<HookSizeDecision> list){
		m_PlayerRankWaitCorrection = list.ToArray();
	}

	/// <summary>
	/// 体当たりしてくるときのについて魚の重量補正を取得する
	/// </summary>
	public TensionSpeedSizeDecision[] TensionSizeSpeed{
		get{
			return m_TensionSizeSpeed;
		}
	}
	/// <summary>
	/// 体当たりしてくるときのについて魚の残体力補正を取得する
	/// </summary>
	public SizeProbability[] AttackFishLifeCorrection{
		get{
			return m_AttackFishLifeCorrection;
		}
	}
	/// <summary>
	/// フック強度を取得する
	/// </summary>
	public HookSizeDecision[] HookSize_Decision{
		get{
			return m_HookSizeDecision;
		}
	}
	/// <summary>
	/// リール変化値を取得する
	/// </summary>
	public ReelWeightChangeRate[] ReelWeightChange_Rate{
		get{
			return m_ReelWeightChangeRate;
		}
	}
	/// <summary>
	/// 重量別体力補正を取得する
	/// </summary>
	public LifeSizeDecision[] LifeSize_Decision{
		get{
			return m_LifeSizeDecision;
		}
	}
	/// <summary>
	/// コンボ値を取得する
	/// </summary>
	public float[] ComboDamageDecision{
		get{
			return m_ComboDamageDecision;
		}
	}
	/// <summary>
	/// タップ補正値を取得する
	/// </summary>
	public TapEvaluationDecision[] TapEvaluation_Decision{
		get{
			return m_TapEvaluationDecision;
		}
	}
	/// <summary>
	///オーバーアピールを取得する
	/// </summary>
	public SizeProbability[] OverAppeal_Probability{
		get{
			return m_OverAppealProbability;
		}
	}
	/// <summary>
	///逃げて深く潜るを取得する
	/// </summary>
	public EscapeDeepMoveProbability[] EscapeDeepMove_Probability{
		get{
			return m_EscapeDeepMoveProbability;
		}
	}
	/// <summary>
	///巻取りによる魚の体力補正値を取得する
	/// </summary>
	public SizeProbability[] SubLineFishLifeCorrection{
		get{
			return m_SubLineFishLifeCorrection;
		}
	}
	/// <summary>
	///巻取りによる魚の重さ補正値を取得する
	/// </summary>
	public SizeProbability[] SubLineFishWeightCorrection{
		get{
			return m_SubLineFishWeightCorrection;
		}
	}
	/// <summary>
	/// プレイヤー体当たりによる補正値を取得する
	/// </summary>
	public HookSizeDecision[] PlayerAttackGaugeCorrection{
		get{
			return m_PlayerAttackGaugeCorrection;
		}
	}
	/// <summary>
	/// プレイヤーのエフェクトがあたっているときに魚が受けるダメージとスピード低下を取得する
	/// </summary>
	public HookSizeDecision[] PlayerLineEffectTime{
		get{
			return m_PlayerLineEffectTime;
		}
	}
	/// <summary>
	/// プレイヤーのウエイトによる影響値を取得する
	/// </summary>
	public HookSizeDecision[] PlayerRankWaitCorrection{
		get{
			return m_PlayerRankWaitCorrection;
		}
	}
	/// <summary>
	/// 逃げて深く潜る確率の判定を逆の形にする
	/// </summary>
	public void ChangeEscapeDeepProbability(){
		// Only the last life-rate band is rewritten, making its old lower edge the upper slot and
		// marking it open with -1. Example: {0.7, 1.0} becomes {-1, 0.7}. This must not run more
		// than once, and it throws on an empty array.
		m_EscapeDeepMoveProbability[m_EscapeDeepMoveProbability.Length-1].LifeRate[1] = m_EscapeDeepMoveProbability[m_EscapeDeepMoveProbability.Length-1].LifeRate[0];
		m_EscapeDeepMoveProbability[m_EscapeDeepMoveProbability.Length-1].LifeRate[0] = -1.0f;
		// In every escape entry only the last size band is flipped, so the final band of each
		// table becomes the open-ended one.
		for(int i = 0; i < m_EscapeDeepMoveProbability.Length; i++){
			m_EscapeDeepMoveProbability[i].SizeProbability[m_EscapeDeepMoveProbability[i].SizeProbability.Length-1].ChangeDecision();
		}
	}
	/// <summary>
	/// 巻取りによる魚の体力補正値の判定範囲を逆の形にする
	/// </summary>
	public void ChangeSubLineFishLifeCorrectio(){
		// Only the first band is flipped, and the same copy-then-overwrite order as ChangeDecision
		// applies. A second call replaces the kept bound with -1.
		m_SubLineFishLifeCorrection[0].SizeDecision[1] = m_SubLineFishLifeCorrection[0].SizeDecision[0];
		m_SubLineFishLifeCorrection[0].SizeDecision[0] = -1.0f;
	}
	/// <summary>
	/// 体当たりしてくるときのについて魚の残体力補正の判定範囲を逆の形にする
	/// </summary>
	public void ChangeAttackFishLifeCorrection(){
		// Same one-time flip as the life correction above, applied to the first band of the attack
		// life table.
		m_AttackFishLifeCorrection[0].SizeDecision[1] = m_AttackFishLifeCorrection[0].SizeDecision[0];
		m_AttackFishLifeCorrection[0].SizeDecision[0] = -1.0f;
	}
}
