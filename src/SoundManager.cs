/*
 * Keeps one persistent audio object that plays registered background music and sound effects by
 * name, using two BGM sources and a pool of eight SE sources. Awake builds the name-to-entry table
 * from the inspector array and adds all sources. Each entry either loads its clip from Resources
 * under rootPath or, when it has a prefab, instantiates the prefab in a coroutine and copies that
 * prefab's clip onto a pooled source. Fade requests only set flags here; Update then lowers the
 * volume each frame and switches or stops the music when it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 各サウンドの統括
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Inspector entry for one sound; Awake copies each one into an AudioClipInfo. When
    /// audioSourcePrehab is set, its AudioSource supplies the clip and loop flag, and resourceName
    /// is not used to load the clip.
    /// </summary>
    [Serializable]
    public class SetAudioClipInfo
    {
        public string name;             //!<登録名
        public string resourceName;     //!<リソース名
        public bool isLoop;             //!<ループフラグ
        public GameObject audioSourcePrehab; //!<AudioSourceを持つPrehab
    }
    private class AudioClipInfo
    {
        public string name;             //!<登録名
        public string resourceName;     //!<リソース名
        public bool isLoop;             //!<ループフラグ
        public GameObject audioSourcePrehab; //!<AudioSourceを持つPrehab
        public AudioClipInfo(string resourceName, string name, bool isLoop, GameObject audioprehab)
        {
            this.resourceName = resourceName;
            this.name = name;
            this.isLoop = isLoop;
            this.audioSourcePrehab = audioprehab;
        }
    }
    //!< BGMの種類
    public enum BGMType
    {
        Primary,        //!<メインBGM
        Secondary,      //!<サブ
        /// <summary>
        /// Num is not a real track; it sizes the per-type arrays, so with Primary and Secondary
        /// each array has two slots.
        /// </summary>
        Num,            //!<総数
    }

    /// <summary>
    /// アセットパス
    /// </summary>
    [SerializeField]
    string rootPath = "Sound/";

    /// <summary>
    /// BGM再生機
    /// </summary>
    AudioSource[] mBGMSources = new AudioSource[(int)BGMType.Num];

    /// <summary>
    /// SE再生機
    /// </summary>
    AudioSource[] mSESources = new AudioSource[MaxSENum];
    /// <summary>
    /// Per-slot prefab instances for sound effects, sharing indices with mSESources so Update can
    /// destroy an instance once its pooled source stops.
    /// </summary>
    AudioSource[] mCurrentSeSource = new AudioSource[MaxSENum];
    GameObject[] mCurrentSeObject = new GameObject[MaxSENum];

    /// <summary>
    /// Prefab instance for the current music; the next PlayBGM stops and destroys it before
    /// starting a new track.
    /// </summary>
    AudioSource mCurrentBgmSource;
    GameObject mCurrentBgmObject;

    /// <summary>
    /// 音声格納リスト
    /// </summary>
    [SerializeField]
    SetAudioClipInfo[] infos;

    /// <summary>
    /// Lookup by registered name; every play and stop call checks it first.
    /// </summary>
    Dictionary<string, AudioClipInfo> mAudioClipInfos = new Dictionary<string, AudioClipInfo>();
    /// <summary>
    /// Name per BGM type, used to refuse a repeat request; StopBGM leaves it set and only BGMDelete
    /// clears it.
    /// </summary>
    string[] mBGMNames = new string[(int)BGMType.Num];
    float[] mBGMRequestVolume = new float[(int)BGMType.Num];
    const int MaxSENum = 8;
    /// <summary>
    /// Starts at 0, so music is silent until BGMVolume is assigned; mSEVolume likewise starts at 0.
    /// </summary>
    float mBGMVolume;
    public float BGMVolume
    {
        get { return mBGMVolume; }
        set {
            // Pushes the new value to both BGM sources at once, whereas SEVolume only takes effect
            // on the next PlaySE.
            mBGMVolume = value;
            foreach (var bgm in mBGMSources)
            {
                bgm.volume = mBGMVolume;
            }
        }
    }
    float mSEVolume;
    public float SEVolume
    {
        get { return mSEVolume; }
        set { mSEVolume = value; }
    }
    /// <summary>
    /// Fade requests read by Update; mNextRequestFlag is checked first, so a pending track switch
    /// takes priority over a plain fade-out.
    /// </summary>
    bool mNextRequestFlag = false;
    bool mFadeBgmRequestFlag;
    string mNextBgmName = string.Empty;
    float mNextRequestFadeSpd;
    /// <summary>
    /// Type that the fade logic in Update acts on; only the two-argument PlayBGM updates it.
    /// </summary>
    BGMType m_PlayBgmType = BGMType.Primary;
    private void Awake()
    {
        // Keeps only the instance that Instance reports and survives scene loads; a duplicate
        // destroys itself and returns before adding any sources.
        if (this == Instance)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        for (int i = 0; i < mBGMSources.Length; i++)
        {
            mBGMSources[i] = gameObject.AddComponent<AudioSource>();
        }
        for (int i = 0; i < mSESources.Length; i++)
        {
            mSESources[i] = gameObject.AddComponent<AudioSource>();
        }

        // Entries with a null name are skipped; a repeated name makes Dictionary.Add throw, which
        // ends Awake early.
        if (infos != null)
        {
            for (int i = 0; i < infos.Length; i++)
            {
                if (infos[i].name == null)
                {
                    continue;
                }
                mAudioClipInfos.Add(infos[i].name, new AudioClipInfo(infos[i].resourceName, infos[i].name, infos[i].isLoop, infos[i].audioSourcePrehab));
            }
        }
    }

    #region BGM
    /// <summary>
    /// BGMを再生
    /// </summary>
    public bool PlayBGM(string bgmName, BGMType type)
    {
        // Records the type for later fades, then plays at request volume 1.
        m_PlayBgmType = type;
        return PlayBGM(bgmName, type, 1);
    }
    public bool PlayBGM(string bgmName, BGMType type, float volume)
    {
        if (!mAudioClipInfos.ContainsKey(bgmName))
        {
            DebugManager.Instance.DebugLog("not register bgm:" + bgmName);
            return false;
        }
        //重複再生はスルー
        if (mBGMNames[(int)type] == bgmName)
        {
            DebugManager.Instance.DebugLog(bgmName + " is already playing.");
            return false;
        }
        // Recorded before the clip loads, so the duplicate check already blocks this name even if
        // the prefab path has not started playing yet.
        mBGMNames[(int)type] = bgmName;

        AudioSource source = mBGMSources[(int)type];

        if (source)
        {
            source.Stop();
        }

        // Destroying the previous prefab instance here means at most one BGM instance exists at a
        // time.
        if (mCurrentBgmObject)
        {
            mCurrentBgmSource.Stop();
            Destroy(mCurrentBgmObject);
            mCurrentBgmObject = null;
        }
        
        var info = mAudioClipInfos[bgmName];
        if(info.audioSourcePrehab == null)
        {
            //読み込み
            source.clip = (AudioClip)Resources.Load(rootPath + info.resourceName);

            // Plays at the global BGM volume; the volume argument is only stored in
            // mBGMRequestVolume.
            source.volume = mBGMVolume * 1;
            source.loop = info.isLoop;
            source.Play();
            mBGMRequestVolume[(int)type] = volume;
        }
        else
        {
            // The prefab path always plays through the Primary source, whatever type was passed.
            StartCoroutine(LoadAsyncSoundBgmCoroutine(info.audioSourcePrehab));
        }
        return true;
    }

    public IEnumerator LoadAsyncSoundBgmCoroutine(GameObject Sound)
    {
        mCurrentBgmObject = null;

        // Retries Instantiate once per frame until it yields an object, so playback starts at
        // least one frame after the request.
        while (mCurrentBgmObject == null)
        {
            mCurrentBgmObject = Instantiate(Sound);
            yield return null;
        }

        mCurrentBgmSource = mCurrentBgmObject.GetComponent<AudioSource>();
        
        if (mCurrentBgmSource)
        {
            // Copies the instance's clip and loop flag onto the pooled source; the instance itself
            // stays alive until the next PlayBGM destroys it.
            AudioSource source = mBGMSources[(int)BGMType.Primary];
            source.clip = mCurrentBgmSource.clip;
            source.volume = mBGMVolume * 1;
            source.loop = mCurrentBgmSource.loop;
            source.Play();
        }
    }

    /// <summary>
    /// Stops the source and assigns the clip without playing it or updating mBGMNames; an
    /// unregistered name makes the dictionary indexer throw.
    /// </summary>
    public bool LoadBGM(string bgmName, BGMType type)
    {
        AudioSource source = mBGMSources[(int)type];

        source.Stop();

        var info = mAudioClipInfos[bgmName];

        //読み込み
        source.clip = (AudioClip)Resources.Load(rootPath + info.resourceName);
        
        return true;
    }

    /// <summary>
    /// BGMをフェードしつつ次の曲を再生
    /// </summary>
    public bool PlayFadeBGM(string bgmName, BGMType type,float fadeSec = 0.1f)
    {
        if (!mAudioClipInfos.ContainsKey(bgmName))
        {
            DebugManager.Instance.DebugLog("not register bgm:" + bgmName);
            return false;
        }
        //重複再生はスルー
        if (mBGMNames[(int)type] == bgmName)
        {
            DebugManager.Instance.DebugLog(bgmName + " is already playing.");
            return false;
        }

        // Only queues the switch; type is not stored, so Update fades the source of m_PlayBgmType
        // and then plays the new name there.
        mNextRequestFlag = true;
        mNextRequestFadeSpd = fadeSec;
        mNextBgmName = bgmName;
        return true;
    }

    /// <summary>
    /// Clears only the names and leaves any playing sources running.
    /// </summary>
    public void BGMDelete()
    {
        //再生中の情報が残ってると同じ音楽再生が必要な際に Play が失敗するので Null に落としとく
        for (int i = 0; i < mBGMNames.Length; i++)
            mBGMNames[i] = null;
    }


    /// <summary>
    /// BGMを止める
    /// </summary>
    /// <param name="type">止めるBGMのタイプ</param>
    public bool FadeBGM(BGMType type,float fadeSec = 0.1f)
    {
        // The type argument is not used; Update fades whichever type m_PlayBgmType holds.
        mFadeBgmRequestFlag = true;
        mNextRequestFadeSpd = fadeSec;
        return true;
    }

    public void StopBGM(BGMType type)
    {
        AudioSource source = mBGMSources[(int)type];

        source.Stop();
        // Clearing the clip does not clear mBGMNames, so replaying the same name fails until
        // BGMDelete.
        source.clip = null;
    }
    public void PauseBGM(BGMType type)
    {
        AudioSource source = mBGMSources[(int)type];

        source.Pause();
    }
    #endregion

    #region SE
    /// <summary>
    /// SEを再生
    /// </summary>
    public bool PlaySE(string seName)
    {
        return PlaySE(seName, 1);
    }
    public bool PlaySE(string seName, float volume)
    {
        if (!mAudioClipInfos.ContainsKey(seName))
        {
            DebugManager.Instance.DebugLog("not register se:" + seName);
            return false;
        }
        // index tracks the slot of the loop's current source so the prefab coroutine writes into
        // the matching slot.
        int index = 0;
        foreach (var se in mSESources)
        {
            if (se.isPlaying)
            {
                index++;
                continue;
            }
            var info = mAudioClipInfos[seName];

            // Picks the first idle source; for example, if slots 0 and 1 are playing, the sound
            // goes to slot 2.
            if (info.audioSourcePrehab == null)
            {
                //読み込み
                se.clip = (AudioClip)Resources.Load(rootPath + info.resourceName);

                se.volume = mSEVolume * volume;
                se.loop = info.isLoop;
                se.Play();
                index++;
                return true;
            }
            else
            {
                // The slot stays idle until the coroutine calls Play on a later frame.
                StartCoroutine(LoadAsyncSoundSeCoroutine(info.audioSourcePrehab, index));
                return true;
            }
        }
        // Reached when all eight sources are busy, so the sound is dropped.
        return false;
    }

    public IEnumerator LoadAsyncSoundSeCoroutine(GameObject Sound, int index)
    {
        // Fills this slot's instance object and source; Update destroys the instance after the
        // pooled source stops.
        mCurrentSeObject[index] = null;

        while (mCurrentSeObject[index] == null)
        {
            mCurrentSeObject[index] = Instantiate(Sound);
            yield return null;
        }

        mCurrentSeSource[index] = mCurrentSeObject[index].GetComponent<AudioSource>();
        
        if (mCurrentSeSource[index])
        {
            AudioSource source = mSESources[index];
            source.clip = mCurrentSeSource[index].clip;
            source.volume = mSEVolume * 1;
            source.loop = mCurrentSeSource[index].loop;
            source.Play();
        }
    }

    /// <summary>
    /// SEを止める
    /// </summary>
    public bool StopSE(string seName)
    {
        if (!mAudioClipInfos.ContainsKey(seName))
        {
            DebugManager.Instance.DebugLog("not register se:" + seName);
            return false;
        }

        var info = mAudioClipInfos[seName];
        foreach (var se in mSESources)
        {
            if (!se.isPlaying)
            {
                continue;
            }

            // Matches by comparing the clip's name with the registered resourceName, then stops
            // only the first matching source.
            if (se.clip.name != info.resourceName)
            {
                continue;
            }

            se.Stop();
            se.clip = null;
            return true;
        }
        return false;
    }
    public bool StopAllSE()
    {
        bool stopped = false;
        foreach (var se in mSESources)
        {
            if (!se.isPlaying)
            {
                continue;
            }
            se.Stop();
            se.clip = null;
            stopped = true;
        }
        return stopped;
    }
    #endregion

    /// <summary>
    /// Fades lower the volume by the fade amount per frame, not per second; with volume 1 and
    /// fadeSec 0.1 it reaches 0 on the tenth frame.
    /// </summary>
    void Update()
    {
        if (mNextRequestFlag)
        {
            AudioSource source = mBGMSources[(int)m_PlayBgmType];

            //フェードアウトを行います。
            source.volume -= mNextRequestFadeSpd;

            //音が小さくなったら再生準備をします。
            if (source.volume <= 0)
            {
                // PlayBGM resets the volume to mBGMVolume, so the new track starts at full level
                // with no fade-in.
                PlayBGM(mNextBgmName, m_PlayBgmType);
                mNextRequestFlag = false;
            }
        }
        else if (mFadeBgmRequestFlag)
        {
            AudioSource source = mBGMSources[(int)m_PlayBgmType];
            //フェードアウトを行います。
            source.volume -= mNextRequestFadeSpd;
            //音が小さくなったら再生準備をします。
            if (source.volume <= 0)
            {
                StopBGM(m_PlayBgmType);
                mFadeBgmRequestFlag = false;
            }
        }

        // Cleans up prefab-based effects: once a slot's pooled source has stopped, its instance is
        // destroyed.
        for (int i = 0; i < MaxSENum; i++)
        {
            var se = mSESources[i];
            if (!se.isPlaying && mCurrentSeObject[i] != null)
            {
                if (mCurrentSeSource[i] != null)
                {
                    mCurrentSeSource[i].Stop();
                }
                Destroy(mCurrentSeObject[i]);
                mCurrentSeSource[i] = null;
            }
        }
    }
}
