/// <summary>
/// Delegate type taking no arguments and returning nothing, named for screen size changes.
/// </summary>
public delegate void OnScreenSizeChange ();
