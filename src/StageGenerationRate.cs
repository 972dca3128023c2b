/// <summary>
/// ステージ毎とコンディション毎の生成確率の一行. FishGenerationExcelData stores and hands out these
/// rows, but no caller reads a member of one, so a row holds no fields here.
/// </summary>
[System.Serializable]
public class StageGenerationRate
{
}
