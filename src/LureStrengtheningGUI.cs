/*
 * Keeps a scrolling list of lure upgrade rows in step with the player's lure levels. OnEnable
 * refreshes the rows and restores the list's scroll position. It uses the shop view's saved
 * position while in the shop and the settings view's position otherwise. Update then refreshes
 * every row each frame. Each row shows a buy price at level 0, an upgrade price and level step at
 * levels 1 to 9, and a completed button from level 10 up, with button textures chosen by language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LureStrengtheningGUI : MonoBehaviour
{
  [SerializeField]
  private ShopInfoTbl m_ShopInfotbl;
  [SerializeField]
  private Text[] m_LureLevelText;
  [SerializeField]
  private Text[] m_CoinNum;
  [SerializeField]
  private GameObject[] m_WhiteBack;
  [SerializeField]
  private GameObject[] m_CoinIcon;
  [SerializeField]
  private RawImage[] m_StrengthButton;
  [SerializeField]
  private RawImage[] m_StrengthCompButton;
  [SerializeField]
  private GameObject m_LureStrengtheningEndDialogGUI;
  [SerializeField]
  private RawImage[] m_StrengthRawImage;
  [SerializeField]
  private RawImage[] m_MaxStrengthRawImage;
  [SerializeField]
  private Texture[] m_StrengthTexture;
  [SerializeField]
  private Texture[] m_MaxStrengthTexture;
  [SerializeField]
  [Header("買うボタンテクスチャ")]
  private Texture[] m_BuyTexture;
  [SerializeField]
  private RectTransform m_Content;

  private void OnEnable()
  {
    this.LureStrengtheningGUIUpdate();
    int viewIndex = 0;
    float scrollPosY = 0.0f;
    // The else-if below covers every other status, so one of the two saved positions is always
    // used.
    if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop)
    {
      viewIndex = Singleton<ShopGUIManager>.Instance.CurrentShopIndex;
      scrollPosY = Singleton<GameManager>.Instance.GetShopScrollBarPosY(viewIndex);
    }
    else if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Shop)
    {
      viewIndex = Singleton<GameManager>.Instance.SettingViewNum;
      scrollPosY = Singleton<GameManager>.Instance.GetSettingScrollBarPosY(viewIndex);
    }
    // A negative saved position is clamped to 0 before it is applied to the content's y.
    if (scrollPosY < 0.0f)
      this.m_Content.SetLocalPositionY(0.0f);
    else
      this.m_Content.SetLocalPositionY(scrollPosY);
  }

  private void Update()
  {
    this.LureStrengtheningGUIUpdate();
  }

  private void LureStrengtheningGUIUpdate()
  {
    // Row i shows lure i. Every parallel array must hold at least as many entries as
    // m_LureLevelText.
    for (int index = 0; index < this.m_LureLevelText.Length; ++index)
    {
      int lureLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
      if (lureLv == 0)
      {
        // An unowned lure shows Lv1 with a fixed price of 1000.
        this.m_LureLevelText[index].text = "Lv1";
        this.m_CoinNum[index].text = 1000.ToString();
        this.m_CoinNum[index].gameObject.SetActive(true);
        this.m_LureLevelText[index].gameObject.SetActive(true);
        this.m_WhiteBack[index].SetActive(true);
        this.m_CoinIcon[index].SetActive(true);
        this.m_StrengthButton[index].gameObject.SetActive(true);
        this.m_StrengthCompButton[index].gameObject.SetActive(false);
      }
      else if (lureLv < 10)
      {
        // Level 4 shows "Lv4→Lv5" and the price at strengtheningLureCoin[3].
        this.m_LureLevelText[index].text = "Lv" + lureLv + "→Lv" + (lureLv + 1);
        this.m_CoinNum[index].text = this.m_ShopInfotbl.getShopInfo().strengtheningLureCoin[lureLv - 1].ToString();
        this.m_CoinNum[index].gameObject.SetActive(true);
        this.m_LureLevelText[index].gameObject.SetActive(true);
        this.m_WhiteBack[index].SetActive(true);
        this.m_CoinIcon[index].SetActive(true);
        this.m_StrengthButton[index].gameObject.SetActive(true);
        this.m_StrengthCompButton[index].gameObject.SetActive(false);
      }
      else
      {
        // Level 10 and above hide the price, level and background, and show only the completed
        // button.
        this.m_CoinNum[index].gameObject.SetActive(false);
        this.m_LureLevelText[index].gameObject.SetActive(false);
        this.m_WhiteBack[index].SetActive(false);
        this.m_CoinIcon[index].SetActive(false);
        this.m_StrengthButton[index].gameObject.SetActive(false);
        this.m_StrengthCompButton[index].gameObject.SetActive(true);
      }
      if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
      {
        // Level 0 uses the buy texture and other levels use the upgrade texture. The maxed texture
        // is set whatever the level.
        if (lureLv == 0)
          this.m_StrengthRawImage[index].texture = this.m_BuyTexture[Bass3Define.Jp_Texture_Index];
        else
          this.m_StrengthRawImage[index].texture = this.m_StrengthTexture[Bass3Define.Jp_Texture_Index];
        this.m_MaxStrengthRawImage[index].texture = this.m_MaxStrengthTexture[Bass3Define.Jp_Texture_Index];
      }
      else
      {
        if (lureLv == 0)
          this.m_StrengthRawImage[index].texture = this.m_BuyTexture[Bass3Define.En_Texture_Index];
        else
          this.m_StrengthRawImage[index].texture = this.m_StrengthTexture[Bass3Define.En_Texture_Index];
        this.m_MaxStrengthRawImage[index].texture = this.m_MaxStrengthTexture[Bass3Define.En_Texture_Index];
      }
    }
  }

  /// <summary>
  /// Hides the end dialog object assigned to this list.
  /// </summary>
  private void CloseLureStrengtheningEndDialogGUI()
  {
    this.m_LureStrengtheningEndDialogGUI.SetActive(false);
  }
}
