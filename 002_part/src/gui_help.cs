/*
 * Shows a paged help screen: it loads its textures from an asset bundle, lays them out by the
 * screen scale, and draws help text pages in a horizontal scroll view that the user drags and that
 * snaps to page boundaries. Callers run ShowHelp (styles and sound lookups), helpTextList
 * (strings) and HelpSlide (loading plus the slide-in start) before DrawGUI is drawn. Update
 * handles input only while the screen is shown and no slide animation is running. Only DrawGUI
 * advances and clears the slide-in and slide-out flags, so it must keep being drawn or input stays
 * blocked. A back press or Escape starts the slide-out and, 0.2 s later, resets game_info's main
 * mode.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class gui_help : MonoBehaviour
{
	private game_info					gi;
	private play_sound					sfx;
	private play_bgm					bgm;
	
	private Texture2D					btBG;
	private Texture2D					btBG_top;
	private Texture2D					btTitle;
	private Texture2D[]					btBack;
	
	private Texture2D[]					btPage_0;
	private Texture2D[]					btPage_1;

	private Texture2D					btPage_2;
	private Texture2D					btPage_3;

	private Rect rcBG;
	private Rect rcBG_top;
	private Rect rcTitle;
	private Rect rcBack;

	private Rect rcBackGround;

	private Rect rcPage0;
	private Rect rcPage1;
	private Rect rcPage2;
	private Rect rcPage3;

	/// <summary>
	/// Screen scale from game_info, multiplied into the texture-based sizes computed in LoadRes and
	/// ShowHelpSlider.
	/// </summary>
	private float	scale = 0; 
	
	private float	startTime	= 0;
	private bool	isShow	= false;
	private bool	isKeyBlock	= false;
	private bool	isLoaded	= false;
	
	private bool	isSlideIn	= false;
	private bool	isSlideOut	= false;
	
	/// <summary>
	/// Offsets used during animations: slideX moves the scroll area sideways and slideY moves the
	/// top bar vertically; at rest they are rcBG.x and 0.
	/// </summary>
	private int		slideX	= 0;
	private int		slideY	= 0;

	public static int ACTIVE_HELP;
	
	/// <summary>
	/// activeBt picks the pressed back-button texture and effectBt runs the expanding effect;
	/// DrawGUI clears both when the effect ends.
	/// </summary>
	private int 	activeBt = ACTIVE_NONE;
	
	private int 	effectBt = ACTIVE_NONE;
	
	private float	effectStartTime = 0.0f;
	
	private GUIStyle nameSt;
	private GUIStyle	nameSt_y;
	private GUIStyle nameLSt;
	
	private Rect rcBackSlot;

	/// <summary>
	/// x is the content offset in pixels, with page n starting at n * rcBackSlot.width; dragging
	/// can push it below 0 or past the last page before it springs back.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Scroll view rect from the last DrawScroll; UpdateSlide starts a drag only inside it, so no
	/// drag can start before the first draw.
	/// </summary>
	private Rect	cursorPosition;
	
	/// <summary>
	/// Pointer x and scroll x at drag start; the live drag offset is measured against them.
	/// </summary>
	private float DownPosX = 0.0f;
	private float DownScrollPosX = 0.0f;
	
	private float moveRangeX = 0.0f;
	private float moveTime = 0.0f;

	private float MoveScrollX = 0.0f;

	/// <summary>
	/// Scrolling runs in stages: drag (isScrollDragFlag), then momentum after release
	/// (isScrollMoveSlide), then snapping to a page boundary (isScrollhalfSlide).
	/// </summary>
	private bool isScrollDragFlag = false;
	private bool isScrollClickButton = false;
	private bool isScrollMoveSlide = false;
	private bool isScrollhalfSlide = false;
	private bool isScrollSelectCharSlide = false;
	private bool isScrollOutLine = false;
	
	/// <summary>
	/// Page count, pages visible at once and current page; ShowHelpSlider overwrites all three.
	/// </summary>
	private int scrollTotal_Length = 7;
	private int scrollView_Length = 3;
	private int scrollPage = 4;

	private float	cursorStartTime = 0.0f;
	private float scrollStartTime = 0.0f;
    private float halfStartTime = 0.0f;

    private float moveStartTime = 0.0f;

    public	GUISkin				scrollSkin;
    
    public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;

    /// <summary>
    /// Help strings, indexed by fixed offsets in the DrawHelpPage methods.
    /// </summary>
    private UnityScript.Lang.Array	TextLists = new UnityScript.Lang.Array();

	private assetbundle_manager		abm;
	
	private AssetBundle				abObj;

	private float	x;
	private int		startText;
    

    /// <summary>
    /// Coroutine that loads the help bundle, pulls the textures out and derives every layout rect
    /// from their sizes and the scale, then sets isLoaded.
    /// </summary>
    public IEnumerator LoadRes()
    {
        // A bundle already held means textures and rects from the earlier load are still valid.
        if (abObj)
            yield break;

        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		
		string path = gi.GetAssetBundlePath() + "help_main.ab";

		// Waits for the bundle coroutine to finish before reading the bundle.
		yield return abm.StartCoroutine(abm.LoadAsset( path ));
		abObj = abm.GetAssetObj( path );
		
		btBG	= (Texture2D)abObj.Load("Sub_Help_Bg", typeof(Texture2D));
		btBG_top	= (Texture2D)abObj.Load("Main_Menu_Bg", typeof(Texture2D));
		btTitle	= (Texture2D)abObj.Load("Sub_Title_Help", typeof(Texture2D));

		btBack	= new Texture2D[3];
		btBack[0] = (Texture2D)abObj.Load("Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D)abObj.Load("Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D)abObj.Load("Btn_Back_eff", typeof(Texture2D));
		
		btPage_0 = new Texture2D[3];
		btPage_0[0] = (Texture2D)abObj.Load("Btn_VSuser_no", typeof(Texture2D));
		btPage_0[1] = (Texture2D)abObj.Load("Btn_Story_no", typeof(Texture2D));
		btPage_0[2] = (Texture2D)abObj.Load("Btn_Arcade_no", typeof(Texture2D));
		
		btPage_1 = new Texture2D[7];
		btPage_1[0] = (Texture2D)abObj.Load("Main_Btn_Shop_no", typeof(Texture2D));
		btPage_1[1] = (Texture2D)abObj.Load("Main_Btn_Dugout_no", typeof(Texture2D));
		btPage_1[2] = (Texture2D)abObj.Load("Main_Btn_Rank_no", typeof(Texture2D));
		btPage_1[3] = (Texture2D)abObj.Load("Main_Btn_Rivals_no", typeof(Texture2D));
		btPage_1[4] = (Texture2D)abObj.Load("Main_Btn_Honor_no", typeof(Texture2D));
		btPage_1[5] = (Texture2D)abObj.Load("Main_Btn_Record_no", typeof(Texture2D));
		btPage_1[6] = (Texture2D)abObj.Load("Main_Btn_Option_no", typeof(Texture2D));

		btPage_2 = (Texture2D)abObj.Load("help_03", typeof(Texture2D));
		btPage_3= (Texture2D)abObj.Load("help_04", typeof(Texture2D));

		scale = gi.GetScale();
		
		// rcBG's x is the slide-in target, and its y and height place the scroll area a quarter of
		// the way down the screen.
		rcBG = new Rect(gi.width * 0, gi.height * 0.25f,btBG.width * scale,btBG.height * scale);
		// Bar height is the scaled back-button height plus 10% of its unscaled height as margin.
		rcBG_top = new Rect(0,0, (float)gi.width, btBack[0].height * scale + btBack[0].height * 0.1f);
		rcTitle = new Rect(rcBG_top.x + (rcBG_top.width * 0.01f),rcBG_top.y + (rcBG_top.height * 0.1f), btTitle.width * scale, btTitle.height * scale);
		// The back button sits at 90% of screen width; the click test in UpdateButton uses this
		// rect without slideY, which is 0 at rest.
		rcBack = new Rect(gi.width * 0.9f,rcBG_top.height  * 0.05f,btBack[0].width * scale, btBack[0].height * scale);
		
		rcBackGround	= new Rect(0,0, (float)gi.width, (float)gi.height);
		
		// Icon textures draw at 80% of scaled size, the two full-page images at 125%.
		rcPage0 = new Rect(0,0,btPage_0[0].width * scale * 0.8f, btPage_0[0].height * scale * 0.8f);
		rcPage1 = new Rect(0,0,btPage_1[0].width * scale * 0.8f, btPage_1[0].height * scale * 0.8f);
		rcPage2 = new Rect(0,0,btPage_2.width * scale * 1.25f, btPage_2.height * scale * 1.25f);
		rcPage3 = new Rect(0,0,btPage_3.width * scale * 1.25f, btPage_3.height * scale * 1.25f);
        scrollSkin	= (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));  

		// ShowHelpSlider below overwrites these, so the final setup is 2 pages, 1 visible,
		// starting at page 0.
		scrollTotal_Length = 2;
		scrollPage = 1;

        ShowHelpSlider(20,40,scrollTotal_Length,scrollPage,0);
        
         isLoaded = true;
         
        
    }

	/// <summary>
	/// Releases the bundle and drops the references so the next LoadRes loads it again.
	/// </summary>
	public void UnloadResources()
	{
		if (abObj)
		{
			abm.UnloadAsset( abObj );
			
			abObj	= null;
			abm		= null;
		}
	}

	/// <summary>
	/// Sets paging and sizes one page slot from btBG, so LoadRes must have run first. Only the
	/// slot's width and height are read later, not sx and sy. Example: page 1 with a 400 px slot
	/// puts the scroll x at 400.
	/// </summary>
	public void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page)
	{
		scrollTotal_Length = total;
		scrollView_Length	= viewCount;
		scrollPage = page;

		rcBackSlot = new Rect(sx,sy,btBG.width * scale,btBG.height * scale);
		scrollPosition.x = rcBackSlot.width * scrollPage;
		
		isShow	= true;
				
	}

    /// <summary>
    /// Keeps the caller's list; page 1 reads up to index 11 and page 3 up to index 23, so the list
    /// must be at least that long for the pages that are drawn.
    /// </summary>
    public void helpTextList(UnityScript.Lang.Array list)
    {
        TextLists = list;
        Debug.Log(" TextLists = " + TextLists.Count);
    }

	/// <summary>
	/// Finds the sound, music and font components and builds three label styles: white and gold
	/// wrapping text and a red heading. Larger fonts are used on screens taller than 320 px. It
	/// then clears button state and parks the slide offsets off-screen.
	/// </summary>
	public void ShowHelp()
    {   
        sfx		= (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm		= (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
        gi		= (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        font_list hfont = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        
        nameSt = new GUIStyle();
        
        nameSt.wordWrap 			= true;
        nameSt.alignment			= TextAnchor.UpperLeft;
        nameSt.normal.textColor     = new Color( (float)1,(float)1,(float)1 );
        nameSt.font					= gi.height > 320 ? hfont.han12 : hfont.han9;


        nameSt_y = new GUIStyle();

        nameSt_y.wordWrap = true;
        nameSt_y.alignment = TextAnchor.UpperLeft;
        nameSt_y.normal.textColor = new Color((float)0.8, (float)0.66, (float)0.275);
        nameSt_y.font = gi.height > 320 ? hfont.han12 : hfont.han9;

        nameLSt	= new GUIStyle();
        
        nameLSt.alignment			= TextAnchor.UpperLeft;
        nameLSt.normal.textColor    = new Color( (float)1,(float)0,(float)0 );
        nameLSt.font					= gi.height > 320 ? hfont.han19 : hfont.han12;

		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0.0f;
		
		// slideX at screen width puts the scroll area just past the right edge, and slideY hides
		// the top bar above the screen.
		slideX = gi.width;
		slideY = 0 - (int)rcBG_top.height;

        return;
    }
    
    /// <summary>
    /// Loads resources, waits for them, then arms the slide-in; DrawGUI animates against startTime.
    /// </summary>
    public IEnumerator HelpSlide()
    {
		isLoaded = false;
		
		yield return StartCoroutine(LoadRes());
        // Waits until LoadRes sets isLoaded.
        while (false == isLoaded)
            yield return null;

		isShow = true;
		
		isSlideIn	= true;
		isSlideOut	= false;

		slideX = gi.width;
		slideY = 0 - (int)rcBG_top.height;
		startTime = Time.time;

		// DrawGUI's slide-in recomputes this from 0 toward the same page offset.
		scrollPosition.x = rcBackSlot.width * scrollPage;
	}
	
	/// <summary>
	/// Reached through SendMessage from UpdateButton; starts the exit animation and the back-button
	/// effect from the current time.
	/// </summary>
	public void HelpSlideOut()
	{
		isSlideIn	= false;
		isSlideOut	= true;
		
		effectStartTime = Time.time;
		
		startTime = Time.time;
	}
	
	public void Update()
    {
		if (!isShow)
			return;
		
		if (isSlideIn || isSlideOut)
			return;
		
		// A new UpdateButton coroutine starts each frame; most finish at once. After a back press,
		// HelpSlideOut sets isSlideOut in the same frame, so later frames skip input while that
		// coroutine waits.
		StartCoroutine(UpdateButton());
		UpdateSlide();
	}
    
    /// <summary>
    /// Handles Escape or a click on the back button. Both play the touch sound, store the nearest
    /// page, start the slide-out, and after 0.2 s set main mode to none.
    /// </summary>
    public IEnumerator UpdateButton()
    {
		if (!isShow)			yield break;

		if (isSlideIn)			yield break;

		if (isSlideOut)			yield break;
		
        if (!gi.isInputAvail)
            yield break;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            activeBt = ACTIVE_BACK;
            effectBt = ACTIVE_BACK;

            sfx.Play(play_sound.SFX_TOUCH);
			// The +10 px lets a position just short of a boundary count as that page. With a 400
			// px slot, x = 395 gives (395+10)/400 = 1.
			scrollPage = (int)((scrollPosition.x + 10) / rcBackSlot.width);
			// SendMessage calls HelpSlideOut on every component of this GameObject that has it,
			// including this one.
			SendMessage("HelpSlideOut");
			
            // The delay lets the back-button effect play before the mode changes.
            yield return new WaitForSeconds(0.2f);
			gi.mainMode = game_info.MAINMODE_NONE;

            yield break;
        }
		
		// Pointer in game_info's GUI coordinates, the same space as rcBack.
		Vector3 mp = gi.GetMousePos();
	
		if (Input.GetMouseButtonDown(0)) 
		{	
			if (rcBack.Contains(mp))
			{
				activeBt = ACTIVE_BACK;
				effectBt = ACTIVE_BACK;
				
				sfx.Play(play_sound.SFX_TOUCH);

				scrollPage = (int)((scrollPosition.x + 10) / rcBackSlot.width);
				SendMessage("HelpSlideOut");
				
				yield return new WaitForSeconds(0.2f);
				gi.mainMode = game_info.MAINMODE_NONE;
				yield break;
			}
		}
    }

	/// <summary>
	/// Turns pointer input into horizontal scrolling: press, drag past a 10 px threshold, momentum
	/// after release, then an eased snap to the nearest page boundary.
	/// </summary>
	public void UpdateSlide()
	{

		if (Input.GetMouseButtonDown(0)) 
		{
			// A press only records the start x; a drag begins later in the held branch.
			DownPosX = gi.GetMousePos().x;

			isScrollClickButton = true;
		}
		else if (Input.GetMouseButton(0)) 
		{
			if (isScrollDragFlag == false)
			{
			// A drag begins once the pointer has moved more than 10 px sideways from the press
			// while inside the scroll view rect.
			if ((DownPosX-10 > Input.mousePosition.x || DownPosX +10 < Input.mousePosition.x) && (gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width && gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height))
			{
				
				// No drag when all pages fit in view.
				if (scrollTotal_Length <= scrollView_Length)
					return;
				
				isScrollDragFlag = true;
					
				// Rebasing the start point here keeps the content from jumping by the 10 px
				// threshold.
				DownPosX = gi.GetMousePos().x;
				DownScrollPosX = scrollPosition.x;
				
				scrollStartTime = Time.time;
				
			}
			}
		}
		else if (Input.GetMouseButtonUp(0) && isScrollDragFlag)
		{
			// Releasing a drag hands over to the momentum stage and starts both the momentum and
			// snap timers.
			isScrollDragFlag = false;
			isScrollClickButton = false;
			isScrollMoveSlide = true;
			isScrollhalfSlide = false;
			
			cursorStartTime = Time.time;
            halfStartTime = Time.time;
        }
		
		
		if (isScrollDragFlag)
		{
						
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// Moving the pointer right lowers the scroll x. For example, a start of 400 and a
			// pointer moved +150 gives 250.
			MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
			
			float scroll_scope = scrollView_Length - 1;

			// Out-of-range values are clamped to -(view-1)*width below and (total-1)*width above.
			// isScrollOutLine ends up true only when the value lies in [0, (total-view)*width].
			// With 2 pages, 1 visible and a 400 px slot, that is 0 to 400, and values below 0
			// clamp to 0.
			if (MoveScrollX < -(rcBackSlot.width * scroll_scope))
			{
				MoveScrollX = -(rcBackSlot.width * scroll_scope);
				
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= -(rcBackSlot.width * scroll_scope) && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.width * (scrollTotal_Length - 1 ))
			{
				MoveScrollX = rcBackSlot.width * (scrollTotal_Length - 1 );
				
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.width * (scrollTotal_Length - 1 ) && MoveScrollX > (scrollTotal_Length - scrollView_Length) * rcBackSlot.width)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else 
			{ 
				isScrollOutLine = true;
			}
						
			scrollPosition = new Vector2(MoveScrollX,scrollPosition.y);
			
			 // moveTime is how long the drag has lasted, used to turn drag distance into speed.
			 moveStartTime = Time.time;
	        moveTime = moveStartTime - scrollStartTime;
			
			
		}
		
		// Momentum stage: adds a per-frame offset that decays to zero half a second after release.
		if(isScrollMoveSlide)
		{
			
			// With no net drag this returns every frame and skips the snap below.
			if (MoveScrollX == DownScrollPosX) 
				return;
				
			// Momentum only applies when the drag ended in the normal range; otherwise the
			// distance is 0.
			if (isScrollOutLine)
                moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = 0;
		
			if (moveTime > 1.0f)
			moveTime = 0.9f;
			// Initial per-frame step is distance / (seconds * 100). A 200 px drag in 0.5 s gives 4
			// px; outside the range it is 0. Capping moveTime keeps slow drags from shrinking the
			// step further.
			float t = moveRangeX / ((isScrollOutLine ? moveTime : 1.0f)  * (isScrollOutLine ? 100: 1));
			
			// Past the last start position the scroll is held at that maximum. When the drag ended
			// out of range, t becomes minus that maximum, so the added value pulls back toward
			// smaller x.
			if (scrollPosition.x > (rcBackSlot.width * (scrollTotal_Length - scrollView_Length)))
			{
				scrollPosition.x = rcBackSlot.width * (scrollTotal_Length - scrollView_Length);
				
				if (!isScrollOutLine)
					t -= scrollPosition.x;
				
	            // Lerp clamps its factor at 1, so value reaches exactly 0 half a second after
	            // release, which ends the stage.
	            float value = Mathf.Lerp(t, 0.0f, (Time.time - cursorStartTime) * 2.0f);
	            scrollPosition.x += value;
	            if (value == 0.0f)
	            {
	                cursorStartTime = -1.0f;
	                isScrollMoveSlide = false;
	                isScrollhalfSlide = true;
	                
	            }
				
			}
			else
			{
	            float value = Mathf.Lerp(t, 0.0f, (Time.time - cursorStartTime) * 2.0f);
	            scrollPosition.x += value;
	            if (value == 0.0f)
	            {
	                cursorStartTime = -1.0f;
	                isScrollMoveSlide = false;
	                isScrollhalfSlide = true;
	               
	            }

			}
			
		
		}
		
		// Snap stage: moves toward the nearer page boundary by a growing fraction of the remaining
		// distance each frame.
		if (isScrollhalfSlide)
		{	
			// The C# remainder keeps the sign of x, so a negative x gives a negative remainder.
			// That takes the left branch, where subtracting it moves x up toward 0.
			float half_slide = scrollPosition.x % rcBackSlot.width;	
				
			if (half_slide >= (rcBackSlot.width / 2))
			{
				
				// The fraction grows by 5% per second since release. At 10 s it is 0.5, so half
				// the remaining gap is covered that frame.
				float   t = Mathf.Lerp(0.0f,  rcBackSlot.width - half_slide, (Time.time - halfStartTime ) * 0.05f);
	           scrollPosition.x += t;


	            // Stops once the step covers the whole remaining gap: when x lands on a boundary
	            // or the factor reaches 1.
	            if (t == (rcBackSlot.width - half_slide))
	            {
	                halfStartTime = -1.0f;
	                isScrollhalfSlide = false;
	            }
			}
					
			//left
			else if (half_slide < (rcBackSlot.width / 2))
			{
				
				float  t = Mathf.Lerp(0.0f, half_slide, (Time.time - halfStartTime) * 0.05f);
				
				scrollPosition.x -= t; 

	            if (t == half_slide)
	            {
	                halfStartTime = -1.0f;
	                isScrollhalfSlide = false;
	            }
			}

		
		}
		
		
	}

	/// <summary>
	/// Uses GUI calls, so it must run inside an OnGUI pass. Besides drawing, it advances the slide
	/// animations and clears their flags, which Update waits on.
	/// </summary>
	public void DrawGUI()
	{
		if (!isShow)
			return;
		
		if (isSlideIn)
		{
			
			// Each frame eases from the current value toward the target with a factor that grows
			// over time. x arrives by 0.5 s and y by 1 s once the factor reaches 1; the int casts
			// truncate.
			slideX = (int)Mathf.Lerp(slideX,rcBG.x,(Time.time - startTime) * 2.0f);
			slideY = (int)Mathf.Lerp(slideY,0,(Time.time - startTime) * 1.0f);
			
			// Scrolls from 0 to the current page over the same 0.5 s, so the content visibly
			// glides to its page.
			scrollPosition.x = Mathf.Lerp(0,(int)(rcBackSlot.width * scrollPage),(Time.time - startTime) * 2.0f);
			
			// Only x and scroll are checked; a slideY still short of 0 is set to 0 by the rest
			// branch on later frames.
			if (slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width * scrollPage))
				isSlideIn = false;
		}
		else if (isSlideOut)
		{
			
			// Leaves to 10 px past the right edge within a third of a second.
			slideX = (int)Mathf.Lerp(slideX,gi.width + 10,(Time.time - startTime) * 3.0f);
			slideY = (int)Mathf.Lerp(slideY,-rcBG_top.height,(Time.time - startTime) * 1.0f);
			
			
			if (slideX == (int)(gi.width + 10 ))
				isSlideOut = false;
		
		}
		else
		{
			slideX =(int) rcBG.x;
			slideY = 0;
		}
		
		// A disabled full-screen button acts as a black backdrop that drawn controls cannot be
		// activated through.
		GUI.backgroundColor = Color.black;
		GUI.enabled = false;
		GUI.Button(new Rect(rcBackGround.x,rcBackGround.y,rcBackGround.width,rcBackGround.height), string.Empty);

		GUI.enabled = true;
		
		GUI.DrawTexture( new Rect(rcBG_top.x,rcBG_top.y + slideY,rcBG_top.width,rcBG_top.height),btBG_top );

		GUI.DrawTexture( new Rect(rcTitle.x,rcTitle.y + slideY,rcTitle.width,rcTitle.height),btTitle );

        // Index 1 shows the pressed texture while the back button is active.
        GUI.DrawTexture( new Rect(rcBack.x,rcBack.y + slideY,rcBack.width,rcBack.height),btBack[activeBt == ACTIVE_BACK ? 1 : 0] );
        // The blank skin applies to the scroll view drawn next.
        GUI.skin = scrollSkin;
        // The scroll area follows slideX and spans the full screen width.
        DrawScroll((float)slideX + 0, rcBG.y, (float)gi.width, rcBG.height);

		if (effectBt == ACTIVE_BACK)
		{
			// Over 1/8 s the effect grows from 1x to 3x while fading out.
			float effectScale = Mathf.Lerp(1.0f,3f,(Time.time - effectStartTime) * 8.0f);
			float alpha = Mathf.Lerp(1.0f,0.0f,(Time.time - effectStartTime) * 8.0f);
			
			alpha = Mathf.Lerp(1.0f,0.0f,(Time.time - effectStartTime) * 8.0f);
		
			Color temp = GUI.color;	
			temp.a = alpha;
			GUI.color = temp;
			
			// Offsets keep the enlarged texture centred on the button. With a 40 px width at scale
			// 2, x moves left 20 and the width becomes 80.
			GUI.DrawTexture( new Rect(rcBack.x - ((rcBack.width * effectScale - rcBack.width) * 0.5f),rcBack.y - (rcBack.height * effectScale - rcBack.height) * 0.5f,rcBack.width * effectScale,rcBack.height * effectScale),btBack[2] );

			// Restores full alpha so GUI drawn later is not faded.
			alpha = 1.0f;
			temp = GUI.color;
			temp.a = alpha;
			GUI.color = temp;

			// Lerp clamps, so the scale is exactly 3 once 0.125 s have passed.
			if (effectScale == 3f)
			{
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
				
				effectStartTime	= -1;
					
			}
		}
	}

	
	/// <summary>
	/// Draws the pages inside a GUI scroll view whose content rect stretches to cover an
	/// out-of-range scroll x.
	/// </summary>
	public void DrawScroll(float x, float y, float w, float h)
	{
		// Stored for UpdateSlide's drag hit test.
		cursorPosition	= new Rect(x, y, w, h);
		
		float	left_x;
		float	right_x;
		
		
		// A negative x widens the content to the left, and an x past the last start widens it
		// right by the overshoot. This keeps BeginScrollView from clamping the spring-back.
		if (scrollPosition.x >= 0)				left_x = 0;
		else									left_x = scrollPosition.x;

		if (scrollPosition.x <= rcBackSlot.width * (scrollTotal_Length - scrollView_Length))		right_x = rcBackSlot.width * scrollTotal_Length;
		else																					right_x = scrollPosition.x - (rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) + (rcBackSlot.width * scrollTotal_Length);
		
		// The content is offset left by half the gap between screen and page width and widened by
		// the full gap. The returned position is stored back.
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(left_x - ((gi.width - rcBG.width) / 2), 0, right_x + ((gi.width - rcBG.width)), rcBackSlot.height), false, false);
		
		for (int i = 0;i < scrollTotal_Length; i ++)
		{
			// Draws only pages near the view. With a 400 px slot, 1 visible and x = 0, page 0 (0)
			// and page 1 (-400) fall in [-480, 480).
			if (scrollPosition.x - (rcBackSlot.width * i) >= -rcBackSlot.width * (scrollView_Length + 0.2f) && scrollPosition.x - (rcBackSlot.width * i) < rcBackSlot.width * (1 + 0.2f))
			{
				GUI.DrawTexture( new Rect(rcBackSlot.width * i,0,rcBackSlot.width,rcBackSlot.height),btBG );
		        // Page counter such as (1/2) near the slot's top-right corner.
		        GUI.Label(new Rect(rcBackSlot.width * i +rcBackSlot.width*0.91f, rcBackSlot.height * 0.05f, 40, 30 ), "(" + (i + 1) + "/" + scrollTotal_Length + ")", nameSt);
				// Page indices 0 to 3 have content; any higher page shows only its background.
				switch( i )
				{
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
				}

			

			}
		}
		GUI.EndScrollView();
	}

	/// <summary>
	/// First page, at content x 0: heading TextLists[0], two icons stacked with a 5% gap, and texts
	/// 1 and 3 beside them.
	/// </summary>
	public void DrawHelpPage_0()
	{
		x				= (rcBackSlot.width * 0);

		startText	= 0;

		GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width * 1.0f, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);
		GUI.DrawTexture( new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcPage0.height * 1.05f * 0,rcPage0.width,rcPage0.height),btPage_0[0] );
		GUI.DrawTexture( new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcPage0.height * 1.05f * 1,rcPage0.width,rcPage0.height),btPage_0[2] );
		GUI.Label(new Rect(x + rcBackSlot.width * 0.5f, rcBackSlot.height * 0.25f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.5f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 3], nameSt);
	}

	/// <summary>
	/// Second page, one slot to the right: heading TextLists[4], then two columns of three icons
	/// with captions 5–7 and 9–11.
	/// </summary>
	public void DrawHelpPage_1()
	{
		x				= (rcBackSlot.width * 1);
		
		startText	= 4;

		GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width * 1.0f, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);
		for (int i = 0;i < 3; i++)
		{
			GUI.DrawTexture( new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f + rcPage1.height * 1.05f * i,rcPage1.width,rcPage1.height),btPage_1[i] );
			GUI.Label(new Rect(x + rcBackSlot.width * 0.15f, rcBackSlot.height * 0.23f + rcPage1.height * 1.05f * i, rcBackSlot.width * 0.35f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1 + i], nameSt);
		}
		for (int i = 0;i < 3; i++)
		{
			GUI.DrawTexture( new Rect(x + rcBackSlot.width * 0.5f, rcBackSlot.height * 0.2f + rcPage1.height * 1.05f * i,rcPage1.width,rcPage1.height),btPage_1[4 + i] );
	        GUI.Label(new Rect(x + rcBackSlot.width * 0.6f, rcBackSlot.height * 0.24f + rcPage1.height * 1.05f * i, rcBackSlot.width * 0.35f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1 + 4 + i], nameSt);
		}	
	}

	/// <summary>
	/// Third page: heading TextLists[12], one large image, and texts 13–17 in a column to its
	/// right.
	/// </summary>
	public void DrawHelpPage_2()
	{
		x				= rcBackSlot.width * 2;
		startText	= 12;

		GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width * 1.0f, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);
		GUI.DrawTexture( new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f,rcPage2.width,rcPage2.height),btPage_2 );
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.25f, rcBackSlot.width * 0.35f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);
		
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.4f, rcBackSlot.width * 0.35f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 2], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.35f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 3], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.6f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 4], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.7f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 5], nameSt);
    }

	/// <summary>
	/// Fourth page: heading TextLists[18], one large image, and texts 19–23 beside it, so the list
	/// needs 24 entries.
	/// </summary>
	public void DrawHelpPage_3()
	{
		x				= rcBackSlot.width * 3;
		startText	= 18;

		GUI.Label(new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.05f, rcBackSlot.width * 1.0f, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);
		GUI.DrawTexture( new Rect(x + rcBackSlot.width * 0.05f, rcBackSlot.height * 0.2f,rcPage3.width,rcPage3.height),btPage_3 );
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.25f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.35f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 2], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.45f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 3], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.5f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 4], nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.64f, rcBackSlot.height * 0.6f, rcBackSlot.width * 0.45f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 5], nameSt);
    }
	
	
	
	public void Main() {}
}
