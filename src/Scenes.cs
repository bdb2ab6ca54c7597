/// <summary>
/// Names five scenes: Loader, Menu, Game, WorldMap and Editor.
/// </summary>
public enum Scenes {
	Loader,
	Menu,
	Game,
	WorldMap,
	Editor
}
