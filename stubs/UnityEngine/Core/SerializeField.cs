// Stand-in for the engine's SerializeField attribute (UnityEngine): a private field the inspector keeps.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
