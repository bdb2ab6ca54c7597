// Stand-in for the engine's HideInInspector (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
