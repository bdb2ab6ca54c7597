// Stand-in for the engine's KeyCode (UnityEngine), written for this project.
namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape,
		Space,
		Alpha1,
		Alpha2,
		Alpha3,
		F2,
		F5,
		F6,
		F11,
		KeypadPlus,
		KeypadMinus,
		LeftShift,
		RightShift,
		LeftControl,
		RightControl,
		LeftAlt,
		RightAlt
	}
}
