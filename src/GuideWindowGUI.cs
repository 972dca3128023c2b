using UnityEngine;

public class GuideWindowGUI : MonoBehaviour {

  [SerializeField]
  private tk2dSprite guideText;
  [SerializeField]
  private tk2dSprite guideIcon; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  private void SetGuideText(string str) {
    guideText.SetSprite(str);
  }

  /// <summary>
  /// This overload takes no name and always sets the icon, not the text.
  /// </summary>
  private void SetGuideText() {
    guideIcon.SetSprite("gude_veteran");
  }

}
