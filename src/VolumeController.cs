/*
 * Drives a BGM or SE volume slider from touches. Press and auto-fire events on this object's
 * tk2dButton take the first touch's x and map it between MinPosX and MaxPosX to a 0–1 volume. The
 * bar and cursor are then updated and the value is written to GameManager and SoundManager. Start
 * reads the stored volume back to place the slider.
 */
using UnityEngine;

public class VolumeController : MonoBehaviour {

	public enum VolumeType {
		BGM,
		SE
	}

	[SerializeField] VolumeType volumeType;

	[SerializeField] tk2dSprite barSprite;
	[SerializeField] GameObject cursorSprite;
	float mResolutionScale;

	void Start () {
		tk2dButton control = this.gameObject.GetComponent<tk2dButton>();
		control.ButtonDownEvent += this.ButtonDownController;
		control.ButtonAutoFireEvent += this.ButtonAutoFireController;

		// Every limit below is multiplied by this ratio, so it must be set before SetVolume;
		// native width 1536 over base 768 gives 2, widening -200..200 to -400..400.
		mResolutionScale = Singleton<AppInfo>.Instance.NativeResolution.x / Singleton<AppInfo>.Instance.BaseResolution.x;

		if (volumeType == VolumeType.BGM) {
			this.SetVolume(Singleton<GameManager>.Instance.BGMVolume);
		}
		else {
			this.SetVolume(Singleton<GameManager>.Instance.SEVolume);
		}
	}

	public void ButtonDownController(tk2dButton source) {
		this.SetVolumeFromPosition(Common.GetTouchPosition(0).x);
	}
	
	public void ButtonAutoFireController(tk2dButton sorce) {
		this.SetVolumeFromPosition(Common.GetTouchPosition(0).x);
	}

	/// <summary>
	/// Does not clamp, so volume is expected in 0..1.
	/// </summary>
	public void SetVolume(float volume) {
		barSprite.scale = new Vector3(MaxBarScale * volume, 1.0f, 1.0f);
		float width = Mathf.Abs(MaxPosX - MinPosX);
		Vector3 pos = cursorSprite.transform.localPosition;
		cursorSprite.transform.localPosition = new Vector3(MinPosX + width * volume, pos.y, pos.z);
	}

	public void SetVolumeFromPosition(float posX) {
		// Moves the origin to the screen centre; on a 1024-wide screen a touch at 612 becomes 100.
		posX -= Screen.width * 0.5f;
		Singleton<DebugManager>.Instance.DebugLog("posX" + posX);
		float width = Mathf.Abs(MaxPosX - MinPosX);
		// With limits -200 and 200, posX 100 gives 300 / 400 = 0.75; points past either end are
		// forced to 0 or 1 below.
		float volume = (posX - MinPosX) / width;
		Singleton<DebugManager>.Instance.DebugLog("posX" + posX);
		Singleton<DebugManager>.Instance.DebugLog("volume" + volume);
		if (posX > MaxPosX) {
			volume = 1.0f;
		}
		else if (posX < MinPosX) {
			volume = 0.0f;
		}
		Vector3 pos = cursorSprite.transform.localPosition;
		barSprite.scale = new Vector3(MaxBarScale * volume, 1.0f, 1.0f);
		cursorSprite.transform.localPosition = new Vector3(MinPosX + width * volume, pos.y, pos.z);
		this.SetTargetVolume(volume);
	}


	/// <summary>
	/// Stores the volume of the slider's type in GameManager and in SoundManager.
	/// </summary>
	public void SetTargetVolume(float volume) {
		if (volumeType == VolumeType.BGM) {
			Singleton<GameManager>.Instance.BGMVolume = volume;
			Singleton<SoundManager>.Instance.BGMVolume = volume;
		}
		else {
			Singleton<GameManager>.Instance.SEVolume = volume;
			Singleton<SoundManager>.Instance.SEVolume = volume;
		}
	}

	[SerializeField] float minPosX = -200.0f;

	public float MinPosX {

		get {
			return this.minPosX * mResolutionScale;
		}
	}


	[SerializeField] float maxPosX = 200.0f;

	public float MaxPosX {
		get {
			return this.maxPosX * mResolutionScale;
		}
	}


	[SerializeField] float maxBarScale = 25.0f;
	public float MaxBarScale {
		get {
			return this.maxBarScale * mResolutionScale;
		}
	}
}
