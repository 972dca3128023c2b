/*
 * When shown, fills the line-break panel from the fish currently being fought and the player's
 * tackle list. It shows the fish name, the size with two decimals, a size-category sprite, and the
 * tackle stage whose tolerance first exceeds the fish size. A boss fish replaces the category
 * sprite. For US English the size is divided by Bass3Define.OneInch, both for display and for the
 * tackle comparison.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverSizedLineBreakGUI : MonoBehaviour
{

	[SerializeField]
	[Header("タックルのカテゴリ")]
	private tk2dSprite m_TackleCategory;

	[SerializeField]
	[Header( "タックルのアイコン" )]
	private tk2dSprite m_TackleIcon;

	[Header( "タックルのテキスト" )]
	[SerializeField]
	private AutoTextSetter m_TackleText;

	[SerializeField]
	[Header("魚サイズのカテゴリ")]
	private tk2dSprite m_FishSizeCategory;

	[Header( "魚の名前テキスト" )]
	[SerializeField]
	private AutoTextSetter m_FishNameText;

	[SerializeField]
	[Header( "魚のサイズテキスト" )]
	private Text m_FishSizeText;

	void OnEnable()
	{
		// 魚の名前
		m_FishNameText.setTextFileName( "common/fish_name_" + ( (int)FishManager.Instance.FightFishGameObject.getFishType() ).ToString( "D2" ) );

		// 魚のサイズ
		float HookOffLength = FishManager.Instance.FightFishGameObject.HookOffLength;
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			HookOffLength = HookOffLength / Bass3Define.OneInch;
		}
		m_FishSizeText.text = HookOffLength.ToString( "f2" );

		// 魚のサイズカテゴリ
		string[] sizeName = { "monster", "big", "middle", "small" };
		// SizeType is used as an index into sizeName, so values 0 to 3 map to monster, big, middle
		// and small.
		m_FishSizeCategory.SetSprite( "g_fishsize_" + sizeName[(int)FishManager.Instance.FightFishGameObject.SizeType] );

		// 魚のサイズがボスサイズだった場合変更
		if ( FishManager.Instance.FightFishGameObject.IsBoss )
		{
			m_FishSizeCategory.SetSprite( "g_fishsize_boss" );
		}

		// タックルのカテゴリ
		TackleStatus[] st = PlayerManager.Instance.PlayerInfoData.TackleStatus;

		HookOffLength = FishManager.Instance.FightFishGameObject.HookOffLength;
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			HookOffLength = HookOffLength / Bass3Define.OneInch;
		}

		// The stage is the first tackle whose TolerantFishSize is above the fish size, and it
		// stays 0 if no tackle is larger. LoadText receives the stage minus one, e.g. stage 2
		// loads text 1.
		int stage = 0;
		for ( int i = 0; i < st.Length; i++ )
		{
			// 魚のサイズと比較してどれくらいかを調べる
			if ( st[i].TolerantFishSize > HookOffLength )
			{
				stage = i;
				break;
			}
		}

		m_TackleCategory.SetSprite( "lure_tackle_name_" + ( (int)st[stage].ReleaseRank ).ToString( "D2" ) );

		// タックルのアイコンを切り替える
		m_TackleIcon.SetSprite( "tackle_icon" + stage.ToString( "D2" ) );

		// タックルのテキストを切り替える
		m_TackleText.LoadText( stage - 1 );
	}
}
