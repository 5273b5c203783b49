using System;
using UnityEngine;

// Starts the game: PlayerPrefs from prefs.txt in the current folder, scene GameScene1, then one
// command a line from standard input, the screen printed after each; the prefs are saved at the end.
const string prefs = "prefs.txt";
PlayerPrefs.Load(prefs);
Host.Start();
Console.Write(Host.Screen());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
	if (!Host.Run(line))
		Console.WriteLine(line.StartsWith("press ") ? "? nothing named" + line.Substring(5) + " is on the screen" : "? press NAME | key KEY N | touch X Y N | wait N | quit");
	Console.Write(Host.Screen());
}
PlayerPrefs.Save(prefs);
