using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームステータスごとのフィールド情報のスクリプト
/// </summary>
public class StageThemaInfo : MonoBehaviour
{
    /// <summary>
    /// 現在の数のテキスト
    /// </summary>
    [Header("現在の合計テキスト")]
    [SerializeField]
    public Text NowNum;

    /// <summary>
    /// 合計数のテキスト
    /// </summary>
    [SerializeField][Header("総合合計テキスト")]
    public Text TotalNum;

    /// <summary>
    /// 最優数のテキスト
    /// </summary>
    [SerializeField][Header("最優合計テキスト")]
    public Text BestNum;
}
