/*
 * Moves a page index through fishData in steps of oneTouchMove, wrapping at either end: with 10
 * entries and step 3, page 8 goes up to 1 and page 1 goes down to 8.
 */
using UnityEngine;

public class FishingLogGUI : GUIBase {
	[SerializeField] FishData[] fishData;
	private int nowPage;
	[SerializeField] int oneTouchMove=3;
	[SerializeField] int dispAllOnePage=7;

	public override void OpenStart(){
		foreach(FishData fishdata in fishData){
			if(fishdata!=null){
				fishdata.SetFishData (10,10,10.0f,10.0f,"fish_name_common_00_en");
			}
		}
	
	}

	public void TouchArrowUp(){
		nowPage += oneTouchMove;
		if(nowPage>=fishData.Length){
			nowPage -= fishData.Length;
		}
		SortFishData ();
	}

	public void TouchArrowDown(){
		nowPage -= oneTouchMove;
		if(nowPage<0){
			nowPage += fishData.Length;
		}
		SortFishData ();
	}

	void SortFishData(){
	}
}
