using System;

/// <summary>
/// The start: registers the game's scenes with the engine stand-in and runs its loop, reading
/// commands from standard input.
/// </summary>
public static class GameStart
{
	public static void Main(string[] args)
	{
	}
}
