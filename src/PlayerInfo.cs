using System;

/// <summary>
/// プレイヤーのルアー関連情報(PlayerManager が持つ)。今読まれている項目はない。
/// </summary>
[Serializable]
public class PlayerInfo
{
}
