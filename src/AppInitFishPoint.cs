/*
 * Loads and holds the probability tables for fishing spots as one object that survives scene
 * loads. In Awake, any copy that is not Instance destroys its own GameObject. The kept copy loads
 * an InitFishingPointExcelData asset and copies the shallow-water fish-count table into a 4x4
 * array. The other public arrays are not assigned in this code.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魚影データ要素定義.
/// </summary>
public class AppInitFishPoint : Singleton<AppInitFishPoint>
{
    InitFishingPointExcelData mData;
    [SerializeField]
	[Tooltip("そのスポットで出現する魚の数確率 浅場")]
	public
	int[,]	mSpotFishNumProbabilityShallow;
    [SerializeField]
    [Tooltip("そのスポットで出現する魚の数確率 深場")]
    public
	int[]	mSpotFishNumProbabilityDeep;
    [SerializeField]
    [Tooltip("そのスポットで出現する魚の数確率 その他")]
    public
	int[]	mSpotFishNumProbabilityOther;


    [SerializeField]
	[Tooltip("対象魚数")]
	public
	int	mSpotTargetFishKindNum;
	[Tooltip("対象魚が二種類になる確率")]
	[SerializeField]
	public
	int[]	mSpotFishKindNumProbability;

	[Tooltip("対象魚種類番号")]
	[SerializeField]
	public
	int[]	mSpotTargetFishKind;

	[SerializeField]
	[Tooltip("対象魚出現確率")]
	public
	int[]	mSpotTargetProbability;

    [SerializeField]
    [Tooltip("外道魚出現確率 浅場")]
    public
	int[]	mSpotNonTargetFishNumProbabilityShallow;
    [SerializeField]
    [Tooltip("外道魚出現確率 深場")]
    public
	int[]	mSpotNonTargetFishNumProbabilityDeep;
    [SerializeField]
    [Tooltip("外道魚出現確率 その他")]
    public
	int[]	mSpotNonTargetFishNumProbabilityOther;

    [SerializeField]
    [Tooltip("ターゲットが1匹以上の時")]
    public
	int[]	mSpotNonTargetFishNumProbability;
	[Tooltip("外道種類数")]
	[SerializeField]
	public
	int	mSpotNonTargetFishKindNum;

	[SerializeField]
	[Tooltip("外道種類番号")]
	public
	int[]	mSpotNonTargetFishKind;

	[Tooltip("外道魚出現確率")]
	[SerializeField]
	public
	int[]	mSpotNonTargetProbability;


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AppInitFishPoint()
	{
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	private  void Awake()
	{
		if (this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		// Runs only for the kept instance, so the loaded data stays alive across scene changes.
		DontDestroyOnLoad(this.gameObject);

		var mGUICamera = GameObject.Find("GUICamera");
		var tk2dCamera_ = mGUICamera.GetComponent<tk2dCamera>();

        // The path is relative to a Resources folder and has no file extension.
        mData = Resources.Load<InitFishingPointExcelData>("Data/InitFishingPointExcelData");

        // Row m comes from list entry m of the first sheet, and column s is value s of that entry.
        // For example, list[2] value [1] goes to [2,1]. Each of the first four entries needs at
        // least four values, or the indexing throws.
        mSpotFishNumProbabilityShallow = new int[4, 4];
        for (int m = 0; m < 4; m++)
        {
            for (int s = 0; s < 4; s++)
            {
                mSpotFishNumProbabilityShallow[m, s] = mData.sheets[0].list[m].mSpotFishNumProbabilityShallow[s];
            }
        }
    }


}	
