// The host's part: builds the game scene, then runs one typed command a line and prints the screen after each.
using System;

var scene = new Scene();
Console.Write(scene.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
	if (line.Trim().Length == 0)
		continue;
	Console.Write(scene.Run(line));
	Console.Write(scene.Screen());
}
