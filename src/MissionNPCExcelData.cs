/// <summary>
/// ミッション用NPCのexcelデータ (Data/MissionNPCInfo). NPCManager loads and hands it out, but no
/// caller reads any member, so the asset holds no table here.
/// </summary>
public class MissionNPCExcelData : BaseExcelData
{
}
