using System;
using UnityEngine;

[System.Serializable]
public class LureInfo
{
    /// <summary>
    /// ルアーの種類
    /// </summary>
    public enum LureType
    {
        /// <summary>
        /// The order must match the per-lure tables and casts to int elsewhere. Num counts the
        /// entries.
        /// </summary>
        SmallDryFly, // ドライフライ
        BigDryFly, // ドライフライ
        SmallWeatFly, // ウェットフライ
        BigWeatFly, // ウェットフライ
        SmallNymphsFly, // ニンフフライ
        BigNymphsFly, // ニンフフライ
        SmallStreamerFly, // ストリーマーフライ
        BigStreamerFly, // ストリーマーフライ
        PencilBait, // ペンシルベイト
        Popper, // ポッパー
        ShallowCrankBait, // シャロークランクベイト
        SpinnerBait, // スピナーベイト
        Spoon, // スプーン
        SuspendMinnow, // サスペンドミノー
        StraightTailWorm, // ストレートテールワーム
        CulyTail, // カーリーテール
        Num,
    }

    public enum RodType
    {
        Fly,
        Lure,
        Num,
    }
}
