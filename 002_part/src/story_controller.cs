/*
 * Drives the story menu scene. Start finds the shared game objects, starts the BGM and begins
 * LoadResources. That coroutine reads story info, checks rewards when online, and loads the
 * story_menu asset bundle for the top and side menus. It then either jumps straight into a story
 * scene or fades the menu in. isLoaded gates Update and OnGUI, and ACTIVE_STATE picks whether the
 * menu components or the story teller draw. On resume from pause, the bundle is reloaded behind a
 * black screen while time is stopped.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class story_controller : MonoBehaviour
{
	private play_sound sfx;

	private play_bgm bgm;

	private NetAdaptor net;

	private game_info gi;

	private bool isLoaded;

	private bool isLoading;

	private bool isSlideIn_main;

	private bool isSlideIn_sub;

	private bool isSlideOut_main;

	private bool isSlideOut_sub;

	private float slideX_main;

	private float slideX_sub;

	private float startTime;

	private Texture2D black;

	private Rect rcCharL;

	private float scale;

	private Vector2 adjustPos;

	private fader scFader;

	private story_top_menu scTopMenu;

	private story_side_scroll scSlideMenu;

	private gui_bottom_menu scBottomMenu;

	private story_help scHelp;

	private story_teller scStory;

	/// <summary>
	/// Has no initializer, so it starts at 0, apart from ACTIVE_STATE_TALK's 1.
	/// </summary>
	public static int ACTIVE_STATE_STORY;

	/// <summary>
	/// One level of history, restored by SetBeforeStateDugout.
	/// </summary>
	private int ACTIVE_BEFORE_STATE;

	private int ACTIVE_STATE;

	private assetbundle_manager abm;

	private AssetBundle abObj;

	private bool isReloading;

	public static int ACTIVE_STATE_TALK = 1;

	public story_controller()
	{
		ACTIVE_STATE = ACTIVE_STATE_STORY;
	}

	public virtual void Awake()
	{
		// Keeps Update and OnGUI away from the menus until LoadResources sets it.
		isLoaded = false;
	}

	public virtual void Start()
	{
		gi = (game_info)(GameObject.Find("GameInfo").GetComponent(typeof(game_info)));
		sfx = (play_sound)(GameObject.Find("SFX").GetComponent(typeof(play_sound)));
		bgm = (play_bgm)(GameObject.Find("BGM").GetComponent(typeof(play_bgm)));
		abm = (assetbundle_manager)(GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)));
		net = (NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)));
		gi.lastLevelName = Application.loadedLevelName;
		black = (Texture2D)(Resources.Load("gui/black", typeof(Texture2D)));
		scFader = (fader)(GetComponent(typeof(fader)));
		scBottomMenu = (gui_bottom_menu)(GetComponent(typeof(gui_bottom_menu)));
		scHelp = (story_help)(GetComponent(typeof(story_help)));
		bgm.PlayBGM("sub02");
		// SendMessage picks the parameterless overload and runs it as a coroutine.
		SendMessage("LoadResources");
	}

	public virtual IEnumerator LoadResources()
	{
		yield return StartCoroutine(LoadResources(false));
	}

	/// <summary>
	/// With isReload true (from ReloadForPause), the code skips the loading icon, story file,
	/// reward check, component lookups, help text and scene routing. Only the bundle and the menu
	/// resources are refreshed.
	/// </summary>
	public virtual IEnumerator LoadResources(bool isReload)
	{
		bool isLoadedFile = false;
		if (!isReload)
		{
			gi.thisObj.SendMessage("ShowLoadingIcon");
			isLoadedFile = gi.LoadStoryInfo();
			if ((bool)net && gi.isOnline)
			{
				yield return net.StartCoroutine(net.CheckStoryReward());
			}
		}
		gi.CheckDiamond();
		// The bundle is fetched only when none is held; both unload paths null abObj, so the next
		// call fetches it again.
		if (!(bool)abObj)
		{
			string path = RuntimeServices.op_Addition(gi.GetAssetBundlePath(), "story_menu.ab");
			yield return abm.StartCoroutine(abm.LoadAsset(path));
			abObj = abm.GetAssetObj(path);
		}
		if (!isReload)
		{
			if (!(bool)scTopMenu)
			{
				scTopMenu = (story_top_menu)GetComponent(typeof(story_top_menu));
			}
			if (!(bool)scSlideMenu)
			{
				scSlideMenu = (story_side_scroll)GetComponent(typeof(story_side_scroll));
			}
			LoadTextHelp();
		}
		scTopMenu.LoadRes(abObj);
		scSlideMenu.LoadRes(abObj);
		isLoaded = true;
		Resources.UnloadUnusedAssets();
		// When assets are not kept, the bundle is released with false right after the menus take
		// their resources, and abObj is cleared so a later reload fetches it again.
		if (!gi.IsKeepAsset())
		{
			abm.UnloadAsset(abObj, false);
			abObj = null;
		}
		if (!isReload)
		{
			gi.thisObj.SendMessage("HideDlgLoading");
			scStory = (story_teller)GameObject.Find("Story").GetComponent(typeof(story_teller));
			// A pending direct scene wins. Otherwise, a first run (no story file loaded, no
			// character on slots, first clear flag below 1) saves info and plays the opening
			// scene. Both jumps clear the direct scene, unload the bundle and switch to the talk
			// state.
			if (!string.IsNullOrEmpty(scStory.GetDirectScene()))
			{
				scStory.GetTrip().HideGoalTip();
				scStory.gameObject.SendMessage(scStory.GetDirectScene());
				scStory.SetDirectScene(null);
				SendMessage("UnloadResources");
				SetStateStory(ACTIVE_STATE_TALK);
			}
			else if (!isLoadedFile && !gi.IsExistCharOnSlots() && gi.storyClearFlags[0] < 1)
			{
				gi.SaveStoryInfo();
				scStory.GetTrip().HideGoalTip();
				scStory.gameObject.SendMessage("SCENE_01_01_01");
				scStory.SetDirectScene(null);
				SendMessage("UnloadResources");
				SetStateStory(ACTIVE_STATE_TALK);
			}
			else
			{
				// OnFadeInComplete runs after this fade and shows the menus.
				SendMessage("StartFadeIn", "Start");
			}
		}
	}

	public virtual void StartStoryTeller()
	{
		SendMessage("UnloadResources");
		// The current character is released and cleared before the story scene starts.
		gi.curChar.Release();
		gi.curChar = null;
		scStory.StartStoryScene();
	}

	public virtual void SetStateStory(int state)
	{
		// Calling this twice in a row overwrites the earlier saved state.
		ACTIVE_BEFORE_STATE = ACTIVE_STATE;
		ACTIVE_STATE = state;
	}

	public virtual void SetBeforeStateDugout()
	{
		ACTIVE_STATE = ACTIVE_BEFORE_STATE;
	}

	public virtual IEnumerator SendCheckStoryReward()
	{
		if ((bool)net && gi.isOnline)
		{
			yield return net.StartCoroutine(net.CheckStoryReward());
		}
		gi.CheckDiamond();
	}

	public virtual void Update()
	{
		if (!isLoaded)
		{
			return;
		}
		// The top menu updates only in the menu state, but help updates every loaded frame.
		if (ACTIVE_STATE == ACTIVE_STATE_STORY)
		{
			scTopMenu.UpdateSub();
		}
		int i;
		// Editor-only keys post story records for chapters 1 to 3 (stages 1-6, 1-7, 1-7), with
		// last argument 3 for F5 or 4 for F6, then recheck rewards.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.F5))
		{
			Debug.Log("F6");
			for (i = 1; i <= 6; i = checked(i + 1))
			{
				((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).StartCoroutine(((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).SendStoryRecord(1, i, 3));
			}
			for (i = 1; i <= 7; i = checked(i + 1))
			{
				((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).StartCoroutine(((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).SendStoryRecord(2, i, 3));
			}
			for (i = 1; i <= 7; i = checked(i + 1))
			{
				((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).StartCoroutine(((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).SendStoryRecord(3, i, 3));
			}
			SendMessage("SendCheckStoryReward");
		}
		if (Application.isEditor && Input.GetKeyDown(KeyCode.F6))
		{
			Debug.Log("F6");
			for (i = 1; i <= 6; i = checked(i + 1))
			{
				((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).StartCoroutine(((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).SendStoryRecord(1, i, 4));
			}
			for (i = 1; i <= 7; i = checked(i + 1))
			{
				((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).StartCoroutine(((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).SendStoryRecord(2, i, 4));
			}
			for (i = 1; i <= 7; i = checked(i + 1))
			{
				((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).StartCoroutine(((NetAdaptor)(GameObject.Find("Network").GetComponent(typeof(NetAdaptor)))).SendStoryRecord(3, i, 4));
			}
			SendMessage("SendCheckStoryReward");
		}
		scHelp.UpdateSub();
	}

	public virtual void UnloadResources()
	{
		// Has no effect when the bundle is already released, so callers on several paths may call
		// it again. abm is cleared too.
		if ((bool)abObj)
		{
			abm.UnloadAsset(abObj);
			abObj = null;
			abm = null;
		}
	}

	public virtual void LoadTextHelp()
	{
		// Reads the whole file as UTF-8 and splits it on "^" into the help text list; FileStream
		// throws if the file is absent.
		string path = RuntimeServices.op_Addition(gi.GetAssetBundleRawPath(), "help_story_0.txt");
		FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
		byte[] array = new byte[checked((int)fileStream.Length)];
		fileStream.Read(array, 0, array.Length);
		fileStream.Close();
		string text = Encoding.UTF8.GetString(array, 0, array.Length);
		UnityScript.Lang.Array array2 = gi.StringParser(text, "^");
		scHelp.helpTextList(array2);
	}

	public virtual IEnumerator OnClickedHelp()
	{
		SendMessage("HideTop");
		SendMessage("HideSlideScroll");
		// Gives the top and side menus 0.2 s to hide before help slides in.
		yield return new WaitForSeconds(0.2f);
		SendMessage("StoryHelpSlide", 0);
	}

	public virtual void OnApplicationPause(bool pause)
	{
		// Acts only on resume, and only when assets are not kept, which is the case where
		// LoadResources already released the bundle.
		if (!pause && !gi.IsKeepAsset())
		{
			SendMessage("ReloadForPause");
		}
	}

	public virtual IEnumerator ReloadForPause()
	{
		isReloading = true;
		// With time scale 0, the loop below still advances, because yield return null does not
		// depend on scaled time.
		Time.timeScale = 0f;
		// Waits for any first load in progress, so the two loads don't overlap.
		while (!isLoaded)
		{
			yield return null;
		}
		yield return StartCoroutine(LoadResources(true));
		if ((bool)scStory && scStory.IsLoaded())
		{
			yield return scStory.StartCoroutine(scStory.ReloadRes());
		}
		Time.timeScale = 1f;
		isReloading = false;
	}

	public virtual IEnumerator OnFadeInComplete(string fn)
	{
		SendMessage("ShowTopMenu");
		yield return new WaitForSeconds(0.1f);
		sfx.Play(play_sound.SFX_SLIDE_03);
		yield return new WaitForSeconds(0.2f);
		scSlideMenu.ShowSideMenu();
		SendMessage("ShowHelp");
	}

	public virtual void OnFadeOutComplete(string fn)
	{
		// An exit fade destroys the story objects and reloads the story level; any other fade only
		// releases the bundle.
		if (RuntimeServices.EqualityOperator(fn, "story_exit"))
		{
			scStory.gameObject.SendMessage("DestroyStoryObj");
			SendMessage("UnloadResources");
			Application.LoadLevel("story");
		}
		else
		{
			SendMessage("UnloadResources");
		}
	}

	public virtual void OnBeginLoading()
	{
		isLoading = true;
	}

	public virtual void OnEndLoading()
	{
		isLoading = false;
	}

	public virtual void OnGUI()
	{
		scFader.DrawGUI();
		gi.SetGUIMatrix();
		// While reloading, a full black texture hides the scene and only the game info overlay
		// draws on top.
		if (isReloading)
		{
			// Uses gi.width and gi.height under the GUI matrix just set, so the rect covers the
			// whole virtual screen.
			GUI.DrawTexture(new Rect(0f, 0f, checked((float)gi.width), checked((float)gi.height)), (Texture)(black));
			gi.DrawGUI();
		}
		else if (!isLoaded)
		{
			gi.DrawGUI();
		}
		else
		{
			if (ACTIVE_STATE == ACTIVE_STATE_STORY)
			{
				scTopMenu.DrawGUI();
				scHelp.DrawGUI();
				scSlideMenu.DrawGUI();
			}
			else if (ACTIVE_STATE == ACTIVE_STATE_TALK)
			{
				// In the talk state, only the story teller and the overlay draw; the menus are
				// skipped.
				scStory.DrawGUI();
			}
			gi.DrawGUI();
		}
	}
}
