/*
 * Keeps the bingo card in the save data through GameManager and draws it. CreateRandomBingoCard
 * deals distinct fish to the cells and closes every hole. UpdateBingoCard runs on enable, and
 * after a new deal while active; it redraws each cell, counts completed lines with CountBingo and,
 * during the bingo event, raises the event score to that count. All card state lives in
 * GameManager, so this component holds only view references.
 */
using System;
using UnityEngine;

/// <summary>
/// ビンゴイベントのカード(3×3)。マスごとに魚の種類(BingoType)を持ち、その魚を釣ると穴が空く
/// (セーブデータの setHoleBingo)。縦・横・斜めの8列のうち、全部空いた列の数がビンゴの数で、
/// ビンゴイベント中はそれがイベントの成績になる。
/// </summary>
public class EventBingoCardGUI : MonoBehaviour
{
	/// <summary>
	/// マスの魚。値は FishManager.FishType と同じ(釣った魚の種類と比べる)。
	/// </summary>
	public enum BingoType
	{
		GiantTrevally = (int)FishManager.FishType.GiantTrevally,
		BluefinTrevally = (int)FishManager.FishType.BluefinTrevally,
		BlackJack = (int)FishManager.FishType.BlackJack,
		MahiMahi = (int)FishManager.FishType.MahiMahi,
		WhiteTrevally = (int)FishManager.FishType.WhiteTrevally,
		BluefinTuna = (int)FishManager.FishType.BluefinTuna,
		YellowfinTuna = (int)FishManager.FishType.YellowfinTuna,
		BigeyeTuna = (int)FishManager.FishType.BigeyeTuna,
		BlueMarlin = (int)FishManager.FishType.BlueMarlin,
		SwordFish = (int)FishManager.FishType.SwordFish,
		StripedMarlin = (int)FishManager.FishType.StripedMarlin,
		SailFish = (int)FishManager.FishType.SailFish,
		BlackMarlin = (int)FishManager.FishType.BlackMarlin,
		GreaterAmberjack = (int)FishManager.FishType.GreaterAmberjack,
		AmberJack = (int)FishManager.FishType.AmberJack,
		SkipJackTuna = (int)FishManager.FishType.SkipJackTuna,
		Barracuda = (int)FishManager.FishType.Barracuda,
		NapoleonFish = (int)FishManager.FishType.NapoleonFish,
		RedEmperor = (int)FishManager.FishType.RedEmperor,
		BluestripeSnapper = (int)FishManager.FishType.BluestripeSnapper,
		Tarpon = (int)FishManager.FishType.Tarpon,
		GiantGrouper = (int)FishManager.FishType.GiantGrouper,
		Grouper = (int)FishManager.FishType.Grouper,
		SpangledEmperor = (int)FishManager.FishType.SpangledEmperor,
		BlacktipGrouper = (int)FishManager.FishType.BlacktipGrouper,
		BatFish = (int)FishManager.FishType.BatFish,
		ReefShark = (int)FishManager.FishType.ReefShark,
		BlueShark = (int)FishManager.FishType.BlueShark,
		HammerHead = (int)FishManager.FishType.HammerHead,
		BullShark = (int)FishManager.FishType.BullShark,
		GreatWhiteShark = (int)FishManager.FishType.GreatWhiteShark,
		TigerShark = (int)FishManager.FishType.TigerShark,
	}

	// マスの並び(0 1 2 / 3 4 5 / 6 7 8)でそろう8列
	private static readonly int[,] BingoLine =
	{
		{ 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 },
		{ 0, 3, 6 }, { 1, 4, 7 }, { 2, 5, 8 },
		{ 0, 4, 8 }, { 2, 4, 6 },
	};

	[SerializeField] private Transform m_Card;				// 子に "Cell0"～"Cell8"(それぞれ "Icon" と "Hole")
	[SerializeField] private tk2dTextMesh m_BingoNumText;

	void OnEnable()
	{
		UpdateBingoCard();
	}

	/// <summary>
	/// 重ならない魚を9マスにくじで置き、穴を閉じる(保存は呼んだ側)。
	/// </summary>
	public void CreateRandomBingoCard()
	{
		// This starts from every BingoType value, and the partial shuffle below fixes the first
		// BingoMax of them, so BingoMax must not exceed the 32 values.
		BingoType[] types = (BingoType[])Enum.GetValues(typeof(BingoType));
		for (int i = 0; i < Bass3Define.BingoMax; i++)
		{
			// 残りからくじで選んで前へ寄せる
			int pick = UnityEngine.Random.Range(i, types.Length);
			// Swapping the pick into slot i removes that fish from the range later picks draw
			// from, so no fish appears twice on the card.
			BingoType temp = types[i];
			types[i] = types[pick];
			types[pick] = temp;
			Singleton<GameManager>.Instance.setBingoType(i, types[i]);
			Singleton<GameManager>.Instance.setHoleBingo(i, false);
		}
		// When the card is inactive, OnEnable redraws it instead.
		if (gameObject.activeInHierarchy)
		{
			UpdateBingoCard();
		}
	}

	// 全部空いた列の数
	private static int CountBingo()
	{
		int count = 0;
		for (int line = 0; line < BingoLine.GetLength(0); line++)
		{
			// A line counts only if all three of its cells are holed. Example: holes at 0, 1, 2, 4
			// and 8 complete the top row and the 0-4-8 diagonal, giving 2.
			if (Singleton<GameManager>.Instance.getHoleBingo(BingoLine[line, 0])
				&& Singleton<GameManager>.Instance.getHoleBingo(BingoLine[line, 1])
				&& Singleton<GameManager>.Instance.getHoleBingo(BingoLine[line, 2]))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// マスの魚と穴、ビンゴの数を表示する。ビンゴイベント中は成績(EventData00)をビンゴの数に合わせ、
	/// 増えていれば次にメニューへ戻った時に送られるよう印を付けて保存する。
	/// </summary>
	private void UpdateBingoCard()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		for (int i = 0; i < Bass3Define.BingoMax; i++)
		{
			Transform cell = m_Card.Find("Cell" + i.ToString());
			// A missing CellN child is skipped rather than stopping the loop; its fish and hole
			// still exist in the save.
			if (cell == null)
			{
				continue;
			}
			// The sprite name uses the fish number padded to two digits; for example, type 7 gives
			// fish_icon_07.
			cell.Find("Icon").GetComponent<tk2dSprite>().SetSprite("fish_icon_" + ((int)gm.getBingoType(i)).ToString("D2"));
			cell.Find("Hole").gameObject.SetActive(gm.getHoleBingo(i));
		}

		int bingoNum = CountBingo();
		m_BingoNumText.text = bingoNum.ToString();
		// The score only goes up here, so a fresh card with fewer lines keeps the earlier best.
		if (gm.CurrentEvent == GameManager.EventType.BingoSheet && bingoNum > gm.getEventData00())
		{
			gm.setEventData00(bingoNum);
			gm.IsEventDataUpdate = true;
			gm.Save();
		}
	}

	// 閉じる(ボタン)
	private void CloseBingoCard()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
	}
}
