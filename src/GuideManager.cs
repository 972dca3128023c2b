using UnityEngine;

public class GuideManager : Singleton<GuideManager> {

  [SerializeField]
  public tk2dSprite guideText;
  [SerializeField]
  public tk2dSprite guideIcon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// str must name a sprite in the guide text sprite's collection.
  /// </summary>
  public void SetGuideText(string str){
    guideText.SetSprite(str);
  }

  public void SetGuideIcon(string str){
    // The argument is ignored; the icon is always set to the same sprite name.
    guideIcon.SetSprite("gude_veteran"); 
  }

}
