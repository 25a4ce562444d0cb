/*
 * Draws and drives a vertically scrolling lobby list of users, in either recommend or rival mode.
 * LoadRes must run before ShowLobbyUserListPanel, which lays out rectangles from the loaded
 * textures and triggers the first server requests. Update then re-requests both lists every
 * REFRESH_INTERVAL seconds. Replies arrive through SetUserList, whose isSubRival flag decides
 * which array they fill. UpdateSlide turns mouse drags into scrollPosition.y with inertia and row
 * snapping, while DrawGUI renders rows from userList and routes clicks through SendMessage to the
 * invite, rival-add and rival-message handlers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_lobby_user_list_panel : MonoBehaviour
{

	
	/// <summary>
	/// Skin assigned to GUI.skin before the list is drawn; LoadRes replaces any inspector value
	/// with the skin_rank resource.
	/// </summary>
	public GUISkin scrollSkin;
	
	private game_info      gi;
	private play_sound     sfx;
	private NetAdaptor     net;
	private font_list      fl;
	
	private Texture2D    bg;
	private Texture2D    btBackSlot;
	private Texture2D[]  btSlot;
	private Texture2D[]  btRecommend;
	private Texture2D[]  btRivalList;
	private Texture2D    btHonorBg;
	private Texture2D[]  btHonor;
	private Texture2D[]  btRivalAdd;
	private Texture2D[]  btAction;
	
	private Rect    rcBG;
	private Rect    rcBackSlot;
	private Rect    rcSlot;
	private Rect    rcRecommend;
	private Rect    rcRivalList;
	private Rect    rcHonor;
	private Rect    rcRivalAdd;
	private Rect    rcAction;
	
	
	/// <summary>
	/// Time.time stamps for inertia decay, drag start, row snapping, both refresh timers and the
	/// rival-add effect. -1 marks a finished animation, or for the refresh timers makes the next
	/// check pass once Time.time is at least 4.
	/// </summary>
	private float cursorStartTime     = 0;
	private float scrollStartTime     = 0;
	private float scrollStartTime_1   = 0;
	private float halfStartTime       = 0;
	private float lastRefreshTime     = 0;
	private float effectStartTime     = 0;
	private float sublastRefreshTime  = 0;

	/// <summary>
	/// Layout multipliers read from gi in LoadRes: scale sizes the row slot, and scale_sub sizes
	/// the rival-add and indicator icons.
	/// </summary>
	private float scale;
	private float scale_sub;
	
	private float startTime;
	private bool  isShow=false;
	private bool  isSlideIn;	
	private bool  isSlideOut;
	private int   slideX;
	/// <summary>
	/// isKeyBlock stops Update entirely (no refresh, no drag) until IsKeyBlockFalse; isPopBlock
	/// stops further invite clicks until IsPopBlockFalse or the next Show.
	/// </summary>
	private bool  isKeyBlock=false;
	private bool  isPopBlock=false;

	//----------------------------
	
	private GUIStyle nameSt_12;
	private GUIStyle nameSt_19;
	private GUIStyle homerunSt_12;
	private GUIStyle homerunSt_16;
	//----------------------------
	
	
	private Vector2 scrollPosition     = Vector2.zero;
	/// <summary>
	/// Screen rect of the scroll view from the last DrawScrollView call, used by UpdateSlide as the
	/// drag hit area.
	/// </summary>
	private Rect    cursorPosition;
	private Vector2 btEvent            = Vector2.zero;
	private bool    faceClick          = false;

	private Vector2 ScrollPos          = Vector2.zero; 
	/// <summary>
	/// Despite the X names these hold vertical values: mouse y at press or drag start,
	/// scrollPosition.y at drag start, the inertia amount, the drag duration and the dragged target
	/// offset.
	/// </summary>
	private float DownPosX;
	private float DownScrollPosX;
	private float moveRangeX;
	private float moveTime;
	private float MoveScrollX;
	
	/// <summary>
	/// Scroll phase flags: drag in progress, inertia, snap-to-row, and whether the drag ended
	/// inside the normal range from 0 to the last full page, which picks the inertia formula in
	/// slide.
	/// </summary>
	private bool  isScrollDragFlag;
	private bool  isScrollClickButton;
	private bool  isScrollMoveSlide;
	private bool  isScrollhalfSlide;
	private bool  isScrollOutLine;	
	
	// 스크롤 갯수
	private int scrollView_Length = 6;
	/// <summary>
	/// scrollView_Length is the number of visible rows; ScrollTotal_Length is how many rows the
	/// draw and hit-test loops visit, and follows userList.Length.
	/// </summary>
	private int ScrollTotal_Length = 14;
	private int REFRESH_INTERVAL = 5;
	/// <summary>
	/// Row pressed on mouse down, or -1; read on mouse up to send an invite.
	/// </summary>
	private int selected = -1;
	
	private bool isRivalMode=false;

	/// <summary>
	/// Values for effectBt; only ACTIVE_RIVALADD starts an animation in DrawRivalEffect.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_RIVALLIST=1;
	public static int ACTIVE_RECOMMED=0;
	public static int ACTIVE_RIVALADD=2;
	
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	
	private LobbyUserListInfo[] userList;
	private LobbyUserListInfo[] userRivalList;
	/// <summary>
	/// When true, the next SetUserList call stores the rival list instead of the displayed list.
	/// </summary>
	private bool                isSubRival      = false;
	/// <summary>
	/// Per-row flag by userList index: 1 means the user is already a rival or was just added, which
	/// hides the add button.
	/// </summary>
	private int[]               RivalNum        = new int[20];
	private bool[]				isLongTitle		= new bool[10];


	/// <summary>
	/// Finds the SFX, GameInfo and Network objects by name, so they must exist first; row textures
	/// come from the bundle, icons and skin from Resources, and every later method assumes these
	/// are set.
	/// </summary>
	public virtual void LoadRes( AssetBundle ab )
	{
		sfx      = (play_sound)	GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi       = (game_info)	GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		fl       = (font_list)	GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		net      = (NetAdaptor)	GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		
		scale=gi.GetScale();
		scale_sub=gi.GetResourcesScale();
		
		btBackSlot = (Texture2D)ab.Load("Sub_Lobby_List_01",typeof(Texture2D));
		btSlot       = new Texture2D[2];
		btSlot[0]    = (Texture2D)ab.Load("Sub_Lobby_List_02",typeof(Texture2D));
		btSlot[1]    = (Texture2D)ab.Load("Sub_Lobby_List_03",typeof(Texture2D));		
		btHonorBg    = (Texture2D)ab.Load("honor_bg",typeof(Texture2D));

		scrollSkin = Resources.Load("skin_rank", typeof(GUISkin)) as GUISkin;
		
		btRivalAdd    = new Texture2D[2];
		btRivalAdd[0] = Resources.Load("gui/Rank_Btn_Rival_no", typeof(Texture2D))  as Texture2D;
		btRivalAdd[1] = Resources.Load("gui/Rank_Btn_Rival_pr", typeof(Texture2D))  as Texture2D;

		btAction    = new Texture2D[3];
		btAction[0] = Resources.Load("gui/lobby_indicator_off", typeof(Texture2D))  as Texture2D;
		btAction[1] = Resources.Load("gui/lobby_indicator_on", typeof(Texture2D))  as Texture2D;
		btAction[2] = Resources.Load("gui/lobby_indicator_ready", typeof(Texture2D))  as Texture2D;

		
		nameSt_12 = new GUIStyle();
		nameSt_12.alignment=TextAnchor.MiddleCenter;
		nameSt_12.normal.textColor=new Color(1,1,1);
		// Each style is one of a small and large pair: when gi.height exceeds 320 both step up a
		// size, and drawing falls back to the small one when text is too wide.
		nameSt_12.font = (gi.height>320)? fl.font12:fl.font10;
		
		nameSt_19 = new GUIStyle();
		nameSt_19.alignment=TextAnchor.MiddleCenter;
		nameSt_19.normal.textColor=new Color(1,1,1);
		nameSt_19.font = (gi.height>320)? fl.font16:fl.font12;
		
		homerunSt_12 = new GUIStyle();
		homerunSt_12.alignment=TextAnchor.MiddleCenter;
		homerunSt_12.normal.textColor=new Color(0.509f,0.862f,1);
		homerunSt_12.font = (gi.height>320)? fl.font12:fl.font10;
		
		homerunSt_16 = new GUIStyle();
		homerunSt_16.alignment=TextAnchor.MiddleCenter;
		homerunSt_16.normal.textColor=new Color(0.509f,0.862f,1);
		homerunSt_16.font = (gi.height>320)? fl.font16:fl.font10;
	}	
	
	
	/// <summary>
	/// Resets timers and flags, lays out rectangles relative to rc, then clears both lists and
	/// requests fresh ones; isSubRival starts true outside rival mode, so the first reply received
	/// is stored as the rival list.
	/// </summary>
	public virtual void ShowLobbyUserListPanel( Rect rc, bool rivalMode )
	{
		startTime = Time.time;
		isShow    = true;

		isRivalMode    = rivalMode;
		isSubRival     = !isRivalMode;
		cursorStartTime     = 0;
		scrollStartTime     = 0;
		scrollView_Length   = 6;
		// -1 lets the refresh calls below pass their interval check; e.g. at Time.time 30 the gap
		// is 31, which is not under 5.
		lastRefreshTime     = -1;
		sublastRefreshTime  = -1;
		effectStartTime     = 0;
		isPopBlock          = false;

		rcBG          = rc;
		// The slot top is offset by 17% of the panel width; slot size is the texture size times
		// scale, truncated to whole pixels.
		rcBackSlot    = new Rect(rcBG.x+(rcBG.width*0.05f),rcBG.y+(rcBG.width*0.17f),
		                         (int)(btBackSlot.width*scale), (int)(btBackSlot.height*scale));
		
		rcHonor          = new Rect((int)(0),(int)(0),gi.GetHonorSize().x, gi.GetHonorSize().y);
		
		// The add button sits 1.3 scaled widths in from the slot's right edge and is drawn at 90%
		// size; rcAction shares the same anchor.
		rcRivalAdd    = new Rect(rcBackSlot.x+rcBackSlot.width-(btRivalAdd[0].width*1.3f*scale_sub),rcBackSlot.y,
		                         btRivalAdd[0].width*scale_sub*0.9f, btRivalAdd[0].height*scale_sub*0.9f);
		
		rcAction    = new Rect(rcBackSlot.x+rcBackSlot.width-(btRivalAdd[0].width*1.3f*scale_sub),rcBackSlot.y,
		                         btAction[0].width*scale_sub, btAction[0].height*scale_sub);
		
		
		// The rival request goes first so its reply fills userRivalList, letting CheckRivalList
		// match the main list against it.
		ClearUserList();
		RefreshUserListRival();
		RefreshUserList();
		
		
	}	
	
	public virtual void HideLobbyUserListPanel()
	{
		isShow  = false;
	}
	
	public virtual void ClearUserList()
	{
		userList = null;
		userRivalList = null;
		// Zeroed so the draw and hit-test loops run no rows until a new list arrives.
		ScrollTotal_Length = 0;
	}
	
	public virtual void ResetScrollPosion()
	{
		scrollPosition.y = 0;
	}
	
	public virtual void SetUserList( LobbyUserListInfo[] ul )
	{
		// Replies are routed by isSubRival alone: the list after a rival request is stored as
		// rivals, clearing the flag and selected; any other list becomes the visible list, sets
		// the row count and recomputes rival flags.
		if( isSubRival ){
			userRivalList = ul;
			selected = -1;
			isSubRival = false;
		}else{
			userList      = ul;
			if( userList == null    ) ScrollTotal_Length = 0;
			else	ScrollTotal_Length = userList.Length;
			
			CheckRivalList();
		}
		
	}
	
	
	public virtual void CheckRivalList()
	{
		// Resets all 20 flags; then, outside rival mode with both lists present, marks each
		// userList index whose sn matches any rival's sn. In rival mode every flag stays 0.
		for( int i=0; i<RivalNum.Length; ++i )
			RivalNum[i] = 0;
		
		if(  !isRivalMode           &&
		     userRivalList != null &&
		     userList      != null  ){
			
			for( int j=0; j<userRivalList.Length; ++j ){
				for( int i=0; i<userList.Length; ++i ){
					if( userRivalList[j].sn == userList[i].sn )
						RivalNum[i] = 1;
				}
			}
		}
		
	}
	
	
	public virtual void IsPopBlockFalse()
	{
		isPopBlock = false;
	}
	
	public virtual void IsKeyBlockTrue()
	{
		isKeyBlock = true;
	}

	public virtual void IsKeyBlockFalse()
	{
		isKeyBlock = false;
	}
	
// "update" function
	
	public virtual void Update()
	{
		// Each frame, while shown and not key-blocked, lets both refresh timers decide whether to
		// send, then processes input and scrolling.
		if( !isShow     ) return;
		if( isKeyBlock  ) return;

		RefreshUserListRival();
		RefreshUserList();
		UpdateSlide();
	}
	
	public virtual void RefreshUserList()
	{
		// At most one request per REFRESH_INTERVAL seconds; the stamp advances even when the send
		// is skipped offline or during a wait dialog, so the next try waits a full interval.
		if( ( Time.time-lastRefreshTime ) < REFRESH_INTERVAL ) return;
		
		if( gi.isOnline && !gi.isRequestWaitDlg  ){
			// In rival mode the displayed list is itself the rival list, so both timers send the
			// same request.
			if( isRivalMode )  net.SendGetMatchUpUserListRival();
			else               net.SendGetMatchUpUserListRecommend();
		}
		
		lastRefreshTime = Time.time;
	}
	
	public virtual void RefreshUserListRival()
	{	
		
		if( ( Time.time - sublastRefreshTime ) < REFRESH_INTERVAL ) return;
		
		if( gi.isOnline && !gi.isRequestWaitDlg  ){
			// Set before sending so SetUserList diverts the matching reply to userRivalList.
			isSubRival = true;
			net.SendGetMatchUpUserListRival();
		}
		sublastRefreshTime = Time.time;
		
	}
	
	public virtual void UpdateSlide()
	{
		// Press records the row under the pointer; holding past a 10 pixel vertical move inside
		// the list starts a drag; release starts inertia or, for a plain tap in recommend mode,
		// invites the pressed user.
		if( Input.GetMouseButtonDown(0) ) {
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
			selected = GetItemIdxByMousePos();
		}else if( Input.GetMouseButton(0) )	{	
			if( !isScrollDragFlag )
				if( (DownPosX - 10 > Input.mousePosition.y) || (DownPosX + 10 < Input.mousePosition.y) )
					if (gi.GetMousePos().x >= cursorPosition.x)
						if (gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
							if (gi.GetMousePos().y > cursorPosition.y)
								if (gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height){
									
									// Lists that fit in the visible rows never drag; this return
									// also skips slide for the frame.
									if( ScrollTotal_Length <= scrollView_Length ) return;
									
									isScrollDragFlag = true;
									// The drag origin is rebased to the current pointer so the 10
									// pixel threshold causes no jump.
									DownPosX = Input.mousePosition.y;
									DownScrollPosX   = scrollPosition.y;
									scrollStartTime = Time.time;
								}
		}else if( Input.GetMouseButtonUp(0) ){
			if( isScrollDragFlag ){
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}else if( selected>=0 && !isPopBlock && !isRivalMode ){
				sfx.Play( play_sound.SFX_TICK_02 );
				isPopBlock = true;
				isKeyBlock = true;
				SendMessage( "OnClickedInvite", userList[selected] );
			}
			
			selected = -1; 
		}

		
		slide( );
	}
	
	
	
	public virtual void slide()
	{
		if( isScrollDragFlag )	{
			
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// Input.mousePosition y grows upward, so dragging up 40 pixels raises the scroll
			// offset by 40.
			MoveScrollX = (DownScrollPosX+(Input.mousePosition.y-DownPosX));
			
			// Drag range runs from minus (visible rows - 1) rows to (total rows - 1) rows. With 50
			// pixel rows, 6 visible and 14 total that is -250 to 650; isScrollOutLine is set only
			// for 0 to 400.
			float MaxEnd =(scrollView_Length-1);
			
			float MinEnd = 0;
			
			if( MoveScrollX < (-(rcBackSlot.height*MaxEnd)) ){
				MoveScrollX = (-(rcBackSlot.height*MaxEnd));
				isScrollOutLine = false;
			}else if( (MoveScrollX >= (-(rcBackSlot.height*MaxEnd))) && MoveScrollX < 0  ){
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else if( MoveScrollX > (rcBackSlot.height*(ScrollTotal_Length-1)) )	{
				MoveScrollX = (rcBackSlot.height*(ScrollTotal_Length-1));
				isScrollOutLine = false;
			}else if( (MoveScrollX <= (rcBackSlot.height*(ScrollTotal_Length-1))) 
					&& (MoveScrollX > (ScrollTotal_Length-scrollView_Length)*rcBackSlot.height) ){
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else{
				isScrollOutLine = true;
			}
			
			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);
			
			scrollStartTime_1 = Time.time;
			// The drag duration, used to turn drag distance into a flick speed.
			moveTime = scrollStartTime_1-scrollStartTime;
		}
		
		if( isScrollMoveSlide )	{
			
			if( MoveScrollX == DownScrollPosX ) return;
			// In the normal range the step is distance over duration times 100, e.g. 200 pixels in
			// 0.5 s gives 4 per frame; in the overscroll bands the dragged offset itself is used.
			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;
			// Drags longer than a second count as 0.9 s.
			if (moveTime > 1) moveTime = 0.9f;
			float moveThings;
			moveThings = moveRangeX/((isScrollOutLine?moveTime:1)*(isScrollOutLine?100:1));
			
			// Past the last full page the offset is pinned to the maximum, and outside the normal
			// range the step is reduced by that maximum.
			if( scrollPosition.y > ( rcBackSlot.height*(ScrollTotal_Length-scrollView_Length) ) ){
				scrollPosition.y = (rcBackSlot.height*(ScrollTotal_Length-scrollView_Length));
				if (!isScrollOutLine) moveThings -= (scrollPosition.y);
				
				// Lerp decays the per-frame step to exactly 0 after 0.5 s, which ends inertia and
				// starts row snapping.
				float slideTEMP = Mathf.Lerp(moveThings,0,(Time.time-cursorStartTime)*2);
				scrollPosition.y += slideTEMP;
				
				if( slideTEMP == 0 ){
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}else	{
				float slideTEMP = Mathf.Lerp(moveThings,0,(Time.time-cursorStartTime)*2);
				scrollPosition.y += slideTEMP;
				if( slideTEMP == 0 )	{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if( isScrollhalfSlide )	{
			// Snaps to a row boundary: a remainder of at least half a row rounds up, else down;
			// e.g. 50 pixel rows at y 130 leave 30, so it moves toward 150. A negative y gives a
			// negative remainder and takes the second branch.
			float halfTemp = scrollPosition.y%rcBackSlot.height;
			if( halfTemp >= rcBackSlot.height/2 ){
				float moveHalf = Mathf.Lerp(0,(rcBackSlot.height-halfTemp),(Time.time-halfStartTime)*0.3f);
				scrollPosition.y += (moveHalf);
				
				if(  moveHalf == (rcBackSlot.height-halfTemp)	)		{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if( halfTemp <rcBackSlot.height/2 ){ 
				float moveHalf = Mathf.Lerp(0,halfTemp,(Time.time-halfStartTime)*0.3f);
				scrollPosition.y -= moveHalf;
				if( moveHalf == halfTemp){
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
// "draw" logics
	
	public virtual void DrawLobbyView( float width, float height, float idx )
	{
		// Draws one row at local offset (width, height) despite the parameter names: nation flag,
		// three honor slots, title and name; idx is truncated to an index into userList.
		if( userList[(int) idx] == null ) return;
		
		float adj = rcBackSlot.width*0.01f+width;
		GUI.DrawTexture(new Rect(adj,Screen.height*0.009f+height,rcHonor.width,rcHonor.height),gi.GetNationFlagIcon(userList[(int) idx].nation));
		for(var i=0; i<3; i++){
			var rHonor = new Rect(adj+rcBackSlot.width*0.1f+(rcHonor.width+Screen.width*0.001f)*i,rcBackSlot.height*0.1f+height,rcHonor.width,rcHonor.height);
			
			// Slots beyond honorRef's count show the empty honor background; each reference
			// becomes an index into honors to pick the icon.
			if( i<userList[(int) idx].honorRef.length )
			{
				int o = System.Convert.ToInt32(userList[(int) idx].honorRef[i]);
				GUI.DrawTexture(rHonor,gi.GetHonorIcon(o,(int)userList[(int) idx].honors[o]));
			}
			else	
			{
				GUI.DrawTexture( rHonor, btHonorBg );
			}
		}
		
		var title = userList[(int) idx].title;
		// Text wider than its column in the large style uses the small style: 25% of the slot
		// width for the title, 30% for the name.
		if( homerunSt_16.CalcSize(new GUIContent(title)).x > rcBackSlot.width*0.25f )
			GUI.Label( new Rect(adj+rcBackSlot.width*0.1f+(rcHonor.width+Screen.width*0.001f)*3,rcBackSlot.height*0.01f+height,rcBackSlot.width*0.25f,rcBackSlot.height),title,homerunSt_12 );
		else
			GUI.Label( new Rect(adj+rcBackSlot.width*0.1f+(rcHonor.width+Screen.width*0.001f)*3,rcBackSlot.height*0.01f+height,rcBackSlot.width*0.25f,rcBackSlot.height),title,homerunSt_16 );
		
		var name = userList[(int) idx].name;
		if( nameSt_19.CalcSize(new GUIContent(name)).x > rcBackSlot.width*0.3f  )
			GUI.Label( new Rect(adj+rcBackSlot.width*0.6f,rcBackSlot.height*0.01f+height,rcBackSlot.width*0.3f,rcBackSlot.height),name,nameSt_12);
		else
			GUI.Label( new Rect(adj+rcBackSlot.width*0.6f,rcBackSlot.height*0.01f+height,rcBackSlot.width*0.3f,rcBackSlot.height),name,nameSt_19);
		
	}	
	
	/// <summary>
	/// Stores the view rect for drag hit tests, then for each row draws the background, handles
	/// clicks, draws its contents and either the add button or the state indicator.
	/// </summary>
	public virtual void DrawScrollView (float x, float y, float w, float h)
	{
		bool isDown;
		int italic = 0;
		
		isDown = true;	

		if( userList == null ) return;
		
		
		cursorPosition = new Rect(x, y, w, h);
		// The content rect starts at a negative offset and grows past the end when overscrolled,
		// so BeginScrollView keeps what slide set; with 50 pixel rows, 14 total and 6 visible, y
		// 450 gives height 450-400+700 = 750.
		float startPos = (scrollPosition.y < 0)? scrollPosition.y: 0;
		float calcPos = (scrollPosition.y <= (rcBackSlot.height*(ScrollTotal_Length-scrollView_Length))? (rcBackSlot.height*ScrollTotal_Length): scrollPosition.y-(rcBackSlot.height*(ScrollTotal_Length-scrollView_Length))+(rcBackSlot.height*ScrollTotal_Length) );
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0,startPos,rcBackSlot.width,calcPos));
		
		for( int i=0; i<ScrollTotal_Length; ++i ){
			
			GUI.DrawTexture( new Rect(0,(rcBackSlot.height*i),
			                                        rcBackSlot.width,rcBackSlot.height), btBackSlot );
			
			
			// The click area stops short of the add button so pressing it does not also trigger
			// the row.
			if( GUI.Button( new Rect(0,(rcBackSlot.height*i),rcBackSlot.width-rcRivalAdd.width*1.1f,rcBackSlot.height),
			    "", GUIStyle.none ) == isDown && gi.isInputAvail ){

				// The pressed row is drawn shifted right and down by 3% of the row height.
				if( i == selected )	italic = (int)(rcBackSlot.height*0.03f);
				else                italic = 0;
				
				if( isRivalMode ){

				int action = 0;
					
				// States 0 to 3 pass through and any other counts as 0; state 2 sends a rival
				// invite, the others open the message for that state.
				if( userList[i].state == 0 )   action = 0;
				else if( userList[i].state == 1 )   action = 1;
				else if( userList[i].state == 2 )   action = 2;
				else if( userList[i].state == 3 )   action = 3;
						
						Debug.Log(" ================================== action ="+ action);
						if( action!= 2 )
						{
							Debug.Log(" ============action======================== action ="+ action);
							StartCoroutine( ShowTextActionMessage( action, userList[i] ) );
					    }
				
						else
						{
							Debug.Log(" ==============action==2==================== action ="+ action);
							isPopBlock = true;
							SendMessage( "OnClickedRivalInvite", userList[i] );
						}
				}
				
				sfx.Play( play_sound.SFX_TICK_02 );
				
			}
			
			// 리스트 그리기
			DrawLobbyView(italic,italic+(rcBackSlot.height* i), i);
			
			
			// Outside rival mode the add button shows only for unflagged users; a click sets the
			// flag at once, so the button is gone next frame, and starts the growth effect.
			if( !isRivalMode && RivalNum[i] != 1 ){		// 라이벌 추가 버튼.
				GUI.DrawTexture( new Rect(italic+rcBackSlot.width-rcRivalAdd.width*1.3f,
				                          italic+(rcBackSlot.height*i)+(rcBackSlot.height-rcRivalAdd.height)/2,
				                          rcRivalAdd.width,rcRivalAdd.height), btRivalAdd[0] );
				
				if( GUI.Button( new Rect(italic+rcBackSlot.width-rcRivalAdd.width*1.3f,
				                         italic+(rcBackSlot.height*i)+(rcBackSlot.height-rcRivalAdd.height)/2,
				                         rcRivalAdd.width,rcRivalAdd.height), "", GUIStyle.none ) == isDown
				    	&& gi.isInputAvail ){
					
					RivalNum[i] = 1;
					effectBt = ACTIVE_RIVALADD;
					effectStartTime = Time.time;
					sfx.Play( play_sound.SFX_TICK_02 );
					
					SendMessage( "OnClickedRivalAdd", userList[i] );
				}
			}else if( isRivalMode ){		//	라이벌 리스트 상태표시.
				
				// Indicator by state: 0 uses the off icon, 1 and 3 the on icon, 2 the ready icon;
				// other states fall back to off.
				int stateNum = 0;
				if( userList[i].state == 0 ) stateNum = 0;
				else if( userList[i].state == 1 || userList[i].state== 3 ) stateNum = 1;
				else if( userList[i].state == 2 ) stateNum = 2;

				
				GUI.DrawTexture( new Rect(italic+rcBackSlot.width-rcRivalAdd.width, 
				                          italic+(rcBackSlot.height*i)+(rcBackSlot.height-rcRivalAdd.height)/2,
				                          rcAction.width,rcAction.height), btAction[stateNum] );
			}
			
			// 리스트 그리기
			DrawLobbyView(italic,italic+(rcBackSlot.height* i), i);
		}
		
		
		GUI.EndScrollView();
	}
	
	
	/// <summary>
	/// Waits for the add-rival coroutine on net; a positive errCode shows its error text and stops,
	/// else a notice with the user's name is shown.
	/// </summary>
	public virtual IEnumerator OnClickedRivalAdd( LobbyUserListInfo us )
	{  	yield return net.StartCoroutine(net.SendAddRival(us.sn));   // 라이벌에 추가 메시지.

		if( net.errCode > 0 ){
			gi.dlgNotify.ShowDlgNotify(gi.GetErrText((uint)net.errCode) );
			yield break;			
		}
		
		gi.thisObj.SendMessage("ShowDlgNotify","["+us.name+"]\n"+gi.GetRivalPopText(6));		
	}
	
	
	/// <summary>
	/// Asks for confirmation and waits until gi.isInputAvail; only choice 1 deletes the rival and
	/// re-requests the rival list, and an error stops before the re-request.
	/// </summary>
	public virtual IEnumerator OnClickedRivalDel( LobbyUserListInfo us )
	{
		string msg = "["+us.name+"]\n"+gi.GetRivalPopText(5);
		gi.dlgChoice.ShowDlgChoice( msg );
		while( !gi.isInputAvail ) yield return null;
		
		if (gi.dlgChoiceNum == 1) {
			yield return net.StartCoroutine(net.SendDeleteRival(us.sn));
			
			if( net.errCode > 0 ){
				gi.dlgNotify.ShowDlgNotify(gi.GetErrText((uint)net.errCode) );
				yield break;
			}
			
			net.SendGetMatchUpUserListRival();
		}

	}
	
	/// <summary>
	/// Sends SetActive false, shows the text for state 0, 1 or 3 in a choice dialog and waits for
	/// input; choice 2 forwards to OnClickedRivalDel.
	/// </summary>
	public virtual IEnumerator ShowTextActionMessage ( int idxText, LobbyUserListInfo us )
	{
		string msg = null;

		SendMessage("SetActive", false );

		if( idxText == 0) 		msg = gi.GetText(gi.TXT_RIVAL_LOG_OFF);
		else if( idxText == 1)	msg = gi.GetText(gi.TXT_RIVAL_CHANNEL_OFF);
		else if( idxText == 3)	msg = gi.GetText(gi.TXT_RIVAL_MATCHED_ALREADY);
		SendMessage("ShowDlgChoiceRivalDel", msg );
		
		while( !gi.isInputAvail ) yield return null;
		
		if (gi.dlgChoiceNum == 1)	yield break;
		else if (gi.dlgChoiceNum == 2)	
		{
			SendMessage("OnClickedRivalDel", us );
			yield break;
		}
	}
	
	public virtual void DrawRivalEffect()
	{

		if( effectBt == ACTIVE_RIVALADD ){		// 라이벌에 추가 되었을 때 이펙트.
			// Over 1/8 s the pressed add icon grows from 1 to 3 times its size while fading out;
			// the effect ends once Lerp reaches exactly 3.
			float effectScale = Mathf.Lerp(1,3,(Time.time-effectStartTime)*8);
			float effectAlpha = Mathf.Lerp(1,0,(Time.time-effectStartTime)*8);
			Color color = GUI.color;
			color.a = effectAlpha;
			
			GUI.color = color;
				
			// Keeps the grown icon centred, shifted by the scroll offset and the selected row.
			GUI.DrawTexture( new Rect( rcRivalAdd.x-(rcRivalAdd.width*effectScale-rcRivalAdd.width)/2,
			                           rcRivalAdd.y-(rcRivalAdd.height*effectScale-rcRivalAdd.height)/2-scrollPosition.y+(rcBackSlot.height*selected),
			                           rcRivalAdd.width*effectScale,rcRivalAdd.height*effectScale) , btRivalAdd[1] );
			
			// Alpha is restored to 1 so later GUI drawing is not faded.
			color.a = 1;
			GUI.color = color;
			
			if( effectScale == 3 ){
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	}
	
	public virtual void DrawGUI()
	{
		// Hidden panels draw nothing; otherwise the list is drawn scrollView_Length rows tall with
		// the effect over it.
		if( !isShow ) return;
		
		
		GUI.skin = scrollSkin;
		
		DrawScrollView(rcBG.x+rcBG.width*0.04f,rcBackSlot.y, rcBackSlot.width,rcBackSlot.height*scrollView_Length);
		DrawRivalEffect();

	}
	
	public virtual int GetItemIdxByMousePos ()
	{
		// Hit-tests in screen space: the pointer must be in the visible area and a row's left 80%.
		// E.g. top 100, 50 pixel rows, scroll 75, pointer y 180: row 3 spans 175 to 225, so 3 is
		// returned; no match gives -1.
		Vector2 pos = gi.GetMousePos();
		Rect r  = new Rect( rcBackSlot.x,               rcBackSlot.y,
		                    rcBackSlot.width, rcBackSlot.height*scrollView_Length );
		for( int i=0; i<ScrollTotal_Length; ++i ){
			Rect r2 = new Rect( rcBackSlot.x,           rcBackSlot.y+(rcBackSlot.height*i)- scrollPosition.y,
			                    rcBackSlot.width*0.8f,  rcBackSlot.height );
			if( r2.Contains(pos) && r.Contains(pos) ) return i;
		}
		return -1;
	}
	
}
