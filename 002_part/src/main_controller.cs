/*
 * Runs the main menu scene. Start gathers the GUI components on this object and the shared scene
 * objects. LoadResources, a coroutine, then waits for honor data, syncs slot data, loads the UI
 * bundle, spawns the hitter and reads the help and honor text before setting isLoaded. Once
 * loaded, Update fires FirstUpdate once and passes input to the menus while no submenu mode is
 * active. After the fade-in, a chain of coroutines shows notices, the hardware, tutorial and guest
 * prompts in turn, each waiting on gi.isInputAvail. Many steps are called by name through
 * SendMessage, so renaming a method silently cuts its callers.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections;

[Serializable]
public class main_controller : MonoBehaviour
{
	private play_sound sfx;
	private play_bgm bgm;
	private GameObject charObj;
	private char_controller cc;
	/// <summary>
	/// Lets Update start FirstUpdate exactly once, on the first frame after isLoaded turns true.
	/// </summary>
	private bool isFirstUpdate = true;
	private game_info gi;
	private NetAdaptor net;
	private CharInfo ci;
	/// <summary>
	/// Set only at the end of LoadResources, after the hitter exists; it gates FirstUpdate and
	/// CharIdleMotion, which uses charObj.
	/// </summary>
	private bool isLoaded;
	private bool isLoading;
	/// <summary>
	/// While true, Update skips all menu input, idle motions and the Escape check; AskQuit,
	/// OnTryLogin and ClearKeyHold set or clear it.
	/// </summary>
	private bool isKeyHold;
	/// <summary>
	/// Absolute Time.time at which the next idle motion may play.
	/// </summary>
	private float charIdleTime;
	private fader scFader;
	private draw_fps scDrawFPS;
	private gui_top_menu scTopMenu;
	private gui_side_menu scSideMenu;
	private gui_bottom_menu scBottomMenu;
	private gui_record scRecord;
	private gui_honor scHonor;
	private gui_help scHelp;
	/// <summary>
	/// The textures and rect below are filled only for idType 3 users; for others rcRe stays an
	/// all-zero Rect.
	/// </summary>
	private Texture2D btEff;
	private Texture2D btRe;
	private Texture2D btReA;
	private Rect rcRe;
	private GUIStyle stLabel;
	/// <summary>
	/// Swaps the drawn button to the pressed texture between a press and the end of its effect.
	/// </summary>
	private bool rePushed;
	/// <summary>
	/// Time of the last press on rcRe; a positive value runs the press effect in OnGUI, and -1
	/// marks it finished.
	/// </summary>
	private float startTime;
	private assetbundle_manager abm;
	private AssetBundle abObj;
	
	public virtual void Awake ()
	{
		// With this off, the game pauses while the application is out of focus.
		Application.runInBackground = false;
	}
	
	public virtual void Start ()
	{
		isLoaded = false;
		
		scFader = (fader) GetComponent(typeof(fader));
		// draw_fps is added at runtime, while the other GUI scripts must already sit on this
		// object.
		scDrawFPS = (draw_fps) gameObject.AddComponent(typeof(draw_fps));
		scTopMenu = (gui_top_menu) GetComponent(typeof(gui_top_menu));
		scSideMenu = (gui_side_menu) GetComponent(typeof(gui_side_menu));
		scBottomMenu = (gui_bottom_menu) GetComponent(typeof(gui_bottom_menu));
		scRecord = (gui_record) GetComponent(typeof(gui_record));
		scHelp = (gui_help) GetComponent(typeof(gui_help));
		scHonor = (gui_honor) GetComponent(typeof(gui_honor));
		
		// GameInfo, Network, SFX and BGM must exist in the scene; if Find returns null, the
		// chained GetComponent call throws.
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager) GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm) GameObject.Find("BGM").GetComponent(typeof(play_bgm));

		bgm.PlayBGM("main");
		gi.lastLevelName = Application.loadedLevelName;
		
		// Called by name; Unity runs the IEnumerator it returns as a coroutine.
		SendMessage("LoadResources");
	}

	public virtual IEnumerator LoadResources ()
	{
		// Polls every frame until the honor data is flagged as loaded.
		SendMessage("PreFadeIn");
		while (!gi.isHonorLoaded) yield return null;

		gi.thisObj.SendMessage("ShowLoadingIcon");
		if (gi.curUser.idType == 3)
		{
			font_list fl = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));
			
			btEff = (Texture2D) Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
			btRe = (Texture2D) Resources.Load("gui/facebook", typeof(Texture2D));
			btReA = (Texture2D) Resources.Load("gui/Btn_Back_eff", typeof(Texture2D));
			// For example, at 800x480 the button is 48 px square at x 12, y 374.4.
			rcRe = new Rect(gi.width * 0.015f, gi.height * 0.78f, gi.height * 0.1f, gi.height * 0.1f);
			
			stLabel = new GUIStyle();
			stLabel.normal.textColor = Color.yellow;
			stLabel.alignment = TextAnchor.MiddleCenter;
			// Screens taller than 320 px get the larger font.
			stLabel.font = gi.height > 320 ? fl.font30 : fl.font16;
		}
			
		// When the Story object is present, it is destroyed and the slot data is reloaded, from
		// the network when online or from the local save otherwise.
		GameObject storyObj = GameObject.Find("Story");
		if (storyObj)
		{
			storyObj.SendMessage("DestroyStoryObj");
			if (gi.isOnline)
			{
				gi.slots = net.CreateMyCharSlots();
				net.CopyCurUserInfo();
				yield return net.StartCoroutine(net.LoadItemList());
			}
			else
				gi.LoadGameInfo();
		}
		
		// With no character in any slot, control jumps to the creative scene and isLoaded never
		// turns true.
		if (!gi.IsExistCharOnSlots())
		{
			gi.thisObj.SendMessage("HideLoadingIcon");
			Application.LoadLevel("creative");
			yield break;
		}
		
		yield return gi.StartCoroutine(gi.LoadGameInfoWeb());

		// One bundle is shared by five menus; UnloadResources releases it.
		string assetBundlePath = gi.GetAssetBundlePath() + "ui_main.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(assetBundlePath));
		abObj = abm.GetAssetObj(assetBundlePath);

		scTopMenu.LoadRes(abObj);
		scSideMenu.LoadRes(abObj);
		scBottomMenu.LoadRes(abObj);
		scRecord.LoadRes(abObj);
		scHonor.LoadRes(abObj);

		yield return StartCoroutine(LoadHitter());
		LoadTextHelp();
		yield return StartCoroutine(LoadTextHonor());
		isLoaded = true;
		// The first idle motion comes 3 to 10 seconds after loading.
		charIdleTime = Time.time + UnityEngine.Random.Range(3.0f, 10.0f);
		
		gi.thisObj.SendMessage("HideLoadingIcon");
		SendMessage("StartFadeIn", "Start");
		
		Resources.UnloadUnusedAssets();
	}

	public virtual IEnumerator CheckTutorial ()
	{
		if (net && gi.isOnline)
			yield return net.StartCoroutine(net.CheckStoryReward());
		else
			gi.LoadStoryInfo();

		// A first flag of zero or less offers the tutorial; choice 1 fades to it, and any other
		// choice saves story info and returns.
		if (gi.storyClearFlags[0] <= 0)
		{
			gi.dlgTutorial.ShowDlgTutorial();
			while (!gi.isInputAvail) yield return null;
	
			if (gi.dlgChoiceNum != 1 )
			{
				gi.SaveStoryInfo();
				yield break;
			}
			SendMessage("StartFadeOut", "tutorial");
		}
	}
	
	public virtual IEnumerator ProcButtonForte ()
	{
		if (gi.isOnline)
			yield return net.StartCoroutine(net.SendGetRecord());
		
		// Arcade is highlighted first; VS is highlighted only once arcade has a score; when both
		// scores are nonzero nothing changes.
		if (gi.curUser.record.bestScoreArcade == 0)
			scSideMenu.SetButtonForte(gui_side_menu.ACTIVE_ARCADE);
		else if (gi.curUser.record.bestScoreMatchup == 0)
			scSideMenu.SetButtonForte(gui_side_menu.ACTIVE_VS);
	}

	public virtual IEnumerator CheckPIPSpec ()
	{
		if (gi.checkedPIP)
			yield break;

		// Only a single-core device with PIP on reaches this branch. checkedPIP is set only here,
		// so on other devices the check runs again on every visit.
		if(gi.isPIP && SystemInfo.processorCount < 2)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_USE_PIP));
			gi.isPIP = false;
			gi.checkedPIP = true;
			gi.SaveGameInfo();
			while(!gi.isInputAvail) yield return null;
		}
	}

	public virtual IEnumerator ReadNotices ()
	{
		int id, noticeType;
		string notice;
		int loginDay, warnDay, expDay;

		if (gi.curUser.notices != null && gi.curUser.notices.Count > 0)
		{
			// Each notice is shown info.day times, and each showing waits to be dismissed; the
			// list is cleared afterwards so none repeats.
			foreach(NetNotice info in gi.curUser.notices)
			{
				id = (int) info.noticeId;
				noticeType = (int) info.noticeType;
				notice = info.content;
				
				for (loginDay = 0; loginDay < (int) info.day; loginDay++)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", notice);
					while (!gi.isInputAvail) yield return null;
				}
			}
			gi.curUser.notices.Clear();
		}
		
		if (gi.curUser.pnu > 0)
		{
			// Adding 0.5 before truncation rounds to the nearest day. For example, 2,592,000 s
			// left gives expDay 30, warnDay 26 and loginDay 60, which shows the first block
			// warning.
			expDay = (int) ((gi.curUser.pnu - Time.time) / 86400 + 0.5);
			warnDay = expDay < 27 ? 27 : 26;
			loginDay = 90 - expDay;
			
			switch (loginDay)
			{
			case 60:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_BLOCK_WARN));
				break;
			case 90:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_BLOCK_WARN2));
				break;
			}
			
			if (gi.curUser.pnu > 0)
				switch (expDay - warnDay)
				{
				case -1:
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_DUE_TOMORROW));
					break;
				case 0:
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_DUE_TODAY));
					break;
				}
			
			while(!gi.isInputAvail) yield return null;
		}
	}

	public virtual IEnumerator GuestNotice ()
	{
		if (gi.curUser.idType != 3 || gi.isTodayGuestNoticed)
			yield break;
		yield return StartCoroutine(GoGuest2Join());
	}

	public virtual IEnumerator GoGuest2Join ()
	{
		gi.dlgGuestChoice.ShowDlgGuestChoice(gi.GetText(gi.TXT_GUEST_DAILY_NOTICE));
		while (!gi.isInputAvail) yield return null;
		
		// Marked before the choice is read, so declining still counts as noticed.
		gi.isTodayGuestNoticed = true;
		if (gi.dlgChoiceNum == 1)
		{
			gi.SaveGameInfo();
			
			// The current character is released and cleared before fading to guest2join.
			gi.curChar.Release();
			gi.curChar = null;
			
			SendMessage("StartFadeOut", "guest2join");
		}
	}

	public virtual void UnloadResources ()
	{
		// Both references are cleared afterwards, so a second call does nothing.
		if (abm && abObj)
		{
			abm.UnloadAsset( abObj );
			abObj = null;
			abm = null;
		}
	}
	
	public virtual void CharIdleMotion ()
	{
		int idleNo;
		
		if (!isLoaded || Time.time < charIdleTime) return;
		charIdleTime = Time.time + UnityEngine.Random.Range(7.0f, 20.0f);

		// Integer Range excludes the maximum, so idleNo is 0 or 1.
		idleNo = UnityEngine.Random.Range(0, 2);
		if (idleNo == 0)
			charObj.SendMessage("PlayWatchMotion");
		else if (idleNo == 1)
			charObj.SendMessage("PlayTouchBatMotion");
	}

	public virtual IEnumerator LoadStage ()
	{
		gi.StartCoroutine(gi.LoadStage(gi.defaultStageName));
		while (!gi.curStage)
			yield return null;
	}

	public virtual void SetSkyMap ()
	{
		RenderSettings.skybox = gi.curStageSky;
	}

	public virtual IEnumerator LoadHitter ()
	{
		// The character is reloaded when its slot is invalid or its model is missing.
		if (!gi.IsValidSlot(gi.curChar) || !gi.curChar.obj)
			yield return gi.StartCoroutine(gi.LoadCurChar());
		
		ci = gi.curChar;
		
		// An empty parent at a fixed pose carries char_controller. The model takes the same pose
		// and is reparented under it. Each call creates a new Hitter object.
		charObj = new GameObject();
		charObj.name = "Hitter";
		charObj.tag = "Player";
		charObj.transform.position = new Vector3(377.7114f, 0, -153.0404f);
		Vector3 ea = charObj.transform.eulerAngles;
		ea.y = 296.1365f;
		charObj.transform.eulerAngles = ea;
		cc = (char_controller) charObj.AddComponent("char_controller");
		
		print(Convert.ToString("ci : ") + ci.obj + ", " + charObj);
		
		ci.obj.transform.position = charObj.transform.position;
		ci.obj.transform.eulerAngles = charObj.transform.eulerAngles;
		ci.obj.transform.parent = charObj.transform;
		charObj.SendMessage("SetAniObj", ci.obj);
		charObj.SendMessage("PlayBlendAni", "main01");
		
		// Online users, or offline ones with a selected bat, get their selected gear; the rest get
		// the default costume.
		if (gi.isOnline || gi.curChar.selectedBat >= 0)
			ci.EquipAllBySelected();
		else
			gi.EquipDefaultCostume(gi.curChar);
	}

	public virtual void CharZoomIn ()
	{
		Vector3 pos = transform.position;
		// Johnson, Anderson and the default case keep this z of 60. Willis, Yang and Alvarez get a
		// full pose, and Willis and Yang also set the camera fov and near plane before ZoomFov.
		pos.z = 60;
		transform.position = pos;
		
		switch (gi.curChar.charName)
		{
		case "Willis":
		case "Yang":
			transform.position = new Vector3(-808, -80.1f, 1572);
			transform.eulerAngles = new Vector3(354.18f, 146, 359);
			camera.fov = 7;
			camera.near = 100;
			SendMessage("ZoomFov", 1472f);
			break;
		case "Johnson":
			SendMessage("ZoomFov", 38f);
			break;
		case "Alvarez":
			transform.position = new Vector3(260, 0, 120);
			transform.eulerAngles = new Vector3(338, 165, 0);
			SendMessage("ZoomFov", 75f);
			break;
		case "Anderson":
			SendMessage("ZoomFov", 30f);
			break;
		default:
			SendMessage("ZoomFov", 22f);
			break;
		}
	}

	public virtual void CharZoomOut ()
	{
		
	}
	
	/// <summary>
	/// Staged reveal: zoom first, the side menu after 0.6 s, then the other panels 0.5 s later.
	/// </summary>
	public virtual IEnumerator FirstUpdate ()
	{
		CharZoomIn();
		yield return new WaitForSeconds(0.6f);
		SendMessage("ShowSideMenu");
		yield return new WaitForSeconds(0.5f);
		SendMessage("ShowTopMenu");
		SendMessage("ShowBottomMenu");
		SendMessage("ShowRecord");
		SendMessage("ShowHonor");
		SendMessage("ShowHelp");
	}

	public virtual void LoadTextHelp ()
	{
		string helpPath = gi.GetAssetBundleRawPath() + "help_main_0.txt";
		FileStream fs = new FileStream(helpPath, FileMode.Open, FileAccess.Read);
		byte[] buf = new byte[(int) fs.Length];
		
		fs.Read(buf, 0, (int) buf.Length);
		fs.Close();
		
		string str = Encoding.UTF8.GetString(buf, 0, (int) buf.Length);
		UnityScript.Lang.Array dstArray = gi.StringParser(str, "^");
		scHelp.helpTextList(dstArray);
	}

	public virtual IEnumerator LoadTextHonor ()
	{
		WWW www = new WWW(gi.GetAssetBundlePath() + "honor_0.txt");
		yield return www;
		string str = Encoding.UTF8.GetString(www.bytes);
		UnityScript.Lang.Array dstArray = gi.StringParser(str, "^");

		scHonor.honorTextList(dstArray);
	}

	public virtual void Update ()
	{
		if (isFirstUpdate && isLoaded)
		{
			SendMessage("FirstUpdate");
			isFirstUpdate = false;
		}
		
		// Escape and the guest button are ignored while Record, Honor or Help is open. For
		// non-guests, rcRe has zero width, so Contains never matches.
		if (!isKeyHold && gi.isInputAvail && gi.mainMode != game_info.MAINMODE_RECORD && gi.mainMode != game_info.MAINMODE_HONOR && gi.mainMode != game_info.MAINMODE_HELP)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				isKeyHold = true;
				SendMessage("AskQuit");
			}

			Vector2 mp = gi.GetMousePos();
			if (Input.GetMouseButtonDown(0) && rcRe.Contains(mp))
			{
				rePushed = true;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);
			}
		}
		
		// Menu input and idle motions run only in MAINMODE_NONE with no key hold.
		if (isKeyHold || gi.mainMode != game_info.MAINMODE_NONE) return;

		scTopMenu.UpdateInput();
		scSideMenu.UpdateInput();
		
		CharIdleMotion();
		
		if (Application.isEditor)
		{
			// Editor-only: F4 sends a fixed arcade score through a local NetAdaptor that hides the
			// field of the same name.
			if (Input.GetKeyDown(KeyCode.F4))
			{
				GameState gs = new GameState();
				gs.SetScore(230985);
				
				NetAdaptor net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
				net.StartCoroutine(net.SendArcadeResult(gs));
			}
		}
	}

	public virtual IEnumerator AskQuit ()
	{
		isKeyHold = true;
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_QUIT));
		while (!gi.isInputAvail) yield return null;

		// Choice 1 starts the logout without waiting and fades to exit, which OnFadeOutComplete
		// turns into Application.Quit. The hold is cleared on either choice.
		if (gi.dlgChoiceNum == 1)
		{
			if (gi.isOnline)
				net.StartCoroutine(net.LogoutUser());
			SendMessage("StartFadeOut", "exit");
		}

		isKeyHold = false;
	}

	public virtual UnityScript.Lang.Array StringParser (String src, String divider)
	{
		UnityScript.Lang.Array dstArray = new UnityScript.Lang.Array();
		int strCount = 0, prev = 0;
		for(;;)
		{
			// Any character in divider splits the string. For example, "a^b^" gives "a", "b" and
			// "": IndexOfAny at index 4 returns -1, and the tail Substring(4, 0) is empty. An
			// empty src gives an empty array.
			int curr = src.IndexOfAny(divider.ToCharArray(), prev);
			
			if (curr >= 0)
			{
				String str = src.Substring(prev, curr - prev);
				dstArray.Add(str);
				Debug.Log(Convert.ToString("StringParser : ") + str);
				strCount++;
				prev = curr + 1;
			}
			else
			{
				if (src.Length >= 1)
				{
					String str = src.Substring(prev, src.Length - prev);
					dstArray.Add(str);
					Debug.Log(Convert.ToString("StringParser : ") + str);
				}
				break;
			}
		}
		
		return dstArray;
	}

	public virtual IEnumerator OnTryLogin (String nextLevel)
	{
		if (nextLevel == "Arcade")
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_LOGIN_N_CONTINUE));
		else
			gi.thisObj.SendMessage("ShowDlgChoiceYesNo", gi.GetText(gi.TXT_ASK_TRY_LOGIN));
		while (!gi.isInputAvail) yield return null;
		
		int chosen = gi.dlgChoiceNum;
		// Declining still lets Arcade go on without logging in; other targets just release the key
		// hold.
		if (chosen == 0)
			if (nextLevel == "Arcade")
				SendMessage("ClickedSideMenu", nextLevel);
			else
				SendMessage("ClearKeyHold");
		else if (chosen == 1)
		{
			yield return net.StartCoroutine(net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
			// A failed login shows the error text, waits for it to be dismissed, clears the hold
			// and stops.
			if (net.errCode != 0)
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint) net.errCode));
				while (!gi.isInputAvail) yield return null;

				SendMessage("ClearKeyHold");
				yield break;
			}
		
			yield return net.StartCoroutine(net.LoadItemList());
			gi.SaveGameInfo();

			// Held during the transition. Only the record branch clears it and rebuilds the hitter
			// afterwards.
			isKeyHold = true;
			if (nextLevel == "VS")
				SendMessage("ClickedSideMenu", nextLevel);
			else if (nextLevel == "Arcade")
			{
				yield return net.StartCoroutine(net.SendGetRecord());
				SendMessage("ClickedSideMenu", nextLevel);
			}
			else if (nextLevel == "dugout" || nextLevel == "shop")
				SendMessage("ClickedBig");
			else if (nextLevel == "record")
			{
				SendMessage("ClickedSmall");
				isKeyHold = false;
				StartCoroutine(LoadHitter());
			}
			else if (nextLevel == "rivals")
				SendMessage("ClickedSmall");
			else
				SendMessage("StartFadeOut", nextLevel);
		}
	}

	public virtual void ClearKeyHold ()
	{
		isKeyHold = false;
	}

	public virtual void OnFadeOutComplete(String fn)
	{
		// The bundle is released on every fade-out. VS and Arcade are left to other handlers, so
		// no level loads for them here.
		UnloadResources();
		if(fn == "exit")
			Application.Quit();
		else if ( fn != "VS" && fn != "Arcade" )
			Application.LoadLevel(fn);
	}

	public virtual IEnumerator OnFadeInComplete(String fn)
	{
		yield return StartCoroutine(ReadNotices());
		yield return StartCoroutine(CheckPIPSpec());
		yield return StartCoroutine(CheckTutorial());
		// This reads whatever the last dialog left in dlgChoiceNum, so accepting the tutorial (1)
		// skips the guest prompt while the scene fades out.
		if (gi.dlgChoiceNum != 1) yield return StartCoroutine(GuestNotice());
		
		SendMessage("ProcButtonForte");
	}

	public virtual IEnumerator ShakeCamera (float offset)
	{
		// Tilts by -offset, then +2*offset, then -offset, so after 0.06 s the net rotation is
		// zero.
		transform.Rotate(Vector3.right * -offset);
		yield return new WaitForSeconds(0.03f);
		transform.Rotate(Vector3.right * (offset * 2));
		yield return new WaitForSeconds(0.03f);
		transform.Rotate(Vector3.right * -offset);
	}
	
	public virtual void OnBeginLoading ()
	{
		isLoading = true;
	}
	
	public virtual void OnEndLoading ()
	{
		isLoading = false;
	}

	public virtual void OnGUI ()
	{
		gi.SetGUIMatrix();
		if (gi.mainMode == game_info.MAINMODE_NONE)
		{
			scTopMenu.DrawGUI();
			scSideMenu.DrawGUI();
			scBottomMenu.DrawGUI();
			if (gi.curUser.idType == 3)
			{
				if (startTime > 0)
				{
					// Both lerps finish after 1/8 s. For example, 0.0625 s after a press, t is 1.5
					// and alpha 0.5, and the effect is drawn 1.5 times the button size, centred on
					// it.
					float t = Mathf.Lerp(1.0f, 2.0f, (Time.time - startTime) * 8);
					float a = Mathf.Lerp(1.0f, 0, (Time.time - startTime) * 8);
					Color col = GUI.color; col.a = a; GUI.color = col;
					
					GUI.DrawTexture(new Rect(rcRe.x - (rcRe.width * t - rcRe.width) / 2, rcRe.y - (rcRe.height * t - rcRe.height) / 2, rcRe.width * t, rcRe.height * t), btEff);
					
					// Alpha is reset so the button itself draws opaque.
					float a2 = 1.0f;
					Color col2 = GUI.color; col2.a = a2; GUI.color = col2;

					// Lerp clamps t at 2, so this fires on the first frame after 1/8 s; startTime
					// -1 stops the effect.
					if (t == 2)
					{
						SendMessage("GoGuest2Join");
						startTime = -1;
						rePushed = false;
					}
				}
				GUI.DrawTexture(rcRe, !rePushed ? btRe : btReA);
			}
		}
		else if (gi.mainMode == game_info.MAINMODE_RECORD)
		{
			// Record and Honor draw over the base menus; Help replaces them.
			scTopMenu.DrawGUI();
			scSideMenu.DrawGUI();
			scBottomMenu.DrawGUI();
			scRecord.DrawGUI();
		}
		else if (gi.mainMode == game_info.MAINMODE_HONOR)
		{
			scTopMenu.DrawGUI();
			scSideMenu.DrawGUI();
			scBottomMenu.DrawGUI();
			scHonor.DrawGUI();
		}
		else if (gi.mainMode == game_info.MAINMODE_HELP)
			scHelp.DrawGUI();
		
		if (Debug.isDebugBuild)
			scDrawFPS.DrawGUI();
		
		// The fader and game_info draw last, so they stay on top in every mode.
		scFader.DrawGUI();
		gi.DrawGUI();
	}
}
