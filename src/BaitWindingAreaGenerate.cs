/*
 * Spawns a bait-winding group of fish around a given position and animates it in and out.
 * InitGenerate rolls how many kinds to make from m_NumProbability. It then rolls each kind's
 * species from the weights FishManager reports for the current free-map point and bait size, rolls
 * a size per kind, and asks m_SchoolController for one Fish per kind, each left at zero scale and
 * off the radar. StartFadeAnime runs two coroutines: one grows the fish to twice their saved scale
 * over one second, the other shows a bait particle effect at the player and, once that is
 * destroyed, puts the fish back on the radar. EndFadeAnime shrinks them to zero once, guarded by
 * the IsFadeAnime and IsEnd flags that both flows share.
 */
using UnityEngine;
using System.Collections;

public class BaitWindingAreaGenerate : MonoBehaviour
{
    /// <summary>
    /// Bait size chosen by the caller; its value also indexes m_BaitWindingEffects, so that array
    /// needs an entry for each of the first three members.
    /// </summary>
    public enum CreateSize
    {
        Small,
        Nomal,
        Big,

        /// <summary>
        /// Counts the real members (3) and is not meant to be passed as a size.
        /// </summary>
        Num,
    }

    /// <summary>
    /// Weights for the number of kinds: entry i stands for i + 1 kinds, and entries at zero or
    /// below are skipped by the roll.
    /// </summary>
    [SerializeField]
    [Header("数の確率(配列の数で最大数が決まります)")]
    private int[] m_NumProbability;
    [SerializeField, Header("数の確率(0:Monster 1:Big 2:Middle 0:Small)")]
    private int[] m_SizeProbability = new int[SchoolChild.SizeNum];
    [SerializeField]
    [Header("魚のプレハブ")]
    private FishPrefabTable m_FishPrefab;
    [SerializeField]
    [Header("魚エリア")]
    private SchoolController m_SchoolController;
    /// <summary>
    /// Spread handed to SetFishScaleNum_Return when each fish is placed around the base position.
    /// </summary>
    [SerializeField]
    [Header("魚が出現する範囲")]
    public float m_Area = 6;
    [SerializeField]
    [Header("餌パーティクル")]
    private ParticleSystem[] m_BaitWindingEffects;

    [NoPlayConstField]
    [SerializeField, Header("魚(デバッグ用)", order = 1)]
    [Header("-----※ここからはデバッグ用------", order = 0)]
    private Fish[] mFish;

    [SerializeField]
    [Header("撒き餌の種類(デバッグ用)")]
    [NoPlayConstField]
    private CreateSize mCreateSize;


    //About Anime
    [System.NonSerialized]
    public bool IsFadeAnime = false;

    // Use this for initialization
    void Awake () {
	}

    /// <summary>
    /// Species chosen for each kind, one entry per kind; the same array is handed to the school
    /// controller as its added fish types.
    /// </summary>
    private FishManager.FishType[] mFishWorkType;
    /// <summary>
    /// Set only when the shrink animation finishes, so EndFadeAnime can run at most once per
    /// instance.
    /// </summary>
    private bool IsEnd = false;

    /// <summary>
    /// Must run before any fade call, because it fills mFish, which both animations loop over. With
    /// the roll on m_NumProbability failing, the kind count stays 0, both arrays are empty and the
    /// fade still starts with nothing to scale.
    /// </summary>
    public void InitGenerate(Vector3 bassPos, CreateSize createSize)
    {
        mCreateSize = createSize;

        // Weighted roll: running sums of the weights are compared with a roll from
        // Utility.Random(0, 99), and the first sum above the roll wins. Example: weights {50, 30,
        // 20} and roll 65 give sums 50 then 80, so index 1 wins and two kinds are made.
        int _kindNum = 0;
        int _fishNum = Utility.Random(0, 99);
        int _sum = 0;

        //作る種類を確定させる
        for (int i = 0; i < m_NumProbability.Length; ++i)
        {
            //生成が存在しない場合
            if (m_NumProbability[i] <= 0)
            {
                continue;
            }

            _sum += m_NumProbability[i];

            if (_sum > _fishNum)
            {
                _kindNum = i + 1;
                break;
            }
        }

        // Both arrays are sized to the rolled kind count so that index i is the same kind in each.
        mFishWorkType = new FishManager.FishType[_kindNum];

        mFish = new Fish[_kindNum];

        //それぞれの種類から種類を決定する
        System.Collections.Generic.List<FishManager.FishType> _kinds = new System.Collections.Generic.List<FishManager.FishType>();

        // One candidate species and weight per slot of the current free-map point, looked up for
        // this bait size; _kinds and mTargetProbability stay parallel.
        int[] mTargetProbability = new int[Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType.Length];

        for (int i = 0; i < Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType.Length; ++i)
        {
            _kinds.Add( Singleton<FishManager>.Instance.FishGenerationInfo.GetBaitWindingFishKind( i));

            //撒き餌の場合個別に判定とるか希望あれば、魚ごとの出現する魚の数確率を撒き餌に適応するか
            mTargetProbability[i] = Singleton<FishManager>.Instance.FishGenerationInfo.GetBaitWindingFishKindProbability(_kinds[i], createSize);
        }

        // Each kind gets its own fresh roll, so two kinds can land on the same species.
        for (int i = 0; i < _kindNum; ++i)
        {
            _sum = 0;
            _fishNum = Utility.Random(0, 99);

            // Any works as a "not chosen" marker for the check after the loop.
            mFishWorkType[i] = FishManager.FishType.Any;

            for (int j = 0; j < _kinds.Count; ++j)
            {
                if (mTargetProbability[j] <= 0)
                {
                    continue;
                }

                _sum += mTargetProbability[j];

                if (_sum > _fishNum)
                {
                    mFishWorkType[i] = _kinds[j];
                    break;
                }
            }

            // The weights never passed the roll, so a species is taken uniformly from the
            // candidates and the miss is logged.
            if (mFishWorkType[i] == FishManager.FishType.Any)
            {
                mFishWorkType[i] = _kinds[Utility.Random(0,_kinds.Count)];
                Debug.LogError("BaitWindingAreaGenerate:種類を決められませんでした Number:" + i.ToString());
            }
        }

        // The controller is told how many kinds to expect before any fish is requested from it.
        m_SchoolController.InitBaitWinding(_kindNum);

        for (int i = 0; i < _kindNum; ++i)
        {
            // 魚の出現する判断
            string name = m_FishPrefab.FishPrefab[(int)mFishWorkType[i]].name;
            Debug.Log("魚の名前:" + name);

            SchoolChild.SizeType Max;
            SchoolChild.SizeType Min;

            int _createTotal = Singleton<FishManager>.Instance.FishExcelData.GetMaxMinCreateSizeAndCount(mFishWorkType[i], createSize, out Max, out Min);

            GameObject _fishSchool = null;

            if (m_SchoolController)
            {
                _fishSchool = m_SchoolController.gameObject;
            }
            else
            {
                Debug.LogError("生成に失敗しました:" + name);
                // Returning here skips StartFadeAnime, so the fish already made stay at zero
                // scale.
                return;
            }

            // Every kind's species is passed, not only the one being spawned in this pass.
            _fishSchool.GetComponent<SchoolController>().m_AddFishType = mFishWorkType;
            _fishSchool.SetActive(true);
            _sum = 0;
            _fishNum = Utility.Random(0, 99);
            // Size weights for this species and bait size, rolled like the others; the loop reads
            // SchoolChild.SizeNum entries, so the array must be at least that long.
            int[] Probability = Singleton<FishManager>.Instance.FishGenerationInfo.GetBaitWindingSizeProbability(mFishWorkType[i],createSize);

            for (int j = 0; j < SchoolChild.SizeNum; ++j)
            {
                _sum += Probability[j];

                if (_sum > _fishNum)
                {
                    SchoolChild.SizeType index = (SchoolChild.SizeType)j;

                    // The kind index i is passed along with the rolled size, base position and
                    // spread.
                    mFish[i] = _fishSchool.GetComponent<SchoolController>().SetFishScaleNum_Return(index, bassPos, m_Area, mFishWorkType[i],i);
                    //activeをtrueで何かやる
                    mFish[i].gameObject.SetActive(true);
                    // The natural scale is saved before zeroing it; both fades lerp against twice
                    // this value.
                    mFish[i].SaveScale = mFish[i].transform.localScale;
                    mFish[i].GetComponent<SchoolChild>().SetInitScale();
                    // Starting at zero scale keeps the fish unseen until _StartFadeAnime grows it.
                    mFish[i].transform.localScale = Vector3.zero;
                    // Kept off the radar until _StartEffectAnime finishes.
                    mFish[i].IsNonRadar = true;
                    break;
                }
            }

            // No size sum passed the roll, so no fish was requested in the loop above.
            if (!mFish[i])
            {
                //再抽選
                SchoolChild.SizeType index = (SchoolChild.SizeType)Utility.Random(0, 4);
                mFish[i] = _fishSchool.GetComponent<SchoolController>().SetFishScaleNum_Return(index, bassPos, m_Area, mFishWorkType[i], i);
                //activeをtrueで何かやる
                mFish[i].gameObject.SetActive(true);
                mFish[i].SaveScale = mFish[i].transform.localScale;
                mFish[i].GetComponent<SchoolChild>().SetInitScale();
                mFish[i].transform.localScale = Vector3.zero;
                mFish[i].IsNonRadar = true;
                Debug.LogError("※最終Check項目　生成に失敗に失敗しています:" + name);
            }
        }

        StartFadeAnime();
    }

    /// <summary>
    /// IsFadeAnime set here makes EndFadeAnime ignore calls until the grow animation clears it.
    /// </summary>
    public void StartFadeAnime()
    {
        IsFadeAnime = true;
        StartCoroutine("_StartFadeAnime");
        StartCoroutine("_StartEffectAnime");
    }

    IEnumerator _StartEffectAnime()
    {
        yield return new WaitForSeconds(Singleton<DefineTable>.Instance.GameParame.BaitWinding_WaitTime);

        // A fresh instance of the effect for the current bait size; it is destroyed by this
        // coroutine after the second wait.
        ParticleSystem _workEffect = Instantiate(m_BaitWindingEffects[(int)mCreateSize]);
        // Parented to the player, so BaitWinding_FirstPos is an offset from the player.
        _workEffect.transform.parent = Singleton<PlayerManager>.Instance.Player.transform;
        _workEffect.transform.localPosition = Singleton<DefineTable>.Instance.GameParame.BaitWinding_FirstPos;
        float Anglex = _workEffect.transform.localEulerAngles.x;

        // Points the effect along the line from the player to this area before its local angles
        // are adjusted.
        _workEffect.transform.rotation = Quaternion.LookRotation(transform.position - Singleton<PlayerManager>.Instance.Player.transform.position);

        Vector3 _work = _workEffect.transform.localEulerAngles;

        // The pitch is replaced by a fixed value and the yaw offset, working on local angles after
        // the look rotation.
        _work.x = -160;
        _work.y += -180;

        _workEffect.transform.localEulerAngles = _work;
        
        
        // The radar flag below is cleared only after this second wait, so the fish stay hidden on
        // the radar for both waits combined.
        yield return new WaitForSeconds(Singleton<DefineTable>.Instance.GameParame.BaitWinding_WaitDeleteTime);
        DestroyImmediate(_workEffect.gameObject);

        for (int i = 0; i < mFish.Length; ++i)
        {
            mFish[i].IsNonRadar = false;
        }
    }

    IEnumerator _StartFadeAnime()
    {
        //カメラが近景にあったらズームって感じが気持ち悪いで戻る
        if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastPointCamera))
        {
            Singleton<InGameGUIManager>.Instance.m_CommonGUI.ChangeCastCamera();
        }

       //キャストGUIが出ていたら消しとく（キャスト時なので）
        Singleton<InGameGUIManager>.Instance.CastGUI.ItemWindowClose();


        // time counts seconds; Vector3.Lerp clamps it, so the fish reach twice their saved scale
        // after one second.
        float time = 0;
        while (true)
        {
            for (int i = 0; i < mFish.Length; ++i)
            {
                mFish[i].transform.localScale = Vector3.Lerp(Vector3.zero, mFish[i].SaveScale * 2, time);
            }

            time += Time.deltaTime;

            // Handing isFadeAnime back to each SchoolChild and clearing IsFadeAnime lets
            // EndFadeAnime start later.
            if (time >= 1.0f)
            {
                for (int i = 0; i < mFish.Length; ++i)
                {
                    mFish[i].GetComponent<SchoolChild>().isFadeAnime = false;
                }

                IsFadeAnime = false;

                yield break;
            }
            
            yield return null;
        }
    }

    public void EndFadeAnime()
    {
        // Calls made while the grow animation runs, or after the shrink has ended, do nothing; the
        // caller must call again later.
        if (IsFadeAnime || IsEnd)
        {
            return;
        }
        //フェードアニメ終わり
        for (int i = 0; i < mFish.Length; ++i)
        {
            // Unity's bool check on the fish also skips fish that have been destroyed since they
            // were spawned.
            if (mFish[i])
            {
                mFish[i].GetComponent<SchoolChild>().isFadeAnime = true;
            }
        }

        // Blocks further EndFadeAnime calls while the shrink runs.
        IsFadeAnime = true;
        StartCoroutine("_EndFadeAnime");
    }

    IEnumerator _EndFadeAnime()
    {
        float time = 0;
        while (true)
        {


            for (int i = 0; i < mFish.Length; ++i)
            {
                if (mFish[i])
                {
                    // Mirrors the grow lerp in reverse over one second, from twice the saved scale
                    // down to zero.
                    mFish[i].transform.localScale = Vector3.Lerp(mFish[i].SaveScale * 2, Vector3.zero, time);

                }
            }

            time += Time.deltaTime;

            if (time >= 1.0f)
            {

                // IsEnd stays true afterwards, so this instance never fades out again.
                IsEnd = true;
                IsFadeAnime = false;
                yield break;
            }

            yield return null;
        }
    }
}
