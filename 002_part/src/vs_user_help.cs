/*
 * Shows a four-page help panel that the user drags sideways, built with Unity's immediate-mode
 * GUI. VsUserHelpSlide runs LoadRes, which waits for the assetbundle_manager on GameInfo to load a
 * bundle, takes the textures from it and sizes every rectangle by gi.GetScale(); it then sets
 * isShow and starts the slide-in. ShowHelp builds the text styles. Update turns Escape or a click
 * on the back button into SendMessage calls on this GameObject, then runs UpdateSlide, which turns
 * a mouse drag into a scroll offset, a fling and a snap to the nearest page. DrawGUI makes GUI
 * calls, so it has to run during a GUI event; it animates the panel in and out and calls
 * DrawScroll, which draws the pages with strings read by fixed index from TextLists.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class vs_user_help : MonoBehaviour {
	/// <summary>
	/// These are found by GameObject name in both LoadRes and ShowHelp; gi supplies screen size,
	/// scale, mouse position and honor icons.
	/// </summary>
	game_info gi;
	play_sound sfx;
	play_bgm bgm;
	
	Texture2D btBG;
	Texture2D btBG_top;
	Texture2D btTitle;
	/// <summary>
	/// Index 0 is drawn normally, index 1 while activeBt is ACTIVE_BACK, and index 2 is the
	/// expanding press effect.
	/// </summary>
	Texture2D[] btBack = new Texture2D[3];
	Texture2D btPage_0;
	Texture2D btPage_1;
	
	Rect rcBG;
	Rect rcBG_top;
	Rect rcTitle;
	Rect rcBack;
	Rect rcPage0;
	Rect rcPage1;
	Rect rcPage3;
	
	/// <summary>
	/// Set from gi.GetScale() in LoadRes; every texture size is multiplied by it.
	/// </summary>
	float scale;
	/// <summary>
	/// Start time of the slide-in and slide-out lerps in DrawGUI.
	/// </summary>
	float startTextTime;
	
	/// <summary>
	/// Update and DrawGUI do nothing while this is false; VsUserHelpSlide sets it and
	/// UnloadResources clears it.
	/// </summary>
	bool isShow;
	bool isKeyBlock;
	
	/// <summary>
	/// While either is true, Update ignores all input.
	/// </summary>
	bool isSlideIn;
	bool isSlideOut;
	
	/// <summary>
	/// Horizontal offset of the scroll area during slides; DrawGUI derives slideY from it every
	/// frame.
	/// </summary>
	int slideX;
	int slideY;
	
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;
	
	public static int ACTIVE_HELP;
	
	/// <summary>
	/// activeBt picks the pressed back texture, and effectBt starts the expanding effect; DrawGUI
	/// resets both when the effect ends.
	/// </summary>
	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;
	float effectStartTime;
	
	GUIStyle nameSt;
	GUIStyle nameSt_y;
	GUIStyle nameLSt;
	
	/// <summary>
	/// One page slot, sized like btBG; its width is the stride between pages, so page n starts at
	/// scroll x = width * n.
	/// </summary>
	Rect rcBackSlot;
	
	Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Screen rect of the scroll view, rewritten in every DrawScroll; UpdateSlide uses it to decide
	/// whether a drag began inside the panel.
	/// </summary>
	Rect cursorPosition;
	
	/// <summary>
	/// Mouse x at the press, and again when a drag starts; DownScrollPosX is the scroll x at drag
	/// start.
	/// </summary>
	float DownPosX;
	float DownScrollPosX;
    float moveRangeX;
	
	float moveTime;
	float MoveScrollX;
	
	/// <summary>
	/// isScrollDragFlag marks a drag in progress, isScrollMoveSlide the fling after release, and
	/// isScrollhalfSlide the snap to a page edge.
	/// </summary>
	bool isScrollDragFlag;
	bool isScrollClickButton;
    bool isScrollMoveSlide;
	bool isScrollhalfSlide;
	bool isScrollSelectCharSlide;
	bool isScrollOutLine;
	
	/// <summary>
	/// Page count and number of pages visible at once; LoadRes sets these to 4 and 1 through
	/// ShowHelpSlider.
	/// </summary>
	int scrollTotal_Length = 5;
	int scrollView_Length = 3;
	int scrollPage;
	
	float cursorStartTime;
	float scrollStartTime;
	float halfStartTime;
	float moveStartTime;
	
	/// <summary>
	/// Loaded from Resources in LoadRes, set as GUI.skin before the scroll view is drawn, and used
	/// by TextWidth to measure text.
	/// </summary>
	public GUISkin scrollSkin;
	
	/// <summary>
	/// The page methods read fixed indexes up to 56, so helpTextList must supply at least 57
	/// entries: 0-1 for page 0, 2-24 for page 1, 25-34 for page 2 and 35-56 for page 3.
	/// </summary>
	Array TextLists = new Array();
	
	/// <summary>
	/// abm doubles as a loaded marker: LoadRes loads the bundle only while abm is null, and
	/// UnloadResources clears both fields so the next LoadRes loads it again.
	/// </summary>
	assetbundle_manager abm;
	AssetBundle ab;

	/// <summary>
	/// Coroutine; the callers must wait for it, because every rectangle below depends on the loaded
	/// textures.
	/// </summary>
	public virtual IEnumerator LoadRes() {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent("play_sound");
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent("play_bgm");
		gi = (game_info)GameObject.Find ("GameInfo").GetComponent("game_info");
		
		// When abm is already set, the bundle loaded earlier in ab is reused.
		if (abm==null) {
			abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent("assetbundle_manager");
			string path = gi.GetAssetBundlePath()+"help_vsuser.ab";
			// Waits until the manager's load coroutine finishes before the bundle is fetched from
			// it.
			yield return abm.StartCoroutine(abm.LoadAsset(path));
			ab = abm.GetAssetObj(path);
		}
		
		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		
		btBG = (Texture2D)ab.Load("Sub_Help_Bg", typeof(Texture2D));
		btBG_top = (Texture2D)ab.Load("Main_Menu_Bg", typeof(Texture2D));
		btTitle = (Texture2D)ab.Load("Sub_Title_Help", typeof(Texture2D));
		
		btBack = new Texture2D[3];
		btBack[0] = (Texture2D)ab.Load("Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D)ab.Load("Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D)ab.Load("Btn_Back_eff", typeof(Texture2D));
		
		btPage_0 = (Texture2D)ab.Load("help_19", typeof(Texture2D));
		btPage_1 = (Texture2D)ab.Load("Rank_Bg_Line1", typeof(Texture2D));
		
		scale = gi.GetScale();
		rcBG = new Rect(gi.width*0f, gi.height*0.18f, btBG.width*scale, btBG.height*scale);
		// The header strip spans the full screen width; its height is the scaled back-button
		// height plus 10% of the unscaled height.
		rcBG_top = new Rect(0f, gi.height*0.01f, gi.width, btBack[0].height*scale + btBack[0].height*0.1f);
		rcTitle = new Rect(rcBG_top.x+rcBG_top.width*0.01f, ((rcBG_top.y+rcBG_top.height*0.2f)), btTitle.width*scale, btTitle.height*scale);
		rcBack = new Rect(gi.width*0.90f, gi.height*0.017f, btBack[0].width*scale , btBack[0].height*scale);
		rcPage0 = new Rect(0f, 0f, (btPage_0.width*scale)*1.1f, (btPage_0.height*scale)*1.1f);
		rcPage1 = new Rect(0, 0, btPage_1.width*scale, btPage_1.height*scale);
		// Honor icons are drawn at 90% of the scaled size of icon (1,2); all icons on page 3 use
		// this size.
		rcPage3 = new Rect(0, 0, gi.GetHonorIcon(1,2).width*scale*0.9f, gi.GetHonorIcon(1,2).height*scale*0.9f);
		
		// Four pages, one visible at a time, starting at page 0, with the slot placed at (20, 40).
		scrollTotal_Length = 4;
		scrollPage = 1;
		ShowHelpSlider(20, 40, scrollTotal_Length, scrollPage, 0);
	}
	
	/// <summary>
	/// Does nothing unless a bundle is held; isShow is cleared first so that Update and DrawGUI
	/// stop before the bundle is unloaded.
	/// </summary>
	public virtual void UnloadResources() {
		if (ab) {
			isShow = false;
			abm.UnloadAsset(ab);
			ab = null;
			abm = null;
		}
	}
	
	
	/// <summary>
	/// Sets the scroll offset to the start of the requested page, e.g. a slot 400 wide at page 2
	/// gives x = 800. btBG and scale must already be loaded.
	/// </summary>
	public virtual void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page)
	{
		scrollTotal_Length = total;
		scrollView_Length = viewCount;
		scrollPage = page;
		rcBackSlot = new Rect(sx, sy, btBG.width*scale, btBG.height*scale);
		scrollPosition.x = rcBackSlot.width*scrollPage;
	}
	
	/// <summary>
	/// Builds the three label styles and restarts the slide-in from the right edge. rcBG_top is
	/// only computed in LoadRes, so slideY is only right once LoadRes has run.
	/// </summary>
	public virtual void ShowHelp() {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent("play_sound");
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent("play_bgm");
		gi = (game_info)GameObject.Find ("GameInfo").GetComponent("game_info");
		font_list fc = (font_list)GameObject.Find("GameInfo").GetComponent("font_list");
	
		nameSt = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color (1f,1f,1f );
		// Screens taller than 320 get the larger font.
		nameSt.font = gi.height>320? fc.han12 : fc.han9;
		
		nameSt_y = new GUIStyle();
		nameSt_y.wordWrap = true;
		nameSt_y.alignment = TextAnchor.UpperLeft;
		nameSt_y.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
		nameSt_y.font = gi.height>320? fc.han12 : fc.han9;
		
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.UpperLeft;
		nameLSt.normal.textColor = new Color(1f, 0f, 0f);
		nameLSt.font = gi.height >320? fc.han19 : fc.han12;
		
		startTextTime = Time.time;
		
		isSlideIn = true;
		isSlideOut = false;
		
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0;
		
		slideX = gi.width;
		slideY = (int)(-rcBG_top.height);
	}
	
	/// <summary>
	/// Runs LoadRes to completion, then shows the panel. The slide-in in DrawGUI eases the scroll
	/// offset toward the given page.
	/// </summary>
	public virtual IEnumerator VsUserHelpSlide(int page) {
		yield return StartCoroutine(LoadRes());
		
		isShow = true;
		
		startTextTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		scrollPage = page;
		
	}

	public virtual void helpTextList(Array list) { TextLists = list; }
	
	/// <summary>
	/// Escape and a click on the back button send the same four messages; GoBack on this component
	/// receives one of them and starts the slide-out.
	/// </summary>
	public virtual void Update () {
		if (isShow == false || isSlideIn == true || isSlideOut == true) {
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			activeBt = ACTIVE_BACK;
			effectBt = ACTIVE_BACK;
			SendMessage("ShowTopHelp");
			SendMessage("GoBack");
			SendMessage("IsShowChannel", true);
			SendMessage("IsHelpVsUser", false);
		}
		
		Vector3 ms = (Vector3)gi.GetMousePos();
		if (Input.GetMouseButtonDown(0)) {
			if(rcBack.Contains(ms)) {
				activeBt = ACTIVE_BACK;
				effectBt = ACTIVE_BACK;
				SendMessage("ShowTopHelp");
				SendMessage("GoBack");
				SendMessage("IsShowChannel", true);
				SendMessage("IsHelpVsUser", false);
			}
		}
		UpdateSlide();
	}
	
	public virtual void GoBack () {
		effectStartTime = Time.time;
		isSlideOut = true;
		startTextTime = Time.time;
		sfx.Play(play_sound.SFX_TOUCH);
	}
	
	/// <summary>
	/// A press records DownPosX. If the button is held, a drag starts once the raw mouse x is more
	/// than 10 px from DownPosX and the pointer is inside cursorPosition. A release ends the drag
	/// and starts the fling and snap timers.
	/// </summary>
	public virtual void UpdateSlide() {
		
		if(Input.GetMouseButtonDown(0)) {			
			DownPosX = gi.GetMousePos().x;
			isScrollClickButton = true;
		}else if(Input.GetMouseButton(0)) {
            if(!isScrollDragFlag)
                if(DownPosX - 10 > Input.mousePosition.x || DownPosX + 10 < Input.mousePosition.x)
            	    if(gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
                        if(gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height) {
						    // With 4 pages and 1 visible, dragging is allowed; if all pages fit in
						    // view, the rest of the method is skipped.
						    if(scrollTotal_Length <= scrollView_Length) return;
                            isScrollDragFlag = true;
					        DownPosX = gi.GetMousePos().x;
					   		DownScrollPosX = scrollPosition.x;
					        scrollStartTime = Time.time;
                       }
		}else if(Input.GetMouseButtonUp(0)) {
			if(isScrollDragFlag == true) {
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}
		}
			
		if(isScrollDragFlag == true) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// Dragging right lowers the offset: a start offset of 400 with the mouse moved 100 px
			// right gives 300, which shows the earlier page.
			MoveScrollX = DownScrollPosX - ((gi.GetMousePos().x - DownPosX));
            // Each range test below either clamps MoveScrollX with isScrollOutLine false or keeps
            // it. With width 400, 4 pages and 1 visible: below 0 clamps to 0, above 1200 clamps to
            // 1200, and anything in [0, 1200] reaches the else, so isScrollOutLine is true.
            float max = scrollView_Length - 1; float min = 0;
            if(MoveScrollX < -(rcBackSlot.width*max))
			{
				MoveScrollX = -(rcBackSlot.width*max);
				isScrollOutLine = false;
			}
			else if(MoveScrollX >= -(rcBackSlot.width*max) && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}							
			else if(MoveScrollX > rcBackSlot.width* (scrollTotal_Length-1))
			{
				MoveScrollX = rcBackSlot.width * (scrollTotal_Length-1);
				isScrollOutLine = false;
			}
			else if(MoveScrollX <= rcBackSlot.width* (scrollTotal_Length-1) && MoveScrollX > (scrollTotal_Length-scrollView_Length)*rcBackSlot.width)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else
				isScrollOutLine = true;
					
  			scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
			moveStartTime = Time.time;
			// Time the drag has lasted so far; the fling uses it to scale its speed.
			moveTime = moveStartTime - scrollStartTime;
		}
		
		// The fling adds a per-frame step that the Lerp shrinks to 0 over 0.5 s, since its factor
		// is doubled. It returns early when the drag ended where it began.
		if(isScrollMoveSlide == true) {
			if(MoveScrollX == DownScrollPosX) return;
			
			if(isScrollOutLine == true) moveRangeX = MoveScrollX-DownScrollPosX;
			else moveRangeX = 0;

			if(moveTime > 1f) moveTime = 0.9f;
			// When isScrollOutLine is true, the step is distance / (time * 100): a 200 px drag
			// over 0.5 s starts at 4 px per frame. Otherwise moveRangeX is 0 and the step starts
			// at 0.
			float tRangeX = moveRangeX/((isScrollOutLine == false ? 1f : moveTime)*(isScrollOutLine == false ? 1f : 100));
			
			// Past the start of the last page the offset is pinned there on every frame while the
			// step still runs.
			if(scrollPosition.x > rcBackSlot.width*(scrollTotal_Length-scrollView_Length))
			{
				scrollPosition.x = rcBackSlot.width*(scrollTotal_Length-scrollView_Length);
				if(isScrollOutLine == false)
					tRangeX = tRangeX - scrollPosition.x;
				float moveX = Mathf.Lerp(tRangeX, 0, (Time.time-cursorStartTime)*2);
				scrollPosition.x += moveX;
				if(moveX == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {
			
				float moveX = Mathf.Lerp(tRangeX, 0, (Time.time-cursorStartTime)*2);
				scrollPosition.x += moveX;
				if(moveX == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		// Snaps to the nearest page edge: with width 400 and x = 1030, the remainder is 230, which
		// is at least half, so x moves toward 1200. Each frame moves a fraction (elapsed * 0.05)
		// of what remains. A negative x gives a negative remainder, which pushes x back up toward
		// 0.
		if(isScrollhalfSlide == true)
		{
			float scrollBarPos = scrollPosition.x % rcBackSlot.width;

			if(scrollBarPos >= rcBackSlot.width/2) {
				float scrollBarMovingX = Mathf.Lerp(0, rcBackSlot.width-scrollBarPos, (Time.time-halfStartTime)*0.05f);
				scrollPosition.x += scrollBarMovingX;
				// The snap ends when the step equals the whole remainder, either because the
				// remainder is exactly zero or because the factor reaches 1, 20 s after
				// halfStartTime.
				if(scrollBarMovingX == rcBackSlot.width-scrollBarPos) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			} else if(scrollBarPos < rcBackSlot.width/2) {
				float scrollBarMovingX = Mathf.Lerp(0, scrollBarPos, (Time.time-halfStartTime)*0.05f);
				scrollPosition.x -= scrollBarMovingX;
				if(scrollBarMovingX == scrollBarPos) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	/// <summary>
	/// The panel slides in and out on slideX. The header, title and back button shift up in
	/// proportion to slideX, and the back press plays a scale-and-fade effect.
	/// </summary>
	public virtual void DrawGUI() {
		if (isShow == false) {
			return;
		}
		
		if (isSlideIn == true) {
			// The lerp starts from the current slideX, so it closes in quickly and reaches rcBG.x
			// once the factor reaches 1 after 0.5 s. The scroll offset reaches its page after 1/3
			// s.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time-startTextTime)*2);
			scrollPosition.x = Mathf.Lerp(0, (int)(rcBackSlot.width * scrollPage), (Time.time-startTextTime)*3);
			// The casts to int let the exact equality tests succeed once the lerps reach their
			// targets.
			if (slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width * scrollPage))	isSlideIn = false;
		}
		else if (isSlideOut == true) {
			slideX = (int)Mathf.Lerp(slideX, gi.width+10, (Time.time-startTextTime)*2);
			if (slideX == gi.width+10) {
				isSlideOut = false;
			}
		}
		else {
			slideX = (int)rcBG.x;
		}
		
		// Header offset tracks slideX: at slideX = gi.width / 2 the header is raised by half its
		// height, and at slideX = 0 it sits in place.
		slideY = (int)(-rcBG_top.height*slideX/gi.width);
		GUI.DrawTexture(new Rect(rcBG_top.x, slideY+rcBG_top.y, rcBG_top.width, rcBG_top.height), btBG_top);
		
		GUI.DrawTexture(new Rect(rcTitle.x, slideY+rcTitle.y, rcTitle.width, rcTitle.height), btTitle);
		
		int _activeBt = (activeBt == ACTIVE_BACK) ? 1 : 0;
		GUI.DrawTexture(new Rect(rcBack.x, slideY+rcBack.y, rcBack.width, rcBack.height), btBack[_activeBt]);

		GUI.skin = scrollSkin;
		// The scroll area starts 1.2 header heights from the top and follows slideX.
		DrawScroll(slideX+0, rcBG_top.height*1.2f, gi.width, rcBG.height);
		
		// Over 1/8 s the effect grows from 1x to 3x and fades from 1 to 0. The (w * s - w) / 2
		// offset keeps it centred: a width of 60 at 2x shifts it 30 px left.
		if (effectBt == ACTIVE_BACK) {
			float effectScale = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8f);
			float effectAlpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8f);
			
			Color gColor2 = GUI.color;
			gColor2.a = effectAlpha;
			GUI.color = gColor2;

			GUI.DrawTexture(new Rect(rcBack.x-(rcBack.width*effectScale-rcBack.width)/2, rcBack.y-(rcBack.height*effectScale-rcBack.height)/2, rcBack.width*effectScale, rcBack.height*effectScale), btBack[2]);

			// Alpha is restored so that later GUI draws are not transparent.
			gColor2 = GUI.color;
			gColor2.a = 1;
			GUI.color = gColor2;

			// Lerp clamps at 3 after 0.125 s, so this exact test ends the effect.
			if (effectScale == 3f) {
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
				effectStartTime = -1;
			}
		}
	}
	
	/// <summary>
	/// The content rect grows with any overscroll so the offset is not pulled back, and it gets
	/// half of the screen's spare width as a margin on each side. With width 400, 4 pages, 1
	/// visible and x = 1300, the right edge becomes 1300 - 1200 + 1600 = 1700.
	/// </summary>
	public virtual void DrawScroll(float x, float y, float w, float h) {
		cursorPosition = new Rect(x, y, w, h);
		
		float tscrollPosX_Min = scrollPosition.x >= 0 ? 0 : scrollPosition.x;
		float tscrollPosX_Max = scrollPosition.x <= rcBackSlot.width*(scrollTotal_Length-scrollView_Length) ? rcBackSlot.width*scrollTotal_Length : scrollPosition.x - rcBackSlot.width*(scrollTotal_Length-scrollView_Length) + rcBackSlot.width*scrollTotal_Length;
			
		// The offset returned by BeginScrollView is stored back, so the next UpdateSlide starts
		// from it.
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition,
		new Rect(tscrollPosX_Min-(gi.width - rcBG.width)/2, 0, tscrollPosX_Max+(gi.width - rcBG.width), rcBackSlot.height), false, false);
			
		for (int i = 0; i < scrollTotal_Length; ++i) {
			// Culls pages too far right or left of the offset: with width 400, 1 visible and x =
			// 400, page 3 gives -800 < -480 and is skipped, while page 0 gives 400, which is below
			// 480, so it is drawn.
			if(scrollPosition.x - rcBackSlot.width*i < -rcBackSlot.width*(scrollView_Length+0.2f)) continue;
			if(scrollPosition.x - rcBackSlot.width*i >= rcBackSlot.width*1.2f) continue;
			
		    GUI.DrawTexture(new Rect(rcBackSlot.width*i, 0, rcBackSlot.width, rcBackSlot.height), btBG);
            // Page counter in the slot's top-right corner, e.g. "(2/4)".
            GUI.Label(new Rect(rcBackSlot.width*i+(rcBackSlot.width*0.91f),rcBackSlot.height*0.05f,40,30), "("+(i+1).ToString()+"/"+scrollTotal_Length.ToString()+")", nameSt);

            // Pages 0-3 have content; any higher index gets only the background and counter.
            switch(i) {
                case 0:
                    DrawHelpPage_0();
                    break;
                case 1:
                     DrawHelpPage_1();
                    break;
                case 2:
                     DrawHelpPage_2();
                    break;
                case 3:
                     DrawHelpPage_3();
                    break;
                default:
                    break;
            }
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Each page method draws at x = slot width * page index inside the scroll content.
	/// </summary>
	public virtual void DrawHelpPage_0() {
		float drawx = rcBackSlot.width*0;
		
		int starText = 0;
		
		GUI.Label(new Rect(drawx+rcBackSlot.width*0.05f,rcBackSlot.height*0.05f,rcBackSlot.width,rcBackSlot.height*0.5f), "" + TextLists[starText], nameLSt);
		
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.2f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+1], nameSt);
      		
		GUI.DrawTexture(new Rect(drawx+rcBackSlot.width*0.2f,rcBackSlot.height*0.25f,rcPage0.width,rcPage0.height), btPage_0);
	}
	
	public virtual void DrawHelpPage_1() {
		float drawx = rcBackSlot.width*1;
		
		int starText = 2;
		
		GUI.Label(new Rect(drawx+rcBackSlot.width*0.05f,rcBackSlot.height*0.05f,rcBackSlot.width,rcBackSlot.height*0.5f), "" + TextLists[starText], nameLSt);
		
		// nameSt is greyed for these two header labels and set back to white below, so later pages
		// keep white text.
		GUI.backgroundColor = Color.yellow;
		nameSt.normal.textColor = new Color(0.7f, 0.7f, 0.7f);
		
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.2f),rcBackSlot.height*0.2f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+1], nameSt);
		 GUI.Label(new Rect(drawx+(rcBackSlot.width*0.5f),rcBackSlot.height*0.2f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+12], nameSt);
		
		nameSt.normal.textColor = new Color(1f,1f,1f );
		
		GUI.DrawTexture(new Rect(drawx+rcBackSlot.width*0.18f, rcBackSlot.height*0.375f, rcBackSlot.width * 0.6f, rcPage1.height), btPage_1);
		
		
		// Ten rows in two columns, 6% of the slot height apart; the left column reads indexes 4-13
		// and the right column 15-24.
		for(int i=0; i<10; ++i) {
		    GUI.Label(new Rect(drawx+(rcBackSlot.width*0.2f),rcBackSlot.height*0.27f+((i)*rcBackSlot.height*0.06f),rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), TextLists[starText+2+i]+"", nameSt);
            GUI.Label(new Rect(drawx+(rcBackSlot.width*0.5f),rcBackSlot.height*0.27f+((i)*rcBackSlot.height*0.06f),rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), TextLists[starText+13+i]+"", nameSt);
        }
	}
	
	/// <summary>
	/// Yellow headings alternate with white body text, read from indexes 25-34.
	/// </summary>
	public virtual void DrawHelpPage_2() {
		float drawx = rcBackSlot.width*2;
		
		int starText = 25;
		
		GUI.Label(new Rect(drawx+rcBackSlot.width*0.05f,rcBackSlot.height*0.05f,rcBackSlot.width,rcBackSlot.height*0.5f), "" + TextLists[starText], nameLSt);
		
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.2f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+1], nameSt_y);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.25f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+2], nameSt);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.4f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+3], nameSt_y);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.45f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+4], nameSt);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.55f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+5], nameSt);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.15f),rcBackSlot.height*0.55f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+6], nameSt);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.15f),rcBackSlot.height*0.6f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+7], nameSt);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.15f),rcBackSlot.height*0.65f,rcBackSlot.width*0.8f,rcBackSlot.height*0.5f), "" + TextLists[starText+8], nameSt);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.35f),rcBackSlot.height*0.6f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+9], nameSt);
	}
	
	/// <summary>
	/// Yellow and white pieces share one line by adding each piece's measured width to the next
	/// label's x.
	/// </summary>
	public virtual void DrawHelpPage_3() {
		float drawx = rcBackSlot.width*3;
		
		int starText = 35;
		
		GUI.Label(new Rect(drawx+rcBackSlot.width*0.05f,rcBackSlot.height*0.05f,rcBackSlot.width,rcBackSlot.height*0.5f), "" + TextLists[starText], nameLSt);
		
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.2f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+1], nameSt_y);
		float tWidth = TextWidth(TextLists[starText+1]+"", nameSt.font);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f) + tWidth,rcBackSlot.height*0.2f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+2], nameSt);
		
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.25f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+3], nameSt_y);
		tWidth = TextWidth(TextLists[starText+3]+"", nameSt.font);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f) + tWidth,rcBackSlot.height*0.25f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+4], nameSt);
		tWidth += TextWidth(TextLists[starText+4]+"", nameSt.font);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f) + tWidth,rcBackSlot.height*0.25f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+5], nameSt_y);
		
		tWidth = 0;
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f) + tWidth,rcBackSlot.height*0.3f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+6], nameSt);
		tWidth += TextWidth(TextLists[starText+6]+"", nameSt.font);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f) + tWidth,rcBackSlot.height*0.3f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+7], nameSt_y);
		tWidth += TextWidth(TextLists[starText+7]+"", nameSt.font);
		GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f) + tWidth,rcBackSlot.height*0.3f,rcBackSlot.width*0.6f,rcBackSlot.height*0.5f), "" + TextLists[starText+8], nameSt);
		
		// Two columns of three honor icons, 1.9 icon heights apart. Icons 0-5 are captioned by
		// indexes 44-49 and described by indexes 51-56.
		for(int i=0; i<3; ++i)
		{
		    GUI.Label(new Rect(drawx+(rcBackSlot.width*0.1f),rcBackSlot.height*0.4f+(rcPage3.height*1.9f*i),rcBackSlot.width*0.35f,rcBackSlot.height*0.5f), "" + TextLists[starText+9+i], nameSt);
		    GUI.DrawTexture(new Rect(drawx+rcBackSlot.width*0.1f, rcBackSlot.height*0.45f+(rcPage3.height*1.9f*i), rcPage3.width, rcPage3.height), gi.GetHonorIcon(i, 3));
            GUI.Label(new Rect(drawx+(rcBackSlot.width*0.17f),rcBackSlot.height*0.48f+(rcPage3.height*1.9f*i),rcBackSlot.width*0.35f,rcBackSlot.height*0.5f), "" + TextLists[starText+16+i], nameSt);
		}
		
		for(int i=0; i<3; ++i)
		{
		    GUI.Label(new Rect(drawx+(rcBackSlot.width*0.5f),rcBackSlot.height*0.4f+(rcPage3.height*1.9f*i),rcBackSlot.width*0.35f,rcBackSlot.height*0.5f), "" + TextLists[starText+12+i], nameSt);
		    GUI.DrawTexture(new Rect(drawx+rcBackSlot.width*0.5f, rcBackSlot.height*0.45f+(rcPage3.height*1.9f*i), rcPage3.width, rcPage3.height), gi.GetHonorIcon(3+i, 3));
            GUI.Label(new Rect(drawx+(rcBackSlot.width*0.57f),rcBackSlot.height*0.48f+(rcPage3.height*1.9f*i),rcBackSlot.width*0.35f,rcBackSlot.height*0.5f), "" + TextLists[starText+16+(3+i)], nameSt);
		}
	}
		
	
  /// <summary>
  /// Sets the font on the current skin's Box style, then measures with scrollSkin's Box. During
  /// DrawScroll these are the same style, because DrawGUI sets GUI.skin to scrollSkin first.
  /// </summary>
  public virtual float TextWidth(string text, Font font)
    {
        GUI.skin.GetStyle("Box").font = font;
        return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
    }
	
	public virtual void Main () {
	}
		
}
