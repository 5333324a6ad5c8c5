using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene and plays it through the example's commands.
static class Play
{
	public static MapGamePlay Board { get { return GameScene.Board; } }
	public static GUIInGame Hud { get { return GameScene.Hud; } }

	// A new scene for the menu's choices (DIFFICULTY LEVEL [Key=value ...]). With rows, top row
	// first and "." for an empty cell, the board is a saved game that the menu continues.
	public static void Load(string[] rows, params string[] args)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		if (rows != null) {
			PlayerPrefs.SetInt("ROW", rows.Length);
			for (int r = 0; r < rows.Length; r++) {
				string[] cells = rows[r].Split(' ');
				PlayerPrefs.SetInt("COL", cells.Length);
				for (int c = 0; c < cells.Length; c++)
					PlayerPrefs.SetInt("MAP_SAVE" + (rows.Length - r) + (c + 1), cells[c] == "." ? -1 : int.Parse(cells[c]));
			}
			args = args.Append("continue").ToArray();
		}
		GameScene.Start(args);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) GameScene.Command(command);
	}

	// The picture on a cell, -1 for an empty one.
	public static int At(int row, int col)
	{
		Sprite sprite = Board.ITEM[row][col].GetComponent<SpriteRenderer>().sprite;
		return sprite ? int.Parse(sprite.name.TrimEnd('a')) : -1;
	}

	// The board as Load takes it, top row first.
	public static string[] Rows()
	{
		return Enumerable.Range(1, Board.ROW_input).Reverse().Select(r => string.Join(" ", Enumerable.Range(1, Board.COL_input).Select(c => At(r, c) < 0 ? "." : At(r, c).ToString()))).ToArray();
	}

	public static Animator Tile(int row, int col)
	{
		return Board.ITEM[row][col].GetComponent<Animator>();
	}

	public static GameObject Find(string name)
	{
		return Player.objects.FirstOrDefault(go => go.name == name);
	}

	public static int Count(string name)
	{
		return Player.objects.Count(go => go.name == name);
	}

	// What the program wrote to standard output while the commands ran.
	public static string Log(params string[] commands)
	{
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(log);
		try {
			Do(commands);
		} finally {
			Console.SetOut(stdout);
		}
		return log.ToString();
	}
}
