/*
 * Each frame, hides this renderer while the current stage camera is closer than the fish display
 * distance and shows it otherwise. If there is no live camera manager or camera, the renderer
 * keeps its last state.
 */
using UnityEngine;

public class FishsEffectsController : MonoBehaviour
{
	Renderer mRenderer;
	// Use this for initialization
	void Start ()
	{
		mRenderer = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// カメラまでの距離が一定値未満なら無効にする
		if(Singleton<StageCameraManager>.IsAlive)
		{
			CameraBase cameraBase = Singleton<StageCameraManager>.Instance.GetCameraBase(Singleton<StageCameraManager>.Instance.getCameraType_Type());
			if(cameraBase)
			{
				if(Vector3.Distance(cameraBase.transform.position,this.transform.position) < Singleton<DefineTable>.Instance.FishParame.FishsDisplayDistance)
				{
					mRenderer.enabled = false;
				}
				else
				{
					mRenderer.enabled = true;
				}
			}
		}
	}
}
