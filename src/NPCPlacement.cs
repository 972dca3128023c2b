/*
 * An empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class NPCPlacement : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
