/*
 * Base asset for table data, with an empty overridable Init hook.
 */
using UnityEngine;

public class BaseExcelData : ScriptableObject {
	public virtual void Init() {}
}
