/*
 * Runs one dialog in three modes for a lure: upgrade, buy and maxed. The caller chooses the mode,
 * and each open method fills the shared name, icon, price and bars before activating the dialog.
 * The open methods store the lure index, its level and the price in fields that
 * PressedLureStrengtheningButton reads later, so one of them must run before that button is
 * pressed. The press charges the stored price, adds owned lures, shows the end dialog and saves to
 * the cloud. Update keeps the coin count and the reward-ad button current.
 */
using UnityEngine;
using UnityEngine.UI;

public class LureStrengtheningDialogGUI : MonoBehaviour
{
  [SerializeField]
  private ShopInfoTbl m_ShopInfoTbl;
  [SerializeField]
  private Text m_LurePurchaseNum;
  [SerializeField]
  private Text m_LureLv;
  [SerializeField]
  private AutoTextSetter m_LureName;
  [SerializeField]
  private tk2dSprite m_LureIcon;
  [SerializeField]
  private AutoTextSetter m_BeitDescription;
  [SerializeField]
  private GameObject m_AppealPowerBarMain;
  [SerializeField]
  private GameObject m_AppealRangeBarMain;
  [SerializeField]
  private GameObject m_AppealPowerBarRight;
  [SerializeField]
  private GameObject m_AppealRangeBarRight;
  [SerializeField]
  private GameObject m_AppealPowerNextBarMain;
  [SerializeField]
  private GameObject m_AppealRangeNextBarMain;
  [SerializeField]
  private GameObject m_AppealPowerNextBarRight;
  [SerializeField]
  private GameObject m_AppealRangeNextBarRight;
  [SerializeField]
  private GameObject m_LureStrengtheningEndDialogGUI;
  [SerializeField]
  private GameObject m_CoinShortageGUI;
  [SerializeField]
  private AutoTextSetter m_LureNameText;
  [SerializeField]
  private tk2dSprite m_EndDialogLureIcon;
  [SerializeField]
  private Text m_StrengthText;
  [SerializeField]
  private Text m_StrengthFixText;
  [SerializeField]
  private Text m_StrengthMaxFixText;
  [SerializeField]
  private tk2dSprite m_StrengthButton;
  [SerializeField]
  [Header("購入テキスト")]
  private AutoTextSetter m_PurchaseText;
  [SerializeField]
  [Header("レベルアップ画像")]
  private GameObject m_LevelUpSprite;
  [Header("キャンセルボタン")]
  [SerializeField]
  private tk2dSprite m_CancelButton;
  [Header("今持っているコインのテキスト")]
  [SerializeField]
  private Text m_NowCoinText;
  [SerializeField]
  private tk2dSprite m_RewardcoinButton;
  /// <summary>
  /// Index of the lure the dialog was last opened for; each open method sets it.
  /// </summary>
  private int mCurrentIndex;
  /// <summary>
  /// Lure level read when the dialog opens. The button handler raises 0 to 1 before it builds its
  /// message.
  /// </summary>
  private int mCurrentLevel;
  /// <summary>
  /// Price shown in the open view and charged by the button handler.
  /// </summary>
  private int mPrice;
  private bool isMaxlv;
  /// <summary>
  /// Cached from PlayerManager the first time any of the three modes opens.
  /// </summary>
  private LureExcelData m_LureInfoTbl;

  /// <summary>
  /// Upgrade view. It expects a level of at least 1, because the price and the current bars index
  /// with lureLv - 1.
  /// </summary>
  public void OpenLureStrengtheningDialogGUI(int index)
  {
    if (null == this.m_LureInfoTbl)
      this.m_LureInfoTbl = Singleton<PlayerManager>.Instance.LureInfoData;
    int lureLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
    // A level-1 lure pays entry 0 of strengtheningLureCoin, the price shown for the step from Lv1
    // to Lv2.
    this.mPrice = this.m_ShopInfoTbl.getShopInfo().strengtheningLureCoin[lureLv - 1];
    this.m_LurePurchaseNum.text = this.mPrice.ToString();
    this.m_LureName.setTextFileName("common/lure_name_" + index.ToString("D2"), 0);
    this.m_BeitDescription.setTextFileName("common/beit_description_" + index.ToString("D2"), 0);
    this.m_LureLv.gameObject.SetActive(true);
    // For level 3 this reads "Lv3 → Lv4".
    this.m_LureLv.text = "Lv" + lureLv + " → Lv" + (lureLv + 1);
    this.m_LureIcon.SetSprite("bait_icon_p" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(index).ToString("D2"));
    // Each bar scales to (power - 1) / limit * 20. For example, power 1.5 with a limit of 2.5
    // gives 0.5 / 2.5 * 20 = 4. The hook bars below use the same formula without the - 1.
    float powerBar = (this.m_LureInfoTbl.GetPowerLevel(index, lureLv - 1) - 1f) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitPower_Max(1f) * 20f;
    float powerNextBar = (this.m_LureInfoTbl.GetPowerLevel(index, lureLv) - 1f) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitPower_Max(1f) * 20f;
    float hookBar = this.m_LureInfoTbl.GetHookLevel(index, lureLv - 1) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitHook_Max(1f) * 20f;
    float hookNextBar = this.m_LureInfoTbl.GetHookLevel(index, lureLv) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitHook_Max(1f) * 20f;
    this.m_AppealPowerNextBarMain.gameObject.SetActive(true);
    this.m_AppealRangeNextBarMain.gameObject.SetActive(true);
    this.m_AppealPowerBarMain.transform.SetLocalScaleX(powerBar);
    this.m_AppealRangeBarMain.transform.SetLocalScaleX(hookBar);
    // The next bars read entry lureLv, one step past the lureLv - 1 used by the current bars.
    this.m_AppealPowerNextBarMain.transform.SetLocalScaleX(powerNextBar);
    this.m_AppealRangeNextBarMain.transform.SetLocalScaleX(hookNextBar);
    this.mCurrentIndex = index;
    this.mCurrentLevel = lureLv;
    this.m_StrengthFixText.gameObject.SetActive(true);
    this.m_StrengthMaxFixText.gameObject.SetActive(false);
    // Picks the jp or en suffix so that the upgrade and cancel button sprites match the language.
    string str = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
    this.m_StrengthButton.SetSprite("button_upgrade_" + str);
    this.m_CancelButton.SetSprite("button_cancel_" + str);
    // Re-enables the upgrade button's collider, which the maxed view turns off.
    this.m_StrengthButton.boxCollider.enabled = true;
    // The purchase text is shown only in the buy view.
    this.m_PurchaseText.gameObject.SetActive(false);
    this.gameObject.SetActive(true);
  }

  /// <summary>
  /// Buy view for a lure that is not yet owned. It charges Common_DefaultPrice, hides the level
  /// text and uses the yes/no button sprites.
  /// </summary>
  public void OpenLureBuyDialogGUI(int index)
  {
    if (null == this.m_LureInfoTbl)
      this.m_LureInfoTbl = Singleton<PlayerManager>.Instance.LureInfoData;
    // The icon number is the display number modulo 2, so display number 5 uses bait_icon_p01 and 4
    // uses bait_icon_p00.
    int iconNumber = Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(index) % 2;
    int lureLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
    this.m_LureName.setTextFileName("common/lure_name_" + index.ToString("D2"), 0);
    this.m_LureIcon.SetSprite("bait_icon_p" + iconNumber.ToString("D2"));
    this.mPrice = Singleton<DefineTable>.Instance.LureParame.Common_DefaultPrice;
    this.m_LurePurchaseNum.text = this.mPrice.ToString();
    this.m_LureLv.gameObject.SetActive(false);
    float powerBar = (this.m_LureInfoTbl.GetPowerLevel(index, lureLv - 1) - 1f) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitPower_Max(1f) * 20f;
    float powerNextBar = (this.m_LureInfoTbl.GetPowerLevel(index, lureLv) - 1f) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitPower_Max(1f) * 20f;
    float hookBar = this.m_LureInfoTbl.GetHookLevel(index, lureLv) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitHook_Max(1f) * 20f;
    float hookNextBar = this.m_LureInfoTbl.GetHookLevel(index, lureLv) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitHook_Max(1f) * 20f;
    this.m_BeitDescription.setTextFileName("common/beit_description_" + index.ToString("D2"), 0);
    this.mCurrentIndex = index;
    this.mCurrentLevel = lureLv;
    this.m_StrengthButton.SetSprite("button_yes");
    this.m_CancelButton.SetSprite("button_no");
    this.m_StrengthButton.boxCollider.enabled = true;
    this.m_PurchaseText.gameObject.SetActive(true);
    this.gameObject.SetActive(true);
  }

  /// <summary>
  /// Maxed view. The price reads "----" and both next bars are scaled to zero, so only the current
  /// level shows. The upgrade button's collider is turned off so the button cannot be pressed.
  /// </summary>
  public void OpenLureStrengtheningDialogMaxGUI(int index)
  {
    if (null == this.m_LureInfoTbl)
      this.m_LureInfoTbl = Singleton<PlayerManager>.Instance.LureInfoData;
    int lureLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
    this.m_LurePurchaseNum.text = "----";
    this.m_LureName.setTextFileName("common/lure_name_" + index.ToString("D2"), 0);
    this.m_LureLv.text = "Lv" + lureLv;
    // Unlike the other views, this icon name uses the lure_icon prefix with the plugin segment.
    this.m_LureIcon.SetSprite("lure_icon" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(index).ToString("D2"));
    float powerBar = (this.m_LureInfoTbl.GetPowerLevel(index, lureLv - 1) - 1f) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitPower_Max(1f) * 20f;
    float powerNextBar = 0.0f;
    float hookBar = this.m_LureInfoTbl.GetHookLevel(index, lureLv - 1) / Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitHook_Max(1f) * 20f;
    float hookNextBar = 0.0f;
    this.m_AppealPowerBarMain.transform.SetLocalScaleX(powerBar);
    this.m_AppealRangeBarMain.transform.SetLocalScaleX(hookBar);
    this.m_AppealPowerNextBarMain.transform.SetLocalScaleX(powerNextBar);
    this.m_AppealRangeNextBarMain.transform.SetLocalScaleX(hookNextBar);
    this.m_AppealPowerNextBarMain.gameObject.SetActive(true);
    this.m_AppealRangeNextBarMain.gameObject.SetActive(true);
    this.mCurrentIndex = index;
    this.mCurrentLevel = lureLv;
    this.isMaxlv = true;
    string str = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
    this.m_StrengthButton.SetSprite("button_upgrade_" + str);
    this.m_CancelButton.SetSprite("button_cancel_" + str);
    this.m_StrengthFixText.gameObject.SetActive(false);
    this.m_StrengthMaxFixText.gameObject.SetActive(true);
    this.m_StrengthButton.boxCollider.enabled = false;
    this.m_PurchaseText.gameObject.SetActive(false);
    this.gameObject.SetActive(true);
  }

  private void LateUpdate()
  {
  }

  /// <summary>
  /// Handles the button for both buy and upgrade: charges the price the view showed (the default
  /// price to buy, the level's cost to upgrade) and adds the default count.
  /// </summary>
  private void PressedLureStrengtheningButton()
  {
    // A level-0 lure is treated as level 1, so the level message built below says Lv2.
    this.mCurrentLevel = this.mCurrentLevel == 0 ? this.mCurrentLevel + 1 : this.mCurrentLevel;
    // Read before the purchase is applied, so the buy event below is logged only when the lure was
    // at level 0 at the time of the press.
    int lureLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(this.mCurrentIndex);
    int price = this.mPrice;
    // With too few coins, the shortage panel is shown. In both cases the dialog closes at the end
    // of the method.
    if (Singleton<GameManager>.Instance.PlayerMoney < price)
    {
      this.m_CoinShortageGUI.SetActive(true);
      Singleton<SoundManager>.Instance.PlaySE("seCancel");
    }
    else if (Singleton<GameManager>.Instance.PlayerMoney >= price)
    {
      // Adds Common_DefaultPriceNum lures to the stock, then subtracts the price. For example,
      // 1500 coins and a price of 1000 leave 500.
      Singleton<GameManager>.Instance.PlayerData.addLureOwned(this.mCurrentIndex, Singleton<DefineTable>.Instance.LureParame.Common_DefaultPriceNum);
      Singleton<GameManager>.Instance.AddPlayerMoney(-price);
      int displayNumber = Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(this.mCurrentIndex);
      // The end dialog's icon uses the same modulo-2 rule as the buy view.
      int iconNumber = displayNumber % 2;
      this.m_LureNameText.setTextFileName("common/lure_name_" + this.mCurrentIndex.ToString("D2"), 0);
      this.m_EndDialogLureIcon.SetSprite("bait_icon_p" + iconNumber.ToString("D2"));
      if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
        this.m_StrengthText.text = "Lv" + (this.mCurrentLevel + 1) + "になりました！";
      else
        this.m_StrengthText.text = "Became Lv" + (this.mCurrentLevel + 1) + "!";
      string str = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
      // Loads Text/jp/shop/bought or Text/en/shop/bought from Resources and assigns it as the end
      // dialog's message text.
      this.m_StrengthText.text = ((TextAsset) Resources.Load("Text/" + str + "/shop/bought")).text;
      this.m_LevelUpSprite.SetActive(false);
      Singleton<SoundManager>.Instance.PlaySE("seButton");
      this.m_LureStrengtheningEndDialogGUI.SetActive(true);
      if (lureLv == 0)
      {
        // The event label is the name of the LureType enum member whose value equals the lure
        // index.
        GoogleAnalyticsV3.instance.LogEvent("BuyItem", "BuyLuer_" + ((BassLure.LureType) this.mCurrentIndex).ToString(), "Label", 0L);
      }
      // Saves to the cloud after each successful purchase or upgrade.
      Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
    }
    this.gameObject.SetActive(false);
  }

  /// <summary>
  /// Closing also resumes the stage timer when a StageFlow exists.
  /// </summary>
  private void CloseStrengtheningDialogGUI()
  {
    Singleton<SoundManager>.Instance.PlaySE("seCancel");
    if (Singleton<StageFlow>.IsAlive)
      Singleton<StageFlow>.Instance.IsTimeTimer = true;
    this.gameObject.SetActive(false);
  }

  /// <summary>
  /// Each frame, this refreshes the coin count when a text is set. It shows the reward-coin button
  /// only while AdmobRewardManager reports a loaded reward ad.
  /// </summary>
  private void Update()
  {
    if (this.m_NowCoinText != null)
      this.m_NowCoinText.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
    if (AdmobRewardManager.Instance.IsLode)
      this.m_RewardcoinButton.gameObject.SetActive(true);
    else
      this.m_RewardcoinButton.gameObject.SetActive(false);
  }
}
