using UnityEngine;

/// <summary>
/// 魚のライトのテーブル. GameManager hands it out through getFishLightTbl, but no caller reads any
/// member, so it holds no data here.
/// </summary>
public class FishLightTbl : MonoBehaviour {
}
