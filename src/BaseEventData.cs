/*
 * Abstract event payload; subclasses supply EventManager's integer routing key and readable name.
 */
using UnityEngine;

/* Eventの送受信に使う情報の基底クラス。
 */
public abstract class BaseEventData : MonoBehaviour {
	public abstract int Type {
		get;
	}

	public abstract string TypeName {
		get;
	}
}
