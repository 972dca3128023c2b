using UnityEngine;

/// <summary>
/// 購入画面の中のアピールブースター用パネル。購入画面が持つだけで、中身は配置したオブジェクトで決まる。
/// </summary>
public class AppealBoosterGUI : MonoBehaviour {
}
