/*
 * Lowercases an event name once and exposes its hash as EventManager's routing key.
 */
using UnityEngine;

public class EventTypeString {	
	private string mEventType;
	
	public EventTypeString(string eventTypeName) {
		mEventType = eventTypeName.ToLower();
	}

	public int Type {
		get {
			return mEventType.GetHashCode();
		}
	}

	public string TypeName {
		get {
			return mEventType;
		}
	}

}
