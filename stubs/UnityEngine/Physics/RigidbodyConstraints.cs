// Stand-in for the engine's RigidbodyConstraints (UnityEngine): the axes a Rigidbody may not move along.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionY = 4
	}
}
