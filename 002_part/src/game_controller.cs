/*
 * Runs the batting scene: Start caches shared objects (GameInfo, SFX, BGM, Network, the optional
 * Story object) and the GUI components on this object, then sends LoadResources. LoadResources
 * waits on asset bundle loads, builds the judge effects once, hands the game bundle to every GUI
 * component, opens the mode-specific GUI and finally sets isLoaded. ResetGameState clears the
 * per-game counters and picks skill counts by story scene, online or offline play.
 * OnApplicationPause exits the match room when an online VS game goes to the background, and on
 * return either asks, reloads or leaves, depending on game_info settings.
 */
using System.Collections;
using UnityEngine;
using System;								
[System.Serializable]

public partial class game_controller : MonoBehaviour 
{
		// for debug.
	public string debugMsg = "";
	public string distMsg = "";
	public GameObject hitterMaster = null;
	public GameObject shadowLeftHitter = null;
	public GameObject shadowRightHitter = null;
	/// <summary>
	/// Per-game score state; ResetGameState syncs its topScore with gi.topScore before calling
	/// Reset.
	/// </summary>
	public GameState gameState;
	private bool isEdit = false;
	private bool isPlaying = false;
	private bool isShow = false;
	public bool isClosing = false;
	private string editStr;	
	private Texture2D thisTxtObj = null;
	private Texture2D black = null;
	private fader scFader = null;
	private draw_fps scDrawFPS = null;
	private event_scene scEventScene = null;
	private gui_arcade_hud scArcadeHud = null;
	private gui_vs_top scVSTop = null;
	private gui_hit_button scHitButton = null;
	private gui_jog_abs scJogABS = null;
	private gui_gyro_abs scGyroABS = null;
	private gui_pitch_info scPitchInfo = null;
	private gui_ready_go scReadyGo = null;
	private gui_result scResult = null;
	private gui_result_text scResultText = null;
	private gui_reward_text scRewardText = null;
	private gui_bottom_text scBottomText = null;
	private gui_specialball_text scSpecialballText = null;
	private gui_strikezone scStrikezone = null;
	private play_sound sfx = null;
	private play_bgm bgm = null;
	private GameObject ballObj = null;
	private GameObject pitcherObj = null;
	private GameObject charObj = null;
  	private GameObject netObj = null;
	private NetAdaptor scNet = null;
	private CharInfo ci;
	private char_controller cc;
	private bool noSwing	= true;
	private bool isFirstUpdate = true;
	/// <summary>
	/// Set true only at the end of LoadResources; the pause-reload path in OnApplicationPause waits
	/// on it before sending ReloadForPause.
	/// </summary>
	private bool isLoaded = false;
	private pitcher_controller pc = null;
	private bool isDiamond = false;
	/// <summary>
	/// Filled from gi.GetScale() in Start.
	/// </summary>
	private float scale = 0.0f;
	private scene_manager scSceneManager = null;
	private hit_movement	bhm = null;

	public cycling_controller scCyclingController = null;
	private bool	cyclingLeft = false;
	private bool	cyclingCenter = false;
	private bool	cyclingRight = false;
	
	private bool	isMagicBall = false;
	private bool	isBoomHomerun = false;
	private int		angryCount = 0;
	private bool	magicBallAttack = false;
	private bool	isOutsideHomerun = false;
	private int		curSpeicalBallIdx = 0;
	private int		lastDistance = 0;
	private bool	isCalledContinued = false;
	private int		calledContinuedCnt = 0;
	private int		pitchCount = 0;
	private int		lastSendedPowCount = 0;
	private int		lastSendedConCount = 0;
	private int		lastSendedAutoCount = 0;
	private bool	isWaitOpponent = false;
	private bool	isShowWaitOpponent = false;
	private Texture2D imgWait = null;
	
	private gui_ball_ft	scBallFT = null;
	
	private pip_controller scPIP = null;
	private lip_controller scLIP = null;
	
	private story_goal_trip scTrip = null;
	private GameObject storyObj = null;
	/// <summary>
	/// Held as MonoBehaviour so either teller type fits; ResetGameState reads GetCurScene from it
	/// and LoadResources calls ShowStoryBeginning on it.
	/// </summary>
	private MonoBehaviour scStory = null;	// story_teller or tutorial_teller (teller_calls)
	
	private vs_user_controller scVsUserController = null;
	private arcade_controller scArcadeController = null;
	private gui_web_input scWebInput = null;
	
	private game_info gi = null;
	private assetbundle_manager abm = null;
	/// <summary>
	/// Loaded in LoadResources only while null, and set back to null after unloading, so a later
	/// LoadResources call fetches the bundle again.
	/// </summary>
	private AssetBundle abGame = null;
	private AssetBundle abTrip = null;

	public static int STATE_NONE = 0;
	public static int STATE_OPENNING = 1;
	/// <summary>
	/// Only these three are const and so usable as switch case labels; the static ones are ordinary
	/// assignable fields.
	/// </summary>
	public const int STATE_WAIT = 2;
	public const int STATE_THROW = 3;
	public const int STATE_RESULT = 4;
	public static int STATE_STORY_MIDSTREAM = 5;
	
	public int state		= STATE_NONE;
	private static int DIR_NONE		= -1;
	private static int DIR_LEFT		= 0;
	private static int DIR_CENTER	= 1;
	private static int DIR_RIGHT	= 2;
	/// <summary>
	/// Both directions go back to DIR_NONE (-1) in ResetGameState; the others run 0 to 2 for left,
	/// center and right.
	/// </summary>
	private int homerunDir		= DIR_NONE;
	private int calledDir		= DIR_NONE;
	
	private Vector3 hitterAngle = Vector3.zero;
	private Vector3 hitterPos = Vector3.zero;
	
	private static int HR_STRIKE		= 0;
	private static int HR_FOUL		= 1;
	private static int HR_HIT		= 2;
	private static int HR_HOMERUN	= 3;
	private int lastHitResult		= HR_STRIKE;
	
	private static int GAMEMODE_ARCADE		= 0;
	private static int GAMEMODE_VS			= 1;
	private int gameMode					= GAMEMODE_ARCADE;
	
	public static int SWING_UNKNOWN = -1;
	public static int SWING_NORMAL = 0;
	public static int SWING_POWER = 1;
	public static int SWING_CONTACT = 2;
	private int hitSwingType				= SWING_UNKNOWN;
	private int homerunSwingType			= SWING_UNKNOWN;
	private bool isAutoTargetHit			= false;
	private int countAutoTargetHomerun		= 0;
	private int specialCostumeEff			= -1;
	
	private string backupLastLevelName;
	
	private Rect rcBack;

	/* camera position and angle */
    private Vector3 cameraPos;
    private Vector3 cameraAngle;
	private float cameraFov;
	
		
	/// <summary>
	/// Each effect is instantiated once in LoadResources, far below the scene, with its particle
	/// emitters turned off.
	/// </summary>
	private GameObject effOutHomerun = null, effHomerun = null, effCrash = null, effHit = null, effFoul = null;
	/// <summary>
	/// Emitter arrays are collected from each effect's children right after instantiation, so they
	/// can be switched together through gi.ParticleEmitterOff.
	/// </summary>
	private Component[] effOutHomerunEmit;
	private Component[] effHomerunEmit;
	private Component[] effCrashEmit;
	private Component[] effHitEmit;
	private Component[] effFoulEmit;
	
	/// <summary>
	/// Reset together with gameState in ResetGameState.
	/// </summary>
	private VerifyGameState verifyGameState = new VerifyGameState();
	private bool	isReloading = false;
	private bool	isWaitReload = false;
	
	private int		calcSp = 0;
	private int		tempInt = 0;
	private bool[]	isForcedKey = new bool[5];
	private float	calcFt = 0.0f;
	private int		specialRate = 0;
	private float	crashPower = 0.0f;
	private bool	isAutoTarget = false;
	private int		indiCount = 0;
	
	/// <summary>
	/// Clears the per-match counters and flags, then sets the auto, power and contact counts from
	/// one of three sources: story scene, online character plus user bonus, or fixed offline
	/// values.
	/// </summary>
	public virtual void ResetGameState()
	{
		// Keeps the higher top score in both places: gi 120 and gameState 150 set gi to 150, while
		// gi 200 and gameState 150 set gameState to 200.
		if(gi.topScore < gameState.topScore) gi.topScore = gameState.topScore;
		else gameState.topScore = gi.topScore;
		gameState.Reset();
		verifyGameState.Reset();
		
		homerunDir		= DIR_NONE;
		calledDir		= DIR_NONE;
		lastHitResult	= HR_STRIKE;
		isCalledContinued = false;
		calledContinuedCnt = 0;
		
		isBoomHomerun = false;
		curSpeicalBallIdx = gui_specialball_text.SPECIAL_NONE;
		
		isOutsideHomerun = false;
		magicBallAttack = false;
		
		pitchCount			= 0;
		hitSwingType		= SWING_UNKNOWN;
		homerunSwingType	= SWING_UNKNOWN;
		isAutoTargetHit		= false;
		countAutoTargetHomerun	= 0;
		
		lastSendedPowCount	= 0;
		lastSendedConCount	= 0;
		lastSendedAutoCount	= 0;
		
		// The scene match uses IndexOf, so the id may appear anywhere in the scene name; a null
		// scene, or any other scene, sets all three counts to zero.
		if(storyObj != null)
		{
			// 특정 시나리오에서는 Story Data(규격, 구위, 제구력)을 사용한다.
			if(scStory.GetCurScene() != null
				&& (scStory.GetCurScene().IndexOf("SCENE_01_05") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_02_06") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_02_07") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_03_03") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_03_04") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_03_05") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_03_06") >= 0
				|| scStory.GetCurScene().IndexOf("SCENE_03_07") >= 0
				)
			)
			{
				SetAutoCount(gi.curChar.GetSkPredict());
				SetPowerCount(gi.curChar.GetSkPower());
				SetContactCount(gi.curChar.GetSkContact());
			}
			else
			{
				SetAutoCount(0);
				SetPowerCount(0);
				SetContactCount(0);
			}
		}
		else
		{
			if(gi.gameMode == game_info.GAMEMODE_SINGLE || gi.gameMode == game_info.GAMEMODE_DAILY)
			{
				// pc and scTrip may be null; scTrip is added only in the arcade phase of
				// LoadResources.
				if(pc)
				{
					pc.SetPhase(0);
					if(scTrip)
					{
						scTrip.FillGoalIndicate(10, 0);
						scTrip.SetGoalIndicate(0, 1);
						scTrip.FlipIndicate(0);	
					}							
				}								
			}
				
				
			// Online counts add the user's bonus to the character's base, e.g. power 2 with
			// plusSkPow 1 gives 3.
			if(gi.isOnline)
			{
				//change specirl ability
				gi.AddConsoleMsg("=====> ResetGameState : gi.curChar.GetSkPower()=" + gi.curChar.GetSkPower() + ", gi.curChar.isHomeStage=" + gi.curChar.isHomeStage);
				Debug.Log("===================== gi.curChar.GetSkPower()=" + gi.curChar.GetSkPower() + ",           gi.curUser.plusSkPow=" + gi.curUser.plusSkPow);
				SetAutoCount(gi.curChar.GetSkPredict() + gi.curUser.plusSkPre);
				SetPowerCount(gi.curChar.GetSkPower() + gi.curUser.plusSkPow);
				SetContactCount(gi.curChar.GetSkContact() + gi.curUser.plusSkCon);	
			}
			else
			{
				// Offline play gets fixed counts whatever the character's skills are.
				SetAutoCount(3);
				SetPowerCount(3);
				SetContactCount(4);				
			}
		}
		
        // Runs after the skill counts are set, on every reset path.
        ClearCycling();
        
	}
	
	// Use this for initialization
	public virtual void Awake () 
	{
		debugMsg = "";
		distMsg = "";
		isEdit = false;
		thisTxtObj = null;
		isPlaying = false;
	}

	/// <summary>
	/// gi must be fetched first, since scale, lastLevelName and the input choice depend on it.
	/// </summary>
	public virtual void Start() 
	{
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		netObj = GameObject.Find("Network");
		scNet = (NetAdaptor)netObj.GetComponent(typeof(NetAdaptor));
		
		scale = gi.GetScale();
		
		// for story mode.
		storyObj = GameObject.Find("Story");
		if (storyObj != null)
		{
			// Tries story_teller first and falls back to tutorial_teller.
			scStory = (MonoBehaviour)storyObj.GetComponent(typeof(story_teller)) ?? (MonoBehaviour)storyObj.GetComponent(typeof(tutorial_teller));
			// With a Story object present the VS object is removed, so story play runs without it.
			Destroy(GameObject.Find("VS"));
		}
		
		// The previous level name is kept before being overwritten; LoadResources compares it with
		// the current level to choose between the VS result and the VS opening.
		backupLastLevelName = gi.lastLevelName;
		gi.lastLevelName = Application.loadedLevelName;
		scFader = (fader)this.GetComponent(typeof(fader));
		scDrawFPS = (draw_fps)this.GetComponent(typeof(draw_fps));
		scEventScene = (event_scene)this.GetComponent(typeof(event_scene));
		scArcadeHud = (gui_arcade_hud)this.GetComponent(typeof(gui_arcade_hud));
		scVSTop = (gui_vs_top)this.GetComponent(typeof(gui_vs_top));
		scPitchInfo = (gui_pitch_info)this.GetComponent(typeof(gui_pitch_info));
		scReadyGo = (gui_ready_go)this.GetComponent(typeof(gui_ready_go));
		scResult = (gui_result)this.GetComponent(typeof(gui_result));
		scResultText = (gui_result_text)this.GetComponent(typeof(gui_result_text));
		scRewardText = (gui_reward_text)this.GetComponent(typeof(gui_reward_text));
		scSpecialballText = (gui_specialball_text)this.GetComponent(typeof(gui_specialball_text));
		scStrikezone = (gui_strikezone)this.GetComponent(typeof(gui_strikezone));
		scSceneManager = (scene_manager)this.GetComponent(typeof(scene_manager));
		scCyclingController = (cycling_controller)this.GetComponent(typeof(cycling_controller));
		scBallFT = (gui_ball_ft)this.GetComponent(typeof(gui_ball_ft));
		// Added at runtime rather than looked up, unlike the other GUI components.
		scBottomText = (gui_bottom_text)this.gameObject.AddComponent(typeof(gui_bottom_text));
		
		// Web builds get gui_web_input; other builds use the hit button plus jog or gyro
		// components, and LoadResources picks between them by whether scWebInput is set.
		if(gi.IsWeb())
		{
			scWebInput = (gui_web_input)this.gameObject.AddComponent(typeof(gui_web_input));
		}
		else
		{
			scHitButton = (gui_hit_button) this.GetComponent(typeof(gui_hit_button));
			scJogABS 	= (gui_jog_abs)this.GetComponent(typeof(gui_jog_abs));	
			scGyroABS 	= (gui_gyro_abs)this.GetComponent(typeof(gui_gyro_abs));	
		}

        // Back area covers the full width and the top 15% of the screen height.
        rcBack = new Rect(0, 0, gi.width, gi.height * 0.15f);  
        
        bgm.audio.Stop();
        
        isShow = true;
        
        // Sent last, after every reference LoadResources uses has been cached.
        this.SendMessage("LoadResources");
	}
	
	
	/// <summary>
	/// Coroutine that yields on bundle loads; it may run more than once, and existing bundles,
	/// controllers and effects are reused, not created again.
	/// </summary>
	public virtual IEnumerator LoadResources()
	{
		gi.thisObj.SendMessage("ShowLoadingIcon");
			
		scPIP = (pip_controller)GameObject.Find("PIP/PIPCamera").GetComponent(typeof(pip_controller));	

		if(storyObj != null)
		{
			// In story VS only the LIP controller is added, and only when PIP is off.
			if(gi.IsVS() && gi.isPIP == false && scLIP == null)		scLIP = (lip_controller)this.gameObject.AddComponent(typeof(lip_controller));
		}
		else if(gi.IsVS() == true && scVsUserController == null)
		{
			scVsUserController = (vs_user_controller)this.gameObject.AddComponent(typeof(vs_user_controller));			
			if(gi.isPIP == false && scLIP == null)		scLIP = (lip_controller)this.gameObject.AddComponent(typeof(lip_controller));			
		}
		else if(gi.gameMode == game_info.GAMEMODE_SINGLE || gi.gameMode == game_info.GAMEMODE_DAILY)
		{
			if(scArcadeController == null) scArcadeController = (arcade_controller)this.gameObject.AddComponent(typeof(arcade_controller));
			
			if(gi.IsArcadePhase())
			{
				string path;
				if(abTrip == null)
				{
					path = gi.GetAssetBundlePath() + "ui_tip.ab";
					// Waits for the asset manager's load coroutine before reading the bundle back
					// by path.
					yield return abm.StartCoroutine(abm.LoadAsset(path));
					abTrip = abm.GetAssetObj(path);
				}					
				
				if(scTrip == null) scTrip = (story_goal_trip)this.gameObject.AddComponent(typeof(story_goal_trip));
				scTrip.LoadRes(abTrip);					
			}
		}
	
		string path2;		
		if(abGame == null)
		{
			path2 = gi.GetAssetBundlePath() + "ui_game.ab";
			yield return abm.StartCoroutine(abm.LoadAsset(path2));
			abGame = abm.GetAssetObj(path2);				
		}

		// Local flag, separate from the isReloading field: it stays true when the effects already
		// exist, which skips effect creation, the opening GUI messages and the story pre-loading.
		bool isReloading = true;
		if(effHomerun == null)
		{
			isReloading = false;
			//이펙트 load 하는것.
			string effPath = "effect_lo/";
			// Screen height picks the effect set: 1080 loads from effect_hi/, 480 from effect_lo/.
			if (gi.height >= 720)
			{
				effPath = "effect_hi/";
			}
			
			GameObject effMaster;
			
			effMaster = (GameObject)Resources.Load(effPath + "judge_homerun", typeof(GameObject));
			effHomerun = (GameObject)Instantiate(effMaster, new Vector3(0, -(50000), 0), Quaternion.identity);
			effHomerunEmit = effHomerun.GetComponentsInChildren(typeof(ParticleEmitter));
			gi.ParticleEmitterOff(effHomerunEmit);

			effMaster = (GameObject)Resources.Load(effPath + "judge_out_homerun", typeof(GameObject));
			effOutHomerun = (GameObject)Instantiate(effMaster, new Vector3(0, -(50000), 0), Quaternion.identity);
			effOutHomerunEmit = effOutHomerun.GetComponentsInChildren(typeof(ParticleEmitter));
			gi.ParticleEmitterOff(effOutHomerunEmit);
			
			effMaster = (GameObject)Resources.Load(effPath + "judge_crash", typeof(GameObject));
			effCrash = (GameObject)Instantiate(effMaster, new Vector3(0, -(50000), 0), Quaternion.identity);
			effCrashEmit = effCrash.GetComponentsInChildren(typeof(ParticleEmitter));
			gi.ParticleEmitterOff(effCrashEmit);

			effMaster = (GameObject)Resources.Load(effPath + "judge_foul", typeof(GameObject));
			effFoul = (GameObject)Instantiate(effMaster, new Vector3(0, -(50000), 0), Quaternion.identity);
			effFoulEmit = effFoul.GetComponentsInChildren(typeof(ParticleEmitter));
			gi.ParticleEmitterOff(effFoulEmit);

			effMaster = (GameObject)Resources.Load(effPath + "judge_hit", typeof(GameObject));
			effHit = (GameObject)Instantiate(effMaster, new Vector3(0, -(50000), 0), Quaternion.identity);
			effHitEmit = effHit.GetComponentsInChildren(typeof(ParticleEmitter));
			gi.ParticleEmitterOff(effHitEmit);
			
			black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		}
		
		// Every component takes what it needs from abGame here, before the bundle may be unloaded
		// below.
		imgWait = (Texture2D)abGame.Load("wait", typeof(Texture2D));
		scEventScene.LoadRes(abGame);
		scStrikezone.LoadRes(abGame);
		scPitchInfo.LoadRes(abGame);
		scReadyGo.LoadRes(abGame);
		scResult.LoadRes(abGame);
		scResultText.LoadRes(abGame);
		scRewardText.LoadRes(abGame);
		scSpecialballText.LoadRes(abGame);
		scBallFT.LoadRes(abGame);
		
		if(scWebInput)
		{
			scWebInput.LoadRes(abGame, scStrikezone);
		}
		else
		{
			scHitButton.LoadRes(abGame);
			
			if(gi.isGyro)	scGyroABS.LoadRes(abGame);
			else			scJogABS.LoadRes(abGame);				
		}

		int curGameMode = gi.gameMode;
		if(curGameMode == game_info.GAMEMODE_SINGLE || curGameMode == game_info.GAMEMODE_DAILY)
		{
			scArcadeHud.LoadRes(abGame);
			// The arcade opening is sent only on a first load outside story mode.
			if(storyObj == null && isReloading == false)
				scArcadeController.SendMessage("ArcadeGUIOpenning", true);
		}
		else if(curGameMode == game_info.GAMEMODE_VS_USER || curGameMode == game_info.GAMEMODE_VS_COM)
		{
			scVSTop.LoadRes(abGame);
			if(storyObj == null && isReloading == false)
				if(backupLastLevelName == Application.loadedLevelName)	scVsUserController.SendMessage("VSResultShow", gi.vsWinSlot);
				else																											scVsUserController.SendMessage("VSGUIOpenning");
		}
		
		// Bundles are released unless assets are kept, and always in VS user mode; the null reset
		// makes the next LoadResources load them again.
		if(gi.IsKeepAsset() == false || gi.gameMode == game_info.GAMEMODE_VS_USER)
		{
			abm.UnloadAsset(abGame, false);
			abGame = null;
			
			abm.UnloadAsset(abTrip, false);
			abTrip = null;	
		}
		
		Resources.UnloadUnusedAssets();
		
		gi.thisObj.SendMessage("HideLoadingIcon");
		
		if(storyObj != null && isReloading == false)
		{
			Vector3 c = transform.position;
			// The camera is lifted by a large offset and cleared to a solid color while PreLoading
			// runs; the same offset is subtracted afterwards, so the position ends where it began.
			c.y += 1000000;
			transform.position = c;			
			camera.clearFlags = CameraClearFlags.SolidColor;
			yield return StartCoroutine(PreLoading());
			
			Vector3 cc = transform.position;
			cc.y -= 1000000;
			transform.position = cc;
			camera.clearFlags = CameraClearFlags.Skybox;
			
			// The story starts only after pre-loading finishes and the camera is restored.
			scStory.ShowStoryBeginning();			
		}		
		
		// Marks loading done; the pause-reload path waits for this.
		isLoaded = true;
	}
	
	
	/// <summary>
	/// Coroutine form lets the resume path wait for dialog input or for loading to finish.
	/// </summary>
	public virtual IEnumerator OnApplicationPause(bool pause)
	{
		if(pause)
		{
			// 게임중에 PAUSE 발생.
			
			// VS인 경우.
			if(gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)
			{									
	            // isClosing is set before the exit message is sent for the online VS match.
	            isClosing = true;

	            // 대결중에 일어난 disconnect로 user exit가 전송되지 않도록 한다
	            // 곧 KickUser(disconnect)에 의하여 나가질 것이며
	            // 모든 사용자가 exited이면 방이 삭제되고, 다시 시작되면 새 방이 생성
	            scNet.SetUserExitFilter(NetAdaptor.USER_EXIT_FILETER_IGNORE);
	            
	            scNet.StartCoroutine(scNet.SendExitMatchUpRoom());
	            
	            // input이 휴식 중 실행되는 것을 방지
	            if(!gi.isInputAvail)
	            {
	            	// 상대가 친구승낙 창 뛰운 상태에서 background로 나감
	            	gi.thisObj.SendMessage("HideDlgChoice");
	            }
			}
					
		} else {
			// background에서 돌아옴.
			if(gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER)
			{
				gi.thisObj.SendMessage("ShowDlgNotifyLarge", gi.GetText(gi.TXT_RESUME_GAME));
				// Online VS on resume does not continue the match; it notifies and leaves through
				// OnExitUpperLevel.
				StartCoroutine(OnExitUpperLevel());  
			} else if(gi.IsKeepAsset()) {
				gi.dlgResume.ShowDlgResumeYesNo("PAUSE", gi.GetText(gi.TXT_ASK_CONTINUE_PLAY));
				while(!gi.isInputAvail) yield return null;
				// Choice 0 releases the scene and loads the "single" level; any other choice
				// continues play.
				if(gi.dlgChoiceNum == 0)
				{
					ReleaseScene();
					Application.LoadLevel("single");
				}
			}
			else if(gi.IsPauseReload())
			{
				while(isLoaded == false)	yield return null;				
				this.SendMessage("ReloadForPause");
			}
			else
			{
				// The character is released before the notice and the exit to the upper level.
				gi.curChar.Release();	
				gi.thisObj.SendMessage("ShowDlgNotifyLarge", gi.GetText(gi.TXT_RESUME_GAME));
				StartCoroutine(OnExitUpperLevel());  
			}
		}            
	}
	
	/// <summary>
	/// Reports the field, not the local flag of the same name inside LoadResources.
	/// </summary>
	public virtual bool IsReloading()
	{
		return isReloading;
	}
}
