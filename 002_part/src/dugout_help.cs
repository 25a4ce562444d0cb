/*
 * Shows a sliding dugout help screen. LoadRes pulls textures from an asset bundle and builds the
 * layout rectangles. ShowHelp builds the text styles and starts the slide-in. Each frame,
 * UpdateSub handles the back input and UpdateSlide turns mouse drags into a horizontal scroll
 * position. DrawGUI animates the panel in or out, draws the header and back button, and calls
 * DrawScroll, which renders the pages near the scroll position with text from TextLists.
 * UpdateSlide hit-tests against the cursorPosition that DrawScroll stored on the previous GUI
 * pass.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class dugout_help : MonoBehaviour
{
	private game_info				gi;
	private play_sound 				sfx;
	private play_bgm 				bgm;
		
	private Texture2D				btBG;
	private Texture2D				btBG_top;
	private Texture2D				btTitle;
	/// <summary>
	/// Back button textures: index 0 normal, 1 drawn while activeBt is ACTIVE_BACK, 2 the expanding
	/// press effect.
	/// </summary>
	private Texture2D[]				btBack;
	/// <summary>
	/// One image per help page, drawn by DrawHelpPage_0 to DrawHelpPage_4 in index order.
	/// </summary>
	private Texture2D[]				btPage;
	private Texture2D[]				btPage_3;

	private Rect					rcBG;
	private Rect					rcBG_top;
	private Rect					rcTitle;
	private Rect					rcBack;
	
	private Rect					rcPage0;
	private Rect					rcPage1;
	private Rect					rcPage2;
	private Rect					rcPage3;
	private Rect					rcPage4;
	private Rect					rcPage5;
	
	/// <summary>
	/// UI scale from game_info; every texture-sized rectangle is multiplied by it.
	/// </summary>
	private float					scale;
	/// <summary>
	/// Start time for the slide-in and slide-out lerps in DrawGUI; it is reset whenever either
	/// slide starts.
	/// </summary>
	private float					startTextTime;
	
	/// <summary>
	/// ShowHelp sets isShow and LoadRes sets isLoaded; DrawGUI and UpdateSub do nothing until both
	/// are true.
	/// </summary>
	private bool					isShow 				= false;

	private bool					isLoaded			= false;
	private bool 					isKeyBlock			= false;
	
	/// <summary>
	/// While either slide flag is set, UpdateSub ignores input; DrawGUI clears each flag once its
	/// lerp lands on the target.
	/// </summary>
	private bool					isSlideIn			= false;
	private bool 					isSlideOut			= false;
	/// <summary>
	/// Horizontal offset added to the scroll area, title and back button; ShowHelp starts it at
	/// gi.width, off screen to the right.
	/// </summary>
	private int						slideX 				= 0;
	
	public static int				ACTIVE_HELP;
	public static int				ACTIVE_NONE			= -1;
	public static int 				ACTIVE_BACK			= 1;

	/// <summary>
	/// activeBt picks the pressed back texture and effectBt runs the press effect; both return to
	/// ACTIVE_NONE when the effect ends.
	/// </summary>
	private int						activeBt			= ACTIVE_NONE;
	private int						effectBt			= ACTIVE_NONE;
	private float					effectStartTime;
	
	private GUIStyle				nameSt;
	private GUIStyle				nameSt_y;
	private GUIStyle				nameLSt;
	
	//floatingScrollView 변수
	private Rect 					rcBackSlot;
	/// <summary>
	/// Scroll offset in pixels; rcBackSlot.width*n puts page n at the left of the view.
	/// </summary>
	private Vector2 				scrollPosition			= Vector2.zero;
	private Rect 					cursorPosition;
	
	private float 					DownPosX;				//마우스 누를때 X좌표
	private float 					DownScrollPosX;			//스크롤 누를때 X좌표
	private float					moveRangeX;				//마우스 놓는 위치와 스크롤의 위치를 비교 미는 거리를 구한다
	private float 					moveTime;				//마우스놓는위치 - 누르는 위치

	private float 					MoveScrollX;			//뷰의 스크롤위치	
	
	private bool 					isScrollDragFlag;		//스크롤을 누르는 변수
	private bool					isScrollClickButton;	//마우스누르고 좌우인식 거리를 벗어났을때 버튼클릭 null처리
	private bool					isScrollMoveSlide;		//스크롤이 움직이는 상황
	private bool					isScrollhalfSlide;		//스크롤뷰가 1/2이상 넘어갔을때와 아닐때의 반동과 지연 처리
	private bool 					isScrollSelectCharSlide;
	private bool 					isScrollOutLine;		//스크롤을 잡고 아웃 여부
	
	private int						scrollTotal_Length		= 5;	//전체 페이지 갯 수
	private int						scrollView_Length		= 3;	//보여질 페이지 갯 수
	private int						scrollPage				= 1;	//몇번째에서 실행
	
	//관성에 따라 움직이는 처리
	private float					cursorStartTime;			//마우스 클릭 시간
	private float					scrollStartTime;			//드래그 시작 시간
	private float					halfStartTime;				//1/2 넘기는 변수
	private float 					moveStartTime;

    public GUISkin scrollSkin;
	
	/// <summary>
	/// DrawHelpPage_0 to DrawHelpPage_4 read fixed indices up to 22, so the list needs at least 23
	/// entries.
	/// </summary>
	private Array TextLists							= new Array(); // 도움말 텍스트 들어갈꺼
	
	private assetbundle_manager		abm;
	private AssetBundle				ab;
	/// <summary>
	/// Shared by pages 0, 2 and 4; pages 1 and 3 declare their own local x.
	/// </summary>
	private float					x;
	private int						startText;
	
	/// <summary>
	/// Coroutine that loads resources, lays out rectangles and then sets isLoaded; callers wait on
	/// it, as DugoutHelpSlide does.
	/// </summary>
	public virtual IEnumerator LoadRes ()
	{
		gi				= GameObject.Find ( "GameInfo" ).GetComponent(typeof(game_info)) as game_info;
		
		// The bundle is only fetched when none is held; UnloadResources nulls ab, so the next call
		// loads it again.
		if(!ab) {
			abm			= GameObject.Find ( "GameInfo" ).GetComponent(typeof(assetbundle_manager)) as assetbundle_manager;
			var path		= gi.GetAssetBundlePath() + "help_dugout.ab";
			
			yield return abm.StartCoroutine ( abm.LoadAsset ( path ) ); // ab 파일 로딩 코루틴, 종료시까지 대기한다음 진행
			ab	= abm.GetAssetObj ( path );
		}
		// The skin comes from Resources, not the bundle; DrawGUI sets it before drawing the scroll
		// view.
		scrollSkin = Resources.Load("blank_skin", typeof(GUISkin)) as GUISkin;
		btBG			= ab.Load ( "Sub_Help_Bg", typeof(Texture2D) ) as Texture2D;
		btBG_top			= ab.Load ( "Main_Menu_Bg", typeof(Texture2D) ) as Texture2D;
		btTitle = ab.Load ( "Sub_Title_Help", typeof(Texture2D) ) as Texture2D;

		btBack = new Texture2D[3];
		btBack[0]	= ab.Load ( "Btn_Back_no", typeof(Texture2D) ) as Texture2D;
		btBack[1]	= ab.Load ( "Btn_Back_pr", typeof(Texture2D) ) as Texture2D;
		btBack[2]	= ab.Load ( "Btn_Back_eff", typeof(Texture2D) ) as Texture2D;

		btPage = new Texture2D[5];
		btPage[0]	= ab.Load ( "help_11", typeof(Texture2D) ) as Texture2D;
		btPage[1]	= ab.Load ( "help_12", typeof(Texture2D) ) as Texture2D;
		btPage[2]	= ab.Load ( "help_13", typeof(Texture2D) ) as Texture2D;
		btPage[3]	= ab.Load ( "help_14", typeof(Texture2D) ) as Texture2D;
		btPage[4]	= ab.Load ( "help_15", typeof(Texture2D) ) as Texture2D;

		btPage_3 = new Texture2D[3];
		btPage_3[0]	= ab.Load ( "Icon_Item_Predict_30", typeof(Texture2D) ) as Texture2D;
		btPage_3[1]	= ab.Load ( "Icon_Item_3Combo_1_D1", typeof(Texture2D) ) as Texture2D;
		btPage_3[2]	= ab.Load ( "Icon_Item_RLChange_Pitcher", typeof(Texture2D) ) as Texture2D;
		
		scale			= gi.GetScale ();

		// gi.width*0x0 is zero, so the panel sits at the left edge, 18% of the way down the
		// screen.
		rcBG = new Rect(gi.width*0x0, gi.height*0.18f, btBG.width*scale, btBG.height*scale);
		
		// The header spans the screen and is as tall as the scaled back button plus 10% of its
		// unscaled height; a 60 px button at scale 2 gives 126.
		rcBG_top = new Rect(0, 0, gi.width, btBack[0].height*scale+btBack[0].height*0.1f );
		rcTitle = new Rect(rcBG_top.x+rcBG_top.width*0.01f, rcBG_top.y+rcBG_top.height*0.1f, btTitle.width*scale, btTitle.height*scale );
		rcBack = new Rect(gi.width*0.9f, rcBG_top.height*0.05f, btBack[0].width*scale, btBack[0].height*scale );
		
		// Each page image gets its own size factor on top of scale.
		rcPage0 = new Rect(0, 0, btPage[0].width*scale*1.2f, btPage[0].height*scale*1.2f );
		rcPage1 = new Rect(0, 0, btPage[1].width*scale*1.25f, btPage[1].height*scale*1.25f );
		rcPage2 = new Rect(0, 0, btPage[2].width*scale*1.4f, btPage[2].height*scale*1.4f );
		rcPage3 = new Rect(0, 0, btPage[3].width*scale*0.9f, btPage[3].height*scale*0.9f );
		rcPage4 = new Rect(0, 0, btPage[4].width*scale*1.0f, btPage[4].height*scale*1.0f );

		// With these values the call passes total 5, a view count of 1 (scrollPage) and page 0, so
		// scrollView_Length becomes 1 and scrollPage 0.
		scrollTotal_Length	= 5;
		scrollPage			= 1;
		ShowHelpSlider(20,40,scrollTotal_Length,scrollPage,0);
		
		isLoaded		= true;
	}
	
	/// <summary>
	/// Frees the bundle through the manager and drops both references; when no bundle is held it
	/// does nothing.
	/// </summary>
	public virtual void UnloadResources ()
	{
		if(ab) {
			abm.UnloadAsset ( ab );
			ab				= null;
			abm				= null;
		}
	}
	
	/// <summary>
	/// Sizes one slot to the scaled background at (sx, sy) and moves the scroll to the start page.
	/// It needs btBG and scale from LoadRes. With slot width 400 and page 2, scrollPosition.x
	/// becomes 800.
	/// </summary>
	public virtual void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page)
	{
		scrollTotal_Length=total;
		scrollView_Length=viewCount;
		scrollPage=page;
		rcBackSlot = new Rect((int)sx, (int)sy, btBG.width*scale, btBG.height*scale ); // 스크롤뷰 슬롯
		scrollPosition.x=(rcBackSlot.width*scrollPage);
	}
	
	/// <summary>
	/// Looks up sound, music, game info and fonts, builds the text styles and starts the slide-in
	/// from the right edge; screens taller than 320 px get the larger fonts.
	/// </summary>
	public virtual void ShowHelp ()
	{
		sfx = GameObject.Find ( "SFX" ).GetComponent(typeof(play_sound)) as play_sound;
		bgm = GameObject.Find ( "BGM" ).GetComponent(typeof(play_bgm)) as play_bgm;
		gi				= GameObject.Find ( "GameInfo" ).GetComponent(typeof(game_info)) as game_info;
		font_list font				= GameObject.Find ( "GameInfo" ).GetComponent(typeof(font_list)) as font_list;
		
		// nameSt is white body text, nameSt_y gold highlight text, and nameLSt red page headers.
		nameSt					= new GUIStyle();
		nameSt.wordWrap			= true;
		nameSt.alignment		= TextAnchor.UpperLeft;
		nameSt.normal.textColor	= new Color ( 1, 1, 1 );
		nameSt.font				= gi.height > 320 ? font.han12 : font.han9;
		
		nameSt_y					= new GUIStyle();
		nameSt_y.wordWrap			= true;
		nameSt_y.alignment		= TextAnchor.UpperLeft;
		nameSt_y.normal.textColor	= new Color ( 0.8f, 0.66f, 0.275f );
		nameSt_y.font				= gi.height > 320 ? font.han12 : font.han9;
		
		nameLSt					= new GUIStyle();
		nameLSt.alignment		= TextAnchor.UpperLeft;
		nameLSt.normal.textColor	= new Color ( 1, 0, 0 );
		nameLSt.font				= gi.height > 320 ? font.han19 : font.han12;
		
		startTextTime				= Time.time;
		isSlideIn						= true;
		isSlideOut					= false;
		isShow						= true;
		
		activeBt					= ACTIVE_NONE;
		effectBt					= ACTIVE_NONE;
		effectStartTime				= 0;

		slideX						= gi.width;
	}
	
	/// <summary>
	/// scrollPage is set after LoadRes finishes because LoadRes resets it to 0 through
	/// ShowHelpSlider.
	/// </summary>
	public virtual IEnumerator DugoutHelpSlide ( int page )
	{
		yield return StartCoroutine ( LoadRes () );
		
		startTextTime				= Time.time;
		isSlideIn						= true;
		isSlideOut					= false;
		scrollPage=page;
	}
	
	public virtual void helpTextList(Array list){
		TextLists = list;
	}
	
	/// <summary>
	/// Per-frame input coroutine; it exits at once while hidden, sliding or unloaded, or while
	/// game_info blocks input.
	/// </summary>
	public virtual IEnumerator UpdateSub ()
	{
		if ( !isShow || isSlideIn || isSlideOut || gi.isInputAvail == false || !isLoaded ) yield break;

		// Starts the press effect and slide-out, then waits 0.3 s so they can play before
		// returning to the previous dugout state and unloading the bundle.
		if (Input.GetKeyDown (KeyCode.Escape)) {			//이전
			activeBt			= ACTIVE_BACK;
			effectBt			= ACTIVE_BACK;
			effectStartTime		= Time.time;
			
			isSlideOut			= true;
			startTextTime		= Time.time;
			
			sfx.Play ( play_sound.SFX_TOUCH );
			
			yield return new WaitForSeconds(0.3f);
			
			SendMessage ( "SetBeforeStateDugout" );
			UnloadResources ();
			yield break;
		}
		
		Vector3 mp = (Vector3)gi.GetMousePos ();
		
        if (Input.GetMouseButtonDown(0) && rcBack.Contains(mp))			//이전
        {
			activeBt			= ACTIVE_BACK;
			effectBt			= ACTIVE_BACK;
			effectStartTime		= Time.time;
			
			isSlideOut			= true;
			startTextTime		= Time.time;
			
			sfx.Play ( play_sound.SFX_TOUCH );
			
			yield return new WaitForSeconds(0.3f);
			
			// Unlike the Escape path, this path does not stop here and goes on to UpdateSlide.
			SendMessage ( "SetBeforeStateDugout" );
			UnloadResources ();
        }		
		//종료

		UpdateSlide ();
		
	}
	
	/// <summary>
	/// Works in three stages. While dragging, the view follows the pointer within overscroll
	/// limits. After release, a momentum phase eases out. Then a snap phase eases the position to
	/// the nearest page boundary.
	/// </summary>
	public virtual void UpdateSlide () {
		//스크롤 조작
		if(Input.GetMouseButtonDown(0)) {	//스크린 범위안에서만
			DownPosX = gi.GetMousePos ().x;
			isScrollClickButton=true;
		}
		
		else if(Input.GetMouseButton(0)) {
			if(!isScrollDragFlag) {
				// A drag begins when the pointer is more than 10 px from the press point and
				// inside cursorPosition, whose y is flipped against gi.height; if the view holds
				// all pages, nothing scrolls.
				if(DownPosX-10 > Input.mousePosition.x || DownPosX+10 < Input.mousePosition.x)
					if(gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x+cursorPosition.width && gi.GetMousePos().y < gi.height-cursorPosition.y && gi.GetMousePos().y >= gi.height-(cursorPosition.y+cursorPosition.height)) {
						if(scrollTotal_Length <= scrollView_Length)
							return ;			//페이지보다 슬라이더안의 길이가 크면 리턴
											//스크롤 안의 사이즈를 넘어갔을 경우
						isScrollDragFlag=true;		//스크롤을 누른상황
						// The press point and scroll offset are taken again when the drag starts,
						// so the 10 px threshold does not make the view jump.
						DownPosX = gi.GetMousePos ().x;			//스크롤 누를때 X좌표
						DownScrollPosX = scrollPosition.x;
						
						scrollStartTime = Time.time;	//드래그 시작
					}
			}
		}
		
		
		else if(Input.GetMouseButtonUp(0)) {		//손을 떄었을때
			// Release starts the momentum phase, timed from cursorStartTime; halfStartTime times
			// the snap that follows.
			if(isScrollDragFlag) {
				isScrollDragFlag=false;				//스크롤을 잡은상황 끝.
				isScrollClickButton=false;			//스크롤 잡은 상황이 끝났으니깐 클릭은 할수있게
				isScrollMoveSlide=true;			//손을떄서 손에서 멀어짐에 따른 스크롤

				isScrollhalfSlide=false;			//페이지 반이 넘어갔을때 반동

				cursorStartTime = Time.time;//버튼 스타트
				halfStartTime = Time.time;	//1/2 스타트
			}
		}	
		
		//손을 누른상황.		
		if(isScrollDragFlag) {
			isScrollhalfSlide=false;	//손을계속누르고 있는경우 이 부분을 꺼주어야 한다
			isScrollClickButton=false;
			// Moving left scrolls right: pressed at 300 with scroll 400, a drag to 200 gives 500.
			MoveScrollX=DownScrollPosX-(gi.GetMousePos().x-DownPosX);

			if((gi.GetMousePos().x-DownPosX) > -10 && (gi.GetMousePos().x-DownPosX) < 10)
				isScrollClickButton=true;
			
			// Example with slot width 400, total 5 and view 3: left overscroll stops at -800 and
			// right at 1600. isScrollOutLine is true only from 0 to 800.
			float a=(scrollView_Length-1);
			float b=0;
			
			if(MoveScrollX < -(rcBackSlot.width*a)) {
				MoveScrollX = -(rcBackSlot.width*a);							//드래그 후 맨 앞까지 갔을때 리미트 처리
				isScrollOutLine=false;
			}
			else if(MoveScrollX >= -(rcBackSlot.width*a) && MoveScrollX < b) {
				MoveScrollX=MoveScrollX;
				isScrollOutLine=false;
			}
			else if(MoveScrollX > rcBackSlot.width*(scrollTotal_Length-1)) {
				MoveScrollX = rcBackSlot.width*(scrollTotal_Length-1);			//마지막 스크롤 1/2 남기는 처리 및 기능 처리
				isScrollOutLine=false;
			}
			else if(MoveScrollX <= rcBackSlot.width*(scrollTotal_Length-1) && MoveScrollX > (scrollTotal_Length-scrollView_Length)*rcBackSlot.width) {
				MoveScrollX=MoveScrollX;
				isScrollOutLine=false;
			}
			else {
				isScrollOutLine=true;
			}
			
			scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
			
			moveStartTime = Time.time;
			// How long the drag has lasted; it sets the momentum speed.
			moveTime = moveStartTime - scrollStartTime;
		}
		
		//손을 떄었을 때의 상황
		if(isScrollMoveSlide) 
		{
			// If the scroll ends where the drag began, this returns before the snap phase as well.
			if(MoveScrollX == DownScrollPosX) {	//터치 한 상황 & 스크롤 안에있는 상태
				return ;
			}
			// Only a release inside the normal range carries momentum; in overscroll the push is
			// zero.
			if(isScrollOutLine)	//아웃라인 상태(손을 완전히 놓았을때)
				moveRangeX = MoveScrollX-DownScrollPosX;	//손을 잡고 놓은 X좌표의 차이
			else
				moveRangeX=0;
			
			
			
			// moveTime is capped at 0.9 above 1 s. p is distance over time times 100: a 200 px
			// drag over 0.5 s starts at 4 px per frame and eases to 0.
			if(moveTime > 1) moveTime = 0.9f;
				float p = moveRangeX/((isScrollOutLine)==false?1:moveTime*((isScrollOutLine)==false?1:100));
			
			// Past the right limit the position is clamped to that limit, and p is reduced by it
			// before easing.
			if(scrollPosition.x > rcBackSlot.width*(scrollTotal_Length-scrollView_Length)) {
				scrollPosition.x = rcBackSlot.width*(scrollTotal_Length-scrollView_Length);
				
				if(isScrollOutLine==false)
					p=p-scrollPosition.x;//값을 축소시킨다
				//그리고 Lerp를 처리
				
				float outValueMove = Mathf.Lerp( p, 0, (Time.time-cursorStartTime)*2);
				
				scrollPosition.x = scrollPosition.x + outValueMove;
				if(outValueMove==0) {
					cursorStartTime = ((-1));
					isScrollMoveSlide=false;		//이 상황이 끝났을때에만 1/2넘기는 상황이 시작됨
					isScrollhalfSlide=true;		//스크롤뷰 정렬을 위한 맞춰주기
				}
			} else {
				float outValueMove = Mathf.Lerp( p, 0, (Time.time-cursorStartTime)*2);
				scrollPosition.x = scrollPosition.x + outValueMove;
				if(outValueMove==0) {
					cursorStartTime = ((-1));
					isScrollMoveSlide=false;		//이 상황이 끝났을때에만 1/2넘기는 상황이 시작됨
					isScrollhalfSlide=true;		//스크롤뷰 정렬을 위한 맞춰주기
				}
			}
		}
		
		//조건 처리
		if(isScrollhalfSlide) {			//50% 과 아닌것
			// The remainder past the last boundary picks the direction. With width 400, x 1050
			// leaves 250, so x eases on to 1200; x 950 leaves 150 and eases back to 800. A
			// negative x gives a negative remainder and takes the second branch.
			float outValueHalfSlideOne = scrollPosition.x%rcBackSlot.width;
			
			if(outValueHalfSlideOne >= rcBackSlot.width/2)	{
				// Each frame adds a growing fraction of what is left. The phase ends when t
				// reaches 1, 20 s after release, or at once when the remainder is 0.
				float valueOne = Mathf.Lerp(0, rcBackSlot.width - outValueHalfSlideOne, (Time.time-halfStartTime)*0.05f);
				
				scrollPosition.x = scrollPosition.x + valueOne;
				if(valueOne == rcBackSlot.width-outValueHalfSlideOne) {
						halfStartTime = ((-1));
					isScrollhalfSlide = false;
				}
			}
			else if(outValueHalfSlideOne < rcBackSlot.width/2) {
				float valueTwo = Mathf.Lerp(0, outValueHalfSlideOne, (Time.time-halfStartTime)*0.05f);
				
				scrollPosition.x = scrollPosition.x - valueTwo;
				if(valueTwo == outValueHalfSlideOne) {
					halfStartTime = ((-1));
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws nothing until the help is shown and loaded.
	/// </summary>
	public virtual void DrawGUI () {
		if( !isShow || isLoaded==false ) return;
			
		if ( isSlideIn ) {
			// slideX lerps from its current value, so the panel slows as it arrives, while the
			// scroll runs from 0 to the start page over 1/3 s; slide-in ends only when both land
			// exactly.
			slideX			= (int)Mathf.Lerp ( slideX, rcBG.x, ( Time.time - startTextTime ) * 2 );
			scrollPosition.x = Mathf.Lerp(0,(int)(rcBackSlot.width*scrollPage),(Time.time-startTextTime)*3);
			
			if(slideX == (int)rcBG.x&&scrollPosition.x == (int)(rcBackSlot.width*scrollPage)) 
			{
				isSlideIn=false;
			}
		} else if ( isSlideOut ) {
			// Slide-out targets 10 px past the right edge.
			slideX			= (int)Mathf.Lerp ( slideX, gi.width+10, ( Time.time - startTextTime ) * 2 );
			if(slideX == gi.width+10) 
			{
				isSlideOut=false;
			}
		} else
			slideX			= (int)rcBG.x;
		
		int y = 0;
		//back
		GUI.DrawTexture ( new Rect ( 0, y, rcBG_top.width, rcBG_top.height ), btBG_top );
		GUI.skin = scrollSkin;
		// The scroll area sits below the header, at 1.2 times its height.
		DrawScroll (slideX+0, rcBG_top.height*1.2f, gi.width, rcBG.height);
		
		GUI.DrawTexture ( new Rect ( slideX+rcTitle.x, rcTitle.y, rcTitle.width, rcTitle.height ), btTitle );

		int netc = activeBt == ACTIVE_BACK ? 1 : 0;
		GUI.DrawTexture ( new Rect ( slideX+rcBack.x, rcBack.y, rcBack.width, rcBack.height ), btBack[netc] );
		if(effectBt == ACTIVE_BACK) {
			// Centred on the button, the effect grows from 1x to 3x and fades out over 1/8 s; when
			// the scale reaches 3, both button states reset.
			float inEffectScale = Mathf.Lerp ( 1, 3, ( Time.time - effectStartTime ) * 8 );
			float outEffectAlpha = Mathf.Lerp ( 1, 0, ( Time.time - effectStartTime ) * 8 );
			
	        Color c = GUI.color;
	        c.a = outEffectAlpha;
	        GUI.color = c;
	        GUI.DrawTexture ( new Rect ( rcBack.x-(rcBack.width*inEffectScale-rcBack.width)/2, rcBack.y-(rcBack.height*inEffectScale-rcBack.height)/2, rcBack.width*inEffectScale, rcBack.height*inEffectScale ), btBack[2] );
	        // Alpha goes back to 1 so later GUI drawing is not faded.
	        Color co = GUI.color;
	        co.a = 1;
	        GUI.color = co;
	        
	        if(inEffectScale == 3) {
				effectBt				= ACTIVE_NONE;
				activeBt				= ACTIVE_NONE;
				effectStartTime			= - 1;
	        }
		}
	}
	
	/// <summary>
	/// Stores the drawn area for UpdateSlide's hit test, then widens the content to cover any
	/// overscroll so the scroll view keeps the offset set by UpdateSlide.
	/// </summary>
	public virtual void DrawScroll (float x, float y, float w, float h) {
		cursorPosition = new Rect ( x, y, w, h );
		// minMove is the left overscroll (0 when none), and maxMove is all pages plus any right
		// overscroll.
		float minMove = scrollPosition.x>=0?0:scrollPosition.x;
		float maxMove = scrollPosition.x<=(rcBackSlot.width*(scrollTotal_Length-scrollView_Length))?(rcBackSlot.width*scrollTotal_Length):scrollPosition.x-(rcBackSlot.width*(scrollTotal_Length-scrollView_Length))+(rcBackSlot.width*scrollTotal_Length);
		// The content is padded on each side by half the screen margin, (gi.width - rcBG.width)/2.
		scrollPosition = GUI.BeginScrollView ( cursorPosition, scrollPosition, new Rect ( minMove-(gi.width-rcBG.width)/2, 0, maxMove+(gi.width-rcBG.width), rcBackSlot.height));
	
		for(int i=0;i<scrollTotal_Length;i++) {
			// Only pages near the view are drawn: with width 400, scroll 800 and view 3, pages 1
			// to 4 pass.
			if(scrollPosition.x-(rcBackSlot.width*i) >= -(rcBackSlot.width*(scrollView_Length+0.2f)) && scrollPosition.x-(rcBackSlot.width*i) < (rcBackSlot.width*1.2f)) {
			GUI.DrawTexture(new Rect(rcBackSlot.width*i, 0, rcBackSlot.width, rcBackSlot.height), btBG);
			GUI.Label(new Rect(rcBackSlot.width*i+rcBackSlot.width*0.91f, rcBackSlot.height*0.05f, 40, 30 ), "("+(i+1)+"/"+scrollTotal_Length+")", nameSt );
				// Pages past index 4 get only the background and counter.
				switch(i) {	
					case 0: DrawHelpPage_0(); break;
					case 1: DrawHelpPage_1(); break;
					case 2: DrawHelpPage_2(); break;
					case 3: DrawHelpPage_3(); break;
					case 4: DrawHelpPage_4(); break;
				}
			}
		}
		GUI.EndScrollView ();
	}

	public virtual void DrawHelpPage_0() {
		x = rcBackSlot.width*0;
		
		startText=0;
		// Page 0 reads entry 0 as its header.
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.05f, rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f ), "" +TextLists[startText], nameLSt );
		
		GUI.DrawTexture ( new Rect ( x+rcBackSlot.width*0.15f, rcBackSlot.height*0.2f, rcPage0.width, rcPage0.height), btPage[0] );
	}

	public virtual void DrawHelpPage_1() {
		float x = rcBackSlot.width*1;
		
		startText=1;
		// Page 1 reads entry 1 as its header and entry 2 as its body.
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.05f, rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f ), "" +TextLists[startText], nameLSt );

		GUI.Label ( new Rect ( x+rcBackSlot.width*0.1f, rcBackSlot.height*0.2f, rcBackSlot.width*0.8f, rcBackSlot.height*0.5f ), "" +TextLists[startText+1], nameSt );

		GUI.DrawTexture ( new Rect ( x+rcBackSlot.width*0.1f, rcBackSlot.height*0.3f, rcPage1.width, rcPage1.height), btPage[1] );
	}
	
	public virtual void DrawHelpPage_2() {	
		x = rcBackSlot.width*2;
		
		startText=3;
		// Page 2 reads entries 3 to 5.
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.05f, rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f ), "" +TextLists[startText], nameLSt );

		GUI.DrawTexture ( new Rect ( x+rcBackSlot.width*0.1f, rcBackSlot.height*0.3f, rcPage2.width, rcPage2.height), btPage[2] );

		GUI.Label ( new Rect ( x+rcBackSlot.width*0.3f, rcBackSlot.height*0.2f, rcBackSlot.width*0.6f, rcBackSlot.height*0.5f ), "" +TextLists[startText+1], nameSt );
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.3f, rcBackSlot.height*0.3f, rcBackSlot.width*0.6f, rcBackSlot.height*0.5f ), "" +TextLists[startText+2], nameSt );
	}	

	public virtual void DrawHelpPage_3() {
		float x = rcBackSlot.width*3;
		
		startText=6;
		// Page 3 reads entry 6 only.
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.05f, rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f ), "" +TextLists[startText], nameLSt );
		
		GUI.DrawTexture ( new Rect ( x+rcBackSlot.width*0.1f, rcBackSlot.height*0.2f, rcPage3.width, rcPage3.height), btPage[3] );
	}	

	public virtual void DrawHelpPage_4() {
		x = rcBackSlot.width*4;
		
		// Page 4 reads entries 13, 14 and 20 to 22, with entry 20 in gold.
		startText=13;
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.05f, rcBackSlot.height*0.05f, rcBackSlot.width, rcBackSlot.height*0.5f ), "" +TextLists[startText], nameLSt );
		GUI.DrawTexture ( new Rect ( x+rcBackSlot.width*0.1f, rcBackSlot.height*0.2f, rcPage4.width, rcPage4.height), btPage[4] );
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.3f, rcBackSlot.height*0.3f, rcBackSlot.width*0.6f, rcBackSlot.height*0.5f ), "" +TextLists[startText+1], nameSt );
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.3f, rcBackSlot.height*0.5f, rcBackSlot.width*0.6f, rcBackSlot.height*0.5f ), "" +TextLists[startText+7], nameSt_y );
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.3f, rcBackSlot.height*0.58f, rcBackSlot.width*0.6f, rcBackSlot.height*0.5f ), "" +TextLists[startText+8], nameSt );
		GUI.Label ( new Rect ( x+rcBackSlot.width*0.3f, rcBackSlot.height*0.68f, rcBackSlot.width*0.6f, rcBackSlot.height*0.5f ), "" +TextLists[startText+9], nameSt );
	}	

	/// <summary>
	/// The font is set on GUI.skin's Box style, and the width comes from scrollSkin's Box style;
	/// these are the same style while GUI.skin is scrollSkin, as DrawGUI sets it.
	/// </summary>
	public virtual float TextWidth(string text, Font font) {
		GUI.skin.GetStyle("Box").font = font;
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;	
	}
}
