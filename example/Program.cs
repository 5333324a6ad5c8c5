// The start: dotnet run --project example -- DIFFICULTY LEVEL [continue] [Key=value ...]
// Reads commands, one a line: tap ROW COL, escape, wait SECONDS, or a button's method name.
using System;
using UnityEngine;

GameScene.Start(args);
Console.WriteLine(GameScene.Show());
string line;
while (!Player.quit && !GameScene.Menu && (line = Console.ReadLine()) != null) {
	GameScene.Command(line);
	Console.WriteLine(GameScene.Show());
}
if (!Player.quit && !GameScene.Menu) Application.Quit();
