/*
 * Plays a scripted story sequence drawn with Unity's immediate-mode GUI: background cards with a
 * title, character portraits in three emotions, speech bubbles, an explanation band, treasure
 * images, a white flash and a back button that asks whether to quit. LoadRes has to finish before
 * anything draws or takes input; it fills the texture arrays from asset bundles fetched through
 * assetbundle_manager and sets isLoaded last. Callers chain the public coroutines, and each one
 * sets the shared step and startTime, then waits about as long as its animation runs. DrawGUI is
 * public and is not an OnGUI hook, so it has to be called every GUI pass; it turns step and the
 * elapsed time into alpha or position, and puts step back to STEP_NONE when an animation ends. A
 * static counter keeps one instance alive across level loads until DestroyStoryObj resets it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorial_teller : MonoBehaviour
{
	/// <summary>
	/// Character constants count from 1, while the portrait arrays are CHAR_MAX (5) slots long and
	/// are indexed directly by idx; slot i holds the textures named (i+1)_1, (i+1)_2 and (i+1)_3.
	/// </summary>
	public static int Johnson		= 1;
	public static int Alvarez		= 2;
	public static int Willis		= 3;
	public static int Yang			= 4;
	public static int CHAR_MAX		= 5;
	
	/// <summary>
	/// Background indices; BACK_MAX (14) sizes backs and backNames, which are filled from
	/// back_0..back_13 and name_0..name_13, so any index from 0 to 13 is valid in ShowBG and
	/// FadeInBG.
	/// </summary>
	public static int PRESS_ROOM		= 1;
	public static int OMEGA_RETURN		= 2;
	public static int DONUTS_SHOP		= 3;
	public static int BAG_SHOP		= 4;
	public static int RESTAURANT		= 5;
	public static int ACCIDENT_Anderson	= 6;
	public static int ACCIDENT_OMEGA	= 7;
	public static int HOSPITAL		= 8;
	public static int STADIUM		= 9;
	public static int BLACK_OFFICE		= 10;
	public static int HIGHLANDER		= 11;
	public static int DEPARTMENT		= 12;
	public static int PRESS_REPORTER	= 13;
	public static int BACK_MAX		= 14;
	
	/// <summary>
	/// Emotion codes choose between charNormals, charAngrys and charCrys in the FadeIn, SlideIn and
	/// Overlap coroutines; any other value skips the character animation, but the talk bubble and
	/// the wait still happen.
	/// </summary>
	public static int EMOT_NORMAL		= 0;
	public static int EMOT_ANGRY		= 1;
	public static int EMOT_CRY		= 2;
	
	/// <summary>
	/// TREASURE_MAX (4) sizes treasures, which is loaded from treasure_0..treasure_3, so
	/// FadeInTreasure accepts 0 to 3.
	/// </summary>
	public static int TREASURE_DONUT	= 1;
	public static int TREASURE_ROOKIES	= 2;
	public static int TREASURE_BLACKS	= 3;
	public static int TREASURE_MAX		= 4;
	
	/// <summary>
	/// Only one animation state is active at a time: every coroutine below overwrites step and
	/// startTime, so starting a new one cuts short whatever DrawGUI was still animating.
	/// </summary>
	public static int STEP_NONE		= 0;
	public static int STEP_FADEIN_NAME	= 1;
	public static int STEP_OVERLAP_BG	= 2;
	public static int STEP_FADEOUT_BG	= 3;
	public static int STEP_SHOW_EXPLAIN	= 4;
	public static int STEP_HIDE_EXPLAIN	= 5;
	public static int STEP_FADEIN_CHAR	= 6;
	public static int STEP_FADEOUT_CHAR	= 7;
	public static int STEP_SLIDEIN_CHAR	= 8;
	public static int STEP_SLIDEOUT_CHAR	= 9;
	public static int STEP_OVERLAP_CHAR	= 10;
	public static int STEP_FADEIN_TREASURE	= 11;
	public static int STEP_FADEOUT_TREASURE	= 12;
	public static int STEP_SHOW_FIREWORKS	= 13;
	
	/// <summary>
	/// Static, so it counts across scene loads: the first teller raises it and survives, and any
	/// later one sees it above zero and destroys itself in Awake.
	/// </summary>
	private static int storyAwakeCount;
	
	Texture2D black;
	Texture2D white;
	Texture2D[] backs;
	Texture2D[] backNames;
	Texture2D[] treasures;
	Texture2D[] charNormals;
	Texture2D[] charAngrys;
	Texture2D[] charCrys;
	Texture2D[] talks;
	Texture2D[] fireworks;
	Font fontSmall;
	Font fontBig;
	Texture2D btBack;
	Texture2D btBackPr;
	Texture2D btBackEff;
	Rect rcBack;
	/// <summary>
	/// Below zero means the back button is drawn in its normal image; Update stamps the press time
	/// here and DrawGUI puts it back to -1 after 1/8 second.
	/// </summary>
	float effStartTime = -1;
	/// <summary>
	/// These three public statics have no initialiser here, so they hold 0 until something assigns
	/// them.
	/// </summary>
	public static int Anderson;
	public static int LOCKER_ROOM;
	public static int TREASURE_LOSER;

	/// <summary>
	/// Reference time for whichever step is active; each animation's alpha or lerp factor is
	/// (Time.time - startTime) times a rate.
	/// </summary>
	float startTime;
	/// <summary>
	/// Starts at 0, which turns off the flash branch in DrawGUI; ShowFlashEffect stores the current
	/// time, and DrawGUI sets -1 when the flash has faded out.
	/// </summary>
	float whiteTime;
	bool isShow;
	string explainMsg;
	GUIStyle explainStyle;
	int step;
	
	Texture2D curBG;
	Texture2D curName;
	Texture2D curChar;
	Texture2D overlapChar;
	Texture2D curTreasure;
	Vector2 adjustPos;
	Rect nameRc;
	float wt;
	int charDir;
	
	/// <summary>
	/// charRc is where a portrait rests, slideRc is the off-screen point a slide starts from and
	/// returns to, curRc is the moving rectangle during a slide, and overlapRc is the incoming
	/// portrait during a crossfade; a negative width draws the texture mirrored, extending left
	/// from x.
	/// </summary>
	Rect charRc;
	Rect slideRc;
	Rect curRc;
	Rect overlapRc;
	Rect treasureRc;
	
	Texture2D curTalk;
	Rect talkRc;
	Rect talkMsgRc;
	string talkMsg;
	GUIStyle talkStyle;
	GUIStyle talkStyleL;
	
	string storyName;
	string beginScene;
	string endScene;
	string curScene;
	string directScene;
	string nextStoryName;

	int loadedEpRes;
	int loadedChRes;
	bool isLoaded;
	/// <summary>
	/// Picks the slower alpha rates in the OVERLAP_BG and FADEOUT_BG branches of DrawGUI; cleared
	/// when an OVERLAP_BG fade completes or when FadeInBG or ShowBG start a fast one.
	/// </summary>
	bool isSlow;
	/// <summary>
	/// Size multipliers applied to every card, portrait and treasure together with wt; for example
	/// a 200 px wide texture with wt 1, fs 1.25 and ss 1 is drawn 250 px wide.
	/// </summary>
	float fs = 1.25f, ss = 1;

	public int heightStory;					// FOR LETTERBOX (1024x768)
	public int widthStory;					// FOR LETTERBOX (1024x768)
	public game_info gi;
	public play_sound sfx;
	tutorial_dlg_tip scDlgTip;
	tutorial_goal_trip scGoalTrip;
	assetbundle_manager abm;
	AssetBundle abEp;
	AssetBundle abTip;
	AssetBundle abTalk;
	string loadedResName;

	// For Letterbox..
	Vector3 vec3Pos = Vector3.zero;
	/// <summary>
	/// Position and rotation stay at zero and identity, so SetGUIMatrix only changes the scale held
	/// in vec3Screen.
	/// </summary>
	Quaternion q = Quaternion.identity;
	Vector3 vec3Screen;

	/// <summary>
	/// Keeps a single teller: the first instance is marked DontDestroyOnLoad and counted, and any
	/// instance created while the count is above zero removes its own GameObject immediately.
	/// </summary>
	void Awake() {
		if(storyAwakeCount > 0) {
			DestroyImmediate(gameObject);
		} else {
			storyAwakeCount++;
			DontDestroyOnLoad(this);
			isLoaded = false;
		}
	}

	/// <summary>
	/// Takes game_info, font_list and assetbundle_manager from the GameInfo object and play_sound
	/// from SFX, so both objects have to exist when this runs.
	/// </summary>
	void Start() {
		gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		font_list scFont = GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list;
		abm = GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)) as assetbundle_manager;
		sfx = GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
		gi.lastLevelName = Application.loadedLevelName;
		wt = gi.GetScale();

		// On a letterbox setup wider than 1024 px, everything is laid out in a fixed 1024x768
		// space that SetGUIMatrix later scales to the screen; otherwise the layout uses the raw
		// size reported by game_info.
		if( gi.IsLetterBox() && Screen.width > 1024 ) {
			widthStory = 1024;
			heightStory = 768;
		} else {
			widthStory = gi.widthRaw;
			heightStory = gi.heightRaw;
		}
		explainStyle = new GUIStyle();
		explainStyle.alignment = TextAnchor.MiddleCenter;
		explainStyle.normal.textColor = new Color(1, 1, 1);
		explainStyle.wordWrap = true;
		// Font thresholds by story height: 768 gives font24 for both the explanation and the talk
		// styles, 480 gives font24 and font16, and 320 or less gives font16 and font12.
		explainStyle.font = (heightStory>320) ? scFont.font24 : scFont.font16;

		talkStyle = new GUIStyle();
		talkStyle.alignment = TextAnchor.MiddleCenter;
		talkStyle.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
		talkStyle.wordWrap = true;
		talkStyle.font = (heightStory>320) ? ((heightStory>=720) ? scFont.font24 : scFont.font16) : scFont.font12;

		// Both tip components live on this same GameObject, so they survive scene loads along with
		// the teller.
		scDlgTip = gameObject.AddComponent(typeof(tutorial_dlg_tip)) as tutorial_dlg_tip;
		scGoalTrip = gameObject.AddComponent(typeof(tutorial_goal_trip)) as tutorial_goal_trip;
		
		//for debug..
		Debug.Log(" heightStory =" + heightStory );
	}
	
	/// <summary>
	/// Forces a reload of the last resource name, bypassing the same-name shortcut in LoadRes, and
	/// re-fetches every texture currently on screen.
	/// </summary>
	public IEnumerator ReloadRes() {
		yield return StartCoroutine(LoadRes(loadedResName, true));
	}

	public string GetLoadedResName() {
		return loadedResName;
	}

	public IEnumerator LoadRes(string fn) {
		yield return StartCoroutine(LoadRes(fn, false));
	}

	/// <summary>
	/// Repeats the lookups, letterbox size and style setup from Start, so these are current when
	/// the load begins.
	/// </summary>
	public IEnumerator LoadRes(string resName, bool isReload) {
		gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		font_list scFont = GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list;
		abm = GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)) as assetbundle_manager;
		sfx = GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
		
		gi.lastLevelName = Application.loadedLevelName;
		wt = gi.GetScale();
		
		
		if( gi.IsLetterBox() && Screen.width > 1024 ) {
			widthStory = 1024;
			heightStory = 768;
		} else {
			widthStory = gi.widthRaw;
			heightStory = gi.heightRaw;
		}
		
		explainStyle = new GUIStyle();
		explainStyle.alignment = TextAnchor.MiddleCenter;
		explainStyle.normal.textColor = new Color(1, 1, 1);
		explainStyle.wordWrap = true;
		explainStyle.font = (heightStory > 320) ? scFont.font24 : scFont.font16;
		
		talkStyle = new GUIStyle();
		talkStyle.alignment = TextAnchor.MiddleCenter;
		talkStyle.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
		talkStyle.wordWrap = true;
		talkStyle.font = (heightStory > 320) ? ((heightStory >= 720) ? scFont.font24 : scFont.font16) : scFont.font12;
		
		// The tip components are added only on a fresh load; a reload reuses the ones already
		// attached.
		if( !isReload ) {
			scDlgTip = gameObject.AddComponent(typeof(tutorial_dlg_tip)) as tutorial_dlg_tip;
			scGoalTrip = gameObject.AddComponent(typeof(tutorial_goal_trip)) as tutorial_goal_trip;
		}

		Debug.Log(" heightStory =" + heightStory);

		// When the same resource is already loaded and this is not a reload, the method returns
		// here without showing the loading dialog or touching any bundle.
		if( isLoaded && !isReload && loadedResName == resName ) {
			yield break;
		}
		// unload asset ---------------------

		if( abEp ) {
			abm.UnloadAsset(abEp, false);
			abEp = null;
			System.GC.Collect();
		}
		
		// The loading dialog stays up across every yield below and is hidden only at the very end,
		// next to isLoaded.
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_LOADING_EPISODE));
		
		// UI resource
		if( !black ) { 
			black = (Texture2D)Resources.Load("gui/black");
			white = (Texture2D)Resources.Load("gui/white");
			btBack = (Texture2D)Resources.Load("gui/Btn_Close_no", typeof(Texture2D));
			btBackPr = (Texture2D)Resources.Load("gui/Btn_Close_pr", typeof(Texture2D));
			btBackEff = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
			rcBack = new Rect(widthStory - heightStory * 0.1f, heightStory * 0.02f, heightStory * 0.08f, heightStory * 0.08f);
		}
		
		// common resources...
		if( isReload || talks == null || talks.Length < 1 ) {
			string abName = gi.GetAssetBundlePath() + "story_talk.ab";
			yield return abm.StartCoroutine( abm.LoadAsset(abName) );
			abTalk = abm.GetAssetObj(abName);
			
			talks = new Texture2D[6];
			for(int i=0; i<talks.Length; i++) 
				talks[i] = (Texture2D)abTalk.Load("talk_" + i, typeof(Texture2D));	
			
			// Swaps the bubble on screen for the freshly loaded texture of the same name, so a
			// reload keeps showing the same bubble.
			if( isReload && curTalk ) curTalk = (Texture2D)abTalk.Load(curTalk.name, typeof(Texture2D));
			
			// Unless game_info asks to keep assets, the talk bundle is handed back to abm right
			// after its textures are pulled into talks.
			if( !gi.IsKeepAsset() ) {
				abm.UnloadAsset(abTalk, false);
				abTalk = null;
			}
		}
		// Episode/Chapter resource...
		
		loadedEpRes = gi.selectedEpisode;
		loadedChRes = gi.selectedChapter;
		
		// The episode bundle path is the bundle directory plus the requested name; loadedResName
		// is recorded before the fetch, so the same-name shortcut compares against it next time.
		string path = gi.GetAssetBundlePath() + resName;
		loadedResName = resName;
		
		yield return abm.StartCoroutine( abm.LoadAsset(path) );
		abEp = abm.GetAssetObj(path);
		
		if( backs != null && backs.Length != 0 ) {
			for(int i=0; i<backs.Length; i++) {
				backs[i] = null;
				backNames[i] = null;
			}
			backs = null;
			backNames = null;
		}
		
		
		// Slot i takes back_i and name_i, so a background and its title card always share one
		// index.
		backs = new Texture2D[BACK_MAX];
		backNames = new Texture2D[backs.Length];
		for(int i=0; i<backs.Length; i++) {
			backs[i] = (Texture2D)abEp.Load("back_" + i, typeof(Texture2D));
			backNames[i] = (Texture2D)abEp.Load("name_" + i, typeof(Texture2D));
		}
		
		// treasures
		if( treasures != null && treasures.Length != 0 ) treasures = null;
		treasures = new Texture2D[TREASURE_MAX];
		for(int i=0; i<treasures.Length; i++) treasures[i] = (Texture2D)abEp.Load("treasure_" + i, typeof(Texture2D));
		
		// fireworks
		if( fireworks != null && fireworks.Length != 0 ) fireworks = null;
		fireworks = new Texture2D[4];
		for(int i=0; i<fireworks.Length; i++) fireworks[i] = (Texture2D)abEp.Load("fireworks_" + i, typeof(Texture2D));;
		
		// characters..
		if( charNormals != null && charNormals.Length != 0 ) {
			charNormals = null;
			charAngrys = null;
			charCrys = null;
		}
		charNormals = new Texture2D[CHAR_MAX];
		charAngrys = new Texture2D[charNormals.Length];
		charCrys = new Texture2D[charNormals.Length];
		// j is one more than the slot, so slot 0 loads 1_1, 1_2 and 1_3 for the normal, angry and
		// crying portraits.
		for(int i=0; i<charNormals.Length; i++) {
			int j = i+1;
			charNormals[i] = (Texture2D)abEp.Load(j + "_1", typeof(Texture2D));
			charAngrys[i] = (Texture2D)abEp.Load(j + "_2", typeof(Texture2D));
			charCrys[i] = (Texture2D)abEp.Load(j + "_3", typeof(Texture2D));
		}
		
		// The tip bundle is fetched again on every load; the dialog tip gets both the episode and
		// tip bundles, and the goal tip gets only the tip bundle.
		if( abTip ) abm.UnloadAsset(abTip, false);
		string abNameTip = gi.GetAssetBundlePath() + "ui_tip.ab";
		yield return abm.StartCoroutine( abm.LoadAsset(abNameTip) );
		abTip = abm.GetAssetObj(abNameTip);
		scDlgTip.LoadRes(abEp, abTip);
		if( !scGoalTrip )
			scGoalTrip.LoadRes(abTip);
		else if( abTip ) {
			// On a fresh load the goal tip is hidden after its textures load; on a reload its
			// visibility is left as it was.
			scGoalTrip.LoadRes(abTip);
			if( !isReload ) scGoalTrip.HideGoalTip();
		}
		

		// References on screen still point at textures from the earlier bundle, so each one is
		// re-fetched by name to keep the current picture.
		if( isReload ) {
			if( curBG ) curBG = (Texture2D)abEp.Load(curBG.name, typeof(Texture2D));
			if( curName ) curName = (Texture2D)abEp.Load(curName.name, typeof(Texture2D));
			if( curChar ) curChar = (Texture2D)abEp.Load(curChar.name, typeof(Texture2D));
			if( overlapChar ) overlapChar = (Texture2D)abEp.Load(overlapChar.name, typeof(Texture2D));
			if( curTreasure ) curTreasure = (Texture2D)abEp.Load(curTreasure.name, typeof(Texture2D));
		}

		// With asset keeping off, both bundles are handed back here; the arrays and cur fields
		// keep the textures already pulled out.
		if( !gi.IsKeepAsset() ) {
			abm.UnloadAsset(abEp, false);
			abEp = null;
			abm.UnloadAsset(abTip, false);
			abTip = null;
		}
				
		// isLoaded goes true only after every array is filled, so Update and DrawGUI skip their
		// work for the whole load.
		gi.thisObj.SendMessage("HideDlgLoading");
		isLoaded = true;
	}

	/// <summary>
	/// Hands back every bundle still held, hides both tips and clears the text, talk, character and
	/// background; isLoaded false makes the next LoadRes fetch again even for the same name.
	/// </summary>
	public void UnloadResources() {
		if( abEp ) {
			abm.UnloadAsset(abEp, false);
			abEp = null;
		}
		if( abTalk ) {
			abm.UnloadAsset(abTalk, false);
			abTalk = null;
		}
		if( abTip ) {
			abm.UnloadAsset(abTip, false);
			abTip = null;
		}
		if( scGoalTrip ) scGoalTrip.HideGoalTip();
		if( scDlgTip ) scDlgTip.HideDlgTip();
		
		explainMsg = null;
		step = STEP_NONE;
		curTalk = null;
		curChar = null;
		curBG = null;
		isLoaded = false;
	}
	
	/// <summary>
	/// Scales the raw pointer position into story space, e.g. with widthRaw 2048 and widthStory
	/// 1024 a raw x of 2000 becomes 1000, so it can be compared with rcBack.
	/// </summary>
	public Vector2 GetMousePos() {
		Vector2 p = gi.GetMousePosRaw();
		p.x = (p.x * (widthStory / System.Convert.ToSingle(gi.widthRaw)));
		p.y = (p.y * (heightStory / System.Convert.ToSingle(gi.heightRaw)));

		return p;
	}
	
	/// <summary>
	/// Input is read only while loaded, shown and allowed by game_info; either Escape or a click
	/// inside the back button plays the button sound, starts the pressed-image timer and asks about
	/// exiting.
	/// </summary>
	void Update() {
		if( !isLoaded || !isShow || !gi.isInputAvail) return;
		
		if( Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonDown(0) && rcBack.Contains(GetMousePos())) ) {
			sfx.Play(play_sound.SFX_BUTTON_03);
			effStartTime = Time.time;
			SendMessage("AskExit");
		}
	}
	
	/// <summary>
	/// Skips everything when the game controller is already closing, shows the pause dialog, then
	/// waits while gi.isInputAvail is false before reading gi.dlgChoiceNum.
	/// </summary>
	public IEnumerator AskExit() {
		game_controller gc = GameObject.FindWithTag("MainCamera").GetComponent(typeof(game_controller)) as game_controller;
		if( gc && gc.isClosing ) yield break;		// 이미 푸시되어 있는 상황!
		
		gi.dlgResume.ShowDlgResume("PAUSE", gi.GetText(gi.TXT_ASK_EXIT));
		
		while( !gi.isInputAvail ) yield return null;

		Debug.Log("gi.dlgChoiceNum = " + gi.dlgChoiceNum );
		
		// Only choice 1 sets isClosing and fades out toward story_exit; any other choice leaves
		// the story running.
		if( gi.dlgChoiceNum == 1 ) {
			if( gc ) gc.isClosing = true;
			Camera.main.SendMessage("StartFadeOut", "story_exit");
		}
	}
	
	public bool IsLoaded() {
		return isLoaded;
	}
	
	public bool IsShow() {
		return isShow;
	}
		
	/// <summary>
	/// Episodes 0 to 2 map to prefixes 01 to 03 and chapter n to n+1, e.g. episode 1, chapter 3
	/// sends SCENE_02_04_01; episode 0 covers six chapters, the others seven, and any other pair
	/// sends nothing.
	/// </summary>
	public void StartStoryScene() {			// for restart of current story.. - 인게임 중에 다시 할 때..
		if( GetTrip() ) GetTrip().HideGoalTip();
		int ep = gi.selectedEpisode;
		if( ep == 0 ) {
			int ch = gi.selectedChapter;
			if( ch == 0 ) SendMessage("SCENE_01_01_01");
			else if( ch == 1 ) SendMessage("SCENE_01_02_01");
			else if( ch == 2 ) SendMessage("SCENE_01_03_01");
			else if( ch == 3 ) SendMessage("SCENE_01_04_01");
			else if( ch == 4 ) SendMessage("SCENE_01_05_01");
			else if( ch == 5 ) SendMessage("SCENE_01_06_01");
		} else if( ep == 1 ) {
			int ch = gi.selectedChapter;
			if( ch == 0 ) SendMessage("SCENE_02_01_01");
			else if( ch == 1 ) SendMessage("SCENE_02_02_01");
			else if( ch == 2 ) SendMessage("SCENE_02_03_01");
			else if( ch == 3 ) SendMessage("SCENE_02_04_01");
			else if( ch == 4 ) SendMessage("SCENE_02_05_01");
			else if( ch == 5 ) SendMessage("SCENE_02_06_01");
			else if( ch == 6 ) SendMessage("SCENE_02_07_01");
		} else if( ep == 2 ) {
			int ch = gi.selectedChapter;
			if( ch == 0 ) SendMessage("SCENE_03_01_01");
			else if( ch == 1 ) SendMessage("SCENE_03_02_01");
			else if( ch == 2 ) SendMessage("SCENE_03_03_01");
			else if( ch == 3 ) SendMessage("SCENE_03_04_01");
			else if( ch == 4 ) SendMessage("SCENE_03_05_01");
			else if( ch == 5 ) SendMessage("SCENE_03_06_01");
			else if( ch == 6 ) SendMessage("SCENE_03_07_01");
		}
	}
	
	
	// begin, end story_name.. for lecture
	public void SetStory(string n) {
		// Only stored here.
		storyName = n;
	}
	
	public void SetNextStory(string n) {
		nextStoryName = n;
	}
	
	public void SetBeginScene(string sceneName) {
		beginScene = sceneName;
	}
	
	public void SetEndScene(string sceneName) {
		endScene = sceneName;
	}
	
	public void SetCurScene(string sceneName) {
		curScene = sceneName;
	}
	
	public string GetCurScene() {
		return curScene;
	}
	
	public void SetDirectScene(string sceneName) {
		directScene = sceneName;
	}
	
	public string GetDirectScene() {
		return directScene;
	}
	
	/// <summary>
	/// An empty or unset begin scene skips the story and tells the main camera to start the game
	/// straight away.
	/// </summary>
	public void ShowStoryBeginning() {
		if( beginScene != null && beginScene.Length > 0 ) SendMessage(beginScene);
		else Camera.main.SendMessage("StartGame");
	}
	
	public void ShowStoryEnding(int winLevel) {
		// The win level is handed to the end-scene method as its single argument.
		SendMessage(endScene, winLevel);
	}
	
	public void GoNextStory() {
		// The teller survives the level load through DontDestroyOnLoad, so it can set the next
		// story and start its beginning right after the call.
		Application.LoadLevel("Story");
		SetStory(nextStoryName);
		SendMessage("ShowStoryBeginning");
	}
	
	public void ShowStory() {
		// isShow gates both Update and the story branch of DrawGUI; the tip dialogs still draw
		// while it is false.
		isShow = true;
	}
	
	public void HideStory() {
		// Clearing every displayed texture means the next ShowStory starts from a blank screen
		// instead of the last frame.
		isShow = false;
		curBG = null;
		curName = null;
		curChar = null;
		overlapChar = null;
		curTreasure = null;
	}
	
	/// <summary>
	/// Resets the single-instance count before removing the Story object, so a later teller's Awake
	/// runs its setup again and later scenes find no Story object.
	/// </summary>
	public void DestroyStoryObj() {
		storyAwakeCount = 0;
		// SendMessage runs UnloadResources synchronously, so the bundles are handed back before
		// the object is destroyed.
		SendMessage("UnloadResources");
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Holds the calling coroutine until the tip dialog reports it is closed.
	/// </summary>
	public IEnumerator ShowDlgTip(string sn) {
		scDlgTip.ShowDlgTip(sn);
			
		while( scDlgTip.IsShow() )
			yield return null;
	}
	
	public tutorial_goal_trip GetTrip() {
		return scGoalTrip;
	}
	
	/// <summary>
	/// The new scale only affects rectangles computed after the call; portraits and cards already
	/// placed keep their size.
	/// </summary>
	public void SetSecondScale(float s) {
		ss = s;
	}
	
	public float GetSecondScale() {
		return ss;
	}
	
	
	//////////////////////////////////////////////////////////////////////////
	// Common Story Operation..
	//////////////////////////////////////////////////////////////////////////
	
	// FadeIn Char > Talk..
	public IEnumerator FadeIn(int charIdx, int emot, int chatType, string msg, float t) 
	{
		// Fades the portrait in centred, then shows the lower-left bubble from TalkLeft6.
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(FadeInChar(charIdx));
		else if( emot == EMOT_ANGRY )
		yield return StartCoroutine(FadeInCharAngry(charIdx));
		else if( emot == EMOT_CRY ) yield return StartCoroutine(FadeInCharCry(charIdx));

		TalkLeft6(msg);

		// A time under 0.1 s waits for a tap with no limit; otherwise the talk stays for t seconds
		// or until a tap, e.g. t = 2 ends after two seconds at most.
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		// Only the bubble is removed; the portrait stays until another character call or a
		// fade-out replaces it.
		ClearTalk();
	}
	
	/// <summary>
	/// The portrait enters on the left and the bubble comes from the TalkRight set, so it sits
	/// opposite the speaker; a chatType outside 0 to 6 shows no bubble but the wait still happens.
	/// </summary>
	public IEnumerator FadeInLeft(int charIdx, int emot, int chatType, string msg, float t) 
	{
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(FadeInCharLeft(charIdx));
		else if( emot == EMOT_ANGRY )
		yield return StartCoroutine(FadeInCharAngryLeft(charIdx));
		else if( emot == EMOT_CRY ) 
		yield return StartCoroutine(FadeInCharCryLeft(charIdx));
		
		switch(chatType) {
		case 0: TalkRight0(msg); break;
		case 1: TalkRight1(msg); break;
		case 2: TalkRight2(msg); break;
		case 3: TalkRight3(msg); break;
		case 4: TalkRight4(msg); break;
		case 5: TalkRight5(msg); break;
		case 6: TalkRight6(msg); break;
		}
		
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		ClearTalk();
	}
	
	/// <summary>
	/// Mirror of FadeInLeft: the portrait is flipped at the right edge and the bubble comes from
	/// the TalkLeft set.
	/// </summary>
	public IEnumerator FadeInRight(int charIdx, int emot, int chatType, string msg, float t) 
	{
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(FadeInCharRight(charIdx));
		else if( emot == EMOT_ANGRY )
		yield return StartCoroutine(FadeInCharAngryRight(charIdx));
		else if( emot == EMOT_CRY ) 
		yield return StartCoroutine(FadeInCharCryRight(charIdx));
		
		switch(chatType) {
		case 0: TalkLeft0(msg); break;
		case 1: TalkLeft1(msg); break;
		case 2: TalkLeft2(msg); break;
		case 3: TalkLeft3(msg); break;
		case 4: TalkLeft4(msg); break;
		case 5: TalkLeft5(msg); break;
		case 6: TalkLeft6(msg); break;
		}
		
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		ClearTalk();
	}
	
	/// <summary>
	/// Crossfades the portrait on screen into a new one on the left; unlike the fade and slide
	/// variants, chatType 7 is accepted here for the wide bubble.
	/// </summary>
	public IEnumerator OverlapLeft(int charIdx, int emot, int chatType, string msg, float t) 
	{
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(OverlapCharLeft(charIdx));
		else if( emot == EMOT_ANGRY )
		yield return StartCoroutine(OverlapCharAngryLeft(charIdx));
		else if( emot == EMOT_CRY ) yield return StartCoroutine(OverlapCharCryLeft(charIdx));
		
		switch(chatType) {
		case 0: TalkRight0(msg); break;
		case 1: TalkRight1(msg); break;
		case 2: TalkRight2(msg); break;
		case 3: TalkRight3(msg); break;
		case 4: TalkRight4(msg); break;
		case 5: TalkRight5(msg); break;
		case 6: TalkRight6(msg); break;
		case 7: TalkRight7(msg); break;
		}
		
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		ClearTalk();
	}
	
	/// <summary>
	/// Right-side crossfade; chatType 7 chooses the wide TalkLeft7 bubble.
	/// </summary>
	public IEnumerator OverlapRight(int charIdx, int emot, int chatType, string msg, float t) {
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(OverlapCharRight(charIdx));
		else if( emot == EMOT_ANGRY ) 
		yield return StartCoroutine(OverlapCharAngryRight(charIdx));
		else if( emot == EMOT_CRY ) yield return StartCoroutine(OverlapCharCryRight(charIdx));
		
		switch(chatType) {
		case 0: TalkLeft0(msg); break;
		case 1: TalkLeft1(msg); break;
		case 2: TalkLeft2(msg); break;
		case 3: TalkLeft3(msg); break;
		case 4: TalkLeft4(msg); break;
		case 5: TalkLeft5(msg); break;
		case 6: TalkLeft6(msg); break;
		case 7: TalkLeft7(msg); break;
		}
		
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		ClearTalk();
	}
	
	/// <summary>
	/// Slides the portrait in from off-screen left and places the bubble on the right.
	/// </summary>
	public IEnumerator SlideInLeft(int charIdx, int emot, int chatType, string msg, float t) 
	{
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(SlideInCharLeft(charIdx));
		else if( emot == EMOT_ANGRY ) 
		yield return StartCoroutine(SlideInCharAngryLeft(charIdx));
		else if( emot == EMOT_CRY ) yield return StartCoroutine(SlideInCharCryLeft(charIdx));
		
		switch(chatType) {
		case 0: TalkRight0(msg); break;
		case 1: TalkRight1(msg); break;
		case 2: TalkRight2(msg); break;
		case 3: TalkRight3(msg); break;
		case 4: TalkRight4(msg); break;
		case 5: TalkRight5(msg); break;
		case 6: TalkRight6(msg); break;
		}
		
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		ClearTalk();
	}
	
	/// <summary>
	/// Slides the mirrored portrait in from off-screen right and places the bubble on the left.
	/// </summary>
	public IEnumerator SlideInRight(int charIdx, int emot, int chatType, string msg, float t) {
		if( emot == EMOT_NORMAL ) 
		yield return StartCoroutine(SlideInCharRight(charIdx));
		else if( emot == EMOT_ANGRY )
		yield return StartCoroutine(SlideInCharAngryRight(charIdx));
		else if( emot == EMOT_CRY ) yield return StartCoroutine(SlideInCharCryRight(charIdx));
		
		switch(chatType) {
		case 0: TalkLeft0(msg); break;
		case 1: TalkLeft1(msg); break;
		case 2: TalkLeft2(msg); break;
		case 3: TalkLeft3(msg); break;
		case 4: TalkLeft4(msg); break;
		case 5: TalkLeft5(msg); break;
		case 6: TalkLeft6(msg); break;
		}
		
		if( t < 0.1f ) yield return StartCoroutine(WaitForTouch());
		else yield return StartCoroutine(WaitSecondsOrTouch(t));
		
		ClearTalk();
	}
	
	public void ShowFlashEffect() {
		// DrawGUI fades a white full-screen overlay from alpha 0.9 to 0 over one second starting
		// now.
		whiteTime = Time.time;
	}
	
	/// <summary>
	/// Shows the title card on black: it fades in at rate 1.5 (about 0.67 s), holds for 0.5 s plus
	/// up to 1 s or a tap, then the background fades in over it at rate 3, about 1/3 s.
	/// </summary>
	public IEnumerator ShowBG(int idx) {
		startTime = Time.time;
		step = STEP_FADEIN_NAME;
		curBG = backs[idx];
		curName = backNames[idx];
		// The card is centred; e.g. a 400x100 card with wt 1, fs 1.25 and ss 1 becomes 500x125 at
		// (262, 321.5) in a 1024x768 story.
		nameRc = new Rect(widthStory/2-curName.width * wt*fs*ss/2, heightStory/2-curName.height * wt*fs*ss/2, curName.width*wt*fs*ss, curName.height*wt*fs*ss);
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(WaitSecondsOrTouch(1));
		
		// Close..
		startTime = Time.time;
		step = STEP_OVERLAP_BG;
		isSlow = false;
		yield return new WaitForSeconds(0.5f);
	}
	
	public IEnumerator ShowBGSlow(int idx) {
		startTime = Time.time;
		step = STEP_FADEIN_NAME;
		curBG = backs[idx];
		curName = backNames[idx];
		nameRc = new Rect(widthStory/2-curName.width*wt*fs*ss/2, heightStory/2-curName.height*wt*fs*ss/2, curName.width*wt*fs*ss, curName.height*wt*fs*ss);
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(WaitSecondsOrTouch(1));
		
		// Close..
		startTime = Time.time;
		step = STEP_OVERLAP_BG;
		isSlow = true;
		// The slow overlap rate of 0.5 takes 2 s to reach full alpha, so the 2 s wait ends with
		// the fade.
		yield return new WaitForSeconds(2f);	
	}
	
	public IEnumerator HideBG() {
		// The fast fade-out rate of 4 takes 0.25 s, inside the 0.3 s wait; when it ends DrawGUI
		// clears curBG.
		step = STEP_FADEOUT_BG;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator HideBGSlow() {
		step = STEP_FADEOUT_BG;
		startTime = Time.time;
		// The slow fade-out rate of 0.8 takes 1.25 s, inside the 1.5 s wait.
		isSlow = true;
		yield return new WaitForSeconds(1.5f);
	}
	
	public IEnumerator FadeInBG(int idx) {
		startTime = Time.time;
		curBG = backs[idx];
		step = STEP_OVERLAP_BG;
		isSlow = false;
		// With curName null, DrawBGName returns before drawing its black backing, so the new
		// background fades in over whatever is already there.
		curName = null;		
		
		yield return new WaitForSeconds(0.5f);
	}
	
	public IEnumerator FadeInBGSlow(int idx) {
		while( step == STEP_FADEOUT_BG ) yield return null;
		
		startTime = Time.time;
		curBG = backs[idx];
		step = STEP_OVERLAP_BG;
		isSlow = true;
		curName = null;		
		
		while( step == STEP_OVERLAP_BG ) yield return null;
	}	
	
	public IEnumerator Explain(string msg) {
		// Fades the band in at rate 3 over about 1/3 s; afterwards DrawGUI keeps drawing it at
		// full alpha as long as explainMsg is non-empty.
		step = STEP_SHOW_EXPLAIN;
		explainMsg = msg;		
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator HideExplain() {
		// Fades out at rate 4 over 0.25 s, after which DrawGUI clears explainMsg.
		step = STEP_HIDE_EXPLAIN;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}
	
	public bool IsEpCh(int ep, int ch) {
		// Episode and chapter are zero-based, the same numbering StartStoryScene uses.
		return (gi.selectedEpisode == ep && gi.selectedChapter == ch);
	}
	
	public IEnumerator FadeInTreasure(int idx) {
		step = STEP_FADEIN_TREASURE;
		startTime = Time.time;
		curTreasure = treasures[idx];
		// Centred on both axes; the fade-in rate of 2 needs 0.5 s, so the 0.3 s wait returns
		// before the treasure is fully opaque.
		treasureRc = new Rect((widthStory - curTreasure.width * wt*fs*ss)*0.5f, (heightStory - curTreasure.height * wt*fs*ss)*0.5f, curTreasure.width * wt*fs*ss, curTreasure.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeOutTreasure() {
		step = STEP_FADEOUT_TREASURE;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInChar(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		// Centred horizontally with its bottom edge 7% of the height above the screen bottom, on
		// top of the black bar; e.g. a 200x400 portrait scaled to 250x500 in 1024x768 sits at
		// (387, 214.24).
		charRc = new Rect((widthStory-curChar.width * wt*fs*ss)*0.5f, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt * fs * ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInCharLeft(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		// Same vertical placement, flush with the left edge.
		charRc = new Rect(0, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInCharRight(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		// x at the right edge with a negative width draws the portrait mirrored and flush right.
		charRc = new Rect(widthStory, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Same centred layout as FadeInChar, taken from the angry array.
	/// </summary>
	public IEnumerator FadeInCharAngry(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect((widthStory-curChar.width * wt*fs*ss)*0.5f, heightStory - curChar.height * wt * fs * ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInCharAngryLeft(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(0, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInCharAngryRight(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(widthStory, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Same centred layout as FadeInChar, taken from the crying array.
	/// </summary>
	public IEnumerator FadeInCharCry(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect((widthStory-curChar.width*wt*fs*ss)*0.5f, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);	
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInCharCryLeft(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(0, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeInCharCryRight(int idx) {
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(widthStory, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator FadeOutChar() {
		// Fades at rate 4 over 0.25 s; DrawGUI then clears curChar.
		step = STEP_FADEOUT_CHAR;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// The start point is one portrait width left of the screen; DrawGUI lerps curRc toward charRc
	/// and slideRc is kept as the exit point for SlideOutChar.
	/// </summary>
	public IEnumerator SlideInCharLeft(int idx) {
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		charRc = new Rect(0, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		slideRc = curRc = new Rect(-curChar.width * wt*fs*ss, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// The start at widthStory plus the width, with a negative width, puts the mirrored portrait
	/// just beyond the right edge.
	/// </summary>
	public IEnumerator SlideInCharRight(int idx) {
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		charRc = new Rect(widthStory, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		slideRc = curRc = new Rect(widthStory+curChar.width*wt*fs*ss, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);	
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator SlideInCharAngryLeft(int idx) {
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(0, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		slideRc = curRc = new Rect(-curChar.width * wt*fs*ss, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator SlideInCharAngryRight(int idx) {
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(widthStory, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		slideRc = curRc = new Rect(widthStory+curChar.width*wt*fs*ss, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);	
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator SlideInCharCryLeft(int idx) {
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(0, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		slideRc = curRc = new Rect(-curChar.width * wt*fs*ss, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator SlideInCharCryRight(int idx) {
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(widthStory, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);
		slideRc = curRc = new Rect(widthStory+curChar.width*wt*fs*ss, heightStory - curChar.height * wt*fs*ss - heightStory*0.07f, -curChar.width * wt*fs*ss, curChar.height * wt*fs*ss);	
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator SlideOutChar() {
		// Moves the portrait back to slideRc, the start point stored by the latest SlideIn call,
		// at rate 4 over 0.25 s, then clears curChar.
		step = STEP_SLIDEOUT_CHAR;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// DrawGUI fades this portrait in while the current one fades out, both at rate 4, then
	/// promotes it to curChar and charRc.
	/// </summary>
	public IEnumerator OverlapCharLeft(int idx) {
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charNormals[idx];
		overlapRc = new Rect(0, heightStory - overlapChar.height * wt*fs*ss - heightStory*0.07f, overlapChar.width * wt*fs*ss, overlapChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator OverlapCharRight(int idx) {
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charNormals[idx];
		overlapRc = new Rect(widthStory, heightStory - overlapChar.height * wt*fs*ss - heightStory*0.07f, -overlapChar.width * wt*fs*ss, overlapChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator OverlapCharAngryLeft(int idx) {
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charAngrys[idx];
		overlapRc = new Rect(0, heightStory - overlapChar.height * wt*fs*ss - heightStory*0.07f, overlapChar.width * wt*fs*ss, overlapChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator OverlapCharAngryRight(int idx) {
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charAngrys[idx];
		overlapRc = new Rect(widthStory, heightStory - overlapChar.height * wt*fs*ss - heightStory*0.07f, -overlapChar.width * wt*fs*ss, overlapChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator OverlapCharCryLeft(int idx) {
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charCrys[idx];
		overlapRc = new Rect(0, heightStory - overlapChar.height * wt*fs*ss - heightStory*0.07f, overlapChar.width * wt*fs*ss, overlapChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	public IEnumerator OverlapCharCryRight(int idx) {
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charCrys[idx];
		overlapRc = new Rect(widthStory, heightStory - overlapChar.height * wt*fs*ss - heightStory*0.07f, -overlapChar.width * wt*fs*ss, overlapChar.height * wt*fs*ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Bubble and text area in story fractions; at 1024x768 the bubble is (0, 76.8, 358.4, 307.2)
	/// and the text (10.24, 99.84, 245.76, 268.8).
	/// </summary>
	public void TalkLeft0(string msg) {
		curTalk = talks[0];
		talkRc = new Rect(0, heightStory*0.1f, widthStory*0.35f, heightStory*0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory*0.01f, heightStory*0.13f, widthStory*0.24f, heightStory*0.35f);
	}

	/// <summary>
	/// The same bubble mirrored, spanning 665.6 to 1024 at 1024 px wide; the text box starts at 768
	/// and is not mirrored.
	/// </summary>
	public void TalkRight0(string msg) {
		curTalk = talks[0];
		talkRc = new Rect(widthStory, heightStory*0.1f, -(widthStory*0.35f), heightStory*0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory*0.75f, heightStory*0.13f, widthStory*0.24f, heightStory*0.35f);
	}

	public void TalkLeft1(string msg) {
		curTalk = talks[1];
		talkRc = new Rect(widthStory * 0.1f, heightStory * 0.15f, widthStory * 0.45f, heightStory * 0.3f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.15f, heightStory * 0.2f, widthStory * 0.3f, heightStory * 0.2f);
	}

	public void TalkRight1(string msg) {
		curTalk = talks[1];
		talkRc = new Rect(widthStory * 0.9f, heightStory * 0.15f, -widthStory*0.45f, heightStory * 0.3f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.55f, heightStory * 0.2f, widthStory * 0.3f, heightStory * 0.2f);
	}

	public void TalkLeft2(string msg) {
		curTalk = talks[2];
		talkRc = new Rect(widthStory * 0.1f, heightStory * 0.15f, widthStory * 0.4f, heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.15f, heightStory * 0.125f, widthStory * 0.3f, heightStory * 0.4f);
	}

	public void TalkRight2(string msg) {
		curTalk = talks[2];
		talkRc = new Rect(widthStory * 0.9f, heightStory * 0.15f, -widthStory*0.4f, heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.55f, heightStory * 0.125f, widthStory * 0.3f, heightStory * 0.4f);
	}

	public void TalkLeft3(string msg) {
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.05f, heightStory * 0.20f, widthStory * 0.5f, heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.125f, heightStory * 0.26f, widthStory * 0.3f, heightStory * 0.50f);
	}

	public void TalkRight3(string msg) {
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.95f, heightStory * 0.20f, -widthStory*0.5f, heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.575f, heightStory * 0.26f, widthStory * 0.3f, heightStory * 0.50f);
	}

	public void TalkLeft4(string msg) {
		curTalk = talks[4];
		talkRc = new Rect(widthStory*0.2f, heightStory*0.4f, widthStory*0.4f, heightStory*0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory*0.25f, heightStory * 0.515f, widthStory * 0.3f, heightStory * 0.30f);
	}

	public void TalkRight4(string msg) {
		curTalk = talks[4];
		talkRc = new Rect(widthStory * 0.8f, heightStory * 0.4f, -widthStory*0.4f, heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.45f, heightStory * 0.515f, widthStory * 0.3f, heightStory * 0.30f);
	}

	public void TalkLeft5(string msg) {
		curTalk = talks[5];
		talkRc = new Rect(widthStory * 0.15f, heightStory * 0.30f, widthStory * 0.4f, heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.2f, heightStory * 0.415f, widthStory * 0.28f, heightStory * 0.22f);
	}

	public void TalkRight5(string msg) {
		curTalk = talks[5];
		talkRc = new Rect(widthStory * 0.85f, heightStory * 0.30f, -widthStory*0.4f, heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.52f, heightStory * 0.415f, widthStory * 0.28f, heightStory * 0.22f);
	}

	/// <summary>
	/// Reuses bubble texture 4, placed lower and further left than TalkLeft4.
	/// </summary>
	public void TalkLeft6(string msg) {
		curTalk = talks[4];
		talkRc = new Rect(widthStory*0.05f, heightStory*0.5f, widthStory*0.4f, heightStory*0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory*0.1f, heightStory*0.58f, widthStory*0.3f, heightStory*0.3f);
	}

	public void TalkRight6(string msg) {
		curTalk = talks[4];
		talkRc = new Rect(widthStory*0.95f, heightStory*0.5f, -widthStory*0.4f, heightStory*0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory*0.6f, heightStory*0.58f, widthStory*0.3f, heightStory*0.3f);
	}

	/// <summary>
	/// Reuses bubble texture 3 with a wider box than TalkLeft3.
	/// </summary>
	public void TalkLeft7(string msg) {
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.05f, heightStory * 0.20f, widthStory * 0.6f, heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.15f, heightStory * 0.20f, widthStory * 0.35f, heightStory * 0.6f);
	}

	public void TalkRight7(string msg) {
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.95f, heightStory * 0.20f, -widthStory*0.6f, heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.50f, heightStory * 0.20f, widthStory * 0.35f, heightStory * 0.6f);
	}
	
	public void ClearTalk() {
		curTalk = null;
	}
	
	/// <summary>
	/// Moves adjustPos through four 0.03 s offsets and then back to zero; the y offset uses integer
	/// halving, e.g. rng 5 gives (5,2), (-5,-2), (5,2), (-5,-2).
	/// </summary>
	public IEnumerator ShakeCamera(int rng) {
		adjustPos.x = rng;
		adjustPos.y = rng/2;
		yield return new WaitForSeconds(0.03f);
		
		adjustPos.x -= rng*2;
		adjustPos.y -= rng;
		yield return new WaitForSeconds(0.03f);
		
		adjustPos.x = rng;
		adjustPos.y = rng/2;
		yield return new WaitForSeconds(0.03f);
		
		adjustPos.x -= rng*2;
		adjustPos.y -= rng;
		yield return new WaitForSeconds(0.03f);
		
		adjustPos.x = 0;
		adjustPos.y = 0;
	}
	
	/// <summary>
	/// A t of zero or less returns at once; otherwise t drops by each frame's deltaTime, and a tap
	/// yields one more frame before returning so the next wait does not read the same press.
	/// </summary>
	public IEnumerator WaitSecondsOrTouch(float t) {
		while( t > 0 ) {
			if( gi.isInputAvail && Input.GetMouseButtonDown(0) ) {
				yield return null;
				break;
			}
			yield return null;
			t -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Waits without limit for a tap while input is allowed, with the same extra frame after the
	/// press as WaitSecondsOrTouch.
	/// </summary>
	public IEnumerator WaitForTouch() {
		while(true) {
			if( gi.isInputAvail && Input.GetMouseButtonDown(0) ) {
				yield return null;
				break;
			}
			
			yield return null;
		}
	}
	
	public void DrawExplain(float a) {
		// A band 25% of the height tall starting at 70% of the height, drawn black at half alpha,
		// with the message on top at alpha a.
		Rect rc = new Rect(0, heightStory * 0.7f, widthStory, heightStory*0.25f);
		float px = 0.5f;
		Color c0 = GUI.color;
		c0.a = px;
		GUI.color = c0;
		GUI.DrawTexture(rc, black);
		float py = a;
		Color c1 = GUI.color;
		c1.a = py;
		GUI.color = c1;
		// Leaves GUI.color alpha at a; DrawGUI puts it back to 1 before the letterbox bars.
		GUI.Label(rc, explainMsg, explainStyle);
	}
	
	public void DrawBGName(float a) {
		// Without a title card there is no black backing either, which is how FadeInBG skips both.
		if( !curName ) return;
		GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory), black);
		float px = a;
		Color c0 = GUI.color;
		c0.a = px;
		GUI.color = c0;
		GUI.DrawTexture(nameRc, curName);
		int py = 1;
		Color c1 = GUI.color;
		c1.a = py;
		GUI.color = c1;
	}
	
	public void DrawTreasure() {
		if( !curTreasure ) return;
		float a = 1;
		// Fades in at rate 2 over 0.5 s and out at rate 4 over 0.25 s; when another step takes
		// over mid-fade the treasure simply draws at full alpha.
		if( step == STEP_FADEIN_TREASURE ) {
			a = (Time.time - startTime)*2;
			if( a >= 1 ) {
				step = STEP_NONE;
				a = 1;
			}
		} else if( step == STEP_FADEOUT_TREASURE ) {
			a = 1-(Time.time - startTime)*4;
			if( a < 0 ) {
				step = STEP_NONE;
				curTreasure = null;
				return;
			}
		}
		float px = a;
		Color c0 = GUI.color;
		c0.a = px;
		GUI.color = c0;
		GUI.DrawTexture(treasureRc, curTreasure);
		float py = 1;
		Color c1 = GUI.color;
		c1.a = py;
		GUI.color = c1;
		
	}

	public void SetGUIMatrix() {
		// Applies only in letterbox mode on screens wider than 1024 px, the same case in which
		// Start fixes the story to 1024x768.
		if( !gi.IsLetterBox() ) return;
		if( Screen.width <= 1024 ) return;
		// Per-axis scale from 1024x768 story space to the screen, e.g. 2048x1536 gives 2 and 2,
		// and 1920x1080 gives 1.875 and 1.40625.
		vec3Screen.x = System.Convert.ToSingle(Screen.width) / 1024;
		vec3Screen.y = System.Convert.ToSingle(Screen.height) / 768;
		vec3Screen.z = 1;
		GUI.matrix = Matrix4x4.TRS(vec3Pos, q, vec3Screen);
	}

	public void SetGUIMatrixRestore() {
		// Same condition as SetGUIMatrix, so the two always pair up.
		if( !gi.IsLetterBox() ) return;
		if( Screen.width <= 1024 ) return;
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1) );
	}
	
	
	//////////////////////////////////////////////////////////////////////////
	// Drawing ..
	//////////////////////////////////////////////////////////////////////////
	public void DrawGUI() {
		// The dialog tip takes priority, then the goal tip, and the story draws only when neither
		// is open and isShow is true.
		if( !isLoaded ) return;
		if( scDlgTip.IsShow() )
			scDlgTip.DrawGUI();				// draw limited tip..
		else if( scGoalTrip.IsShow() )
			scGoalTrip.DrawGUI();			// draw trip to guide..
		else {
			if( !isShow ) return;
			// Replaces game_info's GUI matrix with this teller's own for the story pass, and
			// restores it at the end.
			gi.SetGUIMatrixRestore();
			SetGUIMatrix();

			float a;
			// The title card holds at full alpha once a passes 1; step stays FADEIN_NAME until
			// ShowBG moves it on.
			if( step == STEP_FADEIN_NAME ) {		// In
				a = (Time.time - startTime)*1.5f;
				if( a > 1 ) a = 1;
				DrawBGName(a);
			} else if( step == STEP_OVERLAP_BG ) {
				// The background fades in over the title card, at rate 0.5 when slow and 3
				// otherwise.
				DrawBGName(1);
				if( isSlow )
					a = (Time.time - startTime)*0.5f;
				else
					a = (Time.time - startTime)*3;
				if( a > 1 ) {
					step = STEP_NONE;
					isSlow = false;
					a = 1;
				}
				
				Color c0 = GUI.color;
				float pc = a;
				c0.a = pc;
				GUI.color = c0;
				// Scales the background to the full story width and centres it vertically, e.g. a
				// 512x384 image in 1024x768 gives px 2, height 768 and y 0.
				float px = widthStory/System.Convert.ToSingle(curBG.width);
				GUI.DrawTexture(new Rect(0, heightStory*0.5f-curBG.height*px*0.5f, widthStory, curBG.height*px), curBG); //나와 확장
				Color c1 = GUI.color;
				float py = 1;
				c1.a = py;
				GUI.color = c1;				
			} else if( step == STEP_FADEOUT_BG ) {
				// Fades out at rate 0.8 when slow and 4 otherwise; once alpha goes below zero the
				// background is dropped and nothing draws this frame.
				if( isSlow ) a = 1-(Time.time - startTime)*0.8f;
				else a = 1-(Time.time - startTime)*4;
				if( a < 0 ) {
					step = STEP_NONE;
					curBG = null;
					a = 0;
				} else {
					
					Color c0 = GUI.color;
					float pd = a;
					c0.a = pd;
					GUI.color = c0;
					float px = widthStory/System.Convert.ToSingle(curBG.width);
					GUI.DrawTexture(new Rect(0, heightStory*0.5f-curBG.height*px*0.5f, widthStory, curBG.height*px), curBG); //나와 확장
					Color c1 = GUI.color;
					float pe = 1;
				
					c1.a = pe;
					GUI.color = c1;
				}
			} else {
				// With no background animation running, a background that is still set is drawn at
				// full alpha.
				if( curBG ) {
					float px = widthStory/System.Convert.ToSingle(curBG.width);
					GUI.DrawTexture(new Rect(0, heightStory*0.5f-curBG.height*px*0.5f, widthStory, curBG.height*px), curBG); //나와 확장
				}
			}
			
			// Portrait fade-in at rate 3, complete in about 1/3 s.
			if( step == STEP_FADEIN_CHAR ) {		// In
				a = (Time.time - startTime)*3;
				if( a > 1 ) {
					a = 1;
					step = STEP_NONE;
				}
				Color c0 = GUI.color;
				float pf = a;
				c0.a = pf;
				GUI.color = c0;
				GUI.DrawTexture(charRc, curChar);
				Color c1 = GUI.color;
				int px = 1;
				c1.a = px;
				GUI.color = c1;
			} else if( step == STEP_FADEOUT_CHAR ) {
				a = 1-(Time.time - startTime)*4;
				if( a < 0 ) {
					step = STEP_NONE;
					curChar = null;
				} else {
					Color c0 = GUI.color;
					float pg = a;
					c0.a = pg;
					GUI.color = c0;
					GUI.DrawTexture(charRc, curChar);
					Color c1 = GUI.color;
					int ph = 1;
					c1.a = ph;
					GUI.color = c1;
				}
			} else if( step == STEP_SLIDEIN_CHAR ) {
				// Mathf.Lerp clamps its factor to 1, so after 1/3 s curRc.x equals charRc.x
				// exactly and the exact comparison ends the slide.
				curRc.x = Mathf.Lerp(curRc.x, charRc.x, (Time.time - startTime)*3);
				if( curRc.x == charRc.x ) step = STEP_NONE;
				GUI.DrawTexture(curRc, curChar);
			} else if( step == STEP_SLIDEOUT_CHAR ) {
				// At rate 4 the exit point is reached after 0.25 s; on that frame the portrait is
				// cleared and not drawn.
				curRc.x = Mathf.Lerp(curRc.x, slideRc.x, (Time.time - startTime)*4);
				if( curRc.x == slideRc.x ) {
					curChar = null;
					step = STEP_NONE;
				} else GUI.DrawTexture(curRc, curChar);
			} else if( step == STEP_OVERLAP_CHAR ) {
				// Crossfade: the incoming portrait uses a and the outgoing one 1 - a at rate 4;
				// after 0.25 s the incoming portrait and rectangle replace the current ones.
				a = (Time.time - startTime)*4;
				if( a > 1 ) a = 1;
				
				Color c0 = GUI.color;
				float pi = a;
				c0.a = pi;
				GUI.color = c0;
				GUI.DrawTexture(overlapRc, overlapChar);
				
				a = 1-(Time.time - startTime)*4;
				if( a < 0 ) {
					step = STEP_NONE;
					curChar = overlapChar;
					charRc = overlapRc;
				} else {
					Color c1 = GUI.color;
					float pj = a;
					c1.a = pj;
					GUI.color = c1;
					GUI.DrawTexture(charRc, curChar);
					Color c2 = GUI.color;
					int pk = 1;
					c2.a = pk;
					GUI.color = c2;
				}
			} else if( curChar ) GUI.DrawTexture(charRc, curChar);
			
			DrawTreasure();
			
			// The bubble is drawn above the portraits and the treasure, with its message in the
			// talk style.
			if( curTalk ) {
				GUI.DrawTexture(talkRc, curTalk);
				GUI.Label(talkMsgRc, talkMsg, talkStyle);
			}
			
			if( step == STEP_SHOW_EXPLAIN ) {
				a = (Time.time - startTime)*3;
				if( a > 1 ) {
					a = 1;
					step = STEP_NONE;
				}
				DrawExplain(a);
			} else if( step == STEP_HIDE_EXPLAIN ) {
				a = 1-(Time.time - startTime)*4;
				if( a < 0 ) {
					step = STEP_NONE;
					explainMsg = null;
				} else 
				DrawExplain(a);
			} else if( explainMsg != null && explainMsg.Length > 0 )
				DrawExplain(1);
			
			// The flash alpha runs from 0.9 to 0 over one second; at zero whiteTime goes to -1,
			// and the earlier alpha is restored afterwards.
			if( whiteTime > 0 ) {
				float px = GUI.color.a;
				a = Mathf.Lerp(0.9f, 0, Time.time - whiteTime);
				Color c0 = GUI.color;
				float pa1 = a;
				c0.a = pa1;
				GUI.color = c0;
				GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory), white);
				if( GUI.color.a == 0 ) whiteTime = -1;
				float py = px;
				Color c1 = GUI.color;
				c1.a = py;
				GUI.color = c1;
			}
			
			//=================================
			int pb1 = 1;
			// Alpha goes back to 1 so the bars and button are always opaque whatever the layers
			// above left behind.
			Color c3 = GUI.color;
			c3.a = pb1;
			GUI.color = c3;
			
			// Black bars 7% of the height at top and bottom, e.g. 53.76 px at 768, the same margin
			// the portraits sit above.
			GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory*0.07f), black);
			GUI.DrawTexture(new Rect(0, heightStory - heightStory*0.07f, widthStory, heightStory*0.07f), black);

			// The pressed image shows while hh lerps from 1 to 2 at rate 8; it reaches 2 after
			// 0.125 s and the button returns to normal.
			if( effStartTime < 0 ) GUI.DrawTexture(rcBack, btBack);
			else {			
				GUI.DrawTexture(rcBack, btBackPr);
				float hh = Mathf.Lerp(1, 2, (Time.time - effStartTime)*8);
			 	if( hh == 2 ) effStartTime = -1;
			}
			
			// Restores the identity matrix and then game_info's own, the reverse of the swap at
			// the start of the story pass.
			SetGUIMatrixRestore();
			gi.SetGUIMatrix();
		}
	}
}
