using UnityEngine;

/// <summary>
/// The menu scene's script (scene 0); only the choices that the game scene reads are here.
/// </summary>
public class GUI_Menu : MonoBehaviour {
	public static int Difficulty;// 1 to 3
	public static int LevelChoose;
	public static bool LoadSave;// continue the saved game
	public static bool CheckADMOB;
}
