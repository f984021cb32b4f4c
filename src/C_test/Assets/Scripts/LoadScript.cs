/*
 * Runs a Unity load screen drawn with immediate-mode GUI. It finds which save slots exist in a
 * save folder and shows them four per page over five pages, each with a thumbnail, a line of text
 * and a slot number. A chosen slot number goes to QSaveQLoadScript before the game scene is
 * loaded. OnGUI only records clicks in fields such as pagenum, ButtonChack, thouchbox, typenum and
 * acmv, and Update acts on them in a later frame. The static typenum holds the screen phase, and
 * acmv picks the exit action once typenum is 4. The offsets winaspx and winaspy centre the
 * 1280x720 layout in a wider or taller fullscreen, and every drawn position adds them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Other scripts reach the live screen through the static instanse, set in Start, and call PushEsc,
/// InfoReset, InfoDoLoad or ChangeBG on it.
/// </summary>
public class LoadScript : MonoBehaviour {

	/// <summary>
	/// Length of t2d and texts, and the upper bound on slot numbers in ReadSaveData. Indices 0 to
	/// 20 are tracked, and pages show slots 1 to 20.
	/// </summary>
	private int size = 21;
	public static LoadScript instanse;
	/// <summary>
	/// Digit images indexed by their digit value, used to draw the slot numbers on each page.
	/// </summary>
	private Texture2D[] buttonnum = new Texture2D[10];

	/// <summary>
	/// Scene name that Update loads once acrosstimer runs out while acmv is 10. An empty name
	/// blocks the load.
	/// </summary>
	private string lebelname = string.Empty;
	/// <summary>
	/// Seconds between starting the fade-out and calling LoadLevel. The save-screen exit sets it to
	/// 0.5, and it goes back to 1.0 after each load call.
	/// </summary>
	private float acrosstimer = 1.0f;

	/// <summary>
	/// Full-layout black image that OnGUI draws over everything while blsw is true.
	/// </summary>
	private Texture2D bgblack;

	/// <summary>
	/// When true, OnGUI covers the screen with bgblack. A click or key during the exit wait sets
	/// it, and so does the staged resize in ChackFullScWin.
	/// </summary>
	private bool blsw;
	/// <summary>
	/// One-frame request for Update to call Resources.UnloadUnusedAssets after textures have been
	/// swapped.
	/// </summary>
	private bool resetswitch;
	/// <summary>
	/// Last fullscreen state seen. Comparing it with Screen.fullScreen each frame detects a toggle.
	/// </summary>
	private bool oldFscreen;
	/// <summary>
	/// Current page, 1 to 5. It is restored from and saved to PlayerPrefs key "SLPageN".
	/// </summary>
	private int pagenum = 1;
	/// <summary>
	/// fstyle is set up in Start for the slot text labels. gstyle is left as a bare default style
	/// so that the buttons show only their texture.
	/// </summary>
	private GUIStyle fstyle = new GUIStyle();
	private GUIStyle gstyle = new GUIStyle();

	/// <summary>
	/// Slot map: 0 background, 1 to 3 the start, save and back buttons, 4 to 8 the page buttons, 9
	/// to 12 the slot frames, 13 to 16 the slot thumbnails, 17 the hover frame, and 18 the size
	/// template for thumbnails.
	/// </summary>
	private Texture2D[] t2d;
	/// <summary>
	/// Keys are full file paths, so a plain image and its "_on" variant are each read from disk
	/// once, and later swaps reuse the same Texture2D objects.
	/// </summary>
	private Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();	// 読み込んだ画像(ホバーやページ切り替えのたびに作り直さない)

	// セーブファイルが有るかどうかを調べる(1=あり,0=なし)
	private int[] savedata = new int[21];
	// テキストデータを格納する
	private string[] savetext = new string[21];
	// レイヤーPOS
	private Vector2[] pos = new Vector2[21];
	// ロード数POS
	private Vector2[] numpos = new Vector2[12];
	// IOボタンチェック
	private float countnum;
	/// <summary>
	/// Hover state per tooltip id, where the id is a button's t2d index as a string. Only indices 1
	/// to 12 are used.
	/// </summary>
	private int[] nowflg = new int[50];
	/// <summary>
	/// Hover state last acted on. HoverChack swaps images only when an entry differs from nowflg.
	/// </summary>
	private int[] didflg = new int[50];
	/// <summary>
	/// Slot clicked in OnGUI, 1 to 4 in reading order, or 0 for none. Update reads it once and
	/// clears it.
	/// </summary>
	private int thouchbox;
	/// <summary>
	/// Set to 1 by a page click so that Update, not OnGUI, reloads the page contents through
	/// ResetPage.
	/// </summary>
	private int ButtonChack;
	/// <summary>
	/// Step counter for the staged resize in ChackFullScWin: 0 is idle, and each frame moves it at
	/// most one step.
	/// </summary>
	private int cfwcnt;
	/// <summary>
	/// Seconds left before ChackFullScWin may leave step 1. It is clamped to exactly 0.0 so the
	/// equality test there can pass.
	/// </summary>
	private float feedcnt;
	/// <summary>
	/// Global slot number, 1 to 20, passed to QSaveQLoadScript by LoadActive.
	/// </summary>
	private int will_loadnum;
	/// <summary>
	/// Grace time HoverChack waits after the pointer leaves every control before it restores plain
	/// images.
	/// </summary>
	private float timecount;
	private static int text_num;
	/// <summary>
	/// Static and shared with LoadSaveData, which replaces it with the lines of the last file read.
	/// Start therefore rebuilds it at full size.
	/// </summary>
	private static string[] texts = new string[21];
	/// <summary>
	/// Scene the player came from, read from PlayerPrefs "from". "GameMain" or "SaveScene" enables
	/// the save and back buttons and routes the start button through InformationScript.
	/// </summary>
	public static string GameFrom;

	/// <summary>
	/// Horizontal offset added to every layout x. It is non-zero only after a fullscreen resolution
	/// wider than 16:9 has been computed.
	/// </summary>
	private float winaspx;
	/// <summary>
	/// Vertical offset added to every layout y when the fullscreen resolution is taller than 16:9.
	/// </summary>
	private float winaspy;

	/// <summary>
	/// Static so other scripts can read or force the phase. Start sets 1, Update moves it to 2 and
	/// then 3 on timers, and any button click sets 4. Interactive buttons exist only while it is 3.
	/// </summary>
	public static int typenum = 0;
	/*
	 * 数字テーブル
	 * 0=非表示
	 * 1=フェードイン
	 * 2=フェードアウト
	 * 3=表示
	 * 4=モーション中
	 */

	public static int acmv = 0;

	/// <summary>
	/// Runs before Start so that SetPos, called from Start, already sees the fullscreen offsets.
	/// </summary>
	private void  Awake(){
		oldFscreen = Screen.fullScreen;
		if(Screen.fullScreen){
			//現在の解像度が1280:720より縦方向に長い場合は横幅に合わせて縦を拡張する
			if((Screen.currentResolution.height*16) > (Screen.currentResolution.width*9)){
				// Example on a 1920x1200 monitor: 1200*16=19200 is more than 1920*9=17280, so
				// height is 1280*1200 and y is 800. That gives winaspy (800-720)/2 = 40.
				float height=1280*Screen.currentResolution.height;
				float y = height/Screen.currentResolution.width;
				winaspy = (y-720)/2.0f;
			}else{//横方向に長い場合は縦に合わせて横を拡張する
				// Example on a 2560x1080 monitor: width is 720*2560, so x is about 1706.7. That
				// gives winaspx about 213.3.
				float width =720*Screen.currentResolution.width;
				float x = width/Screen.currentResolution.height;
				winaspx = (x-1280.0f)/2.0f;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetInt returns 0 when the key is absent. No page branch matches 0, so no
		// page button is highlighted and no slot contents are loaded until a page is clicked.
		pagenum = PlayerPrefs.GetInt("SLPageN");
		// GameFrom has to be read before the next line overwrites "from" with this scene's name
		// for whichever scene opens next.
		GameFrom=PlayerPrefs.GetString("from");
		FadeInOutScript.StartAlphaFade(Color.black,true,0.5f,0.1f);
		PlayerPrefs.SetString("from", "LoadScene");
		// Singleton
		instanse = this;
		// Every slot first gets an empty 0x0 texture, so entries never loaded later (19 and 20)
		// still have a width and height when drawn.
		t2d = new Texture2D[size];
		// Restores 21 empty strings, because LoadSaveData may have left texts as a shorter line
		// array.
		texts = new string[size];	// 前回のLoadSaveDataで短くなった配列を戻す
		for (int i = 0; i < size; i++) {
			t2d [i] = new Texture2D (0, 0);
			savetext [i] = string.Empty;
			texts[i]=string.Empty;
		}
		//フェード開始までのタイマー設定(1秒)
		countnum = 1.0f;
		//第一回フェード モード設定
		typenum = 1;

		// Loaded through LoadTexture2D, which throws on a missing file, so every image named here
		// has to exist under GameMaterial.
		bgblack = LoadTexture2D("bgimage","black");

		t2d [0] = LoadTexture2D ("saveloadimage", "wall_load");
		t2d[1] = LoadTexture2D("saveloadimage","btn_start");
		t2d[2] = LoadTexture2D("saveloadimage","btn_save");
		t2d[3] = LoadTexture2D("saveloadimage","btn_back");
		t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1");
		t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2");
		t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3");
		t2d[7] = LoadTexture2D("saveloadimage","pbtn_sel4");
		t2d[8] = LoadTexture2D("saveloadimage","pbtn_sel5");
		// The current page's button uses its "_on" image. Only one of these five tests can match.
		if(pagenum == 1){
			t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1_on");
		}
		if(pagenum == 2){
			t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2_on");
		}
		if(pagenum == 3){
			t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3_on");
		}
		if(pagenum == 4){
			t2d[7] = LoadTexture2D("saveloadimage","pbtn_sel4_on");
		}
		if(pagenum == 5){
			t2d[8] = LoadTexture2D("saveloadimage","pbtn_sel5_on");
		}

		// All four frames name the same file, so the cache gives all four entries one shared
		// Texture2D.
		t2d[9] = LoadTexture2D("saveloadimage","sam_bg");
		t2d[10] = LoadTexture2D("saveloadimage","sam_bg");
		t2d[11] = LoadTexture2D("saveloadimage","sam_bg");
		t2d[12] = LoadTexture2D("saveloadimage","sam_bg");

		// Placeholder thumbnails until ResetPage puts in real thumbnails for slots that exist.
		t2d[13] = LoadTexture2D("recallimage","hide");
		t2d[14] = LoadTexture2D("recallimage","hide");
		t2d[15] = LoadTexture2D("recallimage","hide");
		t2d[16] = LoadTexture2D("recallimage","hide");

		// The hover frame, whose position SetPos parks at (2000,2000), off the 1280x720 layout.
		t2d[17] = LoadTexture2D("saveloadimage","waku");
		// Never drawn itself. Its width and height size all four thumbnails in OnGUI.
		t2d[18] = LoadTexture2D("recallimage","hide");

		buttonnum [0] = LoadTexture2D ("recallimage","number_0");
		buttonnum [1] = LoadTexture2D ("recallimage","number_1");
		buttonnum [2] = LoadTexture2D ("recallimage","number_2");
		buttonnum [3] = LoadTexture2D ("recallimage","number_3");
		buttonnum [4] = LoadTexture2D ("recallimage","number_4");
		buttonnum [5] = LoadTexture2D ("recallimage","number_5");
		buttonnum [6] = LoadTexture2D ("recallimage","number_6");
		buttonnum [7] = LoadTexture2D ("recallimage","number_7");
		buttonnum [8] = LoadTexture2D ("recallimage","number_8");
		buttonnum [9] = LoadTexture2D ("recallimage","number_9");
		// Uses the offsets from Awake, and has to run before OnGUI first draws.
		SetPos ();
		// Slot text style: 16 px black rich text, wrapped inside the label rectangle that OnGUI
		// gives it.
		fstyle.fontSize = 16;
		fstyle.richText = true;
		fstyle.wordWrap = true;
		fstyle.alignment = TextAnchor.UpperLeft;
		fstyle.normal.textColor = Color.black;
		// Has to run before ResetPage, which loads thumbnails and text only for slots that
		// ReadSaveData marked as present.
		ReadSaveData ();
		ResetPage();
	}


	/// <summary>
	/// Sets the fixed 1280x720 layout, then shifts it by the current offsets. Calling it again
	/// after an offset change re-centres everything.
	/// </summary>
	private void SetPos(){
		//LAYER初期設定
		pos[0] = new Vector2 (0.0f, 0.0f);//背景
		// The indices do not follow screen order: the save button (2) sits above the start button
		// (1), and the back button (3) sits below both.
		pos[2] = new Vector2 (1118.0f, 391.0f);//セーブボタン
		pos[1] = new Vector2 (1118.0f, 471.0f);//タイトルボタン
		pos[3] = new Vector2 (1118.0f, 551.0f);//戻るボタン

		// Page buttons stack down the left edge, 60 px apart.
		pos[4] = new Vector2 (0.0f, 129.0f);//ページボタン
		pos[5] = new Vector2 (0.0f, 189.0f);//ページボタン
		pos[6] = new Vector2 (0.0f, 249.0f);//ページボタン
		pos[7] = new Vector2 (0.0f, 309.0f);//ページボタン
		pos[8] = new Vector2 (0.0f, 369.0f);//ページボタン

		//				一行目左				一行目右
		pos[9] = new Vector2 (201.0f , 115.0f);pos[10] = new Vector2 (611.0f , 115.0f);
		//				二行目左				二行目右
		pos[11] = new Vector2 (201.0f , 383.0f);pos[12] = new Vector2 (611.0f , 383.0f);

		// These are offsets inside a slot frame, not screen positions. OnGUI adds them to
		// pos[9..12], and the shift loop below leaves them unchanged.
		pos[13] = new Vector2 (178.0f,19.0f);
		pos[14] = new Vector2 (178.0f,19.0f);
		pos[15] = new Vector2 (178.0f,19.0f);
		pos[16] = new Vector2 (178.0f,19.0f);

		// Parks the hover frame off the layout. WakuMove and HoverChack later set it absolutely,
		// adding the offsets themselves.
		pos[17] = new Vector2 (2000.0f,2000.0f);

		// Not read by the drawing code in this class.
		pos[18] = new Vector2 (19.0f,19.0f);
		//数字設定 一桁
		numpos[0] = new Vector2 (275.0f , 175.0f);numpos[1] = new Vector2 (685.0f , 175.0f);
		// numpos[0..3] hold one centred digit per slot. The pairs numpos[4..11] sit 10 px to each
		// side for tens and units, for example 265 and 285 around 275.
		numpos[2] = new Vector2 (275.0f , 443.0f);numpos[3] = new Vector2 (685.0f , 443.0f);

		//数字設定 二桁
		numpos[4] = new Vector2 (265.0f, 175.0f);numpos[5] = new Vector2 (285.0f , 175.0f);
		numpos[6] = new Vector2 (675.0f , 175.0f);numpos[7] = new Vector2 (695.0f , 175.0f);
		numpos[8] = new Vector2 (265.0f , 443.0f);numpos[9] = new Vector2 (285.0f , 443.0f);
		numpos[10] = new Vector2 (675.0f , 443.0f);numpos[11] = new Vector2 (695.0f , 443.0f);

		// Only entries 0 to 12 are screen positions. 13 to 18 are relative offsets or set
		// elsewhere.
		for(int i=0;i<13;i++){
			pos[i].x += winaspx;
			pos[i].y += winaspy;
		}
		for(int i=0;i<12;i++){
			numpos[i].x += winaspx;
			numpos[i].y += winaspy;
		}
	}

	/// <summary>
	/// Marks savedata[c]=1 for each slot whose text file is found anywhere under the save folder,
	/// searching subfolders too. Thumbnail files play no part in the test.
	/// </summary>
	private void ReadSaveData(){
		// ファイル存在確認
		string[] savefiles = Directory.GetFiles(Application.dataPath+"/../../GameMaterial/SaveData","*",SearchOption.AllDirectories);
		if(savefiles != null){
			for(int i=0;i<savefiles.Length;i++){
				for(int c=0;c<size;c++){
					// Substring test on the full path. For c=5 it looks for "savedata05d" or
					// "savedata5d". For c=11, "savedata011d" and "savedata11d". A thumbnail name
					// like "savedata05t" never matches.
					if(savefiles[i].IndexOf("savedata0"+c+"d") >= 0 || savefiles[i].IndexOf("savedata"+c+"d") >= 0){
						savedata[c]=1;
					}
				}

			}
		}
	}

	// Update is called once per frame
	void Update ()
	{


		// Runs one frame after ResetPage or an exit choice requested it, so OnGUI has already
		// stopped drawing the replaced textures.
		if (resetswitch){resetswitch=false;Resources.UnloadUnusedAssets ();}

		//フェード順番監視
		if (typenum == 1 ) {
			// countnum starts at 1.0 from Start, so the first frame moves straight to phase 2 with
			// countnum reset to 0.
			if (countnum < 1.0f) {
				countnum += Time.deltaTime;
			} else {
				countnum = 0;
				typenum = 2;
			}
		}
		
		if (typenum == 2) {
			// Phase 2 lasts until about 0.4 s of frame time has built up. Phase 3 then brings in
			// the interactive buttons.
			if (countnum < 0.4) {
				countnum += Time.deltaTime;
			} else {
				countnum = 0;
				typenum = 3;
			}
		}
		//ボタン監視
		if (typenum == 4) {
			// acmv 1 means the start button was pressed. Coming from a game, the choice goes to
			// InformationScript and acmv becomes 11, which no branch below handles. Otherwise the
			// fade to the title scene starts at once.
			if (acmv == 1) {
				if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
					InformationScript.instanse.LogBaclTitle("load");
					acmv = 11;
				}else{
					acmv = 10;
					FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.0f);
					lebelname = "GameTitle";
					resetswitch=true;
				}
			} else if (acmv == 2) {
				// acmv 2 is the save button. It uses a 1 s fade and a shorter 0.5 s wait before
				// loading SaveScene.
				acmv = 10;
				FadeInOutScript.StartAlphaFade(Color.black, false, 1.0f, 0.0f);
				lebelname = "SaveScene";
				acrosstimer = 0.5f;
				resetswitch=true;
			} else if (acmv == 3) {
				// acmv 3 is the back button, or Escape while a game is in progress: a fade, then
				// back to GameMain.
				acmv = 10;
				FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.0f);
				lebelname = "GameMain";
				resetswitch=true;
			} else if (acmv == 5) {
				// acmv 5 is Escape when no game is in progress (see PushEsc): a fade, then the
				// title scene.
				acmv = 10;
				FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.0f);
				lebelname = "GameTitle";
				resetswitch=true;
			} else if (acmv == 10) {
				// acmv 10 is the wait before the level load. Example: acrosstimer 1.0 at 60 fps
				// goes below zero after about 61 frames, then LoadLevel runs and the timer is set
				// back to 1.0.
				acrosstimer -= Time.deltaTime;
				if (acrosstimer < 0 && lebelname != string.Empty) {
					Application.LoadLevel (lebelname);
					acrosstimer = 1.0f;
				}
			}
			// During the wait, any click or key blacks out the screen through blsw, except while
			// InformationScript reports a dialog open.
			if (acmv == 10 && !InformationScript.instanse.showDaialog) {
				if (Input.GetMouseButtonDown (0) || Input.anyKeyDown) {
					blsw=true;
				}
			}
		}
		//ページ送りボタン切り替え
		if (ButtonChack == 1) {
			// Page clicks are only recorded in OnGUI. Reloading the page here keeps texture
			// loading out of the GUI pass.
			ResetPage();
			ButtonChack = 0;
		}
		//セーブデータループボタン
		if (thouchbox != 0) {
			// Any slot click moves the hover frame onto it. A load starts only if that slot's save
			// file was found.
			bool chackmove=false;
			WakuMove();
			if(pagenum == 1){
				// For a given page, box k maps to savedata[(pagenum-1)*4+k]. Page 3, box 2 checks
				// savedata[10].
				if((savedata [1] == 1 && thouchbox == 1)||(savedata [2] == 1 && thouchbox == 2)||(savedata [3] == 1 && thouchbox == 3)||(savedata [4] == 1 && thouchbox == 4)){
					chackmove = true;
				}
			}
			if(pagenum == 2){
				if((savedata [5] == 1 && thouchbox == 1)||(savedata [6] == 1 && thouchbox == 2)||(savedata [7] == 1 && thouchbox == 3)||(savedata [8] == 1 && thouchbox == 4)){
					chackmove = true;
				}
			}
			if(pagenum == 3){
				if((savedata [9] == 1 && thouchbox == 1)||(savedata [10] == 1 && thouchbox == 2)||(savedata [11] == 1 && thouchbox == 3)||(savedata [12] == 1 && thouchbox == 4)){
					chackmove = true;
				}
			}
			if(pagenum == 4){
				if((savedata [13] == 1 && thouchbox == 1)||(savedata [14] == 1 && thouchbox == 2)||(savedata [15] == 1 && thouchbox == 3)||(savedata [16] == 1 && thouchbox == 4)){
					chackmove = true;
				}
			}
			if(pagenum == 5){
				if((savedata [17] == 1 && thouchbox == 1)||(savedata [18] == 1 && thouchbox == 2)||(savedata [19] == 1 && thouchbox == 3)||(savedata [20] == 1 && thouchbox == 4)){
					chackmove = true;
				}
			}
			if(chackmove){
				// Locks the screen in phase 4. The slot number is only kept here. The load itself
				// runs when InfoDoLoad is called.
				typenum = 4;
				// Example: page 3, box 2 gives 3*4+2-4 = 10, the slot whose file ResetPage shows
				// as savedata10.
				will_loadnum = pagenum * 4 + thouchbox - 4;
				/*
				 * will_loadnum
				 * ページ1 １＝１　２＝２　３＝３　４＝４
				 * ページ2 １＝５　２＝６　３＝７　４＝８
				 * ページ3 １＝９　２＝１０　３＝１１　４＝１２
				 * ページ4 １＝１３　２＝１４　３＝１５　４＝１６
				 * ページ5 １＝１７　２＝１８　３＝１９　４＝２０
				 */
				InformationScript.instanse.LogDoLoad();
			}
			// Cleared whatever the result, so one click is handled once.
			thouchbox = 0;
		}

		// Checked every frame. On a toggle it recomputes the resolution and offsets in the same
		// frame.
		ChackFullScreen();

		//フルスクリーンから戻ってきて位置をリセットする
		if(!Screen.fullScreen){
			// In a window, any size other than 1280x720 is forced back every frame, which keeps
			// the layout at its design size.
			if(Screen.width != 1280 || Screen.height != 720){
				Screen.SetResolution(1280,720,false);
			}
		}

	}

	//ウインドウモードで画面サイズが変更されたらスクリーン位置の再設定と、画像の再読み込みを行う
	private void ChackFullScWin(){

		// Staged version of the fullscreen switch, one step per frame: detect the toggle and fade
		// out, wait, black out, reset to a window, apply the final mode and offsets, then fade
		// back in.
		if(feedcnt!=0.0f){
			feedcnt -= Time.deltaTime;
			if(feedcnt < 0.0f){
				feedcnt = 0.0f;
			}
		}

		// The branches are tested from the highest step down, so a frame advances the sequence by
		// at most one step.
		if(cfwcnt == 5){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
		}else if(cfwcnt == 4){
			// Final step: removes the black cover and fades back in, then returns to idle.
			cfwcnt = 0;
			blsw = false;
			FadeInOutScript.StartAlphaFade(Color.black,true,1.0f,0.1f);
		}else if(cfwcnt == 3){

			// oldFscreen holds the new state, so this applies the expanded fullscreen size or the
			// 1280x720 window. Offsets are updated to match before SetPos.
			if(oldFscreen){
				//現在の解像度が1280:720より縦方向に長い場合は横幅に合わせて縦を拡張する
				if((Screen.currentResolution.height*16) > (Screen.currentResolution.width*9)){
					// Screen.width here is the window width after the previous step's 1280x720
					// reset. A 1920x1200 monitor gives y = 1280*1200/1920 = 800.
					float height=Screen.width*Screen.currentResolution.height;
					float y = height/Screen.currentResolution.width;
					Screen.SetResolution(1280,(int)y,true);
					winaspy = (y-720.0f)/2.0f;
				}else{//横方向に長い場合は縦に合わせて横を拡張する
					float width =Screen.height*Screen.currentResolution.width;
					float x = width/Screen.currentResolution.height;
					Screen.SetResolution((int)x,720,true);
					winaspx = (x-1280.0f)/2.0f;
				}
				SetPos();
			}else{
				Screen.SetResolution(1280,720,false);
				winaspx = 0.0f;winaspy = 0.0f;
				SetPos();
			}
			// Mode applied, so the next frame finishes with the fade-in.
			cfwcnt = 4;
		}else if(cfwcnt == 2){
			// Forces a known 1280x720 window before the final mode is applied in the next step.
			Screen.SetResolution(1280,720,false);
			cfwcnt = 3;
		}else if(cfwcnt == 1 && feedcnt == 0.0f){
			// Runs only once feedcnt has reached exactly 0.0, about 0.8 s after the toggle. The
			// screen is then covered in black.
			blsw = true;
			cfwcnt = 2;
		}else if(oldFscreen != Screen.fullScreen && cfwcnt == 0){
			// Idle and a toggle is seen: record the new state, start the fade-out and start the
			// 0.8 s wait.
			oldFscreen = Screen.fullScreen;
			cfwcnt = 1;
			FadeInOutScript.StartAlphaFade(Color.black,false,1.5f,0.1f);
			feedcnt = 0.8f;
			// When the new state is fullscreen, the window is first set to 1280x720. When it is
			// windowed, an expanded fullscreen size is computed instead, using the same ratio test
			// as Awake.
			if(oldFscreen){
				Screen.SetResolution(1280,720,false);
			}else{
				//現在の解像度が1280:720より縦方向に長い場合は横幅に合わせて縦を拡張する
				if((Screen.currentResolution.height*16) > (Screen.currentResolution.width*9)){
					float height=Screen.width*Screen.currentResolution.height;
					float y = height/Screen.currentResolution.width;
					Screen.SetResolution(1280,(int)y,true);
					winaspy = (y-720.0f)/2.0f;
				}else{//横方向に長い場合は縦に合わせて横を拡張する
					float width =Screen.height*Screen.currentResolution.width;
					float x = width/Screen.currentResolution.height;
					Screen.SetResolution((int)x,720,true);
					winaspx = (x-1280.0f)/2.0f;
				}
			}
		}
	}


	/// <summary>
	/// Handles a fullscreen toggle in a single frame: a fullscreen switch expands one axis to keep
	/// 16:9 content centred, and a windowed switch returns to 1280x720 with zero offsets.
	/// </summary>
	private void ChackFullScreen(){

		if(oldFscreen != Screen.fullScreen){
			oldFscreen = Screen.fullScreen;
			//イベント開始
			if(Screen.fullScreen){
				//現在の解像度が1280:720より縦方向に長い場合は横幅に合わせて縦を拡張する

				if((Screen.currentResolution.height*16) > (Screen.currentResolution.width*9)){
					// Example: with a 1280-wide window on a 1920x1200 monitor, y = 1280*1200/1920
					// = 800, so fullscreen becomes 1280x800 and winaspy becomes (800-720)/2 = 40.
					float height=Screen.width*Screen.currentResolution.height;
					float y = height/Screen.currentResolution.width;
					// Resets to a 1280x720 window just before requesting the fullscreen size in
					// the same frame.
					Screen.SetResolution(1280,720,false);
					Screen.SetResolution(1280,(int)y,true);
					winaspy = (y-720.0f)/2.0f;
				}else{//横方向に長い場合は縦に合わせて横を拡張する
					// Example: with a 720-high window on a 2560x1080 monitor, x = 720*2560/1080,
					// about 1706.7. The requested width is 1706, and winaspx stays at about 213.3,
					// before truncation.
					float width =Screen.height*Screen.currentResolution.width;
					float x = width/Screen.currentResolution.height;
					Screen.SetResolution(1280,720,false);
					Screen.SetResolution((int)x,720,true);
					winaspx = (x-1280.0f)/2.0f;
				}
				// Re-applies the layout so every position carries the new offsets.
				SetPos();
			}else{
				// Back to the design window, so both offsets go to zero.
				Screen.SetResolution(1280,720,false);
				winaspx = 0.0f;winaspy = 0.0f;
				SetPos();
			}
		}
	}

	//ボタン切り替え
	private void ResetPage(){

		// Turns the buttons of the other pages back to plain. The page button just clicked already
		// got its "_on" image in OnGUI.
		if (pagenum != 1) {
			t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1");
		}
		if (pagenum != 2) {
			t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2");
		}
		if (pagenum != 3) {
			t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3");
		}
		if (pagenum != 4) {
			t2d [7] = LoadTexture2D("saveloadimage","pbtn_sel4");
		}
		if (pagenum != 5) {
			t2d [8] = LoadTexture2D("saveloadimage","pbtn_sel5");
		}

		// Page p fills the shared thumbnail slots 13 to 16 and savetext[0..3] from files numbered
		// (p-1)*4+1 to (p-1)*4+4, written as two digits. Page 1 reads 01 to 04.
		if (pagenum == 1) {
			// Thumbnails come from "SaveData/savedataNNt.png" and text from the matching
			// "savedataNNd" file. Slots not found show the placeholder instead.
			if(savedata[1]==1){
				t2d[13]=LoadTexture2D("SaveData","savedata01t");
				savetext[0]=LoadSaveData("savedata01d");
			}else{
				// savetext[0] keeps its old value here, but OnGUI draws slot text only when
				// savedata for that slot is 1.
				t2d[13] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[2]==1){
				t2d[14]=LoadTexture2D("SaveData","savedata02t");
				savetext[1]=LoadSaveData("savedata02d");
			}else{
				t2d[14] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[3]==1){
				t2d[15]=LoadTexture2D("SaveData","savedata03t");
				savetext[2]=LoadSaveData("savedata03d");
			}else{
				t2d[15] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[4]==1){
				t2d[16]=LoadTexture2D("SaveData","savedata04t");
				savetext[3]=LoadSaveData("savedata04d");
			}else{
				t2d[16] = LoadTexture2D ("recallimage","hide");
			}

		}

		// Page 2 reads slots 05 to 08 into the same four thumbnail and text positions.
		if (pagenum == 2) {
			if(savedata[5]==1){
				t2d[13]=LoadTexture2D("SaveData","savedata05t");
				savetext[0]=LoadSaveData("savedata05d");
			}else{
				t2d[13] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[6]==1){
				t2d[14]=LoadTexture2D("SaveData","savedata06t");
				savetext[1]=LoadSaveData("savedata06d");
			}else{
				t2d[14] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[7]==1){
				t2d[15]=LoadTexture2D("SaveData","savedata07t");
				savetext[2]=LoadSaveData("savedata07d");
			}else{
				t2d[15] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[8]==1){
				t2d[16]=LoadTexture2D("SaveData","savedata08t");
				savetext[3]=LoadSaveData("savedata08d");
			}else{
				t2d[16] = LoadTexture2D ("recallimage","hide");
			}

		}

		// Page 3 reads slots 09 to 12.
		if (pagenum == 3) {
			if(savedata[9]==1){
				t2d[13]=LoadTexture2D("SaveData","savedata09t");
				savetext[0]=LoadSaveData("savedata09d");
			}else{
				t2d[13] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[10]==1){
				t2d[14]=LoadTexture2D("SaveData","savedata10t");
				savetext[1]=LoadSaveData("savedata10d");
			}else{
				t2d[14] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[11]==1){
				t2d[15]=LoadTexture2D("SaveData","savedata11t");
				savetext[2]=LoadSaveData("savedata11d");
			}else{
				t2d[15] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[12]==1){
				t2d[16]=LoadTexture2D("SaveData","savedata12t");
				savetext[3]=LoadSaveData("savedata12d");
			}else{
				t2d[16] = LoadTexture2D ("recallimage","hide");
			}
		}
		
		// Page 4 reads slots 13 to 16.
		if (pagenum == 4) {
			if(savedata[13]==1){
				t2d[13]=LoadTexture2D("SaveData","savedata13t");
				savetext[0]=LoadSaveData("savedata13d");
			}else{
				t2d[13] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[14]==1){
				t2d[14]=LoadTexture2D("SaveData","savedata14t");
				savetext[1]=LoadSaveData("savedata14d");
			}else{
				t2d[14] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[15]==1){
				t2d[15]=LoadTexture2D("SaveData","savedata15t");
				savetext[2]=LoadSaveData("savedata15d");
			}else{
				t2d[15] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[16]==1){
				t2d[16]=LoadTexture2D("SaveData","savedata16t");
				savetext[3]=LoadSaveData("savedata16d");
			}else{
				t2d[16] = LoadTexture2D ("recallimage","hide");
			}

		}

		// Page 5 reads slots 17 to 20.
		if (pagenum == 5) {

			if(savedata[17]==1){
				t2d[13]=LoadTexture2D("SaveData","savedata17t");
				savetext[0]=LoadSaveData("savedata17d");
			}else{
				t2d[13] = LoadTexture2D ("recallimage","hide");
			}
			
			if(savedata[18]==1){
				t2d[14]=LoadTexture2D("SaveData","savedata18t");
				savetext[1]=LoadSaveData("savedata18d");
			}else{
				t2d[14] = LoadTexture2D ("recallimage","hide");
			}
			
			if(savedata[19]==1){
				t2d[15]=LoadTexture2D("SaveData","savedata19t");
				savetext[2]=LoadSaveData("savedata19d");
			}else{
				t2d[15] = LoadTexture2D ("recallimage","hide");
			}

			if(savedata[20]==1){
				t2d[16]=LoadTexture2D("SaveData","savedata20t");
				savetext[3]=LoadSaveData("savedata20d");
			}else{
				t2d[16] = LoadTexture2D ("recallimage","hide");
			}
		}
		// Asks Update to call UnloadUnusedAssets in the next frame, after the swapped images are
		// no longer drawn.
		resetswitch=true;

	}

	/// <summary>
	/// Puts the hover frame 3 px up and left of the clicked slot frame: 198 against 201, and 112
	/// against 115. Any other thouchbox value leaves it where it is.
	/// </summary>
	private void WakuMove(){
		//枠移動
		if (thouchbox == 1) {
			pos [17].x = 198.0f + winaspx;pos [17].y = 112.0f + winaspy;
		}
		if (thouchbox == 2) {
			pos [17].x = 608.0f + winaspx;pos [17].y = 112.0f + winaspy;
		}
		if (thouchbox == 3) {
			pos [17].x = 198.0f + winaspx;pos [17].y = 380.0f + winaspy;
		}
		if (thouchbox == 4) {
			pos [17].x = 608.0f + winaspx;pos [17].y = 380.0f + winaspy;
		}
	}

	/// <summary>
	/// Finishes a slot load: hands will_loadnum to QSaveQLoadScript, tells the next scene through
	/// PlayerPrefs "base" to start from a loaded game, fades out and sets acmv 10. Update then
	/// loads GameMain after acrosstimer runs out.
	/// </summary>
	private void LoadActive(){
		Debug.Log ("across number="+will_loadnum);
		QSaveQLoadScript.instanse.LoadPageLoad(will_loadnum);
		Debug.Log ("across to main");
		thouchbox = 0;
		PlayerPrefs.SetString("base", "LoadGame");
		lebelname="GameMain";
		FadeInOutScript.StartAlphaFade(Color.black,false,2.0f,0.0f);
		acmv = 10;
		typenum = 4;
	}

	void OnGUI()
	{
		// Depth 1, so GUI drawn with a lower depth by another script appears on top of this
		// screen.
		GUI.depth = 1;

		// The background is drawn at the offsets with its own size, so the margins added by a
		// fullscreen expansion stay uncovered.
		GUI.DrawTexture (new Rect (winaspx, winaspy, t2d [0].width, t2d [0].height), t2d [0]);

		// Page switching runs in phases 1 to 4, not only in phase 3, so a page can be changed
		// during the fade-in and while the screen is locked in phase 4.
		if (typenum == 1 || typenum == 2 || typenum == 3 || typenum == 4) {
			// ページ送りボタン
			if (pagenum == 1) {
				// The current page shows as a plain image. The other four pages are buttons below.
				GUI.DrawTexture (new Rect (pos [4].x, pos [4].y, t2d [4].width, t2d [4].height), t2d [4]);
			}
			if (pagenum == 2) {
				GUI.DrawTexture (new Rect (pos [5].x, pos [5].y, t2d [5].width, t2d [5].height), t2d [5]);
			}
			if (pagenum == 3) {
				GUI.DrawTexture (new Rect (pos [6].x, pos [6].y, t2d [6].width, t2d [6].height), t2d [6]);
			}
			if (pagenum == 4) {
				GUI.DrawTexture (new Rect (pos [7].x, pos [7].y, t2d [7].width, t2d [7].height), t2d [7]);
			}
			if (pagenum == 5) {
				GUI.DrawTexture (new Rect (pos [8].x, pos [8].y, t2d [8].width, t2d [8].height), t2d [8]);
			}
			// Each GUIContent carries its t2d index as a tooltip string. HoverChack uses it to
			// tell which button is under the pointer.
			if (pagenum != 1) {
				if (GUI.Button (new Rect (pos [4].x, pos [4].y, t2d [4].width, t2d [4].height) , new GUIContent (t2d [4],"4"), gstyle)){
					// A click only records the page and sets ButtonChack. The four slots reload in
					// the next Update through ResetPage.
					pagenum = 1;
					ButtonChack=1;
					Debug.Log ("Page:1");
					t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1_on");
					// Saved at once, so the screen reopens on this page next time.
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
			}
			if (pagenum != 2) {
				if (GUI.Button (new Rect (pos [5].x, pos [5].y, t2d [5].width, t2d [5].height) , new GUIContent (t2d [5],"5"), gstyle)){
					pagenum = 2;
					ButtonChack=1;
					Debug.Log ("Page:2");
					t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2_on");
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
			}
			if (pagenum != 3) {
				if (GUI.Button (new Rect (pos [6].x, pos [6].y, t2d [6].width, t2d [6].height) , new GUIContent (t2d [6],"6"), gstyle)){
					pagenum = 3;
					ButtonChack=1;
					Debug.Log ("Page:3");
					t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3_on");
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
			}
			if (pagenum != 4) {
				if (GUI.Button (new Rect (pos [7].x, pos [7].y, t2d [7].width, t2d [7].height) , new GUIContent (t2d [7],"7"), gstyle)){
					pagenum = 4;
					ButtonChack=1;
					Debug.Log ("Page:4");
					t2d[7] = LoadTexture2D("saveloadimage","pbtn_sel4_on");
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
			}
			if (pagenum != 5) {
				if (GUI.Button (new Rect (pos [8].x, pos [8].y, t2d [8].width, t2d [8].height) , new GUIContent (t2d [8],"8"), gstyle)){
					pagenum = 5;
					ButtonChack=1;
					Debug.Log ("Page:5");
					t2d[8] = LoadTexture2D("saveloadimage","pbtn_sel5_on");
					PlayerPrefs.SetInt("SLPageN",pagenum);
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
			}
		}


		// Interactive buttons exist only in phase 3. The branch just below draws the same images
		// without interaction in phases 1, 2 and 4.
		if (typenum == 3 || typenum == 10 || typenum == 11) {
			// Start button: locks the screen, shows the pressed image and sets acmv 1, so Update
			// picks the route by GameFrom.
			if (GUI.Button (new Rect (pos [1].x, pos [1].y, t2d [1].width, t2d [1].height) , new GUIContent (t2d [1],"1"), gstyle)){
				typenum = 4;
				t2d[1] = LoadTexture2D("saveloadimage","btn_start_on");
				acmv = 1;
				CreateSeScript.instanse.LoadSE("sys_yes");
			}

			// The save and back buttons exist only when a game is in progress.
			if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
				if (GUI.Button (new Rect (pos [2].x, pos [2].y, t2d [2].width, t2d [2].height), new GUIContent (t2d [2],"2"), gstyle)){
					typenum = 4;
					acmv = 2;
					Debug.Log ("Load");
					t2d[2] = LoadTexture2D("saveloadimage","btn_save_on");
					CreateSeScript.instanse.LoadSE("sys_yes");
				}

				if (GUI.Button (new Rect (pos [3].x, pos [3].y, t2d [3].width, t2d [3].height), new GUIContent (t2d [3],"3"), gstyle)){
					typenum = 4;
					acmv = 3;
					Debug.Log ("config");
					t2d[3] = LoadTexture2D("saveloadimage","btn_back_on");
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
			}


			// セーブデータ枠のボタン
			if (GUI.Button (new Rect (pos [9].x, pos [9].y, t2d [9].width, t2d [9].height), new GUIContent (t2d [9],"9"), gstyle)){
				// A slot click is only recorded here. Update checks that the save exists and
				// computes will_loadnum.
				thouchbox = 1;
			}
			if (GUI.Button (new Rect (pos [10].x, pos [10].y, t2d [10].width, t2d [10].height), new GUIContent (t2d [10],"10"), gstyle)){
				thouchbox = 2;
			}
			if (GUI.Button (new Rect (pos [11].x, pos [11].y, t2d [11].width, t2d [11].height), new GUIContent (t2d [11],"11"), gstyle)){
				thouchbox = 3;
			}
			if (GUI.Button (new Rect (pos [12].x, pos [12].y, t2d [12].width, t2d [12].height), new GUIContent (t2d [12],"12"), gstyle)){
				thouchbox = 4;
			}
			// Thumbnails are drawn over their frames at the inner offset and sized from t2d[18],
			// not from each thumbnail's own size.
			GUI.DrawTexture (new Rect (pos [9].x + pos[13].x, pos [9].y + pos[13].y, t2d [18].width, t2d [18].height), t2d [13]);
				GUI.DrawTexture (new Rect (pos [10].x + pos[14].x, pos [10].y + pos[14].y, t2d [18].width, t2d [18].height), t2d [14]);
				GUI.DrawTexture (new Rect (pos [11].x + pos[15].x, pos [11].y + pos[15].y, t2d [18].width, t2d [18].height), t2d [15]);
				GUI.DrawTexture (new Rect (pos [12].x + pos[16].x, pos [12].y + pos[16].y, t2d [18].width, t2d [18].height), t2d [16]);
			// The hover frame is drawn last, so it outlines the frame it sits on. At (2000,2000)
			// it is off the layout.
			GUI.DrawTexture (new Rect (pos [17].x, pos [17].y, t2d [17].width, t2d [17].height), t2d [17]);

		}

		// どのページにしても使用するIO部
		if (typenum == 1 || typenum == 2 || typenum == 4) {
			// Non-interactive copies of the phase 3 images, so the screen looks the same while
			// clicks are locked out.
			GUI.DrawTexture (new Rect (pos [1].x, pos [1].y, t2d [1].width, t2d [1].height), t2d [1]);
			if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene"))
				GUI.DrawTexture (new Rect (pos [2].x, pos [2].y, t2d [2].width, t2d [2].height), t2d [2]);
			if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene"))
				GUI.DrawTexture (new Rect (pos [3].x, pos [3].y, t2d [3].width, t2d [3].height), t2d [3]);
			// セーブデータ枠の背景
			GUI.DrawTexture (new Rect (pos [9].x, pos [9].y, t2d [9].width, t2d [9].height), t2d [9]);
			GUI.DrawTexture (new Rect (pos [10].x, pos [10].y, t2d [10].width, t2d [10].height), t2d [10]);
			GUI.DrawTexture (new Rect (pos [11].x, pos [11].y, t2d [11].width, t2d [11].height), t2d [11]);
			GUI.DrawTexture (new Rect (pos [12].x, pos [12].y, t2d [12].width, t2d [12].height), t2d [12]);
			GUI.DrawTexture (new Rect (pos [9].x + pos[13].x, pos [9].y + pos[13].y, t2d [18].width, t2d [18].height), t2d [13]);
			GUI.DrawTexture (new Rect (pos [10].x + pos[14].x, pos [10].y + pos[14].y, t2d [18].width, t2d [18].height), t2d [14]);
			GUI.DrawTexture (new Rect (pos [11].x + pos[15].x, pos [11].y + pos[15].y, t2d [18].width, t2d [18].height), t2d [15]);
			GUI.DrawTexture (new Rect (pos [12].x + pos[16].x, pos [12].y + pos[16].y, t2d [18].width, t2d [18].height), t2d [16]);
			GUI.DrawTexture (new Rect (pos [17].x, pos [17].y, t2d [17].width, t2d [17].height), t2d [17]);
		}
		
		// ここでは文字列の発生をページごとに
		if(pagenum == 1){
			// Text sits 10 px in and 140 px down inside its frame, with width frame-20 and height
			// frame-150. All frames share one texture, so mixing t2d[9] and t2d[10] sizes gives
			// the same rectangle.
			if(savedata[1]==1){
				GUI.Label(new Rect(pos [9].x + 10.0f , pos [9].y + 140.0f,t2d[10].width-20,t2d[9].height - 150),savetext[0],fstyle);
			}
			if(savedata[2]==1){
				GUI.Label(new Rect(pos [10].x + 10.0f , pos [10].y + 140.0f,t2d[10].width-20,t2d[10].height - 150),savetext[1],fstyle);
			}
			if(savedata[3]==1){
				GUI.Label(new Rect(pos [11].x + 10.0f , pos [11].y + 140.0f,t2d[11].width-20,t2d[11].height - 150),savetext[2],fstyle);
			}
			if(savedata[4]==1){
				GUI.Label(new Rect(pos [12].x + 10.0f , pos [12].y + 140.0f,t2d[12].width-20,t2d[12].height - 150),savetext[3],fstyle);
			}
			// Each slot's number is drawn at a fixed spot and does not depend on whether the save
			// exists. Page 1 draws single digits 1 to 4.
			GUI.DrawTexture (new Rect (numpos [0].x, numpos [0].y, buttonnum [0].width, buttonnum [0].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [1].x, numpos [1].y, buttonnum [1].width, buttonnum [1].height), buttonnum [2]);
			GUI.DrawTexture (new Rect (numpos [2].x, numpos [2].y, buttonnum [2].width, buttonnum [2].height), buttonnum [3]);
			GUI.DrawTexture (new Rect (numpos [3].x, numpos [3].y, buttonnum [3].width, buttonnum [3].height), buttonnum [4]);
		}else if(pagenum == 2){
			if(savedata[5]==1){
				GUI.Label(new Rect(pos [9].x + 10.0f , pos [9].y + 140.0f,t2d[10].width-20,t2d[9].height - 150),savetext[0],fstyle);
			}
			if(savedata[6]==1){
				GUI.Label(new Rect(pos [10].x + 10.0f , pos [10].y + 140.0f,t2d[10].width-20,t2d[10].height - 150),savetext[1],fstyle);
			}
			if(savedata[7]==1){
				GUI.Label(new Rect(pos [11].x + 10.0f , pos [11].y + 140.0f,t2d[11].width-20,t2d[11].height - 150),savetext[2],fstyle);
			}
			if(savedata[8]==1){
				GUI.Label(new Rect(pos [12].x + 10.0f , pos [12].y + 140.0f,t2d[12].width-20,t2d[12].height - 150),savetext[3],fstyle);
			}
			GUI.DrawTexture (new Rect (numpos [0].x, numpos [0].y, buttonnum [0].width, buttonnum [0].height), buttonnum [5]);
			GUI.DrawTexture (new Rect (numpos [1].x, numpos [1].y, buttonnum [1].width, buttonnum [1].height), buttonnum [6]);
			GUI.DrawTexture (new Rect (numpos [2].x, numpos [2].y, buttonnum [2].width, buttonnum [2].height), buttonnum [7]);
			GUI.DrawTexture (new Rect (numpos [3].x, numpos [3].y, buttonnum [3].width, buttonnum [3].height), buttonnum [8]);
		}else if(pagenum == 3){
			if(savedata[9]==1){
				GUI.Label(new Rect(pos [9].x + 10.0f , pos [9].y + 140.0f,t2d[10].width-20,t2d[9].height - 150),savetext[0],fstyle);
			}
			if(savedata[10]==1){
				GUI.Label(new Rect(pos [10].x + 10.0f , pos [10].y + 140.0f,t2d[10].width-20,t2d[10].height - 150),savetext[1],fstyle);
			}
			if(savedata[11]==1){
				GUI.Label(new Rect(pos [11].x + 10.0f , pos [11].y + 140.0f,t2d[11].width-20,t2d[11].height - 150),savetext[2],fstyle);
			}
			if(savedata[12]==1){
				GUI.Label(new Rect(pos [12].x + 10.0f , pos [12].y + 140.0f,t2d[12].width-20,t2d[12].height - 150),savetext[3],fstyle);
			}
			// Page 3 mixes the layouts: slot 9 is one digit at numpos[0], and slots 10, 11 and 12
			// are digit pairs at numpos[6..11].
			GUI.DrawTexture (new Rect (numpos [0].x, numpos [0].y, buttonnum [9].width, buttonnum [9].height), buttonnum [9]);
			GUI.DrawTexture (new Rect (numpos [6].x, numpos [6].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [7].x, numpos [7].y, buttonnum [0].width, buttonnum [0].height), buttonnum [0]);
			GUI.DrawTexture (new Rect (numpos [8].x, numpos [8].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [9].x, numpos [9].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [10].x, numpos [10].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [11].x, numpos [11].y, buttonnum [2].width, buttonnum [2].height), buttonnum [2]);
		}else if(pagenum == 4){
			if(savedata[13]==1){
				GUI.Label(new Rect(pos [9].x + 10.0f , pos [9].y + 140.0f,t2d[10].width-20,t2d[9].height - 150),savetext[0],fstyle);
			}
			if(savedata[14]==1){
				GUI.Label(new Rect(pos [10].x + 10.0f , pos [10].y + 140.0f,t2d[10].width-20,t2d[10].height - 150),savetext[1],fstyle);
			}
			if(savedata[15]==1){
				GUI.Label(new Rect(pos [11].x + 10.0f , pos [11].y + 140.0f,t2d[11].width-20,t2d[11].height - 150),savetext[2],fstyle);
			}
			if(savedata[16]==1){
				GUI.Label(new Rect(pos [12].x + 10.0f , pos [12].y + 140.0f,t2d[12].width-20,t2d[12].height - 150),savetext[3],fstyle);
			}
			// Pages 4 and 5 use only digit pairs. Here they read 13, 14, 15 and 16.
			GUI.DrawTexture (new Rect (numpos [4].x, numpos [4].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [5].x, numpos [5].y, buttonnum [3].width, buttonnum [3].height), buttonnum [3]);
			GUI.DrawTexture (new Rect (numpos [6].x, numpos [6].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [7].x, numpos [7].y, buttonnum [4].width, buttonnum [4].height), buttonnum [4]);
			GUI.DrawTexture (new Rect (numpos [8].x, numpos [8].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [9].x, numpos [9].y, buttonnum [5].width, buttonnum [5].height), buttonnum [5]);
			GUI.DrawTexture (new Rect (numpos [10].x, numpos [10].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [11].x, numpos [11].y, buttonnum [6].width, buttonnum [6].height), buttonnum [6]);

		}else if(pagenum == 5){
			if(savedata[17]==1){
				GUI.Label(new Rect(pos [9].x + 10.0f , pos [9].y + 140.0f,t2d[10].width-20,t2d[9].height - 150),savetext[0],fstyle);
			}
			if(savedata[18]==1){
				GUI.Label(new Rect(pos [10].x + 10.0f , pos [10].y + 140.0f,t2d[10].width-20,t2d[10].height - 150),savetext[1],fstyle);
			}
			if(savedata[19]==1){
				GUI.Label(new Rect(pos [11].x + 10.0f , pos [11].y + 140.0f,t2d[11].width-20,t2d[11].height - 150),savetext[2],fstyle);
			}
			if(savedata[20]==1){
				GUI.Label(new Rect(pos [12].x + 10.0f , pos [12].y + 140.0f,t2d[12].width-20,t2d[12].height - 150),savetext[3],fstyle);
			}
			// Digit pairs for 17, 18, 19 and 20.
			GUI.DrawTexture (new Rect (numpos [4].x, numpos [4].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [5].x, numpos [5].y, buttonnum [7].width, buttonnum [7].height), buttonnum [7]);
			GUI.DrawTexture (new Rect (numpos [6].x, numpos [6].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [7].x, numpos [7].y, buttonnum [8].width, buttonnum [8].height), buttonnum [8]);
			GUI.DrawTexture (new Rect (numpos [8].x, numpos [8].y, buttonnum [1].width, buttonnum [1].height), buttonnum [1]);
			GUI.DrawTexture (new Rect (numpos [9].x, numpos [9].y, buttonnum [9].width, buttonnum [9].height), buttonnum [9]);
			GUI.DrawTexture (new Rect (numpos [10].x, numpos [10].y, buttonnum [2].width, buttonnum [2].height), buttonnum [2]);
			GUI.DrawTexture (new Rect (numpos [11].x, numpos [11].y, buttonnum [0].width, buttonnum [0].height), buttonnum [0]);
		}

		
		// The black cover is drawn after all content. HoverChack still runs below it, because
		// GUI.tooltip comes from the controls already laid out.
		if(blsw){
			GUI.DrawTexture (new Rect (winaspx, winaspy, bgblack.width, bgblack.height), bgblack);
		}
/***********ボタンホバー検証*************/
		HoverChack ();
	}
	
	/// <summary>
	/// Turns GUI.tooltip into hover effects. In phase 3 it swaps buttons to and from their "_on"
	/// images and moves the slot frame. After the pointer has been on no control for the grace
	/// time, it restores the plain images.
	/// </summary>
	private void HoverChack(){
		
		// GUI.tooltip holds the tooltip of the control under the pointer in this OnGUI pass, or an
		// empty string.
		string str = GUI.tooltip;
		
		if(str != string.Empty){
			// Any hover, in any phase, restarts the grace timer. Changes happen only in phase 3.
			timecount = 0.3f;
			if(typenum == 3){
				// Exactly one of ids 1 to 12 can be set for one tooltip string. The others are
				// cleared.
				if(str == "1"){nowflg[1]=1;}else{nowflg[1]=0;}
				if(str == "2"){nowflg[2]=1;}else{nowflg[2]=0;}
				if(str == "3"){nowflg[3]=1;}else{nowflg[3]=0;}
				if(str == "4"){nowflg[4]=1;}else{nowflg[4]=0;}
				if(str == "5"){nowflg[5]=1;}else{nowflg[5]=0;}
				if(str == "6"){nowflg[6]=1;}else{nowflg[6]=0;}
				if(str == "7"){nowflg[7]=1;}else{nowflg[7]=0;}
				if(str == "8"){nowflg[8]=1;}else{nowflg[8]=0;}
				if(str == "9"){nowflg[9]=1;}else{nowflg[9]=0;}
				if(str == "10"){nowflg[10]=1;}else{nowflg[10]=0;}
				if(str == "11"){nowflg[11]=1;}else{nowflg[11]=0;}
				if(str == "12"){nowflg[12]=1;}else{nowflg[12]=0;}
				// Set when any button image changed, so one hover sound plays per change however
				// many entries flipped.
				int sechk=0;

				// Acts only when the state changed since the last frame. It records the new state
				// so the image is not reloaded every frame.
				if(nowflg[1] != didflg[1]){sechk=1;didflg[1] = nowflg[1];if(str=="1"){
						t2d[1] = LoadTexture2D("saveloadimage","btn_start_on");
					}else{
						t2d[1] = LoadTexture2D("saveloadimage","btn_start");
					}}
				if(nowflg[2] != didflg[2]){sechk=1;didflg[2] = nowflg[2];if(str=="2"){
						t2d[2] = LoadTexture2D("saveloadimage","btn_save_on");
					}else{
						t2d[2] = LoadTexture2D("saveloadimage","btn_save");
					}}
				if(nowflg[3] != didflg[3]){sechk=1;didflg[3] = nowflg[3];if(str=="3"){
						t2d[3] = LoadTexture2D("saveloadimage","btn_back_on");
					}else{
						t2d[3] = LoadTexture2D("saveloadimage","btn_back");
					}}
				// The current page's button is skipped so it keeps its "_on" image.
				if(nowflg[4] != didflg[4] && pagenum != 1){sechk=1;didflg[4] = nowflg[4];if(str=="4"){
						t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1_on");
					}else{
						t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1");
					}}
				if(nowflg[5] != didflg[5] && pagenum != 2){sechk=1;didflg[5] = nowflg[5];if(str=="5"){
						t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2_on");
					}else{
						t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2");
					}}
				if(nowflg[6] != didflg[6] && pagenum != 3){sechk=1;didflg[6] = nowflg[6];if(str=="6"){
						t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3_on");
					}else{
						t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3");
					}}
				if(nowflg[7] != didflg[7] && pagenum != 4){sechk=1;didflg[7] = nowflg[7];if(str=="7"){
						t2d[7] = LoadTexture2D("saveloadimage","pbtn_sel4_on");
					}else{
						t2d[7] = LoadTexture2D("saveloadimage","pbtn_sel4");
					}}
				if(nowflg[8] != didflg[8] && pagenum != 5){sechk=1;didflg[8] = nowflg[8];if(str=="8"){
						t2d[8] = LoadTexture2D("saveloadimage","pbtn_sel5_on");
					}else{
						t2d[8] = LoadTexture2D("saveloadimage","pbtn_sel5");
					}}
				// Only entries 1 to 8 are copied back into didflg. While a slot is hovered, these
				// tests hold every frame, so the frame keeps following the hovered slot.
				if(nowflg[9] != didflg[9]){
					pos[17].x = 198.0f + winaspx;pos[17].y = 112.0f + winaspy;
				}
				if(nowflg[10] != didflg[10]){
					pos[17].x = 608.0f + winaspx;pos[17].y = 112.0f + winaspy;
				}
				if(nowflg[11] != didflg[11]){
					pos[17].x = 198.0f + winaspx;pos[17].y = 380.0f + winaspy;
				}
				if(nowflg[12] != didflg[12]){
					pos[17].x = 608.0f + winaspx;pos[17].y = 380.0f + winaspy;
				}
				// sys_over plays once per change, not every frame.
				if(sechk == 1) {CreateSeScript.instanse.LoadSE("sys_over");}
			}
		}else{
			// Example: the pointer leaves a button, 0.3 s later the plain images return, and the
			// timer then waits 1.0 s between further checks until the next hover resets it to 0.3.
			timecount-=Time.deltaTime;
			if(timecount < 0.0f){
				timecount = 1.0f;
				// Only entries marked as hovered are reset, so images that are already plain are
				// not reloaded.
				if(didflg[1]==1){nowflg[1]=0;didflg[1]=0;t2d[1] = LoadTexture2D("saveloadimage","btn_start");}
				if(didflg[2]==1){nowflg[2]=0;didflg[2]=0;t2d[2] = LoadTexture2D("saveloadimage","btn_save");}
				if(didflg[3]==1){nowflg[3]=0;didflg[3]=0;t2d[3] = LoadTexture2D("saveloadimage","btn_back");}
				// The current page stays "_on" even if it was hovered.
				if(didflg[4]==1 && pagenum != 1){nowflg[4]=0;didflg[4]=0;t2d[4] = LoadTexture2D("saveloadimage","pbtn_sel1");}
				if(didflg[5]==1 && pagenum != 2){nowflg[5]=0;didflg[5]=0;t2d[5] = LoadTexture2D("saveloadimage","pbtn_sel2");}
				if(didflg[6]==1 && pagenum != 3){nowflg[6]=0;didflg[6]=0;t2d[6] = LoadTexture2D("saveloadimage","pbtn_sel3");}
				if(didflg[7]==1 && pagenum != 4){nowflg[7]=0;didflg[7]=0;t2d[7] = LoadTexture2D("saveloadimage","pbtn_sel4");}
				if(didflg[8]==1 && pagenum != 5){nowflg[8]=0;didflg[8]=0;t2d[8] = LoadTexture2D("saveloadimage","pbtn_sel5");}
				if(didflg[9]==1){nowflg[9]=0;didflg[9]=0;
				}
				if(didflg[10]==1){nowflg[10]=0;didflg[10]=0;
				}
				if(didflg[11]==1){nowflg[11]=0;didflg[11]=0;
				}
				if(didflg[12]==1){nowflg[12]=0;didflg[12]=0;
				}
				// With no slot marked as hovered, the frame is parked off the layout again.
				if(didflg[9]==0 && didflg[10] == 0 && didflg[11] == 0 && didflg[12] == 0){
					pos[17].x = 2000;pos[17].y = 2000;
				}

			}
		}
	}
	
	/// <summary>
	/// Escape returns to the game when the player came from one, and to the title otherwise. Update
	/// carries out the exit in the next frame.
	/// </summary>
	public void PushEsc(){
		if(GameFrom=="GameMain" || GameFrom == "SaveScene"){
			typenum = 4;
			acmv = 3;
		}else{
			typenum = 4;
			acmv = 5;
		}
	}

	/// <summary>
	/// Returns to interactive phase 3, drops any pending slot click and undoes the pressed start
	/// button image. acmv is left as it is.
	/// </summary>
	public void InfoReset(){
		typenum=3;
		thouchbox = 0;
		t2d[1] = LoadTexture2D("saveloadimage","btn_start");
	}
	
	/// <summary>
	/// The entry point that actually loads the slot recorded in will_loadnum.
	/// </summary>
	public void InfoDoLoad(){
		LoadActive();
	}

	/// <summary>
	/// Swaps the background image, read from GameMaterial/bgimage through the same cache.
	/// </summary>
	public void ChangeBG(string file_name){
		t2d[0] = LoadTexture2D ("bgimage",file_name);
	}
	
	// 画像ファイルをバイナリで読み込む
	private byte[] LoadBytes(string path)
	{
		// FileMode.Open throws FileNotFoundException when the file is absent. The exception goes
		// up to LoadTexture2D and its caller.
		System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open);
		System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
		// Reads the whole file in one call. The length is cast to int, so files of 2 GB or more
		// are outside this path.
		byte[] _bytes = reader.ReadBytes((int)reader.BaseStream.Length);
		// Closing the reader also closes the FileStream under it.
		reader.Close();
		return _bytes;
	}
	
	/// <summary>
	/// Returns the PNG at GameMaterial/folder/name.png, two levels above the data folder, reading
	/// each path from disk once and reusing it after that.
	/// </summary>
	public Texture2D LoadTexture2D(string folder_name,string file_name) {
		string path = Application.dataPath+"/../../GameMaterial/"+folder_name+"/"+file_name+".png";
		// A cache hit returns the same object, so every t2d entry naming one path shares one
		// texture.
		if (loaded.ContainsKey(path)) {
			return loaded[path];
		}
		// Created at 0x0. Texture2D.LoadImage resizes it to the PNG's size, so width and height
		// are right for drawing.
		Texture2D texture = new Texture2D(0,0);
		texture.LoadImage(LoadBytes(path));
		// Cached only after a successful read. A file that throws is tried again on the next
		// request.
		loaded[path] = texture;
		return texture;
	}

	/// <summary>
	/// Returns the thirteenth non-empty line (index 12) of a save text file, with every "nowtext "
	/// removed. The full line array stays in the static texts.
	/// </summary>
	private static string LoadSaveData(string pas){
		FileInfo file_info = new FileInfo (Application.dataPath+"/../../GameMaterial/SaveData/"+pas);
		try {
			using (StreamReader sr = new StreamReader (file_info.OpenRead (), Encoding.UTF8)){
				// Splitting on both CR and LF and dropping empty entries means CRLF endings
				// produce no blank lines, so index 12 counts only lines with content.
				texts = sr.ReadToEnd().Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
			}
		}catch(FileNotFoundException){
			// On a missing file, texts keeps whatever it held before: the last file read, or the
			// 21 empty strings from Start.
			Debug.Log ("シナリオファイルが見つかりません。");
		}
		string str=texts[12];
		// Example: the line "nowtext Chapter 3" becomes "Chapter 3". Replace removes every
		// occurrence, not just a leading one.
		str=str.Replace("nowtext ",string.Empty);

		return str;
	}

}
