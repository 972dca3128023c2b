using System;
using UnityEngine;

/// <summary>
/// enum のフィールドをビットマスク(複数選択)として扱う印。インスペクタ表示用で、値には影響しない。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumMaskAttribute : Attribute
{
}
