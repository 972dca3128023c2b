using UnityEngine;

public class RewardConfirmationGUI : MonoBehaviour
{
	[SerializeField]
	private UnityEngine.UI.Text[]	m_CoinNum;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable()
	{
		for( int i = 0; i < m_CoinNum.Length; i++ )
		{
			// Entry i reads TournamentRewardCoin[i], so this array must hold no more texts than
			// there are reward tiers.
			m_CoinNum[ i ].text = "×" + Bass3Define.TournamentRewardCoin[ i ].ToString();
		}
	}

	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	void CloseRewardConfirmationGUI()
	{
		SoundManager.Instance.PlaySE( "seCancel" );
		this.gameObject.SetActive( false );
	}
}
