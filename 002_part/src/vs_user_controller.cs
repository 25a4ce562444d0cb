/*
 * Runs the versus screen shown before and after a duel. It loads both characters and the shared UI
 * bundle, attaches a set of GUI components to this object, animates them in and out with timed
 * coroutines, and then hands control to the game controller or loads the lobby or main scene.
 * VSGUIOpenning and VSResultShow build the screen and VSGUIClosing tears it down, while Update and
 * DrawGUI act only while isShow is set. Character swaps are queued by face-slider picks or
 * opponent network messages and started from Update, so at most one load per side runs at a time.
 * Much of the wiring goes through SendMessage, so handler names here must match those invoked on
 * this object, the network object and GameInfo.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Object = UnityEngine.Object;

[System.Serializable]
public class vs_user_controller : MonoBehaviour {
    private CharInfo 		myCharInfo;
    private CharInfo 		enemyCharInfo;

    private game_info 		gi;
    private game_controller		gc;
    private assetbundle_manager	abm;

    /// <summary>
    /// Handle to the ui_vs.ab bundle, or null when it is not held. VSGUIOpenning and VSResultShow
    /// load it on demand and drop it again once the components have taken their resources, unless
    /// assets are kept and the mode is not user-vs-user.
    /// </summary>
    private AssetBundle		abObj;

    private play_sound		sfx;
    private play_bgm		bgm;

    private GameObject		net;
    private NetAdaptor		scNet;

    /// <summary>
    /// Set once the screen's GUI components exist and cleared after closing. Update and DrawGUI do
    /// nothing while it is false, and VSGUIClosing skips the whole teardown and just fades out.
    /// </summary>
    private	bool			isShow;
    /// <summary>
    /// Marks that the player or a room break chose to leave rather than start a game. VSGUIClosing
    /// then releases the match and loads another scene instead of preloading the game, and Update
    /// ignores further input.
    /// </summary>
    private bool			isBtExit;
    /// <summary>
    /// Blocks input and hides the exit button while a transition coroutine runs.
    /// </summary>
    private bool			isExitHold;

    private bool			isOppReady;
    /// <summary>
    /// Set by OnMatchUpStart; VSGUIClosing copies it as isHomeStage to the selected slot and the
    /// current character before the game starts.
    /// </summary>
    private bool			isYourStadium;

    /// <summary>
    /// Counts character loads in flight for each side; VSGUIClosing waits until both are zero
    /// before reparenting the characters.
    /// </summary>
    private int				youCharLoading;
    private int				oppCharLoading;

    private float			sc;
    /// <summary>
    /// Time the exit button was pressed, which drives the press effect in DrawGUI; a negative value
    /// means no effect is playing.
    /// </summary>
    private float			startTime = -1;
    /// <summary>
    /// Offset passed to every GUI component when drawing; ShakeCamera jiggles it and then resets it
    /// to zero.
    /// </summary>
    private Vector2			adjustPos;

    private Texture2D		btEff;

    private Texture2D		btExit;
    private Texture2D		btExitA;
    private Rect			rcExit;

    private gui_back_slide        	scGUIBackSlide;
    private gui_vs_char_render    	scGUICharRender;
    private gui_you_opponent      	scGUIYouOpponent;
    private gui_vs_duel_start     	scGUIVSDuelStart;
    private gui_vs_mark           	scGUIVSMark;
    private gui_vs_chat           	scGUIVSChat;

    private gui_vs_result          	scGUIVSResult;
    private gui_vs_win_stamp       	scGUIWinStamp;
    private gui_vs_lose_stamp      	scGUILoseStamp;

    private gui_face_slider      	scGUIFaceSliderL;
    private gui_face_slider      	scGUIFaceSliderR;

    private gui_buy_item			scGUIBuy;

    /// <summary>
    /// Pending slot picks, where -1 means nothing is queued. Update starts LoadLeftChar or
    /// LoadOppChar when a slot is queued and no load for that side is running, and a newer pick
    /// replaces an older one that has not started yet.
    /// </summary>
    private bool			isLeftCharLoading;
    private int 			queuedCharL = -1;
    private int 			queuedOppChar = -1;
    private bool			isOppCharLoading;

    //-------------------------------------------------------------------//
    public virtual void Start(){
	// Shared objects are looked up by name, so GameInfo, SFX, BGM and Network must exist in the
	// scene, or the chained GetComponent call throws on the null result.
	gi 		= GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
	gc 		= gameObject.GetComponent(typeof(game_controller)) as game_controller;
	abm		= GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)) as assetbundle_manager;
	sfx		= GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
	bgm		= GameObject.Find("BGM").GetComponent(typeof(play_bgm)) as play_bgm;
	net		= GameObject.Find("Network");
	scNet		= net.GetComponent(typeof(NetAdaptor)) as NetAdaptor;
	// The chat component must already sit on this object; it is not added here like the other GUI
	// parts, and closing only hides it.
	scGUIVSChat	= GetComponent(typeof(gui_vs_chat)) as gui_vs_chat;

	bgm.audio.Stop();
	sc = gi.GetResourcesScale();

	btEff	= (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
	btExit	= (Texture2D)Resources.Load("gui/Btn_Back_no", typeof(Texture2D));
	btExitA	= (Texture2D)Resources.Load("gui/Btn_Back_pr", typeof(Texture2D));
	// Anchors the exit button to the top right corner with 1% margins; with gi.width 1280, a 100
	// px texture and sc 1, x = 1267.2 - 100 = 1167.2.
	rcExit	= new Rect(gi.width * 0.99f - btExit.width * sc, gi.height * 0.01f, btExit.width * sc, btExit.height * sc);
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator VSGUIOpenning(){
	// In online user-vs-user mode an invalid matchup means the room is gone: clear the exit flag,
	// leave to the upper level and notify the player without building any GUI, which leaves isShow
	// false.
	if (gi.isOnline && gi.gameMode == game_info.GAMEMODE_VS_USER && !scNet.IsValidMatchup()) {
		scNet.ClearUserExitRoomFlag();
		SendMessage("OnExitUpperLevel");
		gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_EXITED_ROOM));
		yield break;
	}
	gi.thisObj.SendMessage("ShowLoadingIcon");

	// LoadChars loads only the sides whose character object is missing, so both models exist
	// before the GUI is built.
	yield return StartCoroutine(LoadChars());

	// The bundle is still held here only if the unload step below was skipped on an earlier pass.
	if (!abObj) {
		string path	= gi.GetAssetBundlePath() + "ui_vs.ab";

		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abObj		= abm.GetAssetObj(path);
	}

	isExitHold	= true;

	// Fresh components are added on every opening; VSGUIClosing destroys them again, and all of
	// them load from abObj before it may be dropped below.
	scGUIBackSlide  	= gameObject.AddComponent(typeof(gui_back_slide)) as gui_back_slide;
	scGUICharRender 	= gameObject.AddComponent(typeof(gui_vs_char_render)) as gui_vs_char_render;
	scGUIYouOpponent	= gameObject.AddComponent(typeof(gui_you_opponent)) as gui_you_opponent;
	scGUIVSDuelStart	= gameObject.AddComponent(typeof(gui_vs_duel_start)) as gui_vs_duel_start;
	scGUIVSMark     	= gameObject.AddComponent(typeof(gui_vs_mark)) as gui_vs_mark;
	scGUIBuy		= gameObject.AddComponent(typeof(gui_buy_item)) as gui_buy_item;

	scGUIBackSlide.LoadRes();
	scGUICharRender.LoadRes(abObj);
	scGUIYouOpponent.LoadRes(abObj);
	scGUIVSDuelStart.LoadRes(abObj);
	scGUIVSMark.LoadRes(abObj);
	scGUIBuy.LoadRes();
	scGUIVSChat.LoadRes(abObj);

	scGUIFaceSliderL    = gameObject.AddComponent(typeof(gui_face_slider)) as gui_face_slider;
	// Each face slider loads asynchronously and is awaited before the next one is added.
	yield return scGUIFaceSliderL.StartCoroutine(scGUIFaceSliderL.LoadRes());

	scGUIFaceSliderR    = gameObject.AddComponent(typeof(gui_face_slider)) as gui_face_slider;
	yield return scGUIFaceSliderR.StartCoroutine(scGUIFaceSliderR.LoadRes());

	// Outside kept-asset mode, and always in user-vs-user mode, the bundle and the sliders' loaded
	// resources are dropped once every component has taken what it needs.
	if (!gi.IsKeepAsset() || gi.gameMode == game_info.GAMEMODE_VS_USER) {
		abm.UnloadAsset(abObj, false);
		abObj		= null;

		scGUIFaceSliderL.ReleaseRes();
		scGUIFaceSliderR.ReleaseRes();
	}

	isShow		= true;
	isBtExit	= false;

	gi.thisObj.SendMessage("HideLoadingIcon");

	sfx.Play(play_sound.SFX_SLIDE_03);
	SendMessage("VSBackSlideIn", true);

	// The scene camera stays off while the versus screen covers it; VSGUIClosing switches it back
	// on in both paths.
	camera.enabled	= false;
	yield return new WaitForSeconds(0.2f);

	scGUICharRender.FadeInVSChar();
	yield return new WaitForSeconds(0.4f);

	scGUIVSDuelStart.ShowDuelStart();
	scGUIYouOpponent.ShowYouOpponent();
	scGUIVSChat.ShowChat();

	// Asks the network object for the opponent's ready state now that the char render exists;
	// OnOppReady updates the GUI only once scGUICharRender is set.
	net.SendMessage("UpdateOppReady");

	// Centres a three-face slider on the left quarter: with width 1280 and a slider width of 300,
	// x = 320 - 150 = 170.
	float faceX	= gi.width * 0.25f - scGUIFaceSliderL.GetWidth(3)/2;
	scGUIFaceSliderL.ShowFaceSlider((int)faceX, (int)(gi.height * 0.69f), 3, gi.slots);
	scGUIFaceSliderL.SelectFaceSlot(gi.selectedSlot);

	faceX		= gi.width * 0.75f - scGUIFaceSliderR.GetWidth(3)/2;
	scGUIFaceSliderR.ShowFaceSlider((int)faceX, (int)(gi.height * 0.69f), 3, gi.oppSlots);
	scGUIFaceSliderR.SelectFaceSlot(gi.oppSelSlot);

	// Against a user only the left slider accepts touches. Against the computer the player may
	// also pick the opponent's character through the right slider, which OnFaceSelected handles.
	if(gi.gameMode == game_info.GAMEMODE_VS_USER) {
		scGUIFaceSliderL.yourTouch(true);
		scGUIFaceSliderR.yourTouch(false);
	} else {
		scGUIFaceSliderL.yourTouch(true);
		scGUIFaceSliderR.yourTouch(true);
	}

	sfx.Play(play_sound.SFX_SLIDE_01);
	yield return scGUIVSMark.StartCoroutine(scGUIVSMark.VSMarkSlideIn());
	sfx.Play(play_sound.SFX_CRASH_02);
	print (" =========1111= sound 03");
	bgm.PlayBGM("sub03");
	// Input is released only after the mark slide and the music have started.
	isExitHold	= false;
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator VSGUIClosing() {
	gi.AddConsoleMsg("VSGUIClosing()");
	// Input stays held for the whole close and is released at the very end, also on the exit path.
	isExitHold	= true;
	gc.ClearWaitOpponent();
	// If nothing is shown there are no components to tear down, so it only fades out to the upper
	// level.
	if (!isShow) {
		SendMessage("StartFadeOut", "OnExitUpperLevel");
		yield break;
	}
	sfx.Play(play_sound.SFX_SLIDE_01);
gi.AddConsoleMsg("VSGUIClosing() : scGUIVSMark.VSMarkSlideOut();");
	scGUIVSMark.VSMarkSlideOut();
	scGUICharRender.FadeOutVSChar();
	scGUIVSDuelStart.HideDuelStart();
	scGUIFaceSliderL.HideFaceSlider();
	scGUIFaceSliderR.HideFaceSlider();
	scGUIYouOpponent.HideYouOpponent();
	scGUIVSChat.HideChat();
gi.AddConsoleMsg("VSGUIClosing() : youCharLoading="+youCharLoading+", oppCharLoading="+oppCharLoading+", isLeftCharLoading="+isLeftCharLoading+", queuedCharL="+queuedCharL+", isOppCharLoading="+isOppCharLoading+", queuedOppChar="+queuedOppChar);
	// Waits until every queued or running character load on both sides has finished, so neither
	// character is swapped while being reparented or handed to the game.
	while (youCharLoading > 0 || oppCharLoading > 0 || isLeftCharLoading || queuedCharL >= 0 || isOppCharLoading || queuedOppChar >= 0)
		yield return null;

	// Both character objects are moved under GameInfo before this screen's components are
	// destroyed.
	gi.curChar.obj.transform.parent			= GameObject.Find("GameInfo").gameObject.transform;

	gi.pitcherInfo.obj.transform.parent		= GameObject.Find("GameInfo").gameObject.transform;

	bgm.audio.Stop();

	// Game path: store the pre-game level, which VSResultShow compares to show the level-up
	// dialog, mark the home stage, preload and start the game, then wait until the controller
	// reaches its opening state.
	if (!isBtExit) {
		gi.oldLv	= gi.curChar.lv;
	gi.SendMessage("ShowLoadingIcon");
	gi.slots[gi.selectedSlot].isHomeStage	= isYourStadium;
	gi.curChar.isHomeStage			= isYourStadium;

	gi.AddConsoleMsg("VSGUIClosing() : yield gc.PreLoading();");
		yield return gc.StartCoroutine(gc.PreLoading());

		camera.enabled	= true;

		SendMessage("StartGame");

gi.AddConsoleMsg("VSGUIClosing() : while( gc.state != gc.STATE_OPENNING )");
		while (gc.state != game_controller.STATE_OPENNING)
			yield return null;

	gi.SendMessage("HideLoadingIcon");
	} else {
		// Exit path: hide the stage and player character, release the pitcher and the opponent,
		// re-enable the camera and move this object 1,000,000 units up on y.
		gi.HideCurStage();
		gi.HideCurCharObj();

		gi.pitcherInfo.Release();
		gi.pitcherInfo	 	= null;

		gi.ReleaseOpponent();

		camera.enabled	= true;

		float dstY = gameObject.transform.position.y + 1000000;
		Vector3 tmp = gameObject.transform.position;
		tmp.y = dstY;
		gameObject.transform.position = tmp;

	}

	sfx.Play(play_sound.SFX_SLIDE_03);
gi.AddConsoleMsg("VSGUIClosing() : yield scGUIBackSlide.VSBackSlideOut(isBtExit);");
	// The back slide must finish before the sliders' resources are released and the components
	// destroyed.
	yield return scGUIBackSlide.StartCoroutine(scGUIBackSlide.VSBackSlideOut(isBtExit));

	isShow			= false;

gi.AddConsoleMsg("VSGUIClosing() : scGUIFaceSliderL.ReleaseRes();");
	scGUIFaceSliderL.ReleaseRes();
	scGUIFaceSliderR.ReleaseRes();

	Destroy(scGUIBackSlide);
	Destroy(scGUICharRender);
	Destroy(scGUIYouOpponent);
	Destroy(scGUIVSDuelStart);
	Destroy(scGUIVSMark);

	Destroy(scGUIFaceSliderL);
	Destroy(scGUIFaceSliderR);

	Destroy(scGUIBuy);

	// On exit the scene and any still-held bundle are released, then the lobby is loaded after a
	// user match, or the main scene otherwise.
	if (isBtExit) {
	gi.AddConsoleMsg("VSGUIClosing() : gc.ReleaseScene();");
		gc.ReleaseScene();

		if (abObj) {
			abm.UnloadAsset(abObj);
			abObj	= null;
		}

		if (gi.gameMode == game_info.GAMEMODE_VS_USER) Application.LoadLevel("lobby");
		else Application.LoadLevel("main");
	}
	isExitHold	= false;
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator VSResultShow(int winSlot) {
	// Rebuilds the versus screen after a duel with result components added, shows the results and
	// the win and lose stamps, then returns to the same selection state that VSGUIOpenning ends
	// in. A winSlot of 0 puts the win stamp on the left player; any other value puts it on the
	// right.
	gi.thisObj.SendMessage("ShowLoadingIcon");

	if (!abObj) {
		string path	= gi.GetAssetBundlePath() + "ui_vs.ab";

		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abObj		= abm.GetAssetObj(path);
	}

	isExitHold	= true;

	scGUIBackSlide  	= gameObject.AddComponent(typeof(gui_back_slide)) as gui_back_slide;
	scGUICharRender 	= gameObject.AddComponent(typeof(gui_vs_char_render)) as gui_vs_char_render;
	scGUIYouOpponent	= gameObject.AddComponent(typeof(gui_you_opponent)) as gui_you_opponent;
	scGUIVSDuelStart	= gameObject.AddComponent(typeof(gui_vs_duel_start)) as gui_vs_duel_start;
	scGUIVSMark     	= gameObject.AddComponent(typeof(gui_vs_mark)) as gui_vs_mark;
	scGUIBuy		= gameObject.AddComponent(typeof(gui_buy_item)) as gui_buy_item;

	scGUIBackSlide.LoadRes();
	scGUICharRender.LoadRes(abObj);
	scGUIYouOpponent.LoadRes(abObj);
	scGUIVSDuelStart.LoadRes(abObj);
	scGUIVSMark.LoadRes(abObj);
	scGUIBuy.LoadRes();
	scGUIVSChat.LoadRes(abObj);

	scGUIFaceSliderL    = gameObject.AddComponent(typeof(gui_face_slider)) as gui_face_slider;
	yield return scGUIFaceSliderL.StartCoroutine(scGUIFaceSliderL.LoadRes());

	scGUIFaceSliderR    = gameObject.AddComponent(typeof(gui_face_slider)) as gui_face_slider;
	yield return scGUIFaceSliderR.StartCoroutine(scGUIFaceSliderR.LoadRes());

	scGUIVSResult   	= gameObject.AddComponent(typeof(gui_vs_result)) as gui_vs_result;
	scGUIWinStamp   	= gameObject.AddComponent(typeof(gui_vs_win_stamp)) as gui_vs_win_stamp;
	scGUILoseStamp  	= gameObject.AddComponent(typeof(gui_vs_lose_stamp)) as gui_vs_lose_stamp;

	scGUIVSResult.LoadRes(abObj);
	scGUIWinStamp.LoadRes(abObj);
	scGUILoseStamp.LoadRes(abObj);

	if (!gi.IsKeepAsset() || gi.gameMode == game_info.GAMEMODE_VS_USER) {
		abm.UnloadAsset(abObj, false);
		abObj		= null;
	}

	isShow		= true;
	gi.thisObj.SendMessage("HideLoadingIcon");

	scGUICharRender.FadeInVSChar();
	scGUIVSMark.VSMarkFadeIn();

	sfx.Play(play_sound.SFX_SLIDE_03);
	// The back slide starts without being awaited; 0.55 s later the crash sound plays and the draw
	// offset shakes.
	scGUIBackSlide.StartCoroutine(scGUIBackSlide.VSBackSlideIn(false));
	yield return new WaitForSeconds(0.55f);
	sfx.Play(play_sound.SFX_CRASH_01);
	StartCoroutine(ShakeCamera(7));

	camera.enabled	= false;

	VSResultInfo	riYou;
	VSResultInfo 	riOpp;

	// Against the computer the panels get random figures. dp and gp fall in [500, 5000), exp in
	// [500, 50000) and each plus value in [50, 500), since the integer Random.Range excludes its
	// maximum.
	if (gi.gameMode == game_info.GAMEMODE_VS_COM) {
		riYou		= new VSResultInfo();
		riOpp		= new VSResultInfo();

		riYou.nation	= gi.curUser.nation;
		riYou.title		= gi.curUser.callTitle;
		riYou.name		= gi.curUser.name;
		riYou.dp		= UnityEngine.Random.Range(500, 5000);
		riYou.dpPlus	= UnityEngine.Random.Range(50, 500);
		riYou.exp		= UnityEngine.Random.Range(500, 50000);
		riYou.expPlus	= UnityEngine.Random.Range(50, 500);
		riYou.gp		= UnityEngine.Random.Range(500, 5000);
		riYou.gpPlus	= UnityEngine.Random.Range(50, 500);

		riOpp.nation	= gi.oppUser.nation;
		riOpp.title		= gi.oppUser.callTitle;
		riOpp.name		= gi.oppUser.name;

		riOpp.dp		= UnityEngine.Random.Range(500, 5000);
		riOpp.dpPlus	= UnityEngine.Random.Range(50, 500);
		riOpp.exp		= UnityEngine.Random.Range(500, 50000);
		riOpp.expPlus	= UnityEngine.Random.Range(50, 500);
		riOpp.gp		= UnityEngine.Random.Range(500, 5000);
		riOpp.gpPlus	= UnityEngine.Random.Range(50, 500);
	} else {
		// Otherwise the stored results from gi are shown, the penalty flag is cleared, and when
		// online the network adaptor refreshes the dynamic attributes.
		gi.isGamePenalty= false;
		riYou		= gi.youResultInfo;
		riOpp		= gi.oppResultInfo;

		if (gi.isOnline) scNet.UpdateDynamicAttrs();
	}

	yield return scGUIVSResult.StartCoroutine(scGUIVSResult.ShowVSResult(riYou, riOpp));

	// oldLv was stored in VSGUIClosing before the game started.
	if (gi.oldLv < gi.curChar.lv) gi.dlgLevelup.ShowDlgLevelup();

	// The lose stamp runs alongside the win stamp, and only the win stamp is awaited; the left is
	// 25% and the right 75% of screen width.
	if (winSlot == 0) {
		scGUILoseStamp.StartCoroutine(scGUILoseStamp.ShowLoseStamp((int)(gi.width * 0.75f), (int)(gi.height * 0.1f)));
		yield return scGUIWinStamp.StartCoroutine(scGUIWinStamp.ShowWinStamp((int)(gi.width * 0.25f), (int)(gi.height * 0.1f)));
	} else {
		scGUILoseStamp.StartCoroutine(scGUILoseStamp.ShowLoseStamp((int)(gi.width * 0.25f), (int)(gi.height * 0.1f)));
		yield return scGUIWinStamp.StartCoroutine(scGUIWinStamp.ShowWinStamp((int)(gi.width * 0.75f), (int)(gi.height * 0.1f)));
	}

	scGUIWinStamp.HideWinStamp();
	scGUILoseStamp.HideLoseStamp();

	scGUICharRender.PlayCharWinLoseMotion(winSlot);

	yield return new WaitForSeconds(0.5f);

	// The winner laughs: the player's current character when winSlot is 0, otherwise the pitcher.
	if (winSlot == 0) sfx.PlayCharHaha(gi.GetCharObjectName(gi.curChar));
	else sfx.PlayCharHaha(gi.GetCharObjectName(gi.pitcherInfo));

	bgm.PlayBGM("result");

	yield return new WaitForSeconds(2.5f);

	scGUICharRender.FadeOutVSChar();
	scGUIVSMark.VSMarkFadeOut();
	sfx.Play(play_sound.SFX_SLIDE_02);
	yield return scGUIVSResult.StartCoroutine(scGUIVSResult.HideVSResult());

	// DrawGUI draws the stamps only while scGUIVSResult is alive, so destroying it also stops
	// those draws.
	Destroy(scGUIWinStamp);
	Destroy(scGUILoseStamp);
	Destroy(scGUIVSResult);

	scGUICharRender.FadeInVSChar();
	scGUICharRender.PlayCharIdleMotion();

	yield return new WaitForSeconds(0.3f);

	scGUIVSDuelStart.ShowDuelStart();
	scGUIYouOpponent.ShowYouOpponent();
	scGUIVSChat.ShowChat();

	float faceX	= gi.width * 0.25f - scGUIFaceSliderL.GetWidth(3)/2;
	scGUIFaceSliderL.ShowFaceSlider((int)faceX, (int)(gi.height * 0.69f), 3, gi.slots);
	scGUIFaceSliderL.SelectFaceSlot(gi.selectedSlot);

	faceX		= gi.width * 0.75f - scGUIFaceSliderR.GetWidth(3)/2;
	scGUIFaceSliderR.ShowFaceSlider((int)faceX, (int)(gi.height * 0.69f), 3, gi.oppSlots);
	scGUIFaceSliderR.SelectFaceSlot(gi.oppSelSlot);

	if(gi.gameMode == game_info.GAMEMODE_VS_USER) {
		scGUIFaceSliderL.yourTouch(true);
		scGUIFaceSliderR.yourTouch(false);
	} else {
		scGUIFaceSliderL.yourTouch(true);
		scGUIFaceSliderR.yourTouch(true);
	}

	sfx.Play(play_sound.SFX_SLIDE_01);
	yield return scGUIVSMark.StartCoroutine(scGUIVSMark.VSMarkSlideIn());
	sfx.Play(play_sound.SFX_CRASH_02);
	print (" =====22222===== sound 03");
	bgm.PlayBGM("sub03");
	isExitHold	= false;

    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator LoadChars() {
	// Loads the player's character only if its object is missing, equips the selected uniform or
	// else the default costume, and drops its bundle under the same rule as the UI bundle.
	if (!gi.curChar.obj) {
		yield return gi.StartCoroutine(gi.LoadCurChar());
		if (gi.curChar.selectedUniform >= 0) gi.curChar.EquipAllBySelected();
		else gi.EquipDefaultCostume(gi.curChar);

		gi.curChar.EquipAllBySelected();

		if (!gi.IsKeepAsset() || gi.gameMode == game_info.GAMEMODE_VS_USER) {
			abm.UnloadAsset(gi.curChar.ab, false);
			gi.curChar.ab = null;
		}
	}

	// The opponent, held in pitcherInfo, gets the same treatment, and unused costume parts are
	// cleaned up afterwards.
	if (!gi.pitcherInfo.obj) {
		yield return gi.StartCoroutine(gi.LoadChar(gi.pitcherInfo));
		if (gi.pitcherInfo.selectedUniform >= 0) gi.pitcherInfo.EquipAllBySelected();
		else gi.EquipDefaultCostume(gi.pitcherInfo);

		gi.pitcherInfo.costume.CleanUpUnnecessary();

		if (!gi.IsKeepAsset() || gi.gameMode == game_info.GAMEMODE_VS_USER) {
			abm.UnloadAsset(gi.pitcherInfo.ab, false);
			gi.pitcherInfo.ab = null;
		}
	}
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator LoadLeftChar() {
	// Runs one queued pick at a time; clearing queuedCharL at once lets a newer pick made during
	// this load get its own run from Update.
	if (isLeftCharLoading) yield break;
	if (queuedCharL <= -1) yield break;

	isLeftCharLoading = true;
	byte slot	= (byte) queuedCharL;
	queuedCharL	= -1;

	// Against a user the pick is sent to the network first, and the slot actually used is whatever
	// gi.selectedSlot holds afterwards, with the slider moved to match it.
	if (gi.gameMode == game_info.GAMEMODE_VS_USER) {
		yield return scNet.StartCoroutine (scNet.SendSelectCharacter(slot));
		scGUIFaceSliderL.yourCharSlide(gi.selectedSlot);
		slot = (byte)gi.selectedSlot;
	}

	while(youCharLoading > 0) yield return null;

	// The old character is released before the new one loads, so gi.curChar is briefly null while
	// youCharLoading is raised.
	gi.curChar.Release();
	gi.curChar = null;

	gi.selectedSlot	= slot;

	youCharLoading++;

	yield return gi.StartCoroutine(gi.LoadCurChar());
	gi.curChar.EquipAllBySelected();
	gi.curChar.costume.CleanUpUnnecessary();

	youCharLoading--;

	isLeftCharLoading = false;
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator OnFaceSelected(object obj) {
	// The left slider only queues the pick for Update. Against the computer, the right slider
	// swaps the opponent at once: it releases the pitcher, clones the chosen opponent slot and
	// loads it with the default costume.
	if (obj == scGUIFaceSliderL) {
		queuedCharL	= scGUIFaceSliderL.GetSelectedSlot();
	} else if (obj == scGUIFaceSliderR) {
		if (gi.gameMode == game_info.GAMEMODE_VS_COM) {
			gi.pitcherInfo.Release();
			gi.pitcherInfo		= null;
			gi.oppSelSlot		= scGUIFaceSliderR.GetSelectedSlot();

			gi.pitcherInfo		= gi.oppSlots[gi.oppSelSlot].Clone();
			gi.pitcherName		= gi.pitcherInfo.charName;

			yield return gi.StartCoroutine(gi.LoadChar(gi.pitcherInfo));
			gi.EquipDefaultCostume(gi.pitcherInfo);
		}
	}
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator OnReadyButton(bool ready) {
	// Against the computer, pressing ready closes the screen and starts the game. Against a user
	// the ready state is sent, and if the network reports errCode 0 it is shown for slot 0 and the
	// left slider is locked while ready.
	if (gi.gameMode == game_info.GAMEMODE_VS_COM) SendMessage("VSGUIClosing");
	else {
		yield return scNet.StartCoroutine (scNet.SetReady());
		if (scNet.errCode == 0) {
			scGUICharRender.SetReady(0, ready);
			scGUIFaceSliderL.yourTouch(!ready);
		}
	}
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator OnBuyItemClick() {
	// Shows the purchase dialog and waits until gi reports input available again.
	scGUIBuy.ShowDlgBuy("Grand Sale!!", gi.GetText(gi.TXT_AGREE_BUY_ITEM));
	while (!gi.isInputAvail) yield return null;
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator ExitRoom() {
	sfx.Play(play_sound.SFX_TOUCH);
	// The prompt states the dp loss when a game penalty is pending, and otherwise simply asks
	// whether to exit.
	gi.dlgChoice.ShowDlgChoice(
		gi.isGamePenalty ? string.Format(gi.GetText(gi.TXT_VSUSER_GAME_PENALTY), gi.DpsLose(gi.channelType)) : gi.GetText(gi.TXT_ASK_EXIT)
	);

	while(!gi.isInputAvail) yield return null;

	// Choice 0 cancels and leaves every flag untouched.
	if(gi.dlgChoiceNum == 0) yield break;

	// isBtExit makes VSGUIClosing take the exit path; in user mode the network is told to leave
	// the room before closing starts.
	isBtExit	= true;
	gc.isClosing	= true;

	if (gi.gameMode == game_info.GAMEMODE_VS_USER) net.SendMessage("SendExitMatchUpRoom");
	SendMessage("VSGUIClosing");
    }

    //-------------------------------------------------------------------//
    public virtual void BreakRoom() {
	// Takes the same exit path as ExitRoom without asking the player.
	isBtExit	= true;
	gc.isClosing	= true;

	sfx.Play(play_sound.SFX_TOUCH);

	SendMessage("VSGUIClosing");
    }

    //-------------------------------------------------------------------//
    public virtual void Update() {
	// Queued loads start before the input checks, so picks from either side are processed even
	// during transitions.
	if (!isShow) return;

	if (!isLeftCharLoading && queuedCharL > -1) SendMessage("LoadLeftChar");
	if (!isOppCharLoading && queuedOppChar > -1) SendMessage("LoadOppChar");

	if (!gi.isInputAvail || isBtExit || isExitHold)	return;

	// Space starts the duel. Escape, or a click inside the exit button, starts the press effect
	// and the exit dialog.
	if (Input.GetKeyDown(KeyCode.Space)) SendMessage("OnClickedDuelStart");
	else {
		Vector2 guiMousePos		= gi.GetMousePos();

		if (Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonDown(0) && rcExit.Contains(guiMousePos))) {
			startTime	= Time.time;
			StartCoroutine(ExitRoom());
		}
	}
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator ShakeCamera(int rng) {
	// Moves the draw offset to (rng, rng/2), then subtracts (2*rng, rng), twice over at 0.03 s
	// steps, then resets it. With rng 7 integer division gives (7,3), (-7,-4), (7,3), (-7,-4),
	// then (0,0).
	adjustPos.x	= rng;
	adjustPos.y	= rng / 2;
	yield return new WaitForSeconds (0.03f);
	adjustPos.x	-= rng*2;
	adjustPos.y	-= rng;
	yield return new WaitForSeconds (0.03f);
	adjustPos.x	= rng;
	adjustPos.y	= rng / 2;
	yield return new WaitForSeconds (0.03f);
	adjustPos.x	-= rng*2;
	adjustPos.y	-= rng;
	yield return new WaitForSeconds (0.03f);

	adjustPos	= Vector2.zero;
    }

    //-------------------------------------------------------------------//
    public virtual void DrawGUI() {
	// Components are drawn in this order with the shake offset, so later ones appear over earlier
	// ones; the buy dialog ignores the offset.
	if (!isShow) return;

	scGUICharRender.DrawGUI(adjustPos);
	scGUIVSDuelStart.DrawGUI(adjustPos);

	scGUIFaceSliderL.DrawGUI(adjustPos);
	scGUIFaceSliderR.DrawGUI(adjustPos);

	scGUIVSMark.DrawGUI(adjustPos);
	scGUIYouOpponent.DrawGUI(adjustPos);
	scGUIVSChat.DrawGUI(adjustPos);
	scGUIBuy.DrawGUI();

	if (scGUIVSResult) {
		scGUIVSResult.DrawGUI(adjustPos);
		scGUILoseStamp.DrawGUI(adjustPos);
		scGUIWinStamp.DrawGUI(adjustPos);
	}

	if (startTime > 0) {
		// The press effect grows from 1x to 3x and fades out over 1/8 s, since Lerp clamps t. At
		// 0.0625 s the scale is 2 and alpha 0.5, and once s reaches 3 the effect stops.
		float s				= Mathf.Lerp(1f, 3f, (Time.time - startTime) *8);
		float fade			= Mathf.Lerp(1f, 0f, (Time.time - startTime) *8);

		Color col			= GUI.color;
		col.a				= fade;
		GUI.color			= col;
		// The rect grows around its centre: x moves left and y moves up by half of the added width
		// and height.
		GUI.DrawTexture(new Rect(rcExit.x - (rcExit.width * s - rcExit.width)/2, rcExit.y - (rcExit.height * s - rcExit.height)/2, rcExit.width * s, rcExit.height * s), btEff);
		col					= GUI.color;
		col.a				= 1f;
		GUI.color			= col;

		if (s == 3) startTime = -1;
	}

	// The exit button is hidden while input is held, and it shows the pressed image once an exit
	// is under way.
	if (!isExitHold) {
		if (isBtExit) GUI.DrawTexture (rcExit, btExitA);
		else GUI.DrawTexture (rcExit, btExit);
	}

    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator LoadOppChar() {
	// Mirrors LoadLeftChar for the opponent. A pick equal to the current slot is dropped;
	// otherwise the slider is moved, the old pitcher released, and the chosen opponent slot cloned
	// and loaded.
	if (isOppCharLoading) yield break;
	if (queuedOppChar <= -1) yield break;

	if (gi.oppSelSlot == queuedOppChar) {
		queuedOppChar = -1;
		yield break;
	}

	isOppCharLoading = true;

	byte slot	= (byte) queuedOppChar;
	queuedOppChar = -1;

	scGUIFaceSliderR.yourCharSlide(slot);

	while(oppCharLoading > 0) yield return null;

	gi.pitcherInfo.Release();
	gi.pitcherInfo = null;

	gi.oppSelSlot	= slot;
	gi.pitcherInfo	= gi.oppSlots[slot].Clone();
	gi.pitcherName	= gi.pitcherInfo.charName;
	oppCharLoading ++;

	yield return gi.StartCoroutine(gi.LoadChar(gi.pitcherInfo));
	gi.pitcherInfo.EquipAllBySelected();
	gi.pitcherInfo.costume.CleanUpUnnecessary();

	// After the load, one frame passes and a garbage collection is forced before the counter is
	// lowered.
	yield return null;
	GC.Collect ();
	oppCharLoading --;

	isOppCharLoading = false;
    }

    //-------------------------------------------------------------------//
    public virtual void OnOppSelectCharacter(byte slot) {
	// Network callback that only queues the slot; Update starts the load while the screen is
	// shown.
	queuedOppChar = slot;
    }

    //-------------------------------------------------------------------//
    public virtual void OnOppReady(bool r) {
	// Before the GUI exists only the flag is stored; VSGUIOpenning asks for the state again once
	// the render is built.
	isOppReady	= r;
	if (scGUICharRender) {
		scGUIVSDuelStart.OnForceReady(15, r);
		scGUICharRender.SetReady(1, r);
	}
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator OnMatchUpStart(bool yourStadium) {
	// Takes the stage from the home side's selected stadium item. If that entry is not an
	// InvenItemInfo, the default stage name is left as it was. Closing afterwards starts the game
	// unless an exit is under way.
	isYourStadium	= yourStadium;

	if (yourStadium) {
		gi.AddConsoleMsg("yourStadium : " + yourStadium
					+ ", sel char=" + gi.selectedSlot + ", sel stadium=" + gi.slots[gi.selectedSlot].selectedStadium);
		InvenItemInfo tmp	= gi.slots[gi.selectedSlot].stadium[gi.slots[gi.selectedSlot].selectedStadium] as InvenItemInfo;
		if (tmp != null) gi.defaultStageName	= gi.ItemCode2StageName(tmp.itemCode);
	} else {
		gi.AddConsoleMsg("yourStadium : " + yourStadium
					+ ", sel char=" + gi.oppSelSlot + ", sel stadium=" + gi.oppSlots[gi.oppSelSlot].selectedStadium);
		InvenItemInfo tmp	= gi.oppSlots[gi.oppSelSlot].stadium[gi.oppSlots[gi.oppSelSlot].selectedStadium] as InvenItemInfo;
		if (tmp != null) gi.defaultStageName	= gi.ItemCode2StageName(tmp.itemCode);
	}

	yield return StartCoroutine(VSGUIClosing());
    }

    //-------------------------------------------------------------------//
    public virtual void SendChatMessage(string msg) {
	net.SendMessage("SendChatMessage", msg);
    }

    //-------------------------------------------------------------------//
    public virtual void OnChatMessage(string msg) {
	// Incoming chat is passed on to this object's components as OnOppMessage.
	SendMessage("OnOppMessage", msg);
    }

    //-------------------------------------------------------------------//
    public virtual IEnumerator OnClickedRivalAdd(string name) {
	yield return scNet.StartCoroutine (scNet.SendAddRivalName(name));

	// A positive errCode shows its error text and skips the success notice that contains the
	// rival's name.
	if (scNet.errCode > 0) {
		gi.dlgNotify.ShowDlgNotify(gi.GetErrText((uint)scNet.errCode));
		yield break;
	}

	gi.thisObj.SendMessage("ShowDlgNotify", "[" + name + "]\n" + gi.GetRivalPopText(6));
    }

    //-------------------------------------------------------------------//
    public virtual void LoadRivalList() {
	// Starts loading the rival list without waiting for it.
	scNet.StartCoroutine (scNet.LoadRivalList());
    }

    //-------------------------------------------------------------------//
    public virtual void Main() {}
    //-------------------------------------------------------------------//
}
