/*
 * Runs a scene-recall menu in Unity, in which previously seen story scenes appear as thumbnail
 * buttons that jump back into GameMain. Start loads the button textures, the scene-name list
 * (SceneSet), the per-scene seen flags (DidScene) and a BGM name, then computes the seen
 * percentage. Update advances a state machine held in typenum: 1 fade-in, 2 a one-second wait, 3
 * live menu, 11 scene chosen, 10 fade out and load another level. OnGUI draws every frame from the
 * shared t2d and pos arrays and ends with HoverChack, which swaps textures and plays sounds using
 * the tooltip string each button carries. Awake and the fullscreen handlers shift the fixed
 * 1280x720 layout by winaspx and winaspy.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System;
using System.Collections.Generic;

public class SceneModeScript : MonoBehaviour {
	
	public static SceneModeScript instanse;
	
	private static int text_num = 0;
	/// <summary>
	/// Each non-empty line of SceneSet becomes one entry; the array length sets how many scene
	/// slots are drawn, and texts[i] builds the thumbnail file names for slot i+5.
	/// </summary>
	private static string[] texts = null;　// シーン名
	private static int fignum_num = 0;
	/// <summary>
	/// Line S of DidScene is the flag for scene S; only the exact string "1" counts as seen.
	/// </summary>
	private static string[] figtexts = null;　// クリアチェック用
	private string[] soundname = null;
	private string bgmname = null;
	/// <summary>
	/// Both arrays are indexed like t2d and pos. nowflg holds the hover state found in this GUI
	/// pass, didflg the state whose texture is currently shown; HoverChack swaps a texture only
	/// when the two differ.
	/// </summary>
	private int[] nowflg = new int[30];
	private int[] didflg = new int[30];
	/// <summary>
	/// Indexed 0-based by scene, so slot n maps to n-5 and callScene to callScene-1. Being static,
	/// set flags persist while the game process runs.
	/// </summary>
	private static int[] Scenesamnesw = new int[30];
	private static int MaxSceneNum = 0;
	private static int AllDidNum = 0;
	/// <summary>
	/// Seen scenes as an integer percentage of all scenes, drawn as a label by OnGUI.
	/// </summary>
	private static int parnum = 0;
	/// <summary>
	/// Seconds elapsed inside fade states 1 and 2; each state waits until it reaches 1.
	/// </summary>
	private static float countnum = 0;
	private static int count = 0;
	private string lebelname = string.Empty;
	private float timecount = 0f;
	/// <summary>
	/// Seconds left before LoadLevel once state 10 has started its countdown.
	/// </summary>
	private float acrosstimer = 1f;
	
	private Texture2D bgblack;
	
	/// <summary>
	/// Menu state: 1 fade-in, 2 wait, 3 buttons active, 10 leaving for lebelname, 11 a scene slot
	/// was clicked.
	/// </summary>
	public static int typenum = 0;
	/// <summary>
	/// 1-based scene number, computed from the clicked slot index as n - 4.
	/// </summary>
	private static int callScene = 0;
	
	private static GUIStyle Buttonstyle = new GUIStyle();
	
	/// <summary>
	/// Target chosen in state 10; AcrossScene maps 1 to CGMode, 2 to SceneMode, 3 to SoundMode and
	/// 4 to GameTitle.
	/// </summary>
	public static int asn = 0;
	/// <summary>
	/// Makes the one-time setup in states 10 and 11 run only once; Start resets it to 0.
	/// </summary>
	private static int ass = 0;
	
	private int size = 26;
	/// <summary>
	/// Top-left corners for the 26 t2d entries, already shifted by the letterbox offsets.
	/// </summary>
	private Vector2[] pos = new Vector2[26];
	
	// ✨ フルスクリーンと解像度周りの処理 ✨
	private bool oldFscreen;
	
	/// <summary>
	/// Horizontal and vertical offsets that centre the 1280x720 layout on a screen of another
	/// aspect ratio; zero when windowed.
	/// </summary>
	private float winaspx;
	private float winaspy;
	private bool blsw;	// 画面真っ暗用のフラグ
	
	private int CursorNum;
	/// <summary>
	/// Slot layout: 0 page background, 1 to 4 the CG, Scene, Sound and Back buttons, 5 to 24 the
	/// scene thumbnails, 25 black.
	/// </summary>
	private static Texture2D[] t2d;
	/// <summary>
	/// Keyed by full file path, so repeated loads of the same file return one shared Texture2D; all
	/// slots loading "hide" hold the same object.
	/// </summary>
	private static Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();	// 読み込んだ画像(ホバーのたびに作り直さない)
	
	/// <summary>
	/// Step counter for ChackFullScWin, with feedcnt as the fade-out delay it waits on before step
	/// 2.
	/// </summary>
	private int cfwcnt;
	private float feedcnt;

	private static GUIStyle  style;

	
	/// <summary>
	/// Worked example: a 1280x1024 display is taller than 16:9 (16384 &gt; 11520), so wh1 =
	/// 1280*1024/1280 = 1024 and winaspy = (1024-720)/2 = 152. A 2560x1080 display goes to the
	/// other branch: wh1 = 720*2560/1080 ≈ 1706.7 and winaspx ≈ 213.3.
	/// </summary>
	void Awake (){
		if (Screen.fullScreen){
			oldFscreen = Screen.fullScreen;
			if (Screen.currentResolution.height*16 > Screen.currentResolution.width*9) {
				float t1 = 1280 * Screen.currentResolution.height;
				float wh1 = t1 / Screen.currentResolution.width;
				winaspy = (wh1-720)/2;
			}else{
				float t1 = 720 * Screen.currentResolution.width;
				float wh1 = t1 / Screen.currentResolution.height;
				winaspx = (wh1-1280)/2;
			}
		}
	}
	
	string GameFrom;
	
	void Start () 
	{
		FadeInOutScript.StartAlphaFade( Color.black, true, 1.0f ,0.1f);
		// Clears any jump target so GameMain starts normally unless a scene button later sets one.
		PlayerPrefs.SetString("jumptarget"," ");	//GameMainに引き渡し
		// 呼ばれ方
		GameFrom=PlayerPrefs.GetString("from");
		// The previous "from" value is already saved in GameFrom; overwriting it names this screen
		// as the origin for whichever scene loads next.
		PlayerPrefs.SetString("from","SceneMode");
		
		instanse = this;
		
		// Filled with placeholders first; the loads below then replace every slot.
		t2d = new Texture2D[size];
		for(int l=0;l<size;l++){
			t2d[l] = new Texture2D(0,0);
		}
		
		callScene = 0;
		// Starting at 1 makes the first Update leave state 1 at once, which starts the BGM and
		// moves on to state 2.
		countnum = 1f;
		typenum = 1;
		count = 0;
		ass = 0;
		
		bgblack =LoadTexture2D("bgimage","black");
		
		t2d[0]=LoadTexture2D("recallimage","Scenepage");
		t2d[1]=LoadTexture2D("recallimage","Mode_CG");
		t2d[2]=LoadTexture2D("recallimage","Mode_Scene_on");
		t2d[3]=LoadTexture2D("recallimage","Mode_Sound");
		t2d[4]=LoadTexture2D("recallimage","Mode_Back");
		t2d[5]=LoadTexture2D("recallimage","hide");
		t2d[6]=LoadTexture2D("recallimage","hide");
		t2d[7]=LoadTexture2D("recallimage","hide");
		t2d[8]=LoadTexture2D("recallimage","hide");
		t2d[9]=LoadTexture2D("recallimage","hide");
		t2d[10]=LoadTexture2D("recallimage","hide");
		t2d[11]=LoadTexture2D("recallimage","hide");
		t2d[12]=LoadTexture2D("recallimage","hide");
		t2d[13]=LoadTexture2D("recallimage","hide");
		t2d[14]=LoadTexture2D("recallimage","hide");
		t2d[15]=LoadTexture2D("recallimage","hide");
		t2d[16]=LoadTexture2D("recallimage","hide");
		t2d[17]=LoadTexture2D("recallimage","hide");
		t2d[18]=LoadTexture2D("recallimage","hide");
		t2d[19]=LoadTexture2D("recallimage","hide");
		t2d[20]=LoadTexture2D("recallimage","hide");
		t2d[21]=LoadTexture2D("recallimage","hide");
		t2d[22]=LoadTexture2D("recallimage","hide");
		t2d[23]=LoadTexture2D("recallimage","hide");
		t2d[24]=LoadTexture2D("recallimage","hide");
		t2d[25]=LoadTexture2D("bgimage","black");
		
		// Must run after Awake has computed winaspx and winaspy, because the offsets are added
		// into pos here.
		SetPos();
		
		SoundNameRead();
		
		style = new GUIStyle();
		style.fontSize = 32;
		style.richText = true;
		style.wordWrap = false;
		
        style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor=Color.white;
		
		// シーン名の読み込み
		LoadSceneConfig();
		// ステージのクリアチェック 
		LoadSceneData();
		
		
		// Depends on texts and figtexts from the two loaders just above. ReadThumbnail in turn
		// needs MaxSceneNum and Scenesamnesw from here, so these calls must stay in this order.
		ChackSet();
		
		
		
		ReadThumbnail();
	}
	
	
	// ✨ 座標設定 ✨
	private void SetPos()
	{
		// 画面テクスチャー
		pos[0]=new Vector2(0f,0f);
		
		// メニューボタン処理
		pos[1]=new Vector2(1118f, 319f);
		pos[2]=new Vector2(1118f,399f);
		pos[3]=new Vector2(1118f, 479f);
		pos[4]=new Vector2(1118f,559f);
		
		// Scene slots form a 5-column by 4-row grid, 200 px apart horizontally and 120 px
		// vertically, filled row by row from index 5.
		pos[5]=new Vector2(66f,127f);
		pos[6]=new Vector2(266f,127f);
		pos[7]=new Vector2(466f,127f);
		pos[8]=new Vector2(666f,127f);
		pos[9]=new Vector2(866f,127f);
		pos[10]=new Vector2(66f,247f);
		pos[11]=new Vector2(266f,247f);
		pos[12]=new Vector2(466f,247f);
		pos[13]=new Vector2(666f,247f);
		pos[14]=new Vector2(866f,247f);
		pos[15]=new Vector2(66f,367f);
		pos[16]=new Vector2(266f,367f);
		pos[17]=new Vector2(466f,367f);
		pos[18]=new Vector2(666f,367f);
		pos[19]=new Vector2(866f,367f);
		pos[20]=new Vector2(66f,487f);
		pos[21]=new Vector2(266f,487f);
		pos[22]=new Vector2(466f,487f);
		pos[23]=new Vector2(666f,487f);
		pos[24]=new Vector2(866f,487f);
		
		pos[25]=new Vector2(0f,0f);
		
		// アスペクット比変更対応
		for(int i = 0; i < size; i++){
			// Called again after every resolution change, so the offsets are added to the base
			// coordinates from scratch each time.
			pos[i].x = pos[i].x + winaspx;
			pos[i].y = pos[i].y + winaspy;	
		}
	}
	
	// ✨ それぞれの情報取得 ✨
	private static void ChackSet () {
		// 仮設定
		MaxSceneNum = texts.Length;       // Sceneの総数
		// Example: with 20 scene names and DidScene lines "1","0","1", count becomes 2 and parnum
		// = 200/20 = 10. The integer division rounds down.
		AllDidNum = figtexts.Length;      // showsceneVar_WAで参照したSceneの総数
		for ( int S = 0; S < AllDidNum; S++ ) {				// 一度showsceneVar_WAで参照したSceneをチェック（見たフラグを立てる）
			if ( figtexts[S] == "1" ) {
				count ++;
				Scenesamnesw[S] = 1;
			}
		}
		// ScenemodeにアクセスしたSceneの総数が参照されているSceneの総数から求めて、割合を計算
		parnum = (count*100) / MaxSceneNum;
	}
	
	// ✨ サムネイル読み込み ✨
	private static void ReadThumbnail () {
		string filename = string.Empty;
		for (int L = 0; L < MaxSceneNum; L ++) { // 参照されているSceneの総数まで
			if (Scenesamnesw[L] == 1) {          // Sceneの見たフラグが立っていれば
				// Seen scenes show the "h" variant while idle; HoverChack switches to the name
				// without "h" while the pointer is over the slot. Unseen slots keep the "hide"
				// texture.
				filename = "CG_s_"+texts[L]+"h";
				t2d[L+5] = LoadTexture2D("Thumbnail",filename);
			}
		}
	}
	
	
	void Update () {
		// Each state block below reads typenum after any change made by the block above it, so a
		// switch from 1 to 2 also runs state 2 in the same frame.
		if (typenum == 1) { // フェード中
			if (countnum < 1f){
				countnum += Time.deltaTime;
			}else{
				// サウンドモードからBGMを無理やり呼ぶ処理
				if (GameFrom == "GameTitle" || GameFrom == "SoundMode" || GameFrom == "GameMain") {
					// The BGM is started only when arriving from one of these three scenes; from
					// other origins nothing is loaded here.
					CreateSoundScript.instanse.LoadSound( bgmname );
				}
				
				countnum = 0f;
				typenum = 2;
			}
		}
		if (typenum == 2) { // アニメーション中
			if (countnum < 1f){
				countnum += Time.deltaTime;
			}else{
				countnum = 0f;
				typenum = 3;
			}
		}
		
		if (typenum == 3) { // メニュー
			CursorControll();
		}
		
		// On the first frame AcrossScene starts the fade and picks lebelname; later frames count
		// acrosstimer down from 1 second and then load that level. A click or key press sets blsw,
		// which makes OnGUI cover the screen in black.
		if (typenum == 10) { // モード移行
			if ( ass == 0) {
				AcrossScene();
				ass = 1;
			}else{
				if ( Input.GetMouseButtonDown(0) || Input.anyKeyDown ) { // 打ち切り
					blsw = true;
				}
				
				acrosstimer -= Time.deltaTime;
				if ( acrosstimer < 0f ){
					Application.LoadLevel( lebelname );
					acrosstimer =1f;
				}
			}
			
			if ( Input.GetMouseButtonDown(0) || Input.anyKeyDown ) { // 打ち切り
				blsw = true;
			}
		}
		
		
		// シーンモード起動時は一旦ノー線で
		if (typenum == 11 && ass == 0) {
			// Only seen scenes lead anywhere; for an unseen slot the state drops back to 3 and the
			// click has no effect.
			if (Scenesamnesw[callScene-1] == 1){
				string addSceneName = string.Empty;
				// Pads to two digits, for example callScene 7 gives "*Scene07" and 12 gives
				// "*Scene12". GameMain reads this through the "jumptarget" preference.
				if ( callScene < 10 ) {
					addSceneName = "*Scene0"+callScene;
				} else {
					addSceneName = "*Scene"+callScene;
				}
				Debug.Log(addSceneName);
				PlayerPrefs.SetString("jumptarget", addSceneName);
				Debug.Log(callScene+" =call ");
				FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f ,0f);
				lebelname = "GameMain";
				ass = 1;
				// ass is already 1, so state 10 skips AcrossScene and keeps lebelname set to
				// GameMain.
				typenum = 10;	// モード移行のカウントダウンへ
			}else{
				typenum = 3;
				ass = 0;
			}
		}
		if ( typenum == 11 ) { // ★打ち切り（ぬるっとさせる）
			if ( Input.GetMouseButtonDown(0) || Input.anyKeyDown ) { // 打ち切り
				blsw = true;
			}
		}
		
		
		// ✨ フルスクリーンと解像度周りの処理 ✨
		ChackFullScreen();
		// フルスクリーンじゃない時の解像度を固定
		if (!Screen.fullScreen)
		{
			// Any windowed size other than 1280x720 is reset on the next frame.
			if (Screen.width != 1280 || Screen.height != 720)
			{
				Screen.SetResolution(1280, 720, false);
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Multi-frame fullscreen toggle with fades: step 0 detects the change, starts a fade-out and
	/// sets feedcnt to 0.8. Step 1 waits for feedcnt to reach 0, then blacks out. Step 2 returns to
	/// a 1280x720 window, step 3 applies the target mode and recomputes the offsets and pos, and
	/// step 4 lifts the black cover and fades back in.
	/// </summary>
	private void ChackFullScWin (){
		if (feedcnt != 0) {
			feedcnt -= Time.deltaTime;
			if (feedcnt < 0) {
				feedcnt = 0;
			}
		}
		
		if (cfwcnt == 5) {
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
		}else if(cfwcnt == 4) {
			cfwcnt = 0;
			blsw = false;
			FadeInOutScript.StartAlphaFade( Color.black, true, 1.0f ,0.1f);
		}else if(cfwcnt == 3) {
			if (oldFscreen) {
				// Uses the current window width in place of the fixed 1280. With Screen.width 1280
				// on a 1280x1024 display this yields wh1 1024 and winaspy 152, the same result as
				// Awake.
				if (Screen.currentResolution.height*16>Screen.currentResolution.width*9) {
					float t1 = Screen.width*Screen.currentResolution.height;
					float wh1 = t1/Screen.currentResolution.width;
					Screen.SetResolution(1280, (int)wh1, true);
					winaspy = (wh1-720)/2;
				}else{
					float t1 = Screen.height*Screen.currentResolution.width;
					float wh1 = t1/Screen.currentResolution.height;
					Screen.SetResolution((int)wh1, 720, true);
					winaspx = (wh1-1280)/2;
				}
				SetPos();
			}else{
				Screen.SetResolution(1280, 720, false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
			cfwcnt = 4;
		}else if(cfwcnt == 2) {
			Screen.SetResolution(1280, 720, false);
			cfwcnt = 3;
		}else if(cfwcnt == 1 && feedcnt == 0) {
			blsw = true;
			cfwcnt = 2;
		}else if (oldFscreen != Screen.fullScreen && cfwcnt == 0) {
			oldFscreen = Screen.fullScreen;
			cfwcnt = 1;
			FadeInOutScript.StartAlphaFade( Color.black, false, 1.5f ,0.1f);
			feedcnt = 0.8f;
			
			if (oldFscreen) {
				Screen.SetResolution(1280, 720, false);
			}else{
				if (Screen.currentResolution.height*16>Screen.currentResolution.width*9) {
					float t1 = Screen.width*Screen.currentResolution.height;
					float wh1 = t1/Screen.currentResolution.width;
					Screen.SetResolution(1280, (int)wh1, true);
					winaspy = (wh1-720)/2;
				}else{
					float t1 = Screen.height*Screen.currentResolution.width;
					float wh1 = t1/Screen.currentResolution.height;
					Screen.SetResolution((int)wh1, 720, true);
					winaspx = (wh1-1280)/2;
				}
			}
		}
	}
	
	/// <summary>
	/// Applies a fullscreen change within the same frame: entering fullscreen recomputes one offset
	/// from the display's aspect ratio, and leaving it zeroes both offsets. Either way SetPos then
	/// rebuilds the button positions.
	/// </summary>
	private void ChackFullScreen(){
		// フルスク変更の復帰
		if (oldFscreen != Screen.fullScreen) {
			oldFscreen = Screen.fullScreen;
			if (Screen.fullScreen) {
				if (Screen.currentResolution.height*16>Screen.currentResolution.width*9) {
					float t1 = Screen.width*Screen.currentResolution.height;
					float wh1 = t1/Screen.currentResolution.width;
					Screen.SetResolution(1280, 720, false);
					Screen.SetResolution(1280, (int)wh1, true);
					winaspy = (wh1-720)/2;
				}else{
					float t1 = Screen.height*Screen.currentResolution.width;
					float wh1 = t1/Screen.currentResolution.height;
					Screen.SetResolution(1280, 720, false);
					Screen.SetResolution((int)wh1, 720, true);
					winaspx = (wh1-1280)/2;
				}
				SetPos();
			}else{
				Screen.SetResolution(1280, 720, false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
		}
	}
	
	
	/// <summary>
	/// Any arrow key moves CursorNum from its initial 0 to 1. Up steps 5→4→3→2→1 and down steps
	/// 2→3→4→5; every other combination leaves it unchanged.
	/// </summary>
	private void CursorControll() {
		bool Updwon=Input.GetKeyDown(KeyCode.UpArrow);
		bool Dwndwon=Input.GetKeyDown(KeyCode.DownArrow);
		bool Rightdwn=Input.GetKeyDown(KeyCode.RightArrow);
		bool Leftdwn=Input.GetKeyDown(KeyCode.LeftArrow);

		if(Updwon){
			if(CursorNum==0){
				CursorNum =1;
			}else if(CursorNum==2){
				CursorNum =1;
			}else if(CursorNum==3){
		 		CursorNum =2;	
			}else if(CursorNum==4){
				CursorNum =3;
			}else if(CursorNum==5){
				CursorNum =4;
			}
		}else if(Dwndwon){
			if(CursorNum==0){
				CursorNum =1;
			}else if(CursorNum==2){
				CursorNum =3;
			}else if(CursorNum==3){
		 		CursorNum =4;	
			}else if(CursorNum==4){
				CursorNum =5;
			}
		}else if(Rightdwn){
			if(CursorNum==0){
				CursorNum =1;
			}
		}else if(Leftdwn){
			if(CursorNum==0){
				CursorNum =1;
			}
		}
	}
	
	/// <summary>
	/// Each target starts the same two-second fade to black. Any other asn value leaves lebelname
	/// as it was.
	/// </summary>
	private void AcrossScene () {

		if (asn == 1) {
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f ,0);
			lebelname = "CGMode";
		}else if (asn == 2) {
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f ,0);
			lebelname = "SceneMode";
		}else if (asn == 3) {
			
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f ,0);
			lebelname = "SoundMode";
		}else if (asn == 4) {
			
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f ,0);
			lebelname = "GameTitle";
		}
	}
	
	
	/// <summary>
	/// OnGUI runs several times per frame, once for each GUI event, so the button checks and
	/// HoverChack run more than once per frame.
	/// </summary>
	void OnGUI (){
		
		GUI.DrawTexture (new Rect(winaspx, winaspy, t2d[0].width, t2d[0].height), t2d[0]);
		
		
		
		// メニュー表示
		if (typenum == 3 ) {
			// ✨ Sceneボタン ✨
			for (int n = 5; n < (MaxSceneNum + 5); n ++)
			{
				// The tooltip is the slot index as a string; HoverChack reads it back through
				// GUI.tooltip to tell which button is under the pointer.
				if( GUI.Button(new Rect(pos[n].x, pos[n].y, t2d[n].width, t2d[n].height), new GUIContent(t2d[n],""+n), Buttonstyle) ){
					typenum = 11;
					// Example: slot 5 gives scene 1 and slot 24 gives scene 20. The confirm sound
					// plays only for seen scenes.
					callScene = n - 4; // Sceneの引数をpos[]の引数から変換
					if (Scenesamnesw[callScene-1] == 1){
						CreateSeScript.instanse.LoadSE( "sys_yes" );
					}
				}
			}
			
			// ✨ CGボタン ✨
			if( GUI.Button(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), new GUIContent(t2d[1],"1"), Buttonstyle) ){
				// Index 2, the Scene button, is drawn without a button because this screen is the
				// scene mode itself; only CG, Sound and Back can be clicked.
				asn = 1;
				typenum = 10;
				Debug.Log("CGmode");
				t2d[1]=LoadTexture2D("recallimage","Mode_CG_on"); // ホバーした時に変える意味がないんですね
				CreateSeScript.instanse.LoadSE( "sys_yes" );
			}
			
			// ✨ Sceneボタン ✨ ★（シーン押せねえホバーしないように気を付けろ）
			GUI.DrawTexture (new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
			
			// ✨ サウンドボタン ✨
			if( GUI.Button(new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), new GUIContent(t2d[3],"3"), Buttonstyle) ){
				asn = 3;
				typenum = 10;
				Debug.Log("config");
				t2d[3]=LoadTexture2D("recallimage","Mode_Sound_on"); // ホバーした時に変える意味がないんですね
				CreateSeScript.instanse.LoadSE( "sys_yes" );
			}
			
			// ✨ 戻るボタン ✨
			if( GUI.Button(new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), new GUIContent(t2d[4],"4"), Buttonstyle) ){
				asn = 4;
				typenum = 10;
				Debug.Log("gyaraly");
				t2d[4]=LoadTexture2D("recallimage","Mode_Back_on"); // ホバーした時に変える意味がないんですね
				CreateSeScript.instanse.LoadSE( "sys_yes" );
			}
			
		}
		// メニューが表示されていない時は固定で表示
		if (typenum == 1 || typenum == 2 || typenum == 10 || typenum == 11) {
			// Outside the menu state the same layout is drawn as plain textures, so nothing can be
			// clicked during fades or transitions.
			GUI.DrawTexture (new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);
			GUI.DrawTexture (new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
			GUI.DrawTexture (new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), t2d[3]);
			GUI.DrawTexture (new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), t2d[4]);
			for (int k = 5; k < (MaxSceneNum + 5); k ++) {
				GUI.DrawTexture (new Rect(pos[k].x, pos[k].y, t2d[k].width, t2d[k].height), t2d[k]);
			}
		}
		
		GUI.Label (new Rect(202+winaspx,47+winaspy,20,20),""+parnum, style);
		
		
		// Drawn after everything else so the black texture covers the whole layout.
		if ( blsw ){
			GUI.DrawTexture (new Rect(winaspx, winaspy, bgblack.width, bgblack.height), bgblack);  // 打ち切り
		}
		
		// Must come after the buttons so GUI.tooltip reflects the buttons drawn in this pass.
		HoverChack();
		
	}
	
	private void HoverChack () {
		
		string tex = GUI.tooltip;  // ボタンのツールチップ用
		if ( tex != string.Empty ) {
			
			// Restarted on every hover, so the reset branch below waits for the timer to run out
			// after the pointer leaves all buttons.
			timecount = 0.3f;
			
			if (typenum == 3) {
				// ✨ ボタンループ処理 ✨ 配列１以降を回す
				// ボタンのフラグチェック
				if ( tex == "1" ) {
					nowflg[1] = 1;
				}else{
					nowflg[1] = 0;
				}
				
				if ( tex == "3" ) {
					nowflg[3] = 1;
				}else{
					nowflg[3] = 0;
				}
				
				if ( tex == "4" ) {
					nowflg[4] = 1;
				}else{
					nowflg[4] = 0;
				}
				
				for (int n = 5; n < (MaxSceneNum + 5); n ++){
					if (tex == ""+n) {
						nowflg[n] = 1;
					}else{
						nowflg[n] = 0;
					}
					if( GUI.Button(new Rect(pos[n].x, pos[n].y, t2d[n].width, t2d[n].height), new GUIContent(t2d[n],""+n), Buttonstyle) ){
						typenum = 11;
						callScene = n - 4; // Sceneの引数をpos[]の引数から変換
						if (Scenesamnesw[callScene-1] == 1){
							CreateSeScript.instanse.LoadSE( "sys_yes" );
						}
					}
				}
				
				// Example: moving from CG to Sound clears nowflg[1] and sets nowflg[3]; both
				// differ from didflg, so CG reverts, Sound shows its "on" texture, and one
				// "sys_over" sound plays.
				int SEflg = 0; // ホバーした時の処理
				if ( nowflg[1] != didflg[1] ) {
					SEflg = 1;
					didflg[1] = nowflg[1];
					if ( tex == "1" ) {
						t2d[1]=LoadTexture2D("recallimage","Mode_CG_on");
					}else{
						t2d[1]=LoadTexture2D("recallimage","Mode_CG");
					}
				}
				
				if ( nowflg[3] != didflg[3] ) {
					SEflg = 1;
					didflg[3] = nowflg[3];
					if ( tex == "3" ) {
						t2d[3]=LoadTexture2D("recallimage","Mode_Sound_on");
					}else{
						t2d[3]=LoadTexture2D("recallimage","Mode_Sound");
					}
				}
				
				if ( nowflg[4] != didflg[4] ) {
					SEflg = 1;
					didflg[4] = nowflg[4];
					if ( tex == "4" ) {
						t2d[4]=LoadTexture2D("recallimage","Mode_Back_on");
					}else{
						t2d[4]=LoadTexture2D("recallimage","Mode_Back");
					}
				}
				// Sceneボタンのホバー処理
				for (int n = 5; n < (MaxSceneNum + 5); n ++){
					// Unseen slots are skipped, so their "hide" texture never changes. Unlike the
					// mode buttons, only entering a scene slot raises SEflg, not leaving it.
					if ( nowflg[n] != didflg[n] && Scenesamnesw[n-5] == 1) {
						didflg[n] = nowflg[n];
						if ( tex == ""+n ) {
							SEflg = 1;
							t2d[n]=LoadTexture2D("Thumbnail","CG_s_"+texts[n-5]);
						}else{
							t2d[n]=LoadTexture2D("Thumbnail","CG_s_"+texts[n-5]+"h");
						}
					}
				}
				if ( SEflg == 1 ) {
					CreateSeScript.instanse.LoadSE( "sys_over" );
				}
			}
		}else{
			
			// With no tooltip, the timer counts down across GUI passes. When it goes below 0, it
			// restarts at 1 and every texture still shown as hovered is put back to its idle
			// image.
			timecount -= Time.deltaTime;
			if ( timecount < 0f ) {
				timecount = 1f;
				// ✨ ボタンのリセット ✨
				if ( didflg[1] == 1 ) {
					nowflg[1] = 0;
					didflg[1] = 0;
					t2d[1]=LoadTexture2D("recallimage","Mode_CG");
				}
				if ( didflg[3] == 1 ) {
					nowflg[3] = 0;
					didflg[3] = 0;
					t2d[3]=LoadTexture2D("recallimage","Mode_Sound");
				}
				if ( didflg[4] == 1 ) {
					nowflg[4] = 0;
					didflg[4] = 0;
					t2d[4]=LoadTexture2D("recallimage","Mode_Back");
				}
				// Sceneボタンのホバー処理
				for (int n = 5; n < (MaxSceneNum + 5); n ++){
					if ( didflg[n] == 1 ) {
						nowflg[n] = 0;
						didflg[n] = 0;
						t2d[n]=LoadTexture2D("Thumbnail","CG_s_"+texts[n-5]+"h");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// エスケープキーで表示モードへ戻るように設定する用。
	/// </summary>
	public void PushEsc(){
		// The next Update then runs state 10 with asn 4, which AcrossScene maps to GameTitle,
		// provided ass is still 0.
		typenum = 10;
		asn = 4;
	}
	
	public void InfoReset(){
	}
	
	/// <summary>
	/// ファイルの読み込み
	/// </summary>
	/// <returns>
	/// The bytes.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	static byte[] LoadBytes(string path)
	{
		// FileMode.Open requires the file to exist; reading uses the stream length, so the whole
		// file comes back in one array.
		FileStream fs = new FileStream(path, FileMode.Open);
		BinaryReader bin = new BinaryReader(fs);
		byte[] bytes = bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		return bytes;
	}
	
	private static Texture2D LoadTexture2D(string folder_name, string file_name)
	{
		// Resolves two folders above the data path. For example, ("recallimage","Mode_CG") becomes
		// …/GameMaterial/recallimage/Mode_CG.png.
		string path = Application.dataPath +"/../../GameMaterial/"+folder_name+"/"+file_name+".png";
		if (loaded.ContainsKey(path)) {
			return loaded[path];
		}
		Texture2D texture = new Texture2D(0,0);
		// LoadImage resizes the 0x0 texture to the PNG's own dimensions, which the draw calls use
		// as button sizes.
		texture.LoadImage(LoadBytes (path));
		loaded[path] = texture;
		
		return texture;
	}
	
	static void LoadSceneConfig () { // Sceneの名前
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.dataPath +"/../../GameMaterial/recallimage/SceneSet");
		try{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8)) {
				//テキストの分割処理(改行ごと)
				char[] split = {'\r', '\n'};
				// Splitting on both '\r' and '\n' with empty entries removed handles CRLF and LF
				// files and drops blank lines. If the file is missing, texts keeps its previous
				// value.
				texts = sr.ReadToEnd().Split(split, StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch(FileNotFoundException) { // ファイルが無かった場合の処理
			Debug.Log("ファイルが無いためレッツアンコンフォタブです。");
		}
	}
	
	static void LoadSceneData () { // 既読Sceneの呼び出し
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.dataPath +"/../../GameMaterial/SaveData/DidScene");	// データクリアチェック用
		try{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8)) {
				//テキストの分割処理(改行ごと)
				char[] split = {'\r', '\n'};
				figtexts = sr.ReadToEnd().Split(split, StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch(FileNotFoundException) { // ファイルが無かった場合の処理
			// An empty array means no scene counts as seen, so count stays 0 and every slot shows
			// "hide".
			figtexts = new string[0];	// 既読Sceneなし
			Debug.Log("ファイルが無いためレッツアンコンフォタブです。");
		}
	}
	
	private void SoundNameRead () {	// bgm名前取得
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.dataPath +"/../../GameMaterial/system/bgm");	// SoundName_Data
		try{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8)) {
				//テキストの分割処理(改行ごと)
				char[] split = {'\r', '\n'};
				soundname = sr.ReadToEnd().Split(split, StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch(FileNotFoundException) { // ファイルが無かった場合の処理
			Debug.Log("ファイルが無いため、名前を読み込めませんでした。");
		}
		
		string[] str;
        char[] splitbgm = { ' ','=' };
		// Takes the second non-empty line, splits it on spaces and '=', and keeps the second
		// token. For example, a line of the form "key = value" gives bgmname "value".
		str = soundname[1].Split(splitbgm, StringSplitOptions.RemoveEmptyEntries);
		bgmname = str[1];
	}

}
