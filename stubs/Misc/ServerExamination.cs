// Stand-in for ServerExamination (picks the game's server address); the address is a setting.
using System;

/// <summary>The game's server address.</summary>
public static class ServerExamination
{
	/// <summary>Base address: the environment setting GAME_SERVER_URL, else "http://localhost:8080".</summary>
	public static string BaseURL {
		get {
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			return string.IsNullOrEmpty(url) ? "http://localhost:8080" : url;
		}
	}
}
