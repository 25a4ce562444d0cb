/*
 * Shows the lobby help screen using Unity's immediate-mode GUI: a header band, a back button and a
 * horizontally paged scroll view of help pages. LoadRes (awaited by LobbyHelpSlide) loads textures
 * from an asset bundle and computes every rect from texture size times gi's scale. ShowHelp builds
 * text styles and resets the slide-in state. DrawGUI, which only works inside an OnGUI pass,
 * animates the slide and draws the view. Update reads input only after the slide has settled; it
 * drives drag, inertia and page snapping, and sends back messages to the components on this
 * GameObject.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class lobby_help : MonoBehaviour
{
	/// <summary>
	/// Found on the "GameInfo" object; supplies screen width and height, scale, mouse position, the
	/// input gate and the asset bundle path.
	/// </summary>
	private game_info		gi;
	private play_sound		sfx;
	private play_bgm		bgm;
	
	private Texture2D		btBG;
	private Texture2D		btBG_top;
	private Texture2D		btTitle;
	/// <summary>
	/// Index 0 is the normal texture and index 1 is drawn while activeBt is ACTIVE_BACK; index 2 is
	/// the expanding overlay drawn while effectBt is ACTIVE_BACK.
	/// </summary>
	private Texture2D[]		btBack;
	private Texture2D		btPage_0;
	private Texture2D		btPage_1;
	
	/// <summary>
	/// Computed once in LoadRes; drawing adds slideY to them as an offset instead of changing them.
	/// </summary>
	private Rect	rcBG;
	private Rect	rcBG_top;
	private Rect	rcTitle;
	private Rect	rcBack;
	private Rect	rcPage0;
	private Rect	rcPage1;
	
	private float	scale;
	/// <summary>
	/// Time origin for the slide-in and slide-out lerps in DrawGUI.
	/// </summary>
	private float	startTextTime;
	
	/// <summary>
	/// Gates both Update and DrawGUI; it becomes true only at the end of LoadRes, after every
	/// texture is loaded.
	/// </summary>
	private bool	isShow			= false;
	private bool	isKeyBlock		= false;
	/// <summary>
	/// While either slide flag is true, Update ignores all input.
	/// </summary>
	private bool	isSlideIn;
	private bool	isSlideOut;
	
	/// <summary>
	/// slideX is lerped between gi.width and rcBG.x; slideY is derived from it each frame in
	/// DrawGUI.
	/// </summary>
	private int 	slideX;
	private int 	slideY;
	
	public static	int	ACTIVE_HELP;
	
	/// <summary>
	/// Both are reset to ACTIVE_NONE once the back overlay has grown to three times its size.
	/// </summary>
	private int		activeBt		= ACTIVE_NONE;
	private int		effectBt		= ACTIVE_NONE;
	
	private float	effectStartTime;
	
	private GUIStyle nameSt;
	private GUIStyle nameSt_y;
	private GUIStyle nameLSt;

	public static int	ACTIVE_NONE		= -1;
	public static int	ACTIVE_BACK		= 1;
	
	//---------------------- Scroll View Config ----------------------
	public	GUISkin		scrollSkin;				//스크롤뷰에 쓰일 skin
	
	/// <summary>
	/// Size of one page; page i starts at x = width*i inside the scroll content, and
	/// scrollPosition.x = width*p shows page p.
	/// </summary>
	private Rect		rcBackSlot;				//스크롤뷰 배경(하나짜리) 사이즈
	
	private Vector2		scrollPosition	= Vector2.zero;
	/// <summary>
	/// Screen rect of the scroll view from the last DrawScroll; UpdateSlide hit-tests drags against
	/// it.
	/// </summary>
	private Rect		cursorPosition;
	
	/// <summary>
	/// DownPosX and DownScrollPosX are the mouse x and scroll x when a drag starts; MoveScrollX is
	/// the clamped drag target; moveTime is the drag duration in seconds.
	/// </summary>
	private float		DownPosX, DownScrollPosX, moveRangeX, moveTime, MoveScrollX;
	
	
	//이벤트에 의해서만 작용하게 만들 flag
	private bool		isScrollDragFlag;
	private bool		isScrollClickButton;

	//스크롤 뷰가 알아서 땡겨지는 부분만 true
	private bool		isScrollMoveSlide;
	/// <summary>
	/// Set when inertia ends; its phase snaps the view to the nearest page boundary.
	/// </summary>
	private bool		isScrollhalfSlide;
	private bool		isScrollSelectCharSlide;
	
	/// <summary>
	/// True only when the drag target falls strictly inside the normal range, between 0 and
	/// (total-view)*page width; only then does release carry inertia.
	/// </summary>
	private bool		isScrollOutLine;
	
	/// <summary>
	/// These defaults are overwritten: LoadRes ends with total 2, view 1 and page 0.
	/// </summary>
	private int			scrollTotal_Length		= 5;	//스크롤 뷰 전체길이
	private int			scrollView_Length		= 3;	//한번에 보여지는 스크롤 길이
	private int			scrollPage;						//시작 페이지
	//-------------------------------------------------------------------
	private float cursorStartTime;
	private float scrollStartTime;
	private float halfStartTime;
	private float moveStartTime;
	
	
	private assetbundle_manager	abm;
	private AssetBundle			ab;
	
	/// <summary>
	/// Must hold at least seven entries, because DrawHelpPage_1 reads indices 1 through 6;
	/// helpTextList replaces it.
	/// </summary>
	private UnityScript.Lang.Array TextLists		= new UnityScript.Lang.Array();
	private float x;
	private int startText;
	/// <summary>
	/// Per-slot buffers for textWidh: w collects appended text and loop remembers the last append
	/// count.
	/// </summary>
	private int[] loop		= new int[10];
	private string[] w		= new string[10];
	
	/// <summary>
	/// Loads the bundle only when none is held, so a repeated call reuses it. Textures and rects
	/// are then rebuilt, and isShow is raised last.
	/// </summary>
	public virtual IEnumerator LoadRes()
	{
		gi	= GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		
		// Unity's object-to-bool conversion makes this true for both a null and a destroyed
		// bundle.
		if( !ab ) {
			abm	= GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager)) as assetbundle_manager;
			string path	= gi.GetAssetBundlePath() + "help_lobby.ab";
			yield return abm.StartCoroutine(abm.LoadAsset(path));
			ab	= abm.GetAssetObj(path);
		}
			
		// Replaces whatever skin the inspector assigned.
		scrollSkin	= Resources.Load("blank_skin",typeof(GUISkin)) as GUISkin;
		
		btBG		= ab.Load("Sub_Help_Bg", typeof(Texture2D)) as Texture2D;
		btBG_top	= ab.Load("Main_Menu_Bg", typeof(Texture2D)) as Texture2D;
		btTitle		= ab.Load("Sub_Title_Help", typeof(Texture2D)) as Texture2D;
		btBack		= new Texture2D[3];
		btBack[0]	= ab.Load("Btn_Back_no", typeof(Texture2D)) as Texture2D;
		btBack[1]	= ab.Load("Btn_Back_pr", typeof(Texture2D)) as Texture2D;
		btBack[2]	= ab.Load("Btn_Back_eff", typeof(Texture2D)) as Texture2D;
		
		btPage_0	= ab.Load("help_23", typeof(Texture2D)) as Texture2D;
		btPage_1	= ab.Load("help_04", typeof(Texture2D)) as Texture2D;

		scale		= gi.GetScale();
		
		rcBG		= new Rect(gi.width*0, gi.height*0.18f, btBG.width*scale, btBG.height*scale);
		// Full screen width; the height is the scaled back-button height plus 10% of its unscaled
		// height.
		rcBG_top	= new Rect(0, gi.height*0.01f, gi.width, btBack[0].height*scale + btBack[0].height*0.1f);
		rcTitle		= new Rect(rcBG_top.x+rcBG_top.width*0.01f, rcBG_top.y + rcBG_top.height*0.1f, btTitle.width*scale, btTitle.height*scale);
		rcBack		= new Rect(gi.width*0.9f, gi.height*0.017f, btBack[0].width*scale, btBack[0].height*scale);
		// Page images are enlarged beyond the global scale, by 1.2 and 1.25.
		rcPage0		= new Rect(0, 0, btPage_0.width*scale* 1.2f, btPage_0.height*scale*1.2f);
		rcPage1		= new Rect(0, 0, btPage_1.width*scale*1.25f, btPage_1.height*scale*1.25f);
		
		// scrollPage = 1 is passed to ShowHelpSlider as viewCount, so the result is total 2, view
		// 1 and page 0, which leaves scrollPosition.x at 0.
		scrollTotal_Length		= 2;	//스크롤 뷰 전체길이
		scrollPage				= 1;
		
		ShowHelpSlider(20, 40, scrollTotal_Length, scrollPage, 0);
		isShow = true;
	}
	
	
	/// <summary>
	/// Acts only while a bundle is held; isShow drops first so DrawGUI stops drawing textures that
	/// came from that bundle.
	/// </summary>
	public virtual void UnloadResources()
	{
		if( ab ) {
			isShow					= false;
			abm.UnloadAsset(ab);
			ab						= null;
			abm						= null;
		}
	}

	/// <summary>
	/// Needs btBG and scale from LoadRes. For example, page 1 with a 400-wide slot puts
	/// scrollPosition.x at 400.
	/// </summary>
	public virtual void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page)
	{
		scrollTotal_Length		= total;	//스크롤 뷰 전체길이
		scrollView_Length		= viewCount;	//한번에 보여지는 스크롤 길이
		scrollPage				= page;	//시작 페이지
		rcBackSlot				= new Rect (sx, sy, btBG.width*scale, btBG.height*scale);
			
		scrollPosition.x		= rcBackSlot.width*scrollPage;
	}
	
	/// <summary>
	/// Starts the slide-in. slideX begins at gi.width, which is off the right edge, and slideY at
	/// minus the header height, which is above the screen; rcBG_top must already be set by LoadRes.
	/// </summary>
	public virtual void ShowHelp()
	{
		sfx					= GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
		bgm					= GameObject.Find("BGM").GetComponent(typeof(play_bgm)) as play_bgm;
		gi					= GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		
		font_list effFont	= GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list;
		
		//GUIStyle
		nameSt					= new GUIStyle();
		nameSt.wordWrap			= true;
		nameSt.alignment		= TextAnchor.UpperLeft;
		nameSt.normal.textColor	= new Color(1, 1, 1);
		// Screens taller than 320 get the larger font.
		nameSt.font				= gi.height > 320 ? effFont.han12 : effFont.han9;

		nameSt_y				= new GUIStyle();
		nameSt_y.wordWrap		= true;
		nameSt_y.alignment		= TextAnchor.UpperLeft;
		nameSt_y.normal.textColor	= new Color(0.8f, 0.66f, 0.275f);
		nameSt_y.font				= gi.height > 320 ? effFont.han12 : effFont.han9;
		
		// Red, larger and without word wrap; used for page titles.
		nameLSt					= new GUIStyle();
		nameLSt.alignment		= TextAnchor.UpperLeft;
		nameLSt.normal.textColor	= new Color(1, 0, 0);
		nameLSt.font				= gi.height > 320 ? effFont.han19 : effFont.han12; 
		
		startTextTime			= Time.time;
		isSlideIn				= true;
		isSlideOut				= false;
		
		activeBt	= ACTIVE_NONE;
		effectBt	= ACTIVE_NONE;
		effectStartTime		= 0;
		
		slideX					= gi.width;
		slideY					= (int)-rcBG_top.height;
	}
	
	/// <summary>
	/// After loading, this overrides the page 0 that LoadRes set. The slide-in in DrawGUI then
	/// lerps scrollPosition.x to width*page.
	/// </summary>
	public virtual IEnumerator LobbyHelpSlide(int page)
	{
		yield return StartCoroutine(LoadRes());

		startTextTime			= Time.time;
		isSlideIn				= true;
		isSlideOut				= false;
		scrollPage				= page;
	}
	
	public virtual void helpTextList(UnityScript.Lang.Array list) {TextLists = list;}
	
	public virtual void Update()
	{
		if( !isShow || isSlideIn || isSlideOut || !gi.isInputAvail ) return;
		
		
		//Input Escape key
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			activeBt		= ACTIVE_BACK;
			effectBt		= ACTIVE_BACK;
			SendMessage("ShowTopHelp");
			SendMessage("OnClickedBack");
			SendMessage("IsShowLobbyStart", true);
			SendMessage("IsShowProfile", true);
			SendMessage("IsHelpLobby", false);
			// Escape skips drag handling for this frame; the button path still runs UpdateSlide.
			return;
		}

		Vector3 p	= gi.GetMousePos();
		// rcBack is tested without the slideY offset. Once the slide has settled, slideX is rcBG.x
		// (0), so slideY is 0 and the tested rect matches the drawn one.
		if( Input.GetMouseButtonDown(0) && rcBack.Contains(p)) {
			activeBt		= ACTIVE_BACK;
			effectBt		= ACTIVE_BACK;
			SendMessage("ShowTopHelp");
			SendMessage("OnClickedBack");
			SendMessage("IsShowLobbyStart", true);
			SendMessage("IsShowProfile", true);
			SendMessage("IsHelpLobby", false);
		}
		
		UpdateSlide();
	}
	
	/// <summary>
	/// Restarts the overlay timer and the slide-out timer; sfx must already be set by ShowHelp.
	/// </summary>
	public virtual void OnClickedBack()
	{
		effectStartTime		= Time.time;
		
		isSlideOut		= true;
		startTextTime	= Time.time;
		sfx.Play(play_sound.SFX_TOUCH);
	}
	
	/// <summary>
	/// Runs three phases in order: while dragging, the view follows the pointer; on release,
	/// inertia (isScrollMoveSlide) runs; once inertia ends, the view snaps to a page
	/// (isScrollhalfSlide).
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0)) {
			DownPosX = gi.GetMousePos().x;
			isScrollClickButton = true;
		} else if (Input.GetMouseButton(0)) {
			// 범위에 터치 한 상황에서 스크롤 한 것일 때만 스크롤 작동.
			// 단, 한개만 있을 때는 작동 x;
			if(!isScrollDragFlag)
				if(DownPosX-10 > Input.mousePosition.x || DownPosX+10 < Input.mousePosition.x)
					if(gi.GetMousePos().x >= cursorPosition.x)
						if(gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
							if(gi.GetMousePos().y > cursorPosition.y)
								if(gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
								{
									// If the content is no longer than the visible span, there is
									// nothing to scroll and the drag never starts.
									if(scrollTotal_Length <= scrollView_Length) {
										return;
									}
									isScrollDragFlag	= true;
									// Rebases the press point at the moment the drag begins, so
									// the view does not jump by the 10-unit threshold.
									DownPosX			= gi.GetMousePos().x;
									DownScrollPosX		= scrollPosition.x;
									scrollStartTime		= Time.time;
								}
		} else if (Input.GetMouseButtonUp(0) && isScrollDragFlag) {
			// Release starts inertia; cursorStartTime and halfStartTime are the origins of its
			// lerps.
			isScrollDragFlag		= false;
			
			isScrollClickButton		= false;
			isScrollMoveSlide		= true;
			isScrollhalfSlide		= false;
			cursorStartTime		= Time.time;
			halfStartTime		= Time.time;

		}
		
		if(isScrollDragFlag) {
			isScrollhalfSlide	= false;
			isScrollClickButton	= false;
			// 수정된 마우스 x좌표 계산하고 전역변수에 저장
			// 드래그 했을때 처음 Down포지션 mouseDown을 가져온다. 
			// 현재 마우스 좌표는 원래 스크롤 뷰 위치에서 차이만큼 움직임 
			// 정국에 따라 증가되거나 감소 됨.
			MoveScrollX				= DownScrollPosX - (gi.GetMousePos().x - DownPosX);
			// With view 1 and total 2, a is 0. Targets below 0 clamp to 0, targets above width
			// clamp to width, and everything in between sets isScrollOutLine.
			var a					= scrollView_Length - 1;
			
			if(MoveScrollX < -((rcBackSlot.width) * (a)))
			{
				MoveScrollX		= -((rcBackSlot.width) * (a));
				isScrollOutLine		= false;
			}
			else if(MoveScrollX < 0)
			{
				MoveScrollX		= MoveScrollX;
				isScrollOutLine		= false;
			}
			else if(MoveScrollX > rcBackSlot.width*(scrollTotal_Length-1))
			{
				MoveScrollX		= rcBackSlot.width*(scrollTotal_Length-1);
				isScrollOutLine		= false;
			}
			else if(MoveScrollX > (scrollTotal_Length-scrollView_Length)*rcBackSlot.width)
			{
				MoveScrollX		= MoveScrollX;
				isScrollOutLine		= false;
			}
			else
				isScrollOutLine = true;

			scrollPosition			= new Vector2(MoveScrollX, scrollPosition.y);
			moveStartTime			= Time.time;
			// Seconds since the drag began; used to scale the inertia.
			moveTime				= moveStartTime - scrollStartTime;
			
		}

		if(isScrollMoveSlide)
		{
			// If the drag ended where it started, the method returns before inertia or snapping
			// for this frame.
			if(MoveScrollX == DownScrollPosX)
				return;
			if(isScrollOutLine)
				moveRangeX			= MoveScrollX - DownScrollPosX;
			else
				moveRangeX			= 0;
			// Durations over 1 second become 0.9. The step is the distance divided by moveTime*100
			// when in range: 200 units over 0.5 s gives an initial step of 4 per frame, which the
			// lerp decays to 0 over 0.5 s.
			if(!(moveTime <= 1))
				moveTime			= 0.9f;
			
			//비율계산. 범위에 따른 넘어간 비율을 구하고. 현재 사이즈만큼 곱해서 시간 움직임 계산.
			var moveFee				= moveRangeX/((isScrollOutLine?moveTime:1)*(isScrollOutLine?100:1));
			
			// 마지막 페이지의 경우에는 넘치면 현상유지 최대값을 넘지 않도록 계산.
			if(scrollPosition.x > rcBackSlot.width*(scrollTotal_Length-scrollView_Length))
			{
				//페이지의 마지막인 경우에는 마지막값 넘어가지 않게.
				scrollPosition.x	= rcBackSlot.width*(scrollTotal_Length-scrollView_Length);
				// baceWidht 만큼 이동 했을경우
				if(!isScrollOutLine)
					moveFee				-= scrollPosition.x;
				
				// Past the last page start, the position is pinned there each frame. The decaying
				// step is added, and a step of exactly 0 hands over to snapping.
				var slideMovePage		= Mathf.Lerp(moveFee, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.x		+= slideMovePage;

				if(slideMovePage == 0)
				{
					cursorStartTime		= -1;
					isScrollMoveSlide	= false;
					isScrollhalfSlide	= true;
				}
			}
			else
			{
				var movePage			= Mathf.Lerp(moveFee, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.x		+= movePage;

				if(movePage == 0)
				{
					cursorStartTime		= -1;
					isScrollMoveSlide	= false;
					isScrollhalfSlide	= true;
				}
			}
		}
		
		// Snaps by the remainder within a page. With a width of 400, x=520 leaves 120, which is
		// under half, so it moves back toward 400; x=700 leaves 300, so it moves forward toward
		// 800.
		if(isScrollhalfSlide)
		{
			var pageMove			= scrollPosition.x % rcBackSlot.width;
			
			if(pageMove >= rcBackSlot.width/2) 
			{
				var halfMove		= Mathf.Lerp(0, rcBackSlot.width - pageMove, (Time.time - halfStartTime) * 0.05f);
				scrollPosition.x	+= halfMove;
				
				// Snapping stops only when a step exactly equals the remaining distance, such as
				// when the remainder reaches 0.
				if(halfMove == rcBackSlot.width - pageMove) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if(pageMove < rcBackSlot.width/2)
			{
				var halfMove		= Mathf.Lerp(0, pageMove, (Time.time - halfStartTime) * 0.05f);
				scrollPosition.x	-= halfMove;
				
				if(halfMove == pageMove) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	public virtual void DrawGUI()
	{
		if( !isShow ) return;
		
		if( isSlideIn ) {
			// Lerping from slideX's own current value eases the motion. The slide ends once both
			// slideX and the scroll position equal their integer targets.
			slideX	= (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTextTime) * 2);
			scrollPosition.x		= Mathf.Lerp(0, (int)(rcBackSlot.width*scrollPage), (Time.time - startTextTime) * 3);
			
			if( slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width*scrollPage))
				isSlideIn			= false;
			
		} else if( isSlideOut ) {
			// Slides out to just past the right edge, then clears the flag.
			slideX	= (int)Mathf.Lerp(slideX, gi.width+10, (Time.time - startTextTime) * 2);
			if( slideX == (int)(gi.width+10) ) isSlideOut = false;
		} else {
			slideX	= (int)rcBG.x;
		}
		
		// Couples the header to the horizontal slide: slideX = gi.width gives -header height
		// (fully hidden), and slideX = 0 gives 0.
		slideY			= (int)(-rcBG_top.height*(int)slideX/gi.width);
		
		// background
		GUI.DrawTexture(new Rect(rcBG_top.x, slideY + rcBG_top.y, rcBG_top.width, rcBG_top.height), btBG_top);
		
		// help title
		GUI.DrawTexture(new Rect(rcTitle.x, slideY + rcTitle.y, rcTitle.width, rcTitle.height), btTitle);
		
		// back button
		int idx	= activeBt == ACTIVE_BACK ? 1 : 0;
		
		GUI.DrawTexture(new Rect(rcBack.x, slideY + rcBack.y, rcBack.width, rcBack.height), btBack[idx]);
		
		// The scroll view draws with scrollSkin, and the skin stays set after this call.
		GUI.skin	= scrollSkin;

		// Placed below the header at 1.2 times its height, spanning the full screen width at
		// rcBG's height.
		DrawScroll(slideX+0, rcBG_top.height*1.2f, gi.width, rcBG.height);
		
		// effect button
		if( effectBt == ACTIVE_BACK ) {
			// Over 1/8 second the overlay grows from 1x to 3x while fading out; alpha is restored
			// afterward so later GUI calls draw opaque.
			float s				= Mathf.Lerp(1, 3, (Time.time - effectStartTime) * 8);
			float alpha			= Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color color			= GUI.color;
			color.a				= alpha;
			GUI.color			= color;
			
			// Centers the growth: a 60-wide button at s = 2 is drawn 120 wide and shifted left by
			// 30.
			GUI.DrawTexture(new Rect(rcBack.x - (rcBack.width*s-rcBack.width)/2,rcBack.y - (rcBack.height*s-rcBack.height)/2, rcBack.width*s, rcBack.height*s), btBack[2]);
			
			color				= GUI.color;
			color.a				= 1;
			GUI.color			= color;
			if( s >= 3 ) {
				effectBt		= ACTIVE_NONE;
				activeBt		= ACTIVE_NONE;
				effectStartTime	= -1;
			}
		}
	}
	
	//===============================================================
	//	Run-time function
	//===============================================================
	public virtual void DrawScroll(float x, float y, float w, float h)
	{
		// Stored here so the next UpdateSlide hit-tests the rect that was actually drawn.
		cursorPosition			= new Rect(x, y, w, h);
				
		// Extends the content left when scrolled negative and right by any overshoot past the last
		// page start. With width 400 and total 2, x = 450 gives a posWidth of 450-400+800 = 850.
		float posX				= ((scrollPosition.x >= 0) ? 0 : scrollPosition.x);	// 스크롤 뷰 왼쪽 x축
		float posWidth			= ((scrollPosition.x <= rcBackSlot.width*(scrollTotal_Length-scrollView_Length)) ? (rcBackSlot.width*scrollTotal_Length) : (scrollPosition.x-rcBackSlot.width*(scrollTotal_Length-scrollView_Length)+rcBackSlot.width*scrollTotal_Length));
		
		// The content rect is shifted left and widened by the gap between screen width and rcBG
		// width; BeginScrollView's returned position replaces scrollPosition.
		scrollPosition			= GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(posX-(gi.width-rcBG.width)/2, 0, posWidth+(gi.width-rcBG.width), rcBackSlot.height), false, false);
		
		// Draws each page background with an "(i/total)" counter at 91% across.
		for(var i=0; i<scrollTotal_Length; i++) {
			GUI.DrawTexture(new Rect(rcBackSlot.width*i,0, rcBackSlot.width, rcBackSlot.height), btBG);
			
			GUI.Label(new Rect(rcBackSlot.width*i+rcBackSlot.width*0.91f,rcBackSlot.height*0.05f, 40, 30), "(" +(i+1)+"/"+scrollTotal_Length+")", nameSt);
		}
		
		//Draw
		DrawHelpPage_0();
		// Both pages are drawn every pass, whatever scrollTotal_Length is.
		DrawHelpPage_1();
		
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Draws page 0 at offset 0: title TextLists[0] in the red style and its image.
	/// </summary>
	public virtual void DrawHelpPage_0()
	{
		// Writes the shared field x, while DrawHelpPage_1 uses a local x.
		x		= rcBackSlot.width*0;

		//  1
		startText = 0;
		GUI.Label(new Rect(x+rcBackSlot.width*0.05f,rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f), string.Empty+TextLists[startText], nameLSt);
		GUI.DrawTexture(new Rect(x+rcBackSlot.width*0.2f, rcBackSlot.height*0.2f,rcPage0.width,rcPage0.height), btPage_0);

	}
	
	/// <summary>
	/// Draws page 1: title TextLists[1], its image, and TextLists[2] through [6] stacked down a
	/// column 64% across.
	/// </summary>
	public virtual void DrawHelpPage_1()
	{
		float x		= rcBackSlot.width*1;
		
		// 12
		startText = 1;
		GUI.Label(new Rect(x+rcBackSlot.width*0.05f,rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f), string.Empty+TextLists[startText], nameLSt);
		GUI.DrawTexture(new Rect(x+rcBackSlot.width*0.05f, rcBackSlot.height*0.2f,rcPage1.width, rcPage1.height), btPage_1);
		
		GUI.Label(new Rect(x+rcBackSlot.width*0.64f, rcBackSlot.height*0.25f, rcBackSlot.width*0.45f, rcBackSlot.height*0.5f), string.Empty+TextLists[startText+1], nameSt);
		GUI.Label(new Rect(x+rcBackSlot.width*0.64f, rcBackSlot.height*0.35f, rcBackSlot.width*0.45f, rcBackSlot.height*0.5f), string.Empty+TextLists[startText+2], nameSt);
		GUI.Label(new Rect(x+rcBackSlot.width*0.64f, rcBackSlot.height*0.45f, rcBackSlot.width*0.45f, rcBackSlot.height*0.5f), string.Empty+TextLists[startText+3], nameSt);
		GUI.Label(new Rect(x+rcBackSlot.width*0.64f, rcBackSlot.height*0.50f, rcBackSlot.width*0.45f, rcBackSlot.height*0.5f), string.Empty+TextLists[startText+4], nameSt);
		GUI.Label(new Rect(x+rcBackSlot.width*0.64f, rcBackSlot.height*0.60f, rcBackSlot.width*0.45f, rcBackSlot.height*0.5f), string.Empty+TextLists[startText+5], nameSt);
	}
	
	
	////-----------------------------------------------------------------------------////
	////		텍스트의 박스에 따른 width를 계산하여 줄을 바꿔주는 함수들
	////-----------------------------------------------------------------------------////
	public virtual void textWidh(int index, int idx, int emptyNum)
	{
		// Appends TextLists[emptyNum] to w[index] idx/4 times, logging each step, and records the
		// last pass in loop[index]. With idx 12, the first call appends 3 times and sets loop to
		// 2; a second call with 12 sees 2 and appends nothing.
		if (loop[index] != idx/4-1) {
			for(var i=0; i<idx/4; i++) {
				w[index] += TextLists[emptyNum];
				loop[index] = i;
				print("i = "+i);
			}
		}
	}
	
		
	// calc size text box
	public virtual float TextWidth(string text, Font font)
	{	
		// Assigns the font on GUI.skin's Box style but measures with scrollSkin's Box style. After
		// DrawGUI has set GUI.skin to scrollSkin, the two are the same style.
		GUI.skin.GetStyle("Box").font = font;
		
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
	}
	
	public virtual void Main( ){}
	
}
