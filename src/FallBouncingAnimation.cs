/*
 * Moves this object through a chain of target positions, each scaled per axis by mPositionScale
 * and reached over the matching moveTimes entry, then sends methodName to targetObject. The three
 * StartAnimation overloads record or restore the start position through CheckStarted, and every
 * start method resets the step index and scale before launching a MoveTo. The StartTween path
 * advances through the steps on each completion. The StartTween2 path, used by the parameterless
 * StartAnimation, plays only the step at the current index and then notifies.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 落とし動作用
/// </summary>
public class FallBouncingAnimation : MonoBehaviour {

    //アニメーション基本情報
    [SerializeField]
    private Vector2[] targetPositions;//目標となるスクリーン座標
    /// <summary>
    /// Indexed in step with targetPositions by mAnimCount, so it must be at least as long as the
    /// steps that run.
    /// </summary>
    [SerializeField]
    private float[] moveTimes;//目標となるスクリーン座標まで移動する時間
    [SerializeField]
    private iTween.EaseType easeType;
    [SerializeField]
    private GameObject targetObject;//完了時のメソッド受け取るゲームオブジェクト
    [SerializeField]
    private string methodName;//完了時に呼び出すメソッド名
    /// <summary>
    /// When not none, OnAnimationCompleted replays the current step instead of advancing.
    /// </summary>
    [SerializeField]
    private iTween.LoopType loopType;
    private int mAnimCount;//何番目のアニメーションか
    /// <summary>
    /// Multiplies each target per axis: target (40, 80) with scale (2, 0.5) moves to (80, 40).
    /// </summary>
    private Vector2 mPositionScale;//位置とスケールを合わせたもの
    private bool started = false;
    private Vector3 startPosition;


    void Awake()
    {
        mPositionScale = Vector2.one;
    }

    /// <summary>
    /// The first call disables AutoScaleSpriteXY scaling if that component is present and stores
    /// the current position. Later calls return the object to that stored position.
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

            startPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);


            started = true;
        }
        else
        {
            ResetPosition();
        }
    }

    /// <summary>
    /// 浮遊アニメーション開始（スケール補正無し）
    /// </summary>
    public void StartAnimation()
    {
        CheckStarted();

        //各ステータスのリセット
        this.mAnimCount = 0;
        mPositionScale = new Vector2(1f, 1f);
        // Goes through StartTween2, so only targetPositions[0] plays before the notification.
        StartTween2();
    }

    /// <summary>
    /// 浮遊アニメーション開始（任意のスケールで補正）
    /// </summary>
    public void StartAnimation(Vector2 scale)
    {
        CheckStarted();

        //各ステータスのリセット
        this.mAnimCount = 0;
        mPositionScale = scale;
        StartTween();
    }

    /// <summary>
    /// Stops running tweens on this object first. The given loop type is kept for later starts.
    /// </summary>
    public void StartAnimation(iTween.LoopType type,Vector2 scale)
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
        // Requires an AutoScaleSprite on this object and skips CheckStarted, so the position is
        // not recorded or reset.
        AutoScaleSprite bg = this.gameObject.GetComponent<AutoScaleSprite>();

        //各ステータスのリセット
        this.mAnimCount = 0;
        bg.Scaling(false);
        mPositionScale = bg.Scale;
        StartTween();
    }

    /// <summary>
    /// 浮遊アニメーション開始(スケール補正AutoScaleSpriteXY使用)
    /// </summary>
    public void StartAnimationAutoScaleXY()
    {
        // Also skips CheckStarted: it turns off AutoScaleSpriteXY scaling itself and starts the
        // tween at once.
        AutoScaleSpriteXY bg = 
            this.gameObject.GetComponent<AutoScaleSpriteXY>();

        //各ステータスのリセット
        this.mAnimCount = 0;
        bg.Scaling(false);
        mPositionScale = bg.Scale;
        StartTween();
    }

    /// <summary>
    /// With loopType none and two steps, the first completion moves the index to 1 and starts that
    /// step. The second completion moves it to 2 and falls through to the notification.
    /// </summary>
    public void OnAnimationCompleted()
    {
        if (loopType == iTween.LoopType.none)
        {
            this.mAnimCount++;
        }
        if (this.mAnimCount < targetPositions.Length)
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
        // Requires mAnimCount to be a valid index into both targetPositions and moveTimes.
        Hashtable args = new Hashtable();
        args.Add("x",targetPositions[mAnimCount].x * mPositionScale.x);
        args.Add("y",targetPositions[mAnimCount].y * mPositionScale.y);
        args.Add("time",moveTimes[mAnimCount]);
        args.Add("easetype",this.easeType);
        args.Add("looptype",this.loopType);
        args.Add("oncomplete","OnAnimationCompleted");
        iTween.MoveTo(this.gameObject, args);
    }

    /// <summary>
    /// Tween始動2
    /// </summary>
    void StartTween2()
    {
        Hashtable args = new Hashtable();
        args.Add("x", targetPositions[mAnimCount].x * mPositionScale.x);
        args.Add("y", targetPositions[mAnimCount].y * mPositionScale.y);
        args.Add("time", moveTimes[mAnimCount]);
        args.Add("easetype", this.easeType);
        args.Add("looptype", this.loopType);
        args.Add("oncomplete","OnAnimationCompleted2");
        iTween.MoveTo(this.gameObject, args);
    }

    /// <summary>
    /// Neither advances mAnimCount nor starts another tween, so this path ends after one step.
    /// </summary>
    public void OnAnimationCompleted2()
    {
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
    /// 任意のTweenを停止
    /// </summary>
    public void StopTween()
    {
        iTween tween = this.gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            // Reached only when an iTween component exists on this object.
            iTween.Stop(this.gameObject);
        }
    }

    /// <summary>
    /// ポーズする
    /// </summary>
    public void PauseTween()
    {
        // No gameObject is passed here, unlike StopTween.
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
        targetPositions[0] = val;
    }

    public void SetTargetPos(Vector3 val)
    {
        // Implicit conversion to Vector2 drops z; only the first step changes.
        targetPositions[0] = val;
    }

    public void SetMoveTime(float val)
    {
        moveTimes[0] = val;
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
        // Start methods reset this to 0, so it only shapes the next OnAnimationCompleted call.
        mAnimCount = val;
    }

    public void StartPosition(Vector3 val)
    {
        // Overwritten by CheckStarted if no start has happened yet.
        startPosition = val;
    }

}
