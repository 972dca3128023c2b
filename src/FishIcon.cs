/*
 * Swaps one icon's sprite to show how many fish were caught at once.
 */
using UnityEngine;

public class FishIcon : MonoBehaviour 
{
	[SerializeField]
	private tk2dSprite[] mFishIcon;

	[SerializeField]
	private string baseSpriteName;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	// fishIconIdは釣った魚のプレイヤーが定義しているアイコンのID
	// fishNumは一度に何匹釣ったか
	public void ChangeFishIcon( int fishIconId, int fishNum )
	{
		// For example, fishNum 3 gives baseSpriteName + "03".
		mFishIcon[fishIconId].SetSprite( baseSpriteName + fishNum.ToString( "D2" ) );
	}
}
