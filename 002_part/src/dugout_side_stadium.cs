/*
 * Shows a sliding side panel where the player scrolls through owned stadiums in a vertical list
 * and sees the chosen stadium's description image in a second scroll view. LoadRes must run first.
 * It loads textures from the given bundle, from Resources and from two more bundles, lays out
 * rects and styles, starts the slide-in and fills the owned-stadium arrays through
 * UpdateStadiumInven. Each frame, UpdateSub handles press, drag and release with inertia, and
 * DrawGUI animates the panel and draws both views and effects. DrawScrollViewStadium stores the
 * list rect that UpdateSlide hit-tests, so a drag can only start after at least one draw. Tapping
 * a slot sends an equip request and updates the selection in game_info.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dugout_side_stadium : MonoBehaviour {
	private game_info			gi;
	private play_sound 			sfx;
	private NetAdaptor			net;
	
	private Texture2D			btBackSlotFront;
	private Texture2D			btEff;
	/// <summary>
	/// Holds one entry per owned stadium, in the order of gi.curChar.stadium. UpdateStadiumInven
	/// fills it from btStadiumSrc by matching texture name to item code.
	/// </summary>
	private Texture2D[]			btStadium;
	/// <summary>
	/// Holds every texture from the stadium bundle. Each texture name must parse as an integer item
	/// code.
	/// </summary>
	private Texture2D[]			btStadiumSrc;
	private Texture2D[]			btStadiumExplain;
	/// <summary>
	/// Holds description textures, paired with btStadiumSrc purely by position in the LoadAll
	/// results, so index j describes btStadiumSrc[j].
	/// </summary>
	private Texture2D[]			btStadiumExplainSrc;
	
	private Texture2D			bg;
	
	private Texture2D[]			btIcon;
	private Texture2D[]			btSlot;
	private Texture2D[]			btSlotUp;
	private Texture2D[]			btSlotDown;
	
	private Rect				rcSlotUp;
	private Rect				rcSlotDown;
	
	private Rect				rcBG;
	private Rect				rcBackSlot;
	private Rect				rcStadiumExplain;
	
	public GUISkin				scrollSkin;
	public GUISkin				scrollSkinExplain;
	
	private float				effectStartTime;
	private float				cursorStartTime;
	private float				scrollStartTime;
	private float				scrollStartTime_1;
	private float				halfStartTime;
	private float				autoStartTime;
	
	/// <summary>
	/// UI scale factor from game_info, applied to every texture-sized rect.
	/// </summary>
	private float scale;
	private float sc2;
	
	/// <summary>
	/// Values for effectBt and activeBt: ACTIVE_FRONT while the selection burst plays, ACTIVE_NONE
	/// otherwise.
	/// </summary>
	public static int			ACTIVE_FRONT    	= 0;
	public static int			ACTIVE_NONE			= -1;
	
	private float				startTime;
	private bool				isShow;
	private	bool				isSlideIn;
	private	bool				isSlideOut;
	private bool				isKeyBlock;
	/// <summary>
	/// Current horizontal offset of the panel. It starts at the screen width, off-screen to the
	/// right, and is eased toward rcBG.x.
	/// </summary>
	private int					slideX;
	
	private GUIStyle			numSt;
	private GUIStyle			numLSt;
	
	private GUIStyle 			nameSt;
	private GUIStyle 			nameLSt;
	private GUIStyle			homerunSt;
	private GUIStyle			levelSt;
	
	/// <summary>
	/// Picks which scroll view UpdateSlide drives. The values 0 and 1 match the switch cases in
	/// UpdateSlide and GetScrollPos.
	/// </summary>
	private int					CurrentTap;
	private int					SCROLLSTADIUM	= 0;
	private int					SCROLLSTADIUM_INFO	= 1;
	
	private Texture2D			nationFlag;
	
	private Vector2 			scrollPosition	= Vector2.zero;
	private Vector2				scrollPositionStadium = Vector2.zero;
	private Vector2				scrollPositionStadiumInfo = Vector2.zero;
	
	/// <summary>
	/// Screen rect of the stadium list. DrawScrollViewStadium rewrites it on every call, and
	/// UpdateSlide hit-tests against it.
	/// </summary>
	private Rect				cursorPosition;
	private Rect				cursorPosition_info;
	
	private int					activeBt		= ACTIVE_NONE;
	private int					effectBt		= ACTIVE_NONE;
	/// <summary>
	/// Index into myStadium of the equipped stadium, not an item code. A negative value turns off
	/// the description view.
	/// </summary>
	private int					selectStadium;
	private float				selectStartTime;
	private int[]				myStadium;
	/// <summary>
	/// Only y is used: the slot top converted to screen space, where the selection burst is
	/// centred.
	/// </summary>
	private Vector2				btEvent			= Vector2.zero;
	private bool				faceClick;
	
	Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// Despite the X in their names, these hold vertical values. DownPosX is the mouse y at press
	/// or drag start, DownScrollPosX is the scroll y at drag start, and MoveScrollX is the target
	/// scroll y.
	/// </summary>
	float DownPosX;
	float DownScrollPosX;
	float moveRangeX;
	float moveTime;
	float MoveScrollX;
	
	bool isScrollDragFlag = false;	// draging
	/// <summary>
	/// True only from a press until a drag starts or ends, so slot buttons react to taps but not to
	/// drags.
	/// </summary>
	bool isScrollClickButton = false;
	/// <summary>
	/// isScrollMoveSlide runs the coasting phase after release; isScrollhalfSlide then snaps the
	/// list to a slot boundary.
	/// </summary>
	bool isScrollMoveSlide = false;
	bool isScrollhalfSlide = false;
	
	/// <summary>
	/// Visible and total slot counts of the stadium list. UpdateStadiumInven resets
	/// ScrollTotal_Length to the owned count.
	/// </summary>
	int scrollView_Length = 3;
	int ScrollTotal_Length = 5;
	
	/// <summary>
	/// The same pair for the description view. These stay fixed and are not taken from the
	/// description texture size.
	/// </summary>
	int InfoscrollView_Length = 3;
	int InfoScrollTotal_Length = 5;
	
	/// <summary>
	/// Set true while the drag target is inside the normal range of 0 to (total minus visible) slot
	/// heights. Set false when the target is in the overscroll zone or clamped.
	/// </summary>
	bool isScrollOutLine = false;
	
	private assetbundle_manager	abm;
	
	private AssetBundle			abStadium;
	private AssetBundle			abStadiumDesc;
	
	/// <summary>
	/// A coroutine that must finish before drawing, since layout and arrays come from it. It yields
	/// twice while assetbundle_manager loads the stadium and description bundles.
	/// </summary>
	public virtual IEnumerator LoadRes(AssetBundle ab){
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		
		scale = gi.GetScale();
		
		bg = (Texture2D)ab.Load("Shop_Bg_Stadium", typeof(Texture2D));
		btBackSlotFront = (Texture2D)Resources.Load ("gui/Sub_Stadium_Slot_eff", typeof(Texture2D));
		btEff = (Texture2D)Resources.Load ("gui/Btn_Effect02", typeof(Texture2D));
		
		
		var path = gi.GetAssetBundlePath() +"ui_stadiums.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abStadium = abm.GetAssetObj(path);
	
		var objs = abStadium.LoadAll( typeof(Texture2D) );
		
		path = gi.GetAssetBundlePath() +"ui_stadiums_desc_kr.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abStadiumDesc = abm.GetAssetObj(path);
		
		var objs_sub = abStadiumDesc.LoadAll( typeof(Texture2D) );
		
		// Both arrays are filled with the same index, so the description bundle needs at least as
		// many textures as the stadium bundle.
		btStadiumSrc = new Texture2D[objs.Length];
		btStadiumExplainSrc = new Texture2D[objs_sub.Length];
		
		for(var i=0;i<objs.Length; i++){
			btStadiumSrc[i] = (Texture2D)objs[i];
			btStadiumExplainSrc[i] = (Texture2D)objs_sub[i];
		}
		
		Debug.Log(" objs.Length 111=["+objs.Length+"],["+objs_sub.Length+"]");

		
		btSlot = new Texture2D[4];
		btSlot[0]		= (Texture2D)ab.Load("List_di", typeof(Texture2D));
		btSlot[1]		= (Texture2D)ab.Load("List_no", typeof(Texture2D));
		btSlot[2]		= (Texture2D)ab.Load("List_se", typeof(Texture2D));
		btSlot[3]		= (Texture2D)ab.Load("List_UnlockEquip", typeof(Texture2D));
		
		btSlotUp = new Texture2D[3];
		btSlotUp[0]		= (Texture2D)ab.Load("Btn_Page_Next03_Top_no", typeof(Texture2D));
		btSlotUp[1]		= (Texture2D)ab.Load("Btn_Page_Next03_Top_pr", typeof(Texture2D));
		btSlotUp[2]		= (Texture2D)ab.Load("Btn_Page_Next03_Top_eff", typeof(Texture2D));
		
		btSlotDown = new Texture2D[3];
		btSlotDown[0]	= (Texture2D)ab.Load("Btn_Page_Next03_Under_no", typeof(Texture2D));
		btSlotDown[1]	= (Texture2D)ab.Load("Btn_Page_Next03_Under_pr", typeof(Texture2D));
		btSlotDown[2]	= (Texture2D)ab.Load("Btn_Page_Next03_Under_eff", typeof(Texture2D));
		
		scrollSkin = (GUISkin)Resources.Load ("blank_skin", typeof(GUISkin));
		scrollSkinExplain = (GUISkin)Resources.Load ("skin_rank", typeof(GUISkin));

		
		// The panel sits at 48% of screen width and 18% of screen height. Slot size comes from the
		// first stadium texture, and that slot height is the unit for all scroll math.
		rcBG = new Rect((float)gi.width * 0.48f, (float)gi.height * 0.18f, bg.width * scale, bg.height * scale);
		rcBackSlot = new Rect(rcBG.x+(rcBG.width*0.03f), rcBG.y+rcBG.height*0.07f, btStadiumSrc[0].width * scale, btStadiumSrc[0].height * scale);
		rcSlotUp = new Rect(rcBackSlot.x+(rcBackSlot.width/2-btSlotUp[0].width/2*scale), rcBG.y+rcBG.height*0.005f, btSlotUp[0].width * scale, btSlotUp[0].height * scale);
		rcSlotDown = new Rect(rcBackSlot.x+(rcBackSlot.width/2-btSlotUp[0].width/2*scale), ((rcBG.y + rcBG.height) - rcBG.width*0.005f)-(btSlotUp[0].height * scale), btSlotUp[0].width * scale, btSlotUp[0].height * scale);
		rcStadiumExplain = new Rect(0, 0, btStadiumExplainSrc[0].width * scale, btStadiumExplainSrc[0].height * scale);
		
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		// Fonts switch to the larger set when the screen is taller than 320 pixels.
		numSt.font = gi.height > 320 ? fl.font24 : fl.font16;
		
		numLSt = new GUIStyle();
		numLSt.alignment = TextAnchor.LowerCenter;
		numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
		numLSt.font = gi.height > 320 ? fl.font48 : fl.font24;
		
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameSt.font = gi.height > 320 ? fl.han19 : fl.han12;
		
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.LowerLeft;
		nameLSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameLSt.font = gi.height > 320 ? fl.han24 : fl.han19;
		
		homerunSt = new GUIStyle();
		homerunSt.alignment = TextAnchor.LowerLeft;
		homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
		homerunSt.font = gi.height > 320 ? fl.font16 : fl.font10;
		
		levelSt = new GUIStyle();
		levelSt.alignment = TextAnchor.UpperCenter;
		levelSt.normal.textColor = new Color(0.9f, 0.1f, 0.1f);
		levelSt.font = gi.height > 320 ? fl.font16 : fl.font10;
		
		
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		
		effectStartTime = Time.time;
		cursorStartTime = 0;
		scrollStartTime = 0;
		
		// The panel starts off-screen to the right, and DrawGUI eases slideX toward rcBG.x.
		slideX = gi.width;
		
		CurrentTap = SCROLLSTADIUM;
		// This runs after btStadiumSrc is filled, because UpdateStadiumInven returns early while
		// it is null.
		UpdateStadiumInven();
	}

	public virtual void UnloadResources(){
		// Guarded on abStadium, so a second call, or a call before loading finished, unloads
		// nothing.
		if(abStadium){
			isShow = false;
			
			abm.UnloadAsset(abStadium);
			abm.UnloadAsset(abStadiumDesc);
			
			abStadium = null;
			abStadiumDesc = null;
		}
	}
	
	/// <summary>
	/// Rebuilds the owned-stadium arrays from gi.curChar.stadium. Each item code is matched against
	/// every source texture name, and the matching texture and its positional description are
	/// copied to index i.
	/// </summary>
	public virtual void UpdateStadiumInven(){
		if(btStadiumSrc == null) return;
		
		myStadium = new int[gi.curChar.stadium.length];
		btStadium = new Texture2D[gi.curChar.stadium.length];
		btStadiumExplain = new Texture2D[gi.curChar.stadium.length];
		
		for(var i=0; i<myStadium.Length; i++){
			var		item = (InvenItemInfo)gi.curChar.stadium[i];
			myStadium[i]  = item.itemCode;
			
			// If no name matches, btStadium[i] stays null; if several match, the last one wins.
			// int.Parse throws on a non-numeric texture name.
			for(var j=0; j<btStadiumSrc.Length; j++){
				if(int.Parse(btStadiumSrc[j].name) == item.itemCode){
					btStadium[i] =  btStadiumSrc[j];
					btStadiumExplain[i] =  btStadiumExplainSrc[j];
				}
			}
		}
		
		// List length now follows ownership. For example, 2 owned stadiums with scrollView_Length
		// 3 make UpdateSlide ignore list drags.
		ScrollTotal_Length = myStadium.Length;
		selectStadium = gi.curChar.selectedStadium;
	}
	
	/// <summary>
	/// Starts the slide-out from the resting x. DrawGUI clears isShow once the panel reaches the
	/// screen width.
	/// </summary>
	public virtual void HideDugoutSideItem() {
		startTime = Time.time;
		isSlideOut = true;
		slideX = (int)rcBG.x;
	}

	public virtual void UpdateSub(){
		// Input is ignored while the panel is hidden or key-blocked, or when game_info disallows
		// input.
		if(!isShow || isKeyBlock || !gi.isInputAvail)	return;
		
		UpdateSlide();
	}
	
	
	
	public virtual void UpdateSlide()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Stores the vertical mouse position; all scrolling in this panel is vertical.
			DownPosX = Input.mousePosition.y;
			
			isScrollClickButton = true;
		}else if(Input.GetMouseButton(0))
		{
			// A drag starts only after the pointer moves more than 10 pixels vertically from the
			// press point; smaller moves remain taps.
			if(!isScrollDragFlag && ((DownPosX - 10 > Input.mousePosition.y) || (DownPosX + 10 < Input.mousePosition.y)))
			{
				// Hit tests compare gi.GetMousePos with the rects saved during the last draw. If x
				// falls in the list column, the description view is not tested even when y misses
				// the list.
				if(gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
				{
					if(gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
					{
						// A list that fits in the view (3 slots by default) cannot be dragged.
						if(ScrollTotal_Length <= scrollView_Length) return;
							
						CurrentTap = SCROLLSTADIUM;
						
						
						isScrollDragFlag = true;
						// The drag origin is reset to the current pointer, so crossing the 10
						// pixel threshold does not make the list jump.
						DownPosX		= Input.mousePosition.y;
						DownScrollPosX  = GetScrollPos().y;
						
						scrollStartTime = Time.time;
					}
				}else if(gi.GetMousePos().x >= cursorPosition_info.x && gi.GetMousePos().x < cursorPosition_info.x + cursorPosition_info.width)
				{
					if(gi.GetMousePos().y > cursorPosition_info.y && gi.GetMousePos().y <= cursorPosition_info.y + cursorPosition_info.height)
					{
						CurrentTap = SCROLLSTADIUM_INFO;
						
						
						isScrollDragFlag = true;
						DownPosX		= Input.mousePosition.y;
						DownScrollPosX  = GetScrollPos().y;
						   
						scrollStartTime = Time.time;
					}
				}
			}
			
		}else if(Input.GetMouseButtonUp(0))
		{
			if(isScrollDragFlag){
				isScrollDragFlag = false;
				
				isScrollClickButton = false;
				
				// Release hands over to the coasting phase. cursorStartTime and halfStartTime time
				// its decay and the later snap.
				isScrollMoveSlide = true;
				
				isScrollhalfSlide = false;     
				
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}
		}		
		
		
		
		// The active view keeps animating on every call, including after release, because this
		// switch runs each time.
		switch(CurrentTap){
			case 0:
				slideStadium();
				break;
			case 1:
				slideStadiumInfo();
				break;
		}
	}
	
	/// <summary>
	/// Returns the scroll offset of the active view. ScrollPos is the fallback for any other
	/// CurrentTap value.
	/// </summary>
	public virtual Vector2 GetScrollPos()
	{
		switch(CurrentTap){
			case 0:
				return scrollPositionStadium;
			case 1:
				return scrollPositionStadiumInfo;
			default:
				return ScrollPos;
		}
	}
	
	/// <summary>
	/// Drives the stadium list scroll in three phases: follow the drag, coast after release, then
	/// snap to the nearest slot.
	/// </summary>
	public virtual void slideStadium()
	{
			if(isScrollDragFlag)
			{
				isScrollhalfSlide = false;
				
				isScrollClickButton = false;
				
				// Moving the pointer up raises mouse y and therefore the scroll y, pushing the
				// content up with the finger.
				MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
				
				var _ViewListH = scrollView_Length-1;
				
				// Take slot height h = 100, 3 visible and 5 total. Targets from 0 to 200 are the
				// normal range (isScrollOutLine true), -200 to 0 and 200 to 400 are overscroll
				// kept as is, and anything beyond is clamped to -200 or 400.
				if(MoveScrollX < -(rcBackSlot.height * (_ViewListH)))
				{
					MoveScrollX = -(rcBackSlot.height * (_ViewListH));
					
					isScrollOutLine = false;
					
				}else if(MoveScrollX >= -(rcBackSlot.height * (_ViewListH)) && MoveScrollX < 0)
				{
					MoveScrollX = MoveScrollX;
					
					isScrollOutLine = false;
					
				}else if(MoveScrollX > (rcBackSlot.height * (ScrollTotal_Length-1)))
				{
					MoveScrollX = rcBackSlot.height * (ScrollTotal_Length-1);
					
					isScrollOutLine = false;
					
				}else if((MoveScrollX <= (rcBackSlot.height * (ScrollTotal_Length-1))) &&
					(MoveScrollX > (ScrollTotal_Length - scrollView_Length) * rcBackSlot.height))
				{
					MoveScrollX = MoveScrollX;
					
					isScrollOutLine = false;
					
				}else
				{
					isScrollOutLine = true;
				}
				
				scrollPositionStadium = new Vector2(scrollPositionStadium.x, MoveScrollX);
				
				scrollStartTime_1 = Time.time;
				
				// Drag duration since the drag started, used to turn distance into speed on
				// release.
				moveTime = scrollStartTime_1 - scrollStartTime;
				
			}
			
			if(isScrollMoveSlide)
			{
				// A release with no movement leaves the list where it is and never reaches the
				// snap phase.
				if(MoveScrollX == DownScrollPosX)
					return;
				
				// Inside the normal range, speed comes from drag distance over time. In
				// overscroll, the target position itself is used.
				if(isScrollOutLine){
					moveRangeX = MoveScrollX - DownScrollPosX;
				}else{
					moveRangeX = MoveScrollX;
				}
				
				if(moveTime>1.0f){
					moveTime = 0.9f;
				}
				
				// Example in range: a 150 pixel drag over 0.5 s gives 150 / 0.5 / 100 = 3 pixels
				// per frame at release. moveTime is capped at 0.9 when above one second.
				var move_speed = moveRangeX / (!isScrollOutLine ? 1 : moveTime) / (!isScrollOutLine ? 1 : 100);
				
				// Past the bottom limit, the position is pinned to the limit each frame and the
				// decaying offset is added back, so the overshoot shrinks away. In overscroll,
				// subtracting the limit turns the target into the overshoot: a target of 300 with
				// limit 200 starts at 100.
				if(scrollPositionStadium.y > rcBackSlot.height * (ScrollTotal_Length - scrollView_Length))
				{
					scrollPositionStadium.y = rcBackSlot.height * (ScrollTotal_Length - scrollView_Length);
					
					if(!isScrollOutLine)
						move_speed -= scrollPositionStadium.y;
					
					// Lerp clamps t, so the offset becomes exactly 0 half a second after release,
					// which ends coasting.
					var downX = Mathf.Lerp(move_speed, 0, (Time.time - cursorStartTime) * 2);
						
					scrollPositionStadium.y += downX;
					
					if(downX == 0)
					{
						cursorStartTime = -1;
						isScrollMoveSlide = false;
						
						isScrollhalfSlide = true;
					}
				}else
				{
					var downX1 = Mathf.Lerp(move_speed, 0, (Time.time - cursorStartTime) * 2);
					
					scrollPositionStadium.y += downX1;
					
					if(downX1 == 0)
					{
						cursorStartTime = -1;
						isScrollMoveSlide = false;
						
						isScrollhalfSlide = true;
					}
				}
				
				
			}
			
			if(isScrollhalfSlide)
			{
				// Remainder of the offset within one slot. C# keeps the sign, so y = -30 gives
				// -30; the second branch subtracts it, moving the list back toward 0.
				var halfAmount = scrollPositionStadium.y % rcBackSlot.height;
				
				// Example with h = 100: y = 260 gives 60, which rounds up by adding up to 40
				// toward 300; y = 230 gives 30 and moves down toward 200.
				if(halfAmount >= rcBackSlot.height/2)
				{
				// halfAmount is recomputed every frame while t counts from release, so each step
				// grows. Once t reaches 1, after about 3.3 seconds, a full remaining step lands on
				// the boundary and ends the snap.
				var half1 = Mathf.Lerp(0, rcBackSlot.height - halfAmount, (Time.time- halfStartTime) * 0.3f);
				
					scrollPositionStadium.y += half1;
					
					if(half1 == rcBackSlot.height - halfAmount)
					{
						halfStartTime = -1;
						
						isScrollhalfSlide = false;
					}
				}else if(halfAmount < rcBackSlot.height/2)
				{
				var half2 = Mathf.Lerp(0, halfAmount, (Time.time- halfStartTime) * 0.3f);
				
					scrollPositionStadium.y -= half2;
					
					if(half2 == halfAmount)
					{
						
						halfStartTime = -1;
						
						isScrollhalfSlide = false;
					}
				}
			}
	}
	
	/// <summary>
	/// Applies the same drag and coasting logic as slideStadium to the description view, using its
	/// own lengths, with no slot-snapping phase.
	/// </summary>
	public virtual void slideStadiumInfo()
	{
			if(isScrollDragFlag)
			{
				isScrollhalfSlide = false;
				
				isScrollClickButton = false;
				
				MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
				
				var _ViewListH = InfoscrollView_Length-1;
				
				if(MoveScrollX < -(rcBackSlot.height * (_ViewListH)))
				{
					MoveScrollX = -(rcBackSlot.height * (_ViewListH));
					
					isScrollOutLine = false;
					
				}else if(MoveScrollX >= -(rcBackSlot.height * (_ViewListH)) && MoveScrollX < 0)
				{
					MoveScrollX = MoveScrollX;
					
					isScrollOutLine = false;
					
				}else if(MoveScrollX > (rcBackSlot.height * (InfoScrollTotal_Length-1)))
				{
					MoveScrollX = rcBackSlot.height * (InfoScrollTotal_Length-1);
					
					isScrollOutLine = false;
					
				}else if((MoveScrollX <= (rcBackSlot.height * (InfoScrollTotal_Length-1))) &&
					(MoveScrollX > (InfoScrollTotal_Length - InfoscrollView_Length) * rcBackSlot.height))
				{
					MoveScrollX = MoveScrollX;
					
					isScrollOutLine = false;
					
				}else
				{
					isScrollOutLine = true;
				}
				
				scrollPositionStadiumInfo = new Vector2(scrollPositionStadiumInfo.x, MoveScrollX);
				
				scrollStartTime_1 = Time.time;
				
				moveTime = scrollStartTime_1 - scrollStartTime;
				
			}
			
			if(isScrollMoveSlide)
			{
				if(MoveScrollX == DownScrollPosX)
					return;
				
				if(isScrollOutLine){
					moveRangeX = MoveScrollX - DownScrollPosX;
				}else{
					moveRangeX = MoveScrollX;
				}
				
				if(moveTime>1.0f){
					moveTime = 0.9f;
				}
				
				var move_speed = moveRangeX / (!isScrollOutLine ? 1 : moveTime) / (!isScrollOutLine ? 1 : 100);
				
				if(scrollPositionStadiumInfo.y > rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length))
				{
					scrollPositionStadiumInfo.y = rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length);
					
					if(!isScrollOutLine)
						move_speed -= scrollPositionStadiumInfo.y;
					
					var downX = Mathf.Lerp(move_speed, 0, (Time.time - cursorStartTime) * 2);
						
					scrollPositionStadiumInfo.y += downX;
					
					if(downX == 0)
					{
						cursorStartTime = -1;
						isScrollMoveSlide = false;
						
						isScrollhalfSlide = true;
					}
				}else
				{
					var downX1 = Mathf.Lerp(move_speed, 0, (Time.time - cursorStartTime) * 2);
						
					scrollPositionStadiumInfo.y += downX1;
					
					if(downX1 == 0)
					{
						cursorStartTime = -1;
						isScrollMoveSlide = false;
						
						isScrollhalfSlide = true;
					}
				}
				
				
			}
	}
	
	
	
	/// <summary>
	/// Called on each GUI pass. ad is a horizontal offset added to the panel drawing, and
	/// everything here assumes LoadRes has completed.
	/// </summary>
	public virtual void DrawGUI(float ad){
		if(!isShow)	return;
		
		if(isSlideIn)
        {
            // Lerping from the current slideX with a growing t gives an easing that arrives at
            // most half a second after startTime. The int cast lets the equality test succeed.
            slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime) * 2);
            if (slideX == ((int)rcBG.x)) isSlideIn = false;
        }
        else if(isSlideOut)
		{
			// The slide-out reaches the screen width within a third of a second and then hides the
			// panel, which also stops input in UpdateSub.
			slideX = (int)Mathf.Lerp(slideX, (float)gi.width, (Time.time - startTime) * 3);
			if(slideX == (int)gi.width)
			{
				isSlideOut = false;
				isShow = false;
			}
			
		}else
		{
			slideX = (int)rcBG.x;
		}
		
		GUI.DrawTexture(new Rect(ad+slideX, rcBG.y, rcBG.width, rcBG.height), bg);
		
		var ad2 = ad + slideX + (rcBG.width*0.03f);
		
			// This second assignment overrides the first; both the list x and the description x
			// derive from it.
			ad2 = ad + slideX + (rcBG.width*0.015f);
		
		// set scroll bar
		GUI.skin = scrollSkin;
		
		// The list view is 3 slot heights tall, and its rect is saved for hit-testing inside
		// DrawScrollViewStadium.
		DrawScrollViewStadium(ad2, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
		
		// Scroll설명바 
		
		GUI.skin = scrollSkinExplain;
		
		DrawScrollViewStadiumInfo(ad2+rcBG.width*0.4f, rcBackSlot.y+5, rcStadiumExplain.width+10, rcBackSlot.height*InfoscrollView_Length*0.9f);
		
		
		// Arrow blink: alpha fades from 1 to 0 in 0.5 s, and effScale reaches 3.9 after 1 s to
		// restart the cycle, so the arrows flash once per second.
		var effScale = Mathf.Lerp(1.0f, 3.9f, (Time.time - effectStartTime) * 1);
		var effAlpha = Mathf.Lerp(1.0f, 0, (Time.time - effectStartTime) * 2);
		
		// Bottom scroll limit in pixels. The down arrow shows while the list is above it, and the
		// up arrow shows whenever the list is off the top.
		var slot_length = (int)(rcBackSlot.height*(ScrollTotal_Length - scrollView_Length));
		var slot_ypos = (int)(scrollPositionStadium.y);
		
			var alpha = effAlpha;
			var Color = GUI.color;
			Color.a= alpha;
			GUI.color = Color;
			
			// - show up Scroll Bar
			if(scrollPositionStadium.y != 0)
				GUI.DrawTexture(new Rect(ad+rcSlotUp.x, rcSlotUp.y, rcSlotUp.width, rcSlotUp.height), btSlotUp[0]);
			
			if(slot_ypos < slot_length)
				GUI.DrawTexture(new Rect(ad+rcSlotDown.x, rcSlotDown.y, rcSlotDown.width, rcSlotDown.height), btSlotDown[0]);
			
			//Alpha Change
			var _alpha = 1.0f;
			// Restores full opacity so later drawing is not faded.
			var _Color = GUI.color;
			_Color.a= _alpha;
			GUI.color = _Color;
		
		if(effScale == 3.9f)	effectStartTime = Time.time;
		
		// Selected Event Effect
		if(effectBt == ACTIVE_FRONT)
		{
			UnityEngine.Color _color;
			
			float stadiumSelectAlpha;
			float stadiumSelect;
			
			// The tap burst grows from 1x to 2x slot size and fades out within 1/8 second, centred
			// on the slot through btEvent.y.
			stadiumSelect = Mathf.Lerp(1.0f, 2.0f, (Time.time - selectStartTime) * 8);
			stadiumSelectAlpha = Mathf.Lerp(1.0f, 0, (Time.time - selectStartTime) * 8);
					
			_color = GUI.color;
			_color.a= stadiumSelectAlpha;
			GUI.color = _color;
											   	
			// Drawn at rcBackSlot.x without ad or slideX, so it is placed for the resting panel
			// position.
			GUI.DrawTexture(new Rect(rcBackSlot.x - ((rcBackSlot.width * stadiumSelect) - rcBackSlot.width)/2,
														btEvent.y - ((rcBackSlot.height * stadiumSelect) - rcBackSlot.height)/2,
														rcBackSlot.width * stadiumSelect,
														rcBackSlot.height * stadiumSelect),
														btEff
														);
			
			var _alpha1 = 1.0f;
			var _Color1 = GUI.color;
			_Color1.a= _alpha1;
			GUI.color = _Color1;
			
			// Ending the burst lets DrawScrollViewStadium draw the steady selection frame again.
			if(stadiumSelect == 2)
			{
				selectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
			
		}
	}
	
	/// <summary>
	/// Draws every owned slot inside a scroll view, turns taps into equip requests, and frames the
	/// selected slot.
	/// </summary>
	public virtual void DrawScrollViewStadium(float x, float y, float w, float h){
		bool _isActive = true;
		
		cursorPosition = new Rect(x, y, w, h);
		
		// The content rect starts above 0 when scrolled up and grows by the overshoot when
		// scrolled past the bottom, so BeginScrollView keeps overscroll positions. For example, h
		// = 100, total 5, visible 3 and y = 260 give a length of 560.
		var view_pos = scrollPositionStadium.y >= 0 ? 0 : scrollPositionStadium.y;
		var view_lenght = scrollPositionStadium.y <= rcBackSlot.height * (ScrollTotal_Length - scrollView_Length) ? rcBackSlot.height * (ScrollTotal_Length) : 
							 scrollPositionStadium.y - rcBackSlot.height * (ScrollTotal_Length - scrollView_Length) + rcBackSlot.height * (ScrollTotal_Length);
		
		scrollPositionStadium = GUI.BeginScrollView(cursorPosition, scrollPositionStadium,
								new Rect(0, view_pos, rcBackSlot.width, view_lenght));
		
		
		for(var i=0; i<ScrollTotal_Length; i++){
			// Each slot occupies one slot height, inset on every side by 1% of screen height.
			GUI.DrawTexture(new Rect((int)(gi.height * 0.01f), (rcBackSlot.height * (float)(i)) + (int)(gi.height * 0.01f), rcBackSlot.width - (int)(gi.height * 0.02f), rcBackSlot.height - (int)(gi.height * 0.02f)), btStadium[i]);
			
			// The button fires only while isScrollClickButton is set, so a drag that ends over a
			// slot does not select it.
			if(GUI.Button(new Rect((int)(gi.height * 0.01f), (rcBackSlot.height * (float)(i)) + (int)(gi.height * 0.01f), rcBackSlot.width - (int)(gi.height * 0.02f), rcBackSlot.height - (int)(gi.height * 0.02f)), string.Empty, GUIStyle.none) == _isActive && isScrollClickButton){
				// Tapping the already selected slot sends nothing, but EndScrollView must still
				// run to balance BeginScrollView.
				if(i == selectStadium){
					GUI.EndScrollView();
					return;
				}
				
				sfx.Play(play_sound.SFX_TICK_02);
				// Converts the slot's list position to a screen y for the burst by adding the view
				// top and subtracting the scroll.
				btEvent.y = rcBackSlot.height * (float)(i) + cursorPosition.y - scrollPositionStadium.y;
				// Sends the slot as a byte and the item code as a ushort, then updates the local
				// selection immediately without waiting for a reply.
				net.StartCoroutine(net.SendEquipItemStadium((byte)gi.selectedSlot, (ushort)myStadium[i]));
				gi.slots[gi.selectedSlot].selectedStadium = i;
				gi.curChar.selectedStadium = i;
				selectStadium = i;
				effectBt = ACTIVE_FRONT;
				activeBt = ACTIVE_FRONT;
				selectStartTime = Time.time;
				
			}
			
			
			
			// The selection frame is hidden while the burst plays.
			if(effectBt == ACTIVE_NONE && selectStadium == i)
			{
				GUI.DrawTexture(new Rect((int)(gi.height * 0.01f), (rcBackSlot.height * (float)(i)) + (int)(gi.height * 0.01f), rcBackSlot.width - (int)(gi.height * 0.02f), rcBackSlot.height - (int)(gi.height * 0.02f)), btBackSlotFront);
			}
		}
		
		GUI.EndScrollView();
	}
	
	public virtual void DrawScrollViewStadiumInfo(float x, float y, float w, float h){
		// With no selection there is no description to draw.
		if(selectStadium < 0) return;
		
		cursorPosition_info = new Rect(x, y, w, h);
		
		var view_pos = scrollPositionStadiumInfo.y >= 0 ? 0 : scrollPositionStadiumInfo.y;
		var view_lenght = scrollPositionStadiumInfo.y <= rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length) ? rcBackSlot.height * (InfoScrollTotal_Length) : 
							 scrollPositionStadiumInfo.y - rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length) + rcBackSlot.height * (InfoScrollTotal_Length);
		
		scrollPositionStadiumInfo = GUI.BeginScrollView(cursorPosition_info, scrollPositionStadiumInfo,
								new Rect(0, view_pos, rcBackSlot.width, view_lenght));
		
		
		// Only the selected stadium's description image is drawn, at the top of the content.
		GUI.DrawTexture(new Rect(0, 0, rcStadiumExplain.width, rcStadiumExplain.height), btStadiumExplain[selectStadium]);
		
		GUI.EndScrollView();
	}

	
	public virtual void Main(){
	}
}
