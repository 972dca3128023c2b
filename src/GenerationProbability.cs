/*
 * Decides at Awake which target fish a fishing spot spawns and asks its child schools to place
 * them. Awake loads the generation tables, copies spot weights into GameManager in debug mode,
 * then runs SetTargetFish. SetTargetFish adjusts the per-species weights for stage conditions and
 * for mission, VS or tournament targets. It then rolls a fish count, picks a species slot per
 * fish, rolls a size for each, and calls SetFishScaleNum on the child SchoolController named after
 * that species. The first school found picks a base position that every later fish of this spot
 * reuses, exposed through BasePosition.
 */
using UnityEngine;

public class GenerationProbability : MonoBehaviour
{
    const int SeasonNum = 4;

    [Tooltip("魚配置用深さ")]
    [SerializeField]
    FishInitPositionDepth mFishInitPositionDepth;

    private InitFishingPointExcelData mData;
    private InitFishingPointFishSizeExcelData mFishSizeData;

    /// <summary>
    /// Weights for the fish count: entry i stands for i + 1 fish, and no passing entry means the
    /// spot spawns nothing.
    /// </summary>
    [SerializeField]
    [Header("そのスポットで出現する魚の数確率 設定されている層で決める")]
    public int[] mSpotFishNumProbabilityShallow;
    [SerializeField]
    [Header("対象魚数")]
    public int mSpotTargetFishKindNum;
    [SerializeField]
    [Header("対象魚が二種類になる確率")]
    public int mSpotFishKindNumProbability;
    /// <summary>
    /// Species per slot; mSpotTargetProbability holds the weight for the same slot.
    /// </summary>
    [SerializeField]
    [Header("対象魚種類番号")]
    public FishManager.FishType[] mSpotTargetFishKind;
    [SerializeField, Header("対象魚出現確率")]
    public int[] mSpotTargetProbability;
    [SerializeField]
    [Header("外道魚出現確率 設定されている層で決める")]
    public int[] mSpotNonTargetFishNumProbabilityShallow;
    [SerializeField,Header("ターゲットが1匹の時")]
    public int[] mSpotNonTargetFishNumProbability;
    [SerializeField, Header("ターゲットが2匹以上の時")]
    public int[] mSpotNonTargetFishNumProbability2;
    [SerializeField, Header("外道種類数")]
    public int mSpotNonTargetFishKindNum;
    [SerializeField]
    [Header("外道種類番号")]
    public FishManager.FishType[] mSpotNonTargetFishKind;
    [SerializeField, Header("外道魚出現確率")]
    public int[] mSpotNonTargetProbability;
    [SerializeField, Header("魚が出現する範囲")]
    public float mArea = 6;
    /// <summary>
    /// Cumulative percentages per size index read by getFiahSize; when the assist is active this
    /// field is replaced and stays replaced for later calls.
    /// </summary>
    [SerializeField, Header("そのスポットで出現する魚のサイズ")]
    public float[] mSpotFishSizeProbability;
    [Header("チュートリアル用魚設定フラグ")]
    [SerializeField]
    public bool mTutorialForcedFish;

    [Header("魚を集める時のオブジェクトを使うフラグ")]
    [SerializeField]
    bool isFishSumally;

    /// <summary>
    /// Stays -1 until SetTargetFish rolls a count of at least one.
    /// </summary>
    private int mMakeTargetFishNum = -1;
    private Vector3 mBasePosition = new Vector3(0, 0, 0);
    /// <summary>
    /// Set once the first school has chosen mBasePosition, so every fish of this spot shares that
    /// one position.
    /// </summary>
    private bool mInitBasePosition = false;

    int procGroupNum;
    /// <summary>
    /// Chosen slot index into mSpotTargetFishKind for each fish, filled by SetTargetFish.
    /// </summary>
    private int[] Fishkinds;

    private FishGenerationExcelData mFishGenerationInfo;

    [System.NonSerialized]
    public bool IsBossActive = false;

    private enum FishInitPositionDepth
    {
        shallow,
        deep,
        other,

        num,
    }

    // Use this for initialization
    void Awake()
    {
        // The spot's tutorial flag is pushed to GameManager before anything is generated.
        Singleton<GameManager>.Instance.TutorialForcedFishFlag = mTutorialForcedFish;

        gameObject.SetActive(true);

        // Each spot counts itself in once at Awake.
        Singleton<GameManager>.Instance.CountFishingPointNum++;

        mData = Resources.Load<InitFishingPointExcelData>("Data/InitFishingPointExcelData");
        mFishSizeData = Resources.Load<InitFishingPointFishSizeExcelData>("Data/InitFishPointFishSize");

        mFishGenerationInfo = Resources.Load<FishGenerationExcelData>("Data/FishGenerationInfo");

        float _workProbablity = 0;
        int _pinNum = 1;

        procGroupNum = 1;

        //デバックなら個別で設定魚を決める
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            // For each free-map slot i, finds the spot slot j holding the same species and stores
            // its weight as the average for i; mSpotTargetFishKind and mSpotTargetProbability must
            // be at least as long as the map's FishType array.
            for (int i = 0; i < Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType.Length; ++i)
            {
                for (int j = 0; j < Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType.Length; ++j)
                {
                    if (mSpotTargetFishKind[j] == Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType[i])
                    {
                        Singleton<GameManager>.Instance.SetFishCreateAverage(i, mSpotTargetProbability[j]);
                        break;
                    }
                }
            }
            
            Singleton<GameManager>.Instance.SetFishPointCount();
        }

        //対象魚を決める
        bool pEnemiesAppearanceFlag = SetTargetFish();

        // In tutorial-forced mode only target fish are set.
        if (!mTutorialForcedFish)
        {
            //外道魚を決める
            SetNonTargetFish(pEnemiesAppearanceFlag);
        }
    }

    void ActiveFishPoint()
    {
        Singleton<GameManager>.Instance.CountFishingPointNum++;
    }

    /// <summary>
    /// Returns false when no fish are rolled or a species' child school is missing, and true after
    /// all fish are placed; weights in mSpotTargetProbability are changed in place, so a second
    /// call starts from the adjusted values.
    /// </summary>
    public bool SetTargetFish()
    {
        //コースとシーズン取得
        int _course = (int)Singleton<GameManager>.Instance.getCourseType();
        int _season = (int)Singleton<GameManager>.Instance.getSeason();

        //魚の生成確率、補正かけたり
        for (int kindnum = 0; kindnum < mSpotTargetProbability.Length; ++kindnum)
        {
            // Zero-weight slots stay zero and never spawn.
            if (mSpotTargetProbability[kindnum] == 0)
            {
                continue;
            }

            //魚の生成確率で
            for (int fishnumdb = 0; fishnumdb < mFishGenerationInfo.FishConditionGenerationRate.Length; ++fishnumdb)
            {
                //魚の種類丁度かどうか
                if (mSpotTargetFishKind[kindnum] == (FishManager.FishType)fishnumdb)
                {
                    // The condition table is indexed by FishType value, so the matching row
                    // rescales the weight using the game end time and weather.
                    mSpotTargetProbability[kindnum] = mFishGenerationInfo.FishConditionGenerationRate[fishnumdb].GetStageGenerationRate(mSpotTargetProbability[kindnum], Singleton<GameManager>.Instance.GetEndTime(), Singleton<GameManager>.Instance.getWeather());
                    break;
                }
            }
        }

        int fishnum1 = 0, fishnum2 = 0, numfishnum = 0, fishnumBit = 0, assistCount = 0;
        //ミッションか、VSならばターゲット魚の確率を上げる
        MissionInfoTbl.MissionInfo _Info = Singleton<GameManager>.Instance.GetMissionInformation;
        float rate = 1;
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
                   Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
        {
            if (_Info.targetFishName[0] != FishManager.FishType.Any)
            {
                GameManager.CourseType course = Singleton<GameManager>.Instance.getCourseType();
                float targetNum = _Info.targetFishName.Length;
                //　一番大きい値を見る
                fishnum1 = mSpotTargetProbability[0];
                for (int maxnum = 0; maxnum < mSpotTargetProbability.Length; ++maxnum)
                {
                    //大きい値見つかったら Indexも保存
                    if (fishnum1 < mSpotTargetProbability[maxnum])
                    {
                        fishnum1 = mSpotTargetProbability[maxnum];
                        fishnum2 = maxnum;
                    }

                    for (int i = 0; i < _Info.targetFishName.Length; ++i)
                    {
                        //出現する魚中にターゲットがいるかどうか
                        if (mSpotTargetFishKind[maxnum] == _Info.targetFishName[i])
                        {
                            numfishnum = mSpotTargetProbability[maxnum];
                            // Bit maxnum marks slots whose species is a mission target.
                            fishnumBit |= (1 << maxnum);
                            //再生するカウント
                            assistCount |= (1 << maxnum);
                            rate = Singleton<DefineTable>.Instance.FishParame.GetGeneratedNumberRate((int)course, Singleton<GameManager>.Instance.MissionNum);
                        }

                    }
                }
                // Target slots share AssistCreateProbability over the number of target names
                // (truncated), and other non-zero slots share it over the remaining slot count
                // (rounded up). Example: 90, 2 targets, 5 slots gives 45 per target slot and
                // ceil(90/3) = 30 per other slot.
                for (int maxnum = 0; maxnum < mSpotTargetProbability.Length; ++maxnum)
                {
                    if ((fishnumBit & (1 << maxnum)) != 0)
                    {
                        mSpotTargetProbability[maxnum] = (int)(Singleton<DefineTable>.Instance.FishParame.AssistCreateProbability / targetNum);
                    }
                    else if (mSpotTargetProbability[maxnum] != 0)
                    {
                        mSpotTargetProbability[maxnum] = Mathf.CeilToInt(Singleton<DefineTable>.Instance.FishParame.AssistCreateProbability / (mSpotTargetProbability.Length - targetNum));
                    }
                }
            }
        }

        //トーナメントならば
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            if (Singleton<GameManager>.Instance.GetTournamentData.target[0] != FishManager.FishType.Any)
            {
                GameManager.CourseType course = Singleton<GameManager>.Instance.GetTournamentData.course;

                //一番大きい値を見る
                fishnum1 = mSpotTargetProbability[0];
                // -1 marks that no slot matches a tournament target. The scan runs over
                // mSpotTargetFishKindNum slots, which must not exceed either array's length.
                fishnumBit = -1;

                for (int maxnum = 0; maxnum < mSpotTargetFishKindNum; ++maxnum)
                {
                    //大きい値見つかったら Indexも保存
                    if (fishnum1 < mSpotTargetProbability[maxnum])
                    {
                        fishnum1 = mSpotTargetProbability[maxnum];
                        fishnum2 = maxnum;
                    }

                    for (int i = 0; i < Singleton<GameManager>.Instance.GetTournamentData.target.Length; ++i)
                    {
                        //出現する魚中にターゲットがいるかどうか
                        if (mSpotTargetFishKind[maxnum] == Singleton<GameManager>.Instance.GetTournamentData.target[i])
                        {
                            numfishnum = mSpotTargetProbability[maxnum];
                            fishnumBit = maxnum;
                            break;
                        }
                    }
                }
                // Swaps the largest weight into the last matched target's slot and writes that
                // target's weight into the old top slot. With no match nothing changes.
                if (fishnumBit >= 0)
                {
                    mSpotTargetProbability[fishnumBit] = fishnum1;
                    mSpotTargetProbability[fishnum2] = numfishnum;
                }
            }
        }

		int _fishNum = Utility.Random(0, 100);

        int mtargetFishNum = 0;

        int r = 0;
        _fishNum = Utility.Random(0, 100);
        // Same running-sum roll as elsewhere: weights {20, 50, 30} with roll 60 give sums 20 then
        // 70, so two fish are made.
        for (int fishcount = 0; fishcount < mSpotFishNumProbabilityShallow.Length; fishcount++)
        {
            r += mSpotFishNumProbabilityShallow[fishcount];

            if (r > _fishNum)
            {
                mtargetFishNum = fishcount + 1;
                break;
            }
        }
        //ならない対策
        if (mTutorialForcedFish && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            // The tutorial always gets three fish.
            mtargetFishNum = 3;
        }

        //一匹もいない
        if (mtargetFishNum == 0)
        {
            return false;
        }

        if (procGroupNum != 0)
        {
            // procGroupNum is set to 1 in Awake, so each spot that rolls fish reports one group
            // and its fish count to GameManager.
            Singleton<GameManager>.Instance.DeepFishGroupAdd();
            Singleton<GameManager>.Instance.DeepFishAdd(mtargetFishNum);
        }

        mMakeTargetFishNum = mtargetFishNum;

        _fishNum = Utility.Random(0, 100);

        int _kindNum = 0;

        // Only counts above one can roll two kinds; the roll passes when
        // mSpotFishKindNumProbability is at least the roll.
        if (mtargetFishNum != 1)
        {
            if (mSpotFishKindNumProbability >= _fishNum)
            {
                _kindNum = 2;
            }
            else
            {
                _kindNum = 1;
            }
        }
        else
        {
            _kindNum = 1;
        }
        _fishNum = Utility.Random(0, 100);

        int __fishNum = -1;
        int work = -1;
        int load = 0;
        Fishkinds = new int[mtargetFishNum];
        bool _hasWeight = false;
        // Without a positive weight the pick loop below could never pick, so it is skipped.
        for (int j = 0; j < mSpotTargetProbability.Length; j++)
        {
            if (mSpotTargetProbability[j] > 0)
            {
                _hasWeight = true;
            }
        }
        // i advances only when a species is picked. The fallback below writes Fishkinds[i] but not
        // i, so the next pass overwrites it. If no weight is above 0 the loop is skipped and every
        // entry stays 0.
        for (int i = 0; _hasWeight && i < mtargetFishNum;)
        {
            // Marks "no pick yet" for the fallback check in this pass.
            Fishkinds[i] = -1;
            for (int j = 0; j < mSpotTargetProbability.Length; j++)
            {
                if (mSpotTargetProbability[j] == 0)
                {
                    continue;
                }
                load += mSpotTargetProbability[j];
                // Unlike the other rolls this test is inclusive. Example: weights {40, 60} and
                // roll 50 give 40 then 100, so slot 1 is picked.
                if (load >= _fishNum)
                {
                    Fishkinds[i] = j;

                    i += 1;
                    // load is only reset on a pick, so a pass that ends without one carries its
                    // sum into the next pass, which then reaches the roll as long as the weights
                    // add up above zero.
                    load = 0;
                    int _hoge = 100 - mSpotTargetProbability[j];
                    // The next roll is drawn below 100 minus the picked weight. After picking a
                    // slot of weight 60, the next roll is below 40.
                    _fishNum = Utility.Random(0, 100 - mSpotTargetProbability[j]);
                    break;
                }
                else
                {
                    //最後まできたなら、なんでもいいから　生成する場合最大値を 
                    if (Fishkinds[i] == -1)
                    {
                        // Reached only on the last slot of a pass with no pick; the heaviest slot
                        // is written as a provisional answer.
                        if (j >= mSpotTargetProbability.Length - 1)
                        {
                            int maxnum = 0;
                            int current = 0;
                            for (int maxloop = 0; maxloop < mSpotTargetProbability.Length; ++maxloop)
                            {
                                if (current < mSpotTargetProbability[maxloop])
                                {
                                    current = mSpotTargetProbability[maxloop];
                                    maxnum = maxloop;
                                }
                            }
                            Fishkinds[i] = maxnum;
                        }
                    }
                }
            }
        }

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
                    Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
        {
            if (_Info.conditionType == GameManager.ConditionType.BossMission)
            {
                // On a boss mission with the boss flag set, the first fish is forced to the slot
                // of the first mission target, searched over mSpotTargetFishKindNum slots.
                if (IsBossActive)
                {
                    for (int i = 0; i < mSpotTargetFishKindNum; ++i)
                    {
                        if (mSpotTargetFishKind[i] == _Info.targetFishName[0])
                        {
                            Fishkinds[0] = i;
                            break;
                        }
                    }
                }                
            }   
        }

        _fishNum = Utility.Random(0, 100);

        int _workFishKind = -1;
        for (int i = 0; i < mtargetFishNum; ++i)
        {
            _workFishKind = Fishkinds[i];

            //テーブルバグ回避
            if (_workFishKind == -1)
            {
                // A -1 entry falls back to slot 0 so the lookup below stays in range.
                _workFishKind = 0;
            }

            int _type = (int)mSpotTargetFishKind[_workFishKind];

            //チュートリアル用で上書き
            if (mTutorialForcedFish && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
            {
                _type = (int)FishManager.FishType.GiantTrevally;
            }
            DebugFishTypeNum(_course, _type);


            //出現の実体オブジェクトを受け取る
            string _KindName = Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[_type];

            Debug.Log("FishSchoolの名前:" + _KindName);
            
            //子から探す
            Transform _FishSchoolTrans = transform.Find(_KindName);

            GameObject _FishSchool = null;
            //存在しないよエラー
            if (_FishSchoolTrans)
            {
                _FishSchool = transform.Find(_KindName).gameObject;
            }
            else
            {
                Debug.LogError("存在しないFishSchoolのオブジェクトです:" + _KindName);
                // Returning here leaves fish placed earlier in this loop in place and skips the
                // rest.
                return false;
            }

            if (_FishSchool != null)
            {
                if (!mInitBasePosition)
                {
                    SchoolController schoolController = _FishSchool.GetComponent<SchoolController>();
                    // The first school found picks the shared base position; later fish reuse it.
                    mBasePosition = schoolController.GetRandomBasePosition();
                    mInitBasePosition = true;
                }

                if (Singleton<DefineTable>.Instance.FishParame.IsAssistActive(Singleton<GameManager>.Instance.PlayerLV))
                {
                    mSpotFishSizeProbability = Singleton<DefineTable>.Instance.FishParame.GetAssistSize(Singleton<GameManager>.Instance.GetMissionInformation.conditionType, _type);
                }

                // Size is rolled from mSpotFishSizeProbability, which may have just been replaced
                // by the assist table.
                SchoolChild.SizeType fishscale = getFiahSize((int)mSpotTargetFishKind[_workFishKind]);

                if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
                       Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
                {
                    //ボス特殊仕様
                    if (IsBossActive &&
                            mSpotTargetFishKind[_workFishKind] == _Info.targetFishName[0])
                    {
                        //出現場所で決める大きさ 大きさ担当
                        SchoolChild.SizeType bossFishScale = SchoolChild.SizeType.Monster;

                            //出現場所を決める魚群の親のメソッド
                        _FishSchool.GetComponent<SchoolController>().SetFishScaleNum(bossFishScale, mBasePosition, mArea, true);
                        // Only one fish becomes the boss; clearing the flag sends later fish of
                        // the same species down the normal path.
                        IsBossActive = false;
                        // Skips the normal placement below, since the boss was already placed at
                        // Monster size with the last argument true.
                        continue;
                    }
                    else if (_Info.conditionType == GameManager.ConditionType.BossMission)
                    {
                        if (fishscale == SchoolChild.SizeType.Monster)
                        {
                            // On boss missions, non-boss fish are capped at Big so only the boss
                            // can be Monster-sized.
                            fishscale = SchoolChild.SizeType.Big;
                        }
                    }
                }

                //チュートリアルは固定で決定するよ
                if (mTutorialForcedFish && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
                {
                    fishscale = SchoolChild.SizeType.Middle;
                }

                //出現場所を決める魚群の親のメソッド
                _FishSchool.GetComponent<SchoolController>().SetFishScaleNum(fishscale, mBasePosition, mArea, false);
            }
            else
            {
                Debug.LogError("GenerationProbability name");
            }
        }
        return true;
        
    }

    void DebugFishTypeNum(int Course,int fishNum)
    {
        int fishnum = 0;
        int fishnum2 = 0;
        for (int i = 0; i < 8; ++i)
        { 
            // Checks the first eight slots of the current course's free-map entry and reports each
            // slot whose species matches to GameManager.StageFishNum.
            if (fishNum == (int)Singleton<GameManager>.Instance.MapExcelData.MapInfo[0].FreeMap[(int)Singleton<GameManager>.Instance.getCourseType()].FishType[i])
            {
                Singleton<GameManager>.Instance.StageFishNum(i);
            }

            // Slot 1 is totalled apart from the other slots, and each total is compared with
            // CountFishingPointNum.
            if (i != 1)
            {
                fishnum += Singleton<GameManager>.Instance.GetStageFishNum(i);
            }
            else
            {
                fishnum2 += Singleton<GameManager>.Instance.GetStageFishNum(i);
            }
        }

        if (fishnum != Singleton<GameManager>.Instance.CountFishingPointNum)
        {
            int num = Singleton<GameManager>.Instance.CountFishingPointNum;
            num = Singleton<GameManager>.Instance.CountFishingPointNum;

        }
        if (fishnum2 != Singleton<GameManager>.Instance.CountFishingPointNum)
        {
            int num = Singleton<GameManager>.Instance.CountFishingPointNum;
            num = Singleton<GameManager>.Instance.CountFishingPointNum;

        }
    }

    public void SetNonTargetFish(bool flag)
    {
    }

    public SchoolChild.SizeType getFiahSize(int fishNum)
    {
        // Cumulative roll over the size percentages, inclusive. Example: {10, 20, 30, 40} with
        // roll 25 gives 10 then 30, so size index 1; if the sums never reach the roll, Small is
        // returned.
        float rand = Utility.Random(0.0f, 100.0f);
        float range = 0;

        for (int i = 0; i < SchoolChild.SizeNum; i++)
        {
            range += mSpotFishSizeProbability[i];

            if (range >= rand)
            {
                return (SchoolChild.SizeType)i;
            }
        }
        return SchoolChild.SizeType.Small;
    }

    /// <summary>
    /// Vector3.zero until the first school has chosen a position in SetTargetFish.
    /// </summary>
    public Vector3 BasePosition
    {
        get
        {
            return mBasePosition;
        }
    }
}
