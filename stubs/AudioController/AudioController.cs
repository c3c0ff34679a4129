// Stand-in for ClockStone Audio Toolkit's AudioController. Nothing is heard: each call prints
// one line saying what would play or stop.
using System;

/// <summary>Sound and music player. Prints what would play or stop.</summary>
public static class AudioController
{
	/// <summary>Plays a sound effect: prints "[sound] play ID".</summary>
	public static void Play(string audioID)
	{
		Console.WriteLine("[sound] play " + audioID);
	}

	/// <summary>Starts a music track: prints "[music] play ID".</summary>
	public static void PlayMusic(string audioID)
	{
		Console.WriteLine("[music] play " + audioID);
	}

	/// <summary>Stops the music, fading out over fadeOut seconds: prints "[music] stop".</summary>
	public static void StopMusic(float fadeOut)
	{
		Console.WriteLine("[music] stop");
	}
}
