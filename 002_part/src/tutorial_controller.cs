/*
 * Runs the tutorial scene. Start finds the shared game objects, starts the background music and
 * triggers loading by message. On a first load, LoadResources shows the loading icon, loads story
 * info and, when online, waits for the story reward check. It then finds the tutorial_teller on
 * "Story", sends it its direct scene name as a message and switches to the talk state. OnGUI picks
 * what to draw from isReloading, isLoaded and ACTIVE_STATE. Resuming from pause reruns the loading
 * with isReload true while time is frozen.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class tutorial_controller : MonoBehaviour {
	private play_sound	sfx;
	private play_bgm	bgm;
	private NetAdaptor	net;
	private game_info	gi;  

	/// <summary>
	/// Set true only at the end of LoadResources. OnGUI and ReloadForPause both wait on it.
	/// </summary>
	private bool		isLoaded = false;
	private bool		isLoading = false;
	private bool		isSlideIn_main = false;
	private bool		isSlideIn_sub = false;
	private bool		isSlideOut_main = false;
	private bool		isSlideOut_sub = false;
	private float		slideX_main = 0;
	private float		slideX_sub = 0;
	private float		startTime;
	private Texture2D	black = null;
	private Rect		rcCharL;
	
	private float		scale;
	private Vector2		adjustPos = Vector2.zero;
	private fader		scFader = null;
	
	private tutorial_teller			 scStory = null;
	
	/// <summary>
	/// These are the values ACTIVE_STATE takes. OnGUI draws the teller's GUI only in the talk
	/// state.
	/// </summary>
	public static int	ACTIVE_STATE_STORY	= 0;
	public static int	ACTIVE_STATE_TALK	= 1;

	/// <summary>
	/// Remembers the state before the last SetStateStory call, so SetBeforeStateDugout can undo one
	/// step only.
	/// </summary>
	private int			ACTIVE_BEFORE_STATE;
	private int			ACTIVE_STATE		= ACTIVE_STATE_STORY;

        private assetbundle_manager abm = null;
        private AssetBundle         abObj = null;
	
	/// <summary>
	/// True while ReloadForPause runs; OnGUI then covers the whole screen with the black texture.
	/// </summary>
	private bool		isReloading = false;
	
	public void	Awake() {
		isLoaded = false;
	}
	
	public void	Start() { 
		gi  = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent( typeof(play_sound) );
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent( typeof(play_bgm) );
                abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		
		gi.lastLevelName	= Application.loadedLevelName;
		black	= (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		scFader = (fader)GetComponent(typeof(fader));
		
		bgm.PlayBGM("sub02");
		// The no-argument LoadResources runs the full first-load path through
		// LoadResources(false).
		SendMessage("LoadResources");
	}
	 

        public IEnumerator LoadResources(){
            yield return StartCoroutine(LoadResources(false));
        }

        public IEnumerator LoadResources (bool isReload ){
		// A reload skips the loading icon, the story info and the reward check. It only re-binds
		// the teller and replays its direct scene.
		if (!isReload ) {
			gi.thisObj.SendMessage("ShowLoadingIcon");
			
			bool isLoadedFile	= gi.LoadStoryInfo(); 
			// Runs the check only when a NetAdaptor exists and gi.isOnline is set, and waits for
			// the coroutine to finish.
			if (net && gi.isOnline) yield return net.StartCoroutine( net.CheckStoryReward() );
		} 
		
		
		scStory = (tutorial_teller)GameObject.Find("Story").GetComponent(typeof(tutorial_teller));
		scStory.SetDirectScene("TUTORIAL_START");
		
		if (!String.IsNullOrEmpty(scStory.GetDirectScene())) {
                    // The scene name is sent as a message to the Story object and then cleared, so
                    // a later pass does not replay it.
                    scStory.gameObject.SendMessage(scStory.GetDirectScene() );
                    scStory.SetDirectScene(null);
                    SendMessage("UnloadResources" );
                    SetStateStory(ACTIVE_STATE_TALK);
		}
		isLoaded = true;
	}
	   
	/// <summary>
	/// Requires gi.curChar to be non-null, because it is released and dropped before the story
	/// scene starts.
	/// </summary>
	public void	StartStoryTeller() {
                SendMessage("UnloadResources" );
		gi.curChar.Release();
		gi.curChar = null;
		scStory.StartStoryScene();
	}
	
	public void	SetStateStory(int state) {
		ACTIVE_BEFORE_STATE	= ACTIVE_STATE;
		ACTIVE_STATE	= state;
	}
	
	public void SetBeforeStateDugout() {
		ACTIVE_STATE	= ACTIVE_BEFORE_STATE;
	}
	
	public IEnumerator SendCheckStoryReward() {
		if (net && gi.isOnline) yield return net.StartCoroutine( net.CheckStoryReward() );
		gi.CheckDiamond();
	}


        public void    UnloadResources()
        {
            // Acts only when a bundle is held; clearing abObj makes repeated calls do nothing.
            if (abObj) {
                abm.UnloadAsset(abObj);
                abObj = null;
                abm = null;
            }
        }

        //story help
	public void LoadTextHelp(){
            string fullPath = gi.GetAssetBundleRawPath() + "help_story_0.txt";
            FileStream fs = new FileStream( fullPath, FileMode.Open, FileAccess.Read );
            Byte[] bytes       = new Byte[fs.Length];
            fs.Read( bytes, 0, bytes.Length );
            fs.Close();
            string str     = System.Text.Encoding.UTF8.GetString( bytes, 0, bytes.Length );
            UnityScript.Lang.Array strs = gi.StringParser(str, "^");
        }
	public IEnumerator OnClickedHelp() {
		SendMessage("HideTop");
		SendMessage("HideSlideScroll");
		
		yield return new WaitForSeconds (0.2f);
		SendMessage("StoryHelpSlide",0);
	}
	

	public void OnApplicationPause(bool pause) {
		Debug.Log(" OnApplicationPause =============== ");
		// Reloads only on resume, not on pause, and only when gi does not report the assets as
		// kept.
		if (!pause && ! gi.IsKeepAsset()) {
			SendMessage("ReloadForPause");
		}
	}
	
	public IEnumerator ReloadForPause() {
		Debug.Log("111111111111111111111111111111111111 ");
		isReloading = true;
		// A yield return null still resumes while timeScale is 0, so the isLoaded wait works.
		// timeScale is then set to 1, not restored to any earlier value.
		Time.timeScale = 0;//tutorial_teller Play Sequence wait for loading
		while (!isLoaded) yield return null;
		yield return StartCoroutine(LoadResources(true));
		// The teller reloads its own resources only if it exists and reports itself loaded.
		if (scStory && scStory.IsLoaded()) yield return scStory.StartCoroutine(scStory.ReloadRes());
		Time.timeScale = 1;
		isReloading = false;
	}
	
	public void	OnFadeInComplete(string fn) {
	}
	
	public void	OnFadeOutComplete(string fn) {
		// A "story_exit" fade destroys the story objects, unloads the bundle and loads the "main"
		// level. Any other fade name only unloads.
		if (fn == "story_exit") {
			scStory.gameObject.SendMessage("DestroyStoryObj");
			SendMessage("UnloadResources");
			
			Application.LoadLevel("main");
		}
		else {
			SendMessage("UnloadResources");
		}
	}

	public void OnBeginLoading(){
            isLoading = true;
        }

        public void OnEndLoading() {
            isLoading = false;
        }
 
        public void OnGUI() {
            // The fader draws first, then the GUI matrix is set, so everything below uses gi's
            // scaling.
            scFader.DrawGUI();
            gi.SetGUIMatrix(); //for UI Effect
            if (isReloading) {
                GUI.DrawTexture( new Rect(0,0, gi.width,gi.height), black );
                gi.DrawGUI();
            }
            else if (!isLoaded) {
                gi.DrawGUI();
            }
            else {
				if (ACTIVE_STATE == ACTIVE_STATE_STORY)
				{}
				else if (ACTIVE_STATE == ACTIVE_STATE_TALK)
	                scStory.DrawGUI();
                
                gi.DrawGUI();
            }
        }
    
}
