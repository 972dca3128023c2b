/*
 * Shared constants: unit conversions, the base screen size, per-lure, per-course, per-rank and
 * per-event tables, factors that pack several values into one ranking number, and fixed display
 * strings. All members are const or static readonly; NiftyEventClassName, InitPosFishName and the
 * item entries are filled once during type initialization. A table indexed by an enum is read by
 * its integer value, so its order has to follow that enum.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲーム全体の定数・テーブル・文言。値は呼び出し側の使い方とコメントから決めている。
/// ルアー別の配列は BassLure.LureType、コース別は GameManager.CourseType、
/// イベント別は GameManager.EventType の並びで引く。
/// </summary>
public static class Bass3Define
{
	#region 単位
	/// <summary>1kg のポンド数。重さ(kg) × OneLbs でポンドになる。</summary>
	public const float OneLbs = 2.20462262f;
	/// <summary>1インチの cm 数。長さ(cm) ÷ OneInch でインチになる。</summary>
	public const float OneInch = 2.54f;

	/// <summary>
	/// The _jp labels go with metric values and the _en ones with values converted by OneLbs and
	/// OneInch: 2 kg shows as about 4.41 lbs, 30 cm as about 11.8 inch.
	/// </summary>
	public const string WeightUnit_jp = "kg";
	public const string WeightUnit_en = "lbs";
	public const string LengthUnit_jp = "cm";
	public const string LengthUnit_en = "inch";
	#endregion

	#region 画面
	/// <summary>GUI の基準解像度(960x640)。float なので割り算は実数で行われる。</summary>
	public const float OriginalWidth = 960.0f;
	/// <summary>
	/// AppInfo divides the screen size by these two, so a 1136x640 screen gives a scale of about
	/// (1.183, 1.0) and a minimum of 1.0.
	/// </summary>
	public const float OriginalHeight = 640.0f;

	/// <summary>解像度倍率の縦横差がこれを超えたら iPad 用のボート位置にする。</summary>
	public const float ChangeBoatIpadPos = 0.2f;
	/// <summary>初回ショップの寄りカメラの視野角。</summary>
	public const float MainCameraPerspective2 = 40.0f;
	/// <summary>暗幕フィルタのアルファ。</summary>
	public const float FilterAlphaRate = 0.6f;

	/// <summary>日本語版・英語版で切り替えるテクスチャ配列の添字。</summary>
	public const int Jp_Texture_Index = 0;
	public const int En_Texture_Index = 1;

	/// <summary>チュートリアルのスキップボタンのY位置(基準解像度)。1:テキストウィンドウ時 2:説明枠時。</summary>
	public static readonly float[] SkipButtonPosY = { 0.0f, 250.0f, -250.0f };

	/// <summary>順位の数字4桁の並び位置と、2桁時の下2桁の位置。</summary>
	public static readonly float[] RankingNumPosX = { -36.0f, -12.0f, 12.0f, 36.0f };
	/// <summary>
	/// These are the middle pair of RankingNumPosX, so a two-digit rank is centred in the slots a
	/// four-digit rank uses for its middle digits.
	/// </summary>
	public static readonly float[] TopRankingNumPosX = { -12.0f, 12.0f };

	/// <summary>ファイト枠の四隅(基準解像度)。X:左右 Y:上下。</summary>
	public static readonly float[] NormalRodFreamX = { -200.0f, 200.0f };
	/// <summary>
	/// Together these bound a frame 400 wide and 300 tall, centred on the origin of the base
	/// resolution.
	/// </summary>
	public static readonly float[] NormalRodFreamY = { 150.0f, -150.0f };
	public const float RodHeightCoefficient = 1.0f;

	/// <summary>ミニマップの縮尺補正 [コース, MapAdjustMode]。</summary>
	public enum MapAdjustMode
	{
		Width,
		Height,
	}
	/// <summary>
	/// Ten rows, all 1.0, so no course's minimap is rescaled; a row is chosen by course index.
	/// </summary>
	public static readonly float[,] MapAdjustRate =
	{
		{ 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f },
		{ 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f }, { 1.0f, 1.0f },
	};
	#endregion

	#region ルアー (BassLure.LureType 順: Pencil, DoublesAcmeShah, Popper, TrawlingLure, Floating, Suspend, Thinking, LongBuilMinnow, Spoon, MetalBug)
	/// <summary>沈むルアー(シンキング・スプーン・メタル)。</summary>
	public static readonly bool[] IsFallLure = { false, false, false, false, false, false, true, false, true, true };
	/// <summary>true のルアーは巻いても手前に寄らない(トローリングはボートで引く)。</summary>
	public static readonly bool[] AmountMovementReeling = { false, false, false, true, false, false, false, false, false, false };
	/// <summary>リトリーブでアニメーションが止まるルアー(巻き始めに速度を戻す)。</summary>
	public static readonly bool[] AmountSpeedReeling = { false, false, false, false, false, false, false, false, true, true };
	/// <summary>アクションで潜る最小の深さ(負の値)。</summary>
	public static readonly float[] MinActionDivingDepth = { -0.1f, -0.1f, -0.1f, -0.8f, -0.3f, -1.0f, -1.2f, -1.5f, -1.0f, -1.0f };
	/// <summary>早巻き時に沈む深さ(水深に対する割合)。</summary>
	public static readonly float[] FastReelingFallLureDepthRate = { 0.05f, 0.05f, 0.05f, 0.3f, 0.2f, 0.3f, 0.3f, 0.4f, 0.3f, 0.3f };
	/// <summary>ゆっくり巻き時に沈む深さ(水深に対する割合)。</summary>
	public static readonly float[] SlowReelingFallLureDepthRate = { 0.1f, 0.1f, 0.1f, 0.6f, 0.4f, 0.5f, 0.8f, 0.7f, 0.9f, 0.9f };
	/// <summary>アピール範囲の3段階ごとの距離係数 [ルアー, 段階]。近いほど高い。</summary>
	public static readonly float[,] DistanceCoefficient =
	{
		{ 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f },
		{ 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f }, { 1.0f, 0.7f, 0.4f },
	};

	/// <summary>地面判定レイの長さと、当たった時に浮かせる割合(長さ×割合だけ上に置く)。</summary>
	public const float RayHitDirection = 0.1f;
	/// <summary>
	/// With the 0.1 ray, a hit lifts the lure 0.1 × 0.5 = 0.05 above the hit point; the 0.15 action
	/// ray lifts it 0.075.
	/// </summary>
	public const float RayHitCorrectionValue = 0.5f;
	public const float ActionRayHitDirection = 0.15f;
	public const float ActionRayHitCorrectionValue = 0.5f;

	/// <summary>
	/// Levels run 1 to 10; under MonsterByteProbability's (Lv-1) mod 3 rule, levels 1, 4, 7 and 10
	/// use column 0, levels 2, 5 and 8 column 1, and levels 3, 6 and 9 column 2.
	/// </summary>
	public const int LureLvMax = 10;
	/// <summary>初期ルアーを選ぶ乱数の上限(この値は含まない)。</summary>
	public const int LureFastSelectRandomNum = 3;
	/// <summary>チュートリアルで順に切り替えるルアー(0〜4、装備窓のアイコンに並ぶもの)。1 はクランク役のフローティング。</summary>
	public static readonly int[] TutorialLureChangeNum =
	{
		(int)BassLure.LureType.Pencil,
		(int)BassLure.LureType.Floating,
		(int)BassLure.LureType.Suspend,
		(int)BassLure.LureType.Spoon,
		(int)BassLure.LureType.MetalBug,
	};
	#endregion

	#region ファイト
	/// <summary>リール評価(ReelRotation.Evaluation 順: perfect, great, good, bad)ごとの巻き速度補正。</summary>
	public static readonly float[] EvaluationTbl = { 1.5f, 1.2f, 1.0f, 0.3f };
	/// <summary>評価枠の幅と高さ(画面比 0〜1)[perfect/great/good, 最小/最大]。</summary>
	public static readonly float[,] WidthRange = { { 0.4f, 0.6f }, { 0.3f, 0.7f }, { 0.2f, 0.8f } };
	/// <summary>
	/// In both tables each row lies inside the next: perfect covers 0.4 to 0.6, great 0.3 to 0.7,
	/// good 0.2 to 0.8.
	/// </summary>
	public static readonly float[,] HeightRange = { { 0.4f, 0.6f }, { 0.3f, 0.7f }, { 0.2f, 0.8f } };
	/// <summary>プレイヤーランク(GameManager.PlayerRankNum)×魚サイズ(モンスター, 大, 中, 小)のダメージ補正。</summary>
	public static readonly float[,] PlayerRankDamageRate =
	{
		{ 0.6f, 0.8f, 1.0f, 1.2f },
		{ 0.7f, 0.9f, 1.1f, 1.3f },
		{ 0.8f, 1.0f, 1.2f, 1.4f },
		{ 0.9f, 1.1f, 1.3f, 1.5f },
		{ 1.0f, 1.2f, 1.4f, 1.6f },
		{ 1.1f, 1.3f, 1.5f, 1.7f },
	};
	/// <summary>連打の受付待ち(30/秒で数える)。</summary>
	public const float RepeatedWaitTimeMax = 6.0f;
	/// <summary>オートリールで魚が近い時の巻き速度倍率。</summary>
	public const float RetrieveSpeed = 0.5f;
	/// <summary>ファイト終了距離(日本語:m、米国英語:フィート)。</summary>
	public const float FightEndDist_jp = 3.0f;
	/// <summary>
	/// Ten feet is about 3.05 m, so both languages end the fight at nearly the same distance.
	/// </summary>
	public const float FightEndDist_en = 10.0f;

	/// <summary>モンスターの食い判定。サイズ帯の境目(重さ幅に対する割合)とサイズ番号。</summary>
	public const float SelectionMonsterMinRate = 0.25f;
	/// <summary>
	/// The two rates split a weight range into three bands: for 2 to 10 kg the cut points are 2 + 8
	/// × 0.25 = 4 kg and 2 + 8 × 0.75 = 8 kg.
	/// </summary>
	public const float SelectionMonsterMaxRate = 0.75f;
	/// <summary>
	/// These are the row indices of MonsterByteProbability: MonsterM with lure Lv 5 reads row 1,
	/// column (5-1) mod 3 = 1, a 30% chance.
	/// </summary>
	public const int MonsterS = 0;
	public const int MonsterM = 1;
	public const int MonsterL = 2;
	/// <summary>食う確率(%) [サイズ, ルアーLvの列(Lv-1 を3で割った余り)]。</summary>
	public static readonly float[,] MonsterByteProbability = { { 30.0f, 40.0f, 50.0f }, { 20.0f, 30.0f, 40.0f }, { 10.0f, 20.0f, 30.0f } };
	#endregion

	#region 魚・ステージ
	/// <summary>この距離以内の魚だけ動かす。</summary>
	public const float FishActiveDistance = 80.0f;
	/// <summary>ターゲットにできるボートからの距離の下限と上限。</summary>
	public const float MinTargetRange = 5.0f;
	/// <summary>
	/// A fish closer to the boat than 5 or farther than 60 cannot be targeted.
	/// </summary>
	public const float MaxTargetRange = 60.0f;

	/// <summary>
	/// StageNameTbl, OpenNeedLv and MapAdjustRate each hold ten rows read by course index, so
	/// CourseNum must not exceed ten.
	/// </summary>
	public const int CourseNum = (int)GameManager.CourseType.Num;
	/// <summary>コース名(テキストファイル名の頭)。</summary>
	public static readonly string[] StageNameTbl = { "hr00", "hr01", "hr02", "hr03", "hr04", "hr05", "hr06", "hr07", "hr08", "hr09" };
	/// <summary>コースを開くのに要るレベル。</summary>
	public static readonly int[] OpenNeedLv = { 1, 1, 3, 5, 8, 12, 16, 20, 25, 30 };

	/// <summary>魚群オブジェクト名は InitPosChildName + 魚の種類名。</summary>
	public const string InitPosChildName = "FishSchool_";
	/// <summary>
	/// Enum.GetNames orders names by underlying value, so index i names FishType value i only while
	/// the values run 0, 1, 2 without gaps.
	/// </summary>
	public static readonly string[] InitPosFishName = Enum.GetNames(typeof(FishManager.FishType));
	#endregion

	#region プレイヤー・アイテム・ショップ
	/// <summary>レベルアップに要る経験値の基本量。</summary>
	public const int BaseExpNum = 100;
	/// <summary>
	/// This fits easily in an int; AllExpRankingGUI drops ranking entries with experience above it.
	/// </summary>
	public const int ExpMax = 99999999;
	public const int FaceTypeNum = 10;
	public const int ClothesTypeNum = 10;

	/// <summary>アイテム番号ごとのフラグ(ItemManager.ItemFlag と同じ並び)。</summary>
	public static readonly int[] ItemFlags = ItemManager.ItemFlag;
	/// <summary>
	/// Taken from ItemManager.ItemFlag's length during type initialization, so it follows that
	/// table without a separate constant.
	/// </summary>
	public static readonly int ItemKindMax = ItemManager.ItemFlag.Length;

	public const float FastStartCoin = 3000.0f;
	public const int UpgradeCoin = 10000;
	/// <summary>コイン購入の種類0〜5で増えるコイン数(解析用)。</summary>
	public static readonly int[] BayCoinList = { 1000, 3300, 5600, 12000, 25000, 50000 };
	#endregion

	#region ミッション
	public const int MissionMaxNum = 10;
	public const int NpcMaxNum = 2;
	public const int MISSION_STAR_NUM = 150;
	public const int TournamentClearNum = 50;
	public const int TOUR_STAR_MAX = 150;
	/// <summary>クリアの星数(1〜3)ごとの累計点。</summary>
	public static readonly int[] MissionClearPointBase = { 10, 20, 30 };
	/// <summary>ランキング値 = 累計点 × MissionRankingSortNum + クリア数。</summary>
	public const long MissionRankingSortNum = 10000L;
	public const int MaxMissionTotalPoint = 999999;
	/// <summary>
	/// The clear count stays below MissionRankingSortNum, so it never spills into the points part:
	/// 120 points and 35 clears pack to 1,200,035, and the maximum 999999 × 10000 + 9999 =
	/// 9,999,999,999 needs a long.
	/// </summary>
	public const int MaxMissionTotalClear = 9999;
	public const string MissionOpenText_Jp_00 = "ミッション";
	public const string MissionOpenText_Jp_01 = "が解放されました！";
	public const string MissionOpenText_En_00 = "Mission ";
	public const string MissionOpenText_En_01 = " unlocked!";
	/// <summary>日本語・米国英語以外で重さ・長さ条件のあるテキストに付ける接尾辞(メートル法の版)。</summary>
	public const string ChangeText = "_metric";
	#endregion

	#region チュートリアル
	/// <summary>段階ごとの説明ウィンドウ。true:上 false:下。</summary>
	public static readonly bool[] IsTutorialActiveWindow =
	{
		true, true, true, false, false, true, false, false, true, false,
		false, true, false, false, true, false, false, true, false, false,
		true, false, false, true, false, false, true, false, false, true,
		false, true,
	};
	public const int TutorialTextNumMax = 30;
	public const string InstructionTextPass = "instruction/";
	#endregion

	#region イベント
	/// <summary>1期間の日数と、その最終日の番号(0始まり)。</summary>
	public const int EventHoldingPeriod = 7;
	/// <summary>
	/// This is 6: with days counted from 0, day 6 is the last of a seven-day period.
	/// </summary>
	public const int EventHoldingPeriodCul = EventHoldingPeriod - 1;
	public const int OneDay = 24;
	/// <summary>イベントのグループ(GameManager.EventType の区切り)。期間ごとに順に回る。</summary>
	public const int EventGroupMax = 5;
	/// <summary>
	/// Read as group starts and sizes, each start plus its size gives the next start: 0+3=3, 3+2=5,
	/// 5+5=10, 10+5=15, and 15+2=17 equals EventNum, so the five groups cover every event once. At
	/// seven days per group, one full cycle takes 35 days.
	/// </summary>
	public static readonly int[] EventGroupMaxTbl = { 0, 3, 5, 10, 15 };
	public static readonly int[] EventGroupMaxNum = { 3, 2, 5, 5, 2 };
	/// <summary>全グループを一巡する日数。グループ内のイベントはこの日数ごとに進む。</summary>
	public const int EventsMaxNumDays = EventHoldingPeriod * EventGroupMax;
	public const int EventNum = 17;
	/// <summary>イベントごとのランキング保存先のクラス名。</summary>
	public static readonly string[] NiftyEventClassName = MakeEventClassNames();
	public const int BingoMax = 9;
	public const int Weekly = 7;
	/// <summary>週間経験値 = 週番号 × offsetWeeklyExp + 経験値。ランキングは int で読むので、週番号 2147 (約 41 年) まで、一週の経験値 999999 まで収まる。</summary>
	public const long offsetWeeklyExp = 1000000L;
	#endregion

	#region トーナメント
	public const int TournamentNum = 7;
	public const int PastTournamentNum = 7;
	public const int ReplayDataNum = 20;
	public const int SelectReplayData = NpcMaxNum;
	public const int TopRankerDataNum = 3;
	/// <summary>
	/// AllExpRankingGUI reads at most this many profiles, even when RankingCount is larger.
	/// </summary>
	public const int MaxRankingNum = 25;
	/// <summary>ランキング値 = 周回 × FishNumIndexSort + 数(長さ) × FishNum + 重さ×100。</summary>
	public const long FishNumIndexSort = 10000000000L;
	/// <summary>
	/// Round 2, count 5 and 3.25 kg pack to 2 × 10,000,000,000 + 5 × 100,000 + 325 =
	/// 20,000,500,325.
	/// </summary>
	public const int FishNum = 100000;
	public const int RankingMaxFishNum = 128;
	/// <summary>
	/// The limits keep the fields apart: 100 × 100 = 10,000 stays under FishNum, and 128 × 100,000
	/// and 999 × 100,000 both stay under FishNumIndexSort.
	/// </summary>
	public const float RankingMaxWeight = 100.0f;
	/// <summary>
	/// In the size ranking, a length up to 999 gives at most 99,900, under SizeRankingNum, so fish
	/// type 3 with length 45.6 packs to 4 × 100,000 + 4,560 = 404,560.
	/// </summary>
	public const float RankingMaxLength = 999.0f;
	/// <summary>大物ランキング値 = (魚の種類+1) × SizeRankingNum + 長さ×100。</summary>
	public const int SizeRankingNum = 100000;
	/// <summary>トロフィー数 = 金 × GOLDNUM + 銀 × SILVERNUM + 銅。</summary>
	public const int GOLDNUM = 1000000;
	/// <summary>
	/// Silver and bronze counts under 1000 keep the three fields separate: 2 gold, 15 silver and 7
	/// bronze pack to 2,015,007.
	/// </summary>
	public const int SILVERNUM = 1000;

	/// <summary>NPC の釣果時刻(秒)の候補 [NPC, 候補]。</summary>
	public const int NpcFishingTimeIndexMax = 10;
	public const int NpcFishingTimeIndexMaxX = 10;
	/// <summary>
	/// Both index bounds are 10, matching this 10 × 10 table; times rise along every row and range
	/// from 10 to 285 seconds.
	/// </summary>
	public static readonly int[,] NpcFishingTime =
	{
		{ 20, 45, 70, 95, 120, 150, 180, 210, 240, 270 },
		{ 25, 50, 75, 100, 130, 160, 185, 215, 245, 275 },
		{ 15, 40, 65, 90, 115, 145, 175, 200, 230, 260 },
		{ 30, 55, 80, 110, 135, 165, 190, 220, 250, 280 },
		{ 10, 35, 60, 85, 110, 140, 170, 195, 225, 255 },
		{ 35, 60, 90, 115, 140, 170, 200, 225, 255, 285 },
		{ 22, 48, 72, 98, 125, 152, 178, 205, 235, 265 },
		{ 28, 52, 78, 105, 128, 155, 182, 212, 238, 268 },
		{ 18, 42, 68, 92, 118, 148, 172, 198, 228, 258 },
		{ 32, 58, 84, 108, 138, 162, 192, 218, 248, 278 },
	};

	public const int TournamentRank1 = 1;
	public const int TournamentRank5 = 5;
	public const int TournamentRank20 = 20;
	/// <summary>
	/// With these thresholds, TournamentRewardCoin pays 3000 for 1st, 1500 for 2nd to 5th, 1000 for
	/// 6th to 20th, 500 for 21st to 100th and 100 below that.
	/// </summary>
	public const int TournamentRank100 = 100;
	/// <summary>順位帯(1位, 5位以内, 20位以内, 100位以内, それ以下)ごとの報酬コイン。</summary>
	public static readonly int[] TournamentRewardCoin = { 3000, 1500, 1000, 500, 100 };
	/// <summary>
	/// Both name lists hold seven entries in the same tournament order, matching TournamentNum.
	/// </summary>
	public static readonly string[] TournamentNameJp = { "ルーキーカップ", "レイクカップ", "リバーカップ", "ベイカップ", "リーフカップ", "オーシャンカップ", "マスターカップ" };
	public static readonly string[] TournamentNameEn = { "Rookie Cup", "Lake Cup", "River Cup", "Bay Cup", "Reef Cup", "Ocean Cup", "Master Cup" };
	public const string TournamentTextJp00 = "おめでとうございます！";
	public const string TournamentTextJp01 = "で優勝しました！";
	public const string TournamentTextJp02 = "で上位入賞しました！";
	public const string TournamentTextJp03 = "で入賞しました！";
	public const string TournamentTextJp04 = "で健闘しました！";
	public const string TournamentTextJp05 = "ご参加ありがとうございました！";
	public const string TournamentTextTrophyJp00 = "金のトロフィーを獲得しました！";
	public const string TournamentTextTrophyJp01 = "銀のトロフィーを獲得しました！";
	public const string TournamentTextTrophyJp02 = "銅のトロフィーを獲得しました！";
	public const string TournamentTextEn00 = "Congratulations!";
	public const string TournamentTextEn01 = "You won the ";
	public const string TournamentTextEn02 = "You placed high in the ";
	public const string TournamentTextEn03 = "Thank you for taking part!";
	public const string TournamentTrophyTextEn00 = "You got a gold trophy!";
	public const string TournamentTrophyTextEn01 = "You got a silver trophy!";
	public const string TournamentTrophyTextEn02 = "You got a bronze trophy!";
	#endregion

	#region 広告・解析・外部ページ
	public const string Analytics_RewardSucces = "Success_";
	public const string Analytics_RewardFailure = "Failure_";
	/// <summary>タイムアップ時の延長ボタンの画像名(+ 言語の接尾辞)。</summary>
	public const string ExtensionTime_30 = "button_timeup_movie_30";
	public const string ExtensionTime_60 = "button_timeup_movie_60";
	public const string FileName_jp = "_jp";
	public const string FileName_en = "_en";

	/// <summary>外部ページ。利用規約・プライバシーポリシーは言語の接尾辞(Html_Jp/Html_En)を付けて開く。</summary>
	public const string Accounting_Ios = "https://example.com/legal/accounting_ios.html";
	public const string Accounting_Google = "https://example.com/legal/accounting_google.html";
	public const string Accounting_Amazon = "https://example.com/legal/accounting_amazon.html";
	public const string TermsOfService_Ios = "https://example.com/legal/terms_ios";
	public const string TermsOfService_Google = "https://example.com/legal/terms_google";
	public const string TermsOfService_Amazon = "https://example.com/legal/terms_amazon";
	public const string PrivacyPolicy_Ios = "https://example.com/legal/privacy_ios";
	public const string PrivacyPolicy_Google = "https://example.com/legal/privacy_google";
	public const string PrivacyPolicy_Amazon = "https://example.com/legal/privacy_amazon";
	/// <summary>
	/// The terms and privacy bases end without an extension, so one of these suffixes completes
	/// them; the accounting pages are already whole.
	/// </summary>
	public const string Html_Jp = "_jp.html";
	public const string Html_En = "_en.html";
	#endregion

	private static string[] MakeEventClassNames()
	{
		string[] names = new string[EventNum];
		for (int i = 0; i < EventNum; i++)
		{
			// Enum.ToString gives the member name, or the number as text if no member has value i,
			// which would yield names such as EventRanking_16.
			names[i] = "EventRanking_" + ((GameManager.EventType)i).ToString();
		}
		return names;
	}
}
