/// <summary>
/// Names music tracks for menu, game, final screen, map and Starring.
/// </summary>
public enum MusicTrackKind {
	None,
	MainMenu,
	InGame,
	FinalScreen,
	Map,
	
	Starring
}
