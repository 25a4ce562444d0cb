/*
 * Shows a small in-game panel that reacts to match events. InitLIP finds the needed components,
 * and LoadRes loads the panel textures from an asset bundle and lays out their rectangles. After
 * ShowLIP, AddPIPInfo queues event objects. Update dispatches PlayLIP once per frame while the
 * queue has items, and PlayLIP pops one event and sets showMode, showMsg and startTime from its
 * type and fields. DrawGUI paints the current mode, blinks by elapsed time and overlays the red
 * flash started by ShowDamageFlip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class lip_controller : MonoBehaviour {
	/// <summary>
	/// Display modes stored in showMode. It starts at LIP_SHOW_TEXT (0), so before any event the
	/// panel shows the starting showMsg.
	/// </summary>
	private int LIP_SHOW_TEXT = 0;
	private int LIP_SHOW_TEXT_FLASH = 1;
	private int LIP_SHOW_TEXT_STRONG = 2;
	private int LIP_SHOW_FOULTIP = 3;
	private int LIP_SHOW_MISS = 4;
	private int LIP_SHOW_STRIKE = 5;
	private int LIP_SHOW_FOUL = 6;
	private int LIP_SHOW_HIT = 7;
	private int LIP_SHOW_HIT_FT = 8;
	private int LIP_SHOW_HOMERUN_01 = 9;
	private int LIP_SHOW_HOMERUN_02 = 10;
	private int LIP_SHOW_HOMERUN_03 = 11;
	private int LIP_SHOW_HOMERUN_04 = 12;

	private game_info gi;
	private game_controller gc;
	private assetbundle_manager abm;
	private AssetBundle ab;
	private float sc;
	private GameObject pipCam;
	private GameObject storyObj;
	/// <summary>
	/// Event queue: AddPIPInfo appends and PlayLIP takes from the front, so events show in arrival
	/// order.
	/// </summary>
	private Array pipList = new Array();
	private bool isShow;
	private bool isLoaded;
	private bool isOpenPIP;
	private bool isClosePIP;
	private float startTime;
	private Type lastRecvType;
	private float lastExecTime;
	private float lastExecOppTime;
	/// <summary>
	/// A value not above zero means no flash is active; DrawGUI sets it back to -1 once
	/// redFlipDuration has passed.
	/// </summary>
	private float redFlipTime = -1f;
	private float redFlipDuration;
	private int showMode = 0;
	private String showMsg = "PREPARING...";
	private Texture2D imgRed;
	private Texture2D imgFace;
	private Texture2D imgBg;
	private Texture2D imgBgInv;
	private Texture2D imgTxtFoul;
	private Texture2D imgTxtFoulTip;
	private Texture2D imgTxtHit;
	private Texture2D imgTxtHitFT;
	private Texture2D imgTxtMiss;
	private Texture2D imgTxtStrike;
	private Texture2D imgTxtHomerun01;
	private Texture2D imgTxtHomerun01Inv;
	private Texture2D imgTxtHomerun02;
	private Texture2D imgTxtHomerun02Inv;
	private Texture2D imgTxtHomerun03;
	private Texture2D imgTxtHomerun03Inv;
	private Texture2D imgTxtHomerun04;
	private Texture2D imgTxtHomerun04Inv;
	private Rect rcBg;
	private Rect rcFace;
	private Rect rcText;
	private Rect rcFoul;
	private Rect rcFoulTip;
	private Rect rcHit;
	private Rect rcHitFT;
	private Rect rcMiss;
	private Rect rcStrike;
	private Rect rcHomerun01;
	private Rect rcHomerun02;
	private Rect rcHomerun03;
	private Rect rcHomerun04;
	private GUIStyle stText = new GUIStyle();

	/// <summary>
	/// LoadRes reads gi, abm and sc, so they must be set first. Yielding the nested coroutine makes
	/// InitLIP finish only after loading.
	/// </summary>
	public virtual IEnumerator InitLIP() {
		gc = (game_controller)GameObject.FindWithTag("MainCamera").GetComponent(typeof(game_controller));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		sc = gi.GetScale();
		yield return StartCoroutine(LoadRes());
	}

	public virtual IEnumerator LoadRes() {
		String path = gi.GetAssetBundlePath() + "ui_lip.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		ab = abm.GetAssetObj(path);
		imgBg = (Texture2D)ab.Load("ingame_pip_bg", typeof(Texture2D));
		imgBgInv = (Texture2D)ab.Load("ingame_pip_bg_invert", typeof(Texture2D));
		imgTxtFoul = (Texture2D)ab.Load("ingame_pip_foul", typeof(Texture2D));
		imgTxtFoulTip = (Texture2D)ab.Load("ingame_pip_foultip", typeof(Texture2D));
		imgTxtHit = (Texture2D)ab.Load("ingame_pip_hit", typeof(Texture2D));
		imgTxtHitFT = (Texture2D)ab.Load("ingame_pip_hitft", typeof(Texture2D));
		imgTxtMiss = (Texture2D)ab.Load("ingame_pip_miss", typeof(Texture2D));
		imgTxtStrike = (Texture2D)ab.Load("ingame_pip_strike", typeof(Texture2D));
		imgTxtHomerun01 = (Texture2D)ab.Load("ingame_pip_homerun1", typeof(Texture2D));
		imgTxtHomerun01Inv = (Texture2D)ab.Load("ingame_pip_homerun1_invert", typeof(Texture2D));
		imgTxtHomerun02 = (Texture2D)ab.Load("ingame_pip_homerun2", typeof(Texture2D));
		imgTxtHomerun02Inv = (Texture2D)ab.Load("ingame_pip_homerun2_invert", typeof(Texture2D));
		imgTxtHomerun03 = (Texture2D)ab.Load("ingame_pip_homerun3", typeof(Texture2D));
		imgTxtHomerun03Inv = (Texture2D)ab.Load("ingame_pip_homerun3_invert", typeof(Texture2D));
		imgTxtHomerun04 = (Texture2D)ab.Load("ingame_pip_homerun4", typeof(Texture2D));
		imgTxtHomerun04Inv = (Texture2D)ab.Load("ingame_pip_homerun4_invert", typeof(Texture2D));
		imgRed = (Texture2D)Resources.Load("gui/red", typeof(Texture2D));
		// A scene with a Story object and one of three named opponents uses a placeholder face.
		// Otherwise the face is looked up by the pitcher's character name plus "_s".
		if ((bool)GameObject.Find("Story") && (gi.oppUser.name == "Luna" || gi.oppUser.name == "Celiana" || gi.oppUser.name == "Ace"))
			imgFace = (Texture2D)ab.Load("None_s", typeof(Texture2D));
		else {
			Debug.Log (" gi.pitcherInfo.charName === " + gi.pitcherInfo.charName);
			imgFace = (Texture2D)ab.Load((gi.pitcherInfo.charName + "_s"), typeof(Texture2D));
		}
		// Textures reload on every call, but the rectangles and text style are computed only on
		// the first load, so later calls keep the first layout.
		if (!isLoaded) {
			// When leftHitter is set, the panel sits 5% in from the left; otherwise its right edge
			// is at 95% of the width. For example, width 960, imgBg width 200 and sc 1 give x =
			// 712.
			if (gi.curChar.leftHitter)
				rcBg = new Rect(gi.width * 0.05f, gi.height * 0.15f, imgBg.width * sc, imgBg.height * sc);
			else
				rcBg = new Rect(gi.width * 0.95f - imgBg.width * sc, gi.height * 0.15f, imgBg.width * sc, imgBg.height * sc);
			rcFace = new Rect(rcBg.x + rcBg.width * 0.025f, rcBg.y + rcBg.height * 0.25f, imgFace.width * sc, imgFace.height * sc);
			// cenX is the middle of the strip right of the face. With rcBg x 0 and width 200, and
			// the face at x 5 with width 60, cenX = 65 + 70 = 135, and rcText starts at x 65 with
			// width 120.
			float cenX = rcFace.x + rcFace.width + (rcBg.width - rcFace.width) * 0.5f;
			float cenY = rcBg.y + rcBg.height * 0.5f;
			rcText = new Rect(cenX - (rcBg.width - rcFace.width) * 0.5f, rcBg.y, rcBg.width * 0.6f, rcBg.height);
			rcFoul = new Rect(cenX - imgTxtFoul.width * sc * 0.5f, cenY - imgTxtFoul.height * sc * 0.5f, imgTxtFoul.width * sc, imgTxtFoul.height * sc);
			rcFoulTip = new Rect(cenX - imgTxtFoulTip.width * sc * 0.5f, cenY - imgTxtFoulTip.height * sc * 0.5f, imgTxtFoulTip.width * sc, imgTxtFoulTip.height * sc);
			rcHit = new Rect(cenX - imgTxtHit.width * sc * 0.5f, cenY - imgTxtHit.height * sc * 0.5f, imgTxtHit.width * sc, imgTxtHit.height * sc);
			rcHitFT = new Rect(cenX - imgTxtHitFT.width * sc * 0.5f, cenY - imgTxtHitFT.height * sc * 0.5f, imgTxtHitFT.width * sc, imgTxtHitFT.height * sc);
			rcMiss = new Rect(cenX - imgTxtMiss.width * sc * 0.5f, cenY - imgTxtMiss.height * sc * 0.5f, imgTxtMiss.width * sc, imgTxtMiss.height * sc);
			rcStrike = new Rect(cenX - imgTxtStrike.width * sc * 0.5f, cenY - imgTxtStrike.height * sc * 0.5f, imgTxtStrike.width * sc, imgTxtStrike.height * sc);
			// Home run images are centered on the whole panel instead, since those modes draw no
			// face.
			cenX = rcBg.x + rcBg.width * 0.5f;
			rcHomerun01 = new Rect(cenX - imgTxtHomerun01.width * sc * 0.5f, cenY - imgTxtHomerun01.height * sc * 0.5f, imgTxtHomerun01.width * sc, imgTxtHomerun01.height * sc);
			rcHomerun02 = new Rect(cenX - imgTxtHomerun02.width * sc * 0.5f, cenY - imgTxtHomerun02.height * sc * 0.5f, imgTxtHomerun02.width * sc, imgTxtHomerun02.height * sc);
			rcHomerun03 = new Rect(cenX - imgTxtHomerun03.width * sc * 0.5f, cenY - imgTxtHomerun03.height * sc * 0.5f, imgTxtHomerun03.width * sc, imgTxtHomerun03.height * sc);
			rcHomerun04 = new Rect(cenX - imgTxtHomerun04.width * sc * 0.5f, cenY - imgTxtHomerun04.height * sc * 0.5f, imgTxtHomerun04.width * sc, imgTxtHomerun04.height * sc);
			font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
			stText.alignment = TextAnchor.MiddleCenter;
			stText.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
			stText.font = gi.height > 320 ? fl.font24 : fl.font16;
		}
		// When assets are not kept, the bundle is released right after loading. ab is nulled so
		// ReleaseLIP does not unload it again.
		if (!gi.IsKeepAsset()) {
			abm.UnloadAsset(ab, false);
			ab = null;
		}
		// Set last, so ShowLIP, Update and DrawGUI do nothing until the textures and rectangles
		// exist.
		isLoaded = true;
	}

	public virtual void ReleaseLIP() {
		if (!isLoaded) return;
		if ((bool)ab) {
			abm.UnloadAsset(ab, false);
			ab = null;
		}
		for (int i = 0; i < pipList.length; i++) {
			pipList.RemoveAt(i);
		}
		pipList.clear();
	}

	/// <summary>
	/// Resets the timers and finds the Story object and PIP camera by name; AddPIPInfo uses them to
	/// forward events.
	/// </summary>
	public virtual void ShowLIP() {
		if (!isLoaded) return;
		isShow = true;
		isOpenPIP = true;
		isClosePIP = false;
		startTime = Time.time;
		lastExecTime = 0;
		lastExecOppTime = 0;
		storyObj = GameObject.Find("Story");
		pipCam = GameObject.Find("PIP/PIPCamera");
	}

	/// <summary>
	/// Clearing isShow stops Update and DrawGUI and makes AddPIPInfo drop new events, but queued
	/// events stay in pipList.
	/// </summary>
	public virtual void HideLIP() {
		isClosePIP = true;
		isOpenPIP = false;
		startTime = Time.time;
		isShow = false;
	}

	public virtual bool IsShow() {
		return isShow;
	}

	public virtual void Update() {
		if (!isShow || !isLoaded) return;
		// SendMessage reaches PlayLIP on this object, so one queued event is consumed per frame.
		if (pipList.length != 0)
			SendMessage("PlayLIP");
	}

	public virtual void PlayLIP() {
		Type recvType;
		object recvObj;
		VSPitchingInfo recvPSInfo;
		VSSwingInfo recvSCInfo;
		VSHitResultInfo recvHRInfo;
		VSCalledInfo recvCIInfo;
		// Dispatch compares the exact runtime type, so an object of any other type is removed
		// without changing the display.
		object popObj_local = pipList.Shift();
		recvType = UnityRuntimeServices.GetTypeOf(popObj_local);
		int dir;
		int result;
		int pitchType;
		if (RuntimeServices.EqualityOperator(recvType, typeof(VSPitchingInfo))) {
			recvObj = popObj_local;
			recvPSInfo = (VSPitchingInfo)(!(popObj_local is VSPitchingInfo) ? RuntimeServices.Coerce(recvObj, typeof(VSPitchingInfo)) : recvObj);
			pitchType = recvPSInfo.type;
			// Type 0 blinks the pitchings name and type 1 shows the magicBalls name in yellow. Any
			// other type keeps the old mode and message but still restarts the timer.
			if (pitchType == 0) {
				showMode = LIP_SHOW_TEXT_FLASH;
				showMsg = gi.curChar.pitchings[recvPSInfo.pitchIdx].name;
			} else if (pitchType == 1) {
				showMode = LIP_SHOW_TEXT_STRONG;
				showMsg = gi.curChar.magicBalls[recvPSInfo.pitchIdx].name;
			}

			// Each branch resets startTime so DrawGUI's blink cycle starts fresh for the new
			// event.
			startTime = Time.time;
			lastExecTime = Time.time;
			lastExecOppTime = recvPSInfo.timeStamp;
			lastRecvType = recvPSInfo.GetType();
			return ;
		} else if (RuntimeServices.EqualityOperator(recvType, typeof(VSSwingInfo))) {
			recvObj = popObj_local;
			recvSCInfo = (VSSwingInfo)(!(popObj_local is VSSwingInfo) ? RuntimeServices.Coerce(recvObj, typeof(VSSwingInfo)) : recvObj);
			result = recvSCInfo.result;
			// -2 shows the strike image, -1 the miss image, and any other value blinks a hit
			// message.
			if (result == -2)
				showMode = LIP_SHOW_STRIKE;
			else if (result == -1)
				showMode = LIP_SHOW_MISS;
			else {
				showMode = LIP_SHOW_TEXT_FLASH;
				showMsg = "Hit the ball";
			}

			startTime = Time.time;
			lastExecTime = Time.time;
			lastExecOppTime = recvSCInfo.timeStamp;
			lastRecvType = recvSCInfo.GetType();
			return ;
		} else if (RuntimeServices.EqualityOperator(recvType, typeof(VSHitResultInfo))) {
			recvObj = popObj_local;
			recvHRInfo = (VSHitResultInfo)(!(popObj_local is VSHitResultInfo) ? RuntimeServices.Coerce(recvObj, typeof(VSHitResultInfo)) : recvObj);
			// Combos 3, 6, 9 and so on trigger the magic ball attack. Combo 0 is excluded because
			// 0 % 3 is also 0.
			if (recvHRInfo.combo != 0 && recvHRInfo.combo % 3 == 0) {
				gc.SendMessage("SetMagicBallAttack", true);
			}

			// 0 is a foul, 1 a hit, 2 a home run and 3 a strike; other values keep the previous
			// mode.
			byte hrType_local = recvHRInfo.result;
			if (hrType_local == 0) {
				showMode = LIP_SHOW_FOUL;
			} else if (hrType_local == 1) {
				showMode = LIP_SHOW_HIT;
			} else if (hrType_local == 2) {
				// The score weight picks one of four home run modes, each blinking faster. A
				// weight outside 0 to 3 leaves showMode unchanged.
				int weight_local = gc.HomerunWeightByScore((int)recvHRInfo.totalScore);
				if (weight_local == 0)
					showMode = LIP_SHOW_HOMERUN_01;
				else if (weight_local == 1)
					showMode = LIP_SHOW_HOMERUN_02;
				else if (weight_local == 2)
					showMode = LIP_SHOW_HOMERUN_03;
				else if (weight_local == 3)
					showMode = LIP_SHOW_HOMERUN_04;
			} else if (hrType_local == 3) {
				showMode = LIP_SHOW_STRIKE;
			}

			startTime = Time.time;
			lastExecTime = Time.time;
			lastExecOppTime = recvHRInfo.timeStamp;
			lastRecvType = recvHRInfo.GetType();
			return ;
		} else if (RuntimeServices.EqualityOperator(recvType, typeof(VSCalledInfo))) {
			recvObj = popObj_local;
			recvCIInfo = (VSCalledInfo)(!(popObj_local is VSCalledInfo) ? RuntimeServices.Coerce(recvObj, typeof(VSCalledInfo)) : recvObj);
			dir = recvCIInfo.dir;
			// A dir outside 0 to 2 keeps the old message, but the mode still becomes blinking
			// text.
			if (dir == 0)
				showMsg = "Left Side Called";
			else if (dir == 1)
				showMsg = "Center Called";
			else if (dir == 2)
				showMsg = "Right Side Called";
			showMode = LIP_SHOW_TEXT_FLASH;
			startTime = Time.time;
			lastExecTime = Time.time;
			lastExecOppTime = recvCIInfo.timeStamp;
			lastRecvType = recvCIInfo.GetType();
			return ;
		}
	}

	/// <summary>
	/// In a story scene, the same object is also passed to the PIP camera's AddPIPInfo.
	/// </summary>
	public virtual void AddPIPInfo(object o) {
		if (!isShow) return;
		print("AddLIPInfo : " + o + ", " + UnityRuntimeServices.GetTypeOf(o));
		pipList.Add(o);
		if ((bool)storyObj) {
			pipCam.SendMessage("AddPIPInfo", o);
		}
	}

	public virtual void ShowDamageFlip(float duration) {
		redFlipTime = Time.time;
		redFlipDuration = duration;
	}

	/// <summary>
	/// GUI calls only draw during an OnGUI pass. The background goes first and each mode draws on
	/// top.
	/// </summary>
	public virtual void DrawGUI() {
		if (!isShow || !isLoaded) return;
		GUI.DrawTexture(rcBg, imgBg);
		if (showMode == LIP_SHOW_TEXT) {
			GUI.Label(rcText, showMsg, stText);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_TEXT_FLASH) {
			// PingPong of elapsed time times 2 sweeps from 0 to 1 and back each second. The text
			// shows while the value is above 0.3, which is 70% of each cycle.
			if (Mathf.PingPong((Time.time - startTime) * 2, 1f) > 0.3f)
				GUI.Label(rcText, showMsg, stText);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_TEXT_STRONG) {
			if (Mathf.PingPong((Time.time - startTime) * 3, 1f) > 0.3f) {
				// GUI.color is global, so it is reset to white to keep later draws untinted.
				GUI.color = new Color(1, 1, 0);
				GUI.Label(rcText, showMsg, stText);
				GUI.color = new Color(1, 1, 1);
			}
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_FOULTIP) {
			GUI.DrawTexture(rcFoulTip, imgTxtFoulTip);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_MISS) {
			GUI.DrawTexture(rcMiss, imgTxtMiss);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_STRIKE) {
			GUI.DrawTexture(rcStrike, imgTxtStrike);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_FOUL) {
			GUI.DrawTexture(rcFoul, imgTxtFoul);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_HIT) {
			GUI.DrawTexture(rcHit, imgTxtHit);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_HIT_FT) {
			GUI.DrawTexture(rcHitFT, imgTxtHitFT);
			if ((bool)imgFace) GUI.DrawTexture(rcFace, imgFace);
		} else if (showMode == LIP_SHOW_HOMERUN_01) {
			// Rates 2, 4, 6 and 10 give cycles of 1, 0.5, about 0.33 and 0.2 seconds.
			if (Mathf.PingPong((Time.time - startTime) * 2, 1f) > 0.3f) GUI.DrawTexture(rcHomerun01, imgTxtHomerun01);
		} else if (showMode == LIP_SHOW_HOMERUN_02) {
			if (Mathf.PingPong((Time.time - startTime) * 4, 1f) > 0.3f) GUI.DrawTexture(rcHomerun02, imgTxtHomerun02);
		} else if (showMode == LIP_SHOW_HOMERUN_03) {
			if (Mathf.PingPong((Time.time - startTime) * 6, 1f) > 0.3f)
				GUI.DrawTexture(rcHomerun03, imgTxtHomerun03);
			else {
				// In the hidden part of the cycle, the two fastest home run modes swap to the
				// inverted background and text instead of showing a gap.
				GUI.DrawTexture(rcBg, imgBgInv);
				GUI.DrawTexture(rcHomerun03, imgTxtHomerun03Inv);
			}
		} else if (showMode == LIP_SHOW_HOMERUN_04) {
			if (Mathf.PingPong((Time.time - startTime) * 10, 1f) > 0.3f)
				GUI.DrawTexture(rcHomerun04, imgTxtHomerun04);
			else {
				GUI.DrawTexture(rcBg, imgBgInv);
				GUI.DrawTexture(rcHomerun04, imgTxtHomerun04Inv);
			}
		}

		if (redFlipTime > 0) {
			// Alpha pulses from 0 to 1 and back every 1/6 second. The flash ends on the first
			// frame after redFlipDuration seconds.
			GUI.color = new Color(1, 0, 0, Mathf.PingPong((Time.time - redFlipTime) * 12, 1f));
			GUI.DrawTexture(rcBg, imgRed);
			GUI.color = new Color(1, 1, 1, 1);
			if (Time.time - redFlipTime > redFlipDuration) redFlipTime = -1;
		}
	}

	public virtual void Main() {
	}
}
