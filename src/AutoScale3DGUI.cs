/*
 * Once, in Start, fits a GUI object to the tk2d camera's target resolution using a per-axis factor
 * of target size over native size. It scales the object's position in world or local space, as
 * chosen. It then multiplies the existing localScale by factors picked by scalingMode. When no
 * camera is assigned, it is looked up on a GameObject named "GUICamera".
 */
using UnityEngine;


public class AutoScale3DGUI : MonoBehaviour {
	[SerializeField]
    private tk2dCamera viewCamera;

    public enum ScalingMode
    {
        UseMin,
        UseMax,
        UseMin3D,
        UseMax3D,
        UseIndividual
    }
	[SerializeField]
    ScalingMode scalingMode;
    public enum PositionScalingMode
    {
        Global,
        Local
    }
	[SerializeField]
	PositionScalingMode positionScalingMode;
	[SerializeField]
	private float mZpos;
    void Start()
    {
		if(viewCamera == null) {
			GameObject obj = GameObject.Find("GUICamera");
			viewCamera = obj.GetComponent<tk2dCamera>();
		}
			
        Vector2 scale;
 
        // For example, a target twice as wide and 1.5 times as tall as native gives a scale of (2,
        // 1.5).
        scale.x = viewCamera.TargetResolution.x / ((float)viewCamera.NativeResolution.x);
        scale.y = viewCamera.TargetResolution.y / ((float)viewCamera.NativeResolution.y);
 
        // Note: The positional scaling algorithm is wrong as it doesn't take rotation into account
        // You won't notice it unless your gui item is both rotated and offset from the pivot point
        Vector3 pos;
		if(positionScalingMode == PositionScalingMode.Global) {
        	pos = transform.position;
		}
		else {
			pos = transform.localPosition;	
		}
        pos.x *= scale.x;
        pos.y *= scale.y;
        // Only the two 3D modes scale depth by the horizontal factor. Every other mode multiplies
        // z by a fixed 1.125, whatever the resolution.
        if(scalingMode == ScalingMode.UseMin3D || 
			scalingMode == ScalingMode.UseMax3D)
		{
           	pos.z *= scale.x;
        }
        else
        {
            pos.z *= 1.125f;
        }
		
		// Any nonzero mZpos acts only as a switch: z goes back to its unscaled value from the same
		// space, and the number itself is never used.
		if(mZpos != 0) {
			if(positionScalingMode == PositionScalingMode.Global) {
				pos.z = transform.position.z;
			}
			else {
				pos.z = transform.localPosition.z;	
			}
		}
    
		if(positionScalingMode == PositionScalingMode.Global) {
        	transform.position = pos;
		}
		else {
			transform.localPosition = pos;	
		}
 
        //_Default
        float scaleResult, scaleResultDepth, scaleResultDepth3D;
        if(scalingMode == ScalingMode.UseMin || scalingMode == ScalingMode.UseMin3D)
        {
            scaleResult = scaleResultDepth = Mathf.Min(scale.x, scale.y);
            scaleResultDepth3D = 1.125f;
        }
        else if(scalingMode == ScalingMode.UseMax || scalingMode == ScalingMode.UseMax3D)
        {
            scaleResult = scaleResultDepth = Mathf.Max(scale.x, scale.y);
            scaleResultDepth3D = 0.75f / 0.5625f;   // max / min = MAX / 16:9
        }
        else
        {
            scaleResult = scale.x;
            scaleResultDepth = scale.y;
            scaleResultDepth3D = Mathf.Lerp(scale.x, scale.y, 0.5f);  // scale middle
        }
 
        //UseMin3D
        if(scalingMode == ScalingMode.UseMin3D){
            scaleResultDepth3D = Mathf.Min(scale.x, scale.y);
        }else if(scalingMode == ScalingMode.UseMax3D ){
            scaleResultDepth3D = Mathf.Max(scale.x, scale.y);
        }else{
            scaleResultDepth3D = Mathf.Lerp(scale.x, scale.y, 0.5f);    // scale middle
        }
 
        Vector3 s = transform.localScale;
        // This multiplies the current scale, so running this logic a second time would compound
        // it. With scale (2, 1.5) and UseIndividual, x doubles and y grows by 1.5.
        transform.localScale = new Vector3(s.x * scaleResult, s.y * scaleResultDepth, s.z * scaleResultDepth3D);
    }
 
}
