using UnityEngine;

/* Eventの送受信に必要な情報を持つクラス。
 * 送信側はこのクラスを用意する。
 */
public class SimpleEventData : BaseEventData {
	/// <summary>
	/// The name is lower-cased in Start, so Type read before Start may hash the original casing and
	/// miss receivers.
	/// </summary>
	[SerializeField]
    private string _EventType;

	void Start() {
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
