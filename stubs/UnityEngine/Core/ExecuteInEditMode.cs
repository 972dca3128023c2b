// Stand-in for the engine's ExecuteInEditMode attribute (UnityEngine): no edit mode here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
