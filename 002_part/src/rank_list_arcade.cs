/*
 * Shows an arcade ranking screen with Unity's immediate-mode GUI. LoadRes loads textures and works
 * out screen rects, and ShowListArcade builds the text styles and starts a short loading delay.
 * ExtractRanking copies the rows of gi.listRanking into string caches, adding one row every 0.1 s.
 * DrawGUI shows entry 0 as a header and the remaining entries in a seven-row scroll view, then
 * draws flashing highlight cursors. Update passes mouse drags to UpdateSlide, which moves the
 * shared scrollPosition with clamping, inertia and snapping to row boundaries. LoadRes must run
 * before the other methods, because they all read gi and the rects it sets.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rank_list_arcade: MonoBehaviour {
	/// <summary>
	/// gi and fl are found by object name in LoadRes and ShowListArcade. Nearly every method reads
	/// gi, so it must be set first.
	/// </summary>
	private game_info	gi;
	private font_list	fl;
	private play_sound	sfx;
	
	private Texture2D[]	btSideNation;
	private Texture2D	btContenc;
	private Texture2D[] btRival;
	private Texture2D	btScrollLine;
	private Texture2D	btHonorBg;
	private Texture2D[]	btHonor;
	private Texture2D	btEvent;
	private Texture2D	btEventMy;
	private Texture2D	btTenten;
	
	private Rect		rcBG;
	/// <summary>
	/// rcBackSlot.height is the height of one list row. Every row offset, scroll limit and snap
	/// distance below is a multiple of it.
	/// </summary>
	private Rect		rcBackSlot;
	private Rect		rcSideNation;
	private Rect		rcRival;
	private Rect		rcScrollLine;
	private Rect		rcEvent; 
	private Rect		rcHonor;
	private Rect		rcTenten;
	
	/// <summary>
	/// Each start time holds the Time.time value that a Mathf.Lerp animation measures its progress
	/// from. Mathf.Lerp clamps t to 0..1, so each animation stops exactly on its end value.
	/// </summary>
	private float		effectStartTime;		
	/// <summary>
	/// cursorStartTime times the inertia after release, halfStartTime times the snap, and
	/// scrollStartTime up to scrollStartTime_1 measures how long the drag lasted (moveTime).
	/// </summary>
	private float		cursorStartTime;
	private float		scrollStartTime;
	private float		scrollStartTime_1;
	private float		halfStartTime;
	private float		autoStartTime;
	
	private float 		scale;
	private float		startTime;
	private bool		isShow;
	private bool		isSlideIn;
	private bool		isSlideOut;
	/// <summary>
	/// slideX is the horizontal origin that DrawGUI passes to DrawScrollView. It moves toward
	/// rcBG.x on slide-in and toward gi.width on slide-out.
	/// </summary>
	private int			slideX;
	private bool		isKeyBlock;
	/// <summary>
	/// num3, listNum and subNum are the flattened honor data built by SetupWorldHonorIconList.
	/// Entry i owns the slots from subNum[i] up to, but not including, subNum[i+1].
	/// </summary>
	public	int[]		num3;
	public	int			listAdd;
	public	int[]		listNum;
	public	int[]		subNum;
	
	private GUIStyle	nameSSt;
	private GUIStyle	numSt;
	private GUIStyle	numLSt;
	private GUIStyle	nameSt;
	private GUIStyle	nameSt_title_16;
	private GUIStyle	nameSt_title_19;
	private GUIStyle	nameLSt;
	private GUIStyle	nameLSt_16;
	private GUIStyle	nameLSt_24;
	private GUIStyle	homerunSt;
	private Texture2D	nationFlag;
	
	
	private string		callTitle;
	private int			win, lose, exp, gold;
	private Color		color=new Color(0.286f, 0.286f, 0.286f);
	private float		rivalNum;
	private Vector2		scrollPosition = Vector2.zero;

	/// <summary>
	/// cursorPosition is the scroll view rect from the last DrawScrollView call. UpdateSlide tests
	/// whether a drag starts inside it.
	/// </summary>
	private Rect		cursorPosition;
	private bool		faceClick;
	
	//// list scroll 변수
	private Vector2		ScrollPos = Vector2.zero;
	/// <summary>
	/// Despite the X in their names, DownPosX, DownScrollPosX and MoveScrollX hold vertical values:
	/// mouse y and scrollPosition.y.
	/// </summary>
	private float		DownPosX, DownScrollPosX;
	private float		moveRangeX, moveTime; 
	private float		MoveScrollX;
	private bool		isScrollDragFlag = false;
	private bool		isScrollClickButton = false;
	private bool		isScrollMoveSlide = false;
	private bool		isScrollhalfSlide = false;
	private bool		isScrollSelectCharSlide = false;
	private float		myCharNum = 10;
	/// <summary>
	/// scrollTotal_Length counts the rows ExtractRanking has revealed so far. The draw loops and
	/// scroll limits use it rather than the full list length.
	/// </summary>
	private int		scrollTotal_Length = 0;
	/// <summary>
	/// scrollView_Length is the number of rows visible at once. The scroll view is this many rows
	/// tall.
	/// </summary>
	private int		scrollView_Length = 7;
	/// <summary>
	/// isScrollOutLine is set during a drag, and release inertia uses it to choose between two
	/// speed formulas.
	/// </summary>
	private bool		isScrollOutLine;

	public	static int ACTIVE_RIVAL;
	/// <summary>
	/// DrawRivalEffect only draws while effectBt equals ACTIVE_RIVAL, and it resets effectBt to
	/// ACTIVE_NONE when the animation ends.
	/// </summary>
	private int			activeBt = ACTIVE_NONE;
	private int			effectBt = ACTIVE_NONE;
	private float		loopStartTime;
	private bool 		isLoading;
	private float 		eventTime;
	private float 		randTime;
	private float 		sp, ap;
	/// <summary>
	/// delay is the length of the DrawEventCursor step cycle. ShowListArcade sets it to 100.
	/// </summary>
	private int 		delay;
	
	/// <summary>
	/// userRank is the index that DrawRankView passed for the current user's row, or -1 if that row
	/// has not been drawn since ExtractRanking reset it.
	/// </summary>
	private int 		userRank = -1;
	/// <summary>
	/// scrollList is the row count that ExtractRanking scrolls toward while it reveals rows.
	/// </summary>
	private int 		scrollList;
	
	public	static int ACTIVE_NONE	= -1;
	private	float		topMenuHeight;
	
	/// <summary>
	/// There is one cached string per gi.listRanking entry, at the same index, filled by
	/// ExtractRanking so that drawing does no formatting.
	/// </summary>
	private string[]	rankDP;
	private	string[]	rankName;
	private	string[]	rankRanking;
	private string[]	rankTitle;
	
	/// <summary>
	/// Event_y is the step counter of the sweeping cursor in DrawEventCursor. It wraps to 0 after
	/// reaching delay.
	/// </summary>
	private int			Event_y;
	/// <summary>
	/// isEvent is true while the reveal phase runs. DrawCursor clears it once every row is
	/// revealed, and that enables DrawEventCursor in DrawGUI.
	/// </summary>
	private bool		isEvent;
	
	/// <summary>
	/// Loads the textures, then builds rects from their sizes, so the loads must come first. The
	/// sizes are scaled by gi.GetScale() or by the screen height.
	/// </summary>
	public void LoadRes( AssetBundle ab ) {
		sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		
		btSideNation	= new Texture2D[2];
		btSideNation[0]	= ab.Load("Rank_Btn_WorldRank_no", typeof(Texture2D)) as Texture2D;
		btSideNation[1]	= ab.Load("Rank_Btn_WorldRank_pr", typeof(Texture2D)) as Texture2D;
		
		btRival			= new Texture2D[2];
		btRival[0]		= ab.Load("Rank_Btn_Rival_no", typeof(Texture2D)) as Texture2D;
		btRival[1]		= ab.Load("Rank_Btn_Rival_pr", typeof(Texture2D)) as Texture2D;
		
		btScrollLine	= ab.Load("Rank_Bg_Line1", typeof(Texture2D)) as Texture2D;
		btHonorBg		= ab.Load("honor_bg", typeof(Texture2D)) as Texture2D;
		
		btEvent			= Resources.Load("gui/white", typeof(Texture2D)) as Texture2D;
		btEventMy		= ab.Load("Rank_ArcadeRank_Top_r", typeof(Texture2D)) as Texture2D;
		
		btTenten		= Resources.Load("gui/Rank_tenten", typeof(Texture2D)) as Texture2D;
		
		scale = gi.GetScale();
		// For example, gi.height 480 gives spriteScale 0.6, so a 100-pixel-wide texture is drawn
		// 60 pixels wide.
		float  spriteScale = gi.height/800f; 
		
		print ("scale ==  " + scale);
		
		rcBG			= new Rect( 0, 0, gi.width, gi.height );
		// With gi.height 480, a row is 480*0.078 = 37.44 pixels high, and the list top sits at
		// 216.
		rcBackSlot		= new Rect( rcBG.x + rcBG.width * 0.01f, rcBG.y + rcBG.height * 0.45f, gi.width * 0.78f, rcBG.height * 0.078f);
		rcRival			= new Rect( rcBG.x + rcBG.width * 0.717f, rcBackSlot.y, btRival[0].width * scale, btRival[0].height * scale);
		rcScrollLine	= new Rect( rcBG.x + rcBG.width * 0.03f, rcBG.y + rcBG.height * 0.5f, btScrollLine.width * scale, (int)(btScrollLine.height * scale) );
		
		rcSideNation	= new Rect( gi.width * 0.8f, rcBG.y + gi.height * 0.67f, btSideNation[0].width * scale, btSideNation[0].height * scale );
		
		rcHonor			= new Rect( 0, 0, btHonorBg.width * scale, btHonorBg.height * scale );
		// rcEvent has its origin at 0,0 because it is drawn inside the scroll view, where
		// coordinates are relative to the content.
		rcEvent			= new Rect( 0, 0, rcBackSlot.width, rcBackSlot.height);
		
		// Centers the texture horizontally in the row slot: x = slot x + (slot width - texture
		// width) / 2.
		rcTenten		= new Rect( rcBackSlot.x + (rcBackSlot.width-btTenten.width*spriteScale)*0.5f, rcBackSlot.y*0.03f, btTenten.width*spriteScale , btTenten.height*spriteScale);
		
		callTitle	= " Special One";
		// The integer form of Random.Range excludes the maximum, so win and lose fall in 0..999.
		win		= Random.Range(0, 1000);
		lose	= Random.Range(0, 1000);
		exp		= Random.Range(0, 1000000);
		gold	= Random.Range(0, 1000000);	
	}
	
	public void SetTopMenu( float idx ) { topMenuHeight = idx; }
	public void LoadTexture2D( Texture2D[] ab ) { btHonor = ab; }
	
	/// <summary>
	/// This coroutine needs gi from LoadRes. It builds every GUIStyle and arms the loading delay,
	/// then stamps loopStartTime after 0.2 s. DrawGUI measures its roughly 2-second loading fade
	/// from that stamp.
	/// </summary>
	public IEnumerator ShowListArcade() {
		fl = GameObject.Find("GameInfo").GetComponent<font_list>();
		
		nameSSt 				= new GUIStyle();
		nameSSt.alignment 		= TextAnchor.LowerCenter;			
		nameSSt.normal.textColor	= new Color(0.286f, 0.286f, 0.286f);
		// Screens taller than 320 pixels get the larger font of each pair. The same test is used
		// for every style below.
		nameSSt.font			= ( gi.height > 320 ) ? fl.font16 : fl.font10;
		
		numSt					= new GUIStyle();
		numSt.alignment 		= TextAnchor.LowerCenter;			
		numSt.normal.textColor		= new Color(0.286f, 0.286f, 0.286f);
		numSt.font				= ( gi.height > 320 ) ? fl.font24 : fl.font12;
		
		numLSt					= new GUIStyle();
		numLSt.alignment		= TextAnchor.LowerCenter;
		numLSt.normal.textColor		= new Color(0.921f, 0.172f, 0.196f);
		numLSt.font				= ( gi.height > 320 ) ? fl.font48 : fl.font16;
		
		nameSt 					= new GUIStyle();
		nameSt.alignment 		= TextAnchor.LowerLeft;			
		nameSt.normal.textColor	= new Color(0.85f, 0.85f, 0.85f);
		nameSt.font					= ( gi.height > 320 ) ? fl.font24 : fl.font16;
		
		nameSt_title_16					= new GUIStyle();
		nameSt_title_16.alignment			= TextAnchor.LowerCenter;
		nameSt_title_16.normal.textColor	= new Color(0.85f, 0.85f, 0.85f);
		nameSt_title_16.font				= ( gi.height > 320 ) ? fl.font16 : fl.font10;
		
		nameSt_title_19					= new GUIStyle();
		nameSt_title_19.alignment			= TextAnchor.LowerCenter;
		nameSt_title_19.normal.textColor	= new Color(0.85f, 0.85f, 0.85f);
		nameSt_title_19.font				= ( gi.height > 320 ) ? fl.han19 : fl.han12;
		
		nameLSt					= new GUIStyle();
		nameLSt.alignment		= TextAnchor.LowerLeft;			
		nameLSt.normal.textColor	= new Color(1.0f, 0.730f, 0.0f);
		nameLSt.font				= ( gi.height > 320 ) ? fl.font24 : fl.font16;
		
		nameLSt_16					= new GUIStyle();
		nameLSt_16.alignment		= TextAnchor.LowerLeft;			
		nameLSt_16.normal.textColor	= new Color(1.0f, 0.730f, 0.0f);
		nameLSt_16.font				= ( gi.height > 320 ) ? fl.font16 : fl.font10;
		
		nameLSt_24					= new GUIStyle();
		nameLSt_24.alignment		= TextAnchor.LowerLeft;			
		nameLSt_24.normal.textColor	= new Color(1.0f, 0.730f, 0.0f);
		nameLSt_24.font				= ( gi.height > 320 ) ? fl.font24 : fl.font16;
		
		homerunSt 					= new GUIStyle();
		homerunSt.alignment			= TextAnchor.LowerLeft;			
		homerunSt.normal.textColor	= new Color(0.05f, 0.443f, 0.529f) ;
		homerunSt.font				= ( gi.height > 320 ) ? fl.font16 :fl.font10;
		
		// isLoading makes DrawGUI draw nothing until the loading fade ends. isEvent puts the
		// cursors back in the reveal phase.
		isLoading = true;
		isEvent = true ;
		scrollTotal_Length = 0;
		delay = 100;
		
		yield return new WaitForSeconds( 0.2f );
		loopStartTime	= Time.time;
	}
	

	/// <summary>
	/// Packs each entry's non-zero honor values into num3, and their honor slot indexes (0-5) into
	/// listNum. For example, honors [0,5,0,3,0,0] and [1,0,0,0,0,0] give num3=[5,3,1],
	/// listNum=[1,3,0] and subNum=[0,2,3]. Each entry's honor array must hold at least six values,
	/// and no entry may be null.
	/// </summary>
	public void SetupWorldHonorIconList(int idx) {	//facility honor rank data
		
		// 6*idx is the most slots possible, reached when every honor is non-zero. The slots past
		// listAdd stay zero.
		num3	= new int[6*idx];
		listNum	= new int[6*idx];
		subNum	= new int[idx+1];
		listAdd	= 0;	
		for (int i = 0; i < idx; i++){
			subNum[i] = listAdd;
			for (int j = 0; j < 6; j++){
				if (gi.listRanking[i].honor[j] > 0){
					num3[listAdd] = gi.listRanking[i].honor[j];
					listNum[listAdd] = j;						
					listAdd++;			//리스트 갯수		
				}
			}
			// subNum has idx+1 elements, so subNum[i+1] is always valid as the end of entry i.
			// With idx 0 it holds a single 0.
			subNum[i+1] = listAdd;
		}
	}
		
	/// <summary>
	/// Coroutine that rebuilds the caches and reveals the rows one at a time, 0.1 s apart. Drawing
	/// and dragging use scrollTotal_Length as the live row count.
	/// </summary>
	public IEnumerator ExtractRanking() {
		// With no list it only logs and ends. isShow stays unchanged, and DrawGUI shows the
		// empty-ranking label.
		if ( gi.listRanking == null ) Debug.Log("ExtractRanking null");
		else{
			SetupWorldHonorIconList(gi.listRanking.Length);//honor
			
			rankDP = null;
			rankName = null;
			rankRanking = null;
			rankTitle = null;
			
			rankDP		 = new string[ gi.listRanking.Length ];
			rankName 	 = new string[ gi.listRanking.Length ];
			rankRanking  = new string[ gi.listRanking.Length ];
			rankTitle  	 = new string[ gi.listRanking.Length ];
			
			// Clearing isShow stops Update from handling drags while rows are still arriving.
			isShow		= false;
			scrollList	= 0;
			userRank	= -1;
			scrollTotal_Length = 0;			
		
			// The loop tests gi.listRanking against null again on every pass, because the list can
			// change during a yield.
			while ( gi.listRanking != null && scrollTotal_Length < gi.listRanking.Length){
				scrollTotal_Length++;
				rankDP[scrollTotal_Length-1]		= game_info.Num2Comma3(gi.listRanking[scrollTotal_Length-1].dp);
				rankName[scrollTotal_Length-1]		= gi.listRanking[scrollTotal_Length-1].name;
				rankRanking[scrollTotal_Length-1]	= "" + gi.listRanking[scrollTotal_Length-1].ranking;
				rankTitle[scrollTotal_Length-1]		= gi.listRanking[scrollTotal_Length-1].homerun;
		
				// After DrawRankView has found the user's row, the auto-scroll target follows new
				// rows only while they are fewer than five rows past it, so the user's row stays
				// in view.
				if(userRank != -1) { 
					if( scrollTotal_Length-userRank < scrollView_Length-2) scrollList = scrollTotal_Length;
				} 
				else scrollList = scrollTotal_Length;
				// Once more than seven rows exist, the newest target row is kept at the bottom.
				// For example, scrollList 10 with 37.44-pixel rows gives scrollPosition.y =
				// 37.44*3 = 112.32.
				if( scrollTotal_Length > scrollView_Length )
					if( userRank == -1 || userRank > scrollView_Length/2 ) scrollPosition.y = rcBackSlot.height * (scrollList-scrollView_Length);
				// When the last row is added, isShow enables dragging.
				if( scrollTotal_Length >= gi.listRanking.Length ) isShow = true;
				// Resetting eventTime restarts the DrawCursor flash for the row just added.
				eventTime = Time.time;
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	
	/// <summary>
	/// Drag handling starts only after ExtractRanking has revealed every row.
	/// </summary>
	public void Update () {
		if( !isShow ) return;
		UpdateSlide();		
	}
	
		
	/// <summary>
	/// Turns mouse input into scrollPosition.y in three phases: direct drag, then inertia after
	/// release, then a snap to the nearest row boundary. The flags hand each phase to the next.
	/// </summary>
	public void UpdateSlide(){ //rcScrollView Update

		if ( Input.GetMouseButtonDown(0) ) {
			// Only the y position at press is recorded. A drag does not start until the pointer
			// moves.
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
		} 
		else if ( Input.GetMouseButton(0) ) {
			// A drag starts once the pointer has moved more than 10 pixels vertically inside
			// cursorPosition, leaving out its right 50 pixels.
			if( !isScrollDragFlag )
				if( DownPosX-10 > Input.mousePosition.y || DownPosX+10 < Input.mousePosition.y )
					if ( gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x+cursorPosition.width-50
							&& gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y+cursorPosition.height ) {
						// Lists that fit in the view, seven rows or fewer, cannot be dragged.
						if( scrollTotal_Length <= scrollView_Length ) return;
						
						isScrollDragFlag	= true;
						// The base is taken again at drag start, so the 10-pixel threshold does
						// not make the list jump.
						DownPosX			= Input.mousePosition.y;
						DownScrollPosX		= scrollPosition.y;
						scrollStartTime		= Time.time;				
					}
		} 
		else if ( Input.GetMouseButtonUp(0) ){	
			// A release only starts inertia when a drag was active. A simple click changes no
			// scroll state.
			if( isScrollDragFlag ) {
				isScrollDragFlag	 = false;
				isScrollClickButton  = false;
				isScrollMoveSlide	 = true;
				
				isScrollhalfSlide	 = false;
				cursorStartTime		 = Time.time;
				halfStartTime		 = Time.time;
			}
		}
		
		if( isScrollDragFlag ) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// Moving the mouse up by d pixels adds d to the scroll y, because Input.mousePosition
			// y grows upward.
			MoveScrollX = DownScrollPosX+(Input.mousePosition.y-DownPosX);
			
			
//	Controll	
			float checkScrollX1	= scrollView_Length-1; 
//	좌 ..					
			if( MoveScrollX < -(rcBackSlot.height*checkScrollX1) )  { 
				// With N rows of height h, the drag may overshoot by up to 6h above 0, and by up
				// to (N-1)h at the bottom. Values past either limit are clamped.
				MoveScrollX 		= -(rcBackSlot.height*(checkScrollX1));
				isScrollOutLine	 	=	false;
			}
			else if( MoveScrollX >= -(rcBackSlot.height*checkScrollX1) && MoveScrollX < 0) {
				MoveScrollX 		= MoveScrollX;
				isScrollOutLine	 	=	false;
			}
//	우 ..
			else if( MoveScrollX > rcBackSlot.height*(scrollTotal_Length-1) )  {
				// Both overshoot bands, and the clamped values, leave isScrollOutLine false. Only
				// positions from 0 to (N-7)h inclusive reach the final else and set it true.
				MoveScrollX 		= 	rcBackSlot.height*(scrollTotal_Length-1) ;
				isScrollOutLine	 	=	false;
			}
			else if( MoveScrollX <= rcBackSlot.height*(scrollTotal_Length-1) && MoveScrollX > (scrollTotal_Length-scrollView_Length)*rcBackSlot.height) {
				MoveScrollX 		= MoveScrollX;
				isScrollOutLine	 	=	false;
			}
//	끝
			
			else isScrollOutLine = true;
			
			// For example, N=20 and h=40: below -240 clamps, -240 up to 0 stays, above 760 clamps,
			// 520 to 760 stays, and 0 to 520 sets isScrollOutLine.
			scrollPosition = new Vector2( scrollPosition.x, MoveScrollX );
			scrollStartTime_1 = Time.time;
			// moveTime is how long the drag has lasted so far. Inertia divides by it.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}	

		// Inertia: every frame adds a per-frame step that Mathf.Lerp shrinks to 0 over 0.5 s after
		// release.
		if ( isScrollMoveSlide ) {
			// When the drag ended where it began, the whole method returns, so the snap phase
			// below is skipped as well.
			if( MoveScrollX == DownScrollPosX ) 
				return;
			
			// In the normal range the fling distance is the drag delta. In the overshoot bands it
			// is the absolute position.
			if( isScrollOutLine )	moveRangeX	= MoveScrollX - DownScrollPosX;
			else					moveRangeX	= MoveScrollX;
			// Caps moveTime so that slow drags still give some speed.
			if (moveTime > 1 ) 		moveTime = 0.9f;
			
			float numSpeed;
			// In the normal range, a 180-pixel drag over 0.5 s gives 180/(0.5*100) = 3.6 pixels
			// per frame, fading to 0. In an overshoot band the speed is the raw MoveScrollX.
			numSpeed = moveRangeX/((!isScrollOutLine ? 1 : moveTime)*(!isScrollOutLine ? 1 : 100));
			
			// Past the bottom limit, the position is pinned to (N-7)h every frame. For an
			// overshoot, the step becomes the overshoot size, so the list springs back as the step
			// shrinks.
			if( scrollPosition.y > rcBackSlot.height *(scrollTotal_Length-scrollView_Length) ) {
				scrollPosition.y = rcBackSlot.height *(scrollTotal_Length-scrollView_Length) ;
				if( !isScrollOutLine) numSpeed -= scrollPosition.y;
				// (Time.time - cursorStartTime)*2 reaches 1 after 0.5 s, when the step becomes
				// exactly 0.
				float	Lsetval = Mathf.Lerp( numSpeed, 0, (Time.time - cursorStartTime)*2);
				scrollPosition.y += Lsetval;
				// When the step reaches 0, inertia ends and snapping begins. halfStartTime has
				// been counting since release.
				if(Lsetval == 0){
					cursorStartTime 	 = -1;
					isScrollMoveSlide	 = false;
					isScrollhalfSlide	 = true;
				}
			}
			else {
					float Lsetval1 = Mathf.Lerp( numSpeed, 0, (Time.time - cursorStartTime)*2);
					scrollPosition.y += Lsetval1;
					if(Lsetval1 == 0){
						cursorStartTime 	 = -1;
						isScrollMoveSlide	 = false;
						isScrollhalfSlide	 = true;
					}
			}			
		}
				
		// Snap: moves toward the nearer row boundary. Each frame adds a growing fraction of the
		// remaining distance.
		if( isScrollhalfSlide ) {
			// For example, h=40 and y=130 gives ss=10, which is below 20, so y moves back toward
			// 120. ss=30 would move y forward toward 160.
			float ss = scrollPosition.y % rcBackSlot.height;
			if ( ss >= rcBackSlot.height/2) {
				float Lsetval2 = Mathf.Lerp( 0, rcBackSlot.height - ss, (Time.time - halfStartTime)*0.3f);
				scrollPosition.y += Lsetval2;
				// The Lerp returns the full remainder only when (Time.time - halfStartTime)*0.3
				// reaches 1, about 3.3 s after release.
				if(Lsetval2 == rcBackSlot.height - ss ){
					halfStartTime	 	 = -1;
					isScrollhalfSlide	 = false;
				}
			}
			else if( ss < rcBackSlot.height/2 ) {
			
				float Lsetval3 = Mathf.Lerp( 0, ss, (Time.time - halfStartTime)*0.3f);
				scrollPosition.y -= Lsetval3;
				if(Lsetval3 == ss ){
					halfStartTime	 	 = -1;
					isScrollhalfSlide	 = false;
				}
			}
		}
	}		
	
	/// <summary>
	/// Resets the animation timers, puts the scroll at the top and restarts the reveal-phase
	/// cursor.
	/// </summary>
	public void ShowRankListArcade () {
		effectStartTime	= 0;
		cursorStartTime	= 0;
		scrollStartTime	= 0;
		slideX			= gi.width;
		
		scrollPosition.y = 0;
		isEvent = true ;
	}
	
	/// <summary>
	/// Starts the slide-out from the resting position. DrawGUI then eases slideX toward gi.width.
	/// </summary>
	public void  HideRankListWorld() {
		startTime	= Time.time;
		isSlideOut	= true;
		slideX		= (int)rcBG.x;
	}
	
	/// <summary>
	/// Draws the whole screen in a fixed order: slide offset, loading delay, empty state, header,
	/// scroll list, cursors. It makes GUI calls, so it must run during a GUI event.
	/// </summary>
	public void DrawGUI () {
		if( isSlideIn ) {
			// Each frame lerps from the current slideX, which gives an easing motion. The flag
			// clears when slideX rounds to the target.
			slideX	= (int)Mathf.Lerp( slideX, rcBG.x, (Time.time - startTime)*2.0f );
			if ( slideX == (int)rcBG.x )
				isSlideIn = false;
		}
		else if ( isSlideOut ) {
			// Slide-out uses a factor of 3 against 2 for slide-in, so it finishes sooner.
			slideX	= (int)Mathf.Lerp( slideX, gi.width, (Time.time - startTime)*3.0f );
			if( slideX == gi.width ) 
				isSlideOut = false;
		}
		else slideX = (int)rcBG.x;
		
		// Nothing is drawn until the Lerp reaches 0.5, which is 2 s after loopStartTime. That
		// moment is stamped again, and the empty-label cycle starts from it.
		if( isLoading ) {
			float  loopFade	= Mathf.Lerp( 0.0f, 0.5f, (Time.time - loopStartTime) * 0.5f );
			if( loopFade == 0.5f ) {
				loopStartTime	= Time.time;
				isLoading = false;
			}
			else return;
		}
		
		// With no ranking, a fading empty-ranking label loops every two seconds. Nothing else is
		// drawn in that case.
		if( gi.listRanking==null || gi.listRanking[0]==null ){   // Section(섹션)이 없을때
			float  loading	 = Mathf.Lerp( 0.0f, 1.5f, (Time.time - loopStartTime) * 0.5f );
			float  loopLoading = Mathf.Lerp( 0.5f, 0.0f, (Time.time - loopStartTime) * 0.5f );
			Color  c = GUI.color;
				 c.a = loopLoading;
			GUI.color  = c;
		    GUI.Label( new Rect(rcBG.x + gi.width*0.3f,	 gi.height * 0.5f, gi.width*0.8f,	gi.height*0.2f), gi.GetText(gi.TXT_EMPTY_RANKING), nameLSt );
			
			// The alpha is set back to 1 so that later GUI draws are not faded.
			Color  d = GUI.color;
				 d.a = 1.0f;
			GUI.color = d;
			
			if( loading == 1.5f ) loopStartTime = Time.time;
			return;
		}
		// The header needs entry 0 and its cached strings, so ExtractRanking must have run on a
		// non-null list.
		DrawContencView();		
		// The view is seven rows tall and offset by slideX, so the list moves with the slide
		// animations.
		DrawScrollView(slideX + rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
		
		// The sweeping cursor replaces the reveal flash once DrawCursor has cleared isEvent.
		if(!isEvent)DrawEventCursor();
		DrawRivalEffect();
	}

	/// <summary>
	/// Draws entry 0 as a large header: rank, flag, three honor slots, title, name and DP value.
	/// </summary>
	public void  DrawContencView() {
		GUI.Label( new Rect(rcBG.x + gi.width*0.02f,	gi.height*0.31f,	gi.width*0.1f,	gi.height*0.1f),		"#"+rankRanking[0], numLSt);
		GUI.DrawTexture( new Rect(rcBG.x + gi.width*0.13f,	gi.height*0.34f,	rcHonor.width,	rcHonor.height), gi.GetNationFlagIcon( gi.listRanking[0].nation ));

		int _idx = 0;
		// k = subNum[1] - subNum[0] is entry 0's honor count. If k is more than 2, the first three
		// icons are drawn. If k is 2 or 1, the icons are drawn and empty backgrounds fill the
		// remaining slots. If k is 0, three backgrounds are drawn.
		if( (subNum[_idx+1] - subNum[_idx]) > 2 ){
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*0, gi.height*0.34f,	rcHonor.width,	rcHonor.height), 
				gi.GetHonorIcon(listNum[subNum[_idx]+0], num3[subNum[_idx]+0]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*1, gi.height*0.34f,	rcHonor.width,	rcHonor.height), 
				gi.GetHonorIcon(listNum[subNum[_idx]+1], num3[subNum[_idx]+1]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*2, gi.height*0.34f,	rcHonor.width,	rcHonor.height), 
				gi.GetHonorIcon(listNum[subNum[_idx]+2], num3[subNum[_idx]+2]) );
		}	
		else if( (subNum[_idx+1] - subNum[_idx]) == 2 ){
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*0, gi.height*0.34f,	rcHonor.width,	rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]], num3[subNum[_idx]]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*1, gi.height*0.34f,	rcHonor.width,	rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]+1], num3[subNum[_idx]+1]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*2, gi.height*0.34f,	rcHonor.width,	rcHonor.height), btHonorBg );
		}
		else if( (subNum[_idx+1] - subNum[_idx]) == 1 ){
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*0, gi.height*0.34f,	rcHonor.width,	rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]], num3[subNum[_idx]]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*1, gi.height*0.34f,	rcHonor.width,	rcHonor.height), btHonorBg );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*2, gi.height*0.34f,	rcHonor.width,	rcHonor.height), btHonorBg );
		}
        else{
			for(int j=0; j < 3; j++)
				GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.18f+(rcHonor.width+gi.width*0.001f)*j,	gi.height*0.34f,	rcHonor.width,	rcHonor.height), btHonorBg );
		}
		
		GUI.Label( new Rect(rcBG.x + gi.width*0.33f,		gi.height*0.31f,	gi.width*0.5f,	gi.height*0.05f), 	rankTitle[0], nameSt);
		GUIContent content = new GUIContent(rankName[0]);
		Vector2 contentsize = numLSt.CalcSize(content);
		// numLSt is shared with the red rank label. It is turned gold only for a name that fits
		// 40% of the width, then set back to red; a longer name uses nameSt instead.
		numLSt.normal.textColor	= new Color(1.0f, 0.730f, 0.0f);
		GUI.Label( new Rect(rcBG.x + gi.width*0.41f,	gi.height*0.31f,	gi.width*0.4f,	gi.height*0.1f), 	rankName[0], (contentsize.x<=gi.width*0.4f)?numLSt:nameSt);
		numLSt.normal.textColor	= new Color(0.921f, 0.172f, 0.196f);
		GUI.Label( new Rect(rcBG.x + gi.width*0.33f,	gi.height*0.32f,	gi.width*0.5f,	gi.height*0.1f),	rankDP[0], nameLSt);
	}
	
	/// <summary>
	/// Draws one list row at content y = height for entry idx. It does nothing if idx is past the
	/// list or the entry is null.
	/// </summary>
	public void  DrawRankView( float height, float idx ) {
		if( idx >= gi.listRanking.Length || gi.listRanking[(int)idx]==null )
			return;
		// DrawScrollView passes i+1 for slots 0-8 and i for slots after 9, so idx1 maps back to
		// the slot. For example, slot 3 gets idx 4, and the highlight goes at 3*h.
		float  idx1 = idx<=9 ? idx-1 : idx;
		
		// Finding the current user's name records userRank, which ExtractRanking reads to stop
		// auto-scrolling, and draws a 40%-alpha highlight behind the row.
		if( gi.curUser.name == gi.listRanking[(int)idx].name ) {
			userRank = (int)idx;
			Color  c = GUI.color;
				 c.a = 0.4f;
			GUI.color  = c;
			GUI.DrawTexture( new Rect(rcEvent.x,		rcEvent.y+rcBackSlot.height*idx1,	rcEvent.width,	rcEvent.height), btEventMy );
			
			Color  d = GUI.color;
				 d.a = 1.0f;
			GUI.color = d;
		}
		int  rank = gi.listRanking[(int)idx].ranking;
		// Changing the font on nameSSt persists, so once any rank above 10000 is drawn, every
		// later nameSSt label uses the smaller font.
		if(rank>10000) nameSSt.font = ( gi.height > 320 ) ? fl.font12 : fl.han9;

		// Ranks up to 1000 use numSt. Higher ranks use nameSSt, and ranks above 10000 also move
		// slightly left.
		GUI.Label( new Rect(rcBG.x - ((rank<=10000) ? 0 : gi.width*0.005f), 	gi.height*0.01f +height,	gi.width*0.07f,	gi.height*0.05f), rankRanking[(int)idx], (rank<=1000) ? numSt : nameSSt);
		
		GUI.DrawTexture( new Rect(rcBG.x + gi.width*0.06f,	gi.height*0.008f +height,	rcHonor.width,	rcHonor.height), gi.GetNationFlagIcon(gi.listRanking[(int)idx].nation) );
		DrawHonor(height, (int)idx);
		// The title, name and DP columns each use the larger style when the measured text fits the
		// column (23%, 28% or 21% of the slot width), and the smaller style otherwise.
		if( nameSt_title_19.CalcSize(new GUIContent(rankTitle[(int)idx])).x <= rcBackSlot.width*0.23f )
			GUI.Label( new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*3,	gi.height*0.015f +height,	rcBackSlot.width*0.23f, 	gi.height*0.04f), rankTitle[(int)idx], nameSt_title_19);
		else 
			GUI.Label( new Rect(rcBG.x + gi.width*0.105f +(rcHonor.width+gi.width*0.001f)*3,	gi.height*0.015f +height,	rcBackSlot.width*0.23f, 	gi.height*0.04f), rankTitle[(int)idx], nameSt_title_16);
		
		if( nameLSt_24.CalcSize(new GUIContent(rankName[(int)idx])).x <= rcBackSlot.width*0.28f )
			GUI.Label( new Rect(rcBG.x + gi.width*0.4f, 	gi.height*0.015f +height,	rcBackSlot.width*0.28f, 	gi.height*0.05f), rankName[(int)idx],nameLSt_24);
		else 
			GUI.Label( new Rect(rcBG.x + gi.width*0.4f, 	gi.height*0.015f +height,	rcBackSlot.width*0.28f, 	gi.height*0.05f), rankName[(int)idx],nameLSt_16);
		string  num = rankDP[(int)idx];
		if( nameLSt_24.CalcSize(new GUIContent(num)).x <= rcBackSlot.width*0.21f )
			GUI.Label( new Rect(rcBG.x + gi.width*0.61f, 	gi.height*0.015f +height,	rcBackSlot.width*0.21f,	gi.height*0.05f), num, nameLSt_24);
		else 
			GUI.Label( new Rect(rcBG.x + gi.width*0.61f, 	gi.height*0.015f +height,	rcBackSlot.width*0.21f,	gi.height*0.05f), num, nameLSt_16);
		
		// Separator line along the bottom of the row.
		GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.01f, gi.height*0.076f+height, rcBackSlot.width, rcScrollLine.height), btScrollLine );

	}
	
	/// <summary>
	/// Same honor-slot rule as the header, at row height and starting at 10.5% of the width. idx+1
	/// must be a valid subNum index, which holds for any list index.
	/// </summary>
	public void DrawHonor( float height, int idx ) {
		int _idx = idx;
		
		if( (subNum[_idx+1] - subNum[_idx]) > 2 ){
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*0, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]+0], num3[subNum[_idx]+0]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*1, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]+1], num3[subNum[_idx]+1]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*2, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]+2], num3[subNum[_idx]+2]) );
		}
		else if( (subNum[_idx+1] - subNum[_idx]) == 2 ){
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*0, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]], num3[subNum[_idx]]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*1, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]+1], num3[subNum[_idx]+1]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*2, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), btHonorBg );
		}
		else if( (subNum[_idx+1] - subNum[_idx]) == 1 ){
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*0, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[_idx]], num3[subNum[_idx]]) );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*1, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), btHonorBg );
			GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*2, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), btHonorBg );
		}
        else{
			for( int i=0; i < 3; i++)
				GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.105f+(rcHonor.width+gi.width*0.001f)*i, gi.height*0.006f+height,	rcHonor.width, rcHonor.height), btHonorBg );
			
		}
	}
	
	/// <summary>
	/// Draws the spacer texture at a row offset, with a separator. The idx parameter is not read.
	/// </summary>
	public void DrawRankBlank(float height, float idx) {
		GUI.DrawTexture( new Rect(rcTenten.x, rcTenten.y + height, rcTenten.width, rcTenten.height), btTenten);
		GUI.DrawTexture( new Rect(rcBG.x+gi.width*0.01f, gi.height*0.077f+height, rcBackSlot.width, rcScrollLine.height), btScrollLine );
	}
	
	public void DrawRankBlank_1(float height, float idx) {
		GUI.DrawTexture( new Rect(rcTenten.x, rcTenten.y + height, rcTenten.width, rcTenten.height), btTenten);
	}
	
	/// <summary>
	/// Opens the scroll view at the given screen rect and draws only the rows near the viewport.
	/// </summary>
	public void DrawScrollView( float x, float y, float w, float h ) {
		if(gi.listRanking==null)return;
		
		cursorPosition = new Rect(x, y, w, h);
		// The content rect stretches to cover the current position during overshoot. For example,
		// N=20, h=40, y=800 (limit 520): sV2 = 800 - 520 + 800 = 1080. A negative y moves the
		// content top up to y.
		float sV1 = scrollPosition.y>=0 		?								0	: 	scrollPosition.y;
		float sV2 = scrollPosition.y<= rcBackSlot.height* (scrollTotal_Length-scrollView_Length) 		? 	rcBackSlot.height*scrollTotal_Length : scrollPosition.y - rcBackSlot.height* (scrollTotal_Length-scrollView_Length) + rcBackSlot.height*scrollTotal_Length;
		scrollPosition = GUI.BeginScrollView( cursorPosition, scrollPosition, new Rect(0, sV1, rcBackSlot.width, sV2) );
		
		// DrawCursor runs inside the scroll view, so rcEvent is placed in content coordinates.
		DrawCursor(); 

		// Only slots 0 to N-2 are drawn. The last slot is left for the spacer texture while rows
		// are still arriving.
		for( int i=0; i<scrollTotal_Length-1; i++ ) {
			// A slot is skipped when it is more than seven rows below the top edge or two or more
			// rows above it. For example, y=400 and h=40 draw slots 9 to 17.
			if( scrollPosition.y-rcBackSlot.height*i < -rcBackSlot.height*scrollView_Length ||
				scrollPosition.y-rcBackSlot.height*i >= rcBackSlot.height*2 )
				continue;

			// Lists longer than 14 entries show entries 1-9 in slots 0-8, a spacer in slot 9, and
			// entry i in slot i after that.
			if( gi.listRanking.Length > scrollView_Length*2 ) {
				if( i > 9 ) {
					DrawRankView( rcBackSlot.height*i, i );
					if( scrollList != scrollTotal_Length-1){
						DrawRankBlank_1( rcBackSlot.height*(scrollTotal_Length-1), (scrollTotal_Length-1) );
					}
				}
				else if( i == 9 ) DrawRankBlank( rcBackSlot.height*i, i+1 );
				else DrawRankView( rcBackSlot.height*i, i+1 );
			}
			else {
				// Shorter lists show entry i+1 in slot i, because entry 0 is already the header.
				DrawRankView( rcBackSlot.height*i, i+1 );
				
				if( scrollList != scrollTotal_Length-1) {
					DrawRankBlank_1( rcBackSlot.height*(scrollTotal_Length-1), (scrollTotal_Length-1) );	
				
				}
				else if( gi.listRanking.Length == scrollTotal_Length-1 && userRank == -1 ) {
				
					DrawRankBlank_1( rcBackSlot.height*(scrollTotal_Length-1), (scrollTotal_Length-1) );
				}
			}
		}
		
		GUI.EndScrollView();
	}

	/// <summary>
	/// Draws a copy of the rival button that grows from 1x to 3x while fading from alpha 1 to 0
	/// over 1/8 s, centered on the button.
	/// </summary>
	public void DrawRivalEffect() {
		if( effectBt==ACTIVE_RIVAL ) {
	    	float  setval = Mathf.Lerp( 1, 3, (Time.time - effectStartTime)*8);
			float  fadeVal = Mathf.Lerp( 1, 0, (Time.time - effectStartTime)*8 );
			Color  changeColor = GUI.color;
				 changeColor.a = fadeVal;
	    	GUI.color  = changeColor;
	
	   		// The reset happens before the draw, so the final, transparent frame is still drawn
	   		// once.
	   		if (setval == 3) {
	   			effectStartTime = -1;
	   			effectBt = ACTIVE_NONE;
	   		}
	    	
	    	// Subtracting (w*setval - w)/2 keeps the growing rect centered. The y offset follows
	    	// scrollPosition and rivalNum rows, so the effect tracks its row.
	    	GUI.DrawTexture( new Rect( rcRival.x-(rcRival.width*setval-rcRival.width)/2,
	    							rcRival.y-( rcRival.height*setval-rcRival.height )/2-scrollPosition.y+rcBackSlot.height*rivalNum,
	    							rcRival.width*setval,
	    							rcRival.height*setval ),
	    						btRival[1] );
	    	
	    	
			Color  changeColor1 = GUI.color;
				 changeColor1.a = 1;
	    	GUI.color  = changeColor1;
		}
	}
	
	/// <summary>
	/// Flashes a highlight on the newest revealed row. When the flash ends after the last row, it
	/// hands over to DrawEventCursor.
	/// </summary>
	public void DrawCursor() {
		bool bw = true;
	 	// cc goes from 0.1 to 2 in 1/8 s. The alpha rises with cc up to 1, then falls as 2-cc back
	 	// to 0.
	 	float cc = Mathf.Lerp( 0.1f, 2, (Time.time - eventTime)*8 );
		float fadeOut;
	    	if(cc < 1) {	
		    fadeOut	= cc;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeOut);
		} else {
		    fadeOut	= 2 - cc;
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeOut);	
		}
		
		// The flash appears only while fewer than seven rows are shown and rows are still being
		// added.
		if(scrollTotal_Length<scrollView_Length && scrollTotal_Length!=gi.listRanking.Length)
			GUI.DrawTexture( new Rect(rcEvent.x, rcEvent.y + rcBackSlot.height*(scrollTotal_Length-1), rcEvent.width, rcEvent.height), btEvent );
			
		Color  changeColor = GUI.color;
			 changeColor.a = 1.0f;
		GUI.color = changeColor;
		
		// eventTime = -1 keeps cc clamped at 2 until ExtractRanking stamps a new eventTime.
		if(cc == 2) {
			cc = 0.1f;
			eventTime = -1;
			
			// bw is always true, so this fires once, the first time the flash ends after every row
			// is revealed and isEvent is still set.
			if( scrollTotal_Length == gi.listRanking.Length && isEvent == bw ) {
				randTime = Time.time;
				
				Event_y = 0;
				isEvent = false;
			}
		}
 
	}
	
	/// <summary>
	/// A sweeping highlight drawn in screen coordinates, outside the scroll view. It advances one
	/// step every 1/8 s and restarts both fades at each step.
	/// </summary>
	public void DrawEventCursor() {
		sp = Mathf.Lerp( 1, 10, (Time.time - randTime)*8 );
		ap = Mathf.Lerp( 0.1f, 2, (Time.time - randTime)*4  );
		
		// The alpha climbs to 0.5 while ap < 1, then falls as 1 - ap/2.
		if(ap< 1) {	
		    float fadeIn	= ap/2;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeIn);
		} else {
		    float fadeOut	= 1.0f-ap/2;
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeOut);	
		}
		
		// With delay 100, Event_y 93-99 draw at slot Event_y-92, which is slots 1-7. So most of
		// each cycle is a pause between sweeps.
		if( Event_y > delay-(scrollView_Length+1) && Event_y < delay )
			GUI.DrawTexture( new Rect(rcBackSlot.x , rcBackSlot.y + rcBackSlot.height*(Event_y-(delay-(scrollView_Length+1))), rcEvent.width, rcEvent.height), btEvent );
		
		Color  changeColor = GUI.color;
			 changeColor.a = 1.0f;
		GUI.color = changeColor;
		
		// sp reaches 10 exactly when 1/8 s has passed. Then the step advances and wraps after
		// delay.
		if(sp == 10){ 
			randTime = Time.time;
			if( Event_y<delay ) Event_y ++;
			else Event_y = 0;
		}
	}
}
