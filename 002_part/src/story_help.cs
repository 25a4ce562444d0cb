/*
 * Shows a help screen that slides in from the right under a header with a title and a back button,
 * with pages laid out side by side in a horizontal scroll view. LoadRes loads the asset bundle
 * once, takes textures from it and computes scaled rects. ShowHelp builds the text styles and
 * resets the slide state. StoryHelpSlide runs LoadRes and then starts the slide-in. UpdateSub
 * reads Escape, the back button and drags, then runs the momentum and snap steps. DrawGUI uses
 * immediate-mode GUI calls, so it has to run inside an OnGUI pass; it animates the slides and
 * draws the pages from the text list given to helpTextList.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class story_help : MonoBehaviour {
    /// <summary>
    /// Found by name in both LoadRes and ShowHelp; supplies screen width and height, scale, pointer
    /// position and the bundle path.
    /// </summary>
    private game_info       gi;
    private play_sound      sfx;
    private play_bgm        bgm;
    private Texture2D       btBG;
    private Texture2D       btBG_top;
	private Texture2D       btTitle;
	private Texture2D[]     btBack;
	private Texture2D       btPage_0;
    private Rect            rcBG;
    private Rect            rcBG_top;
	private Rect            rcTitle;
    private Rect            rcBack;
    private Rect            rcPage0;
	/// <summary>
	/// Multiplier from gi.GetScale applied to every texture size, so the art scales with the
	/// screen.
	/// </summary>
	private float 	        scale;
	/// <summary>
	/// Start of the current slide-in or slide-out; the lerps in DrawGUI measure elapsed time from
	/// it.
	/// </summary>
	private float           startTextTime;
	/// <summary>
	/// isShow gates both UpdateSub and DrawGUI, while isSlideIn and isSlideOut stay set during an
	/// animation and block input in UpdateSub.
	/// </summary>
	private bool            isShow;
	private bool            isKeyBlock;
	private bool            isSlideIn;
	private bool            isSlideOut;
    /// <summary>
    /// Horizontal offset of the page area while sliding; DrawGUI derives slideY from it so the
    /// header moves in step.
    /// </summary>
    private int             slideX;
    private int             slideY;
    public static  int      ACTIVE_HELP;
    /// <summary>
    /// activeBt picks the pressed back-button texture, and effectBt marks that the enlarging burst
    /// is playing.
    /// </summary>
    public static  int      ACTIVE_NONE = -1;
    public static  int      ACTIVE_BACK = 1;
    private int             activeBt = ACTIVE_NONE;
    private int             effectBt = ACTIVE_NONE;
	private float  	        effectStartTime;
    private GUIStyle        nameSt;
    private GUIStyle        nameSt_y;
	private GUIStyle        nameLSt;

	///////////////////////////////////
	//slideScroll/////////////////////
	///////////////////////////////////
    private Rect            rcBackSlot;
    /// <summary>
    /// x is the scroll offset in pixels, and page n sits at rcBackSlot.width*n; while dragging it
    /// may go below 0 or past the last full view.
    /// </summary>
    private Vector2         scrollPosition        = Vector2.zero;
    /// <summary>
    /// Screen rect of the scroll view, written by DrawScroll on each draw and read by UpdateSlide,
    /// so a drag can begin only after at least one draw.
    /// </summary>
    private Rect            cursorPosition;
    private float           DownPosX;
    private float           DownScrollPosX;
    private float           moveRangeX;
    /// <summary>
    /// Seconds the drag lasted; a shorter drag gives stronger momentum after release.
    /// </summary>
    private float           moveTime;
    private float           MoveScrollX;
    private bool            isScrollDragFlag;
    private bool            isScrollClickButton;
    private bool            isScrollMoveSlide;
    private bool            isScrollhalfSlide;
    private bool            isScrollSelectCharSlide;
    /// <summary>
    /// Set true when the dragged position lies inside the normal range 0..width*(total-view), and
    /// false in the overscroll bands on either side; momentum applies only when true.
    /// </summary>
    private bool            isScrollOutLine;
    /// <summary>
    /// Defaults are replaced by ShowHelpSlider; dragging is allowed only when the total exceeds the
    /// view count.
    /// </summary>
    private int             scrollTotal_Length    = 5;
    private int             scrollView_Length     = 3;
    private int             scrollPage;
    private float           cursorStartTime;
    private float           scrollStartTime;
    private float           halfStartTime;
    private float           moveStartTime;
    private GUISkin         scrollSkin;
	///////////////////////////////////
	//text///////////////////////////
	///////////////////////////////////
    private Array            TextLists = new Array();
	///////////////////////////////////
	//AB/////////////////////
	///////////////////////////////////
    private assetbundle_manager    abm;
    /// <summary>
    /// A non-null bundle makes LoadRes skip loading it again; UnloadResources releases it.
    /// </summary>
    private AssetBundle            ab;
    /// <summary>
    /// Page origin and first text index used by DrawHelpPage_0.
    /// </summary>
    private float                  x;
    private int                    startText;

    /// <summary>
    /// Coroutine that loads the bundle only once but reloads the textures and recomputes the layout
    /// on every call, then hands a single page, shown one at a time at page 0, to ShowHelpSlider.
    /// </summary>
    public IEnumerator LoadRes(){

        gi          = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;

        if(!ab){
            abm = GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)) as assetbundle_manager;
            var path = gi.GetAssetBundlePath() + "help_story.ab";
            // Waits until the manager's load coroutine finishes before asking it for the bundle.
            yield return abm.StartCoroutine(abm.LoadAsset(path));
            ab = abm.GetAssetObj(path);
        }
        // Blank skin that DrawGUI installs around the scroll view and that TextWidth measures
        // with.
        scrollSkin = Resources.Load("blank_skin", typeof(GUISkin)) as GUISkin;

        btBG         = ab.Load("Sub_Help_Bg", typeof(Texture2D)) as Texture2D;
        btBG_top     = ab.Load("Main_Menu_Bg", typeof(Texture2D)) as Texture2D;
        btTitle      = ab.Load("Sub_Title_Help", typeof(Texture2D)) as Texture2D;
        btBack       = new Texture2D[3];
        btBack[0]    = ab.Load("Btn_Back_no", typeof(Texture2D)) as Texture2D;
        btBack[1]    = ab.Load("Btn_Back_pr", typeof(Texture2D)) as Texture2D;
        btBack[2]    = ab.Load("Btn_Back_eff", typeof(Texture2D)) as Texture2D;
        btPage_0     = ab.Load("help_story", typeof(Texture2D)) as Texture2D;


        scale    = gi.GetScale();
        // Page panel 18% down the screen at texture size times scale; its x of 0 is the slide-in
        // target.
        rcBG     = new Rect(gi.width*0, gi.height*.18f, btBG.width*scale, btBG.height*scale);
        rcBG_top = new Rect(0, gi.height*.01f, gi.width, gi.height*.13f);
        // Title sits 1% in from the left edge of the header and 20% down it.
        rcTitle  = new Rect(rcBG_top.x + rcBG_top.width*.01f, rcBG_top.y + rcBG_top.height*.2f, btTitle.width*scale, btTitle.height*scale);
        rcBack   = new Rect(gi.width*.9f, rcBG_top.y+rcBG_top.height*.05f, btBack[0].width*scale, btBack[0].height*scale);
        // The page illustration is scaled a further 1.25 times.
        rcPage0  = new Rect(0, 0, btPage_0.width*scale*1.25f, btPage_0.height*scale*1.25f);

        scrollTotal_Length  = 1;
        scrollPage          = 1;
        ShowHelpSlider(20, 40, scrollTotal_Length, scrollPage, 0);

	}
    /// <summary>
    /// Acts only while a bundle is loaded, and hides the screen first so DrawGUI stops drawing
    /// textures that came from it.
    /// </summary>
    public void UnloadResources() {
		if (ab) {
			isShow = false;
			abm.UnloadAsset(ab);
			ab  = null;
			abm = null;
		}
	}

    /// <summary>
    /// Needs LoadRes to have run first, since the slot size comes from btBG and scale; the scroll
    /// is placed on the page, so page 2 with a 400 px slot gives x 800.
    /// </summary>
    public void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page) {
		scrollTotal_Length  = total;
		scrollView_Length   = viewCount;
		scrollPage          = page;
        rcBackSlot          = new Rect(sx, sy, btBG.width*scale, btBG.height*scale);
        scrollPosition.x    = rcBackSlot.width * scrollPage;
    }
    /// <summary>
    /// Loads, then shows the screen and starts the slide-in toward page; it expects ShowHelp to
    /// have built the styles and found sfx, because ShowHelp itself clears isShow.
    /// </summary>
    public IEnumerator StoryHelpSlide(int page){
		yield return StartCoroutine(LoadRes());

		isShow = true;
		startTextTime = Time.time;
		isSlideIn  = true;
		isSlideOut = false;
        scrollPage = page;
        
    }
    /// <summary>
    /// Finds the sound and info components and builds three styles, taking the larger fonts when
    /// the screen is taller than 320 px; then it resets the animation so the pages start a full
    /// screen width off to the right with the header lifted.
    /// </summary>
    public void ShowHelp() {

        sfx   = GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
        bgm   = GameObject.Find("BGM").GetComponent(typeof(play_bgm)) as play_bgm;
        gi    = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		font_list	fl = GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list;

        nameSt      = new GUIStyle();
        nameSt.wordWrap        = true;
        nameSt.alignment       = TextAnchor.UpperLeft;
        nameSt.normal.textColor= new Color(1f, 1f, 1f);
        nameSt.font            = gi.height > 320 ? fl.han12 : fl.han9;
        
        nameSt_y      = new GUIStyle();
        nameSt_y.wordWrap        = true;
        nameSt_y.alignment       = TextAnchor.UpperLeft;
        nameSt_y.normal.textColor= new Color(.8f, .66f, .275f);
        nameSt_y.font            = gi.height > 320 ? fl.han12 : fl.han9;
        
        nameLSt      = new GUIStyle();
        nameLSt.alignment       = TextAnchor.UpperLeft;
        nameLSt.normal.textColor= new Color(1, 0, 0);
        nameLSt.font            = gi.height > 320 ? fl.han19 : fl.han12;


		startTextTime = Time.time;
		isSlideIn  = true;
		isSlideOut = false;
		isShow = false;
        activeBt = ACTIVE_NONE;
        effectBt = ACTIVE_NONE;
        effectStartTime = 0;
        slideX = gi.width;
        slideY = (int)-rcBG_top.height;
    }
    /// <summary>
    /// DrawHelpPage_0 reads indices 0 to 6 and stringWidh reads index 7, so the list needs at least
    /// eight entries before drawing.
    /// </summary>
    public void helpTextList(Array list) {TextLists = list;}

    public void IsShowHelp(bool boo) {isShow = boo;}
    /// <summary>
    /// Starts the slide-out and resets its timer, then waits 0.2 s and sends ShowTop and
    /// ShowSlideScroll to this GameObject's components; DrawGUI finishes the slide-out and hides
    /// the screen.
    /// </summary>
    public IEnumerator OnClickedStory(){
        isSlideOut = true;
		startTextTime = Time.time;
        yield return new WaitForSeconds(.2f);
		SendMessage("ShowTop");
		SendMessage("ShowSlideScroll");

    }
    /// <summary>
    /// Input is ignored while hidden or mid-slide, so once the slide-out starts a second back press
    /// cannot fire again; Escape and a click on the back button take the same path.
    /// </summary>
    public void UpdateSub() {
        if (!isShow || isSlideIn || isSlideOut) return;
        if (Input.GetKeyDown(KeyCode.Escape)) {
            
            activeBt            = ACTIVE_BACK;
            effectBt            = ACTIVE_BACK;
            effectStartTime     = Time.time;
            sfx.Play(play_sound.SFX_TOUCH);
            SendMessage("OnClickedStory");
        }

        // The hit test uses rcBack without slideY; this matches the drawn button because input
        // runs only after the slide-in leaves slideX at rcBG.x, which is 0, making slideY 0.
        Vector3  mPos = (Vector3) gi.GetMousePos();
        if (Input.GetMouseButtonDown(0)) {
            if(rcBack.Contains(mPos)) {
                activeBt            = ACTIVE_BACK;
                effectBt            = ACTIVE_BACK;
                effectStartTime     = Time.time;
                sfx.Play(play_sound.SFX_TOUCH);
                SendMessage("OnClickedStory");
            } 
        }
		UpdateSlide();
    }

	/// <summary>
	/// Runs three phases from shared flags: dragging, momentum after release, then snapping to the
	/// nearest page edge.
	/// </summary>
	public void UpdateSlide() {

        if (Input.GetMouseButtonDown(0)) {
            DownPosX = gi.GetMousePos().x;
            isScrollClickButton = true;
        }

        else if (Input.GetMouseButton(0)) {
            // A drag begins only once the pointer has moved more than 10 px from the press point
            // and is inside cursorPosition.
            if (!isScrollDragFlag && (DownPosX - 10 > Input.mousePosition.x || DownPosX + 10 < Input.mousePosition.x)
                     && gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width
                     && gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height) {
                // With the one-page setup from LoadRes this always returns, and the return also
                // skips the momentum and snap steps for this frame.
                if(scrollTotal_Length <= scrollView_Length) return;
                isScrollDragFlag    = true;
                DownPosX            = gi.GetMousePos().x;
                DownScrollPosX      = scrollPosition.x;
                scrollStartTime     = Time.time;
            }
        }
        else if (Input.GetMouseButtonUp(0) && isScrollDragFlag) {
            isScrollDragFlag        = false;
            isScrollClickButton     = false;
            isScrollMoveSlide       = true;
            isScrollhalfSlide       = false;
            cursorStartTime         = Time.time;
            halfStartTime           = Time.time;
        }

		if (isScrollDragFlag) {
            isScrollhalfSlide   = false;
            isScrollClickButton = false;
            
            // Dragging left raises the scroll: starting at 400 with the pointer moving from 300 to
            // 250 gives 450.
            MoveScrollX = DownScrollPosX - ((gi.GetMousePos().x) - DownPosX) ;

			// With a 400 px slot, 5 pages and 3 shown, the drag is clamped to -800..1600; values
			// from 0 to 800 count as the normal range, and the bands on either side are
			// overscroll.
			float Rcale_0 = scrollView_Length - 1;
            if (MoveScrollX < -(rcBackSlot.width * Rcale_0)) 
                {MoveScrollX = -(rcBackSlot.width * Rcale_0);  isScrollOutLine = false; }
            else if( MoveScrollX >= -(rcBackSlot.width * Rcale_0) && MoveScrollX < 0) 
                {MoveScrollX = MoveScrollX;  isScrollOutLine = false; }
            else if(MoveScrollX > rcBackSlot.width * (scrollTotal_Length - 1)) 
                {MoveScrollX = rcBackSlot.width * (scrollTotal_Length - 1);  isScrollOutLine = false;}
            else if( MoveScrollX <= rcBackSlot.width * (scrollTotal_Length - 1) && MoveScrollX > (scrollTotal_Length - scrollView_Length) * rcBackSlot.width ) 
                {MoveScrollX = MoveScrollX;  isScrollOutLine = false;}
            else isScrollOutLine = true;
            scrollPosition      = new Vector2(MoveScrollX, scrollPosition.y);
            moveStartTime       = Time.time;
            moveTime            = (moveStartTime - scrollStartTime);

        }
		
        if (isScrollMoveSlide) {
			// With no net movement it returns before the snap step, and the flag stays set until a
			// later drag changes MoveScrollX.
			if (MoveScrollX == DownScrollPosX) return;
            if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
            else moveRangeX = 0;
            if (moveTime > 1) moveTime = .9f;
            // Momentum in pixels per frame: 200 px dragged in 0.5 s inside the range gives
            // 200/(0.5*100) = 4, while an overscroll drag gives 0.
            float cRange = moveRangeX / ((isScrollOutLine ? moveTime : 1) * (isScrollOutLine ? 100 : 1));

            // Past the last full view, the scroll is pinned to that limit before the decaying
            // offset is added.
            if (scrollPosition.x > rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) {
                scrollPosition.x = rcBackSlot.width * (scrollTotal_Length - scrollView_Length);
                if (!isScrollOutLine) cRange -= scrollPosition.x;
                // The factor reaches 1 after 0.5 s; the offset is then exactly 0 and control
                // passes to the snap step.
                float range = Mathf.Lerp(cRange, 0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x = scrollPosition.x + range;
                if (range == 0) {
                    cursorStartTime         = -1;
                    isScrollMoveSlide       = false;
                    isScrollhalfSlide       = true;
                }
            } else {
                float range = Mathf.Lerp(cRange, 0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x = scrollPosition.x + range;
                
                if (range == 0) {
                    cursorStartTime         = -1;
                    isScrollMoveSlide       = false;
                    isScrollhalfSlide       = true;
                }

            }
        }

        // The remainder is the offset into the current page: with a 400 px slot, x 1050 leaves
        // 250, which is past half, so it moves forward toward 1200; below half it moves back.
        if (isScrollhalfSlide) {
            float val;
            val = scrollPosition.x % rcBackSlot.width;
            if (val >= (rcBackSlot.width / 2)) {
                // Each frame adds a fraction of the remaining distance, and that fraction grows by
                // 0.05 per second since release; the step ends when the fraction reaches the whole
                // distance.
                float range = Mathf.Lerp(0, rcBackSlot.width - val, (Time.time - halfStartTime) * .05f);
                scrollPosition.x = scrollPosition.x + range;

                if (range == rcBackSlot.width - val) {
                    halfStartTime       = -1;
                    isScrollhalfSlide   = false;
                }
            } else if (val < rcBackSlot.width / 2) {
                float range = Mathf.Lerp(0, val, (Time.time - halfStartTime) * 0.05f);
                scrollPosition.x = scrollPosition.x - range;

                if (range == val) {
                    halfStartTime       = -1;
                    isScrollhalfSlide   = false;
                }
            }
            
        }
	}




	/// <summary>
	/// The slide-in lerps slideX from its current value toward rcBG.x, which eases it out, while
	/// the scroll eases from 0 to the target page within 1/3 s; it ends only when both reach their
	/// integer targets.
	/// </summary>
	public void DrawGUI() {
		if (!isShow ) return;

		if (isSlideIn ) {	
            slideX    = (int) Mathf.Lerp(slideX, rcBG.x, (Time.time-startTextTime) * 1);
			scrollPosition.x = Mathf.Lerp(0, (int)(rcBackSlot.width * scrollPage), (Time.time-startTextTime)*3); 
            if (slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width * scrollPage)) isSlideIn  = false;
        } else if (isSlideOut ) {           
            // The slide-out target is 1.1 screen widths, so the pages end fully off-screen before
            // isShow is cleared.
            slideX   = (int) Mathf.Lerp(slideX, gi.width*1.1f, (Time.time-startTextTime)* 1);
            if (slideX == (int)(gi.width*1.1f)) { isSlideOut = false; isShow = false;}
        }
        // The header rises with the slide: a 60 px header on an 800 px screen with slideX 400
        // gives slideY -30.
        slideY = (int) (-rcBG_top.height*slideX/gi.width);
		GUI.DrawTexture(new Rect(  0, slideY + rcBG_top.y, rcBG_top.width, rcBG_top.height), btBG_top);
		GUI.DrawTexture(new Rect(rcTitle.x, slideY + rcTitle.y, rcTitle.width, rcTitle.height), btTitle);
        int idx = (activeBt == ACTIVE_BACK) ? 1 : 0;
        GUI.DrawTexture(new Rect(rcBack.x, slideY + rcBack.y, rcBack.width, rcBack.height), btBack[idx]);
		
        // This skin has to be set before DrawScroll, because TextWidth in DrawHelpPage_0 measures
        // through the current skin.
        GUI.skin	= scrollSkin;
        DrawScroll(slideX+0, rcBG_top.height*1.7f, gi.width, rcBG.height);
        // Over 1/8 s the burst grows from 1 to 3 times the button size around its centre and fades
        // from 1 to 0; alpha is restored afterwards, and reaching 3 clears both flags, which
        // brings back the normal texture.
        if (effectBt == ACTIVE_BACK) {
            float range = Mathf.Lerp(1, 3, (Time.time - effectStartTime) * 8);
            float val  = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
            Color col    = GUI.color;
            col.a        = val;
            GUI.color    = col;
            GUI.DrawTexture(new Rect(rcBack.x - (rcBack.width * range - rcBack.width) / 2, rcBack.y - (rcBack.height * range - rcBack.height) / 2 , rcBack.width * range, rcBack.height * range), btBack[2]);
            col          = GUI.color;
            col.a        = 1.0f;
            GUI.color    = col;

            if (range == 3) {effectBt = ACTIVE_NONE;activeBt = ACTIVE_NONE; effectStartTime = -1;}
        }
     }

    /// <summary>
    /// Stores the view rect for UpdateSlide's hit test, then widens the content on the left or
    /// right when the scroll is overscrolled, so the view keeps that position; the content is
    /// padded by half the spare screen width on each side.
    /// </summary>
    public void DrawScroll(float x, float y, float w, float h) {

        cursorPosition = new Rect(x, y, w, h);
        float posX = (scrollPosition.x >= 0) ? 0 : scrollPosition.x;
        float width = (scrollPosition.x <= (rcBackSlot.width * (scrollTotal_Length - scrollView_Length))) ? rcBackSlot.width * scrollTotal_Length : scrollPosition.x - rcBackSlot.width * (scrollTotal_Length - scrollView_Length) + rcBackSlot.width * scrollTotal_Length;

        // The returned position, which user scrolling may have changed, is written back.
        scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(posX - (gi.width - rcBG.width)/2, 0, width + (gi.width - rcBG.width), rcBackSlot.height));

        for (int i = 0; i < scrollTotal_Length; i++) {
            GUI.DrawTexture(new Rect(rcBackSlot.width * i, 0, rcBackSlot.width, rcBackSlot.height), btBG);
            // Every page gets its background and an "(n/total)" counter, but only page 0 gets
            // text.
            GUI.Label(new Rect(rcBackSlot.width * i + rcBackSlot.width * .91f, rcBackSlot.height * .05f, 40, 30), "(" + (i + 1) + "/" + (scrollTotal_Length) + ")", nameSt);
            
        }
        DrawHelpPage_0();

        GUI.EndScrollView();
	}

    /// <summary>
    /// Lays out page 0: entry 0 as a red heading, entries 1 to 3 as body lines at 20, 30 and 40% of
    /// the height, entry 4 in yellow, entry 5 continuing on that same line, and entry 6 at 55%,
    /// with the illustration on the right.
    /// </summary>
    public void DrawHelpPage_0(){
        x = rcBackSlot.width*0;
        startText = 0;
        GUI.Label(new Rect(x + rcBackSlot.width*.05f, rcBackSlot.height*.05f, rcBackSlot.width, rcBackSlot.height*.5f), "" + TextLists[startText], nameLSt);

        GUI.DrawTexture(new Rect(x + rcBackSlot.width*.6f, rcBackSlot.height*.4f, rcPage0.width, rcPage0.height), btPage_0);
        GUI.Label(new Rect(x + rcBackSlot.width*.1f, rcBackSlot.height*.2f, rcBackSlot.width*.8f, rcBackSlot.height*.5f), "" + TextLists[startText+1], nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width*.1f, rcBackSlot.height*.3f, rcBackSlot.width*.8f, rcBackSlot.height*.5f), "" + TextLists[startText+2], nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width*.1f, rcBackSlot.height*.4f, rcBackSlot.width*.5f, rcBackSlot.height*.5f), "" + TextLists[startText+3], nameSt);
        GUI.Label(new Rect(x + rcBackSlot.width*.1f, rcBackSlot.height*.445f, rcBackSlot.width*.5f, rcBackSlot.height*.5f), "" + TextLists[startText+4], nameSt_y);

        // The measured width of entry 4 becomes a spacer so entry 5 starts where entry 4 ends.
        float posX = TextWidth("" + TextLists[startText + 4], nameSt_y.font);
        GUI.Label(new Rect(x + rcBackSlot.width * .1f, rcBackSlot.height * .445f, rcBackSlot.width * 0.5f, rcBackSlot.height * .5f), stringWidh(0, (int)posX, 7) +  TextLists[startText + 5] , nameSt);
       
        GUI.Label(new Rect(x + rcBackSlot.width*.1f, rcBackSlot.height*.55f, rcBackSlot.width*.5f, rcBackSlot.height*.5f), "" + TextLists[startText+6], nameSt);
    }

    string[] w = new string[10];
    int[] loop = new int[10];
    /// <summary>
    /// Appends TextLists[emptyNum] idx/4 times, or idx/3 on screens 320 px tall or less, into the
    /// cached w[index]; loop[index] keeps the last counter, so 60 px on a tall screen adds 15
    /// copies and sets 14, and the next call with 60 reuses the cache.
    /// </summary>
    public string stringWidh(int index, int idx, int emptyNum) {
        if (loop[index] != (idx / (gi.height > 320 ? 4 : 3) - 1)) {
            for (int i = 0; i < idx / (gi.height  > 320? 4 : 3); i++) {
                w[index] += TextLists[emptyNum];
                loop[index] = i;
            }
        }
        return w[index];
    }
    /// <summary>
    /// Sets the font on the current skin's Box style but measures with scrollSkin's Box style;
    /// during DrawScroll these are the same skin, and the font change stays on that skin.
    /// </summary>
    public float TextWidth(string text, Font font){
        GUI.skin.GetStyle("Box").font = font;
        float width = scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
        return width;
    }

}
