/*
 * Runs a tile-matching board where two tapped tiles of the same type vanish if a path of at most
 * three straight segments through empty cells joins them. Start sizes the board from difficulty
 * and screen shape. LoadGame1 builds a grid with an empty border, deals types in pairs and
 * reshuffles until a move exists. Update turns taps into Select, DeSelect or Check1Pair; a match
 * starts DrawLine, which clears both cells, shifts tiles by level and calls CheckAndSwapThings,
 * which reshuffles or awards stars on an empty board. Path search shares SHIT, SHIT_ROOT_POS,
 * POS1_SAVE and POS_SAVE_MIDDLE, so Set1Shit must run before any CheckShit call.
 */
using UnityEngine;
using System.Collections;
public class MapGamePlay : MonoBehaviour {
	/// <summary>
	/// L_Map overwrites both cell sizes with 320/10 = 32, so these starting values only hold until
	/// a board is built.
	/// </summary>
	public static int CELL_WIDH = 28;
	public static int CELL_HEIGHT = 32;
	/// <summary>
	/// Index 0 steps to row-1, 1 to row+1, 2 to col-1, 3 to col+1; CheckShit_Fast casts one ray per
	/// index.
	/// </summary>
	private static int[] DX = new int[] {0, 0, -1, 1};
	private static int[] DY = new int[] {-1, 1, 0, 0};
	/// <summary>
	/// The two step signs used by the ray loops in Set1Shit and its helpers.
	/// </summary>
	private static int[] D = new int[] {-1, 1};
	public Material Default;
	public static MapGamePlay GamePlay;
	public Object prefap_pikachu;
	public Object prefab_LR;
	public Object prefab_Effect;
	private int ROW;
	private int COL;
	/// <summary>
	/// One object per tile cell; a removed tile keeps its object with a null sprite, which is how
	/// Update tells a spent cell from a live one.
	/// </summary>
	public GameObject[][] ITEM;
	/// <summary>
	/// Tile type per cell, -1 for empty; the outer ring of rows and columns is never dealt a tile,
	/// so paths may run around the board edge.
	/// </summary>
	private int[][] MAP;
	/// <summary>
	/// Marks every cell that can be joined to the current search start with at most one turn.
	/// </summary>
	public bool[][] SHIT;
	/// <summary>
	/// For each marked cell, the turn cell on the way from the start, or R = -1 when the cell lies
	/// on a straight line from the start.
	/// </summary>
	public Vec2[][] SHIT_ROOT_POS;
	public Vec2 POS1;
	public Vec2 POS2;
	private GameObject GO1;
	private GameObject GO2;
	private GameObject HINTGO1;
	private GameObject HINTGO2;
	/// <summary>
	/// World centre of each cell; z rises by 0.1 per row.
	/// </summary>
	private Vector3[][] POS;
	public static int MIN_X;
	public static int MIN_Y;
	public int ROW_input;
	public int COL_input;
	private int[] TypeRan;
	/// <summary>
	/// Counts cells a map editor marked as holes, so TypeRan holds exactly one type per cell that
	/// gets a tile.
	/// </summary>
	public int lengthMapEditor;
	public float timeRemove = 0.1f;
	public float TimeGame;
	public float TimeMapGame;
	/// <summary>
	/// False while a removal is animating and after a hint is shown; only DrawLine's end sets it
	/// back, so one hint is allowed per removed pair.
	/// </summary>
	public bool cantHint = true;
	public AudioClip sound_Selected;
	public AudioClip sound_Removed;
	public AudioClip sound_Fail;
	public AudioClip sound_GameComplete;
	public AudioClip sound_Game1;
	public AudioClip sound_Game2;
	public AudioClip sound_Game3;
	public AudioClip sound_Change;
	public AudioClip sound_GameOver;
	public int Level;
	public bool GameWin;
	public int Score;
	public Color colorChoose;
	/// <summary>
	/// Saving on quit lets Start restore the board when GUI_Menu.LoadSave is set.
	/// </summary>
	private void OnApplicationQuit(){
		SaveGame1();
	}
	private void Start(){
		GUI_Menu.CheckADMOB=false;
		// Example: a 1280x720 screen has ratio 1.78, so difficulty 3 gets 7 rows by 16 columns and
		// 275 seconds, while 1024x768 (1.33) gets 8 by 13.
		if(GUI_Menu.Difficulty==1){
			ROW_input=5;
			COL_input=12;
			TimeMapGame=180;
		}else if(GUI_Menu.Difficulty==2){
			if((float)Screen.width/(float)Screen.height>1.65f){
				ROW_input=6;
				COL_input=14;
				TimeMapGame=220;
			}else{
				ROW_input=6;
				COL_input=12;
				TimeMapGame=220;
			}
		}else{
			if((float)Screen.width/(float)Screen.height>1.65f){
				ROW_input=7;
				COL_input=16;
				TimeMapGame=275;
			}else if((float)Screen.width/(float)Screen.height>1.34f){
				ROW_input=7;
				COL_input=14;
				TimeMapGame=300;
			}else{
				ROW_input=8;
				COL_input=13;
				TimeMapGame=300;
			}
		}
		// Saved dimensions replace the ones above so the stored MAP values fit the grid.
		if(GUI_Menu.LoadSave){
			ROW_input=PlayerPrefs.GetInt("ROW");
			COL_input=PlayerPrefs.GetInt("COL");
		}
		Level=GUI_Menu.LevelChoose;
		GamePlay=this;
		prefap_pikachu=Resources.Load("item");
		// LoadGame1 creates a random board first; LoadSaveGame1 then overwrites types and sprites
		// on those same objects, so this order is required.
		LoadGame1();
		if(GUI_Menu.LoadSave){
			LoadSaveGame1();
		}
	}
	private void Update(){
		// The timer stops on a win; Check1IsAvailable compares it with TimeMapGame to rate stars.
		if(GameWin==false){
			TimeGame+=Time.deltaTime;		
		}
		MouseTest1();
		for(int fingerID=0;fingerID<Input.touchCount;fingerID++){
		if(Input.GetTouch(fingerID).phase == TouchPhase.Began&&Time.timeScale!=0)
		{			
			// Maps the tap into a screen-centred space where the screen height spans 320 units,
			// the units of POS and MIN_X. Example: on 1280x720 a centre tap gives x = y = 0; with
			// 14 columns and 7 rows MIN_X = -224 and MIN_Y = -112, so col = 224/32 = 7 and row =
			// 112/32 = 3 after truncation.
			float x = (Input.GetTouch(fingerID).position.x-Screen.width/2)/Screen.width*(Screen.width*1.0f/Screen.height );
            float y= (Input.GetTouch(fingerID).position.y-Screen.height/2)/Screen.height;
			x=x*320;
			y=y*320;
			int col = (int) ((x - MIN_X) / CELL_WIDH);
			int row = (int) ((y - MIN_Y) / CELL_HEIGHT);
			Debug.Log(col+" "+row);
			// The raycast only decides whether a live tile was hit; the cell itself comes from row
			// and col above.
			RaycastHit2D tRaycastHit = Physics2D.Raycast((Vector2) Camera.main.ScreenToWorldPoint(Input.GetTouch(fingerID).position), Vector2.zero);
			if(tRaycastHit){
				Debug.Log(tRaycastHit.transform.name);
			}
			// Tapping empty space or a removed tile (null sprite) clears the selection.
			if(!tRaycastHit||tRaycastHit.transform.GetComponent<SpriteRenderer>().sprite==null){
				DeSelect();
			}else{
			if(POS1!=null && POS1.C==col && POS1.R==row){//Click One Pokemon 2 Times
				Debug.Log("tesst2");
				DeSelect();
			}else if(POS1==null){//Click the first Pokemon
				Select(new Vec2(row,col));
			}
			else{//Click 1 different Pokemon
				Check1Pair(new Vec2(row,col));
			}
			}
		}}
	}
	private void MouseTest1(){
	}
	/// <summary>
	/// Records the first tile and starts its "Choose" animation; Check1Pair later reads POS1 and
	/// GO1.
	/// </summary>
	private void Select(Vec2 pos){// Function Select Pokemon
		NGUITools.PlaySound(sound_Selected);
		if(PlayerPrefs.GetInt("Vibrator")==1){
			Vibration.Vibrate(25);
		}
		POS1=new Vec2(pos.R,pos.C);
		GO1=ITEM[pos.R][pos.C];//Active Tween Animation For Pokemon
		GO1.GetComponentInChildren<Animator>().SetBool("Choose",true);
	}
	private void DeSelect(){// Delete Pokemon if it wasnt chosen
		if(HINTGO1 && HINTGO2 ){
		if(HINTGO1.GetComponentInChildren<Animator>()!=null){
			HINTGO1.GetComponentInChildren<Animator>().SetBool("Hint",false);
		}
		if(HINTGO2.GetComponentInChildren<Animator>()!=null){
			HINTGO2.GetComponentInChildren<Animator>().SetBool("Hint",false);
		}}
		if(GO1){
			GO1.GetComponentInChildren<Animator>().SetBool("Choose",false);
		}
		if(GO2){
			GO1.GetComponentInChildren<Animator>().SetBool("Choose",false);
		}
		GO1=null;
		GO2=null;
		POS1=null;
		POS2=null;
	}	
	/// <summary>
	/// Clears any hint glow, marks the second tile, then rejects the pair (different type or no
	/// path) or starts DrawLine; the selection is cleared in every case so the next tap begins a
	/// new pair.
	/// </summary>
	private void Check1Pair(Vec2 pos){// Function Check Pair Pokemon
		if(HINTGO1 && HINTGO2 ){
		if(HINTGO1.GetComponentInChildren<Animator>()!=null){
			HINTGO1.GetComponentInChildren<Animator>().SetBool("Hint",false);
		}
		if(HINTGO2.GetComponentInChildren<Animator>()!=null){
			HINTGO2.GetComponentInChildren<Animator>().SetBool("Hint",false);
		}}
		POS2=new Vec2(pos.R,pos.C);
		GO2=ITEM[pos.R][pos.C];
		GO2.GetComponentInChildren<Animator>().SetBool("Choose",true);
		if(PlayerPrefs.GetInt("Vibrator")==1){
			Vibration.Vibrate(25);
		}
		NGUITools.PlaySound(sound_Selected);
		
		if(MAP[POS1.R][POS1.C]!=MAP[POS2.R][POS2.C]){//Different type
			GO1.GetComponentInChildren<Animator>().SetBool("Choose",false);
			GO2.GetComponentInChildren<Animator>().SetBool("Choose",false);
			NGUITools.PlaySound(sound_Fail);
		}
		else if(Checkpair1Only(POS1,POS2)!=null){// Same type, now draw the line
			// StartCoroutine runs DrawLine up to its first yield at once, so its own path search
			// still sees POS1 before the lines below null it.
			StartCoroutine(DrawLine(POS1,POS2));
		}else{
			GO1.GetComponentInChildren<Animator>().SetBool("Choose",false);
			GO2.GetComponentInChildren<Animator>().SetBool("Choose",false);
			NGUITools.PlaySound(sound_Fail);
		}
		POS1=null;
		POS2=null;
		GO1=null;
		GO2=null;
						
	}
	/// <summary>
	/// Loads sprite "Images/assets/&lt;type&gt;a" and scales the object so the sprite fills width
	/// by height world units.
	/// </summary>
	private void Add1Pikachu(int type,Vector3 pos,int width,int height,int i,int j){//Draw pokemon on screen
		GameObject go=Instantiate(prefap_pikachu) as GameObject;
		go.transform.parent=transform;
		go.transform.position=pos;
		Sprite sp=Resources.Load("Images/assets/"+type+"a",typeof(Sprite)) as Sprite;
		go.GetComponent<SpriteRenderer>().sprite=sp;
		go.transform.localScale=new Vector3(Mathf.Abs( width*1.0f/sp.bounds.size.x ),Mathf.Abs( (-height)*1.0f/sp.bounds.size.y ),1);
		ITEM[i][j]=go;
	}
	/// <summary>
	/// Example: a 5 by 12 input arrives as ROW 7, COL 14, giving MIN_X -224, MIN_Y -112, and cell
	/// (1,1) centred at (-176, -64).
	/// </summary>
	public void L_Map(int row,int col){//Init the map
		// ROW 12 is used only to derive the cell size 320/(12-2) = 32; the real ROW is set just
		// after.
		ROW=12;
		CELL_HEIGHT=(int)(320/(ROW-2));
		CELL_WIDH=CELL_HEIGHT;
		
		ROW=row;
		COL=col;
		MAP=new int[ROW][];
		SHIT=new bool[ROW][];
		SHIT_ROOT_POS=new Vec2[ROW][];
		POS=new Vector3[ROW][];
		ITEM=new GameObject[ROW][];
		MIN_X=-COL*CELL_WIDH/2;
		MIN_Y=-ROW*CELL_HEIGHT/2;
		for(int i=0;i<ROW;i++){
			MAP[i]=new int[COL];
			SHIT[i]=new bool[COL];
			SHIT_ROOT_POS[i]=new Vec2[COL];
			POS[i]=new Vector3[COL];
			ITEM[i]=new GameObject[COL];
			for(int j=0;j<COL;j++){
				SHIT[i][j]=false;
				MAP[i][j]=-1;
				SHIT_ROOT_POS[i][j]=new Vec2();
				ITEM[i][j]=null;
				POS[i][j]=new Vector3(0,0,0);
				POS[i][j].x=MIN_X+j*CELL_WIDH+CELL_WIDH/2;
				POS[i][j].y=MIN_Y+i*CELL_HEIGHT+CELL_HEIGHT/2;
				POS[i][j].z=i/10.0f;
			}
		}
		// Holes must be marked before TypeRan is sized from lengthMapEditor.
		MapChoose();
		
		TypeRan=new int[ROW_input*COL_input-lengthMapEditor];
		ResetMap();
	}
	/// <summary>
	/// Resets timer and score, builds and deals the board, reshuffles until a pair can be joined,
	/// then loops one of three tracks (Random.Range(1,4) yields 1 to 3).
	/// </summary>
	public void LoadGame1(){// Init the Game
		GameWin=false;
		TimeGame=0;
		Score=0;
		L_Map(ROW_input+2,COL_input+2);
		RandomMap();
		CheckAndSwapThings();
		int ran=Random.Range(1,4);
		if(ran==1){
			NGUITools.PlaySound(sound_Game1,true);
		}else if(ran==2){
NGUITools.PlaySound(sound_Game2,true);
		}else{
NGUITools.PlaySound(sound_Game3,true);
		}
	}
	private void MapChoose(){
			MapEditor0();			
	}
	private void MapEditor0(){//No void level
		lengthMapEditor=0;
	}
	/// <summary>
	/// Picks a cell in the top-left quarter and marks it and its three mirror images as holes (0);
	/// picks that land on an already marked cell are retried. Example: with 5 by 12 input, (2,3)
	/// also marks (4,3), (4,10) and (2,10).
	/// </summary>
	private void RandomMapEditor(int Number){// Random a few void level in game
		int temp=0;
		while(temp<Number){
			int ranRow=Random.Range(1,ROW_input/2+1);
			int ranCol=Random.Range(1,COL_input/2+1);
			if(MAP[ranRow][ranCol]==-1){
			MAP[ranRow][ranCol]=0;
			MAP[ROW_input+1-ranRow][ranCol]=0;
			MAP[ROW_input+1-ranRow][COL_input+1-ranCol]=0;
			MAP[ranRow][COL_input+1-ranCol]=0;
			lengthMapEditor+=4;
			temp++;
			}
		}		
	}
	private void MapEditor1(){//Level 1
		lengthMapEditor=0;
		RandomMapEditor(4);
		TimeMapGame=1000;
	}
	private void MapEditor2(){//Level 2
		lengthMapEditor=0;
		
		MAP[1][4]=0;
		MAP[1][5]=0;
		MAP[8][4]=0;
		MAP[8][5]=0;
		MAP[4][1]=0;
		MAP[5][1]=0;
		MAP[4][8]=0;
		MAP[5][8]=0;
		lengthMapEditor=8;
		for(int i=2;i<8;i++){
			for(int j=2;j<8;j++){
				MAP[i][j]=0;
				lengthMapEditor++;
			}
		}		
	}
	private void MapEditor3(){//Level 3
		lengthMapEditor=0;
		for(int i=1;i<9;i++){
			for(int j=2;j<8;j++){
				MAP[i][j]=0;
				lengthMapEditor++;
			}
		}		
	}
	/// <summary>
	/// Fills the first half with |35 - i| and copies it into the second half so every type occurs
	/// an even number of times, then swaps each slot with a random one. Example: length 60 gives
	/// types 35 down to 6, twice each; length 112 gives 35 to 0 then 1 to 20, so types 1 to 20
	/// occur four times.
	/// </summary>
	private void RandomType(){// Random Map
		for(int i=0;i<TypeRan.Length/2;i++){
				TypeRan[i]=Mathf.Abs(35-i);
			TypeRan[i+TypeRan.Length/2]=TypeRan[i];
		}
		for(int i=0;i<TypeRan.Length;i++){
			// Integer Random.Range excludes the upper bound, so the partner index runs 0 to
			// Length-2.
			int pause=Random.Range(0,TypeRan.Length-1);
			int temp=TypeRan[i];
			TypeRan[i]=TypeRan[pause];
			TypeRan[pause]=temp;
		}
	}
	private void RandomMap(){
		RandomType();
		int IndexRan=0;
		int nEmpty=0;
		for(int i=1;i<ROW-1;i++){
			for(int j=1;j<COL-1;j++){
				if(MAP[i][j]==1){
					nEmpty++;
				}
			}
		}
		if(nEmpty%2==1){
			return;
		}
		
		int[] ran1=new int[nEmpty];
		for(int i=0;i<nEmpty/2;i++){
			ran1[i]=Random.Range(0,47);
		}
		for(int i=nEmpty/2;i<nEmpty;i++){
			ran1[i]=ran1[nEmpty-1-i];
		}
		for(int i=0;i<nEmpty/2;i++){
			int pause1=Random.Range(0,nEmpty);
			int pause2=Random.Range(0,nEmpty);
			int temp=ran1[pause1];
			ran1[pause1]=ran1[pause2];
			ran1[pause2]=temp;
		}
		// Each interior cell still at -1 gets the next type and a new tile object; cells an editor
		// marked 0 turn back to -1 and remain empty holes.
		for(int i=1;i<ROW-1;i++){
			for(int j=1;j<COL-1;j++){
				if(MAP[i][j]==-1){
					int ran=TypeRan[IndexRan];
					Add1Pikachu(ran,POS[i][j],CELL_WIDH,CELL_HEIGHT,i,j);
					MAP[i][j]=ran;
					IndexRan++;
				}else{
					MAP[i][j]=-1;
				}
			}
		}
	}
	/// <summary>
	/// Marks what v0 reaches with one turn, then searches from v1 for a meeting cell; returns the
	/// path or null. CheckShit_Slow reads POS1 rather than v0, so callers pass POS1 as v0.
	/// </summary>
	public L_Path Checkpair1Only(Vec2 v0,Vec2 v1){
		Reset1Shit();// Clear All shit value
		Set1Shit(v0,true);//Set Shit Value
		return CheckShit(v1,true);
	}
	public void Reset1Shit(){// Reset Shit Value
		for(int i=0;i<ROW;i++){
			for(int j=0;j<COL;j++){
				if(SHIT[i][j]){
					SHIT[i][j]=false;
				}
			}
		}
	}
	/// <summary>
	/// Walks both vertical rays from v through empty cells, marking them with root R = -1, and
	/// branches sideways from each with SetShit1Horizontal; then the same with horizontal rays and
	/// vertical branches. Rays stop at the grid edge or the first tile, long before the ROW+COL
	/// bound.
	/// </summary>
	public void Set1Shit(Vec2 v,bool isneedtotrack=false){//Start pokemon set Shit
		POS1_SAVE=new Vec2(v.R,v.C);
		SHIT[v.R][v.C]=true;
		{
			int pause;
			for(int i=0;i<2;i++){
				for(int j=1;j<ROW+COL;j++){
					pause=v.R+j*D[i];
					if(pause<0 || pause>=ROW){
						break;
					}
					if(MAP[pause][v.C]!=-1){
						break;
					}
					SHIT[pause][v.C]=true;
					if(isneedtotrack){
						SHIT_ROOT_POS[pause][v.C].R=-1;
					}
					SetShit1Horizontal(new Vec2(pause,v.C),isneedtotrack);
				}
			}
		}
		{
			int pause;
			for(int i=0;i<2;i++){
				for(int j=1;j<ROW+COL;j++){
					pause=v.C+j*D[i];
					if(pause<0 || pause>=COL){
						break;
					}
					if(MAP[v.R][pause]!=-1){
						break;
					}
					SHIT[v.R][pause]=true;
					if(isneedtotrack){
						SHIT_ROOT_POS[v.R][pause].R=-1;
					}
					SetShitVerticle(new Vec2(v.R,pause),isneedtotrack);
				}
			}
		}
	}
	/// <summary>
	/// Marks empty cells left and right of v with v as their turn cell; cells already marked keep
	/// their earlier root.
	/// </summary>
	public void SetShit1Horizontal(Vec2 v,bool isneedtotrack=false){
		{
			int pause;
			for(int i=0;i<2;i++){
				for(int j=1;j<ROW+COL;j++){
					pause=v.C+j*D[i];
					if(pause<0 || pause>=COL){
						break;
					}
					if(MAP[v.R][pause]!=-1){
						break;
					}
					if(SHIT[v.R][pause]==false){
						SHIT[v.R][pause]=true;
						if(isneedtotrack){
							SHIT_ROOT_POS[v.R][pause].R=v.R;
							SHIT_ROOT_POS[v.R][pause].C=v.C;//set Point to go to current destination Horizontal
						}
					}
				}
			}
		}
	}
	public void SetShitVerticle(Vec2 v,bool isneedtotrack=false){
		{
			int pause;
			for(int i=0;i<2;i++){
				for(int j=1;j<ROW+COL;j++){
					pause=v.R+j*D[i];
					if(pause<0 || pause>=ROW){
						break;
					}
					if(MAP[pause][v.C]!=-1){
						break;
					}
					if(SHIT[pause][v.C]==false){
						SHIT[pause][v.C]=true;
						if(isneedtotrack){
							SHIT_ROOT_POS[pause][v.C].R=v.R;
							SHIT_ROOT_POS[pause][v.C].C=v.C;//Set Point to go to current destination Verticle
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds the path start, optional turn, meeting cell, v. Example: start (1,1), v (3,4),
	/// meeting (3,2) whose root is (3,1) gives (1,1), (3,1), (3,2), (3,4), three segments.
	/// </summary>
	public L_Path CheckShit(Vec2 v,bool is_slow=false){
		bool isSHIT;
		if(is_slow==true){
			isSHIT=CheckShit_Slow(v);
		}else{
			isSHIT=CheckShit_Fast(v);
		}
		if(isSHIT){
			// Start, meeting cell and v on one row (or one column, next test): a single segment.
			if(POS1_SAVE.R==v.R && POS_SAVE_MIDDLE.R==v.R){
				return new L_Path(new Vec2(POS1_SAVE.R,POS1_SAVE.C),new Vec2(v.R,v.C));
			}
			if(POS1_SAVE.C==v.C && POS_SAVE_MIDDLE.C==v.C){
				return new L_Path(new Vec2(POS1_SAVE.R,POS1_SAVE.C),new Vec2(v.R,v.C));
			}
			// Meeting cell in line with the start: two segments.
			if(POS1_SAVE.R==POS_SAVE_MIDDLE.R || POS1_SAVE.C==POS_SAVE_MIDDLE.C){
				return new L_Path(new Vec2(POS1_SAVE.R,POS1_SAVE.C),new Vec2(POS_SAVE_MIDDLE.R,POS_SAVE_MIDDLE.C),new Vec2(v.R,v.C));
			}
			return new L_Path(new Vec2(POS1_SAVE.R,POS1_SAVE.C),SHIT_ROOT_POS[POS_SAVE_MIDDLE.R][POS_SAVE_MIDDLE.C],new Vec2(POS_SAVE_MIDDLE.R,POS_SAVE_MIDDLE.C),new Vec2(v.R,v.C));
		}
		return null;
	}
	/// <summary>
	/// For a tile in the start's row it looks along that row first, then across; in the start's
	/// column the reverse. This lets an in-line start be reached directly, which CheckShit_Fast
	/// cannot do because its rays stop at the occupied start. Here dx is the row step and dy the
	/// column step.
	/// </summary>
	public bool CheckShit_Slow(Vec2 v){
		int dx=0;
		int dy=0;
		if(POS1.R==v.R){//Set Verticle for the second Pokemon
			dx=0;
			dy=1;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
			dx=0;
			dy=-1;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
			dx=1;
			dy=0;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
			dx=-1;
			dy=0;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
		}
		else if(POS1.C==v.C ){
			dx=1;
			dy=0;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
			dx=-1;
			dy=0;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
			dx=0;
			dy=1;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
			dx=0;
			dy=-1;
			if(CheckShit_Slow_Child(v,dx,dy)){
				return true;
			}
		}else{
			return CheckShit_Fast(v,true);
		}
		return false;
	}
	/// <summary>
	/// Casts four rays from v through empty cells until one hits a marked cell, stored in
	/// POS_SAVE_MIDDLE. Without is_find_best_way the first hit wins; with it, a hit on a straight
	/// ray from the start (root R = -1) wins at once, otherwise the first hit found.
	/// </summary>
	public bool CheckShit_Fast(Vec2 v,bool is_find_best_way=false){
		CheckShit_Fast_temp=null;
		{
			int rowpause;
			int colpause;
			for(int i=0;i<4;i++){
				for(int j=1;j<ROW+COL;j++){
					rowpause=v.R+j*DY[i];
					colpause=v.C+j*DX[i];
					if(rowpause<0 || rowpause>=ROW || colpause<0 ||colpause>=COL){
						break;
					}
					
					if(MAP[rowpause][colpause]!=-1 ){
						break;
					}
					if(SHIT[rowpause][colpause]){
						if(!is_find_best_way){
							POS_SAVE_MIDDLE=new Vec2(rowpause,colpause);
							return true;
						}
						if(SHIT_ROOT_POS[rowpause][colpause].R==-1){
							POS_SAVE_MIDDLE=new Vec2(rowpause,colpause);
							return true;
						}
						if(CheckShit_Fast_temp==null){
							CheckShit_Fast_temp=new Vec2(rowpause,colpause);
						}
					}
				}
			}
		}
		if(CheckShit_Fast_temp!=null){
			POS_SAVE_MIDDLE=new Vec2(CheckShit_Fast_temp.R,CheckShit_Fast_temp.C);
			return true;
		}
		return false;
	}
	/// <summary>
	/// The start test comes before the occupied test, so reaching POS1 counts even though that cell
	/// holds a tile.
	/// </summary>
	public bool CheckShit_Slow_Child(Vec2 v,int dx,int dy){//Check slow is goto source that pokemon
		{
			int rowpause;
			int colpause;
			for(int j=1;j<ROW+COL;j++){
				rowpause=v.R+j*dx;
				colpause=v.C+j*dy;
				if(rowpause<0 || rowpause>=ROW || colpause<0 ||colpause>=COL){
					break;
				}
				if(rowpause==POS1.R && colpause==POS1.C){
					POS_SAVE_MIDDLE=new Vec2(POS1.R,POS1.C);
					return true;
				}
				if(MAP[rowpause][colpause]!=-1 ){
					break;
				}
				if(SHIT[rowpause][colpause]){
					POS_SAVE_MIDDLE=new Vec2(rowpause,colpause);
					return true;
				}
				}
			}	
		return false;
	}
	/// <summary>
	/// Reshuffles with a sound until a playable pair exists or the board is empty.
	/// </summary>
	public void CheckAndSwapThings(){
		while(!Check1IsAvailable()){
			NGUITools.PlaySound(sound_Change);
			ResetMap();
		}
	}
	public bool Check1IsAvailable(){//Check if any matching pair can still be connected, or the board is cleared
		tcount=0;
		HINT_POS0=null;
		HINT_POS1=null;
		// For each tile it rebuilds the reach set and tests same-type tiles whose row or column is
		// greater; the first hit becomes the hint pair. tcount stays 0 only when no tile is left.
		for(int i=1;i<ROW-1;i++){
			for(int j=1;j<COL-1;j++){
				if(MAP[i][j]!=-1){
					tcount++;
					Reset1Shit();
					Set1Shit(new Vec2(i,j),true);
					for(int k=1;k<ROW-1;k++){
						for(int h=1;h<COL-1;h++){
							if(k<=i && h <=j){
								continue;
							}
							if(MAP[k][h]==MAP[i][j] && CheckShit_Fast(new Vec2(k,h))){
								HINT_POS0=new Vec2(i,j);
								HINT_POS1=new Vec2(k,h);
								return true;
							}
						}
					}
				}
			}
		}
		// Under half the time limit earns 3 stars, under three quarters 2, otherwise 1, and a
		// stored rating is only raised. Example: with 180 s, 80 s gives 3, 120 s gives 2, 150 s
		// gives 1.
		if(tcount==0){
			for(int i=1;i<ROW_input+1;i++){
				for(int j=1;j<COL_input+1;j++){
					Destroy(ITEM[i][j]);				}
			}
			// Opens the next level's record at 0 stars, keeping any stars already earned there.
			SetStar(PlayerPrefs.GetInt("StarLV"+GUI_Menu.Difficulty+""+(Level+1)),GUI_Menu.Difficulty,Level+1);
			if(TimeGame<TimeMapGame/2){
				if(PlayerPrefs.GetInt("StarLV"+GUI_Menu.Difficulty+""+Level)<3){
					SetStar(3,GUI_Menu.Difficulty,Level);
				}
			}else if(TimeGame<TimeMapGame*3.0f/4.0f){
				if(PlayerPrefs.GetInt("StarLV"+GUI_Menu.Difficulty+""+Level)<2){
					SetStar(2,GUI_Menu.Difficulty,Level);
				}
			}else{
				if(PlayerPrefs.GetInt("StarLV"+GUI_Menu.Difficulty+""+Level)<1){
					SetStar(1,GUI_Menu.Difficulty,Level);
				}
			}
			// Returning true here ends the reshuffle loop in CheckAndSwapThings.
			Level++;
			GameWin=true;
			NGUITools.PlaySound(sound_GameComplete);
			ADManager.Admob.ShowInterstitial();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// For each tile, finds the first tile scanning from row 1 whose row or column exceeds its own,
	/// and swaps with it at a 1 in 2 chance. Called from L_Map, every cell is still -1, so nothing
	/// moves.
	/// </summary>
	public void ResetMap(){//Reset The map
		for(int i=1;i<ROW-1;i++){
			for(int j=1;j<COL-1;j++){
				if(MAP[i][j]!=-1){
					bool isBreak=false;
					for(int pauseI=1;pauseI<ROW-1;pauseI++){
						for(int pauseJ=1;pauseJ<COL-1;pauseJ++){
							if(pauseI <=i && pauseJ<=j){
								continue;
							}
							
							if(MAP[pauseI][pauseJ]!=-1){
								int ran=Random.Range(0,2);
								if(ran==0){
									Swap(new Vec2(i,j),new Vec2(pauseI,pauseJ));	
								}
								isBreak=true;
								break;
							}
						}
						if(isBreak){
							break;
						}
					}
					
				}
			}
		}
	}
	private int tcount;
	/// <summary>
	/// Shifts tiles after each removal: 1 toward higher rows, 2 toward column 1, 3 and 4 each half
	/// outward, 5 and 6 each half toward the centre, 7 and 8 both axes; other levels leave the
	/// board.
	/// </summary>
	public void LevelGame(){
		switch(Level){
														
						case 1:
							ReturnMapUp();
							break;
						case 2:
							ReturnMapLeft();
							break;
						case 3:
							ReturnMapLeft2();
							ReturnMapRight2();
							break;
						case 4:
							ReturnMapDown2();
							ReturnMapUp2();
							break;
						case 5:
							ReturnMapLeft1();
							ReturnMapRight1();
							break;
						case 6:
							ReturnMapDown1();
							ReturnMapUp1();
							break;
						case 7:
							ReturnMapLeft2();
							ReturnMapRight2();
							ReturnMapDown2();
							ReturnMapUp2();
							break;
						case 8:
							ReturnMapLeft1();
							ReturnMapRight1();
							ReturnMapDown1();
							ReturnMapUp1();
							break;
						default:
							break;
					}
	}
	/// <summary>
	/// Each empty cell is swapped step by step down to column 1, so the row's tiles pack toward
	/// column COL-2 in their order.
	/// </summary>
	public void ReturnMapRight(){// Make map turn right (pikachu run from left to right)
		for(int i=1;i<ROW-1;i++){
					for(int j=1;j<COL-1;j++){
						if(MAP[i][j]==-1){
							for(int h=j;h>1;h--){
								Swap(new Vec2(i,h),new Vec2(i,h-1));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Same over columns 1 to (COL-1)/2 only; with COL 14 that is columns 1-6, packing toward 6.
	/// </summary>
	public void ReturnMapRight1(){
		for(int i=1;i<ROW-1;i++){
					for(int j=1;j<(COL-1)/2+1;j++){
						if(MAP[i][j]==-1){
							for(int h=j;h>1;h--){
								Swap(new Vec2(i,h),new Vec2(i,h-1));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// With COL 14 covers columns 7-12, collecting empties at 7 so tiles pack toward 12.
	/// </summary>
	public void ReturnMapRight2(){
		for(int i=1;i<ROW-1;i++){
					for(int j=Mathf.Abs((COL-1)/2+1);j<COL-1;j++){
						if(MAP[i][j]==-1){
							for(int h=j;h>(COL-1)/2+1;h--){
								Swap(new Vec2(i,h),new Vec2(i,h-1));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Empties are carried to column COL-2, so tiles pack toward column 1.
	/// </summary>
	public void ReturnMapLeft(){// Make map turn left (pikachu run from right to left)
		for(int i=1;i<ROW-1;i++){
					for(int j=COL-2;j>0;j--){
						if(MAP[i][j]==-1){
							for(int h=j;h<COL-2;h++){
								Swap(new Vec2(i,h),new Vec2(i,h+1));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// With COL 14 covers columns 7-12, packing tiles toward 7.
	/// </summary>
	public void ReturnMapLeft1(){
		for(int i=1;i<ROW-1;i++){
					for(int j=COL-2;j>(COL-2)/2;j--){
						if(MAP[i][j]==-1){
							for(int h=j;h<COL-2;h++){
								Swap(new Vec2(i,h),new Vec2(i,h+1));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// With COL 14 covers columns 1-6, packing tiles toward 1.
	/// </summary>
	public void ReturnMapLeft2(){
		for(int i=1;i<ROW-1;i++){
					for(int j=Mathf.Abs((COL-2)/2);j>0;j--){
						if(MAP[i][j]==-1){
							for(int h=j;h<(COL-2)/2;h++){
								Swap(new Vec2(i,h),new Vec2(i,h+1));
							}	
						}else{
						}
					}
				}
	}
	
	/// <summary>
	/// Per column, empties are carried to row ROW-2, so tiles pack toward row 1.
	/// </summary>
	public void ReturnMapDown(){// Make map turn down (pikachu run from up to down)
		for(int i=1;i<COL-1;i++){
					for(int j=ROW-2;j>0;j--){
						if(MAP[j][i]==-1){
							for(int h=j;h<ROW-2;h++){
								Swap(new Vec2(h,i),new Vec2(h+1,i));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Upper half only, tiles packing toward the middle row.
	/// </summary>
	public void ReturnMapDown1(){
		for(int i=1;i<COL-1;i++){
					for(int j=ROW-2;j>(ROW-2)/2;j--){
						if(MAP[j][i]==-1){
							for(int h=j;h<ROW-2;h++){
								Swap(new Vec2(h,i),new Vec2(h+1,i));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Lower half only, tiles packing toward row 1.
	/// </summary>
	public void ReturnMapDown2(){
		for(int i=1;i<COL-1;i++){
					for(int j=Mathf.Abs((ROW-2)/2);j>0;j--){
						if(MAP[j][i]==-1){
							for(int h=j;h<(ROW-2)/2;h++){
								Swap(new Vec2(h,i),new Vec2(h+1,i));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Empties are carried to row 1, so tiles pack toward row ROW-2.
	/// </summary>
	public void ReturnMapUp(){// Make map turn up(pikachu run from down to up)
		for(int i=1;i<COL-1;i++){
					for(int j=1;j<ROW-1;j++){
						if(MAP[j][i]==-1){
							for(int h=j;h>1;h--){
								Swap(new Vec2(h,i),new Vec2(h-1,i));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Lower half only, tiles packing toward the middle.
	/// </summary>
	public void ReturnMapUp1(){
		for(int i=1;i<COL-1;i++){
					for(int j=1;j<(ROW-1)/2+1;j++){
						if(MAP[j][i]==-1){
							for(int h=j;h>1;h--){
								Swap(new Vec2(h,i),new Vec2(h-1,i));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Upper half only, tiles packing toward row ROW-2; with ROW 7 rows 4-5, leaving row 3 to
	/// neither half.
	/// </summary>
	public void ReturnMapUp2(){
		for(int i=1;i<COL-1;i++){
					for(int j=Mathf.Abs((ROW-1)/2+1);j<ROW-1;j++){
						if(MAP[j][i]==-1){
							for(int h=j;h>(ROW-1)/2+1;h--){
								Swap(new Vec2(h,i),new Vec2(h-1,i));
							}	
						}else{
						}
					}
				}
	}
	/// <summary>
	/// Objects stay in place and only type and sprite move, so POS and colliders still match; both
	/// cells need a tile object.
	/// </summary>
	public void Swap(Vec2 v0, Vec2 v1){// Swap 2 pokemon(value and sprite) to make map turn
		int temp=MAP[v0.R][v0.C];
		int temp1=MAP[v1.R][v1.C];
		MAP[v0.R][v0.C]=temp1;
		MAP[v1.R][v1.C]=temp;
		Sprite temp2=ITEM[v0.R][v0.C].GetComponent<SpriteRenderer>().sprite;
		Sprite temp3=ITEM[v1.R][v1.C].GetComponent<SpriteRenderer>().sprite;
		ITEM[v0.R][v0.C].GetComponent<SpriteRenderer>().sprite=temp3;
		ITEM[v1.R][v1.C].GetComponent<SpriteRenderer>().sprite=temp2;
	}
	private IEnumerator DrawLine(Vec2 pos1,Vec2 pos2){// Draw path 2 pokemon
		// Taps on these tiles during the delay hit no collider and just clear the selection.
		ITEM[pos1.R][pos1.C].GetComponent<BoxCollider2D>().enabled=false;
		ITEM[pos2.R][pos2.C].GetComponent<BoxCollider2D>().enabled=false;
		NGUITools.PlaySound(sound_Removed);
		Score+=10;
		cantHint=false;
		L_Path line;
		// Runs at StartCoroutine time, while POS1 still equals pos1.
		line=Checkpair1Only(pos1,pos2);
		GameObject[] LR=new GameObject[line.N];
		for(int i=0;i<line.N-1;i++){	
			GameObject ef=Instantiate(prefab_LR) as GameObject;
			Vector3 startPos=POS[line.PATH[i].R][line.PATH[i].C];
			Vector3 endPos=POS[line.PATH[i+1].R][line.PATH[i+1].C];
			// z -5 puts the line in front of the tiles, whose z is row/10.
			startPos.z=-5;
			endPos.z=-5;
			ef.GetComponent<LineRenderer>().SetPosition(0, startPos);
			ef.GetComponent<LineRenderer>().SetPosition(1, endPos );
			ef.GetComponent<LineRenderer>().SetWidth(2, 2);
			LR[i]=ef;
		}
		yield return new WaitForSeconds(timeRemove);
		Instantiate(prefab_Effect,POS[line.PATH[0].R][line.PATH[0].C],Quaternion.identity);
		Instantiate(prefab_Effect,POS[line.PATH[line.N-1].R][line.PATH[line.N-1].C],Quaternion.identity);
		for(int i=0;i<LR.Length-1;i++){
			Destroy(LR[i]);
		}
		ITEM[pos1.R][pos1.C].GetComponentInChildren<Animator>().SetBool("Choose",false);
		ITEM[pos2.R][pos2.C].GetComponentInChildren<Animator>().SetBool("Choose",false);
		// Objects stay; a null sprite and -1 in MAP mark the cells empty.
		ITEM[pos1.R][pos1.C].GetComponent<SpriteRenderer>().sprite=null;
		ITEM[pos2.R][pos2.C].GetComponent<SpriteRenderer>().sprite=null;
		MAP[pos1.R][pos1.C]=-1;
		MAP[pos2.R][pos2.C]=-1;
		ITEM[pos1.R][pos1.C].GetComponent<BoxCollider2D>().enabled=true;
		ITEM[pos2.R][pos2.C].GetComponent<BoxCollider2D>().enabled=true;
		if(HINTGO1 && HINTGO2 ){
		if(HINTGO1.GetComponentInChildren<Animator>()!=null){
			HINTGO1.GetComponentInChildren<Animator>().SetBool("Hint",false);
		}
		if(HINTGO2.GetComponentInChildren<Animator>()!=null){
			HINTGO2.GetComponentInChildren<Animator>().SetBool("Hint",false);
		}}
		// Shifting comes before the availability check so the check sees the final layout.
		LevelGame();
		cantHint=true;
		CheckAndSwapThings();
		yield return null;
		
	}
	private Vec2 HINT_POS0;
	private Vec2 HINT_POS1;
	public void HintGame1(){
		// Check1IsAvailable fills HINT_POS0 and HINT_POS1 with the first joinable pair.
		if(cantHint){
		cantHint=false;
		Check1IsAvailable();
		HINTGO1=ITEM[HINT_POS0.R][HINT_POS0.C];
		HINTGO2=ITEM[HINT_POS1.R][HINT_POS1.C];
		// DeSelect clears the hint flags of the objects just stored, so the true flags must follow
		// it.
		DeSelect();
		
		HINTGO1.GetComponentInChildren<Animator>().SetBool("Hint",true);
		HINTGO2.GetComponentInChildren<Animator>().SetBool("Hint",true);
		}
	}
	/// <summary>
	/// Stores each interior type under "MAP_SAVE" plus row and column, along with time, score and
	/// dimensions; the border is not stored.
	/// </summary>
	public void SaveGame1(){// Save Game
		PlayerPrefs.SetInt("SAVE",1);
		PlayerPrefs.SetFloat("TIME_SAVE",TimeGame);
		PlayerPrefs.SetInt("SCORE_SAVE",Score);
		for(int i=1;i<ROW_input+1;i++){
			for(int j=1;j<COL_input+1;j++){
				PlayerPrefs.SetInt("MAP_SAVE"+i+j,MAP[i][j]);
			}
		}
		PlayerPrefs.SetInt("ROW",ROW_input);
		PlayerPrefs.SetInt("COL",COL_input);
		
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Clears the SAVE flag so the save is used once, and raises Life to 1 if it was 0.
	/// </summary>
	public void LoadSaveGame1(){// Load save
		PlayerPrefs.SetInt("SAVE",0);
		if(PlayerPrefs.GetInt("Life")==0){
			PlayerPrefs.SetInt("Life",1);
		}
		TimeGame=PlayerPrefs.GetFloat("TIME_SAVE");
		Score=PlayerPrefs.GetInt("SCORE_SAVE");
		for(int i=1;i<ROW_input+1;i++){
			for(int j=1;j<COL_input+1;j++){
				MAP[i][j]=PlayerPrefs.GetInt("MAP_SAVE"+i+j);
				PlayerPrefs.DeleteKey("MAP_SAVE");
				if(MAP[i][j]==-1){
					ITEM[i][j].GetComponent<SpriteRenderer>().sprite=null;
				}else{
					ITEM[i][j].GetComponent<SpriteRenderer>().sprite=(Resources.Load("Images/assets/"+MAP[i][j]+"a",typeof(Sprite))) as Sprite;
				}
			}
		}
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Start of the current search; POS_SAVE_MIDDLE is the cell where the search from the second
	/// tile met the reach set.
	/// </summary>
	public Vec2 POS1_SAVE;
	public int POS1_SAVE_INDEX;
	public Vec2 POS_SAVE_MIDDLE;
	private Vec2 CheckShit_Fast_temp;
	/// <summary>
	/// Example: difficulty 2, level 5 writes key "StarLV25".
	/// </summary>
	public void SetStar(int star,int difficulty,int Level){
		PlayerPrefs.SetInt("StarLV"+difficulty+""+Level,star);
		PlayerPrefs.Save();
	}
	public void SetHightScore(int score,int difficulty,int Level){
		PlayerPrefs.SetInt ("HightScoreLV" + difficulty + "" + Level, score);
		PlayerPrefs.Save ();
	}
	public void SetName(string name,int Level){
		PlayerPrefs.SetString("NameLV"+Level,name);
		PlayerPrefs.Save();
	}
}
