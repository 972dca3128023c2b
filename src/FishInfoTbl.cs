using UnityEngine;

/// <summary>
/// 魚の情報テーブル. NPCManager keeps a reference to it in the scene; no caller reads any member,
/// so it holds no data here.
/// </summary>
public class FishInfoTbl : MonoBehaviour {
}
