/*
 * Drives the return from a play session to the title screen. A normal return may show an
 * interstitial ad, then waits in Update for GameManager's CloseInterstitial flag before loading
 * the title. A tournament return instead runs a network sequence polled in Update, where each
 * stage's flag is set by the stage before it. The stages fetch the server time, check the
 * tournament profile id, send the tournament data, and finally open the tournament rank GUI, whose
 * OK button is pointed at ReturnMenu.
 */
using UnityEngine;

public class LogGUI : MonoBehaviour
{
  [SerializeField]
  private GameObject m_ConfirmationDialog;
  [SerializeField]
  private BoxCollider[] m_QuitBoxCollider;
  [SerializeField]
  private AutoTextSetter m_ConfirmationDialogText;
  [SerializeField]
  private TournamentEndNowRankGUI m_TournamentEndNowRankGUI;
  private bool mIsGetTime;
  private bool mIsSendTournamentData;
  private bool mCheckTournamentProfileId;
  private bool mCloseInterstitialFlag;

  private void Start()
  {
    // Only in tournament mode is the confirmation dialog's text switched to the weigh-in text.
    if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tournament)
      return;
    this.m_ConfirmationDialogText.setTextFileName("tournament/tournament_weight_in", 1);
  }

  private void OpenConfirmationDialog()
  {
    this.m_ConfirmationDialog.SetActive(true);
    Singleton<SoundManager>.Instance.PlaySE("seButton");
  }

  private void CloseConfirmationDialog()
  {
    this.m_ConfirmationDialog.SetActive(false);
    Singleton<SoundManager>.Instance.PlaySE("seCancel");
  }

  public void MainMenuReturn()
  {
    // Resets timeScale to 1 so that a paused scene runs at normal time again. The quit colliders
    // are disabled so the button cannot start the return a second time.
    Time.timeScale = 1f;
    for (int index = 0; index < this.m_QuitBoxCollider.Length; ++index)
      this.m_QuitBoxCollider[index].enabled = false;
    Singleton<SoundManager>.Instance.PlaySE("seButton");
    Singleton<GameManager>.Instance.InitRanking();
    if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
      Singleton<GameManager>.Instance.IsFishingSendProfileData = false;
    this.m_ConfirmationDialog.SetActive(false);
    if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
      this.MainMenuReturnTournament();
    else if (!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
    {
      // The title is loaded later, from Update, once GameManager reports the ad closed.
      this.mCloseInterstitialFlag = true;
      AdMobInterstitialManager.Instance.show(false);
    }
    else
      Singleton<GameManager>.Instance.LoadGameToTitle();
  }

  private void DelayMainMenuReturn()
  {
    Singleton<GameManager>.Instance.LoadGameToTitle();
  }

  private void MainMenuReturnTournament()
  {
    this.mIsGetTime = true;
    Singleton<NCMBEventManager>.Instance.GetNiftyTime();
  }

  private void Update()
  {
    // The stages form an else-if chain, so at most one advances per frame. Each stage clears its
    // own flag and sets the next one.
    if (this.mIsGetTime && !Singleton<NCMBEventManager>.Instance.IsAsyncConnecting())
    {
      this.mIsGetTime = false;
      this.mCheckTournamentProfileId = true;
      Singleton<NCMBEventManager>.Instance.CheckTournamentProfileIdSame();
    }
    else if (this.mCheckTournamentProfileId && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
    {
      this.mCheckTournamentProfileId = false;
      this.mIsSendTournamentData = true;
      Singleton<NCMBEventManager>.Instance.setIsFishLogFlag(false);
      Singleton<NCMBEventManager>.Instance.SetTournamentData();
    }
    else if (this.mIsSendTournamentData && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 && (Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() && !Singleton<NCMBEventManager>.Instance.ErrorLogCheckActive()))
    {
      // The send stage waits until no sync connection remains, the network is prepared and no
      // error log is active. Until all of these hold, it checks again each frame.
      this.m_ConfirmationDialog.SetActive(false);
      this.m_TournamentEndNowRankGUI.SendTournamentDataFlag = true;
      this.m_TournamentEndNowRankGUI.OpenFilter();
      this.m_TournamentEndNowRankGUI.m_OKButton.messageName = "ReturnMenu";
      this.mIsSendTournamentData = false;
    }
    // This check runs every frame, independent of the tournament stages.
    if (!this.mCloseInterstitialFlag || !Singleton<GameManager>.Instance.CloseInterstitial)
      return;
    this.mCloseInterstitialFlag = false;
    Singleton<GameManager>.Instance.RequestInterstitial();
    Singleton<GameManager>.Instance.LoadGameToTitle();
  }
}
