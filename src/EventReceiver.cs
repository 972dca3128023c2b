/*
 * Lets an object react to events by name. Each entry pairs an event-type text with a method name.
 * In Start, each entry's text is lowercased, and RecieveEvent is registered with EventManager
 * under that text's hash. When an event comes in, every entry whose hash matches triggers
 * SendMessage with its method name on this GameObject. In OnDestroy, the registrations are
 * removed, but only if Start managed to register.
 */
using UnityEngine;

/* 受信するEventのTypeとMethod名を定義する。
 * このオブジェクト以下でEventを受信した時Methodが呼ばれる。
 */
[System.Serializable]
public class EventRecieveInfo {
	[SerializeField]
	private string _EventType;

	[SerializeField]
	private string _MethodName;
	
	public void ToLower() {
		// Changes the stored field itself, so every later Type read hashes the lowercase text.
		// Senders must hash the same lowercase text to match.
		_EventType = _EventType.ToLower();
	}
	
	public int Type {
		get {
			return _EventType.GetHashCode();
		}
	}

	public string MethodName {
		get {
			return _MethodName;
		}
	}

}

/* 指定したEventListenerに合うEventを受け取るクラス。
 */
public class EventReceiver : MonoBehaviour {
	[SerializeField]
	private EventRecieveInfo[] _RecieveInfoArray;
	
	/// <summary>
	/// Set only after at least one registration. If it stays false, RecieveEvent does nothing and
	/// OnDestroy skips removal.
	/// </summary>
	private bool mIsRecieveEntry;
	
	void Start() {
		foreach(EventRecieveInfo info in _RecieveInfoArray) {
            if(Singleton<EventManager>.IsAlive) {		
						info.ToLower();
			            Singleton<EventManager>.Instance.AddHandler(
				            info.Type, 
				            new EventManager.HandleEvent(RecieveEvent));
			
			            mIsRecieveEntry =  true;
            }
		}

	}

	void OnDestroy() {
		foreach(EventRecieveInfo info in _RecieveInfoArray) {
            if( (Singleton<EventManager>.IsAlive) && (mIsRecieveEntry) ) {		
						// A new delegate for the same method on this instance compares equal to
						// the one added, so the removal finds it.
						Singleton<EventManager>.Instance.RemoveHandler(
							info.Type,
							new EventManager.HandleEvent(RecieveEvent));
			}
        }
	}
		
	// EventのIDとEventManagerの登録情報が同じだったら、指定されたメソッド呼び出す。
	public bool RecieveEvent(BaseEventData eventData) {
		foreach(EventRecieveInfo info in _RecieveInfoArray) {
			// Events reaching an inactive object are accepted but ignored. Each entry with a
			// matching type sends its own message.
			if( (eventData.Type == info.Type) &&
                (this.gameObject.activeInHierarchy == true) && 
                (mIsRecieveEntry == true) ) {
				// メソッド名を伝達して、メソッド呼び出し。
				gameObject.SendMessage(info.MethodName);
			}
		}

		// Always returns true, even when no entry matched.
		return true;
	}
	
	
}
