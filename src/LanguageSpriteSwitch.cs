/*
 * Swaps a tk2dSprite between its Japanese and English variants once, on Awake, by rewriting the
 * suffix of the sprite name to match LanguageManager's current language. A sprite whose name ends
 * in neither suffix is left unchanged.
 */
using System;
using UnityEngine;

public class LanguageSpriteSwitch : MonoBehaviour
{
  private void Awake()
  {
    tk2dSprite component = this.GetComponent<tk2dSprite>();
    if (component)
      LanguageSpriteSwitch.ChangeSprite(component);
    else
      Debug.LogError(this.name + ":LanguageSpriteSwitchスタートアップエラー:スプライトがありません");
  }

  private void Update()
  {
  }

  private static void ChangeSprite(tk2dSprite sprite)
  {
    string name = sprite.CurrentSprite.name;
    if (name.EndsWith("_jp"))
    {
      if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
        return;
      // For example, "logo_jp" loses its last three characters and becomes "logo_en".
      string str = name.Remove(name.Length - "_jp".Length) + "_en";
      sprite.SetSprite(str);
    }
    else
    {
      if (!name.EndsWith("_en") || LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
        return;
      string str = name.Remove(name.Length - "_en".Length) + "_jp";
      sprite.SetSprite(str);
    }
  }
}
