using UnityEngine;

/// <summary>
/// Singleton with no behaviour of its own; Start and Update are empty.
/// </summary>
public class MissionInfoManager : Singleton<MissionInfoManager> {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
