/*
 * Base for panels that toggle a GUI object. Open and Close act only on a state change, then call
 * the OpenStart or CloseStart hook that subclasses override and log it, so repeated calls don't
 * rerun the hooks.
 */
using UnityEngine;

public class GUIBase : MonoBehaviour {
	[SerializeField] protected GameObject GUI;

	public void Open(){
		if(!GUI.activeSelf){
			GUI.SetActive (true);
			OpenStart ();
			Singleton<DebugManager>.Instance.DebugLog ("OPEN " + this);
		}
	}
	public virtual void OpenStart(){

	}

	public void Close(){
		if(GUI.activeSelf){
			GUI.SetActive (false);
			CloseStart ();
			Singleton<DebugManager>.Instance.DebugLog ("CLOSE " + this);
		}
	}
	public virtual void CloseStart(){
		
	}

	public virtual void ChangeGUIMySelf(){
		Singleton<InGameGUIManager>.Instance.CnageGUI (this);
	}
}
