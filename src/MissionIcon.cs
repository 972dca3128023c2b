using UnityEngine;

public class MissionIcon : MonoBehaviour
{
	[SerializeField] tk2dSprite missionPoint;	//クリアアイコンフレーム画像
	[SerializeField] string clearName = "f_point_00";	//クリア時の画像ネーム
	[SerializeField] string normalName = "f_point_01";	//未クリア時の画像ネーム

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Picks the cleared or uncleared sprite. Does nothing if no sprite is assigned.
	/// </summary>
	public void SetClearInfo(bool clear_flg)
	{
		if(missionPoint != null)
			{
				if(clear_flg == true)	//クリア済み
				{
					missionPoint.SetSprite (clearName);
				}
				else
				{
						missionPoint.SetSprite (normalName);
					
				}
			}


	}

}
