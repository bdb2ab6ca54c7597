// Stand-in for the engine's RequireComponent (UnityEngine), written for this project.
using System;

namespace UnityEngine
{
	// AddComponent adds the named components first where the object lacks them.
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;

		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }

		public RequireComponent (Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}
}
