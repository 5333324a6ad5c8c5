// The start's Unity player part: builds the game scene (scene 1) as the Unity scene holds it,
// runs its frames, turns typed commands into taps, keys and button presses, and prints what the
// screen shows.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds the game scene's objects by hand, registering prefabs in Resources and filling the
/// GUIInGame and MapGamePlay fields the scene scripts read, then drives the player loop from typed
/// lines. Start resets the player, applies the arguments, and installs Build as the loader for
/// scene 1, so a reload builds everything again. Command feeds one input into the next frame and
/// then runs a second of frames. Show reads the result back through Board and Hud, so Build must
/// run before either is called.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The open generic AddComponent. Make closes it over each runtime Type, since the parts arrive
	/// as Type values rather than as type arguments.
	/// </summary>
	static readonly MethodInfo AddComponent = typeof(GameObject).GetMethod("AddComponent");
	public static MapGamePlay Board;
	public static GUIInGame Hud;
	// The menu (scene 0) was asked for; it is not in this project, so the run ends.
	public static bool Menu;

	// args: DIFFICULTY LEVEL [continue] [Key=value ...], as the menu would hand them on.
	public static void Start(params string[] args)
	{
		// Destroys whatever an earlier Start left in the scene, so Start can run again. Prefabs
		// held in Resources stay.
		Player.Unload();
		Time.timeScale = 1;
		Player.quit = Menu = false;
		GUI_Menu.Difficulty = int.Parse(args[0]);
		GUI_Menu.LevelChoose = int.Parse(args[1]);
		// IndexOf gives -1 when the word is absent, so only a "continue" after the two numbers
		// counts; "2 5 continue" gives index 2 and true.
		GUI_Menu.LoadSave = Array.IndexOf(args, "continue") > 1;
		// Each Key=value is stored before Build, so the scripts see it when they start. Only the
		// text between the first and second '=' is parsed, and a non-integer value throws.
		foreach (string arg in args)
			if (arg.Contains('=')) PlayerPrefs.SetInt(arg.Split('=')[0], int.Parse(arg.Split('=')[1]));
		Screen.width = 1280;
		Screen.height = 720;
		// Player.Frame calls this after unloading the scene when SceneManager.LoadScene was asked
		// for. Index 1 rebuilds this scene; any other index sets Menu, which ends the host loop
		// and makes Show report the menu.
		Player.sceneLoader = index => { if (index == 1) Build(); else Menu = true; };
		Build();
		// One frame sends OnEnable, Start and Update to everything built, so the first Show
		// already reflects the scripts' setup.
		Player.Frame();
	}

	/// <summary>
	/// Components are added in the order given, which is also the order GetComponent searches. An
	/// object made inactive gets no OnEnable or Start until something activates it.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active, params Type[] parts)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		foreach (Type part in parts) AddComponent.MakeGenericMethod(part).Invoke(go, null);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent, true, typeof(UILabel)).GetComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Resources.Add takes the object and its current children out of Player.objects, so the prefab
	/// gets no frames and serves only as a template to be copied.
	/// </summary>
	static GameObject Prefab(string name, params Type[] parts)
	{
		GameObject go = Make(name, null, true, parts);
		Resources.Add(name, go);
		return go;
	}

	static GameObject Effect(string name)
	{
		return Prefab(name, typeof(ParticleSystem), typeof(Renderer), typeof(CFX_AutoDestructShuriken));
	}

	/// <summary>
	/// Each public AudioClip field gets a clip named after the field, so a PlaySound call logs that
	/// name instead of receiving null, which logs nothing.
	/// </summary>
	static void Clips(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
	}

	public static void Build()
	{
		// Made first because Camera.main returns the first live camera in creation order, and Cell
		// reads its orthographicSize.
		Camera cam = Make("Main Camera", null, true, typeof(Camera)).GetComponent<Camera>();
		cam.orthographicSize = 160;
		cam.cullingMask = 1;
		GameObject back = Make("Background", null, true, typeof(SpriteRenderer), typeof(ResizeBackG));
		back.GetComponent<SpriteRenderer>().sprite = new Sprite("background", 100, 100);
		back.GetComponent<ResizeBackG>().cam = cam;

		GameObject item = Prefab("item", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(SetNull_Sprite));
		item.GetComponent<SetNull_Sprite>().Child = Make("wave", item, true);
		Board = Make("Board", null, true, typeof(MapGamePlay)).GetComponent<MapGamePlay>();
		Board.prefab_LR = Prefab("line", typeof(LineRenderer), typeof(ParticleSortLayerScript));
		Board.prefab_Effect = Effect("effect");
		Clips(Board);
		Make("Bird", null, true, typeof(Animator), typeof(BirdCtl1));

		GameObject hud = Make("UI Root", null, true, typeof(UIPanel), typeof(GUIInGame));
		GUIInGame gui = Hud = hud.GetComponent<GUIInGame>();
		Clips(gui);
		gui.MainCamera = cam;
		gui.newMask = 1 << 5;
		gui.FW_red = Effect("FW_red");
		gui.FW_blue = Effect("FW_blue");
		gui.FW_orange = Effect("FW_orange");
		gui.FW_green = Effect("FW_green");
		gui.MaxWidth = 200;
		gui.MaxHeight = 120;

		GameObject labels = gui.LabelGroup = Make("LabelGroup", hud, true, typeof(TweenPosition));
		gui.LevelLabel = Label("Level", labels);
		gui.starTb1 = Make("starTb1", labels, false);
		gui.starTb2 = Make("starTb2", labels, false);
		gui.starTb3 = Make("starTb3", labels, false);
		GameObject buttons = gui.GroupButton = Make("GroupButton", hud, true, typeof(TweenPosition));
		gui.LifeLabel = Label("Life", buttons);
		gui.HintLabel = Label("Hint", buttons);
		gui.AddTimeLabel = Label("AddTime", buttons);
		gui.ChangeLabel = Label("Change", buttons);
		gui.UISlider = Make("TimeBar", buttons, true, typeof(UISlider)).GetComponent<UISlider>();
		gui.ResumeBtn = Make("ResumeButton", hud, false);
		gui.BG_che = Make("BG_che", hud, false, typeof(TweenAlpha));

		GUIInGame.TextInGamePlay text = gui.TextGamePlay = new GUIInGame.TextInGamePlay();
		GameObject win = gui.WinWindow = Make("WinWindow", hud, false, typeof(TweenAlpha));
		text.Win_WIN = Label("Win", win);
		text.NextGame = gui.Label_NextGame = Label("NextGame", win);
		text.ThreeStar = Label("ThreeStar", win);
		gui.Star1 = Make("Star1", win, false, typeof(TweenScale), typeof(TweenAlpha));
		gui.Star2 = Make("Star2", win, false, typeof(TweenScale), typeof(TweenAlpha));
		gui.Star3 = Make("Star3", win, false, typeof(TweenScale), typeof(TweenAlpha));
		gui.Item_WIN = Make("Item_WIN", win, false, typeof(UISprite), typeof(TweenScale), typeof(TweenAlpha)).GetComponent<UISprite>();
		gui.BackButton = Make("BackButton", win, false, typeof(TweenAlpha));
		gui.NextButton = Make("NextButton", win, false, typeof(TweenAlpha));
		GameObject quit = gui.QuitWindow = Make("QuitWindow", hud, false, typeof(TweenAlpha));
		text.QuitWindown = Label("Title", quit);
		text.Quit = Label("Quit", quit);
		GameObject over = gui.GameOverWindow = Make("GameOverWindow", hud, false, typeof(TweenAlpha));
		text.GameOver = Label("GameOver", over);
		text.Again = Label("Again", over);

		GUIInGame.ShopWindown shop = gui.Shop = new GUIInGame.ShopWindown();
		GameObject table = shop.ShopTable = Make("ShopTable", hud, false, typeof(TweenPosition), typeof(Soomla.Store.Example.InAppPurchase));
		shop.InAppPurchase = table.GetComponent<Soomla.Store.Example.InAppPurchase>();
		text.Shop = Label("Shop", table);
		text.Shop_Life = Label("Shop_Life", table);
		// This label shares the name "Life" with the label under GroupButton, so both print as
		// Life= in Show; only their bracketed parent tells them apart.
		shop.Life = Label("Life", table);
		text.Shop_AddTime = Label("Shop_AddTime", table);
		shop.AddTime = Label("AddTime", table);
		text.Shop_Change = Label("Shop_Change", table);
		shop.Change = Label("Change", table);
		text.Shop_Hint = Label("Shop_Hint", table);
		shop.Hint = Label("Hint", table);
		shop.SMS = Make("SMS", table, true);
		gui.BuyItemWindow = Make("BuyItemWindow", hud, false);
		text.BuyItemText = Label("BuyItemText", gui.BuyItemWindow);
		gui.RateWindow = Make("RateWindow", hud, false);

		GameObject give = gui.GiveLabel = Make("GiveLabel", hud, true, typeof(UILabel), typeof(TypewriterEffect), typeof(TextViewEffect));
		// The TypewriterEffect takes its full text from the label in its first Update, so the text
		// is set here, before Start runs the first frame.
		give.GetComponent<UILabel>().text = "Join two same pictures with at most three lines.";
		give.GetComponent<TextViewEffect>().TypeTextEffect = give.GetComponent<TypewriterEffect>();
		give.GetComponent<TextViewEffect>().ColorTo = new Color(1, 0.8f, 0);
		GameObject slide = Make("ChooseSlide", hud, true, typeof(TweenPosition));
		Make("ChooseButton", slide, true, typeof(Animator), typeof(ChooseSct));
	}

	// The screen point at the centre of a board cell; rows count up from the bottom.
	static Vector2 Cell(int row, int col)
	{
		float x = MapGamePlay.MIN_X + col * MapGamePlay.CELL_WIDH + MapGamePlay.CELL_WIDH / 2;
		float y = MapGamePlay.MIN_Y + row * MapGamePlay.CELL_HEIGHT + MapGamePlay.CELL_HEIGHT / 2;
		// This is the number of pixels per world unit: 720 / (2 × 160) = 2.25, so the world point
		// (10, -20) lands at (662.5, 315). The formula assumes the camera sits at the origin,
		// where Build leaves it.
		float unit = Screen.height / (2 * Camera.main.orthographicSize);
		return new Vector2(Screen.width / 2f + x * unit, Screen.height / 2f + y * unit);
	}

	// One command: tap ROW COL, escape, wait SECONDS, or a button's method name.
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait") {
			Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		// Input is cleared at the end of every frame, so the tap or key is seen by exactly the
		// next frame. A missing or non-numeric row or column throws.
		if (words[0] == "tap") Input.Tap(Cell(int.Parse(words[1]), int.Parse(words[2])));
		else if (words[0] == "escape") Input.Press(KeyCode.Escape);
		else if (!Press(words[0])) {
			Console.WriteLine("no such command or button: " + words[0]);
			return;
		}
		Player.Run(1);
	}

	/// <summary>
	/// Calls the first live MonoBehaviour, in creation order, that has a public parameterless
	/// method of that name. A method declared on MonoBehaviour itself does not count. An exception
	/// inside the method is not caught here; it reaches Command's caller wrapped in a
	/// TargetInvocationException.
	/// </summary>
	static bool Press(string button)
	{
		foreach (Component part in Player.Live())
			if (part is MonoBehaviour script && script.GetType().GetMethod(button, Type.EmptyTypes) is MethodInfo method && method.DeclaringType != typeof(MonoBehaviour)) {
				method.Invoke(script, null);
				return true;
			}
		return false;
	}

	// What the screen shows: the HUD's open parts with their labels, the time bar, the score and
	// the board, top row first (picture number, . for an empty cell, * selected, ? hinted).
	public static string Show()
	{
		if (Menu) return "the menu (scene 0): the run ends";
		if (Player.quit) return "the game has quit";
		StringBuilder screen = new StringBuilder();
		foreach (Transform part in Hud.transform.children)
			if (part.gameObject.activeSelf) screen.Append("[" + part.name + "]" + Parts(part) + "\n");
		screen.Append("time bar " + Hud.UISlider.value.ToString("0.00", CultureInfo.InvariantCulture) + ", score " + Board.Score + "\n");
		// Rows are printed from ROW_input down to 1 and columns from 1 to COL_input, so any
		// index-0 row or column of ITEM is never shown.
		for (int row = Board.ROW_input; row >= 1; row--) {
			screen.Append(row.ToString().PadLeft(2) + " |");
			for (int col = 1; col <= Board.COL_input; col++) {
				GameObject tile = Board.ITEM[row][col];
				Sprite sprite = tile ? tile.GetComponent<SpriteRenderer>().sprite : null;
				Animator mark = tile ? tile.GetComponent<Animator>() : null;
				// Each cell takes four characters: the sprite name with its trailing 'a's removed,
				// padded to three (so "12a" prints as " 12"), then the mark. Choose is checked
				// before Hint. Together with the four-character row prefix and footer, this keeps
				// the columns aligned.
				screen.Append((sprite ? sprite.name.TrimEnd('a') : ".").PadLeft(3) + (mark && mark.GetBool("Choose") ? "*" : mark && mark.GetBool("Hint") ? "?" : " "));
			}
			screen.Append("\n");
		}
		screen.Append("    ");
		for (int col = 1; col <= Board.COL_input; col++) screen.Append(col.ToString().PadLeft(3) + " ");
		return screen.ToString();
	}

	// The labels (name=text) and the bare marks (stars, buttons) that are showing inside a part.
	static string Parts(Transform part)
	{
		string shown = "";
		if (part.GetComponent<UILabel>() is UILabel label) shown += " " + part.name + "=" + label.text;
		else if (part.children.Count == 0 && part.parent != Hud.transform) shown += " " + part.name;
		foreach (Transform child in part.children)
			if (child.gameObject.activeSelf) shown += Parts(child);
		return shown;
	}
}
