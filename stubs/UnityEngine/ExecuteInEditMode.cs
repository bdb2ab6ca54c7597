// Stand-in for the engine's ExecuteInEditMode (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
	// Only the editor runs scripts outside play; here it changes nothing.
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
