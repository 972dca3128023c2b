/*
 * Sender-side event payload: its lowercased event text's hash is the routing key, and triggerPos
 * is this object's position.
 */
using UnityEngine;

/* Eventの送受信に必要な情報を持つクラス。
 * 送信側はこのクラスを用意する。
 */
public class SimpleEventData : BaseEventData {
	[SerializeField]
    private string _EventType;
	public Vector3 triggerPos { get { return transform.position; } }	// イベントを発生させる位置(このオブジェクトの位置)

	void Start() {
		// Type read before Start runs hashes the text as typed in the inspector, which fails to
		// match lowercased receivers when it contains capitals.
		_EventType = _EventType.ToLower();
	}

	public override int Type {
		get {
			return _EventType.GetHashCode();
		}
	}

    public override string TypeName {
		get {
			return _EventType;
		}
	}
}
