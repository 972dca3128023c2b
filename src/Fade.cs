/*
 * Singleton screen fader that survives scene loads and drives two filter objects, a default one
 * and a white one, through iTween value tweens on their material alpha. Fade-outs raise alpha from
 * 0 to 1 and turn the filter on. Fade-ins lower alpha from 1 to 0 and turn the filter off when
 * done. InitFade holds alpha at 1 for the given time. Each completion handler calls SendMessage
 * with the stored method name on the stored target. The fade-in methods never activate a filter,
 * so for a fade-in to be seen, that filter must already be active, for example left on by a
 * fade-out.
 */
using UnityEngine;
using System.Collections;

public class Fade : Singleton<Fade> {
	[SerializeField]
	private GameObject filter;

	[SerializeField]
	GameObject m_WhiteFilter;
	
	/// <summary>
	/// Only one callback is held. A second fade started before the first ends overwrites it, so
	/// both completions call the newer callback.
	/// </summary>
	private GameObject mCallbackTarget;
	private string mCallbackMethodName;

	
	/// <summary>
	/// Default duration in seconds for the overloads that take no time.
	/// </summary>
	private float defaultFadeTime = 0.5f;
	public float DefaultFadeTime {
		get {
			return defaultFadeTime;
		}
	}
	
	void Awake() {
		// Duplicates destroy their GameObject; the first instance persists.
		if(this == Singleton<Fade>.Instance) {
			DontDestroyOnLoad(this.gameObject);
		}
		else {
			Destroy(this.gameObject);
		}

	}
	
	public void FadeIn()
	{
		FadeIn(defaultFadeTime, null, null);
	}
	
	public void FadeIn(float time)
	{
		FadeIn(time, null, null);
	}

	public void FadeIn(float time, GameObject callbackTarget, string callbackMethodName) {
		mCallbackTarget = callbackTarget;
		mCallbackMethodName = callbackMethodName;
		// iTween passes each interpolated value to the onupdate method and calls oncomplete at the
		// end, both on this object.
		Hashtable ht = new Hashtable();
		ht.Add("from", 1f);
		ht.Add("to", 0f);
		ht.Add("time", time);
		// Ignoring the time scale lets fades run while the game is paused with timeScale at 0.
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("onupdate", "UpdateFade");
		ht.Add("oncomplete", "CompleteFadeIn");
		
		iTween.ValueTo(gameObject, ht);

        //NCMBの接続回数加算
        if (Singleton<NCMBEventManager>.IsAlive)
        {
            // When an NCMBEventManager singleton exists, each FadeIn call also calls its
            // AddSyncConnectingCount_Load(0).
            Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load(0);
        }
	}

	/// <summary>
	/// Tweens from 1 to 1, holding the default filter fully opaque for the time given. Its
	/// completion handler does nothing, and any pending callback is cleared.
	/// </summary>
	public void InitFade(float time) {
		mCallbackTarget = null;
		mCallbackMethodName = null;
		Hashtable ht = new Hashtable();
		ht.Add("from", 1f);
		ht.Add("to", 1f);
		ht.Add("time", time);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("onupdate", "UpdateFade");
		ht.Add("oncomplete", "CompleteInitFade");
		
		iTween.ValueTo(gameObject, ht);
	}

	public void FadeOut()
	{
		FadeOut(defaultFadeTime, null, null);
	}
	
	public void FadeOut(float time) {
		FadeOut(time, null, null);
	}
	
	public void FadeOut(float time, GameObject callbackTarget, string callbackMethodName) {
		mCallbackTarget = callbackTarget;
		mCallbackMethodName = callbackMethodName;
		Hashtable ht = new Hashtable();
		ht.Add("from", 0f);
		ht.Add("to", 1f);
		ht.Add("time", time);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("onupdate", "UpdateFade");
		ht.Add("oncomplete", "CompleteFadeOut");
		
		iTween.ValueTo(gameObject, ht);
		
		// The filter is activated right after the tween starts. It stays on after completion,
		// ready for a later FadeIn.
		filter.SetActive(true);
	}
	
	public void WhiteFadeOut() {
		WhiteFadeOut(defaultFadeTime, null, null);
	}
	
	public void WhiteFadeOut(float time) {
		WhiteFadeOut(time, null, null);
	}
	
	public void WhiteFadeOut(float time, GameObject callbackTarget, string callbackMethodName) {
		mCallbackTarget = callbackTarget;
		mCallbackMethodName = callbackMethodName;
		Hashtable ht = new Hashtable();
		ht.Add("from", 0f);
		ht.Add("to", 1f);
		ht.Add("time", time);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("onupdate", "UpdateWhiteFade");
		ht.Add("oncomplete", "CompleteWhiteOut");
		
		iTween.ValueTo(gameObject, ht);
		
		// Like FadeOut, this leaves the white filter on after completion.
		m_WhiteFilter.SetActive(true);
	}

	public void WhiteFadeIn()
	{
		WhiteFadeIn(defaultFadeTime, null, null);
	}
	
	public void WhiteFadeIn(float time)
	{
		WhiteFadeIn(time, null, null);
	}
	
	public void WhiteFadeIn(float time, GameObject callbackTarget, string callbackMethodName) {
		mCallbackTarget = callbackTarget;
		mCallbackMethodName = callbackMethodName;
		Hashtable ht = new Hashtable();
		ht.Add("from", 1f);
		ht.Add("to", 0f);
		ht.Add("time", time);
		ht.Add("ignoretimescale", true);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("onupdate", "UpdateWhiteFade");
		ht.Add("oncomplete", "CompleteWhiteIn");
		
		iTween.ValueTo(gameObject, ht);
	}

	private void UpdateFade(float alpha) {
		// Renderer.material returns this renderer's own material instance, so changing the alpha
		// does not alter the shared material asset.
		Color color = filter.GetComponent<Renderer>().material.color;
		color.a = alpha;
		filter.GetComponent<Renderer>().material.color = color;
	}
	
	private void UpdateWhiteFade(float alpha) {
		Color color = m_WhiteFilter.GetComponent<Renderer>().material.color;
		color.a = alpha;
		m_WhiteFilter.GetComponent<Renderer>().material.color = color;
	}
	
	private void CompleteFadeIn() {
		Singleton<DebugManager>.Instance.DebugLog("CompleteFadeIn");
		// The filter is switched off before the callback runs, so a callback that starts a new
		// FadeOut turns it back on.
		filter.SetActive(false);
		// No callback runs when the target is missing or destroyed, or the method name is null or
		// empty.
		if(mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0) {
			return;
		}
		mCallbackTarget.SendMessage(mCallbackMethodName);
	}

    private void CompleteFadeOut()
	{
		Singleton<DebugManager>.Instance.DebugLog("CompleteFadeOut");
		if(mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0) {
			return;
		}
		mCallbackTarget.SendMessage(mCallbackMethodName);
	}
	
	private void CompleteWhiteIn() {
		m_WhiteFilter.SetActive(false);
		if(mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0) {
			return;
		}
		mCallbackTarget.SendMessage(mCallbackMethodName);
	}
	
	/// <summary>
	/// Unlike CompleteWhiteIn, this leaves the white filter active.
	/// </summary>
	private void CompleteWhiteOut() {
		if(mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0) {
			return;
		}
		mCallbackTarget.SendMessage(mCallbackMethodName);
	}

	/// <summary>
	/// Needed as the oncomplete target for InitFade; it does nothing.
	/// </summary>
	private void CompleteInitFade() {}
}
