/*
 * On open, places the main info under the GUI root and the limit info under the main info, then
 * logs; closing does nothing.
 */
using UnityEngine;

public class GameMenuGUI : GUIBase {

	[SerializeField]
	private GameObject mainInfo;
	[SerializeField]
	private GameObject limitInfo;


	public override void OpenStart ()
	{
		mainInfo.transform.parent = this.GUI.transform;
		limitInfo.transform.parent = mainInfo.transform;
		Singleton<DebugManager>.Instance.DebugLog("MainMenu");
	}

	public override void CloseStart ()
	{

	}
}
