/*
 * Each case loads a fixed board, then either calls board methods directly, such as Checkpair1Only
 * and LevelGame, or plays commands, and checks one rule: path shapes, each level's shift, board
 * size and time limit, star thresholds, item use and rewards, and saving. Rows are written top
 * first and numbered from the bottom, as in JobTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests
{
	static readonly string[] Paths = {
		"0 1 2 3 0",
		"4 . . 4 5",
		"6 7 . 8 9",
		"10 11 12 13 14" };

	// From (r0, c0), the first tile selected, to (r1, c1): the points of the joining path, 0 for none.
	[Theory]
	[InlineData(3, 1, 3, 4, 2)] // straight along a row
	[InlineData(4, 3, 1, 3, 2)] // straight along a column
	[InlineData(4, 1, 4, 2, 2)] // adjacent
	[InlineData(3, 1, 1, 3, 3)] // one turn
	[InlineData(4, 1, 4, 5, 4)] // two turns, round the border
	[InlineData(2, 1, 2, 4, 0)] // only with a third turn
	public void PathShapes(int r0, int c0, int r1, int c1, int points)
	{
		Play.Load(Paths, "2", "0");
		Play.Board.POS1 = new Vec2(r0, c0);
		// N counts the path's points, 2 straight, 3 with one turn, 4 with two, null for none;
		// pictures are not compared, as the column case joins picture 2 at (4, 3) with 12 at (1,
		// 3) through the empty cells between.
		L_Path path = Play.Board.Checkpair1Only(Play.Board.POS1, new Vec2(r1, c1));
		Assert.Equal(points, path == null ? 0 : path.N);
	}

	[Fact]
	public void PathAlongTheBorderOfTheWidestBoard()
	{
		Play.Load(new[] { "0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 0", "15 16 17 18 19 20 21 22 23 24 25 26 27 28 29 30" }, "3", "0");
		// The two 0 tiles sit at the ends of the top row of a 2 × 16 board, so the path runs along
		// the border above it in four points.
		Play.Board.POS1 = new Vec2(2, 1);
		Assert.Equal(4, Play.Board.Checkpair1Only(Play.Board.POS1, new Vec2(2, 16))?.N);
	}

	static readonly string[] Gaps = { ". 0 1 2", "3 4 . 5", "6 . 7 8", "9 10 11 ." };

	[Theory]
	[InlineData(0, ". 0 1 2|3 4 . 5|6 . 7 8|9 10 11 .")]
	[InlineData(1, "3 0 1 2|6 4 7 5|9 10 11 8|. . . .")]
	[InlineData(2, "0 1 2 .|3 4 5 .|6 7 8 .|9 10 11 .")]
	[InlineData(3, "0 . 1 2|3 4 . 5|6 . 7 8|9 10 . 11")]
	[InlineData(4, "3 0 1 2|. 4 . 5|6 . 7 .|9 10 11 8")]
	[InlineData(5, ". 0 1 2|3 4 5 .|. 6 7 8|9 10 11 .")]
	[InlineData(6, ". 0 . 2|3 4 1 5|6 10 7 8|9 . 11 .")]
	[InlineData(7, "0 4 1 2|3 . . 5|6 . . 8|9 10 7 11")]
	[InlineData(8, ". 0 1 .|3 4 5 2|9 6 7 8|. 10 11 .")]
	public void ShiftsOfEachLevel(int level, string shifted)
	{
		Play.Load(Gaps, "2", level.ToString());
		// LevelGame runs with no tile removed, so the rows show only the level's shift: level 1
		// packs columns up, level 2 packs rows left, level 3 sends each row's left half left and
		// right half right, so ". 0" becomes "0 ." and "11 ." becomes ". 11".
		Play.Board.LevelGame();
		Assert.Equal(shifted, string.Join("|", Play.Rows()));
	}

	[Theory]
	[InlineData(1, 1280, 5, 12, 180)]
	[InlineData(2, 1024, 6, 12, 220)]
	[InlineData(3, 1280, 7, 16, 275)]
	[InlineData(3, 1024, 7, 14, 300)]
	[InlineData(3, 960, 8, 13, 300)]
	public void BoardSizeByDifficultyAndScreen(int difficulty, int width, int rows, int cols, int seconds)
	{
		Play.Load(null, difficulty.ToString(), "0");
		Screen.width = width;
		// Each case gives difficulty and screen width, then the expected rows, columns and time
		// limit; the scene is reloaded after the width is set and run two frames before the
		// checks.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Player.Frame();
		Player.Frame();
		Assert.Equal(new[] { rows, cols, seconds }, new[] { Play.Board.ROW_input, Play.Board.COL_input, (int)Play.Board.TimeMapGame });
		// Every cell holds a tile, rows × columns in all.
		Assert.Equal(rows * cols, Play.Rows().SelectMany(r => r.Split(' ')).Count(p => p != "."));
	}

	// The time limit is 220 s at difficulty 2; a stored rating is only raised.
	[Theory]
	[InlineData(100, 0, 3)]
	[InlineData(150, 0, 2)]
	[InlineData(200, 0, 1)]
	[InlineData(200, 3, 3)]
	public void StarsByTime(int seconds, int stored, int stars)
	{
		Play.Load(JobTests.OnePair, "2", "0", "TIME_SAVE=" + seconds, "StarLV20=" + stored);
		// Star3 is lit below 110 s, half the 220-second limit, and Star2 below 165 s, three
		// quarters of it; with 200 s and a stored 3 the rating stays 3 though both stay off.
		Play.Do("tap 1 1", "tap 1 2", "wait 4");
		Assert.Equal(stars, PlayerPrefs.GetInt("StarLV20"));
		Assert.Equal(seconds < 110, Play.Hud.Star3.activeSelf);
		Assert.Equal(seconds < 165, Play.Hud.Star2.activeSelf);
	}

	[Fact]
	public void ItemsWithNoneLeft()
	{
		Play.Load(JobTests.Board1, "2", "0");
		// With every item count at 0, each button logs "sound Fail", unlike the "sound_Fail" of a
		// mismatched pair, and changes nothing: no hint flag, the same rows, the clock between 3
		// and 3.1 s, the labels at 0.
		string log = Play.Log("HintButton", "ChangeButton", "AddTime");
		Assert.Equal(3, log.Split("sound Fail").Length - 1);
		Assert.False(Play.Tile(1, 1).GetBool("Hint"));
		Assert.Equal(JobTests.Board1, Play.Rows());
		Assert.InRange(Play.Board.TimeGame, 3, 3.1f);
		Assert.Equal(new[] { "0", "0", "0" }, new[] { Play.Hud.HintLabel.text, Play.Hud.ChangeLabel.text, Play.Hud.AddTimeLabel.text });
	}

	[Fact]
	public void ItemChanceOnThreeStars()
	{
		int[] items = new int[4];
		foreach (int difficulty in new[] { 1, 3 })
			for (int seed = 0; seed < 12; seed++) {
				Play.Load(JobTests.OnePair, difficulty.ToString(), "0");
				// items counts wins that showed an item reward, by difficulty; each seed is set
				// after Load, which seeds 7, so the twelve runs draw differently.
				Random.InitState(seed);
				Play.Do("tap 1 1", "tap 1 2", "wait 4");
				if (Play.Hud.Item_WIN.gameObject.activeSelf) items[difficulty]++;
			}
		// Difficulty 1 never gives a reward, difficulty 3 gives one on some seeds but not all.
		Assert.Equal(0, items[1]);
		Assert.InRange(items[3], 1, 11);
	}

	[Fact]
	public void SavingAndContinuing()
	{
		Play.Load(JobTests.Board1, "2", "0", "Life=0");
		// Loading with Life=0 raises it to 1, and no save is marked yet.
		Assert.Equal(1, PlayerPrefs.GetInt("Life"));
		Assert.Equal(0, PlayerPrefs.GetInt("SAVE"));
		// HomeButton1 does nothing while paused; after ResumeButton it saves and returns to the
		// menu, and continue restores the board with the match done.
		Play.Do("tap 4 1", "tap 4 4", "PauseButton", "HomeButton1");
		Assert.False(GameScene.Menu);
		Play.Do("ResumeButton", "HomeButton1");
		Assert.True(GameScene.Menu);
		GameScene.Start("2", "0", "continue");
		Assert.Equal(". 1 . . 3", Play.Rows()[0]);
		Play.Do("tap 1 1", "tap 1 5");
		string[] rows = Play.Rows();
		// Application.Quit also keeps the second match, so continuing gives the same rows and a
		// score of 20.
		Application.Quit();
		GameScene.Start("2", "0", "continue");
		Assert.Equal(rows, Play.Rows());
		Assert.Equal(20, Play.Board.Score);
	}

	[Fact]
	public void PausedGameIgnoresBackKeyAndHome()
	{
		Play.Load(null, "2", "0", "Language=1");
		// While paused the back key, HomeButton1 and GO_CloseButton are all ignored: no quit
		// window, no menu, no save.
		Play.Do("PauseButton", "escape", "HomeButton1", "GO_CloseButton");
		Assert.False(Play.Hud.QuitWindow.activeSelf);
		Assert.False(GameScene.Menu);
		Assert.Equal(0, PlayerPrefs.GetInt("SAVE"));
	}
}
