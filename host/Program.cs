// The start: plays Unity's part for the game. It builds the first scene, runs a frame, then turns
// each line of standard input into input for the game, followed by a frame.
using System;

public static class Program
{
	public static void Main()
	{
		Commands.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Commands.Run(line)) return;
		Commands.Run("quit");
	}
}
