/*
 * Loads the lure segment table from the LureExcelData asset at "Data/LureInfo" once, when the
 * manager is built, and keeps a copy of its pLureSegment array. Each getter looks up one entry by
 * index and returns one of its values. When the index is at or past the array length, the getter
 * logs an error and returns 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LureSegmentManager : Singleton_Data<LureSegmentManager>
{
	/// <summary>
	/// ルアー個別セグメント情報
	/// </summary>
	private LureSegment[] mLureSegment;

	public LureSegmentManager()
	{
		// Resources.Load returns null if the asset is missing, and the next line would then throw.
		LureExcelData lureExcelData = Resources.Load<LureExcelData>("Data/LureInfo");

		/// ルアーのセグメント数分用意して初期化
		mLureSegment = new LureSegment[lureExcelData.pLureSegment.Length];
		
        /// ExcelDataからフィールドデータへ代入
		lureExcelData.pLureSegment.CopyTo (mLureSegment, 0);
		
		// Only the copied array is kept; the local reference to the asset is dropped.
		lureExcelData = null;
	}

	/// <summary>
	/// プレイヤーのプラグインセグメント変数に値を送る
	/// </summary>
	/// <param name="index">引数：ルアー情報配置番号</param>
	/// <returns></returns>
	public int Get_PluginSegment (int index)
	{
		if(index >= mLureSegment.Length) {
			 Debug.LogError("LureSegmentManager.Get_PluginSegment() param'index':存在しない番号です");
			return 0;
		}
		return mLureSegment[index].PluginSegment;
	}

	/// <summary>
	/// プレイヤーのプラグインセグメント表示用に使われるセグメントの値を送る
	/// </summary>
	/// <param name="index">引数：ルアー情報配置番号</param>
	/// <returns></returns>
	public int Get_PluginDisplaySegment(int index)
	{
		if(index >= mLureSegment.Length){
			Debug.LogError("LureSegmentManager.Get_PluginSegment() param'index':存在しない番号です");
			return 0;
		}

		// Two lookups: the entry's DisplayNumber is itself an index into the same array; for
		// example, index 3 with DisplayNumber 1 returns entry 1's PluginSegment.
		return mLureSegment[mLureSegment[index].DisplayNumber].PluginSegment;
	}

	/// <summary>
	/// セーブで使われるセグメントの値を送る
	/// </summary>
	/// <param name="index">引数：ルアー情報配置番号</param>
	/// <returns></returns>
	public int Get_SaveSegment (int index)
	{
		if(index >= mLureSegment.Length)
		{
			Debug.LogError("LureSegmentManager.Get_SaveSegment() param'index':存在しない番号です");
			return 0;
		}
		return mLureSegment[index].SaveDataSegment;
	}

	/// <summary>
	/// 表示番号を送る
	/// </summary>
	/// <param name="index">引数：ルアー情報配置番号</param>
	/// <returns></returns>
	public int Get_DisplayNumber(int index)
	{
		if (index >= mLureSegment.Length)
		{
			Debug.LogError("LureSegmentManager.Get_DisplayNumber() param'index':存在しない番号です");
			return 0;
		}

		return mLureSegment[index].DisplayNumber;
	}
}
