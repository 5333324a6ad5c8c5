/*
 * Drives the in-game HUD and its overlay windows: it copies item counts stored in PlayerPrefs into
 * labels, turns the time state of MapGamePlay.GamePlay into a slider fraction each frame, and
 * reacts when that fraction reaches zero or the game reports a win. The pause, quit and shop
 * windows follow one pattern: Time.timeScale goes to 0, the camera culling mask switches to
 * newMask and the dimming backdrop BG_che fades in. Closing them restores timeScale first, then a
 * coroutine waits and restores oldMask. Item buttons read, change and save the same PlayerPrefs
 * keys and then refresh the matching labels. Win effects start once per win, guarded by
 * checkEffect, and WW_NextGame rewinds them before the next level.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using Soomla.Store;
using Soomla.Store.Example;


public class GUIInGame : MonoBehaviour
{
	/// <summary>
	/// Groups labels for the in-game texts; ChangeLanguage fills most of them, and serialization
	/// lets them be assigned in the inspector.
	/// </summary>
	[Serializable]
	public class TextInGamePlay{
		public UILabel Shop;
		public UILabel QuitWindown;
		public UILabel Shop_Hint;
		public UILabel Shop_AddTime;
		public UILabel Shop_Change;
		public UILabel Shop_Life;
		
		public UILabel Win_WIN;
		public UILabel GameOver;
		
		public UILabel Quit;
		public UILabel NextGame;
		public UILabel Again;
		
		public UILabel ThreeStar;
		public UILabel BuyItemText;
	}
	public TextInGamePlay TextGamePlay;
	
	
	/// <summary>
	/// References for the shop panel: LifeButton shows ShopTable and copies the four stored counts
	/// into these labels, and the AddItem_ methods refresh them after a purchase or reward.
	/// </summary>
	[Serializable]
	public class ShopWindown{
		public GameObject ShopTable ;
		public UILabel Life ;
		public UILabel AddTime ;
		public UILabel Change;
		public UILabel Hint;
		
		public GameObject SMS ;
		
		public InAppPurchase InAppPurchase;
		
	}
	public ShopWindown Shop;	
	
		public UISlider UISlider;
		public Camera MainCamera;
		/// <summary>
		/// oldMask is captured from the camera in Start and restored on resume or when the quit
		/// window or shop closes; newMask is applied while an overlay is open.
		/// </summary>
		public LayerMask oldMask;
		public LayerMask newMask;
		
	public GameObject GroupButton ;
	public GameObject ResumeBtn;
	
	public GameObject WinWindow;
	public GameObject RateWindow ;
	
	public GameObject QuitWindow ;
	public GameObject GameOverWindow ;
	
	public GameObject BackButton;
	public GameObject NextButton;
	public GameObject LabelGroup;
	
	public GameObject BuyItemWindow ;
	
	public UISprite Item_WIN;
	public UILabel Label_NextGame ;
	
	public UILabel AddTimeLabel;
	public UILabel LevelLabel;
	public UILabel LifeLabel;
	public UILabel HintLabel ;
	public UILabel ChangeLabel;
	
	public GameObject FW_red;
	public GameObject FW_blue;
	public GameObject FW_orange;
	public GameObject FW_green;	
	public GameObject BG_che;
	public float MaxHeight;
	public float MaxWidth;
	
	public GameObject Star1 ;
	public GameObject Star2 ;
	public GameObject Star3 ;
	float startPosLabelGroup ;
	
	public GameObject starTb1 ;
	public GameObject starTb2 ;
	public GameObject starTb3 ;
	public GameObject GiveLabel;
	
	/// <summary>
	/// Elapsed TimeGame captured when Update first sees a win; StarFadeIn compares it with
	/// TimeMapGame to choose how many stars to show.
	/// </summary>
	public float TimePlayGame ; 
	
	public AudioClip Sound_FireWork ; 
	public AudioClip Sound_Star ; 
	public AudioClip Collect_Item;
	public AudioClip Fail;
	
	/// <summary>
	/// Set by the Shop_ methods to 1 for life, 2 for add time, 3 for change or 4 for hint.
	/// </summary>
	public int KeyItem = 0;
	
	/// <summary>
	/// Lets the win branch of Update start the fireworks and stars only once per win; WW_NextGame
	/// sets it back to true.
	/// </summary>
	bool checkEffect = true;
	
	void Start (){
		// Keeps the screen from dimming or locking during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep ; 
		
		ChangeLanguage () ; 
		
		LifeLabel.text = PlayerPrefs.GetInt ("Life").ToString();
		HintLabel.text = PlayerPrefs.GetInt ("Hint").ToString(); 
		AddTimeLabel.text = PlayerPrefs.GetInt ("AddTime").ToString(); 
		ChangeLabel.text = PlayerPrefs.GetInt ("Change").ToString(); 
		
		// Taken before any overlay changes the mask, so the windows can restore the normal view.
		oldMask = MainCamera.cullingMask ; 
		// Level is zero-based here, so Level 0 displays as "level 1".
		LevelLabel.text = "level " + (MapGamePlay.GamePlay.Level+1);
		// The best star count is stored under "StarLV" joined with the difficulty and the level,
		// so difficulty 2 and level 5 read "StarLV25". A value outside 1 to 3 leaves the icons as
		// the scene set them.
		switch (PlayerPrefs.GetInt("StarLV"+GUI_Menu.Difficulty + MapGamePlay.GamePlay.Level)){
		case 1 : 
			starTb1.SetActive(true);
			starTb2.SetActive (false) ; 
			starTb3.SetActive (false) ;  
			break ; 
		case 2 : 
			starTb1.SetActive(true);
			starTb2.SetActive (true) ; 
			starTb3.SetActive (false) ; 
			break ; 
		case 3 : 
			starTb1.SetActive(true);
			starTb2.SetActive (true) ; 
			starTb3.SetActive (true) ; 
			break ; 
		}
		
	}
	
	void Update () {
		
		// Escape opens the quit window only while the game runs, so it does not stack on an
		// overlay that has already paused. The HUD label and button groups then slide out.
		if (Input.GetKeyDown (KeyCode.Escape) && Time.timeScale != 0 ) { 
			ExitButton () ;
			LabelGroup.GetComponent<TweenPosition>().PlayReverse(); 
			GroupButton.GetComponent<TweenPosition> ().PlayReverse();
		} 
		
		// Fraction of time left: with TimeMapGame 300 and TimeGame 120 the slider shows 0.6, and
		// it reaches 0 when TimeGame equals TimeMapGame.
		UISlider.value = (MapGamePlay.GamePlay.TimeMapGame - MapGamePlay.GamePlay.TimeGame) / MapGamePlay.GamePlay.TimeMapGame ; 
		
		// Zero comes from running out of time, or after a win because StarFadeIn sets TimeGame to
		// TimeMapGame. This branch runs again on each frame while the value stays at zero.
		if (UISlider.value == 0 ){
			
			if (MapGamePlay.GamePlay.GameWin) {
				
				// High scores are keyed by difficulty and Level - 1, and only a strictly higher
				// score replaces the stored one.
				if (MapGamePlay.GamePlay.Score > PlayerPrefs.GetInt ("HightScoreLV"+GUI_Menu.Difficulty + (MapGamePlay.GamePlay.Level-1))){
					MapGamePlay.GamePlay.SetHightScore(MapGamePlay.GamePlay.Score , GUI_Menu.Difficulty , MapGamePlay.GamePlay.Level - 1) ; 
				}
				
				// At Level 8 the next and back buttons are hidden and QuitGame returns to scene 0
				// after the win window fades.
				if (MapGamePlay.GamePlay.Level == 8) {
					NextButton.SetActive(false);
					BackButton.SetActive(false);
					StartCoroutine ("QuitGame") ;
				}
				else {
					NextButton.SetActive(true);
					BackButton.SetActive(true);
				} 
				BackButton.GetComponent<TweenAlpha>().PlayForward();
				NextButton.GetComponent<TweenAlpha>().PlayForward();
				
				
			}
			else {
				// Out of time with more than one life: one life is spent and TimeGame is reset to
				// 0, which refills the slider and continues the same level. With one life or fewer
				// the game-over window opens. The activeSelf check stops it from reopening and
				// requesting another interstitial on later frames.
				if (PlayerPrefs.GetInt ("Life") > 1 ) {
					MapGamePlay.GamePlay.TimeGame = 0 ; 
					PlayerPrefs.SetInt ("Life" , PlayerPrefs.GetInt ("Life") - 1) ; 
					PlayerPrefs.Save () ; 
					
					LifeLabel.text = PlayerPrefs.GetInt ("Life").ToString();
				}
				else if (!GameOverWindow.activeSelf) {
					MainCamera.cullingMask = newMask;
					BG_che.SetActive (true);
						
					BG_che.GetComponent<TweenAlpha>().PlayForward();
					
					GameOverWindow.SetActive (true);
					GameOverWindow.GetComponent<TweenAlpha>().PlayForward();
					GroupButton.SetActive(false) ; 
					LabelGroup.SetActive (false) ; 
					ADManager.Admob.ShowInterstitial();	
				}
			}
		}
		//Win
		else if (MapGamePlay.GamePlay.GameWin && checkEffect) {
			
			// StartCoroutine runs StarFadeIn up to its first wait before TimePlayGame is assigned
			// below. StarFadeIn only reads TimePlayGame after that 0.2 second wait.
			StartCoroutine ("Firework") ; 
			checkEffect = false ; 
			StartCoroutine ("StarFadeIn") ;
			TimePlayGame = MapGamePlay.GamePlay.TimeGame ; 
		}
	}
	
	/// <summary>
	/// Every 0.1 to 0.5 seconds, spawns one of four colored firework prefabs at a random point
	/// within ±MaxWidth and ±MaxHeight at z -10, and plays the firework sound. It is started by
	/// name so that StopCoroutine("Firework") in WW_NextGame and QuitGame can end it. The integer
	/// Random.Range excludes its upper bound, so the switch sees 1 to 4.
	/// </summary>
	IEnumerator Firework(){
		while (true ) {
			
			yield return new WaitForSeconds(UnityEngine.Random.Range (0.1f,0.5f));
			switch (UnityEngine.Random.Range(1,5)){
			case 1 : 
				GameObject FW_blue=     Instantiate(this.FW_blue, new Vector3(UnityEngine.Random.Range(-MaxWidth , MaxWidth), UnityEngine.Random.Range(-MaxHeight , MaxHeight),-10), Quaternion.identity) as GameObject;
				FW_blue.GetComponent<Renderer>().sortingOrder = 2;
				break ; 
			case 2 : 
				GameObject FW_orange=     Instantiate(this.FW_orange, new Vector3(UnityEngine.Random.Range(-MaxWidth , MaxWidth), UnityEngine.Random.Range(-MaxHeight , MaxHeight),-10), Quaternion.identity) as GameObject;
				FW_orange.GetComponent<Renderer>().sortingOrder = 2;
				break ; 
			case 3 :
				GameObject FW_red=     Instantiate(this.FW_red, new Vector3(UnityEngine.Random.Range(-MaxWidth , MaxWidth), UnityEngine.Random.Range(-MaxHeight , MaxHeight),-10), Quaternion.identity) as GameObject;
				FW_red.GetComponent<Renderer>().sortingOrder = 2;
				break ; 
			case 4 : 
				GameObject FW_green=     Instantiate(this.FW_green, new Vector3(UnityEngine.Random.Range(-MaxWidth , MaxWidth), UnityEngine.Random.Range(-MaxHeight , MaxHeight),-10), Quaternion.identity) as GameObject;
				FW_green.GetComponent<Renderer>().sortingOrder = 2;
				break ; 
		 	}
			
			NGUITools.PlaySound(Sound_FireWork) ; 
			
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Shows the win window over the backdrop and awards stars by speed. One star is always shown,
	/// three when TimePlayGame is under half of TimeMapGame, and two when it is under three
	/// quarters. With TimeMapGame 300, finishing at 140 gives three stars, at 200 two and at 260
	/// one. It ends by setting TimeGame to TimeMapGame, which brings the slider to zero.
	/// </summary>
	IEnumerator StarFadeIn(){
		BG_che.SetActive (true);
		BG_che.GetComponent<TweenAlpha>().PlayForward();
		
		WinWindow.SetActive(true);
		WinWindow.GetComponent<TweenAlpha>().PlayForward();
		BackButton.SetActive(false);
		NextButton.SetActive(false);
		GroupButton.GetComponent<TweenPosition>().PlayReverse(); 
		LabelGroup.GetComponent<TweenPosition>().PlayReverse();
		
		// On level 8 the next-game prompt becomes a completion message in the chosen language.
		if (MapGamePlay.GamePlay.Level == 8){
			if (PlayerPrefs.GetInt ("Language") == 1 ) Label_NextGame.text = "Level Complete!"  ; 
			else Label_NextGame.text = "Hoàn thành màn chơi!"  ; 
		}
		
		yield return new WaitForSeconds(0.2f);
		Star1.SetActive(true );
		Star1.GetComponent<TweenScale>().PlayForward();
		Star1.GetComponent<TweenAlpha>().PlayForward();
		if ( TimePlayGame < MapGamePlay.GamePlay.TimeMapGame/2){
			yield return new WaitForSeconds(1);
			Star2.SetActive(true);
			Star2.GetComponent<TweenScale>().PlayForward();
			Star2.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(1);
			Star3.SetActive(true);
			Star3.GetComponent<TweenScale>().PlayForward();
			Star3.GetComponent<TweenAlpha>().PlayForward();
			
				// A three-star win may grant an item. On difficulty 2 a draw from 0 to 2 must
				// exceed 1.7, a 15% chance. On difficulty 3 a separate draw must exceed 1.5, a 25%
				// chance. && binds tighter than ||, so each threshold pairs with its own
				// difficulty.
				if( UnityEngine.Random.Range(0f,2f) > 1.7f && GUI_Menu.Difficulty ==2 ||  UnityEngine.Random.Range(0f,2f) >1.5f  && GUI_Menu.Difficulty ==3) {
					yield return new WaitForSeconds (1.0f);
					NGUITools.PlaySound(Collect_Item);
					// Integer Range(0,6) yields 0 to 5. Three outcomes award Change, so it comes
					// up half the time; Life, AddTime and Hint come up one sixth each.
					switch (UnityEngine.Random.Range(0,6)){
					case 0 : 
						Item_WIN.spriteName = "but-inactive-mang" ; 
						AddItem_Life () ;
						break; 
					case 1 : 
						Item_WIN.spriteName = "but-inactive-dao" ; 
						AddItem_Change () ;
						break; 
					case 2 : 
						Item_WIN.spriteName = "but-inactive-dong-ho" ; 
						AddItem_AddTime () ;
						break; 
					case 3 : 
						Item_WIN.spriteName = "but-inactive-seach" ; 
						AddItem_Hint () ;
						break; 
					case 4 : 
						Item_WIN.spriteName = "but-inactive-dao" ; 
						AddItem_Change () ;
						break;
					case 5 : 
						Item_WIN.spriteName = "but-inactive-dao" ; 
						AddItem_Change () ;
						break;
					}
					Item_WIN.gameObject.SetActive(true);
					Item_WIN.gameObject.GetComponent<TweenScale>().PlayForward();
					Item_WIN.gameObject.GetComponent<TweenAlpha>().PlayForward();
				}
		}
		else if ( TimePlayGame < MapGamePlay.GamePlay.TimeMapGame * 3 /4){
			yield return new WaitForSeconds(1);
			Star2.SetActive(true);
			Star2.GetComponent<TweenScale>().PlayForward();
			Star2.GetComponent<TweenAlpha>().PlayForward();
		}
		MapGamePlay.GamePlay.TimeGame = MapGamePlay.GamePlay.TimeMapGame ; 
		
	}
	
	/// <summary>
	/// Language value 1 selects the English texts; any other value, including 0 when the key is
	/// absent, selects the other set.
	/// </summary>
	public void ChangeLanguage (){
		if (PlayerPrefs.GetInt ("Language") == 1 ) {
			TextGamePlay.Shop.text = "Shop" ; 
			TextGamePlay.Shop_AddTime.text = "AddTime"; 
			TextGamePlay.Shop_Change.text = "Change"; 
			TextGamePlay.Shop_Hint.text = "Hint"; 
			TextGamePlay.Shop_Life.text = "Life"; 
			
			TextGamePlay.Win_WIN.text = "WIN" ;
			TextGamePlay.GameOver.text = "Game Over" ; 
			
			TextGamePlay.Quit.text = "Do you readlly want to quit?";
			TextGamePlay.NextGame.text = "Do you want next game?" ; 
			TextGamePlay.Again.text = "Do you want play again?" ; 
			TextGamePlay.ThreeStar.text = "With 3 Stars, you have a chance to gain a item! " ; 
		}
		else {
			TextGamePlay.Shop.text = "Cửa hàng" ; 
			TextGamePlay.Shop_AddTime.text = "Thời gian"; 
			TextGamePlay.Shop_Change.text = "Đảo"; 
			TextGamePlay.Shop_Hint.text = "Gợi ý"; 
			TextGamePlay.Shop_Life.text = "Mạng"; 
			
			TextGamePlay.Win_WIN.text = "Chiến thắng" ;
			TextGamePlay.GameOver.text = "Thất bại" ; 
		
			TextGamePlay.Quit.text = "Bạn có muốn thoát trò chơi?";
			TextGamePlay.NextGame.text = "Bạn có muốn chơi tiếp?" ; 
			TextGamePlay.Again.text = "Bạn có muốn chơi lại?" ; 
			TextGamePlay.ThreeStar.text = "Giành ba sao để có cơ hội nhận một vật phẩm! " ; 
		}
		
	}
		
	/// <summary>
	/// Loads build index 0, the same scene HomeBtn and QuitGame load.
	/// </summary>
	public void WW_Back (){
		SceneManager.LoadScene (0);
	}
	
	public void WW_Next (){
		StartCoroutine ("WW_NextGame") ; 
	}
	
	/// <summary>
	/// After a one-second wait, rewinds the star and reward tweens and hides the stars so the next
	/// win can replay them. It stops the fireworks and re-arms checkEffect, then calls LoadGame1
	/// and refreshes the level label and star icons from the Level it then holds.
	/// </summary>
	IEnumerator WW_NextGame() {

		yield return new WaitForSeconds(1);
		Star1.GetComponent<TweenAlpha>().ResetToBeginning(); 
		Star2.GetComponent<TweenAlpha>().ResetToBeginning(); 
		Star3.GetComponent<TweenAlpha>().ResetToBeginning(); 
		
		Star1.GetComponent<TweenScale>().ResetToBeginning();
		Star2.GetComponent<TweenScale>().ResetToBeginning();
		Star3.GetComponent<TweenScale>().ResetToBeginning();
		
		Item_WIN.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		Item_WIN.gameObject.GetComponent<TweenScale>().ResetToBeginning();
		
		Star1.SetActive(false);
		Star2.SetActive(false);
		Star3.SetActive(false); 
		
		BackButton.GetComponent<TweenAlpha>().PlayReverse();
		NextButton.GetComponent<TweenAlpha>().PlayReverse();
		
		StopCoroutine ("Firework") ;
		checkEffect =true ; 
		
		MapGamePlay.GamePlay.LoadGame1() ; 
		
		LevelLabel.text = "level " + (MapGamePlay.GamePlay.Level+1);
		switch (PlayerPrefs.GetInt("StarLV"+GUI_Menu.Difficulty + MapGamePlay.GamePlay.Level)){
		case 1 : 
			starTb1.SetActive(true);
			starTb2.SetActive (false) ; 
			starTb3.SetActive (false) ;  
			break ; 
		case 2 : 
			starTb1.SetActive(true);
			starTb2.SetActive (true) ; 
			starTb3.SetActive (false) ; 
			break ; 
		case 3 : 
			starTb1.SetActive(true);
			starTb2.SetActive (true) ; 
			starTb3.SetActive (true) ; 
			break ; 
		// Unlike Start, a level with no stored stars hides all three icons. This clears icons left
		// over from the previous level.
		default : 
			starTb1.SetActive(false);
			starTb2.SetActive (false) ; 
			starTb3.SetActive (false) ; 
			break ; 
		}
		yield return null;
	}
	
	/// <summary>
	/// Spends one hint only when the stored count is positive and cantHint is true; otherwise it
	/// plays the Fail sound and changes nothing.
	/// </summary>
	public void HintButton () {
		if (PlayerPrefs.GetInt ("Hint") > 0 && MapGamePlay.GamePlay.cantHint ){
			MapGamePlay.GamePlay.HintGame1() ; 
			PlayerPrefs.SetInt ("Hint" , PlayerPrefs.GetInt ("Hint") - 1);
			PlayerPrefs.Save(); 
			HintLabel.text = PlayerPrefs.GetInt ("Hint").ToString();
		}
		else {
			NGUITools.PlaySound (Fail) ;
		}
	}
	
	/// <summary>
	/// Acts only while unpaused, because WaitForSeconds in HomeBtn counts scaled time and would
	/// never finish at timeScale 0. It saves, raises the backdrop panel to sorting order 3 and sets
	/// its fade target to opaque, then HomeBtn loads scene 0 after 0.75 seconds.
	/// </summary>
	public void HomeButton1 () {
		if (Time.timeScale == 1) {
			MapGamePlay.GamePlay.SaveGame1();
		BG_che.SetActive (true);
		BG_che.GetComponentInParent<UIPanel >().sortingOrder = 3 ; 
		BG_che.GetComponent<TweenAlpha>().to = 1; 
			
		StartCoroutine ("HomeBtn") ; 
		} 
	}
	
	IEnumerator HomeBtn (){
		yield return new WaitForSeconds (0.75f) ; 
		SceneManager.LoadScene (0) ; 
	}
	
	/// <summary>
	/// Spends one Change by calling ResetMap and then CheckAndSwapThings; with none left it only
	/// plays Fail.
	/// </summary>
	public void ChangeButton () {
		if (PlayerPrefs.GetInt ("Change") > 0 ){
			MapGamePlay.GamePlay.ResetMap() ; 
			MapGamePlay.GamePlay.CheckAndSwapThings () ; 
			PlayerPrefs.SetInt ("Change" , PlayerPrefs.GetInt ("Change") - 1);
			PlayerPrefs.Save(); 
			ChangeLabel.text = PlayerPrefs.GetInt ("Change").ToString();
		}
		else {
			NGUITools.PlaySound (Fail);
		}
	}
	
	/// <summary>
	/// Opens the shop rather than using a life. It pauses, switches to newMask, slides in
	/// ShopTable, fades in the backdrop and copies the four stored counts into the shop labels. It
	/// is ignored while already paused.
	/// </summary>
	public void LifeButton () {
		if (Time.timeScale == 1 ){
			Time.timeScale = 0 ; 
			MainCamera.cullingMask = newMask;
			Shop.ShopTable.SetActive(true);
			Shop.ShopTable.GetComponent<TweenPosition>().PlayForward();
			BG_che.SetActive (true);
			BG_che.GetComponent<TweenAlpha>().PlayForward();
			
			Shop.AddTime.text  = PlayerPrefs.GetInt ("AddTime").ToString(); 
			Shop.Hint.text = PlayerPrefs.GetInt ("Hint").ToString();  
			Shop.Life.text  = PlayerPrefs.GetInt ("Life").ToString();
			Shop.Change.text  = PlayerPrefs.GetInt ("Change").ToString();
		}	
	}
	
	/// <summary>
	/// Lowers elapsed TimeGame by 120, clamped at 0: 200 becomes 80, and 90 becomes 0. The item is
	/// used up even when less than 120 is regained.
	/// </summary>
	public void AddTime () {
		if (PlayerPrefs.GetInt ("AddTime") > 0 ){
			if (MapGamePlay.GamePlay.TimeGame -120 <0 ) MapGamePlay.GamePlay.TimeGame = 0 ; 
			else MapGamePlay.GamePlay.TimeGame -=120 ; 
			PlayerPrefs.SetInt ("AddTime" , PlayerPrefs.GetInt ("AddTime") - 1);
			PlayerPrefs.Save(); 
			AddTimeLabel.text = PlayerPrefs.GetInt ("AddTime").ToString();
		}
		else {
			NGUITools.PlaySound (Fail);
		}
	}
	
	/// <summary>
	/// Pauses, shows only the resume button and requests an interstitial; ResumeButton undoes the
	/// mask, timeScale and visibility changes.
	/// </summary>
	public void PauseButton () {
		if (Time.timeScale == 1 ){
			MainCamera.cullingMask = newMask;
			Time.timeScale = 0 ; 
			
			ResumeBtn .SetActive (true );
			GroupButton .SetActive (false );
			LabelGroup.SetActive (false ) ; 
			ADManager.Admob.ShowInterstitial();
		}
	}
	
	/// <summary>
	/// Has no timeScale check, so any call restores oldMask, timeScale 1 and the HUD groups.
	/// </summary>
	public void ResumeButton () {
		
		MainCamera.cullingMask = oldMask;
		Time.timeScale = 1 ;
		
		ResumeBtn .SetActive (false );
		GroupButton .SetActive (true );
		LabelGroup.SetActive (true ) ; 
	}
	
	/// <summary>
	/// Called from the Escape handler in Update as well as from the UI; the timeScale check stops
	/// it opening over another overlay.
	/// </summary>
	public void ExitButton () {
		if (Time.timeScale == 1 ){
			Time.timeScale = 0;
			MainCamera.cullingMask = newMask;
			QuitWindow.SetActive(true);
			QuitWindow.GetComponent<TweenAlpha>().PlayForward();
			BG_che.SetActive (true);
			BG_che.GetComponent<TweenAlpha>().PlayForward();
		}	
	}
	
	public void ReplayButton () {
		// timeScale is restored first (the quit window sets it to 0), so the one-second
		// WaitForSeconds in ReplayBtn can elapse and the new scene runs.
		Time.timeScale = 1;
		StartCoroutine ("ReplayBtn"); 
		
	}
	
	/// <summary>
	/// Hides the quit window and loads build index 1 after one second of scaled time.
	/// </summary>
	IEnumerator ReplayBtn () {
		yield return new WaitForSeconds (1f) ; 
		QuitWindow.SetActive(false);
		SceneManager.LoadScene (1) ; 
	}
	
	/// <summary>
	/// Same backdrop fade and delayed return to scene 0 as HomeButton1, but without saving. The
	/// game-over path in Update leaves timeScale at 1, so the check passes there.
	/// </summary>
	public void GO_CloseButton () {
		if (Time.timeScale == 1 ){
			BG_che.SetActive (true);
			BG_che.GetComponentInParent<UIPanel >().sortingOrder = 3 ; 
			BG_che.GetComponent<TweenAlpha>().to = 1; 
			
			StartCoroutine ("HomeBtn") ; 
		}
		
	}
	
	
	/// <summary>
	/// Saves before Application.Quit, which has no effect in the editor.
	/// </summary>
	public void QuitButton () {
		MapGamePlay.GamePlay.SaveGame1();
		Application.Quit () ;
		
	}
	
	/// <summary>
	/// Started from Update after a level-8 win. After four seconds the win window fades and the
	/// fireworks stop, and one second later scene 0 loads.
	/// </summary>
	IEnumerator QuitGame() {
		yield return new WaitForSeconds(4);
	
		WinWindow.GetComponent<TweenAlpha>().PlayReverse(); 
		StopCoroutine ("Firework") ;
		
		yield return new WaitForSeconds(1);
		SceneManager.LoadScene(0);
		
	}
	
	/// <summary>
	/// Unpauses at once, but the quit window stays visible and newMask stays applied until
	/// CloseQuitWindown's one-second wait ends.
	/// </summary>
	public void CloseButton () {
		Time.timeScale = 1;
		StartCoroutine ("CloseQuitWindown") ; 
	}
	
	IEnumerator CloseQuitWindown (){
		yield return new WaitForSeconds (1) ; 
		QuitWindow.SetActive(false);
		MainCamera.cullingMask = oldMask;
		yield return null;
	}
	
	/// <summary>
	/// Swaps the shop panel for the buy-item window and rewinds the shop's slide tween so it can
	/// play in again; BuyItemOK and QuitBuyItemWindow swap them back.
	/// </summary>
	IEnumerator BuyItemInGame () {
		print ("TEST" ) ;
		Shop.ShopTable.GetComponent<TweenPosition>().ResetToBeginning(); 
		Shop.ShopTable.SetActive (false ) ;
		BuyItemWindow.SetActive (true ) ;
		yield return new WaitForSeconds (0.1f) ;
	}
	
	public void BuyItemOK () {
		Shop.ShopTable.SetActive(true) ;
		BuyItemWindow.SetActive (false ) ; 
	}
	
	public void QuitBuyItemWindow () {
		Shop.ShopTable.SetActive(true) ;
		BuyItemWindow.SetActive (false ) ; 
	}
	
	/// <summary>
	/// Records the chosen item in KeyItem and opens the buy-item window only when
	/// GameConfig1.SMS_VERSION is true.
	/// </summary>
	public void Shop_Life () {
		KeyItem = 1 ; 
			if (!GameConfig1.SMS_VERSION){
			}
			else {
				StartCoroutine ("BuyItemInGame") ; 
			}
	}
	/// <summary>
	/// Grants three lives when GameConfig1.SMS_VERSION is true and one otherwise, saves, and
	/// updates both the HUD and shop labels. StarFadeIn also calls it for a three-star reward.
	/// </summary>
	public void AddItem_Life () {
		if (GameConfig1.SMS_VERSION){
			PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt ("Life") + 3);
			PlayerPrefs.Save();
		}
		else {
			PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt ("Life") + 1);
			PlayerPrefs.Save();
		}
		
		Shop.Life.text = PlayerPrefs.GetInt ("Life").ToString();
		LifeLabel.text = PlayerPrefs.GetInt ("Life").ToString();
	}
	
	/// <summary>
	/// Same pattern as Shop_Life, with KeyItem 2.
	/// </summary>
	public void Shop_AddTime () {
		KeyItem = 2 ; 
			if (!GameConfig1.SMS_VERSION){
			}
			else {
				StartCoroutine ("BuyItemInGame") ; 
			}
	}
	
	
	/// <summary>
	/// Both branches add one AddTime and save; it is also reached from StarFadeIn's reward draw.
	/// </summary>
	public void AddItem_AddTime () {
		if (GameConfig1.SMS_VERSION){
			PlayerPrefs.SetInt ("AddTime", PlayerPrefs.GetInt ("AddTime") + 1);
			PlayerPrefs.Save();
		}
		else {
			PlayerPrefs.SetInt ("AddTime", PlayerPrefs.GetInt ("AddTime") + 1);
			PlayerPrefs.Save();
		}
		
		AddTimeLabel.text = PlayerPrefs.GetInt ("AddTime").ToString(); 
		Shop.AddTime.text = PlayerPrefs.GetInt ("AddTime").ToString(); 
	}
	
	/// <summary>
	/// Same pattern as Shop_Life, with KeyItem 3.
	/// </summary>
	public void Shop_Change () {
		KeyItem = 3 ; 
			if (!GameConfig1.SMS_VERSION){
			}
			else {
				StartCoroutine ("BuyItemInGame") ; 
			}
	}
	
	/// <summary>
	/// Adds one Change in either branch and refreshes both labels; StarFadeIn's reward draw calls
	/// it in half its outcomes.
	/// </summary>
	public void AddItem_Change () {
		if (GameConfig1.SMS_VERSION){
			PlayerPrefs.SetInt ("Change", PlayerPrefs.GetInt ("Change") + 1);
			PlayerPrefs.Save();
		}
		else {
			PlayerPrefs.SetInt ("Change", PlayerPrefs.GetInt ("Change") + 1);
			PlayerPrefs.Save();
		}
		
		ChangeLabel.text = PlayerPrefs.GetInt ("Change").ToString(); 
		Shop.Change.text = PlayerPrefs.GetInt ("Change").ToString(); 
	}
	
	/// <summary>
	/// Same pattern as Shop_Life, with KeyItem 4.
	/// </summary>
	public void Shop_Hint () {
		KeyItem = 4 ; 
			if (!GameConfig1.SMS_VERSION){
			}
			else {
				StartCoroutine ("BuyItemInGame") ; 
			}
	}
	
	/// <summary>
	/// Adds one Hint in either branch, saves, and refreshes the HUD and shop labels.
	/// </summary>
	public void AddItem_Hint () {
		if (GameConfig1.SMS_VERSION){
			PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 1);
			PlayerPrefs.Save();
		}
		else {
			PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 1);
			PlayerPrefs.Save();
		}
		
		HintLabel.text = PlayerPrefs.GetInt ("Hint").ToString(); 
		Shop.Hint.text = PlayerPrefs.GetInt ("Hint").ToString(); 
	}
	
	/// <summary>
	/// Unpauses at once so CloseShop's one-second wait can elapse; ShopTable is hidden and oldMask
	/// restored only after that wait.
	/// </summary>
	public void Shop_Close () {
		Time.timeScale = 1 ; 
		StartCoroutine ("CloseShop") ; 
	}
	
	IEnumerator CloseShop () {
		
		yield return new WaitForSeconds (1) ; 
		Shop.ShopTable.SetActive(false );
		MainCamera.cullingMask = oldMask;
		yield return null ; 
	}
	
}
