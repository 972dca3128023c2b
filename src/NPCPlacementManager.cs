/*
 * Places each child NPC of this object at named placement points under the course's placement
 * table, then periodically relocates them out of the player's sight. Start assigns each child a
 * distinct random point index, InitPlacement copies those points' position and rotation on the
 * first Update, and later Updates run MovePlacement. Each NPC has its own timer in mCompTimer;
 * once it reaches NextPositionTimer seconds, a new free point is drawn and the move is applied
 * only if the current position and the target pass the view-angle and distance checks, after which
 * the timer resets whether or not the NPC moved.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCPlacementManager : MonoBehaviour
{
	/// <summary>
	/// Pairs an NPC object with the index of the placement point it occupies; since it is a struct
	/// kept in a List, changing UseIndex needs a copy written back, as MovePlacement does.
	/// </summary>
	public struct NpcInfo
	{
		public GameObject NpcGameObject;
		public int UseIndex;
	}
	
	enum Phase
	{
		GameInit,
		Update
	}
	
	private Phase mPhase;
	private Transform mNpcPlaceTblTrans;
	private Transform mTargetTransform;
	private string mTargetName;
	private int mChildCount;
	public List <NpcInfo> mNpcInfo;
	public float[] mCompTimer;
	
	private const float ViewAngle = 70.0f;
	private const float UnmovableDist = 50.0f;
	private const int LoopMaxNum = 100;
	/// <summary>
	/// Seconds each NPC waits between relocation attempts.
	/// </summary>
	public float NextPositionTimer = 60.0f;
	
	void Start ()
	{
		// Init list
		mNpcInfo = new List <NpcInfo>();
		
		mNpcPlaceTblTrans = GameManager.Instance.getNpcPlaceTable().transform;
		if (mNpcPlaceTblTrans)
		{
			mChildCount = mNpcPlaceTblTrans.childCount;
		}
		
		bool firstFlg = true;
		// The struct is reused for every child; Add stores a copy, so later changes to info don't
		// alter entries already in the list.
		NpcInfo info;
		info = new NpcInfo();
		
		// Init Npc Local Data.
		foreach (Transform child in transform)
		{
			info.NpcGameObject = child.gameObject;
			
			if (firstFlg)
			{
				// The first NPC needs no collision check because the list is still empty.
				info.UseIndex = Random.Range (0,mChildCount-1);
				firstFlg = false;
			}
			else
			{
				// Choice next NPC position.
				
				int NxPos = -1;
				
				// Draws up to LoopMaxNum times, rejecting any index already held by an NPC added
				// earlier.
				for (int i = 0;i < LoopMaxNum;i++)
				{
					bool exists = false;
					NxPos = Random.Range(0,mChildCount-1);
					
					for (int j = 0;j < mNpcInfo.Count;j++)
					{
						if (NxPos == mNpcInfo[j].UseIndex)
						{
							exists = true;
						}
					}
					
					if (exists) continue;
					
					info.UseIndex = NxPos;
					break;
				}
			}
			mNpcInfo.Add(info);
		}

		// One timer per NPC, starting at zero, so the first relocation attempt comes after
		// NextPositionTimer seconds.
		mCompTimer = new float[mNpcInfo.Count];
	}
	
	
	//================================================================
	// Name        : InitPlacement
	// Description : 初期配置を行う
	//================================================================
	void InitPlacement()
	{
		// NPCの配置
		for (int i = 0; i < mNpcInfo.Count; i++)
		{
			// Point names are the prefix followed by the index; for example, index 3 looks up the
			// child named PlacementTransform_3.
			mTargetName = "PlacementTransform_";
			mTargetName += mNpcInfo[i].UseIndex.ToString();
			
			mTargetTransform = mNpcPlaceTblTrans.Find(mTargetName).transform;
			
			mNpcInfo[i].NpcGameObject.transform.position = mTargetTransform.position;
			mNpcInfo[i].NpcGameObject.transform.rotation = mTargetTransform.rotation;
		}
		
		// Switching phase makes the next Update run MovePlacement instead, so initial placement
		// happens once.
		mPhase = Phase.Update;
	}
	
	
	//================================================================
	// Name        : MovePlacement
	// Description : 移動配置を行う
	//================================================================
	void MovePlacement ()
	{
		for (int i = 0;i < mNpcInfo.Count;i++)
		{
			// With NextPositionTimer at 60, an NPC is checked once its timer reaches 60 seconds,
			// then starts over.
			if (mCompTimer[i] >= NextPositionTimer)
			{
				var yourPlayer = PlayerManager.Instance.Player;
				
				// Choice next NPC position.
				int NxPos = -1;
				for (int j = 0;j < LoopMaxNum;j++)
				{
					bool exists = false;
					NxPos = Random.Range (0,mChildCount-1);
					
					for (int k = 0;k < mNpcInfo.Count;k++)
					{
						if (NxPos == mNpcInfo[k].UseIndex)
						{
							exists = true;
						}
					}
					
					if (exists) continue;
					break;
				}
				
				// Init bool
				bool moveFlag = false;
				
				// Move target NPC
				mTargetName = "PlacementTransform_";
				mTargetName += NxPos.ToString();
				
				mTargetTransform = mNpcPlaceTblTrans.Find(mTargetName).transform;
				
				
				//---------- Logic -----------
				
				if (Vector3.Angle(mNpcInfo[i].NpcGameObject.transform.position - yourPlayer.transform.position,yourPlayer.transform.forward) <= ViewAngle)
				{
					Singleton<DebugManager>.Instance.DebugLog("移動先が視野角に入っていたので移動しませんでした。");
				}
				else
				{
					// Only NPCs at least 100 units from the player may move; a target 300 or more
					// units away is taken without further checks, otherwise it must be out of view
					// and at least UnmovableDist (50) from the player.
					if (Vector3.Distance (mNpcInfo[i].NpcGameObject.transform.position,yourPlayer.transform.position) >= 100.0f)
					{
						// まずは、この時点で遠すぎる場合
						if (Vector3.Distance (mTargetTransform.position,yourPlayer.transform.position) >= 300.0f)
						{
							mNpcInfo[i].NpcGameObject.transform.position = mTargetTransform.position;
							mNpcInfo[i].NpcGameObject.transform.rotation = mTargetTransform.rotation;
							moveFlag = true;
							Singleton<DebugManager>.Instance.DebugLog("無条件移動を行いました。");
						}
						else
						{
							// 次の座標が見切れているかどうか
							if (!(Vector3.Angle(mTargetTransform.position - yourPlayer.transform.position,yourPlayer.transform.forward) <= ViewAngle))
							{
								float dist = Vector3.Distance(mTargetTransform.position,yourPlayer.transform.position);
								// 座標が十分近いかどうか
								if (dist >= UnmovableDist)
								{
									mNpcInfo[i].NpcGameObject.transform.position = mTargetTransform.position;
									mNpcInfo[i].NpcGameObject.transform.rotation = mTargetTransform.rotation;
									moveFlag = true;
									Singleton<DebugManager>.Instance.DebugLog("視野角に入っていなかったので移動を行いました。");
								}
								else
								{
									Singleton<DebugManager>.Instance.DebugLog("距離が近すぎるので移動しませんでした。");
								}
							}
							else
							{
								Singleton<DebugManager>.Instance.DebugLog("新しい移動先が視野角に入っていたので移動を行いませんでした。");
							}
						}
					}
					else
					{
						Singleton<DebugManager>.Instance.DebugLog("現在座標とプレイヤーの距離が近すぎるので移動を行いませんでした。");
					}
				}
				
				//----------- Logic -----------
				
				// Move succeed!
				if (moveFlag)
				{
					// Renew local data.
					NpcInfo newInfo = mNpcInfo[i];
					// UseIndex changes only after a real move, so the point stays reserved for
					// this NPC in later draws.
					newInfo.UseIndex = NxPos;
					mNpcInfo[i] = newInfo;
				}
				
				// Move over. reset.
				mCompTimer[i] = 0.0f;
			}
			// Time is added right after a reset too, so the next cycle starts at one frame's delta
			// rather than zero.
			mCompTimer[i] += Time.deltaTime;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// mPhase starts at GameInit, the enum's default value, so the first frame places every
		// NPC.
		switch(mPhase)
		{
		case Phase.GameInit:
			InitPlacement();
			break;
			
		case Phase.Update:
			MovePlacement();
			break;
		}
	}
}
