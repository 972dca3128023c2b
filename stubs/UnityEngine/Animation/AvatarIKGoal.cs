// Stand-in for the engine's AvatarIKGoal (UnityEngine): the hands and feet inverse kinematics can place.
namespace UnityEngine
{
	public enum AvatarIKGoal
	{
		LeftFoot = 0,
		RightFoot = 1,
		LeftHand = 2,
		RightHand = 3
	}
}
