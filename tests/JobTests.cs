/*
 * Each test starts a fresh scene through Play.Load, which takes a saved board or null for a dealt
 * one, then difficulty, level and PlayerPrefs entries as Key=value. The test then drives the game
 * with Play.Do commands (taps by row and column, waits in seconds, button names) and checks the
 * board, HUD widgets, PlayerPrefs and live objects. Rows are written top row first but numbered
 * from the bottom, so in Board1 row 4 is "0 1 . 0 3" and row 1 is "13 14 15 16 13". Keys such as
 * StarLV20 join difficulty 2 and level 0. All tests share the static scene and prefs, which Load
 * clears and reseeds first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job (shared/JOBS.md), played through the example's scene.
public class JobTests
{
	// 0 pair joined round the top border; 5 pair walled in; 13 pair joined along the bottom.
	internal static readonly string[] Board1 = {
		"0 1 . 0 3",
		"4 5 6 5 7",
		"8 9 10 11 12",
		"13 14 15 16 13" };
	/// <summary>
	/// A one-row board holding a single pair of picture 0 side by side, so one match clears it; tap
	/// 1 1 and tap 1 2 pick its two tiles.
	/// </summary>
	internal static readonly string[] OnePair = { "0 0" };

	[Fact]
	public void BoardForADifficultyAndLevel()
	{
		// A null board makes the scene deal a new one, and StarLV20=2 stores two stars for
		// difficulty 2, level 0, which the rating icons then show.
		Play.Load(null, "2", "0", "StarLV20=2");
		Assert.Equal(new[] { 6, 14 }, new[] { Play.Board.ROW_input, Play.Board.COL_input });
		Assert.Equal(220, Play.Board.TimeMapGame);
		// Every picture appears an even number of times, so every dealt tile has a partner.
		Assert.All(Play.Rows().SelectMany(r => r.Split(' ')).GroupBy(p => p), g => Assert.Equal(0, g.Count() % 2));
		Assert.True(Play.Board.Check1IsAvailable());
		// Level index 0 is labelled as level 1.
		Assert.Equal("level 1", Play.Hud.LevelLabel.text);
		Assert.True(Play.Hud.starTb2.activeSelf);
		Assert.False(Play.Hud.starTb3.activeSelf);
	}

	[Fact]
	public void SelectAndDeselectATile()
	{
		Play.Load(Board1, "2", "0");
		// Row 4, column 2 of Board1 holds picture 1, and a second tap on the same tile clears its
		// Choose flag.
		Play.Do("tap 4 2");
		Assert.True(Play.Tile(4, 2).GetBool("Choose"));
		Play.Do("tap 4 2");
		Assert.False(Play.Tile(4, 2).GetBool("Choose"));
		// Tapping the empty cell at row 4, column 3 after a tile drops the selection.
		Play.Do("tap 4 2", "tap 4 3");
		Assert.False(Play.Tile(4, 2).GetBool("Choose"));
		// Row 0 lies outside the played rows 1 to 4, and tapping it also drops the selection.
		Play.Do("tap 4 2", "tap 0 2");
		Assert.False(Play.Tile(4, 2).GetBool("Choose"));
	}

	[Fact]
	public void MatchAPair()
	{
		Play.Load(Board1, "2", "0");
		Play.Board.timeRemove = 1.5f;
		Play.Do("tap 4 1", "tap 4 4");
		// The two 0 tiles join round the top border by a four-point path, drawn as 3 line objects,
		// and they still show their picture until the wait.
		Assert.Equal(3, Play.Count("line"));
		Assert.Equal(0, Play.At(4, 1));
		Play.Do("wait 1");
		Assert.Equal(0, Play.Count("line"));
		// After the wait the lines are gone, each removed tile has left one effect object and the
		// pair has scored 10.
		Assert.Equal(2, Play.Count("effect"));
		Assert.Equal(new[] { -1, -1 }, new[] { Play.At(4, 1), Play.At(4, 4) });
		Assert.Equal(10, Play.Board.Score);
		// Picture 1 then picture 4 differ, and the two 5 tiles are walled in by 1, 4, 6 and 9, so
		// both attempts log the fail sound and leave board and score unchanged.
		string log = Play.Log("tap 4 2", "tap 3 1", "tap 3 2", "tap 3 4");
		Assert.Equal(2, log.Split("sound sound_Fail").Length - 1);
		Assert.Equal(new[] { 1, 4, 5, 5 }, new[] { Play.At(4, 2), Play.At(3, 1), Play.At(3, 2), Play.At(3, 4) });
		Assert.Equal(10, Play.Board.Score);
	}

	[Fact]
	public void TheLevelsTileShifts()
	{
		Play.Load(Board1, "2", "1");
		// At level 1 the tiles left in each column slide up, even into the cell that was empty
		// from the start: column 3 goes from ., 6, 10, 15 to 6, 10, 15, . from the top.
		Play.Do("tap 4 1", "tap 4 4");
		Assert.Equal(new[] { "4 1 6 5 3", "8 5 10 11 7", "13 9 15 16 12", ". 14 . . 13" }, Play.Rows());
		// At level 0 the removed cells simply stay empty.
		Play.Load(Board1, "2", "0");
		Play.Do("tap 4 1", "tap 4 4");
		Assert.Equal(". 1 . . 3", Play.Rows()[0]);
	}

	[Fact]
	public void ReshuffleWhenStuck()
	{
		// Once the 0 pair is gone, the 1 pair is walled in and no other picture comes twice.
		Play.Load(new[] { "2 3 4 5", "6 7 1 8", "9 1 10 11", "0 12 13 0" }, "2", "0");
		// Removing the 0 pair along the bottom leaves no joinable pair, so the scene reshuffles:
		// the rows differ from a plain removal yet hold the same 14 pictures, the two freed cells
		// stay empty and a match is available again.
		Play.Do("tap 1 1", "tap 1 4");
		string[] rows = Play.Rows();
		Assert.NotEqual(new[] { "2 3 4 5", "6 7 1 8", "9 1 10 11", ". 12 13 ." }, rows);
		Assert.Equal(new[] { 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 }, rows.SelectMany(r => r.Split(' ')).Where(p => p != ".").Select(int.Parse).OrderBy(p => p));
		Assert.Equal(new[] { -1, -1 }, new[] { Play.At(1, 1), Play.At(1, 4) });
		Assert.True(Play.Board.Check1IsAvailable());
	}

	[Fact]
	public void ClearTheBoard()
	{
		// StarLV21=2 is the next level's stored rating; only the finished level's key changes, to
		// three stars, and the board moves on to level 1.
		Play.Load(OnePair, "2", "0", "StarLV21=2");
		Play.Do("tap 1 1", "tap 1 2");
		Assert.True(Play.Board.GameWin);
		Assert.Equal(1, Play.Board.Level);
		Assert.Equal(3, PlayerPrefs.GetInt("StarLV20"));
		Assert.Equal(2, PlayerPrefs.GetInt("StarLV21"));
	}

	[Fact]
	public void WinWindow()
	{
		Play.Load(OnePair, "2", "0");
		// After three seconds the win window shows three stars, fireworks objects named FW_...,
		// the Next and Back buttons, and the score 10 stored as the high score of difficulty 2,
		// level 0.
		Play.Do("tap 1 1", "tap 1 2", "wait 3");
		Assert.True(Play.Hud.WinWindow.activeSelf);
		Assert.True(Play.Hud.Star1.activeSelf && Play.Hud.Star2.activeSelf && Play.Hud.Star3.activeSelf);
		Assert.Contains(Player.objects, go => go.name.StartsWith("FW_"));
		Assert.Equal(10, PlayerPrefs.GetInt("HightScoreLV20"));
		Assert.True(Play.Hud.NextButton.activeSelf && Play.Hud.BackButton.activeSelf);

		// At level 7 the Next button stays hidden and the scene returns to the menu by itself,
		// between 4 and 8 seconds after the win.
		Play.Load(OnePair, "2", "7");
		Play.Do("tap 1 1", "tap 1 2", "wait 4");
		Assert.False(Play.Hud.NextButton.activeSelf);
		Assert.False(GameScene.Menu);
		Play.Do("wait 4");
		Assert.True(GameScene.Menu);
	}

	[Fact]
	public void NextLevelAndBack()
	{
		Play.Load(OnePair, "2", "0", "StarLV20=2");
		// WW_Next moves on to the level labelled 2; its rating icons are off because no StarLV21
		// was stored, and GameWin is reset.
		Play.Do("tap 1 1", "tap 1 2", "wait 3", "WW_Next");
		Assert.Equal("level 2", Play.Hud.LevelLabel.text);
		Assert.False(Play.Hud.starTb1.activeSelf || Play.Hud.starTb2.activeSelf);
		Assert.False(Play.Board.GameWin);
		Assert.Equal(Play.At(1, 1), Play.At(1, 2));
		// WW_Back from the running level returns to the menu.
		Play.Do("WW_Back");
		Assert.True(GameScene.Menu);
	}

	[Fact]
	public void TimeBarAndTimeout()
	{
		Play.Load(null, "2", "0", "Life=2");
		// After 22 of the 220 seconds the time bar shows the part left: 198 / 220 = 0.9.
		Play.Do("wait 22");
		Assert.InRange(Play.Hud.UISlider.value, 0.89f, 0.91f);
		// Past the limit one life is spent, 2 to 1, and play goes on without the Game Over window.
		Play.Do("wait 200");
		Assert.Equal(1, PlayerPrefs.GetInt("Life"));
		Assert.Equal("1", Play.Hud.LifeLabel.text);
		Assert.False(Play.Hud.GameOverWindow.activeSelf);
		// Running out again with one life left opens the Game Over window and leaves Life at 1.
		Play.Do("wait 220");
		Assert.True(Play.Hud.GameOverWindow.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Life"));
	}

	[Fact]
	public void Hint()
	{
		Play.Load(Board1, "2", "0", "Hint=1");
		// The one hint flags the 13 pair along the bottom row, columns 1 and 5, and the count
		// drops to 0.
		Play.Do("HintButton");
		Assert.Equal("0", Play.Hud.HintLabel.text);
		Assert.True(Play.Tile(1, 1).GetBool("Hint") && Play.Tile(1, 5).GetBool("Hint"));
		// With that pair matched and no hint left, pressing again flags nothing and the stored
		// count stays 0.
		Play.Do("tap 1 1", "tap 1 5", "HintButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Hint"));
		Assert.False(Play.Tile(4, 1).GetBool("Hint"));
	}

	[Fact]
	public void Change()
	{
		Play.Load(Board1, "2", "0", "Change=1");
		// A change reorders pictures among the filled cells: the sorted cells match Board1's, and
		// the empty cell at row 4, column 3 stays empty.
		Play.Do("ChangeButton");
		string[] rows = Play.Rows();
		Assert.Equal("0", Play.Hud.ChangeLabel.text);
		Assert.NotEqual(Board1, rows);
		Assert.Equal(Board1.SelectMany(r => r.Split(' ')).OrderBy(p => p), rows.SelectMany(r => r.Split(' ')).OrderBy(p => p));
		Assert.Equal(".", rows[0].Split(' ')[2]);
		// With no change left the board stays as it is.
		Play.Do("ChangeButton");
		Assert.Equal(rows, Play.Rows());
	}

	[Fact]
	public void AddTime()
	{
		Play.Load(Board1, "2", "0", "AddTime=2", "TIME_SAVE=150");
		// AddTime=2 gives two uses and TIME_SAVE=150 is stored with the saved board; the second
		// use takes TimeGame from about 31 to about 1, 30 seconds less, and the label counts the
		// uses down.
		Play.Do("AddTime");
		Assert.InRange(Play.Board.TimeGame, 31, 31.1f);
		Assert.Equal("1", Play.Hud.AddTimeLabel.text);
		Play.Do("AddTime");
		Assert.InRange(Play.Board.TimeGame, 0.9f, 1.1f);
	}

	[Fact]
	public void PauseAndResume()
	{
		Play.Load(null, "2", "0");
		// While paused TimeGame stands still through the 5-second wait and the camera draws only
		// layer 5 (mask 1 << 5 = 32, Unity's UI layer); resuming sets the mask back to 1, layer 0,
		// and the clock runs again.
		Play.Do("PauseButton");
		float time = Play.Board.TimeGame;
		Play.Do("wait 5");
		Assert.Equal(time, Play.Board.TimeGame);
		Assert.True(Play.Hud.ResumeBtn.activeSelf);
		Assert.Equal(1 << 5, Play.Hud.MainCamera.cullingMask);
		Play.Do("ResumeButton");
		Assert.True(Play.Board.TimeGame > time);
		Assert.False(Play.Hud.ResumeBtn.activeSelf);
		Assert.Equal(1, Play.Hud.MainCamera.cullingMask);
	}

	[Fact]
	public void QuitWindow()
	{
		Play.Load(null, "2", "0");
		// The back key opens the quit window and stops time; CloseButton hides it, and ExitButton
		// then QuitButton ends the program after writing SAVE=1.
		Play.Do("escape");
		Assert.True(Play.Hud.QuitWindow.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Play.Do("CloseButton");
		Assert.False(Play.Hud.QuitWindow.activeSelf);
		Play.Do("ExitButton", "QuitButton");
		Assert.True(Player.quit);
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE"));
	}

	[Fact]
	public void Replay()
	{
		Play.Load(null, "2", "0");
		MapGamePlay old = Play.Board;
		// Replay builds a new board object with its clock back near 0, the level label set and a
		// full 6 × 14 board of 84 tiles.
		Play.Do("wait 10", "ReplayButton");
		Assert.NotSame(old, Play.Board);
		Assert.InRange(Play.Board.TimeGame, 0, 1);
		Assert.Contains("[LabelGroup] Level=level 1\n", GameScene.Show());
		Assert.Equal(6 * 14, Play.Rows().Sum(row => row.Split(' ').Count(cell => cell != ".")));
		old = Play.Board;
		// Replay from the quit window, where timeScale is 0, still lets the new clock run about 2
		// seconds during the wait.
		Play.Do("escape", "ReplayButton", "wait 2");
		Assert.NotSame(old, Play.Board);
		Assert.InRange(Play.Board.TimeGame, 1, 3);
	}

	[Fact]
	public void HomeAndGameOverClose()
	{
		Play.Load(null, "2", "0");
		// HomeButton1 marks a save (SAVE=1) and returns to the menu; GO_CloseButton returns to the
		// menu too.
		Play.Do("HomeButton1");
		Assert.True(GameScene.Menu);
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE"));
		Play.Load(null, "2", "0");
		Play.Do("GO_CloseButton");
		Assert.True(GameScene.Menu);
	}

	[Fact]
	public void ContinueASavedGame()
	{
		Play.Load(Board1, "2", "0");
		// QuitButton after a match and a 3-second wait saves board, score and clock, and starting
		// again with continue restores all three, the clock to within 0.1 s.
		Play.Do("tap 4 1", "tap 4 4", "wait 3", "QuitButton");
		string[] rows = Play.Rows();
		float time = Play.Board.TimeGame;
		GameScene.Start("2", "0", "continue");
		Assert.Equal(rows, Play.Rows());
		Assert.Equal(10, Play.Board.Score);
		Assert.InRange(Play.Board.TimeGame, time, time + 0.1f);
	}

	[Fact]
	public void Shop()
	{
		Play.Load(null, "2", "0", "Hint=2");
		// LifeButton opens the shop and stops time; the shop shows the stored Hint count.
		Play.Do("LifeButton");
		Assert.True(Play.Hud.Shop.ShopTable.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("2", Play.Hud.Shop.Hint.text);
		// Shop_Hint swaps the shop for the buy window with KeyItem 4, and BuyItemOK goes back to
		// the shop.
		Play.Do("Shop_Hint");
		Assert.True(Play.Hud.BuyItemWindow.activeSelf && !Play.Hud.Shop.ShopTable.activeSelf);
		Assert.Equal(4, Play.Hud.KeyItem);
		Play.Do("BuyItemOK");
		Assert.True(Play.Hud.Shop.ShopTable.activeSelf && !Play.Hud.BuyItemWindow.activeSelf);
		// Neither confirming nor leaving the buy window changes the counts: Hint stays 2 and Life
		// 0.
		Play.Do("Shop_Life", "QuitBuyItemWindow");
		Assert.True(Play.Hud.Shop.ShopTable.activeSelf);
		Assert.Equal(new[] { 2, 0 }, new[] { PlayerPrefs.GetInt("Hint"), PlayerPrefs.GetInt("Life") });
		// Closing the shop lets time run again.
		Play.Do("Shop_Close");
		Assert.False(Play.Hud.Shop.ShopTable.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ItemRewards()
	{
		Play.Load(null, "2", "0", "Life=1");
		// Each reward adds to one count: Life goes from 1 to 4, three more, and each other item
		// from 0 to 1, with the HUD and shop labels following.
		Play.Do("AddItem_Life", "AddItem_AddTime", "AddItem_Change", "AddItem_Hint");
		Assert.Equal(new[] { 4, 1, 1, 1 }, new[] { "Life", "AddTime", "Change", "Hint" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { "4", "1", "1", "1" }, new[] { Play.Hud.LifeLabel, Play.Hud.AddTimeLabel, Play.Hud.ChangeLabel, Play.Hud.HintLabel }.Select(l => l.text));
		Assert.Equal("4", Play.Hud.Shop.Life.text);
	}

	[Fact]
	public void Language()
	{
		// Language 1 gives English texts, 2 Vietnamese.
		Play.Load(null, "2", "0", "Language=1");
		Assert.Equal("Game Over", Play.Hud.TextGamePlay.GameOver.text);
		Play.Load(null, "2", "0", "Language=2");
		Assert.Equal("Thất bại", Play.Hud.TextGamePlay.GameOver.text);
	}

	[Fact]
	public void Records()
	{
		Play.Load(null, "2", "0");
		// Star and high-score keys end in the two numbers passed; reading the prefs file itself
		// shows that SetName's value reached disk, which the stub writes only in PlayerPrefs.Save.
		Play.Board.SetStar(2, 3, 4);
		Play.Board.SetHightScore(120, 3, 4);
		Play.Board.SetName("Mai", 4);
		Assert.Equal(2, PlayerPrefs.GetInt("StarLV34"));
		Assert.Equal(120, PlayerPrefs.GetInt("HightScoreLV34"));
		Assert.Contains("NameLV4=Mai", System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt")));
	}

	[Fact]
	public void HintText()
	{
		Play.Load(null, "2", "0");
		UILabel label = Play.Hud.GiveLabel.GetComponent<UILabel>();
		// The hint text is typed out: 10 to 30 characters after 1 s, the whole sentence ending in
		// "lines." after 5 s, while a ping-pong colour tween pulses it.
		Play.Do("wait 1");
		Assert.InRange(label.text.Length, 10, 30);
		Play.Do("wait 4");
		string text = label.text;
		Assert.EndsWith("lines.", text);
		TweenColor pulse = Play.Hud.GiveLabel.GetComponent<TweenColor>();
		Assert.Equal(UITweener.Style.PingPong, pulse.style);
		float factor = pulse.tweenFactor;
		Play.Do("wait 0.3");
		Assert.NotEqual(factor, pulse.tweenFactor);
		// Ten seconds on, a text of 1 to 10 characters replaces it and the tween is removed; 4 s
		// later the first sentence returns with a trailing space.
		Play.Do("wait 10");
		Assert.InRange(label.text.Length, 1, 10);
		Assert.Null(Play.Hud.GiveLabel.GetComponent<TweenColor>());
		Play.Do("wait 4");
		Assert.Equal(text + " ", label.text);
		Play.Load(null, "2", "0");
		// Slowed to 2 characters a second, the typing still shows the start of the sentence after
		// 17 s.
		Play.Hud.GiveLabel.GetComponent<TypewriterEffect>().charsPerSecond = 2;
		Play.Do("wait 17");
		Assert.StartsWith("Jo", Play.Hud.GiveLabel.GetComponent<UILabel>().text);
		// At difficulty 1 the hint label is hidden.
		Play.Load(null, "1", "0");
		Assert.False(Play.Hud.GiveLabel.activeSelf);
	}

	[Fact]
	public void BirdIdleCycle()
	{
		Play.Load(null, "2", "0");
		BirdCtl1 bird = Play.Find("Bird").GetComponent<BirdCtl1>();
		// After 1.6 s the bird is in its first idle state, played by the Animator state BirdAni.
		Play.Do("wait 1.6");
		Assert.Equal(BirdCtl1.BirdStatic.BirdAni1, bird.BIRD);
		Assert.Equal("BirdAni", bird.GetComponent<Animator>().state);
		// Waits up to 50 s in half-second steps for the third state, then in 0.02 s steps until it
		// ends.
		for (int i = 0; i < 100 && bird.BIRD != BirdCtl1.BirdStatic.BirdAni3; i++) Play.Do("wait 0.5");
		Assert.Equal("BirdAni3", bird.GetComponent<Animator>().state);
		while (bird.BIRD == BirdCtl1.BirdStatic.BirdAni3) Play.Do("wait 0.02");
		// The cycle then turns to BirdAni2, played backwards (PlayBack -1), with a rotation whose
		// y is 1 and so w is 0, a half turn about the y axis.
		Assert.Equal(BirdCtl1.BirdStatic.BirdAni2, bird.BIRD);
		Assert.Equal(-1, bird.GetComponent<Animator>().GetFloat("PlayBack"));
		Assert.Equal(1, bird.transform.rotation.y, 3);
	}

	[Fact]
	public void ChooseAnimation()
	{
		Play.Load(null, "2", "0");
		Animator button = Play.Find("ChooseButton").GetComponent<Animator>();
		// Choose() sets the button's Choose flag without adding a TweenPosition to the slide, and
		// the flag clears between 0.9 and 1.1 s later.
		Play.Find("ChooseButton").GetComponent<ChooseSct>().Choose();
		Assert.Null(Play.Find("ChooseSlide").GetComponent<TweenPosition>());
		Assert.True(button.GetBool("Choose"));
		Play.Do("wait 0.9");
		Assert.True(button.GetBool("Choose"));
		Play.Do("wait 0.2");
		Assert.False(button.GetBool("Choose"));
	}

	[Fact]
	public void EffectCleanUp()
	{
		Play.Load(Board1, "2", "0");
		// Each removed tile leaves one effect that destroys itself within a second.
		Play.Do("tap 4 1", "tap 4 4");
		Assert.Equal(2, Play.Count("effect"));
		Play.Do("wait 1");
		Assert.Equal(0, Play.Count("effect"));
		((GameObject)Resources.Load("effect")).GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		// With the effect prefab from Resources set to OnlyDeactivate, the effects of the 13 pair
		// on row 1 stay as inactive objects; the next line sets the prefab back.
		Play.Do("tap 1 1", "tap 1 5", "wait 1");
		Assert.Equal(2, Player.objects.Count(go => go.name == "effect" && !go.activeSelf));
		((GameObject)Resources.Load("effect")).GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = false;
	}

	[Fact]
	public void LineLayer()
	{
		Play.Load(Board1, "2", "0");
		Play.Board.timeRemove = 2;
		Play.Do("tap 4 1", "tap 4 4");
		Assert.Equal(3, Play.Count("line"));
		Assert.All(Player.objects.Where(go => go.name == "line"), go => Assert.Equal("LineRenderer", go.GetComponent<LineRenderer>().sortingLayerName));
	}

	[Fact]
	public void BackgroundFit()
	{
		Play.Load(null, "2", "0");
		// Expected scale: y = 320 × 41 / 40 = 328, and x = 320 × 1280 / 720 × 41 / 40 ≈ 583.1.
		Vector3 scale = Play.Find("Background").transform.localScale;
		Assert.Equal(320 * 1280 / 720f * 41 / 40, scale.x, 2);
		Assert.Equal(328, scale.y, 2);
	}

	[Fact]
	public void EmptiedTile()
	{
		Play.Load(Board1, "2", "0");
		// The matched tile at row 4, column 1 hides its SetNull_Sprite child, while its untouched
		// neighbour in column 2 keeps it shown.
		Play.Do("tap 4 1", "tap 4 4");
		Assert.False(Play.Board.ITEM[4][1].GetComponent<SetNull_Sprite>().Child.activeSelf);
		Assert.True(Play.Board.ITEM[4][2].GetComponent<SetNull_Sprite>().Child.activeSelf);
	}
}
