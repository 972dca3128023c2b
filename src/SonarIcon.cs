/*
 * Places one sonar icon on the UI at a target fish's position relative to the boat, seen from the
 * active camera or the player. setTargetFishIndex stores the fish index and type, and Start caches
 * the boat point, the player object and the icon Image. Each LateUpdate looks the fish up in
 * FishManager and hides the icon while the index is -1 or the fish is inactive or marked
 * IsNonRadar. Otherwise it turns the fish's offset into a signed angle and a distance, scales them
 * by Sonar_RangeRate and the resolution, and places the icon around m_BoatIcon. It then picks the
 * sprite and size from the fish-searcher item bits and tints bosses red.
 */
using UnityEngine;

/// <summary>
/// ソナーのアイコン
/// </summary>
public class SonarIcon : MonoBehaviour
{
    // ターゲットに設定する魚の種類(マスク処理用)
    private FishManager.FishType mTargetFishType;

    /// <summary>
    /// -1 means no target; LateUpdate hides the icon for as long as it holds this value.
    /// </summary>
    private int mTargetFishIndex = -1;

	/// <summary>
	/// Centre of the sonar display: every icon position is an offset from this object's position.
	/// </summary>
	[SerializeField] private GameObject m_BoatIcon;							// ボートのアイコンオブジェクト(ボートのアイコン画像のオブジェクト)

	private GameObject mBoat;
	private Fish mFish;
	private GameObject mPlayer;												// 自機プレイヤーオブジェクト

	private SchoolChild.SizeType mSizeType;									// サイズの種類

	private UnityEngine.UI.Image mIconImage;								//場所表示用画像

	/// <summary>
	/// Edge lengths for the Wide and Normal sprites; the Vector2 fields below pass them straight to
	/// sizeDelta.
	/// </summary>
	private const float WideRect = 32f;
	private const float NormalRect = 20f;
	private readonly Vector2 NormalRectVec = new Vector2(NormalRect, NormalRect);
	private readonly Vector2 WideRectVec = new Vector2(WideRect, WideRect);

    private const SchoolChild.SizeType SizeTypeMask = SchoolChild.SizeType.Small;

    /// <summary> 
    /// 初期化
    /// </summary>
    void Start ()
	{

        // The cast point is used as the boat's position for all distance and angle math.
        mBoat = Singleton<PlayerManager>.Instance.Player.Cast_Point;    // ボートの座標
		mPlayer = Singleton<PlayerManager>.Instance.Player.gameObject;	// プレイヤーオブジェクト

		mIconImage = gameObject.GetComponent<UnityEngine.UI.Image>();   // アイコン画像

    }

    /// <summary> 
    /// 更新
    /// </summary>
    void Update ()
	{
	}
	
    /// <summary> 
    /// 更新
    /// </summary>
	void LateUpdate()
	{

        // The fish is fetched by index every frame, so a fish that is respawned or swapped under
        // the same index is followed without calling the setter again.
        if (mTargetFishIndex != -1)
		{

            // 魚の取得
            mFish = Singleton<FishManager>.Instance.getFish(mTargetFishIndex);

            // A missing fish returns early and leaves the icon in whatever visibility state it had
            // the previous frame.
            if (!mFish)
                return;

            // アクティブ状態取得
            bool activeCheck = true;
			// The icon is shown only while the fish is active in the hierarchy and not flagged
			// IsNonRadar.
			activeCheck = activeCheck && mFish.gameObject.activeInHierarchy	// 自身がアクティブ状態であり、
				&& !mFish.IsNonRadar; // ルアーに反応できない状態ではない

            // アイコンの配置
            if (mFish && activeCheck)
			{

                // アイコンの表示
                mIconImage.enabled = true;

				// ボート(カメラからの座標系なのでxとz座標で扱う)
				Vector2 boat = Utility.SetVector2(mBoat.transform.position.x, mBoat.transform.position.z);

				// 魚
				Vector2 fish = Utility.SetVector2(mFish.transform.position.x, mFish.transform.position.z);

				// プレイヤーの座標
				Vector3 playerVec = Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastPointCamera) ? -Singleton<StageCameraManager>.Instance.getCastPointCamera().transform.forward : -mPlayer.transform.forward;
				// The reference direction is the negated forward of the cast-point camera while
				// that camera is active, else of the player. A fish straight ahead therefore gives
				// boat minus fish parallel to it, so the angle is 0.
				Vector2 player = Utility.SetVector2(playerVec.x, playerVec.z);

				// 2つのベクトル(魚とボート+ボートとキャストポイント)の角度を求める
				// x軸で求めると一緒向きの場合にずれるので、z座標でも角度づけを行う。
				float rx = Vector2.Angle(boat - fish, player);

				// ボートから魚へのベクトル
				Vector3 boat2fish = mFish.transform.position - mBoat.transform.position;

				// カメラの角度
				Vector3 outer = Vector3.Cross(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastPointCamera) ? Singleton<StageCameraManager>.Instance.getCastPointCamera().transform.forward : mPlayer.transform.forward, boat2fish);
                // Vector2.Angle is unsigned, so the sign of the cross product's y picks the side.
                // Facing (0,0,1) with the fish offset (1,0,0) gives y = 1, so rx stays positive;
                // the opposite side gives a negative rx.
                bool dir = outer.y > 0 ? true : false;

				//左右方向修正
				if (!dir)
					rx = -rx;

				// 魚の位置にアイコン表示
				Vector3 targetPos = Vector3.zero;
				// 魚の座標からボートのアイコンまで距離を求める(遠いほどあいこんも遠くなるため)
				float targetDistance = Vector2.Distance(fish, boat);
				// x座標
				// -180は下向きの位置から向くようにするために
				targetPos.x = m_BoatIcon.transform.position.x + Mathf.Sin((-180f + rx) * Mathf.Deg2Rad) * targetDistance * -Singleton<DefineTable>.Instance.GameParame.Sonar_RangeRate * Utility.GetResolutionScale().x;

				// y座標
				targetPos.z = m_BoatIcon.transform.position.y + Mathf.Cos((-180f + rx) * Mathf.Deg2Rad) * targetDistance * -Singleton<DefineTable>.Instance.GameParame.Sonar_RangeRate * Utility.GetResolutionScale().y;


				// Boss icons are clamped into the sonar mask rectangle, so a far boss stays pinned
				// at the edge instead of leaving the display; other fish are not clamped.
				if (mFish.IsBoss)
				{
					// The horizontal limits are symmetric, ±SideMask.x; the vertical limits run
					// from DownMask.y to UpMask.y.
					targetPos.x = Mathf.Clamp(targetPos.x, -Singleton<WideSonarManager>.Instance.SideMask.position.x, Singleton<WideSonarManager>.Instance.SideMask.position.x);
					targetPos.z = Mathf.Clamp(targetPos.z, Singleton<WideSonarManager>.Instance.DownMask.position.y, Singleton<WideSonarManager>.Instance.UpMask.position.y);
				}

				// targetPos.z carries the screen y value. For example, a fish 10 units straight
				// ahead gives rx 0, sin(-180°) = 0 and cos(-180°) = -1. The icon then sits 10 ×
				// Sonar_RangeRate × scale.y above the boat icon with no horizontal shift.
				transform.SetPositionX(targetPos.x);
				transform.SetPositionY(targetPos.z);

				//アイテムを使ってないときと、非表示で無いとき

				if((Singleton<ItemManager>.Instance.FishSearcherTargetIndex & (1 << (int)mTargetFishType)) == 0)
				{
                    // This branch runs when the searcher's bit for this fish type is clear (type
                    // value 3 tests bit 1 << 3), and it gives the Normal sprite.
                    mIconImage.sprite = Singleton<DefineTable>.Instance.GameParame.GetSonarIconSprite(SonarManager.SonarIconType.Normal);
					mIconImage.rectTransform.sizeDelta = NormalRectVec;
					// Moving the icon to the last sibling makes it draw over the other icons under
					// the same parent.
					transform.SetAsLastSibling();
				}

				//アイテムを使ってる時
				else
				{
					// With the type bit set, the Wide sprite and size are used only if
					// ItemManager.FlagCheck(16) also holds; otherwise the icon stays Normal.
					if (Singleton<ItemManager>.Instance.FlagCheck(16))
					{
                        mIconImage.sprite = Singleton<DefineTable>.Instance.GameParame.GetSonarIconSprite(SonarManager.SonarIconType.Wide);
						mIconImage.rectTransform.sizeDelta = WideRectVec;
						transform.SetAsLastSibling();
					}
					else
					{
                        mIconImage.sprite = Singleton<DefineTable>.Instance.GameParame.GetSonarIconSprite(SonarManager.SonarIconType.Normal);
						mIconImage.rectTransform.sizeDelta = NormalRectVec;
						transform.SetAsLastSibling();
					}
				}
				// ボスの時にアイコンの色変更
				if (mFish.IsBoss)
					mIconImage.color = Color.red;
				else
					mIconImage.color = Color.white;
			}
			else
			{
				// 表示できる状態でない場合は表示しない
				mIconImage.enabled = false;
			}
		}
		else
		{

			// アイコンの非表示
			mIconImage.enabled = false;
		}
	}

    /// <summary>
    /// ターゲットの魚の情報設定
    /// </summary>
    /// <param name="index">魚のindex</param>
    public void setTargetFishIndex(int index, FishManager.FishType type, SchoolChild.SizeType sizeType)
    {
		// Only the index controls visibility; the type selects the searcher bit, and sizeType is
		// stored but not read in this class.
		mTargetFishIndex = index;
        mTargetFishType = type;
		mSizeType = sizeType;
    }

    /// <summary>
    /// ターゲットの魚のindex取得
    /// </summary>
    /// <returns>ターゲット中の魚のindex</returns>
    public int getTargetFishIndex()
    {
        return mTargetFishIndex;
    }
}
