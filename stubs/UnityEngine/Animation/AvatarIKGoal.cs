// Stand-in for the engine's AvatarIKGoal (UnityEngine): the hand inverse kinematics would place (the game
// uses only the right hand).
namespace UnityEngine
{
	public enum AvatarIKGoal
	{
		RightHand = 3
	}
}
