/*
 * Keeps the category icons in step with the shop manager's current category, and switches to name
 * entry when OK is touched.
 */
using UnityEngine;

public class FirstStartShopMenuGUI : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite[] m_CategoryIcon;

	[SerializeField]
	private GameObject mGameGUI;

	[SerializeField]
	private GameObject mNameEditGUI;

	private readonly string[] IconName = 
	{
		 "button_shop_k_face_"
		,"button_shop_k_body_"
	};

	void OnEnable()
	{
		CategoryIconUpdate();
	}

	void Update()
	{
		CategoryIconUpdate();
	}

	private void CategoryIconUpdate()
	{
		// Icon i gets its prefix plus "on" when i is the current index, and its prefix plus "off"
		// otherwise; for example, index 1 lights the body icon and dims the face icon.
		for( int i = 0; i < m_CategoryIcon.Length; i++ )
		{
			if( Singleton<FirstStartShopGUIManager>.Instance.CurrentShopIndex == i )
			{
				m_CategoryIcon[i].SetSprite( IconName[i] + "on" );
			}
			else
			{
				m_CategoryIcon[i].SetSprite( IconName[i] + "off" );
			}
		}
	}

	private void TouchOkButton()
	{
		mGameGUI.SetActive( false );
		mNameEditGUI.SetActive( true );
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
	}
}
