/*
 * Wraps the body Animator found among the children. Each State method and each direction variant
 * calls Play with a state name. Play skips a restart when that state is already current unless
 * forced. The Animator and lure are looked up on first use and cached, and the lure falls back to
 * any BassLure in the scene. AnimationReel and SetMotionSpeed pass straight through to the
 * Animator's Reel bool and speed.
 */
using UnityEngine;

/// <summary>
/// 竿の種類ごとの釣り人のモデル。釣りの段階に合わせて体のアニメーションを切り替え、持っているルアーを返す。
/// アニメーターのステート名は段階の名前（"Wait"、"CastThrow"、"WaitRitriave"、"Ritriave" と、向き付きの
/// "Ritriave_Left" など）。
/// </summary>
public class PlayerModel : MonoBehaviour
{
	[SerializeField] private LureInfo.RodType m_RodType = LureInfo.RodType.Fly;		// 竿の種類

	private Animator mAnimator;
	private BassLure mLure;
	/// <summary>
	/// This records the last requested state even when no Animator exists, so the duplicate check
	/// still works.
	/// </summary>
	private string mCurrentState = string.Empty;
	private bool mAnimationReel = false;

	public LureInfo.RodType RodType
	{
		get { return m_RodType; }
	}

	/// <summary>
	/// このモデルのルアー
	/// </summary>
	public BassLure Lure
	{
		get
		{
			// The true argument lets the search find a lure on an inactive child.
			if (!mLure) mLure = GetComponentInChildren<BassLure>(true);
			if (!mLure) mLure = FindObjectOfType<BassLure>();
			return mLure;
		}
	}

	private Animator BodyAnimator
	{
		get
		{
			if (!mAnimator) mAnimator = GetComponentInChildren<Animator>(true);
			return mAnimator;
		}
	}

	/// <summary>
	/// アニメーション再生（同じステートは isForcePlay の時だけ最初から）
	/// </summary>
	private void Play(string state, bool isForcePlay = false)
	{
		// Example: calling StateRitriave on every frame plays it only once, so repeated calls do
		// not restart the motion.
		if (!isForcePlay && mCurrentState == state) return;
		mCurrentState = state;
		if (BodyAnimator) BodyAnimator.Play(state);
	}

	public void StateWait(bool isForcePlay)
	{
		Play("Wait", isForcePlay);
	}

	public void StateCastThrow()
	{
		Play("CastThrow");
	}

	public void StateWaitRitriave()
	{
		Play("WaitRitriave");
	}

	public void StateRitriave()
	{
		Play("Ritriave");
	}

	/// <summary>
	/// リトリーブ待ちの向き
	/// </summary>
	public void WaitRitriaveDirection(Player.Direction direction)
	{
		// The state name is built from the enum name, e.g. Left gives "WaitRitriave_Left", while
		// Front uses the plain name.
		Play(direction == Player.Direction.Front ? "WaitRitriave" : "WaitRitriave_" + direction);
	}

	/// <summary>
	/// リトリーブの向き
	/// </summary>
	public void RitriaveDirection(Player.Direction direction)
	{
		Play(direction == Player.Direction.Front ? "Ritriave" : "Ritriave_" + direction);
	}

	/// <summary>
	/// 待機に戻す
	/// </summary>
	public void testMotion()
	{
		Play("Wait", true);
	}

	/// <summary>
	/// リールを巻く動き
	/// </summary>
	public bool AnimationReel
	{
		get { return mAnimationReel; }
		set
		{
			mAnimationReel = value;
			if (BodyAnimator) BodyAnimator.SetBool("Reel", value);
		}
	}

	public void SetMotionSpeed(float speed)
	{
		if (BodyAnimator) BodyAnimator.speed = speed;
	}

	/// <summary>
	/// 名前でアニメーション再生
	/// </summary>
	public void startAnimation(string animation)
	{
		Play(animation, true);
	}
}
