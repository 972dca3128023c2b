/*
 * Each frame, moves and rotates the minimap cursor to follow the boat. The rotation is the negated
 * boat yaw. The position is the boat's world x and z, each scaled by the sprite-to-screen size
 * ratio, a per-course adjustment rate and the sprite's scale.
 */
using UnityEngine;

public class MiniMapCursor : MonoBehaviour
{
    // インスペクター設定用
    [SerializeField] private tk2dSprite m_MiniMapSprite;

    //---------------------------------------------
    // Function of MonoBehaviour
    //---------------------------------------------

    /*!
     * @brief   初期化.
     */
    void Start()
    {

    }

    /*!
     * @brief	更新.
     */
    void Update()
    {
        Boat boat = Singleton<BoatManager>.Instance.getBoat();
        if ( boat ) {
            // マップ上での向き.
            transform.localEulerAngles = new Vector3( 0, 0, -boat.transform.localEulerAngles.y );

            // マップ上の位置再計算.
            if ( m_MiniMapSprite ) {
                Vector2 spriteSize = m_MiniMapSprite.GetBounds().size;    // スプライトの大きさを取得

                Vector2 displaySize = Singleton<AppInfo>.Instance.NativeResolution;               // 端末毎の解像度取得

                // Example: a 240-wide sprite on a 960-wide screen with adjust rate 0.5 and scale 1
                // gives w = 0.125, so a boat at x 40 puts the cursor at local x −5. World z
                // becomes the local y in the same way.
                float w = spriteSize.x / displaySize.x * Bass3Define.MapAdjustRate[(int)Singleton<GameManager>.Instance.getCourseType(), (int)Bass3Define.MapAdjustMode.Width] * m_MiniMapSprite.scale.x;

                float h = spriteSize.y / displaySize.y * Bass3Define.MapAdjustRate[(int)Singleton<GameManager>.Instance.getCourseType(), (int)Bass3Define.MapAdjustMode.Height] * m_MiniMapSprite.scale.y;

                transform.localPosition = new Vector3( boat.transform.position.x * -w, boat.transform.position.z * -h, transform.localPosition.z );

            } // if ( m_MiniMapSprite )
        } //if ( boat ) 
    } // void Update() 
} // public class MiniMapCursor : MonoBehaviour
