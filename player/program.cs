using System;
using UnityEngine;

// Reads the typed commands, one a line, until the end of input or the game quits.
public static class program
{
	public static void Main()
	{
		game.start();
		string line;
		while (!engine.quit && (line = Console.ReadLine()) != null)
			game.command(line);
	}
}
