// Stand-in for the 2D Toolkit's tk2dCamera: the 2D camera's resolutions. The native resolution is the
// one the screens were laid out for; the target resolution is the screen's.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] private int nativeResolutionWidth = 1280;
	[SerializeField] private int nativeResolutionHeight = 720;

	public Vector2 NativeResolution
	{
		get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); }
	}

	public Vector2 TargetResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}
}
