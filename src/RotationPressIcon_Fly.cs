/*
 * Rotates the owning RotationGUI_Fly by one or two steps when this icon is tapped, choosing the
 * direction and step count from the icon's current slot in the GUI's rotation info. The GUI and
 * icon index come from the inspector or SetRotationGUI, and the rotation info is read in Awake and
 * again in SetRotationInfo. Two-step moves run as coroutines that space the presses DelayTime
 * apart.
 */
using UnityEngine;
using System.Collections;

public class RotationPressIcon_Fly : MonoBehaviour
{
	/// <summary>
	/// Array fetched from the GUI; only the entry at m_RotationIconIndex is read, to get this
	/// icon's current slot.
	/// </summary>
	private RotationGUI_Fly.RotationInfo[] mRotationInfo;
	
	[SerializeField]
	private int m_RotationIconIndex;
	[SerializeField]
	private RotationGUI_Fly m_RotationGUI;
	
    void Awake()
	{
		if (m_RotationGUI)
		{
	        mRotationInfo = m_RotationGUI.getRotationInfo();
		}
    }
	
	/// <summary>
	/// The sound plays on every tap, even when the GUI is swiping or already moving and the tap is
	/// ignored.
	/// </summary>
	private void SliderIconPressed()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		if(!m_RotationGUI.IsSwiping)
		{
			if(!m_RotationGUI.IsRightMoveUpdate && !m_RotationGUI.IsLeftMoveUpdate)
			{
				// Slots 3 and 1 are one step right or left; slots 4 and 0 are two steps; slot 2 or
				// any other value causes no move.
				if (mRotationInfo[m_RotationIconIndex].CurrentIndex == 3)
				{
					m_RotationGUI.RightButtonPressed(1);
				}
				else if(mRotationInfo[m_RotationIconIndex].CurrentIndex == 4)
				{
					StartCoroutine("DelayRightTwiceMove");
				}
				else if (mRotationInfo[m_RotationIconIndex].CurrentIndex == 0)
				{
					StartCoroutine("DelayLeftTwiceMove");
				}
				else if (mRotationInfo[m_RotationIconIndex].CurrentIndex == 1)
				{
					m_RotationGUI.LeftButtonPressed(1);
				}
			}
		}
	}
	
	/// <summary>
	/// Fetching again here gives an icon the GUI's info when its GUI was set through SetRotationGUI
	/// after Awake had found none. The button is also pointed at the given camera.
	/// </summary>
	public void SetRotationInfo(Camera Gui3dCamera)
	{
		if (m_RotationGUI)
		{
	        mRotationInfo = m_RotationGUI.getRotationInfo();
		}
		GetComponent<tk2dButton>().viewCamera = Gui3dCamera;
	}
	
	public void SetRotationGUI(RotationGUI_Fly obj,int num)
	{
		m_RotationIconIndex = num;
		m_RotationGUI = obj;
	}
	
	private const int RightMoveMax = 2;
	private const int LeftMoveMax = 2;
	/// <summary>
	/// With two moves, the first press is immediate and the second follows 0.45 s later, so a
	/// double move takes about 0.9 s.
	/// </summary>
	private const float DelayTime = 0.45f;
	
	// 右に移動ボタンをタップしたときの処理
	private IEnumerator DelayRightTwiceMove() {
		
		for(int i = 0; i < RightMoveMax; i++)
		{
			m_RotationGUI.RightButtonPressed(1);
			yield return new WaitForSeconds(DelayTime);
		}
	}
	
	// 左に移動ボタンをタップしたときの処理
	private IEnumerator DelayLeftTwiceMove() {
		
		for(int i = 0; i < LeftMoveMax; i++)
		{
			m_RotationGUI.LeftButtonPressed(1);
			yield return new WaitForSeconds(DelayTime);
		}
	}
}
