/*
 * Fades a UI Text's Outline and Shadow together with the text. Awake records each effect's
 * starting alpha. Every frame, Update sets each effect's alpha to that starting alpha times the
 * text colour's alpha. With no Text on the object, both methods return early and nothing is
 * changed.
 */
using UnityEngine;

using UnityEngine.UI;

public class AlphaBlendText : MonoBehaviour{
    private Text mText;
    private Outline mOutLine;
    private float mDefaultOutLineAlpha;
    private Shadow mShadow;
    private float mDefaultShadowAlpha;

    void Awake() {
        mText = GetComponent<Text>();
        if (!mText) {
            return;
        }
        mOutLine = GetComponent<Outline>();
        mShadow = GetComponent<Shadow>();
        if (mOutLine) {
            mDefaultOutLineAlpha = mOutLine.effectColor.a;
        }
        if (mShadow) {
            mDefaultShadowAlpha = mShadow.effectColor.a;
        }
    }

	// Update is called once per frame
	void Update () {
        if (!mText) {
            return;
        }
        if (mOutLine) {
            Color color = mOutLine.effectColor;
            // Multiplying the stored starting alpha, not the current one, keeps frames from
            // compounding: a starting alpha of 0.5 and a text alpha of 0.4 always give 0.2.
            color.a = mDefaultOutLineAlpha * mText.color.a;
            mOutLine.effectColor = color;
        }
        if (mShadow) {
            Color color = mShadow.effectColor;
            color.a = mDefaultShadowAlpha * mText.color.a;
            mShadow.effectColor = color;
        }
	}
}
