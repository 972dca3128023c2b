/*
 * On Mission and VS stages only, decides at Awake which child school becomes the boss school on
 * boss missions. Awake collects every child SchoolController and loads the player info asset. For
 * a boss mission, it keeps the schools whose added fish types include the first mission target and
 * whose XZ position passes Utility.GetCircleToPointCollision against the player's XZ position,
 * using half the first tackle's cast length. One of those schools, picked uniformly, gets
 * IsBossActive set; if none qualifies, no boss is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageFishGeneration : MonoBehaviour {

    private SchoolController[] mFishPoint;
    private PlayerInfoData mPlayerInfoData;

	// Use this for initialization
    void Awake()
    {
        if (
            (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Mission
            && Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.VS)
            )
        {
            return;
        }

        mFishPoint = GetComponentsInChildren<SchoolController>();
        mPlayerInfoData = Resources.Load("Data/PlayerInfo") as PlayerInfoData;

        MissionFishChangeActive();
    }

    private void MissionFishChangeActive()
    {
        MissionInfoTbl.MissionInfo pMissionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
        switch (pMissionInfo.conditionType)
        {
            //ボスFishを発生させる判定が必要
            case GameManager.ConditionType.BossMission:
                {
                    CreateBossMissionFish();
                }
                break;
            default:
                break;
        }

        // The school list is only needed during Awake, so it is cleared after use.
        mFishPoint = null;
    }

    private void CreateBossMissionFish()
    {
        //ボスが存在しているかどうか
        List<SchoolController> mBossFishPoint = new List<SchoolController>();

        MissionInfoTbl.MissionInfo pMissionInfo = Singleton<GameManager>.Instance.GetMissionInformation;

        for (int i = 0; i < mFishPoint.Length; ++i)
        {
            Vector2 _Pos1 = new Vector2();
            _Pos1.x = Singleton<PlayerManager>.Instance.Player.transform.position.x;
            _Pos1.y = Singleton<PlayerManager>.Instance.Player.transform.position.z;


            Vector2 _Pos2 = new Vector2();
            _Pos2.x = mFishPoint[i].transform.position.x;
            _Pos2.y = mFishPoint[i].transform.position.z;

            bool mIsTargetFish = false;

            // The school's added fish types must already be set when this runs.
            for (int j = 0; j < mFishPoint[i].getAddFishType().Length; ++j)
            {
                if (mFishPoint[i].getAddFishType()[j] == pMissionInfo.targetFishName[0])
                {
                    mIsTargetFish = true;
                    break;
                }
            }

            //ターゲット魚を含んでいないなら続行
            if (!mIsTargetFish)
            {
                continue;
            }

            bool _workDis1 = Utility.GetCircleToPointCollision(_Pos1, _Pos2, mPlayerInfoData.TackleStatus[0].CastLength /2);

            if (_workDis1)
            {
                mBossFishPoint.Add(mFishPoint[i]);
            }

        }

        if (mBossFishPoint.Count > 0)
        {
            // The upper bound is the list count, so the roll is used directly as a list index.
            int _fishNum = Utility.Random(0, mBossFishPoint.Count);

            mBossFishPoint[_fishNum].IsBossActive = true;
        }

        mBossFishPoint.Clear();
        mBossFishPoint = null;
    }
}
