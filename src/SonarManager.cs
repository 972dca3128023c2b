/*
 * Keeps the sonar mask RectTransform on the sonar sprite's position and scale each LateUpdate. It
 * also gives other code the target index of an icon by slot, and an icon sprite by SonarIconType.
 */
using UnityEngine;

// ソナー表示の管理
public class SonarManager : Singleton<SonarManager>
{
    public const int NormalSonarIconMax = 25;

	//ソナーのアイコン
	[SerializeField] private SonarIcon[] m_SonarIcon;
	//ソナーのマスク
	[SerializeField] private RectTransform m_MaskRectTrans;
    // ソナーのスプライト
    [SerializeField] private tk2dSprite m_SonarSprite;
	// ソナーアイコンのスプライト
	[SerializeField] private Sprite[] m_SonarIconSprite;

    /// <summary>
    /// The values index m_SonarIconSprite, so the array order must be Normal then Wide; Num is the
    /// count.
    /// </summary>
    public enum SonarIconType
    {
        Normal,
        Wide,

        Num,
    }

	[SerializeField]
	public float mRangeRate;

    public float RangeRate{
        get { return mRangeRate; }
    }

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// LateUpdate runs after every Update of the frame, so the mask follows the sprite's final
	/// position and scale for this frame.
	/// </summary>
	void LateUpdate()
	{
		
		// Maskの更新
		// ソナーのスプライトに追従
		((RectTransform)m_MaskRectTrans.transform).SetPositionX(m_SonarSprite.transform.position.x);
		((RectTransform)m_MaskRectTrans.transform).SetPositionY(m_SonarSprite.transform.position.y);

		// 現在の大きさとあわせる。
		((RectTransform)m_MaskRectTrans.transform).localScale = m_SonarSprite.scale;
	}
	
	// 指定インデックスのソナーに対し設定
	public void setTargetFishIndex(int count, int index, SchoolChild.SizeType sizeType)
	{
		if (m_SonarIcon[count])
		{
		}
	}



	// ソナーの魚情報を取得
	public int getTargetFishIndex(int count)
	{
		// count indexes m_SonarIcon directly; a slot outside the array throws.
		return m_SonarIcon [count].getTargetFishIndex ();
	}
    // ソナーアイコンのスプライト取得
    public Sprite getSonarIconSprite(SonarIconType sonarIconType)
	{
		// The enum is cast to an array index, so passing Num needs a third array entry.
		return m_SonarIconSprite [(int)sonarIconType];
	}
}
