/*
 * Runs the arcade versus-selection screen, from loading its UI through to either starting a match
 * or returning to the main scene. Start caches the shared services, so it must run before
 * ArcadeGUIOpenning. The opening coroutine loads textures from a UI asset bundle, adds eight child
 * GUI components, loads their resources and animates them in. DrawGUI then paints those children
 * with a shared shake offset, plus the sliding title bar, the back-button effect and the crash
 * overlay. Selection callbacks write the player's choices into game_info. ArcadeGUIClosing either
 * starts the game through game_controller or, when exit was requested, tears everything down and
 * loads "main".
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class arcade_controller : MonoBehaviour
{	
		private Texture2D crash;
		private Texture2D btBack,btBackA;
		private Texture2D btEff;
		private Texture2D  title;
		private Texture2D titleBack;
		private game_info gi;
		private assetbundle_manager abm;
		private AssetBundle abObj;
		private play_sound sfx;
		private play_bgm bgm;
		private NetAdaptor net;
		/// <summary>
		/// Scale factor from gi.GetScale; texture pixel sizes are multiplied by it to get on-screen
		/// rects.
		/// </summary>
		private float sc;
		private Rect rcTitle;
		private Rect rcTxt;
		private Rect rcExit;
		private bool isCrash=false;
		private bool isShow=false;
		private bool isNowLoading=false;
		private bool isBtExit=false;
		/// <summary>
		/// Time the exit was pressed; -1 means no back-button effect is running, and DrawGUI sets
		/// it back to -1 when the effect ends.
		/// </summary>
		private float startTime=-1;
		/// <summary>
		/// Shake offset passed to every child DrawGUI and to the crash overlay; ShakeCamera changes
		/// it and it is (0,0) at rest.
		/// </summary>
		private Vector2 adjustPos;
		
		/// <summary>
		/// True while OnFaceSelected reloads the character; the start branch of ArcadeGUIClosing
		/// waits on it before reading gi.curChar.
		/// </summary>
		private bool isCharLoading = false;
		
		private int oldLv;
		
		private float titleTime = 0;
		private bool isTitleShow = false;
		private bool titleSlideIn = false;
		private bool titleSlideOut = false;
		
		private gui_back_slide scBackSlide;
		private gui_arcade_char_render scCharRender;
		private gui_you_pitcher scYouPitcher;
		private gui_arcade_duel_start scDuelStart;
		private gui_face_slider scFaceSlider;
		private gui_stadium_slider scStadiumSlider;
		private gui_pitcher_panel scPitcherPanel;
		private gui_arcade_mark scGUIVSMark;
		
		
		public virtual void Start () 
		{
			gi  = GameObject.Find("GameInfo").GetComponent<game_info>();
			abm  = GameObject.Find("GameInfo").GetComponent<assetbundle_manager>();
			
			sfx = GameObject.Find("SFX").GetComponent<play_sound>();
			bgm = GameObject.Find("BGM").GetComponent<play_bgm>();
			net = GameObject.Find("Network").GetComponent<NetAdaptor>();
			sc = gi.GetScale();
			adjustPos = new Vector2(0,0);
		}
		
		/// <summary>
		/// The bundle is loaded only when abObj is null, so a bundle kept from an earlier pass is
		/// reused. Unless gi.IsKeepAsset() is true, the bundle is handed back to abm once every
		/// child has loaded.
		/// </summary>
		public virtual IEnumerator ArcadeGUIOpenning(bool first)
		{
			System.GC.Collect();
			
			if( gi.isOnline )
			{
				net.UpdateDynamicAttrs();
			}
			
			// ReloadForPause waits while this is true, so the two loaders never fetch the bundle
			// at the same time.
			isNowLoading=true;
			if( !abObj )
			{
				string path = gi.GetAssetBundlePath()+"ui_arcade.ab";
				yield return abm.StartCoroutine( abm.LoadAsset(path) );
				abObj = abm.GetAssetObj(path);
			}
			
			crash = (Texture2D)abObj.Load("crash",typeof(Texture2D));
			
			if(gi.gameMode != game_info.GAMEMODE_DAILY)
				title = (Texture2D)abObj.Load("Sub_Title_Arcade",typeof(Texture2D));
			else
				title = (Texture2D)abObj.Load("Sub_Title_match",typeof(Texture2D)); // 수정 : 데일리 배틀은 타이틀 이미지 변경
				
			titleBack = (Texture2D)abObj.Load("Main_Menu_Bg",typeof(Texture2D));
			btBack = (Texture2D)abObj.Load("Btn_Back_no",typeof(Texture2D));
			btBackA = (Texture2D)abObj.Load("Btn_Back_pr",typeof(Texture2D));
			btEff = (Texture2D)abObj.Load("Btn_Back_eff",typeof(Texture2D));
		
			// Title bar starts 1% down and is 13.5% of the screen high; the exit button sits 1%
			// from the right edge. Example: at 1280x720, rcTitle is (0, 7.2, 1280, 97.2).
			rcTitle = new Rect(0,gi.height*0.01f,gi.width,gi.height*0.135f);
			rcTxt = new Rect(gi.width*0.03f,rcTitle.y+rcTitle.height*0.1f,title.width*sc,title.height*sc);
			rcExit = new Rect(gi.width*0.99f-btBack.width*sc,gi.height*0.017f,btBack.width*sc,btBack.height*sc); 
			
			
			scBackSlide = gameObject.AddComponent<gui_back_slide>();
			scCharRender = gameObject.AddComponent<gui_arcade_char_render>();
			scYouPitcher = gameObject.AddComponent<gui_you_pitcher>();
			scDuelStart = gameObject.AddComponent<gui_arcade_duel_start>();
			scFaceSlider = gameObject.AddComponent<gui_face_slider>();
			scStadiumSlider = gameObject.AddComponent<gui_stadium_slider>();
			scPitcherPanel = gameObject.AddComponent<gui_pitcher_panel>();
			scGUIVSMark = gameObject.AddComponent<gui_arcade_mark>();

			scBackSlide.LoadRes();
			scCharRender.LoadRes(abObj);
			scYouPitcher.LoadRes(abObj);
			scDuelStart.LoadRes(abObj);
			// The stadium slider load is started but not awaited, unlike the face slider and
			// pitcher panel below.
			scStadiumSlider.StartCoroutine( scStadiumSlider.LoadRes(abObj) );
			scGUIVSMark.LoadRes(abObj);
			
			yield return scFaceSlider.StartCoroutine( scFaceSlider.LoadRes() );
			yield return scPitcherPanel.StartCoroutine( scPitcherPanel.LoadRes(abObj) );
			
			if( !gi.IsKeepAsset() )
			{
				abm.UnloadAsset(abObj,false);
				abObj = null;
			}
			
			isNowLoading=false;
			
			scFaceSlider.yourTouch(true);
			scStadiumSlider.yourTouch(true);
			
			
			// Slots are rebuilt when missing or fewer than three, because the face slider below
			// shows three slots from gi.slots.
			if( gi.slots==null || gi.slots.Length < 3 )
			{
				if( gi.isOnline )
				{
					gi.slots = net.CreateMyCharSlots();
				}
				else
				{
					gi.LoadGameInfo();
				}
			}
			
			if( !gi.curChar.obj )
			{
				GameObject.Find("GameInfo").SendMessage("LoadCurChar");
			}
			
			isShow = true;
			isTitleShow = false;
			isBtExit=false;
			sfx.Play(play_sound.SFX_SLIDE_03);
			SendMessage("VSBackSlideIn", first);
			
			yield return new WaitForSeconds(0.4f);
			
			// The camera stays off for the whole selection screen; both branches of
			// ArcadeGUIClosing switch it back on.
			camera.enabled = false;
			
			sfx.Play(play_sound.SFX_CRASH_02);
			yield return StartCoroutine( ShakeCamera(7) );
			
			scCharRender.FadeInArcadeChar();
			
			yield return new WaitForSeconds(0.2f);
			
			scDuelStart.ShowDuelStart();
			scYouPitcher.ShowYouPitcher();
			
			// Centers the three-slot face slider on 20% of the width. Example: width 1280 and
			// slider width 300 give 256 - 150 = 106.
			var tWidth = gi.width*0.2f-scFaceSlider.GetWidth(3)/2;
			
			scFaceSlider.ShowFaceSlider((int)tWidth,(int)(gi.height*0.77f),3,gi.slots);
			scFaceSlider.SelectFaceSlot( gi.selectedSlot );
			
			tWidth = gi.width*0.7f-scStadiumSlider.GetWidth(1)/2;
			scStadiumSlider.ShowStadiumSlider((int)tWidth,(int)(gi.height*0.77f),1);
			
			// The stage is reset to stage_a on every opening, which StadiumName2Idx maps to index
			// 1.
			gi.defaultStageName = "stage_a";
			scStadiumSlider.SelectStadiumSlot( StadiumName2Idx(gi.defaultStageName) );
			scPitcherPanel.ShowPitcherPanel((int)(gi.width*0.65f),(int)(gi.height*0.25f),gi.selectedPitcherIdx);
			
			yield return scGUIVSMark.StartCoroutine( scGUIVSMark.VSMarkSlideIn() );
			
			// The title only starts sliding in after the VS mark has finished its slide.
			isTitleShow = true;
			titleSlideIn = true;
			titleTime = Time.time;
			
			bgm.PlayBGM("sub03");
		}
		
		/// <summary>
		/// Slides the title out and fades the character out before hiding the other children. The
		/// character and pitcher objects are then reparented under GameInfo before the components
		/// are destroyed.
		/// </summary>
		public virtual IEnumerator ArcadeGUIClosing()
		{
			titleSlideOut = true;
			titleTime = Time.time;
			
			yield return scCharRender.StartCoroutine( scCharRender.FadeOutArcadeChar() );
			
			scGUIVSMark.VSMarkFadeOut();
			scDuelStart.HideDuelStart();
			scFaceSlider.HideFaceSlider();
			scStadiumSlider.HideStadiumSlider();
			scYouPitcher.HideYouPitcher();
			scPitcherPanel.HidePitcherPanel();
			
			if( gi.curChar.obj )
				gi.curChar.obj.transform.parent = GameObject.Find("GameInfo").gameObject.transform;
				
			if( gi.pitcherInfo != null && gi.pitcherInfo.obj )
				gi.pitcherInfo.obj.transform.parent = GameObject.Find("GameInfo").gameObject.transform;
			
			var gc = gameObject.GetComponent<game_controller>();
			bgm.audio.Stop();
			// Start branch: waits for any character reload, records the home-stage flag, and
			// preloads the game. It then sends StartGame and waits until game_controller reports
			// STATE_OPENNING before hiding the loading icon.
			if( !isBtExit )
			{
				gi.thisObj.SendMessage("ShowLoadingIcon");
				
				while( isCharLoading ) yield return null;
				
				// The flag is true when the character's home-stage item code equals the chosen
				// stage's item code. It is written to both the slot and curChar.
				gi.slots[gi.selectedSlot].isHomeStage = gi.curChar.isHomeStage = (gi.curChar.GetHomeStageItemCode()==gi.StageName2ItemCode(gi.defaultStageName));
				
				yield return gc.StartCoroutine( gc.PreLoading() );
				camera.enabled = true;
				SendMessage("StartGame");
				
				while( gc.state != game_controller.STATE_OPENNING ) yield return null;
				
				gi.SendMessage("HideLoadingIcon");
			}
			else
			{
				camera.enabled = true;
				// Exit branch: this object is moved 1,000,000 units up on y.
				var y = gameObject.transform.position.y+1000000;
				var v = gameObject.transform.position; v.y = y; gameObject.transform.position = v;
			}
			sfx.Play(play_sound.SFX_SLIDE_03);
			// The back slide-out is told whether this is an exit.
			yield return scBackSlide.StartCoroutine( scBackSlide.VSBackSlideOut(isBtExit) );
			isShow=false;
			
			scFaceSlider.ReleaseRes();
			scPitcherPanel.ReleaseRes();
			scStadiumSlider.UnloadResources();
			
			Destroy(scPitcherPanel);
			Destroy(scBackSlide);
			Destroy(scCharRender);
			Destroy(scYouPitcher);
			Destroy(scDuelStart);
			Destroy(scFaceSlider);
			Destroy(scStadiumSlider);
			Destroy(scGUIVSMark);
			
			// Normally null by now, because opening and ReloadForPause hand the bundle back; it is
			// only still held when gi.IsKeepAsset() was true.
			if( abObj )
			{
				abm.UnloadAsset(abObj); abObj=null;
			}
			
			// Exit branch only: hides the stage and character, and releases the opponent and scene
			// before loading the "main" scene.
			if( isBtExit )
			{
				gi.HideCurStage();
				gi.HideCurCharObj();
				gi.ReleaseOpponent();
				gc.ReleaseScene();

				Application.LoadLevel("main");
			}
		}
		
		/// <summary>
		/// Shows the crash overlay for 0.2 s with a shake, then runs the closing sequence with
		/// isBtExit still false, so the game starts.
		/// </summary>
		public virtual IEnumerator ClickedDualStart()
		{
			sfx.Play(play_sound.SFX_CRASH_02);
			SendMessage("ShakeCamera",8);
			
			isCrash = true;
			
			// pauseAccount is raised by one per start, but never above 4.
			if( gi.pauseAccount<4 )
			gi.pauseAccount++;
			
			yield return new WaitForSeconds(0.2f);
			isCrash = false;
			yield return StartCoroutine(ArcadeGUIClosing());
		}
		
		/// <summary>
		/// isBtExit is set first so Update stops taking input and ArcadeGUIClosing takes the exit
		/// branch.
		/// </summary>
		public virtual void ExitRoom()
		 {
			isBtExit=true;
			sfx.Play(play_sound.SFX_TOUCH);
			SendMessage("ArcadeGUIClosing");
		}
		
		public virtual bool IsShow()
		{
			return isShow;
		}
		
		public virtual void Update () 
		{
			// Input is ignored while hidden, once an exit has begun, or when game_info disallows
			// input.
			if( !isShow || isBtExit || !gi.isInputAvail ) return;
			
			var pos = gi.GetMousePos();
			if( Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonDown(0) && rcExit.Contains(pos)) )
			{
				startTime = Time.time;
				ExitRoom();
			}
		}
		
		/// <summary>
		/// Acts only when the sender is the face slider. The old character is released and the
		/// selected slot's character is loaded, with isCharLoading holding back the closing
		/// sequence meanwhile.
		/// </summary>
		public virtual IEnumerator OnFaceSelected( object obj )
		{
			if( obj == scFaceSlider )
			{
				gi.selectedSlot = scFaceSlider.GetSelectedSlot();
				
				gi.curChar.Release(); gi.curChar = null;	
				
				isCharLoading = true;
				yield return gi.StartCoroutine( gi.LoadCurChar() );
				
				if( gi.isOnline )
					net.StartCoroutine( net.SendSelectCharacter(checked((byte)gi.selectedSlot)) );
				
				gi.curChar.EquipAllBySelected();
				isCharLoading = false;
			}
		}
		
		public virtual void OnStadiumSelected( int itemCode )
		{
			// The checked cast throws OverflowException for item codes below 0 or above 65535.
			gi.defaultStageName = gi.ItemCode2StageName(checked((ushort)itemCode));
		}
		
		public virtual void OnSelectedPitcher(int idx)
		{
			gi.selectedPitcherIdx = idx;
		}
		
		/// <summary>
		/// Does nothing if the bundle is still held. Otherwise it waits for any opening load,
		/// reloads the textures, and reloads resources only for children that still exist, then
		/// hands the bundle back.
		/// </summary>
		public virtual IEnumerator ReloadForPause()
		{
			if( abObj ) yield break;
			
			while( isNowLoading ) yield return null;
				
			string path = gi.GetAssetBundlePath()+"ui_arcade.ab";
			yield return abm.StartCoroutine( abm.LoadAsset(path) );
			abObj = abm.GetAssetObj(path);
			
			crash = (Texture2D)abObj.Load("crash",typeof(Texture2D));
			if(gi.gameMode != game_info.GAMEMODE_DAILY)
				title = (Texture2D)abObj.Load("Sub_Title_Arcade",typeof(Texture2D));
			else
				title = (Texture2D)abObj.Load("Sub_Title_match",typeof(Texture2D));
			titleBack = (Texture2D)abObj.Load("Main_Menu_Bg",typeof(Texture2D));
			btBack = (Texture2D)abObj.Load("Btn_Back_no",typeof(Texture2D));
			btBackA = (Texture2D)abObj.Load("Btn_Back_pr",typeof(Texture2D));
			btEff = (Texture2D)abObj.Load("Btn_Back_eff",typeof(Texture2D));

			
			if( scCharRender ) scCharRender.LoadRes(abObj);
			if( scYouPitcher ) scYouPitcher.LoadRes(abObj);
			if( scDuelStart ) scDuelStart.LoadRes(abObj);
			if( scStadiumSlider ) scStadiumSlider.StartCoroutine( scStadiumSlider.LoadRes(abObj) );
			if( scPitcherPanel ) yield return scPitcherPanel.StartCoroutine( scPitcherPanel.LoadRes(abObj) );
			
			abm.UnloadAsset(abObj,false);
			abObj = null;
		}
		
		public virtual void UnloadResources()
		{
			if( abObj )
			{
				abm.UnloadAsset(abObj); abObj = null;
			}
		}
		
		/// <summary>
		/// Unknown names return 0, the same as stage_z. stage_c and stage_d both give 2, and no
		/// name gives 3.
		/// </summary>
		public virtual int StadiumName2Idx(string n)
		{
			switch(n)
			{
				case "stage_z": return 0;
				case "stage_a": return 1;
				case "stage_c": return 2;
				case "stage_d": return 2;
				case "stage_b": return 4;
				case "stage_e": return 5;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Steps adjustPos every 0.03 s; rng/2 uses integer division. Example with rng 7: (7,3),
		/// then (-7,-4), then (7,3), then (-7,-4), then (0,0).
		/// </summary>
		public virtual IEnumerator ShakeCamera(int rng)
		{
			adjustPos.x = rng;
			adjustPos.y = rng/2;
			yield return new WaitForSeconds(0.03f);
			
			adjustPos.x-=2*rng;
			adjustPos.y-=rng;
			yield return new WaitForSeconds(0.03f);
			
			adjustPos.x = rng;
			adjustPos.y = rng/2;
			yield return new WaitForSeconds(0.03f);
			
			adjustPos.x-=2*rng;
			adjustPos.y-=rng;
			yield return new WaitForSeconds(0.03f);
			
			adjustPos.x = 0;
			adjustPos.y = 0;
		}
		
		/// <summary>
		/// Draw order sets layering: children first, then the back-button effect and title, with
		/// the crash overlay drawn last on top. Nothing is drawn while isShow is false, which also
		/// covers the time when the children do not exist.
		/// </summary>
		public virtual void DrawGUI()
		{
			if( !isShow ) return;
			
			scCharRender.DrawGUI(adjustPos);
			scYouPitcher.DrawGUI(adjustPos);
			scDuelStart.DrawGUI(adjustPos);
			scGUIVSMark.DrawGUI(adjustPos);
			 
			scFaceSlider.DrawGUI(adjustPos);
			scPitcherPanel.DrawGUI(adjustPos);
			scStadiumSlider.DrawGUI(adjustPos);
			
		
			if(startTime>0)
			{
				// Over 1/8 s, the effect grows from 1x to 3x around the centre of rcExit while
				// fading out. At 0.0625 s, tRatio is 2 and alpha is 0.5. Lerp clamps, so tRatio
				// reaches exactly 3 and the effect ends.
				var tRatio = Mathf.Lerp(1,3,(Time.time-startTime)*8);
				var alpha = Mathf.Lerp(1,0,(Time.time-startTime)*8);
				var color = GUI.color; color.a = alpha; GUI.color = color;
				
				
				var r = rcExit;
				GUI.DrawTexture(new Rect(r.x-(r.width*tRatio-r.width)/2,r.y-(r.height*tRatio-r.height)/2,r.width*tRatio,r.height*tRatio),btEff);
				
				// Alpha is restored to 1 so the title and overlay draw fully opaque.
				alpha =1;
				color = GUI.color; color.a = alpha; GUI.color = color;
				if( tRatio==3 ) startTime=-1;
			}
			
			//타이틀
			if( isTitleShow )
			{
				if( titleSlideIn )
				{
					// Slides from above the screen to rcTitle.y over 0.2 s (elapsed*5). The text
					// and button are shifted by the same diff so they move with the bar. The
					// clamped Lerp lands exactly on rcTitle.y, which ends the slide.
					var ret = Mathf.Lerp(-rcTitle.height,rcTitle.y,(Time.time-titleTime)*5);
					var diff = rcTitle.y - ret;
					
					GUI.DrawTexture(new Rect(rcTitle.x,ret,rcTitle.width, rcTitle.height),titleBack);
					GUI.DrawTexture(new Rect(rcTxt.x,rcTxt.y-diff,rcTxt.width,rcTxt.height),title);

					
					if( isBtExit )
						GUI.DrawTexture(new Rect(rcExit.x,rcExit.y-diff,rcExit.width,rcExit.height),btBackA);
					else
						GUI.DrawTexture(new Rect(rcExit.x,rcExit.y-diff,rcExit.width,rcExit.height),btBack);

					if(ret==rcTitle.y)
					{
						titleSlideIn = false;
					}
				}
				else
				if( titleSlideOut )
				{
					// Reverse of the slide-in. When the bar reaches -height, both flags are
					// cleared and the title stops drawing.
					var r = Mathf.Lerp(rcTitle.y,-rcTitle.height,(Time.time-titleTime)*5);
					var d = rcTitle.y - r;
					
					GUI.DrawTexture(new Rect(rcTitle.x,r,rcTitle.width, rcTitle.height),titleBack);
					GUI.DrawTexture(new Rect(rcTxt.x,rcTxt.y-d,rcTxt.width,rcTxt.height),title);
		
					if( isBtExit )
						GUI.DrawTexture(new Rect(rcExit.x,rcExit.y-d,rcExit.width,rcExit.height),btBackA);
					else
						GUI.DrawTexture(new Rect(rcExit.x,rcExit.y-d,rcExit.width,rcExit.height),btBack);

					if(r==-rcTitle.height)
					{
						titleSlideOut = false;
						isTitleShow = false;
					}
				}
				else
				{
					// Resting state between the two slides.
					GUI.DrawTexture(rcTitle,titleBack);
					GUI.DrawTexture(rcTxt,title);
					
					if( isBtExit )
						GUI.DrawTexture(rcExit,btBackA);
					else
						GUI.DrawTexture(rcExit,btBack);
				}
			}
			
			if( isCrash )
			{
				// Full-screen crash image placed 23% down the screen, moved by the shake offset.
				GUI.DrawTexture(new Rect(adjustPos.x,gi.height*0.23f+adjustPos.y,gi.width,gi.height),crash);
			}
		}
}
