/*
 * Each time the frame is enabled it shows the player's fish count and course name, and it shows
 * the aquarium explanation only if IsAboutAquarium is set, clearing the flag so it appears once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyFishTankframeGUI : MonoBehaviour {
	[SerializeField]
	[Header("魚の数")]
	private Text m_FishNum;

	[Header("コースの名前")]
	[SerializeField]
	private AutoTextSetter m_CourseText;

	[SerializeField]
	[Header("アクアリウムの説明")]
	private GameObject m_AboutAquarium;

	void OnEnable() 
	{
		m_FishNum.text = Singleton<GameManager>.Instance.PlayerData.GetFishNum().ToString();
		m_CourseText.LoadText( ( int )Singleton<GameManager>.Instance.PlayerData.CourseType );
		if( Singleton<GameManager>.Instance.IsAboutAquarium ) 
		{
			m_AboutAquarium.SetActive( true );
			Singleton<GameManager>.Instance.IsAboutAquarium = false;
		}
	}
	/// <summary>
	/// Close the window when you're done with it
	/// </summary>
	void CloseAbout () 
	{
		// Only hides the explanation; the flag was already cleared in OnEnable.
		Singleton< SoundManager >.Instance.PlaySE( "seButton" );
		m_AboutAquarium.SetActive( false );
	}
}
