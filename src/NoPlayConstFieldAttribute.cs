using System;
using UnityEngine;

/// <summary>
/// プレイ中はインスペクタから変えない(定数として扱う)フィールドの印。値には影響しない。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class NoPlayConstFieldAttribute : Attribute
{
}
