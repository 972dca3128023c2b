/*
 * Moves the player's boat on the horizontal plane. Start places it at the start pose of the
 * current game mode. Each Update reads the virtual pad only while BoatManager reports the casting
 * screen and the player is not retrieving. It eases the speed toward the pad's vertical value,
 * turns with the horizontal value, and moves along the flattened -forward axis. BoatManager calls
 * stop to zero the speed.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのボート。ボート移動中は仮想パッドの縦で進み（前後）、横で向きを変える。
/// ボートの前はモデルの後ろ向き（-forward）。ルアーを投げている間は止まる。
/// </summary>
public class Boat : MonoBehaviour
{
	[SerializeField] private float m_MaxSpeed = 4.0f;		// 最高速度（m/秒）
	[SerializeField] private float m_Accel = 2.0f;			// 加速度（m/秒^2）
	[SerializeField] private float m_TurnSpeed = 45.0f;		// 旋回速度（度/秒）
	[SerializeField] private float m_PadDeadZone = 0.1f;	// パッドの遊び

	/// <summary>
	/// This is a signed speed: positive moves toward the bow (-forward) and negative backs up.
	/// </summary>
	private float mSpeed = 0.0f;

	void Start()
	{
		SetStartPosition();
	}

	/// <summary>
	/// モードの設定の開始位置と向きに置く（設定が無ければシーンのまま）
	/// </summary>
	private void SetStartPosition()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		Vector3 position = Vector3.zero;
		float rotationY = transform.eulerAngles.y;
		switch (gm.GameStatus)
		{
		case GameManager.GameStatusNum.FreeFishing:
			position = gm.GetFreeFishingInfo().initPosition;
			rotationY = gm.GetFreeFishingInfo().initRotation.y;
			break;
		case GameManager.GameStatusNum.Mission:
		case GameManager.GameStatusNum.VS:
			position = new Vector3(gm.GetMissionInformation.postionX, 0.0f, gm.GetMissionInformation.postionZ);
			rotationY = gm.GetMissionInformation.rotationY;
			break;
		case GameManager.GameStatusNum.Tournament:
			position = gm.TournamentInitPos;
			rotationY = gm.TournamentInitRotation.y;
			break;
		case GameManager.GameStatusNum.Tutorial:
			TutorialInitTbl.TutorialInit init = gm.TutorialInit.getTutorialInit();
			position = new Vector3(init.InitPlayerPosX, 0.0f, init.InitPlayerPosZ);
			rotationY = init.InitPlayerAnzleY;
			break;
		default:
			return;
		}
		// A zero position counts as no setting, so the scene pose is kept, rotation included.
		if (position == Vector3.zero) return;

		// Only X and Z come from the settings; the boat keeps its scene height.
		position.y = transform.position.y;
		transform.position = position;
		transform.eulerAngles = new Vector3(0.0f, rotationY, 0.0f);
	}

	void Update()
	{
		float dt = Time.deltaTime;
		float axisX = 0.0f;
		float axisY = 0.0f;

		// キャスティング画面（ルアーを投げる前）でパッドが出ている間だけパッドで動かす
		bool canMove = Singleton<VirtualPad>.IsAlive && Singleton<VirtualPad>.Instance.gameObject.activeInHierarchy &&
			Singleton<BoatManager>.Instance.IsCasting && !Singleton<PlayerManager>.Instance.IsRetrieve;
		if (canMove)
		{
			axisX = Singleton<VirtualPad>.Instance.getAxisX();
			axisY = Singleton<VirtualPad>.Instance.getAxisY();
			if (Mathf.Abs(axisX) < m_PadDeadZone) axisX = 0.0f;
			if (Mathf.Abs(axisY) < m_PadDeadZone) axisY = 0.0f;
		}

		// 目標の速度へ加速・減速
		float target = Mathf.Clamp(axisY, -1.0f, 1.0f) * m_MaxSpeed;
		// Speed changes by at most m_Accel per second. With the defaults, a full push from rest
		// reaches 4 m/s after 2 s, and letting go brakes back to 0 at the same rate.
		mSpeed = Mathf.MoveTowards(mSpeed, target, m_Accel * dt);

		if (axisX != 0.0f)
		{
			transform.Rotate(0.0f, Mathf.Clamp(axisX, -1.0f, 1.0f) * m_TurnSpeed * dt, 0.0f);
		}
		if (mSpeed != 0.0f)
		{
			Vector3 forward = -transform.forward;
			// Flattening stops a tilted model from climbing or sinking, and normalizing keeps the
			// travel speed exact.
			forward.y = 0.0f;
			transform.position += forward.normalized * mSpeed * dt;
		}
	}

	/// <summary>
	/// 止める
	/// </summary>
	public void stop()
	{
		mSpeed = 0.0f;
	}

	/// <summary>
	/// 今の速さ（m/秒）
	/// </summary>
	public float getSpeed
	{
		get { return Mathf.Abs(mSpeed); }
	}
}
