// The start: optional first argument, the save folder; then one command a line on standard input
// (see README). At the end of input the application loses focus, as a phone closes an app.
using System;
using UnityEngine;

if (args.Length > 0)
{
	Application.persistentDataPath = args[0];
}
Scene scene = new Scene();
scene.Start();
string line;
while (!PlayerLoop.quitting && (line = Console.ReadLine()) != null)
{
	Console.Write(scene.Do(line));
}
if (!PlayerLoop.quitting)
{
	PlayerLoop.Focus(false);
}
