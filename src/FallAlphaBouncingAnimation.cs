/*
 * Plays a chain of movement steps on this object while fading its tk2d sprite. Each step moves to
 * that step's target multiplied per axis by mPositionScale and tweens alpha toward the step's
 * value over the same time and easing. A start method records or restores the start position
 * through CheckStarted, resets the step index and scale, then launches one of two tween paths. The
 * move tween's completion callback advances mAnimCount and starts the next step until targetStatus
 * runs out, then sends methodName to targetObject. Only the path begun by the parameterless
 * StartAnimation honours loopStatus and restarts from step zero.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 落とし動作用/当たり判定無し(アルファ)コンポーネント
/// </summary>
public class FallAlphaBouncingAnimation : MonoBehaviour {

    //アニメーション基本情報
    [Header("このアニメーションにおいてのステータス")]
    [SerializeField]
    private AnimationStatus[] targetStatus;

    //ループ設定(ループさせる場合はtargetStatusの数を同一にする必要あり)
    [Header("このアニメーションにおいてのループ設定")]
    [SerializeField]
    private LoopType loopStatus;

    /// <summary>
    /// Its current alpha is the starting value of each fade, and OnAnimationUpdateAlpha writes the
    /// tweened alpha back into it.
    /// </summary>
    [SerializeField]
    private tk2dSprite sprite;

    [SerializeField]
    private iTween.EaseType easeType;
    [SerializeField]
    private GameObject targetObject;//完了時のメソッド受け取るゲームオブジェクト
    [SerializeField]
    private string methodName;//完了時に呼び出すメソッド名
    /// <summary>
    /// Passed to both tweens; when it is not none, the completion handlers stop advancing
    /// mAnimCount and replay the same step.
    /// </summary>
    [SerializeField]
    private iTween.LoopType loopType;
    private int mAnimCount;//何番目のアニメーションか
    /// <summary>
    /// Multiplies each target per axis: target (100, -200) with scale (0.5, 2) is sent to iTween as
    /// (50, -400).
    /// </summary>
    private Vector2 mPositionScale;//位置とスケールを合わせたもの
    /// <summary>
    /// Set by the first CheckStarted call; from then on every start through CheckStarted snaps back
    /// to startPosition.
    /// </summary>
    private bool started = false;
    private Vector3 startPosition;

    [System.Serializable]
    private struct AnimationStatus
    {
        [SerializeField]
        public Vector2 targetPositions;
        [SerializeField]
        public float moveTimes;
        [SerializeField]
        public float lastAlpha;
    }

    enum LoopType
    {
        None,
        Loop
    }

    void Awake()
    {
        mPositionScale = Vector2.one;
    }

    /// <summary>
    /// On the first call it turns off scaling on an AutoScaleSpriteXY if one is present and records
    /// the current position. On later calls it moves the object back there, so repeated starts
    /// begin from the same place.
    /// </summary>
    void CheckStarted()
    {
        //初回スタート
        if (!started)
        {
            AutoScaleSpriteXY bg = this.GetComponent<AutoScaleSpriteXY>();
            if (bg != null)
            {
                bg.Scaling(false);
            }

            startPosition = this.transform.position;

            started = true;
        }
        else
        {
            ResetPosition();
        }
    }

    /// <summary>
    /// 浮遊アニメーション開始（補正なし）
    /// </summary>
    public void StartAnimation()
    {
        CheckStarted();

        //各ステータスのリセット
        this.mAnimCount = 0;
        mPositionScale = new Vector2(1f,1f);
        // Takes the StartTween2 path, whose completion handler also honours loopStatus.
        StartTween2();
    }

    /// <summary>
    /// 浮遊アニメーション開始（任意スケール補正）
    /// </summary>
    public void StartAnimation(Vector2 scale)
    {
        CheckStarted();

        //各ステータスのリセット
        this.mAnimCount = 0;
        mPositionScale = scale;
        // Takes the StartTween path, which ignores loopStatus.
        StartTween();
    }


    /// <summary>
    /// Stops any tween on this object before restarting. The loop type it stores stays in the field
    /// for later starts.
    /// </summary>
    public void StartAnimation(iTween.LoopType type, Vector2 scale)
    {

        CheckStarted();

        //Stop-----
        iTween.Stop(this.gameObject);

        //各ステータスのリセット
        this.mAnimCount = 0;
        mPositionScale = scale;
        this.loopType = type;
        StartTween();
    }

    /// <summary>
    /// 浮遊アニメーション開始（スケール補正、AutoScaleSprite使用）
    /// </summary>
    public void StartAnimationAutoScale()
    {
        // Requires an AutoScaleSprite on this object. It skips CheckStarted, so startPosition is
        // neither recorded nor restored.
        AutoScaleSprite bg = this.gameObject.GetComponent<AutoScaleSprite>();

        //各ステータスのリセット
        this.mAnimCount = 0;
        bg.Scaling(false);
        mPositionScale = bg.Scale;
        StartTween();
    }

    /// <summary>
    /// 浮遊アニメーション開始(スケール補正、AutoScaleSpriteXY使用)
    /// </summary>
    public void StartAnimationAutoScaleXY()
    {
        AutoScaleSpriteXY bg =
            this.gameObject.GetComponent<AutoScaleSpriteXY>();

        //各ステータスのリセット
        this.mAnimCount = 0;
        CheckStarted();

        mPositionScale = bg.Scale;
        // The first tween is started through Invoke by name, so it runs after this call returns,
        // not within it.
        Invoke("StartTween",0.001f);
    }

    /// <summary>
    /// With loopType none and three steps, completing step 0 raises the index to 1 and starts step
    /// 1, and so on. Completing step 2 raises it to 3, so no step starts and the notification below
    /// is sent.
    /// </summary>
    public void OnAnimationCompleted()
    {
        if (loopType == iTween.LoopType.none)
        {
            this.mAnimCount++;
        }
        // When loopType is not none the index stays put, the same step restarts and execution
        // falls through to the notification.
        if (this.mAnimCount < targetStatus.Length)
        {
            StartTween();
            if (loopType == iTween.LoopType.none)
            {
                return;
            }
        }
        if (targetObject == null || methodName == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(this.methodName))
        {
            this.targetObject.SendMessage(this.methodName);
        }
    }

    /// <summary>
    /// Tween始動
    /// </summary>
    void StartTween()
    {
        // Two tweens share time, easing and loop type: a ValueTo fading alpha from the sprite's
        // current value, and a MoveTo. Only the MoveTo carries the completion callback, so step
        // chaining follows the movement.
        Hashtable args = new Hashtable();

        Hashtable alphaargs = new Hashtable();
        
        args.Add("x",targetStatus[mAnimCount].targetPositions.x * mPositionScale.x);
        args.Add("y",targetStatus[mAnimCount].targetPositions.y * mPositionScale.y);
        alphaargs.Add("from", sprite.color.a);
        alphaargs.Add("to", targetStatus[mAnimCount].lastAlpha);
        args.Add("time",targetStatus[mAnimCount].moveTimes);
        alphaargs.Add("time", targetStatus[mAnimCount].moveTimes);
        args.Add("easetype",this.easeType);
        args.Add("looptype",this.loopType);
        alphaargs.Add("easetype",this.easeType);
        alphaargs.Add("looptype",this.loopType);
        alphaargs.Add("onupdate","OnAnimationUpdateAlpha");
        args.Add("oncomplete","OnAnimationCompleted");

        iTween.ValueTo(this.gameObject,alphaargs);
        iTween.MoveTo(this.gameObject,args);
    }

    /// <summary>
    /// Tween始動2
    /// </summary>
    void StartTween2()
    {
        // Same as StartTween except that completion goes to OnAnimationCompleted2.
        Hashtable args = new Hashtable();
        Hashtable alphaargs = new Hashtable();
        args.Add("x", targetStatus[mAnimCount].targetPositions.x * mPositionScale.x);
        args.Add("y", targetStatus[mAnimCount].targetPositions.y * mPositionScale.y);
        alphaargs.Add("from", sprite.color.a);
        alphaargs.Add("to", targetStatus[mAnimCount].lastAlpha);
        args.Add("time", targetStatus[mAnimCount].moveTimes);
        alphaargs.Add("time", targetStatus[mAnimCount].moveTimes);
        args.Add("easetype", this.easeType);
        args.Add("looptype", this.loopType);
        alphaargs.Add("easetype", this.easeType);
        alphaargs.Add("looptype", this.loopType);
        alphaargs.Add("onupdate", "OnAnimationUpdateAlpha");
        args.Add("oncomplete", "OnAnimationCompleted2");
        iTween.ValueTo(this.gameObject, alphaargs);
        iTween.MoveTo(this.gameObject, args);
    }

    public void OnAnimationCompleted2()
    {
        if (loopType == iTween.LoopType.none)
        {
            this.mAnimCount++;
        }
        if (this.mAnimCount < targetStatus.Length)
        {
            StartTween2();
            if (loopType == iTween.LoopType.none)
            {
                return;
            }
        }
        // With Loop set and loopType none, finishing the last step resets the index and starts
        // step 0 again. The notification below still runs, so the target is told once per
        // completed cycle.
        if (mAnimCount >= targetStatus.Length && loopStatus == LoopType.Loop)
        {
            this.mAnimCount = 0;
            StartTween2();
        }
        if (targetObject == null || methodName == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(this.methodName))
        {
            this.targetObject.SendMessage(this.methodName);
        }
    }

    public void OnAnimationUpdateAlpha(float value)
    {
        // Color is a struct, so it is copied, changed and assigned back for the sprite to get the
        // new alpha.
        Color col = sprite.color;
        col.a = value;
        sprite.color = col;
    }

    /// <summary>
    /// 任意のTweenを停止
    /// </summary>
    public void StopTween()
    {
        // Stop is called only when an iTween component is on this object.
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            iTween.Stop(this.gameObject);
        }
    }

    /// <summary>
    /// ポーズする
    /// </summary>
    public void PauseTween()
    {
        // Unlike StopTween, this passes no gameObject.
        iTween.Pause();
    }

    /// <summary>
    /// ポーズしていたTweenを再開
    /// </summary>
    public void ResumeTween()
    {
        iTween.Resume();
    }

    /// <summary>
    /// 開始位置に戻す
    /// </summary>
    public void ResetPosition()
    {
        this.transform.position = startPosition;
    }

    public void SetTargetPos(Vector2 val)
    {
        targetStatus[0].targetPositions = val;
    }

    public void SetTargetPos(Vector3 val)
    {
        // The Vector3 converts to Vector2, dropping z; only step 0 changes.
        targetStatus[0].targetPositions = val;
    }

    public void SetMoveTime(float val)
    {
        targetStatus[0].moveTimes = val;
    }

    public string MethodName
    {
        set { methodName = value; }
    }

    public GameObject TargetObject
    {
        set { targetObject = value; }
    }

    public void SetAnimCount(int val)
    {
        // Every start method resets the index to 0, so this value matters only to the next
        // completion handler call.
        mAnimCount = val;
    }

    public void StartPosition(Vector3 val)
    {
        // Before the first start, CheckStarted overwrites this with the current position.
        startPosition = val;
    }
}
