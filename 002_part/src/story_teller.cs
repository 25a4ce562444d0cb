/*
 * Runs scripted story scenes on a GUI canvas and keeps a single copy of itself alive across level
 * loads. LoadRes pulls background, name-card, character, treasure, firework and speech-bubble
 * textures out of asset bundles, and LoadRes must complete before anything is drawn. Scene methods
 * are called by name through SendMessage and chain the coroutines here. Each coroutine sets the
 * shared step and startTime fields and picks the current textures and rects. DrawGUI reads that
 * state every GUI pass, computes alphas or positions from Time.time - startTime, and returns step
 * to STEP_NONE once an animation has finished. Tip, result and goal-trip dialogs are added as
 * sibling components and take over drawing whenever one of them is showing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class story_teller : MonoBehaviour
{
	/// <summary>
	/// Neither field has an initializer, so both hold the int default of 0; nothing in this class
	/// assigns them.
	/// </summary>
	public static int Anderson;	// 선임(키 큰 사람)
	public static int LOCKER_ROOM;	// 스타디움 상대 라커룸.
	
	/// <summary>
	/// These codes select charNormals, charAngrys or charCrys in the FadeIn, Slide and Overlap
	/// wrappers. Any other value skips the character animation, but the speech bubble is still
	/// shown.
	/// </summary>
	public static int EMOT_NORMAL = 0;	// 평상시
	public static int EMOT_ANGRY = 1;	// 화남
	public static int EMOT_CRY = 2;		// 슬픔
	
	/// <summary>
	/// These are indices into treasures, which LoadRes sizes to TREASURE_MAX (4) and fills from
	/// "treasure_0" to "treasure_3". TREASURE_LOSER has no initializer, so it is 0, the one slot
	/// the other constants leave unnamed.
	/// </summary>
	public static int TREASURE_DONUT = 1;
	public static int TREASURE_ROOKIES = 2;
	public static int TREASURE_BLACKS = 3;
	public static int TREASURE_LOSER;
	public static int TREASURE_MAX = 4;

	/// <summary>
	/// These ids index charNormals, charAngrys and charCrys, all sized to CHAR_MAX (12). LoadRes
	/// fills slot i from the bundle entries named (i+1)+"_1", "_2" and "_3", so slot 0 holds "1_1"
	/// and slot VICTOR (1) holds "2_1".
	/// </summary>
	public static int VICTOR = 1;	// 주인공
	public static int WINDY = 2;	// 해설자
	public static int SUNNY = 3;	// 경찰.
	public static int BLACK = 4;	// chief
	public static int TWELVE = 5;	// 형사
	public static int OMEGA = 6;
	public static int ACE = 7;	// 마개.
	public static int YANG = 8;	// 기자.
	public static int CELIANA = 9;	// 자격증 갯수쯤 되는 남자
	public static int LUNA = 10;	// 본부장.
	public static int VICTORY1 = 11;
	public static int CHAR_MAX = 12;

	/// <summary>
	/// These are indices into backs and backNames, which LoadRes fills from "back_N" and "name_N"
	/// for N = 0 to BACK_MAX-1 (14). Slot 0 is loaded as well, though no constant here names it.
	/// </summary>
	public static int PRESS_ROOM = 1;
	public static int OMEGA_RETURN = 2;	// 오메가가 귀국한 공항 화면
	public static int DONUTS_SHOP = 3;
	public static int BAG_SHOP = 4;
	public static int RESTAURANT = 5;
	public static int ACCIDENT_Anderson = 6;
	public static int ACCIDENT_OMEGA = 7;
	public static int HOSPITAL = 8;
	public static int STADIUM = 9;
	public static int BLACK_OFFICE = 10;
	public static int HIGHLANDER = 11;
	public static int DEPARTMENT = 12;
	public static int PRESS_REPORTER = 13;	// 기자실
	public static int OMEGA_STADIUM = 14;	// 오메가 스타디움
	public static int BACK_MAX = 15;

	// ShowMsg 메시지 슬롯.
	public static int MSG_MAIN = 0;
	public static int MSG_YOU_WIN = 1;
	public static int MSG_RP = 2;

	/// <summary>
	/// Only one animation runs at a time because every coroutine writes this single step value. A
	/// new call replaces the running fade, and DrawGUI's background, character and explain branches
	/// all test the same field. FadeInBGSlow and ShowFireworks wait until DrawGUI resets step, so
	/// they only return once the drawing code moves on.
	/// </summary>
	public static int STEP_NONE = 0;
	public static int STEP_FADEIN_NAME = 1;
	public static int STEP_OVERLAP_BG = 2;
	public static int STEP_FADEOUT_BG = 3;
	public static int STEP_SHOW_EXPLAIN = 4;
	public static int STEP_HIDE_EXPLAIN = 5;
	public static int STEP_FADEIN_CHAR = 6;
	public static int STEP_FADEOUT_CHAR = 7;
	public static int STEP_SLIDEIN_CHAR = 8;
	public static int STEP_SLIDEOUT_CHAR = 9;
	public static int STEP_OVERLAP_CHAR = 10;
	public static int STEP_FADEIN_TREASURE = 11;
	public static int STEP_FADEOUT_TREASURE = 12;
	public static int STEP_SHOW_FIREWORKS = 13;

	/// <summary>
	/// This static count is shared by every instance. Awake destroys any new story object while the
	/// count is above 0, and DestroyStoryObj sets it back to 0.
	/// </summary>
	static int storyAwakeCount = 0;

	// GUI Objects.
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
	/// A value of -1 means the close button is idle. Update stores the press time here, and DrawGUI
	/// then shows the pressed image and returns this to -1 after 1/8 second.
	/// </summary>
	float effStartTime = -1;

	float startTime = 0;
	/// <summary>
	/// A value above 0 starts the white flash. DrawGUI fades it from 0.9 to 0 over one second and
	/// then stores -1, so the starting 0 draws nothing.
	/// </summary>
	float whiteTime = 0;
	bool isShow = false;
	string explainMsg = null;
	GUIStyle explainStyle;
	int step;
	Texture2D curBG;
	Texture2D curName;
	Texture2D curChar;
	Texture2D overlapChar;
	Texture2D curTreasure;
	/// <summary>
	/// ShakeCamera writes these offsets and sets them back to zero at its end.
	/// </summary>
	Vector2 adjustPos;
	Rect nameRc;
	/// <summary>
	/// Scale from gi.GetScale(), read once in Start. Every sprite size is multiplied by wt * fs *
	/// ss.
	/// </summary>
	float wt;
	int charDir;
	/// <summary>
	/// charRc is where a character rests, slideRc is its off-screen position for slides, and curRc
	/// is the rect that moves during a slide. Right-hand variants start at x = widthStory with a
	/// negative width, so the rect spans leftward from the right edge.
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
	Texture2D waveChar;		// LoopCharWave 중인 캐릭터
	Rect waveRc;
	float waveStartTime;
	Texture2D[] boatSprs;	// Boat 챕터 타이틀 (왼쪽, 가운데, 오른쪽)
	bool isBorder = false;	// 스토리를 숨겨도 위아래 띠를 그린다
	/// <summary>
	/// Three message slots, matching MSG_MAIN, MSG_YOU_WIN and MSG_RP. ShowMsg fills them,
	/// ExpandMsgOut clears them, and DrawExtra draws any slot that is not null.
	/// </summary>
	string[] msgs = new string[3];

	// 게임 제어 변수.
	string storyName;
	string beginScene;
	string endScene;
	string curScene;
	string directScene;
	string nextStoryName;
	/// <summary>
	/// Episode and chapter that were selected on gi when LoadRes last ran; -1 until then.
	/// </summary>
	int loadedEpRes = -1;
	int loadedChRes = -1;
	/// <summary>
	/// Update and DrawGUI do nothing while this is false. It becomes true only as the last step of
	/// LoadRes, and Awake and UnloadResources clear it.
	/// </summary>
	bool isLoaded = false;
	bool isSlow = false;
	/// <summary>
	/// fs is a fixed extra sprite scale, and ss is the scale set through SetSecondScale. For
	/// example, a 200 px wide texture with wt 1 and ss 1 is drawn 250 px wide.
	/// </summary>
	float fs = 1.25f;
	float ss = 1.0f;

	/// <summary>
	/// Logical canvas size used by every rect. It is 1024x768 in letterbox mode on screens wider
	/// than 1024, and gi's raw size otherwise.
	/// </summary>
	public int heightStory;
	public int widthStory;

	// 부모 클래스 인스턴스.
	public game_info gi;

	// 효과음.
	public play_sound sfx;

	// 자식 클래스 인스턴스.
	story_dlg_tip scDlgTip;
	story_dlg_result scDlgResult;
	story_goal_trip scGoalTrip;

	// 번들 매니저 레퍼런스.
	assetbundle_manager abm;

	// 번들 레퍼런스.
	AssetBundle abEp;
	AssetBundle abTip;
	AssetBundle abTalk;

	string loadedResName;

	/// <summary>
	/// One entry per burst. Entry i also selects the texture fireworks[i], so this array and the
	/// fireworks array must stay the same length (4).
	/// </summary>
	FireworksInfo[] fireworksInfo = new FireworksInfo[4];

	/// <summary>
	/// Reused by SetGUIMatrix so that no new vectors are created on every GUI pass.
	/// </summary>
	Vector3 vec3Pos = Vector3.zero;
	Quaternion q = Quaternion.identity;
	Vector3 vec3Screen;

	/// <summary>
	/// Keeps a single story object. The first instance counts itself and survives level loads, and
	/// any later instance destroys itself immediately.
	/// </summary>
	public virtual void Awake()
	{
		if(storyAwakeCount > 0)
		{
			DestroyImmediate(gameObject);
			return;
		}
		storyAwakeCount++;
		DontDestroyOnLoad(this);
		isLoaded = false;
	}

	// Use this for initialization
	public virtual void Start ()
	{
		// These lookups expect objects named GameInfo and SFX to be present when the story object
		// starts, and they run before any LoadRes call uses gi or abm.
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fl = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		abm = (assetbundle_manager) GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));

		gi.lastLevelName = Application.loadedLevelName;

		// The canvas size chosen next depends on gi's letterbox flag. With letterboxing on a
		// screen wider than 1024, SetGUIMatrix later scales the fixed 1024x768 canvas to the
		// screen; a 2048x1536 screen, for example, gets a scale of 2.
		wt = gi.GetScale();

		// 레터박스 계산.
		if(gi.IsLetterBox() && Screen.width > 1024)
		{
			widthStory = 1024;
			heightStory = 768;
		}
		else
		{
			widthStory = gi.widthRaw;
			heightStory = gi.heightRaw;
		}

		explainStyle = new GUIStyle();
		explainStyle.alignment = TextAnchor.MiddleCenter;
		explainStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		explainStyle.wordWrap = true;
		// Explanation text uses han24 when heightStory is above 320 and han19 otherwise. Talk text
		// uses han24 at 720 or more, han19 from 321 to 719, and han12 at 320 or less, so a height
		// of 480 gives han19.
		explainStyle.font = heightStory > 320 ? fl.han24 : fl.han19;

		talkStyle = new GUIStyle();
		talkStyle.alignment = TextAnchor.MiddleCenter;
		talkStyle.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
		talkStyle.wordWrap = true;
		talkStyle.font = heightStory > 320 ? (heightStory >= 720 ? fl.han24 : fl.han19) : fl.han12;

		Debug.Log(" heightStory =" + heightStory);

	}

	/// <summary>
	/// Forces a reload of the last bundle name. Passing isReload makes LoadRes skip its early exit
	/// and look up the textures currently on screen again by name.
	/// </summary>
	public virtual IEnumerator ReloadRes()
	{
		yield return StartCoroutine(LoadRes(loadedResName, true));
	}

	public virtual string GetLoadedResName() {
		return loadedResName;
	}
	
	/// <summary>
	/// Convenience overload for a normal load. It returns at once when the same bundle is already
	/// loaded.
	/// </summary>
	public virtual IEnumerator LoadRes(string fn)
	{
		yield return StartCoroutine(LoadRes(fn, false));

	}

	/// <summary>
	/// Loads everything the story needs: the GUI textures once, the talk bubbles once (or on
	/// reload), the episode bundle, and the tip bundle for the child dialogs. Each bundle is
	/// released again unless gi asks to keep assets. The loading dialog is shown first and hidden
	/// at the end, and isLoaded is set last so that drawing never starts half-loaded.
	/// </summary>
	public virtual IEnumerator LoadRes(string resName, bool isReload)
	{
		// 이미 로드한 리소스와 resName이 동일한 경우에는 재로딩 하지 않는다.
		if(isLoaded && !isReload && loadedResName == resName)
			yield break;
			
		// 전 에피소드 리소스 언로드.
		if(abEp)
		{
			// The previous episode bundle is released before the loading message appears, and
			// GC.Collect follows so its memory can be reclaimed before the next load.
			abm.UnloadAsset(abEp, false);
			abEp = null;
			System.GC.Collect();
		}

		// 로딩 다이얼로그 보이기.
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_LOADING_EPISODE));
		
		// 레이어가 비어 있으면 파일에 있는 리소스 로드.
		if(!black)
		{
			// The black texture acts as the marker that these Resources textures were already
			// loaded.
			black = (Texture2D) Resources.Load("gui/black");
			white = (Texture2D) Resources.Load("gui/white");
			btBack = (Texture2D) Resources.Load("gui/Btn_Close_no", typeof(Texture2D));
			btBackPr = (Texture2D) Resources.Load("gui/Btn_Close_pr", typeof(Texture2D));
			btBackEff = (Texture2D) Resources.Load("gui/button_effect", typeof(Texture2D));
			// Close button: a square 8% of the height on a side, 2% below the top, leaving a 2%
			// margin on the right. On a 1024x768 canvas it sits at x 947.2, y 15.36 with side
			// 61.44.
			rcBack = new Rect(widthStory-heightStory *0.1f, heightStory *0.02f, heightStory *0.08f, heightStory *0.08f);
		}

		// 캐릭터 초상은 한번만 불러온다.
		if(isReload || talks == null || talks.Length < 1)
		{
			// Six bubble textures, talk_0 to talk_5, are loaded only on the first call or on a
			// reload. TalkLeft/TalkRight index into them.
			string pathTalk = gi.GetAssetBundlePath() + "story_talk.ab";
			yield return abm.StartCoroutine(abm.LoadAsset(pathTalk));
			
			abTalk = abm.GetAssetObj(pathTalk);
			talks = new Texture2D[6];
			for(int i = 0; i < talks.Length; i++) {
				talks[i] = (Texture2D) abTalk.Load("talk_" + i, typeof(Texture2D));
			}
			// On a reload the bubble that is currently showing is swapped for its same-named copy
			// from the freshly loaded bundle.
			if(isReload && curTalk) {
				curTalk = (Texture2D) abTalk.Load(curTalk.name, typeof(Texture2D));
			}
			
			// 에셋 번들 유지 모드 이면, 언로드.
			if(!gi.IsKeepAsset())
			{
				abm.UnloadAsset(abTalk, false);
				abTalk = null;
			}
		}
		
		// Records which episode and chapter these resources were loaded for.
		loadedEpRes = gi.selectedEpisode;
		loadedChRes = gi.selectedChapter;
		
		// 화면 번들 로드.
		string path = gi.GetAssetBundlePath() + resName;
		// Stored before the load so that ReloadRes, FadeInBG(string) and LoadRes's own same-name
		// check all use this bundle name.
		loadedResName = resName;
		yield return abm.StartCoroutine(abm.LoadAsset(path));

		abEp = abm.GetAssetObj(path);
		
		// 배경 이미지.
		if(backs != null && backs.Length > 0)
		{
			// 초기화.
			for(int i = 0; i < backs.Length; i++)
			{
				backs[i] = null;
				backNames[i] = null;
			}
			backs = null;
			backNames = null;
		}

		// Arrays are rebuilt for every load, so a texture missing from the new bundle leaves its
		// slot null and does not keep the previous episode's image.
		backs = new Texture2D[BACK_MAX];
		backNames = new Texture2D[backs.Length];
		for(int i = 0; i < backs.Length; i++)
		{
			backs[i] = (Texture2D) abEp.Load("back_" + i, typeof(Texture2D));
			backNames[i] = (Texture2D) abEp.Load("name_" + i, typeof(Texture2D));
		}
		
		// 트리잽.
		if(treasures != null && treasures.Length > 0)
			treasures = null;
		treasures = new Texture2D[TREASURE_MAX];
		for(int i = 0; i < treasures.Length; i++)
			treasures[i] = (Texture2D) abEp.Load("treasure_" + i, typeof(Texture2D));

		// 폭죽.
		if(fireworks != null && fireworks.Length > 0)
			fireworks = null;
		fireworks = new Texture2D[4];
		for(int i = 0; i < fireworks.Length; i++)
			fireworks[i] = (Texture2D) abEp.Load("fireworks_" + i, typeof(Texture2D));
			
		// 캐릭터.
		if(charNormals != null && charNormals.Length > 0)
		{
			charNormals = null;
			charAngrys = null;
			charCrys = null;
		}
		charNormals = new Texture2D[CHAR_MAX];
		charAngrys = new Texture2D[charNormals.Length];
		charCrys = new Texture2D[charNormals.Length];
		// j always equals i + 1, which produces the one-based entry names; for example i = 0 loads
		// "1_1", "1_2" and "1_3".
		for(int i = 0, j = i + 1; i < charNormals.Length; i++, j = i + 1)
		{
			charNormals[i] = (Texture2D) abEp.Load(j + "_1", typeof(Texture2D));
			charAngrys[i] = (Texture2D) abEp.Load(j + "_2", typeof(Texture2D));
			charCrys[i] = (Texture2D) abEp.Load(j + "_3", typeof(Texture2D));
		}

		// 툴팁 비어 있으면 팁 클래스 생성.
		if(!scDlgTip)
			scDlgTip = (story_dlg_tip) gameObject.AddComponent(typeof(story_dlg_tip));
		
		// TIP 번들 해제.
		if(abTip)
			abm.UnloadAsset(abTip, false);

		// 에셋 번들 로드.
		string pathTip = gi.GetAssetBundlePath() + "ui_tip.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(pathTip));
		
		// GoalTrip 번들 로드.
		abTip = abm.GetAssetObj(pathTip);

		// The tip bundle must be loaded before this call and before scGoalTrip.LoadRes, because
		// both are handed the bundle object.
		scDlgTip.LoadRes(abEp, abTip);

		if(!scGoalTrip)
		{
			// The goal trip is created and fed once. Later loads only refresh its resources, and a
			// non-reload load also switches it back to its small form.
			scGoalTrip = (story_goal_trip) gameObject.AddComponent(typeof(story_goal_trip));
			scGoalTrip.LoadRes(abTip);
		}
		else
		{
			if(abTip)
			{
				scGoalTrip.LoadRes(abTip);
				if(!isReload)
					scGoalTrip.HideGoalTip();
			}
		}

		if(isReload)
		{
			// On a reload, each texture on screen is replaced by the same-named texture from the
			// new bundle, so the scene keeps looking the same.
			if(curBG)
				curBG = (Texture2D) abEp.Load(curBG.name, typeof(Texture2D));
			if(curName)
				curName = (Texture2D) abEp.Load(curName.name, typeof(Texture2D));
			if(curChar)
				curChar = (Texture2D) abEp.Load(curChar.name, typeof(Texture2D));
			if(overlapChar)
				overlapChar = (Texture2D) abEp.Load(overlapChar.name, typeof(Texture2D));
			if(curTreasure)
				curTreasure = (Texture2D) abEp.Load(curTreasure.name, typeof(Texture2D));
		}

		// 에셋 번들 유지 모드 이면, 언로드.
		if(!gi.IsKeepAsset())
		{
			// Unless gi asks to keep assets, both bundles are released right after their textures
			// have been read. abEp is then null, which is why LoadEpTextures loads the bundle
			// again on its own.
			abm.UnloadAsset(abEp, false);
			abEp = null;
			
			abm.UnloadAsset(abTip, false);
			abTip = null;
		}
		
		// 결과창 잘 비어 있으면 생성. 또는 리로딩이면 무조건 생성.
		// 주의: scDlgResult의 리소스는 항상 인게임 번들에 있음. 
		if(isReload || !scDlgResult)
		{
			if(!scDlgResult)
				scDlgResult = (story_dlg_result) gameObject.AddComponent(typeof(story_dlg_result));
			// The result dialog's load is started as a separate coroutine and not awaited, so this
			// method can set isLoaded before that load has finished.
			scDlgResult.StartCoroutine(scDlgResult.LoadRes());
		}

		// 로딩 다이얼로그 제거.
		gi.thisObj.SendMessage("HideDlgLoading");
		
		isLoaded = true;	// LoadRes() 실행 완료.
	}

	/// <summary>
	/// Releases every bundle still held, hides the three child dialogs and clears the scene state.
	/// isLoaded becomes false, so DrawGUI stops drawing until LoadRes runs again.
	/// </summary>
	public virtual void UnloadResources()
	{
		if(abEp)
		{
			abm.UnloadAsset(abEp, false);
			abEp = null;
		}
		if(abTalk)
		{
			abm.UnloadAsset(abTalk, false);
			abTalk = null;
		}
		if(abTip)
		{
			abm.UnloadAsset(abTip, false);
			abTip = null;
		}

		if(scGoalTrip)
			scGoalTrip.HideGoalTip();
		if(scDlgTip)
			scDlgTip.HideDlgTip();
		if(scDlgResult)
			scDlgResult.HideDlgResult();

		explainMsg = null;
		step = STEP_NONE;
		curTalk = null;
		curChar = null;
		curBG = null;
		isLoaded = false;
	}

	/// <summary>
	/// Shows the pause dialog and polls gi.isInputAvail every frame until it is true. A choice of 1
	/// flags the game controller as closing and asks the main camera to fade out with "story_exit".
	/// </summary>
	public virtual IEnumerator AskExit()
	{
		// 로컬 폰 회전으로 게임 재시작이면 팝업 무시.
		game_controller gc = (game_controller) GameObject.FindWithTag("MainCamera").GetComponent(typeof(game_controller));
		// 이미 Closing 중이면 중단.
		if(gc && gc.isClosing)
			yield break;

		gi.dlgResume.ShowDlgResume("PAUSE", gi.GetText(gi.TXT_ASK_GOTO_CHAPTER));
		while(!gi.isInputAvail)
			yield return null;

		Debug.Log("gi.dlgChoiceNum = " + gi.dlgChoiceNum);
		if(gi.dlgChoiceNum == 1)
		{
			// ESC 중에 로컬 폰 회전하는 경우 방지 Flag ON.
			if(gc)
				gc.isClosing = true;

			Camera.main.SendMessage("StartFadeOut", "story_exit");
		}

	}
	
	/// <summary>
	/// Reacts only while the story is loaded, shown and accepting input. Escape or a click inside
	/// rcBack plays the button sound, starts the close-button press effect and runs AskExit. The
	/// click position is first converted to canvas coordinates by GetMousePos.
	/// </summary>
	public virtual void Update()
	{
		if(!isLoaded || !isShow || !gi.isInputAvail)
			return;

		if(Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonDown(0) && rcBack.Contains(GetMousePos())))
		{
			sfx.Play(play_sound.SFX_BUTTON_03);
			effStartTime = Time.time;
			SendMessage("AskExit");
		}
	}

	public virtual bool IsLoaded()
	{
		return isLoaded;
	}

	public virtual bool IsShow()
	{
		return isShow;
	}

	/// <summary>
	/// Picks the first scene method for the selected episode and chapter: episode e and chapter c
	/// map to "SCENE_0(e+1)_0(c+1)_01", so episode 1, chapter 3 sends "SCENE_02_04_01". Episode 0
	/// handles chapters 0 to 5, and episodes 1 and 2 handle 0 to 6. Any other value sends nothing.
	/// </summary>
	public virtual void StartStoryScene()
	{
		// 오메가 공략 Trip Show 작은 타입으로 전환.
		if(GetTrip())
			GetTrip().HideGoalTip();
			
		// 에피소드 별로 챕터의 스타트가 다르므로 switch 문에서 처리할 필요 없음. 
		int ep = gi.selectedEpisode;
		if(ep == 0) {
			int ch = gi.selectedChapter;
			if(ch == 0)
				SendMessage("SCENE_01_01_01");
			else if(ch == 1)
				SendMessage("SCENE_01_02_01");
			else if(ch == 2)
				SendMessage("SCENE_01_03_01");
			else if(ch == 3)
				SendMessage("SCENE_01_04_01");
			else if(ch == 4)
				SendMessage("SCENE_01_05_01");
			else if(ch == 5)
				SendMessage("SCENE_01_06_01");
		}
		else if(ep == 1) {
			int ch = gi.selectedChapter;
			if(ch == 0)
				SendMessage("SCENE_02_01_01");
			else if(ch == 1)
				SendMessage("SCENE_02_02_01");
			else if(ch == 2)
				SendMessage("SCENE_02_03_01");
			else if(ch == 3)
				SendMessage("SCENE_02_04_01");
			else if(ch == 4)
				SendMessage("SCENE_02_05_01");
			else if(ch == 5)
				SendMessage("SCENE_02_06_01");
			else if(ch == 6)
				SendMessage("SCENE_02_07_01");
		}
		else if(ep == 2) {
			int ch = gi.selectedChapter;
			if(ch == 0)
				SendMessage("SCENE_03_01_01");
			else if(ch == 1)
				SendMessage("SCENE_03_02_01");
			else if(ch == 2)
				SendMessage("SCENE_03_03_01");
			else if(ch == 3)
				SendMessage("SCENE_03_04_01");
			else if(ch == 4)
				SendMessage("SCENE_03_05_01");
			else if(ch == 5)
				SendMessage("SCENE_03_06_01");
			else if(ch == 6)
				SendMessage("SCENE_03_07_01");
		}
	}

	public virtual void SetStory(string n)
	{
		storyName = n;
	}

	public virtual void SetNextStory(string n)
	{
		nextStoryName = n;
	}
	
	public virtual void SetBeginScene(string sceneName)
	{
		beginScene = sceneName;
	}
	
	public virtual void SetEndScene(string sceneName)
	{
		endScene = sceneName;
	}
	
	public virtual void SetCurScene(string sceneName)
	{
		curScene = sceneName;
	}
	
	public virtual string GetCurScene()
	{
		return curScene;
	}

	public virtual void SetDirectScene(string sceneName)
	{
		directScene = sceneName;
	}

	public virtual string GetDirectScene()
	{
		return directScene;
	}

	/// <summary>
	/// A null or empty beginScene skips the story and tells the main camera to start the game
	/// directly.
	/// </summary>
	public virtual void ShowStoryBeginning()
	{
		// 초기 화면 표시.
		if(beginScene != null && beginScene.Length > 0)
		{
			SendMessage(beginScene);
		}
		else
		{
			Camera.main.SendMessage("StartGame");
		}
	}

	/// <summary>
	/// The scene method named by endScene receives winLevel as its argument.
	/// </summary>
	public virtual void ShowStoryEnding(int winLevel)
	{
		SendMessage(endScene, winLevel);
	}

	/// <summary>
	/// The story object survives the level load because Awake marked it DontDestroyOnLoad, so the
	/// next story name and its opening scene are set on this same instance.
	/// </summary>
	public virtual void GoNextStory()
	{
		Application.LoadLevel("Story");
		SetStory(nextStoryName);
		SendMessage("ShowStoryBeginning");
	}
	
	public virtual void ShowStory()
	{
		isShow = true;
	}

	/// <summary>
	/// Clears every displayed texture reference, so a later ShowStory starts from an empty screen.
	/// talk, explain and step are left as they are.
	/// </summary>
	public virtual void HideStory()
	{
		isShow = false;

		// 엔딩 스토리에서 ShowResult() 보기전에 일단 초기화 함.
		curBG = null;
		curName = null;
		curChar = null;
		overlapChar = null;
		curTreasure = null;
	}

	public virtual void DestroyStoryObj()
	{
		// The count is reset so that a later story object can pass the single-instance check in
		// Awake; the whole object goes, so that later scenes find that new Story object.
		storyAwakeCount = 0;
		SendMessage("UnloadResources");
		Destroy(gameObject);
	}

	/// <summary>
	/// Returns only after the tip dialog has closed, which lets scene scripts simply yield on it.
	/// </summary>
	public virtual IEnumerator ShowDlgTip(string sn)
	{
		scDlgTip.ShowDlgTip(sn);
		while(scDlgTip.IsShow())
			yield return null;
	}

	public virtual IEnumerator ShowDlgResult(int winLv, string rw)
	{
		scDlgResult.ShowDlgResult(winLv, rw);
		while(scDlgResult.IsShow())
			yield return null;
	}

	public virtual story_goal_trip GetTrip()
	{
		return scGoalTrip;
	}

	public virtual void SetSecondScale(float s)
	{
		ss = s;
	}
	
	public virtual float GetSecondScale()
	{
		return ss;
	}

	/// <summary>
	/// Centred character, with the bubble always placed by TalkLeft6, so chatType is not used here.
	/// A t under 0.1 waits for a tap; otherwise it waits t seconds or until a tap. The bubble is
	/// cleared afterwards, but the character stays on screen.
	/// </summary>
	public virtual IEnumerator FadeIn(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(FadeInChar(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(FadeInCharAngry(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(FadeInCharCry(charIdx));

		TalkLeft6(msg);

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	/// <summary>
	/// The character stands on the left and its bubble on the right. chatType 0 to 6 picks the
	/// bubble shape, and any other value makes no TalkRight call.
	/// </summary>
	public virtual IEnumerator FadeInLeft(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(FadeInCharLeft(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(FadeInCharAngryLeft(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(FadeInCharCryLeft(charIdx));

		switch(chatType)
		{
			case 0: TalkRight0(msg); break;
			case 1: TalkRight1(msg); break;
			case 2: TalkRight2(msg); break;
			case 3: TalkRight3(msg); break;
			case 4: TalkRight4(msg); break;
			case 5: TalkRight5(msg); break;
			case 6: TalkRight6(msg); break;
		}

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	/// <summary>
	/// Mirror of FadeInLeft: the character stands on the right and the bubble comes from the
	/// TalkLeft set.
	/// </summary>
	public virtual IEnumerator FadeInRight(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(FadeInCharRight(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(FadeInCharAngryRight(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(FadeInCharCryRight(charIdx));

		switch(chatType)
		{
			case 0: TalkLeft0(msg); break;
			case 1: TalkLeft1(msg); break;
			case 2: TalkLeft2(msg); break;
			case 3: TalkLeft3(msg); break;
			case 4: TalkLeft4(msg); break;
			case 5: TalkLeft5(msg); break;
			case 6: TalkLeft6(msg); break;
		}

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	/// <summary>
	/// Cross-fades the new character in place of the current one. These overlap wrappers are the
	/// only ones that also accept chatType 7.
	/// </summary>
	public virtual IEnumerator OverlapLeft(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(OverlapCharLeft(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(OverlapCharAngryLeft(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(OverlapCharCryLeft(charIdx));

		switch(chatType)
		{
			case 0: TalkRight0(msg); break;
			case 1: TalkRight1(msg); break;
			case 2: TalkRight2(msg); break;
			case 3: TalkRight3(msg); break;
			case 4: TalkRight4(msg); break;
			case 5: TalkRight5(msg); break;
			case 6: TalkRight6(msg); break;
			case 7: TalkRight7(msg); break;
		}

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	public virtual IEnumerator OverlapRight(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(OverlapCharRight(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(OverlapCharAngryRight(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(OverlapCharCryRight(charIdx));

		switch(chatType)
		{
			case 0: TalkLeft0(msg); break;
			case 1: TalkLeft1(msg); break;
			case 2: TalkLeft2(msg); break;
			case 3: TalkLeft3(msg); break;
			case 4: TalkLeft4(msg); break;
			case 5: TalkLeft5(msg); break;
			case 6: TalkLeft6(msg); break;
			case 7: TalkLeft7(msg); break;
		}

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	/// <summary>
	/// The character slides in from the left edge while the bubble is placed on the right.
	/// </summary>
	public virtual IEnumerator SlideInLeft(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(SlideInCharLeft(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(SlideInCharAngryLeft(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(SlideInCharCryLeft(charIdx));

		switch(chatType)
		{
			case 0: TalkRight0(msg); break;
			case 1: TalkRight1(msg); break;
			case 2: TalkRight2(msg); break;
			case 3: TalkRight3(msg); break;
			case 4: TalkRight4(msg); break;
			case 5: TalkRight5(msg); break;
			case 6: TalkRight6(msg); break;
		}

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	public virtual IEnumerator SlideInRight(int charIdx, int emot, int chatType, string msg, float t = 0f)
	{
		if(emot == EMOT_NORMAL)
			yield return StartCoroutine(SlideInCharRight(charIdx));
		else if(emot == EMOT_ANGRY)
			yield return StartCoroutine(SlideInCharAngryRight(charIdx));
		else if(emot == EMOT_CRY)
			yield return StartCoroutine(SlideInCharCryRight(charIdx));

		switch(chatType)
		{
			case 0: TalkLeft0(msg); break;
			case 1: TalkLeft1(msg); break;
			case 2: TalkLeft2(msg); break;
			case 3: TalkLeft3(msg); break;
			case 4: TalkLeft4(msg); break;
			case 5: TalkLeft5(msg); break;
			case 6: TalkLeft6(msg); break;
		}

		if(t < 0.1f)
			yield return StartCoroutine(WaitForTouch());
		else
			yield return StartCoroutine(WaitSecondsOrTouch(t));

		ClearTalk();
	}

	/// <summary>
	/// DrawGUI draws a white full-screen overlay that fades out over one second from this moment.
	/// </summary>
	public virtual void ShowFlashEffect()
	{
		whiteTime = Time.time;
	}

	/// <summary>
	/// First the name card fades in over black for about 0.67 s (rate 1.5). The card is held for
	/// 0.5 s, then for up to 1 s or until a tap. After that the background fades in over it within
	/// 1/3 s (rate 3), and the method waits 0.5 s.
	/// </summary>
	public virtual IEnumerator ShowBG(int idx)
	{
		startTime = Time.time;
		step = STEP_FADEIN_NAME;
		curBG = backs[idx];
		curName = backNames[idx];
		nameRc = new Rect(widthStory / 2 - curName.width * wt * fs * ss / 2,
							heightStory / 2 - curName.height * wt * fs * ss / 2,
							curName.width * wt * fs * ss,
							curName.height * wt * fs * ss);
		yield return new WaitForSeconds(0.5f);
		
		yield return StartCoroutine(WaitSecondsOrTouch(1));

		startTime = Time.time;
		step = STEP_OVERLAP_BG;
		isSlow = false;
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Same sequence as ShowBG, but the background fade runs at rate 0.5 and so takes two seconds,
	/// which the final wait covers.
	/// </summary>
	public virtual IEnumerator ShowBGSlow(int idx)
	{
		startTime = Time.time;
		step = STEP_FADEIN_NAME;
		curBG = backs[idx];
		curName = backNames[idx];
		nameRc = new Rect(widthStory / 2 - curName.width * wt * fs * ss / 2,
							heightStory / 2 - curName.height * wt * fs * ss / 2,
							curName.width * wt * fs * ss,
							curName.height * wt * fs * ss);
		yield return new WaitForSeconds(0.5f);
		
		yield return StartCoroutine(WaitSecondsOrTouch(1));

		startTime = Time.time;
		step = STEP_OVERLAP_BG;
		isSlow = true;
		yield return new WaitForSeconds(2);
	}

	/// <summary>
	/// Fast fade-out at rate 4, lasting 0.25 s. DrawGUI then drops curBG.
	/// </summary>
	public virtual IEnumerator HideBG()
	{
		step = STEP_FADEOUT_BG;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// Slow fade-out at rate 0.8, which lasts 1.25 s, inside the 1.5 s wait.
	/// </summary>
	public virtual IEnumerator HideBGSlow()
	{
		step = STEP_FADEOUT_BG;
		startTime = Time.time;
		isSlow = true;
		yield return new WaitForSeconds(1.5f);
	}

	/// <summary>
	/// Background fade-in without a name card; clearing curName makes DrawBGName draw nothing.
	/// </summary>
	public virtual IEnumerator FadeInBG(int idx)
	{
		startTime = Time.time;
		curBG = backs[idx];
		step = STEP_OVERLAP_BG;
		isSlow = false;
		curName = null;
		yield return new WaitForSeconds(0.5f);
	}

	public virtual IEnumerator FadeInBGSlow(int idx)
	{
		// This waits for any fade-out to finish first, because starting earlier would cut it off.
		// It returns once the new fade has ended.
		while(step == STEP_FADEOUT_BG)
			yield return null;
			
		startTime = Time.time;
		curBG = backs[idx];
		step = STEP_OVERLAP_BG;
		isSlow = true;
		curName = null;
		
		// DrawGUI clears STEP_OVERLAP_BG once the two-second fade is done.
		while(step == STEP_OVERLAP_BG)
			yield return null;
	}

	/// <summary>
	/// Explanation text fades in at rate 3. HideExplain fades it out at rate 4 and then clears
	/// explainMsg.
	/// </summary>
	public virtual IEnumerator Explain(string msg)
	{
		step = STEP_SHOW_EXPLAIN;
		explainMsg = msg;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator HideExplain()
	{
		step = STEP_HIDE_EXPLAIN;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// True only when gi's selected episode and chapter both match.
	/// </summary>
	public virtual bool IsEpCh(int ep, int ch)
	{
		return (gi.selectedEpisode == ep && gi.selectedChapter == ch);
	}

	/// <summary>
	/// Centres the treasure on the canvas. DrawTreasure fades it in over 0.5 s and, after
	/// FadeOutTreasure, fades it out over 0.25 s and drops it.
	/// </summary>
	public virtual IEnumerator FadeInTreasure(int idx)
	{
		step = STEP_FADEIN_TREASURE;
		startTime = Time.time;
		curTreasure = treasures[idx];
		treasureRc = new Rect((widthStory - curTreasure.width * wt * fs * ss) * 0.5f,
							(heightStory - curTreasure.height * wt * fs * ss) * 0.5f,
							curTreasure.width * wt * fs * ss,
							curTreasure.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeOutTreasure()
	{
		step = STEP_FADEOUT_TREASURE;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// Four bursts start 0, 0.1, 0.3 and 0.35 s from now, at set fractions of the canvas. The
	/// coroutine returns when step leaves STEP_SHOW_FIREWORKS, either through DrawFirework clearing
	/// it or through any other step change.
	/// </summary>
	public virtual IEnumerator ShowFireworks()
	{
		step = STEP_SHOW_FIREWORKS;
		startTime = Time.time;

		fireworksInfo[0] = new FireworksInfo();
		fireworksInfo[0].startTime = Time.time;
		fireworksInfo[0].centerPos = new Vector2(widthStory * 0.15f, heightStory * 0.3f);
		fireworksInfo[0].isFirst = true;

		fireworksInfo[1] = new FireworksInfo();
		fireworksInfo[1].startTime = Time.time + 0.1f;
		fireworksInfo[1].centerPos = new Vector2(widthStory * 0.6f, heightStory * 0.6f);
		fireworksInfo[1].isFirst = true;

		fireworksInfo[2] = new FireworksInfo();
		fireworksInfo[2].startTime = Time.time + 0.3f;
		fireworksInfo[2].centerPos = new Vector2(widthStory * 0.85f, heightStory * 0.3f);
		fireworksInfo[2].isFirst = true;

		fireworksInfo[3] = new FireworksInfo();
		fireworksInfo[3].startTime = Time.time + 0.35f;
		fireworksInfo[3].centerPos = new Vector2(widthStory * 0.4f, heightStory * 0.3f);
		fireworksInfo[3].isFirst = true;

		while(step == STEP_SHOW_FIREWORKS)
			yield return null;
	}

	public virtual void ClearFireworks()
	{
		step = STEP_NONE;
	}
	
	/// <summary>
	/// Draws each burst that is running. Because every burst lasts the same time and the last one
	/// starts last, the end of the last burst ends the whole show.
	/// </summary>
	public virtual void DrawFirework()
	{
		if(step != STEP_SHOW_FIREWORKS)
			return;
			
		// 마지막 폭죽이 사라지면 다른 폭죽도 마찬가지로 사라짐.
		if(fireworksInfo[fireworksInfo.Length-1].startTime == -1) {
			ClearFireworks();
			return;
		}
			
		for(int i = 0; i < fireworksInfo.Length; i++)
		{
			// 폭죽 발화 시간 설정.
			if(fireworksInfo[i].startTime > Time.time || fireworksInfo[i].startTime == -1) {
				// A sound plays on the first frame that a burst is skipped. For the delayed bursts
				// this happens before they appear; for burst 0, which is due at once, it happens
				// the frame after it has faded out.
				if(fireworksInfo[i].isFirst) {
					fireworksInfo[i].isFirst = false;
					sfx.Play(play_sound.SFX_FIREWORKS_PANG);
				}
				continue;
			}

			// Size grows from 0.8 to 1.3 over one second. Alpha starts at 2.5 and reaches exactly
			// 0 once elapsed * 1.1 ≥ 1 (about 0.91 s), because Mathf.Lerp clamps t, and that exact
			// 0 marks the burst as finished.
			float sizeT = Mathf.Lerp(0.8f, 1.3f, Time.time - fireworksInfo[i].startTime);
			float aT = Mathf.Lerp(2.5f, 0, (Time.time - fireworksInfo[i].startTime) * 1.1f);

			Rect rect = new Rect(fireworksInfo[i].centerPos.x - fireworks[i].width * wt * fs * ss * sizeT * 0.5f,
								fireworksInfo[i].centerPos.y - fireworks[i].height * wt * fs * ss * sizeT * 0.5f,
								fireworks[i].width * wt * fs * ss * sizeT,
								fireworks[i].height * wt * fs * ss * sizeT);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, aT);
			GUI.DrawTexture(rect, fireworks[i]);
			
			// 폭죽 사라져라~.
			if(aT == 0)
				fireworksInfo[i].startTime = -1;
		}

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
	}

	/// <summary>
	/// Centres the character horizontally, with its feet on the bottom 7% border band. With
	/// heightStory 768, wt 1 and a 400 px tall sprite, the drawn height is 500 and y = 768 - 500 -
	/// 53.76 = 214.24.
	/// </summary>
	public virtual IEnumerator FadeInChar(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		charRc = new Rect((widthStory - curChar.width * wt * fs * ss) * 0.5f,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// Left variants pin the character to x = 0.
	/// </summary>
	public virtual IEnumerator FadeInCharLeft(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		charRc = new Rect(0,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharRight(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		// Right variants anchor at the right edge with a negative width, so the rect spans
		// leftward from widthStory.
		charRc = new Rect(widthStory,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharAngry(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect((widthStory - curChar.width * wt * fs * ss) * 0.5f,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharAngryLeft(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(0,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharAngryRight(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(widthStory,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharCry(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect((widthStory - curChar.width * wt * fs * ss) * 0.5f,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharCryLeft(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(0,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator FadeInCharCryRight(int idx)
	{
		step = STEP_FADEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(widthStory,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// DrawGUI fades the character at rate 4, so the fade lasts 0.25 s, and then clears curChar.
	/// </summary>
	public virtual IEnumerator FadeOutChar()
	{
		step = STEP_FADEOUT_CHAR;
		startTime = Time.time;
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// The character starts one full width off the left edge. DrawGUI moves curRc.x toward charRc.x
	/// each frame with t = elapsed * 3; because curRc.x is fed back in, it eases in quickly and
	/// reaches the target exactly once t reaches 1, after 1/3 s.
	/// </summary>
	public virtual IEnumerator SlideInCharLeft(int idx)
	{
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		charRc = new Rect(0,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		curRc = slideRc = new Rect(-(curChar.width * wt * fs * ss),
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator SlideInCharRight(int idx)
	{
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charNormals[idx];
		charRc = new Rect(widthStory,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		// The start x is widthStory plus the width, and the width is negative, so the rect covers
		// the strip just past the right edge.
		curRc = slideRc = new Rect(widthStory + curChar.width * wt * fs * ss,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator SlideInCharAngryLeft(int idx)
	{
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(0,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		curRc = slideRc = new Rect(-(curChar.width * wt * fs * ss),
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator SlideInCharAngryRight(int idx)
	{
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charAngrys[idx];
		charRc = new Rect(widthStory,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		curRc = slideRc = new Rect(widthStory + curChar.width * wt * fs * ss,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator SlideInCharCryLeft(int idx)
	{
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(0,
							 heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							 curChar.width * wt * fs * ss,
							 curChar.height * wt * fs * ss);
		curRc = slideRc = new  Rect(-(curChar.width * wt * fs * ss), 
							 heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							 curChar.width * wt * fs * ss,
							 curChar.height * wt * fs * ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator SlideInCharCryRight(int idx)
	{
		step = STEP_SLIDEIN_CHAR;
		startTime = Time.time;
		curChar = charCrys[idx];
		charRc = new Rect(widthStory,
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		curRc = slideRc = new Rect(widthStory + curChar.width * wt * fs * ss, 
							heightStory - curChar.height * wt * fs * ss - heightStory * 0.07f,
							-curChar.width * wt * fs * ss,
							curChar.height * wt * fs * ss);
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// slideRc still holds the starting position from the slide-in, so the character leaves through
	/// the side it came from. At rate 4 it arrives there in 0.25 s and curChar is cleared.
	/// </summary>
	public virtual IEnumerator SlideOutChar()
	{
		step = STEP_SLIDEOUT_CHAR;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// The new character goes into overlapChar and overlapRc. DrawGUI fades it in while fading the
	/// old curChar out at charRc, then makes it the current character after 0.25 s.
	/// </summary>
	public virtual IEnumerator OverlapCharLeft(int idx)
	{
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charNormals[idx];
		overlapRc = new Rect(0,
							 heightStory - overlapChar.height * wt * fs * ss - heightStory * 0.07f,
							 overlapChar.width * wt * fs * ss,
							 overlapChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator OverlapCharRight(int idx)
	{
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charNormals[idx];
		overlapRc = new Rect(widthStory,
							heightStory - overlapChar.height * wt * fs * ss - heightStory * 0.07f,
							-overlapChar.width * wt * fs * ss,
							overlapChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator OverlapCharAngryLeft(int idx)
	{
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charAngrys[idx];
		overlapRc = new Rect(0,
							heightStory - overlapChar.height * wt * fs * ss - heightStory * 0.07f,
							overlapChar.width * wt * fs * ss,
							overlapChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator OverlapCharAngryRight(int idx)
	{
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charAngrys[idx];
		overlapRc = new Rect(widthStory,
							heightStory - overlapChar.height * wt * fs * ss - heightStory * 0.07f,
							-overlapChar.width * wt * fs * ss,
							overlapChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator OverlapCharCryLeft(int idx)
	{
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charCrys[idx];
		overlapRc = new Rect(0,
							 heightStory - overlapChar.height * wt * fs * ss - heightStory * 0.07f,
							 overlapChar.width * wt * fs * ss,
							 overlapChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator OverlapCharCryRight(int idx)
	{
		step = STEP_OVERLAP_CHAR;
		startTime = Time.time;
		overlapChar = charCrys[idx];
		overlapRc = new Rect(widthStory,
							 heightStory - overlapChar.height * wt * fs * ss - heightStory * 0.07f,
							 -overlapChar.width * wt * fs * ss,
							 overlapChar.height * wt * fs * ss);
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Bubble and text rects are fractions of the canvas. Each Right variant mirrors its bubble
	/// with a negative width but keeps the text rect's width positive. For TalkRight0 on a 1024
	/// wide canvas, the bubble spans 665.6 to 1024 and the text starts at x 768 with width 245.76.
	/// </summary>
	public virtual void TalkLeft0(string msg)
	{
		curTalk = talks[0];
		talkRc = new Rect(0,
						heightStory * 0.1f,
						widthStory * 0.35f,
						heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.01f,
						heightStory * 0.13f,
						widthStory * 0.24f,
						heightStory * 0.35f);
	}

	public virtual void TalkRight0(string msg)
	{
		curTalk = talks[0];
		talkRc = new Rect(widthStory,
						heightStory * 0.1f,
						-(widthStory * 0.35f),
						heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.75f,
						heightStory * 0.13f,
						widthStory * 0.24f,
						heightStory * 0.35f);
	}

	public virtual void TalkLeft1(string msg)
	{
		curTalk = talks[1];
		talkRc = new Rect(widthStory * 0.1f,
						heightStory * 0.15f,
						widthStory * 0.45f,
						heightStory * 0.3f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.15f,
						heightStory * 0.2f,
						widthStory * 0.3f,
						heightStory * 0.2f);
	}

	public virtual void TalkRight1(string msg)
	{
		curTalk = talks[1];
		talkRc = new Rect(widthStory * 0.9f,
						heightStory * 0.15f,
						-(widthStory) * 0.45f,
						heightStory * 0.3f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.55f,
						heightStory * 0.2f,
						widthStory * 0.3f,
						heightStory * 0.2f);
	}

	public virtual void TalkLeft2(string msg)
	{
		curTalk = talks[2];
		talkRc = new Rect(widthStory * 0.1f,
						heightStory * 0.15f,
						widthStory * 0.4f,
						heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.15f,
						heightStory * 0.125f,
						widthStory * 0.3f,
						heightStory * 0.4f);
	}

	public virtual void TalkRight2(string msg)
	{
		curTalk = talks[2];
		talkRc = new Rect(widthStory * 0.9f,
						heightStory * 0.15f,
						-(widthStory) * 0.4f,
						heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.55f,
						heightStory * 0.125f,
						widthStory * 0.3f,
						heightStory * 0.4f);
	}

	public virtual void TalkLeft3(string msg)
	{
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.05f,
						heightStory * 0.2f,
						widthStory * 0.5f,
						heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.125f,
						heightStory * 0.26f,
						widthStory * 0.3f,
						heightStory * 0.5f);
	}

	public virtual void TalkRight3(string msg)
	{
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.95f,
						heightStory * 0.2f,
						-(widthStory) * 0.5f,
						heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.575f,
						heightStory * 0.26f,
						widthStory * 0.3f,
						heightStory * 0.5f);
	}

	public virtual void TalkLeft4(string msg)
	{
		curTalk = talks[4];
		talkRc = new Rect(widthStory * 0.2f,
						heightStory * 0.4f,
						widthStory * 0.4f,
						heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.25f,
						heightStory * 0.515f,
						widthStory * 0.3f,
						heightStory * 0.3f);
	}

	public virtual void TalkRight4(string msg)
	{
		curTalk = talks[4];
		talkRc = new Rect(widthStory * 0.8f,
						heightStory * 0.4f,
						-(widthStory) * 0.4f,
						heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.45f,
						heightStory * 0.515f,
						widthStory * 0.3f,
						heightStory * 0.3f);
	}

	public virtual void TalkLeft5(string msg)
	{
		curTalk = talks[5];
		talkRc = new Rect(widthStory * 0.15f,
						heightStory * 0.3f,
						widthStory * 0.4f,
						heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.2f,
						heightStory * 0.415f,
						widthStory * 0.28f,
						heightStory * 0.22f);
	}

	public virtual void TalkRight5(string msg)
	{
		curTalk = talks[5];
		talkRc = new Rect(widthStory * 0.85f,
						heightStory * 0.3f,
						-(widthStory) * 0.4f,
						heightStory * 0.45f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.52f,
						heightStory * 0.415f,
						widthStory * 0.28f,
						heightStory * 0.22f);
	}

	/// <summary>
	/// Cases 6 and 7 reuse bubble textures: 6 uses talks[4] and 7 uses talks[3], placed
	/// differently.
	/// </summary>
	public virtual void TalkLeft6(string msg)
	{
		curTalk = talks[4];
		talkRc = new Rect(widthStory * 0.05f,
						heightStory * 0.5f,
						widthStory * 0.4f,
						heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.1f,
						heightStory * 0.58f,
						widthStory * 0.3f,
						heightStory * 0.3f);
	}

	public virtual void TalkRight6(string msg)
	{
		curTalk = talks[4];
		talkRc = new Rect(widthStory * 0.95f,
						heightStory * 0.5f,
						-(widthStory) * 0.4f,
						heightStory * 0.4f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.6f,
						heightStory * 0.58f,
						widthStory * 0.3f,
						heightStory * 0.3f);
	}

	public virtual void TalkLeft7(string msg)
	{
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.05f,
						heightStory * 0.2f,
						widthStory * 0.6f,
						heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.15f,
						heightStory * 0.2f,
						widthStory * 0.35f,
						heightStory * 0.6f);
	}

	public virtual void TalkRight7(string msg)
	{
		curTalk = talks[3];
		talkRc = new Rect(widthStory * 0.95f,
						heightStory * 0.2f,
						-(widthStory * 0.6f),
						heightStory * 0.6f);
		talkMsg = msg;
		talkMsgRc = new Rect(widthStory * 0.5f,
						heightStory * 0.2f,
						widthStory * 0.35f,
						heightStory * 0.6f);
	}

	/// <summary>
	/// Removes only the bubble; the character and background stay.
	/// </summary>
	public virtual void ClearTalk()
	{
		curTalk = null;
	}

	/// <summary>
	/// Jitters the offsets twice for 0.03 s per step, then zeroes them. rng / 2 is integer
	/// division, so with rng 5 the offsets go (5, 2), (-5, -3), (5, 2), (-5, -3) and back to (0,
	/// 0).
	/// </summary>
	public virtual IEnumerator ShakeCamera(int rng)
	{
		adjustPos.x = rng;
		adjustPos.y = rng / 2;
		yield return new WaitForSeconds(0.03f);
		adjustPos.x -= rng * 2;
		adjustPos.y -= rng;
		yield return new WaitForSeconds(0.03f);
		adjustPos.x = rng;
		adjustPos.y = rng / 2;
		yield return new WaitForSeconds(0.03f);
		adjustPos.x -= rng * 2;
		adjustPos.y -= rng;
		yield return new WaitForSeconds(0.03f);
		adjustPos.x = 0;
		adjustPos.y = 0;
	}

	/// <summary>
	/// Counts t down by the frame time. On a tap it yields one more frame before leaving, so the
	/// next wait starts after the frame where GetMouseButtonDown reported that same press.
	/// </summary>
	public virtual IEnumerator WaitSecondsOrTouch(float t)
	{
		while(t > 0) {
			if(gi.isInputAvail && Input.GetMouseButtonDown(0)) {
				yield return null;
				break;
			}
			yield return null;
			t -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Waits with no time limit. The extra frame after the tap serves the same purpose as in
	/// WaitSecondsOrTouch.
	/// </summary>
	public virtual IEnumerator WaitForTouch()
	{
		while(true) {
			if(gi.isInputAvail && Input.GetMouseButtonDown(0)) {
				yield return null;
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// A black copy one pixel down and to the right acts as a shadow under the white text. Both
	/// fill the band from 70% to 95% of the height.
	/// </summary>
	public virtual void DrawExplain(float a)
	{
		GUI.color = new Color(0, 0, 0, a);
		GUI.Label(new Rect(1, heightStory * 0.7f + 1, widthStory, heightStory * 0.25f), explainMsg, explainStyle);
		GUI.color = new Color(1, 1, 1, a);
		GUI.Label(new Rect(0, heightStory * 0.7f, widthStory, heightStory * 0.25f), explainMsg, explainStyle);
	}

	/// <summary>
	/// The full-screen black texture is drawn before the alpha is changed, so it hides whatever is
	/// behind the name card.
	/// </summary>
	public virtual void DrawBGName(float a)
	{
		if(curName == null)
			return;
		GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory), black);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
		GUI.DrawTexture(nameRc, curName);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
	}

	/// <summary>
	/// Fade-in runs at rate 2 and reaches full after 0.5 s; fade-out runs at rate 4 and removes the
	/// treasure after 0.25 s. Outside those steps the treasure is drawn fully opaque.
	/// </summary>
	public virtual void DrawTreasure()
	{
		if(curTreasure == null)
			return;

		float a = 1.0f;
		if(step == STEP_FADEIN_TREASURE)
		{
			a = (Time.time - startTime) * 2;
			if(a >= 1.0f)
			{
				step = STEP_NONE;
				a = 1.0f;
			}
		}
		else if(step == STEP_FADEOUT_TREASURE)
		{
			a = 1.0f - (Time.time - startTime) * 4;
			if(a < 0)
			{
				step = STEP_NONE;
				curTreasure = null;
				return;
			}
		}
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
		GUI.DrawTexture(treasureRc, curTreasure);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
	}

	public virtual IEnumerator WaitSeconds(float t)
	{
		yield return new WaitForSeconds(t);
	}

	public virtual void HideDlgTip()
	{
		scDlgTip.HideDlgTip();
	}

	// 목표 트립을 평상시(작은) 모양으로 되돌린다.
	public virtual void RecoverTip()
	{
		// Only the goal trip is affected; it is skipped when it has not been created yet.
		if(scGoalTrip)
			scGoalTrip.HideGoalTip();
	}

	// 에피소드 번들의 이름 있는 텍스처들 (LoadRes가 번들을 내렸으면 다시 올려서 읽는다).
	public virtual IEnumerator LoadEpTextures(string resName, string[] names, Texture2D[] dst)
	{
		// Loads the bundle again by name because LoadRes may already have released it. dst must
		// have at least names.Length slots.
		string path = gi.GetAssetBundlePath() + resName;
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		AssetBundle ab = abm.GetAssetObj(path);
		for(int i = 0; i < names.Length; i++)
			dst[i] = (Texture2D) ab.Load(names[i], typeof(Texture2D));
		if(!gi.IsKeepAsset())
			abm.UnloadAsset(ab, false);
	}

	/// <summary>
	/// Looks up a background by texture name in the current episode bundle rather than by index,
	/// then fades it in like FadeInBG(int).
	/// </summary>
	public virtual IEnumerator FadeInBG(string name)
	{
		Texture2D[] bg = new Texture2D[1];
		yield return StartCoroutine(LoadEpTextures(loadedResName, new string[] { name }, bg));
		startTime = Time.time;
		curBG = bg[0];
		step = STEP_OVERLAP_BG;
		isSlow = false;
		curName = null;
		yield return new WaitForSeconds(0.5f);
	}

	// 챕터 타이틀. args = { 에피소드 번들, 왼쪽, 가운데, 오른쪽 타이틀 스프라이트 }.
	public virtual IEnumerator Boat(object[] args)
	{
		// args[0] is a bundle name and args[1] to args[3] are sprite names. The three sprites show
		// over black for 2 s or until a tap. DrawExtra places sprite i at x = (width - w) * 0.5 *
		// i, which puts 0 at the left edge, 1 in the centre and 2 flush right; with width 1024 and
		// w 300 that gives 0, 362 and 724.
		yield return StartCoroutine(LoadRes((string)args[0]));
		Texture2D[] sprs = new Texture2D[3];
		yield return StartCoroutine(LoadEpTextures((string)args[0], new string[] { (string)args[1], (string)args[2], (string)args[3] }, sprs));
		startTime = Time.time;
		boatSprs = sprs;
		yield return StartCoroutine(WaitSecondsOrTouch(2));
		boatSprs = null;
	}

	// 결과별 번들(story_N.ab)의 친구들 그림(id 이름)을 배경 위에 보인다.
	public virtual IEnumerator OverlapFriends(string id)
	{
		// Shows the story layer just for this picture, waits for a tap, fades the picture out and
		// hides the layer again.
		ShowStory();
		yield return StartCoroutine(FadeInBG(id));
		yield return StartCoroutine(WaitForTouch());
		yield return StartCoroutine(HideBG());
		HideStory();
	}

	// 다음에 이어갈 장면 이름을 현재 장면으로 둔다.
	public virtual void SkipParser(string sceneName)
	{
		SetCurScene(sceneName);
	}

	public virtual IEnumerator ShowBorder()
	{
		isBorder = true;
		yield return new WaitForSeconds(0.3f);
	}

	public virtual IEnumerator HideBorder()
	{
		isBorder = false;
		yield return new WaitForSeconds(0.3f);
	}

	// idx 캐릭터가 왼쪽에서 위아래로 흔들린다. StopCharWave 까지 계속.
	public virtual IEnumerator LoopCharWave(int idx)
	{
		// Same left placement as FadeInCharLeft. The coroutine stays alive until StopCharWave sets
		// waveChar to null. DrawExtra bobs the sprite by sin(elapsed * 10) * 1% of the height,
		// which is ±7.68 px over a period of about 0.63 s at height 768.
		waveChar = charNormals[idx];
		waveRc = new Rect(0,
							heightStory - waveChar.height * wt * fs * ss - heightStory * 0.07f,
							waveChar.width * wt * fs * ss,
							waveChar.height * wt * fs * ss);
		waveStartTime = Time.time;
		while(waveChar != null)
			yield return null;
	}

	/// <summary>
	/// The index is not used; any call stops the wave.
	/// </summary>
	public virtual IEnumerator StopCharWave(int idx)
	{
		waveChar = null;
		yield return null;
	}

	/// <summary>
	/// The shake runs on its own while this waits only for the 0.3 s character fade-out.
	/// </summary>
	public virtual IEnumerator ShakeAndFadeOutCenter()
	{
		StartCoroutine(ShakeCamera(5));
		yield return StartCoroutine(FadeOutChar());
	}

	// 대전 메뉴로 넘어간 장면이 끝날 때까지 대기.
	public virtual IEnumerator WaitVSMenu()
	{
		// Polls every frame until a different level is loaded.
		string level = Application.loadedLevelName;
		while(Application.loadedLevelName == level)
			yield return null;
	}

	// 메시지 슬롯 idx에 txt를 delay 후 띄운다. 배치 인자는 쓰지 않고 화면 가운데에 그린다.
	public virtual IEnumerator ShowMsg(int idx, string txt, int posX, int posY, int scale, int align, float delay)
	{
		// A delay of 0 or less sets the text at once. idx has to be 0 to 2 to fit msgs.
		if(delay > 0)
			yield return new WaitForSeconds(delay);
		msgs[idx] = txt;
	}

	public virtual IEnumerator FadeInMsg(int idx, string txt, int posX, int posY, int scale, int align, float delay)
	{
		yield return StartCoroutine(ShowMsg(idx, txt, posX, posY, scale, align, delay));
	}

	/// <summary>
	/// The text argument is not used; the slot is cleared after 0.3 s.
	/// </summary>
	public virtual IEnumerator ExpandMsgOut(int idx, string txt)
	{
		yield return new WaitForSeconds(0.3f);
		msgs[idx] = null;
	}

	// 흔들리는 캐릭터, 챕터 타이틀, 메시지.
	public virtual void DrawExtra()
	{
		// Drawn whether the story layer is shown or hidden, so the wave, chapter titles and
		// messages also appear over a hidden story. Message slot i sits in the band starting at
		// heightStory * (0.3 + 0.15i).
		if(waveChar != null)
			GUI.DrawTexture(new Rect(waveRc.x, waveRc.y + Mathf.Sin((Time.time - waveStartTime) * 10) * heightStory * 0.01f, waveRc.width, waveRc.height), waveChar);
		if(boatSprs != null)
		{
			GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory), black);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01((Time.time - startTime) * 2));
			for(int i = 0; i < boatSprs.Length; i++)
			{
				if(boatSprs[i] == null)
					continue;
				float w = boatSprs[i].width * wt * fs * ss, h = boatSprs[i].height * wt * fs * ss;
				GUI.DrawTexture(new Rect((widthStory - w) * 0.5f * i, (heightStory - h) * 0.5f, w, h), boatSprs[i]);
			}
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		}
		for(int i = 0; i < msgs.Length; i++)
			if(msgs[i] != null)
				GUI.Label(new Rect(0, heightStory * (0.3f + i * 0.15f), widthStory, heightStory * 0.15f), msgs[i], explainStyle);
	}

	// 레터박스 설정.
	public virtual void SetGUIMatrix()
	{
		// Scales the fixed 1024x768 canvas to the real screen; a 1536x1152 screen gives a scale of
		// 1.5 on both axes.
		if(!gi.IsLetterBox())
			return;
			
		// Scaling text for better resolution.
		if(Screen.width > 1024)
		{
			vec3Screen.x = System.Convert.ToSingle(Screen.width) / 1024;
			vec3Screen.y = System.Convert.ToSingle(Screen.height) / 768;
			vec3Screen.z = 1;
			GUI.matrix = Matrix4x4.TRS(vec3Pos, q, vec3Screen);
		}
	}

	// 마우스 포인터 좌표 한정 처리 메소드(스토리에서만 사용.).
	public virtual Vector2 GetMousePos()
	{
		// Converts a raw mouse position to canvas units. With a raw width of 2048 and widthStory
		// 1024, x is halved, which is what rcBack is tested against.
		Vector2 mPos = gi.GetMousePosRaw();
		mPos.x = mPos.x * (widthStory/System.Convert.ToSingle(gi.widthRaw));
		mPos.y = mPos.y * (heightStory/System.Convert.ToSingle(gi.heightRaw));
		return mPos;
	}
	
	// 어떠한 해상도로 레터박스 설정을 했는지에 관계없이 디폴트 레터박스는 768이고, 단계별로 변화시킬 수 있다.
	public virtual void SetGUIMatrixRestore() {
		// Returns GUI.matrix to identity, undoing SetGUIMatrix under the same conditions.
		if(!gi.IsLetterBox())
			return;
			
		// Scaling text for better resolution.
		if(Screen.width > 1024)
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, 
										Quaternion.identity, new Vector3(1.0f, 1.0f, 1.0f));
		}
	}
	
	/// <summary>
	/// An open tip, result or goal-trip dialog is drawn instead of the story. A hidden story draws
	/// only the optional border bands and DrawExtra. A shown story swaps gi's matrix for its own,
	/// then draws in order: background, character, treasure, bubble, fireworks, extras,
	/// explanation, flash, border bands and close button. The matrix is swapped back at the end.
	/// </summary>
	public virtual void DrawGUI()
	{
		if(!isLoaded)
			return;
			
		// 에피소드 목표/트립은 팁/결과물에 의해 가려짐.
		if(scDlgTip.IsShow())
		{
			scDlgTip.DrawGUI();
			return;
		}
		if(scDlgResult.IsShow())
		{
			scDlgResult.DrawGUI();
			return;
		}
		if(scGoalTrip.IsShow())
		{
			scGoalTrip.DrawGUI();
			return;
		}

		if(!isShow)
		{
			if(isBorder)
			{
				GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory * 0.07f), black);
				GUI.DrawTexture(new Rect(0, heightStory - heightStory * 0.07f, widthStory, heightStory * 0.07f), black);
			}
			DrawExtra();
			return;
		}

		gi.SetGUIMatrixRestore();
		SetGUIMatrix();
		
		// 화면 배경 먼저 그림.
		float a;
		// Background and character branches test the same step, so during a character, treasure or
		// explain step the background falls through to its plain, fully opaque branch.
		if(step == STEP_FADEIN_NAME)
		{
			a = (Time.time - startTime) * 1.5f;
			if(a > 1)
				a = 1;
			DrawBGName(a);
		}
		else if(step == STEP_OVERLAP_BG)
		{
			DrawBGName(1);
			
			// The fast fade (rate 3) finishes in 1/3 s and the slow one (rate 0.5) in 2 s. Passing
			// 1 ends the step and resets isSlow.
			if(isSlow)
				a = (Time.time - startTime) * 0.5f;
			else
				a = (Time.time - startTime) * 3;

			if(a > 1)
			{
				step = STEP_NONE;
				isSlow = false;
				a = 1;
			}
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
			// The background is scaled to the canvas width and centred vertically. A 2048x1536
			// image on a 1024 wide, 768 high canvas gives r = 0.5, a height of 768 and y = 0.
			float r = System.Convert.ToSingle(widthStory)/curBG.width;
			GUI.DrawTexture(new Rect(0, 
									 heightStory * 0.5f - curBG.height * r * 0.5f,
									 widthStory,
									 curBG.height * r), 
							curBG);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		}
		else if(step == STEP_FADEOUT_BG)
		{
			// The slow fade-out (rate 0.8) takes 1.25 s and the fast one (rate 4) takes 0.25 s.
			// Once alpha drops below 0 the background is dropped and nothing is drawn that frame.
			if(isSlow)
				a = 1.0f - (Time.time - startTime) * 0.8f;
			else
				a = 1.0f - (Time.time - startTime) * 4;
			
			if(a < 0)
			{
				step = STEP_NONE;
				curBG = null;
				a = 0;
			}
			else
			{
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
				float r = System.Convert.ToSingle(widthStory)/curBG.width;
				GUI.DrawTexture(new Rect(0, 
									 heightStory * 0.5f - curBG.height * r * 0.5f,
									 widthStory,
									 curBG.height * r), 
							curBG);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			}
		}
		else if(curBG != null)
		{
			float r = System.Convert.ToSingle(widthStory)/curBG.width;
			GUI.DrawTexture(new Rect(0, 
									 heightStory * 0.5f - curBG.height * r * 0.5f,
									 widthStory,
									 curBG.height * r), 
							curBG);
		}

		// 캐릭터 그리기.
		if(step == STEP_FADEIN_CHAR)
		{
			// Full opacity is reached after 1/3 s, and then the character is drawn plainly through
			// the final curChar branch.
			a = (Time.time - startTime) * 3;
			if(a > 1.0f)
			{
				a = 1.0f;
				step = STEP_NONE;
			}
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
			GUI.DrawTexture(charRc, curChar);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		}
		else if(step == STEP_FADEOUT_CHAR)
		{
			a = 1.0f - (Time.time - startTime) * 4;
			if(a < 0)
			{
				step = STEP_NONE;
				curChar = null;
			}
			else
			{
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
				GUI.DrawTexture(charRc, curChar);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			}
		}
		else if(step == STEP_SLIDEIN_CHAR)
		{
			// Lerp clamps t at 1, so curRc.x lands exactly on charRc.x and the float equality test
			// ends the slide.
			curRc.x = Mathf.Lerp(curRc.x, charRc.x, (Time.time - startTime) * 3);
			if(curRc.x == charRc.x)
				step = STEP_NONE;
				
			GUI.DrawTexture(curRc, curChar);
		}
		else if(step == STEP_SLIDEOUT_CHAR)
		{
			curRc.x = Mathf.Lerp(curRc.x, slideRc.x, (Time.time - startTime) * 4);
			if(curRc.x == slideRc.x) {
				curChar = null;
				step = STEP_NONE;
			}
			else
				GUI.DrawTexture(curRc, curChar);
		}
		else if(step == STEP_OVERLAP_CHAR)
		{
			// Both alphas use rate 4. The new character reaches full and the old one reaches zero
			// after 0.25 s, at which point the new one takes over charRc.
			a = (Time.time - startTime) * 4;
			if(a > 1.0f)
				a = 1.0f;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
			GUI.DrawTexture(overlapRc, overlapChar);
			
			a = 1.0f - (Time.time - startTime) * 4;
			if(a < 0)
			{
				step = STEP_NONE;
				curChar = overlapChar;
				charRc = overlapRc;
			}
			else
			{
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
				GUI.DrawTexture(charRc, curChar);
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			}
		}
		else if(curChar != null)
			GUI.DrawTexture(charRc, curChar);

		// 트리잽.
		DrawTreasure();

		// The bubble texture and its text are drawn together; ClearTalk hides both.
		if(curTalk != null)
		{
			GUI.DrawTexture(talkRc, curTalk);
			GUI.Label(talkMsgRc, talkMsg, talkStyle);
		}

		// 폭죽 표시.
		DrawFirework();
		DrawExtra();

		// 설명창.
		if(step == STEP_SHOW_EXPLAIN)
		{
			// The explanation fades in within 1/3 s and then stays drawn through the final
			// explainMsg branch until HideExplain.
			a = (Time.time - startTime) * 3;
			if(a > 1.0f)
			{
				a = 1.0f;
				step = STEP_NONE;
			}
			DrawExplain(a);
		}
		else if(step == STEP_HIDE_EXPLAIN)
		{
			a = 1.0f - (Time.time - startTime) * 4;
			if(a < 0)
			{
				step = STEP_NONE;
				explainMsg = null;
			}
			else
				DrawExplain(a);
		}
		else if(explainMsg != null && explainMsg.Length > 0)
			DrawExplain(1);

		// 화면 전환 효과.
		if(whiteTime > 0)
		{
			float currentC = GUI.color.a;
			// Fades from 0.9 to 0 over one second after ShowFlashEffect. When it reaches exactly 0
			// the flash is switched off, and the previous alpha is restored for the drawing that
			// follows.
			a = Mathf.Lerp(0.9f, 0, Time.time - whiteTime);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);
			GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory), white);
			if(GUI.color.a == 0)
				whiteTime = -1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, currentC);
		}

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		// The top and bottom bands, 7% of the height each, are drawn over everything except the
		// close button; characters are placed just above the bottom band.
		GUI.DrawTexture(new Rect(0, 0, widthStory, heightStory * 0.07f), black);
		GUI.DrawTexture(new Rect(0, heightStory - heightStory * 0.07f, widthStory, heightStory * 0.07f), black);
		
		// 닫기 버튼.
		if(effStartTime < 0)
			GUI.DrawTexture(rcBack, btBack);
		else {
			GUI.DrawTexture(rcBack, btBackPr);
			// The pressed image stays until st reaches 2.0, which the clamped Lerp does after
			// 0.125 s, and then the idle image returns.
			float t = Mathf.Lerp(1, 0, (Time.time - effStartTime) * 8);
			float st = Mathf.Lerp(1.0f, 2.0f, (Time.time - effStartTime) * 8);
			if(st == 2.0f)
				effStartTime = -1;
		}
		
		// Restores gi's matrix for whatever draws after the story in this GUI pass.
		SetGUIMatrixRestore();
		gi.SetGUIMatrix();
	}
	
	public virtual void Main(){}
}
