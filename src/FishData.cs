/*
 * Shows one caught fish's result. SetFishData pushes the minutes, seconds, weight and length into
 * their number counters and selects the name sprite by the given sprite name.
 */
using UnityEngine;

public class FishData : MonoBehaviour 
{
	[SerializeField]
	private NumberCounter minutes;	// 分

	[SerializeField]
	private NumberCounter seconds;	// 秒

	[SerializeField]
	private tk2dSprite targetName;

	[SerializeField]
	private NumberCounter weight;	// 体重

	[SerializeField]
	private NumberCounter length;	// 長さ

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void SetFishData( int minutes_data , int seconds_data , float weight_data , float length_data , string fish_name_data )
	{
		minutes.SetNum( minutes_data );
		seconds.SetNum( seconds_data );
		weight.SetNum( weight_data );
		length.SetNum( length_data );
		targetName.SetSprite( fish_name_data );
	}
}
