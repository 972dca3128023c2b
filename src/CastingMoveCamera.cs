/*
 * Moves a camera through phases after a cast: it starts at the casting camera's pose, eases toward
 * m_LureTop, then trails m_LureTranslate once that lure gets far enough away. PhaseInit restarts
 * the sequence from Init.
 */
using System;
using UnityEngine;

// キャスティングの引きカメラ
public class CastingMoveCamera : CameraBase
{

	#region Enum
	//============================================================
	// Enum.
	//============================================================
    public enum Phase
    {
        Wait,
        Init,
        Alignment,
        Move,
    }

	#endregion

	#region Variables
	//============================================================
	// Variables
	//============================================================
	public Transform m_LureTop;
	public Transform m_CastingCamera;
	public Transform m_LureTranslate;

	public float AlignmentSpeed = 2.0f;
	public float MoveSpeed = 10.0f;
	public float MoveDist = 3.0f;
	
	private Phase mPhase = Phase.Init;
	private float mTimer;
	private bool isPursuit;

	#endregion

	#region Function
	//============================================================
	// Function.
	//============================================================

	// 初期化
	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterCastingMoveCamera( this );
	}

	// 更新
	void Update()
	{
    }

	// 以降更新
    void LateUpdate()
    {
        switch( mPhase )
        {
            case Phase.Wait:
                // Wait leaves the camera untouched.
                return;

            case Phase.Init:
                transform.position = m_CastingCamera.position;
                transform.rotation = m_CastingCamera.rotation;
                // Takes the casting camera's pose for one frame before aligning.
                mPhase = Phase.Alignment;
                break;
            case Phase.Alignment:
                Vector3 tmp = m_LureTop.position - transform.position;
                // Closes AlignmentSpeed*deltaTime of the gap each frame, e.g. 2*0.02 = 4%, so the
                // approach slows near m_LureTop and Move starts within 0.1 units.
                transform.position += tmp * AlignmentSpeed * Time.deltaTime;
				
                if(Vector3.Distance(m_LureTop.transform.position,transform.position) <= 0.1f )
                {
                    mPhase = Phase.Move;
                }
                break;

            case Phase.Move:
                
				if(Vector3.Distance(m_LureTranslate.position, transform.position) >= MoveDist )
                {
                    // Once the lure is MoveDist or farther away, pursuit latches on until
                    // PhaseInit, even if the gap later shrinks.
                    isPursuit = true;
                }

                if( isPursuit )
                {
                    var vec = m_LureTranslate.position - transform.position;
                    // Chases at MoveSpeed*deltaTime of the gap per frame, e.g. 10*0.02 = 20%.
                    transform.position += vec * MoveSpeed * Time.deltaTime;
                }
                break;
        }
    }

	// フェーズの初期化
    public override void PhaseInit()
    {
        isPursuit = false;
        mPhase = Phase.Init;
    }

	#endregion
}
