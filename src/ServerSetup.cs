using UnityEngine;

public static class ServerSetup
{
	internal static string LobbyVersion = "1";
	/// <summary>
	/// The version number is built into the lobby path, so changing LobbyVersion changes the URL.
	/// </summary>
	internal static string LobbyServerAddress = "http://lobby.example/adlobby"+ LobbyVersion + "/rest/";

	public static readonly string LobbyServersUrl = string.Empty;

	/// <summary>
	/// The community level server (ServerLevels); the host can point it elsewhere.
	/// </summary>
	public static string LevelsServerAddress = "http://levels.example/editor/";
}
