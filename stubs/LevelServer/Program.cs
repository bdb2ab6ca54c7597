// Stand-in for the community level server: the console start, written for this project.
using System;

public static class Program
{
	// Usage: LevelServer [port]  (default 8085); stops on Enter or when stdin closes.
	public static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args[0]) : 8085;
		LevelServer server = new LevelServer (port);
		server.Start ();
		Console.WriteLine ("Level server stand-in on http://127.0.0.1:{0}/ (Enter stops it)", port);
		Console.ReadLine ();
		server.Stop ();
	}
}
