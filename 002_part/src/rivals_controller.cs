/*
 * Runs one menu screen. Start gathers sibling components, adds four GUI sub-components, looks up
 * the GameInfo, SFX and BGM objects and stops the background music, then waits for LoadRes.
 * LoadRes loads an asset bundle and passes it to each sub-component before setting isLoaded. Once
 * isLoaded is set, Update triggers FirstUpdate a single time, and OnGUI begins drawing. Finishing
 * the fade-in shows the menus. Finishing the fade-out releases the bundle and loads "main" when
 * the fade name is "Main".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


[Serializable] public class rivals_controller: MonoBehaviour
{
	private play_sound sfx;
	private play_bgm bgm;
	private bool isFirstUpdate = true;
	private game_info gi;
	private assetbundle_manager abm;
	private AssetBundle abObj;
	/// <summary>
	/// isLoaded gates both Update and OnGUI; LoadRes sets it and OnFadeOutComplete clears it.
	/// </summary>
	private bool isShow,isLoaded,isLoading;
	private float scale;
	private int slideX;
	private bool isSlideIn,isSlideOut;
	private float startTime;
		
	private bool isHelp;
	
	private fader scFader;
	private draw_fps scDrawFPS;
	private rivals_side_menu scSideMenu;
	private rivals_top_menu scTopMenu;
	private rivals_help scHelp;
	private gui_bottom_menu scBottomMenu;
	
	private Texture2D[] btHonor;

	
	public virtual IEnumerator Start ()
	{
		isLoading = false;
		
		scFader = (fader)GetComponent(typeof(fader));
		scDrawFPS = (draw_fps)GetComponent(typeof(draw_fps));
		// These are created at runtime, and OnGUI calls their DrawGUI only after LoadRes has given
		// them the bundle.
		scSideMenu = (rivals_side_menu)gameObject.AddComponent(typeof(rivals_side_menu));
		scTopMenu = (rivals_top_menu)gameObject.AddComponent(typeof(rivals_top_menu));
		scHelp = (rivals_help)gameObject.AddComponent(typeof(rivals_help));	
		scBottomMenu = (gui_bottom_menu)gameObject.AddComponent(typeof(gui_bottom_menu));
		
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		gi.lastLevelName = Application.loadedLevelName;
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));	
		
		// Music stays silent until FirstUpdate starts "sub01".
		bgm.GetComponent<AudioSource>().Stop();
		scale = gi.GetScale();
		
		yield return StartCoroutine(LoadRes());
	}
	
	public virtual IEnumerator LoadRes ()
	{
		string path = gi.GetAssetBundlePath() + "ui_rivals.ab";
		// Yielding on the manager's coroutine makes GetAssetObj run only after the bundle has
		// finished loading.
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		
		abObj = abm.GetAssetObj(path);
		
		scSideMenu.LoadRes(abObj);
		scTopMenu.LoadRes(abObj);
		scBottomMenu.LoadRes(abObj);		
		scHelp.LoadRes(abObj);

		GameObject.Find("Network").SendMessage("SendGetFriendList");

		isSlideIn = false;
		isSlideOut = false;
		isHelp = false;
		isLoaded = true;
		
		SendMessage("StartFadeIn","Start");
	}
	
	public virtual void UnloadResources ()
	{
		if(abObj)
		{
			abm.UnloadAsset(abObj);
			abObj = null;
			abm = null;
		}
	}
	
	public virtual void ReleaseScene ()
	{
		abm.UnloadAsset(abObj);
		abObj = null;
	}
	
	public virtual void IsHelp (bool idx)
	{
		isHelp = idx;		
		// The side menu is hidden while help is shown and shown again when help is turned off.
		SendMessage("IsShowSideMenu",!isHelp);
	}
	
	public virtual IEnumerator FirstUpdate ()
	{
	    yield return new WaitForSeconds(0.15f);
        sfx.PlayDouble(play_sound.SFX_SLIDE_03);
        
        yield return new WaitForSeconds(0.2f);
        bgm.PlayBGM("sub01");
	}
	
	public virtual void Update ()
	{
		// Clearing the flag right after the send keeps FirstUpdate from firing on later frames.
		if(isFirstUpdate && isLoaded)
		{
			SendMessage("FirstUpdate");
			isFirstUpdate = false;			
		}
	}
	
	
	public virtual IEnumerator OnFadeInComplete (string fn)
	{
		yield return new WaitForSeconds(0.2f);
		scBottomMenu.ShowBottomMenu();
		scTopMenu.ShowRivalTopMenu();
		scSideMenu.ShowRivalSideMenu();
		scHelp.ShowHelp();
		yield return new WaitForSeconds(0.1f);
	}
	
	public virtual void OnFadeOutComplete (string fn)
	{
		// Clearing isLoaded first stops OnGUI from drawing once the bundle is released.
		isLoaded = false;
		ReleaseScene();
		SendMessage("UnloadResources");
		if(fn=="Main")
			Application.LoadLevel("main");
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
		if(!isLoaded)
			return;
		
		gi.SetGUIMatrix();
		DrawBackground();
		
		scTopMenu.DrawGUI();
		scSideMenu.DrawGUI();
		scHelp.DrawGUI();
		scBottomMenu.DrawGUI();		
		
		// Drawing the fader after the menus puts it over them.
		scFader.DrawGUI();
		
		if(Debug.isDebugBuild)
			scDrawFPS.DrawGUI();		
		
		gi.DrawGUI();
	}
	
	public virtual void DrawBackground ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
