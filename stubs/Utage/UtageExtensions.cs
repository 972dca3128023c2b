// Stand-in for the extension methods of the Utage asset's namespace UtageExtensions that MissionMoveGUI
// calls. (A global-namespace extension of the same name, if the game has one, is chosen first.)
using UnityEngine;

namespace UtageExtensions
{
	public static class UtageExtensions
	{
		/// <summary>ローカル座標の y だけを変える</summary>
		public static void SetLocalPositionY(this Transform transform, float y)
		{
			Vector3 pos = transform.localPosition;
			pos.y = y;
			transform.localPosition = pos;
		}
	}
}
