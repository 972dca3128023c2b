// Stand-in for the iTween tween library: each tween is an iTween component on its target GameObject
// whose Update advances it (Time.deltaTime, or Time.unscaledDeltaTime with "ignoretimescale") and
// calls its "onstart"/"onupdate"/"oncomplete" methods by name with SendMessage. ValueTo and MoveTo only,
// as the game uses; Stop/Pause/Resume.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs tweens as components: ValueTo and MoveTo add an iTween to the target, Init reads the
/// argument keys in lower case, and each Update counts down the delay, then starts the tween (Begin
/// fixes a move's endpoints at that moment), applies the eased fraction of elapsed time and, at the
/// end, loops, reverses or destroys itself. A static list of live tweens serves Stop, Pause and
/// Resume, and a tween leaves it when it is stopped or destroyed. Callbacks go by SendMessage to
/// the named target or to the tween's own object.
/// </summary>
public class iTween : MonoBehaviour
{
	// 曲線の種類（In, Out, InOut の三つずつ、最後に linear）
	public enum EaseType
	{
		/// <summary>
		/// Unlike iTween's EaseType, which puts linear and spring after the Circ curves and ends
		/// with punch, this enum has no spring or punch and keeps linear last; Ease takes the curve
		/// from each value's position (value / 3 gives the family, value % 3 gives In, Out or
		/// InOut), so the order here must stay.
		/// </summary>
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		easeInBack, easeOutBack, easeInOutBack,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInElastic, easeOutElastic, easeInOutElastic,
		linear,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	private enum Kind
	{
		Value,
		Move,
	}

	// 動いている全 tween（Stop()/Pause()/Resume() 用）
	private static readonly List<iTween> sTweens = new List<iTween>();

	private Kind mKind;
	private Hashtable mArgs;
	private Dictionary<string, object> mParams;
	private float mTime;
	private float mDelay;
	private float mElapsed;
	private bool mStarted;
	private bool mStopped;
	private bool mReverse;
	private bool mIgnoreTimeScale;
	private bool mIsLocal;
	private EaseType mEase;
	private LoopType mLoop;
	private float[] mFrom;
	private float[] mTo;
	private Type mValueType;
	private Vector3 mMoveFrom;
	private Vector3 mMoveTo;

	/// <summary>"from" から "to" へ値を動かし、毎フレーム "onupdate" にその値を送る</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	/// <summary>位置を "position"（または "x"/"y"/"z"）へ動かす</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	/// <summary>全ての tween を止める</summary>
	public static void Stop()
	{
		foreach (iTween tween in Live())
		{
			tween.Dispose();
		}
	}

	/// <summary>そのオブジェクトの tween を止める</summary>
	public static void Stop(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	/// <summary>全ての tween を一時停止する</summary>
	public static void Pause()
	{
		foreach (iTween tween in Live())
		{
			tween.enabled = false;
		}
	}

	/// <summary>一時停止した tween を再開する</summary>
	public static void Resume()
	{
		foreach (iTween tween in Live())
		{
			tween.enabled = true;
		}
	}

	private static List<iTween> Live()
	{
		sTweens.RemoveAll(t => t == null || t.mStopped);
		return new List<iTween>(sTweens);
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null || args == null)
		{
			return;
		}
		// A new move replaces a running move on the same object; the same move again is ignored.
		// Value tweens run side by side.
		if (kind == Kind.Move)
		{
			foreach (iTween other in target.GetComponents<iTween>())
			{
				if (other.mStopped || other.mKind != Kind.Move)
				{
					continue;
				}
				if (SameArgs(other.mArgs, args))
				{
					return;
				}
				other.Dispose();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.Init(kind, args);
	}

	private static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in b)
		{
			if (!a.ContainsKey(entry.Key) || !object.Equals(a[entry.Key], entry.Value))
			{
				return false;
			}
		}
		return true;
	}

	private void Init(Kind kind, Hashtable args)
	{
		mKind = kind;
		mArgs = new Hashtable(args);
		mParams = new Dictionary<string, object>();
		foreach (DictionaryEntry entry in args)
		{
			mParams[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		mTime = ToFloat(Get("time"), 1f);
		mDelay = ToFloat(Get("delay"), 0f);
		mIgnoreTimeScale = Get("ignoretimescale") is bool && (bool)Get("ignoretimescale");
		mIsLocal = Get("islocal") is bool && (bool)Get("islocal");
		mEase = ToEnum(Get("easetype"), EaseType.easeOutExpo);
		mLoop = ToEnum(Get("looptype"), LoopType.none);
		if (kind == Kind.Value)
		{
			object to = Get("to");
			object from = Get("from") ?? to;
			mValueType = to != null ? to.GetType() : typeof(float);
			mFrom = ToArray(from);
			mTo = ToArray(to);
			if (Get("speed") != null)
			{
				float dist = 0f;
				for (int i = 0; i < 4; i++)
				{
					dist += (mTo[i] - mFrom[i]) * (mTo[i] - mFrom[i]);
				}
				mTime = Mathf.Sqrt(dist) / Mathf.Max(ToFloat(Get("speed"), 1f), 0.0001f);
			}
		}
	}

	private void Awake()
	{
		sTweens.Add(this);
	}

	private void Update()
	{
		if (mStopped)
		{
			return;
		}
		float dt = mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			if (mDelay > 0f)
			{
				mDelay -= dt;
				return;
			}
			Begin();
			if (mStopped)
			{
				return;
			}
		}
		mElapsed += dt;
		float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Apply(t);
		if (!mStopped && t >= 1f)
		{
			Finish();
		}
	}

	private void Begin()
	{
		mStarted = true;
		if (mKind == Kind.Move)
		{
			mMoveFrom = mIsLocal ? transform.localPosition : transform.position;
			object position = Get("position");
			if (position is Transform)
			{
				Transform target = (Transform)position;
				mMoveTo = mIsLocal ? target.localPosition : target.position;
			}
			else if (position is Vector3)
			{
				mMoveTo = (Vector3)position;
			}
			else
			{
				mMoveTo = mMoveFrom;
				mMoveTo.x = ToFloat(Get("x"), mMoveTo.x);
				mMoveTo.y = ToFloat(Get("y"), mMoveTo.y);
				mMoveTo.z = ToFloat(Get("z"), mMoveTo.z);
			}
			if (Get("speed") != null)
			{
				mTime = Vector3.Distance(mMoveFrom, mMoveTo) / Mathf.Max(ToFloat(Get("speed"), 1f), 0.0001f);
			}
		}
		Send("onstart", "onstarttarget", Get("onstartparams"));
	}

	// t は 0〜1 の経過割合
	private void Apply(float t)
	{
		float e = Ease(mEase, mReverse ? 1f - t : t);
		if (mKind == Kind.Move)
		{
			Vector3 pos = mMoveFrom + (mMoveTo - mMoveFrom) * e;
			if (mIsLocal)
			{
				transform.localPosition = pos;
			}
			else
			{
				transform.position = pos;
			}
			Send("onupdate", "onupdatetarget", Get("onupdateparams"));
		}
		else
		{
			Send("onupdate", "onupdatetarget", Get("onupdateparams") ?? MakeValue(e));
		}
	}

	private void Finish()
	{
		switch (mLoop)
		{
		case LoopType.loop:
			mElapsed = 0f;
			break;
		case LoopType.pingPong:
			mReverse = !mReverse;
			mElapsed = 0f;
			break;
		default:
			Dispose();
			break;
		}
		Send("oncomplete", "oncompletetarget", Get("oncompleteparams"));
	}

	private void Dispose()
	{
		if (mStopped)
		{
			return;
		}
		mStopped = true;
		sTweens.Remove(this);
		Destroy(this);
	}

	private void OnDestroy()
	{
		mStopped = true;
		sTweens.Remove(this);
	}

	// 名前で指定されたメソッドを対象（既定は自分のオブジェクト）に送る。受け手が無くてもよい
	private void Send(string nameKey, string targetKey, object arg)
	{
		string method = Get(nameKey) as string;
		if (string.IsNullOrEmpty(method))
		{
			return;
		}
		object given = Get(targetKey);
		GameObject target = given != null ? given as GameObject : gameObject;
		if (target == null)
		{
			return;
		}
		target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	private object Get(string key)
	{
		object value;
		return mParams.TryGetValue(key, out value) ? value : null;
	}

	private object MakeValue(float e)
	{
		float[] v = new float[4];
		for (int i = 0; i < 4; i++)
		{
			v[i] = mFrom[i] + (mTo[i] - mFrom[i]) * e;
		}
		if (mValueType == typeof(Vector2))
		{
			return new Vector2(v[0], v[1]);
		}
		if (mValueType == typeof(Vector3))
		{
			return new Vector3(v[0], v[1], v[2]);
		}
		if (mValueType == typeof(Color))
		{
			return new Color(v[0], v[1], v[2], v[3]);
		}
		return v[0];
	}

	private static float[] ToArray(object value)
	{
		if (value is Vector2)
		{
			Vector2 v = (Vector2)value;
			return new float[] { v.x, v.y, 0f, 0f };
		}
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return new float[] { v.x, v.y, v.z, 0f };
		}
		if (value is Color)
		{
			Color c = (Color)value;
			return new float[] { c.r, c.g, c.b, c.a };
		}
		return new float[] { ToFloat(value, 0f), 0f, 0f, 0f };
	}

	private static float ToFloat(object value, float fallback)
	{
		return value is IConvertible && !(value is string) ? Convert.ToSingle(value) : fallback;
	}

	private static T ToEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T)
		{
			return (T)value;
		}
		T parsed;
		if (value is string && Enum.TryParse((string)value, true, out parsed))
		{
			return parsed;
		}
		return fallback;
	}

	private static float Ease(EaseType type, float t)
	{
		if (type == EaseType.linear)
		{
			return t;
		}
		int family = (int)type / 3;
		switch ((int)type % 3)
		{
		case 0:
			return EaseIn(family, t);
		case 1:
			return 1f - EaseIn(family, 1f - t);
		default:
			return t < 0.5f ? EaseIn(family, t * 2f) * 0.5f : 1f - EaseIn(family, 2f - t * 2f) * 0.5f;
		}
	}

	// 各曲線の In（Out と InOut はこれを反転・接続して作る）
	private static float EaseIn(int family, float t)
	{
		switch (family)
		{
		case 0: return t * t;
		case 1: return t * t * t;
		case 2: return t * t * t * t;
		case 3: return t * t * t * t * t;
		case 4: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
		case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case 6: return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
		case 7: return t * t * (2.70158f * t - 1.70158f);
		case 8: return 1f - BounceOut(1f - t);
		default:
			if (t <= 0f || t >= 1f)
			{
				return t;
			}
			return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
		}
	}

	private static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
