/*
 * Shows a side panel that slides in from the right edge. The panel lists up to six purchasable
 * items in a vertically drag-scrolled list, and a tap on a row sends a buy message. LoadRes must
 * run first: it gathers the character's and the user's goods into magic, maps item codes 14 to 19
 * onto six rows through goldIndex, and loads textures and rectangles. ShowShopSideItem then builds
 * the text styles and starts the slide-in. On each call, UpdateSub reads input and drives
 * dragging, inertia and row snapping through UpdateSlide and slideItem, while DrawGUI animates the
 * panel and draws the rows. Input and drawing share scrollPosition, cursorPosition and effItemIdx,
 * so hit tests use the rectangle and offset from the last draw.
 */
using UnityEngine;

[System.Serializable]
public class shop_side_specialpitch : MonoBehaviour {
	private game_info			gi;
	private play_sound			sfx;
	private NetAdaptor			net;

	private Texture2D 			btBackSlot;

	private Texture2D			bg;
	private Texture2D[]			btPitch;
	private Texture2D[]			btSpecialPitch;
	private Texture2D[]			btSlot;

	private Rect 				rcIcon;
	private Rect				rcBG;
	private Rect				rcBackSlot;
	private Rect				rcIconSlotSmall;
	private Rect				rcIconSlotLarge;
	private Rect				rcSoldOut;
	private Rect				rcLock;

    private float 				effectStartTime;
	private float				cursorStartTime;
	private float				scrollStartTime;			// scroller
	private float				scrollStartTime_1;
	private float				halfStartTime;
	private float				autoStartTime;

	// View Item
	private float				scale;
	private float				startTime;
	private bool				isShow;
	private bool				isSlideIn;
	private bool				isSlideOut;
	/// <summary>
	/// Current left edge of the panel in pixels; DrawGUI eases it between gi.width, which is just
	/// off screen, and rcBG.x.
	/// </summary>
	private int					slideX;
	private bool 				isKeyBlock;
	
	private GUIStyle 			numSt;
	private GUIStyle			numLSt;
	private GUIStyle			nameSt;
	private GUIStyle			nameLSt;
	private GUIStyle			homerunSt;
	private GUIStyle			levelSt;	
	private Texture2D			nationFlag;
	
	private int					activeBt = ACTIVE_NONE;
	private int					effectBt = ACTIVE_NONE;
	
	// enumeration for button control
	public static int 			ACTIVE_NONE = -1;
	public static int 			ACTIVE_ITEM = 1;

	// item
	private int					effItemIdx = -1;
	private int					selectedSlot = - 1;
	/// <summary>
	/// Screen rectangle of the scroll view as last drawn; the drag test in UpdateSlide checks the
	/// pointer against it.
	/// </summary>
	private Rect				cursorPosition;
	private Vector2				btEvent = Vector2.zero;
	private bool				faceClick;
	
	/// <summary>
	/// Vertical scroll offset of the list in pixels. At 0 row 0 is at the top; at two row heights
	/// the last of six rows sits at the bottom of a four-row view. A drag may push it past that
	/// range until inertia and snapping pull it back.
	/// </summary>
	private Vector2 			scrollPosition = Vector2.zero;
	private Vector2 			ScrollPos = Vector2.zero;
	private int					char_num;
	/// <summary>
	/// Vertical screen position of the pointer at press, rebased when a drag starts; despite its
	/// name it holds a y value.
	/// </summary>
	private float				DownPosX;
	private float				DownScrollPosX;
	private float				moveRangeX;
	private float				moveTime;
	private float				MoveScrollX;
	
	private bool				isScrollDragFlag;
	private bool				isScrollClickButton;
	private bool				isScrollMoveSlide;
	private bool				isScrollhalfSlide;
	
	/// <summary>
	/// Rows visible at once; the view is this many row heights tall.
	/// </summary>
	private int					ItemscrollView_Length = 4;
	/// <summary>
	/// Number of list rows. ShowShopSideItem sets it to 6 to match the six entries of goldIndex,
	/// and drag scrolling is only allowed when it exceeds the visible count.
	/// </summary>
	private int					ItemScrollTotal_Length = 5;
	/// <summary>
	/// Set by slideItem only while the dragged offset lies between 0 and (total minus visible) row
	/// heights; it selects the speed-based fling over the pull-back path.
	/// </summary>
	private bool				isScrollOutLine;
	
	private float				loopStartTime = 0f;
	private bool				isLoading = false;
	
	public GUISkin				scrollSkin;
	public static int 			ACTIVE_INFO = 0;
	
	private UnityScript.Lang.Array	magic = new UnityScript.Lang.Array();
	private string				lv1;
	private string				lv2;
	/// <summary>
	/// Maps each row to an index in magic for item codes 14 to 19, where row = code minus 14; -1
	/// marks a row with no matching item.
	/// </summary>
	private int[]				goldIndex;
	
	// --------------------------------------------------------------
	// Purpose  : load resource
	// 
	public void LoadRes(byte charSlotIdx, AssetBundle abDugout, AssetBundle abShop) {
		this.char_num = charSlotIdx;
		sfx  = GameObject.Find("SFX").GetComponent<play_sound>();
		net  = GameObject.Find("Network").GetComponent<NetAdaptor>();
		gi   = GameObject.Find("GameInfo").GetComponent<game_info>();

		scale = gi.GetScale();

		// An invalid slot returns here with magic empty and no textures or rectangles loaded.
		if (!gi.IsValidSlot(gi.slots[charSlotIdx]))
			return ;

		// item
		if (gi.IsValidSlot(gi.slots[charSlotIdx]))
			magic = net.GetGoodsInfo(gi.slots[charSlotIdx].originCharIdx, (BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_CHAR_USE_ITEM);
		
		// User-wide items are appended after the character's own items, so indices in magic run
		// character items first.
		UnityScript.Lang.Array user_magic = net.GetGoodsInfo(-1, (BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE)game_info.ITEM_TYPE_USER_ITEM);
		foreach (object m in user_magic)
			magic.Add(m);
		user_magic.Clear();
		
		btSpecialPitch = new Texture2D[6];
		goldIndex = new int[6];
		for (int g = 0; g < goldIndex.Length; g++) goldIndex[g] = -1;
		// Each item with a code from 14 to 19 claims row (code minus 14) and loads its icon using
		// the code as asset name. If a code appears twice, the later entry in magic wins. Example:
		// code 16 at index 3 sets goldIndex[2] = 3.
		for (int i2 = 0; i2 < magic.length; i2++) {
			InvenItemInfo iinfo = magic[i2] as InvenItemInfo;
			if(iinfo.itemCode == 14) {
				goldIndex[0] = i2;
				btSpecialPitch[0] = abDugout.Load(""+iinfo.itemCode, typeof(Texture2D)) as Texture2D;
			}
			if(iinfo.itemCode == 15) {
				goldIndex[1] = i2;
				btSpecialPitch[1] = abDugout.Load(""+iinfo.itemCode, typeof(Texture2D)) as Texture2D;
			}
			if(iinfo.itemCode == 16) {
				goldIndex[2] = i2;	
				btSpecialPitch[2] = abDugout.Load(""+iinfo.itemCode, typeof(Texture2D)) as Texture2D;
			}
			if(iinfo.itemCode == 17) {
				goldIndex[3] = i2;	
				btSpecialPitch[3] = abDugout.Load(""+iinfo.itemCode, typeof(Texture2D)) as Texture2D;
			}
			if(iinfo.itemCode == 18) {
				goldIndex[4] = i2;
				btSpecialPitch[4] = abDugout.Load(""+iinfo.itemCode, typeof(Texture2D)) as Texture2D;
			}
			if(iinfo.itemCode == 19) {
				goldIndex[5] = i2;
				btSpecialPitch[5] = abDugout.Load(""+iinfo.itemCode, typeof(Texture2D)) as Texture2D;
			}
		}
		
		// pitch
		bg 					= abDugout.Load("Shop_Bg_Costume", typeof(Texture2D)) as Texture2D;
		btBackSlot 			= abDugout.Load("List_se2", typeof(Texture2D)) as Texture2D;
		btSlot				= new Texture2D[4];
		btSlot[0]			= abDugout.Load("List_di", typeof(Texture2D)) as Texture2D;
		btSlot[1]			= abDugout.Load("List_no", typeof(Texture2D)) as Texture2D;
		btSlot[2]			= abDugout.Load("List_se", typeof(Texture2D)) as Texture2D;
		btSlot[3]			= abDugout.Load("List_UnlockEquip", typeof(Texture2D)) as Texture2D;
		
		// scroller
		scrollSkin			= Resources.Load("blank_skin", typeof(GUISkin)) as GUISkin;
		
		// The panel starts at 48% of screen width and 18% of screen height at scaled texture size;
		// row and icon rectangles are placed relative to it.
		rcBG				= new Rect(gi.width * 0.48f, gi.height * 0.18f
										, bg.width * scale, bg.height * scale);
		rcBackSlot			= new Rect(rcBG.x + rcBG.width * 0.05f, rcBG.y + rcBG.width * 0.05f
										, btBackSlot.width * scale, btBackSlot.height * scale);
		// Icon size comes from the first row that has a texture; rows without one are not drawn.
		Texture2D iconTex	= System.Array.Find(btSpecialPitch, t => t != null);
		// The icon sits inset by 15% of its own size from the row's top-left corner.
		if (iconTex != null)
			rcIcon				= new Rect(iconTex.width * scale * 0.15f
											, iconTex.height * scale * 0.15f
											, iconTex.width * scale
											, iconTex.height * scale); // change size

	}

	// --------------------------------------------------------------
	// Purpose  : show shop
	// 
	public void ShowShopSideItem() {
		font_list fList = GameObject.Find("GameInfo").GetComponent<font_list>();
		numSt				  = new GUIStyle();
		numSt.alignment		  = TextAnchor.LowerCenter;
		numSt.normal.textColor= new Color(0.286f, 0.286f, 0.286f);
		// Screens taller than 320 pixels get the larger font of each pair throughout.
		numSt.font			  = gi.height > 320 ? fList.font24 : fList.font16;
		
		numLSt				  = new GUIStyle();
		numLSt.alignment	  = TextAnchor.LowerCenter;
		numLSt.normal.textColor= new Color(0.921f, 0.172f, 0.196f);
		numLSt.font			  = gi.height > 320 ? fList.font48 : fList.font24;
		
		nameSt				  = new GUIStyle();
		nameSt.alignment	  = TextAnchor.LowerLeft;
		nameSt.normal.textColor= new Color(0.286f, 0.286f, 0.286f);
		// The name font follows the language: Korean, then English, otherwise the japan fonts.
		nameSt.font			  = gi.IsLangKr() ? (gi.height > 320 ? fList.han19 : fList.han12)
									: (gi.IsLangEn() ? (gi.height > 320 ? fList.font24 : fList.font16)
									: (gi.height > 320 ? fList.japan19 : fList.japan12));
		nameSt.wordWrap 	  = true;
		
		nameLSt				  = new GUIStyle();
		nameLSt.alignment	  = TextAnchor.LowerLeft;
		nameLSt.normal.textColor= new Color(1.0f, 0, 0);
		nameLSt.font		  = gi.height > 320 ? fList.han24 : fList.han19;
		
		homerunSt			  = new GUIStyle();
		homerunSt.alignment	  = TextAnchor.LowerLeft;
		homerunSt.normal.textColor= new Color(0.05f, 0.443f, 0.529f);
		homerunSt.font		  = gi.height > 320 ? fList.font16 : fList.font10;
		
		levelSt				  = new GUIStyle();
		levelSt.alignment	  = TextAnchor.MiddleCenter;
		levelSt.normal.textColor= new Color(1.0f, 0.1f, 0.1f);
		levelSt.font		  = gi.height > 320 ? fList.font16 : fList.font10;

		startTime	= Time.time;
		isSlideIn	= true;
		isSlideOut  = false;
		isShow		= true;
		effectStartTime 	= 0;
		cursorStartTime 	= 0;
		scrollStartTime 	= 0;
		// Starting at the screen width places the panel just off the right edge for the slide-in.
		slideX 		= gi.width;
	
		selectedSlot	= 0;

		ItemScrollTotal_Length = 6;
		// With six rows isLoading ends up false, so DrawGUI does not hold back drawing.
		isLoading   = ItemScrollTotal_Length > 0 ? false : true;
		loopStartTime = Time.time;
	}
	
	/// <summary>
	/// Marks each item in magic sold out when the character slot's own magic list holds an item
	/// with the same code. The flag is cleared first, so items no longer owned become buyable
	/// again.
	/// </summary>
	public void UpdateSoldOutInfo() {
		for (int i = 0; i < magic.length; i++) {
			InvenItemInfo magicItem = magic[i] as InvenItemInfo;
			magicItem.goodsInfo.isSoldOut = false;
			for (int j = 0; j < gi.slots[char_num].magic.length; j++) {
				InvenItemInfo targetItem = gi.slots[char_num].magic[j] as InvenItemInfo;
				if (targetItem.itemCode == magicItem.itemCode)
					magicItem.goodsInfo.isSoldOut = true;
			}
		}		
	}

	public int GetSelectedPitchSlot() {
		return selectedSlot;
	}
	
	/// <summary>
	/// Stores the given slot index, which UpdateSoldOutInfo reads, and returns it.
	/// </summary>
	public int GetCharNum(int charNum) {
		this.char_num = charNum;
		return char_num;
	}

	// --------------------------------------------------------------
	// Purpose  : hide shop
	// 
	public void HideShopSideItem() {
		// Restarts the animation clock and slides from the resting x toward gi.width; DrawGUI
		// clears isShow when the edge is reached.
		startTime 		= Time.time;
		isSlideOut		= true;
		slideX  		= (int)rcBG.x;
	}
	
	public void pitchScrollPosition() {
		scrollPosition.y		= 0;
	}
	
	/// <summary>
	/// Linear search returning the first position in magic with the given code, or -1.
	/// </summary>
	public int ItemCodeToMagicIndex(ushort itemCode) {
		int i = 0;
		for (i = 0; i < magic.length; i++) {
			InvenItemInfo info = magic[i] as InvenItemInfo;
			if (info.itemCode == itemCode) {
				return i;
			}
		}
		return -1;
	}
		
	public void ProcBuySpecialPitch(InvenItemInfo i3) {
		// Unity's SendMessage calls OnBuyCostumeClicked, passing the item, on every script of this
		// GameObject that defines it.
		SendMessage("OnBuyCostumeClicked", i3);
	}
	
	// --------------------------------------------------------------
	// Purpose  : update
	// 
	public void UpdateSub() {
		// Blocked or unavailable input skips both the slot tap test and all scrolling for this
		// call, including inertia and snapping.
		if (isKeyBlock)	return;
		if (!gi.isInputAvail) return;
		// update user input
		if (Input.GetMouseButtonDown(0)) {
			Vector2 mPos = gi.GetMousePos();
			// Two hit areas stacked 1.1 slot widths apart pick selectedSlot 0 or 1; if both
			// contain the pointer, the second wins.
			for (int i = 0 ; i < 2 ; i++) {
				Rect rc 	= new Rect(rcIconSlotLarge.x - rcBG.width * 0.045f
											, rcIconSlotLarge.y + (i * rcIconSlotLarge.width * 1.1f)
											, rcIconSlotLarge.width, rcIconSlotLarge.height);
				if (rc.Contains(mPos))
				{
					sfx.Play(play_sound.SFX_TICK_02);		// sfx here now
					selectedSlot = i;
				}
			}
		}

		// input process - slide down-up
		UpdateSlide();
	}
		
	// press to drag-down, flick down
	public void UpdateSlide() {

		// A press records the vertical pointer position and the row under it. Input.mousePosition
		// y grows upward, so dragging up raises the scroll offset.
		if(Input.GetMouseButtonDown(0)){
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
			effItemIdx = GetItemIdxByMousePos();
		}else if(Input.GetMouseButton(0)){
			// A drag starts only once the pointer has moved more than 10 pixels vertically from
			// the press and is inside the list rectangle; smaller moves stay a tap.
			if(!isScrollDragFlag)
				if(DownPosX - 10 > Input.mousePosition.y || DownPosX + 10 < Input.mousePosition.y)
					if(gi.GetMousePos().x >= cursorPosition.x)
                        if(gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
							if(gi.GetMousePos().y > cursorPosition.y)
                                if(gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height){
									// This returns from UpdateSlide as well, so slideItem is
									// skipped on this call when the list fits in view.
									if(ItemScrollTotal_Length <= ItemscrollView_Length) return;
									isScrollDragFlag = true;
									// Rebasing the start to the current pointer avoids a 10 pixel
									// jump when the drag begins.
									DownPosX = Input.mousePosition.y;
									DownScrollPosX = scrollPosition.y;
									scrollStartTime = Time.time;
								}

		}else if(Input.GetMouseButtonUp(0)){
			// Ending a drag hands over to inertia and then snapping, both timed from this moment.
			// A release without a drag is a tap that buys the pressed row.
			if(isScrollDragFlag){
				isScrollDragFlag 	= false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime  = Time.time;
				halfStartTime = Time.time;
			}else{
				if(effItemIdx >= 0 && goldIndex[effItemIdx] >= 0){
					sfx.Play(play_sound.SFX_TICK_02);
					// goldIndex maps a row to its position in magic. Rows whose item code never
					// appeared keep -1 and buy nothing.
					SendMessage("OnBuyItemClicked", magic[goldIndex[effItemIdx]]);
				}
			}
			
			effItemIdx = -1;
		}
		
		slideItem();
	}
	
	public void slideItem() {
		if(isScrollDragFlag){
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// The offset follows the pointer one to one from where the drag began, and the chain
			// below clamps it to between minus three and plus five row heights. Example with 100
			// pixel rows: 650 becomes 500, 250 stays with isScrollOutLine false, and 150 stays
			// with it true.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
			int last = ItemscrollView_Length - 1;
			if(MoveScrollX < - (rcBackSlot.height * last)){
				MoveScrollX = - (rcBackSlot.height * last);
				isScrollOutLine = false;
			}else if(MoveScrollX >= - (rcBackSlot.height * last) && MoveScrollX < 0 ){
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else if(MoveScrollX > rcBackSlot.height * (ItemScrollTotal_Length - 1)){
				MoveScrollX = rcBackSlot.height * (ItemScrollTotal_Length - 1);
				isScrollOutLine = false;
			}else if(MoveScrollX <= rcBackSlot.height * (ItemScrollTotal_Length - 1) && MoveScrollX > (ItemScrollTotal_Length - ItemscrollView_Length) * rcBackSlot.height ){
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else
				isScrollOutLine = true;
			
			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);

			scrollStartTime_1 = Time.time;
			// moveTime is the drag duration, used to turn distance into fling speed.
			moveTime = scrollStartTime_1 - scrollStartTime;
			
		}
		
		if(isScrollMoveSlide){
			// No net movement means no fling; this also returns before the snapping step.
			if(MoveScrollX == DownScrollPosX) return;

			if(isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX; 
			else moveRangeX = MoveScrollX;
			
			if(moveTime > 1.0f) moveTime = 0.9f;
			// Inside the normal range, a is a per-call step: distance divided by (drag seconds
			// times 100). For example, 90 pixels in 0.3 s gives 3. Otherwise a is the raw offset.
			// Drags longer than one second count as 0.9 s.
			float a = moveRangeX / ((isScrollOutLine ? moveTime : 1.0f) * (isScrollOutLine ? 100 : 1));
			// Past the bottom limit, the position is reset to the limit on each call and the
			// decaying b is added on top, so an overscroll eases back. Example with 100 pixel rows
			// released at 350: a = 150, and y runs from 350 down to 200 over half a second.
			if(scrollPosition.y > rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length)){
				scrollPosition.y = rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length);
				
				if(!isScrollOutLine) a = a - scrollPosition.y;
				float b = Mathf.Lerp(a, 0, (Time.time  - cursorStartTime) * 2);
				
				scrollPosition.y = scrollPosition.y + b;
				
				if(b == 0){
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}else{
				// Otherwise the decaying step accumulates into the position. The fling coasts to a
				// stop after half a second, when Lerp returns exactly 0 and snapping starts.
				float c = Mathf.Lerp(a, 0, (Time.time  - cursorStartTime) * 2);
				
				scrollPosition.y = scrollPosition.y + c;
				
				if(c == 0){
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if(isScrollhalfSlide){
			// Snaps to the nearest row boundary: a remainder of at least half a row moves up to
			// the next boundary, and less moves back. Example with 100 pixel rows: 170 heads to
			// 200, 130 to 100. It lands exactly once (Time.time - halfStartTime) * 0.3 reaches 1.
			float changePosY = scrollPosition.y % (rcBackSlot.height);
			
			if(changePosY >= rcBackSlot.height / 2){
				float hsY = Mathf.Lerp(0, rcBackSlot.height - changePosY, (Time.time  - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y + hsY;
				
				if(hsY == rcBackSlot.height - changePosY){
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}else if(changePosY < rcBackSlot.height / 2){
				float hsY = Mathf.Lerp(0, changePosY, (Time.time  - halfStartTime)  * 0.3f);
				scrollPosition.y = scrollPosition.y - hsY;

				if(hsY == changePosY){
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Row rectangles are shifted up by the scroll offset and must also lie inside the four-row
	/// window, so rows scrolled out of view never match. Example with 100 pixel rows and offset
	/// 150: row 2 covers 50 to 150 pixels below the list top.
	/// </summary>
	public int GetItemIdxByMousePos() {
		Vector2 mPos = gi.GetMousePos();
		Rect rc 	= new Rect(rcBackSlot.x, rcBackSlot.y
											, rcBackSlot.width, rcBackSlot.height * ItemscrollView_Length);
		
		for (int i = 0; i < ItemScrollTotal_Length; i++)
		{
			Rect rc2	= new Rect(rcBackSlot.x, 
								rcBackSlot.y
								+ (rcBackSlot.height * i)
								- scrollPosition.y,
								rcBackSlot.width, rcBackSlot.height);
			if (rc2.Contains(mPos) && rc.Contains(mPos))
			{
				return i;
			}
		}
		return -1;
	}
	
	public void DrawGUI(float ad) {
        // Slide-in eases slideX from its own current value toward rcBG.x, so the motion speeds up;
        // it lands exactly no later than half a second after the start.
        if (isSlideIn) {
          slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime) * 2);
          if (slideX == (int)rcBG.x)
              isSlideIn = false;
        }
        else if (isSlideOut) {
          // Slide-out reaches gi.width within a third of a second and then clears isShow.
          slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);
          if (slideX == gi.width) {
          	isSlideOut = false;
            isShow = false;
          }
        }
        else 
          slideX = (int)rcBG.x;

		
		// While loading, nothing is drawn until two seconds after loopStartTime, when Lerp reaches
		// 2.
		if (isLoading) {
			float progressBarEffect = Mathf.Lerp(0, 2f, (Time.time  - loopStartTime) * 0.5f);
			if (progressBarEffect == 2f) {
				loopStartTime = Time.time;
				isLoading = false;	
			}
			else 
			{
				if (isLoading && progressBarEffect != 2f) {
					return ;
				}
			}
		}
				
		GUI.DrawTexture(new Rect(ad + slideX, rcBG.y, rcBG.width, rcBG.height), bg);	
		// ad shifts the whole panel horizontally, and rows start 4% of the panel width in.
		float pitchX = ad + slideX + rcBG.width * 0.04f;
			
    	GUI.skin=scrollSkin;
		DrawScrollViewItem(pitchX, rcBackSlot.y, rcBackSlot.width ,rcBackSlot.height * (ItemscrollView_Length));
	}
	
	public void DrawScrollViewItem(float x, float y, float w, float h){

		if(magic.length < 1) return;

		// Stored for the drag test in UpdateSlide.
		cursorPosition = new Rect(x, y, w, h);
		// The content rectangle is stretched to include any overscroll, so GUI.BeginScrollView
		// keeps the offset instead of clamping it. Example with 100 pixel rows: offset 250 gives a
		// content height of 650 instead of 600, and a negative offset starts the content at that
		// offset.
		float startY = 	scrollPosition.y >= 0 ? 0 : scrollPosition.y;
		float endY = 		scrollPosition.y <= rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length) ? rcBackSlot.height * ItemScrollTotal_Length : scrollPosition.y - (rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length) ) + rcBackSlot.height * ItemScrollTotal_Length;

		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, startY
																		,rcBackSlot.width, endY));
		
		// Rows with no item leave an empty gap, and the pressed row is drawn shifted right and
		// down by 3% of a row height.
		for (int i = 0; i < ItemScrollTotal_Length; i++) {
			
			int mag_offset = 0;
			if(i == effItemIdx)
				mag_offset = (int)(rcBackSlot.height * 0.03f);
			if (goldIndex[i] < 0) continue;
			InvenItemInfo price = magic[goldIndex[i]] as InvenItemInfo;
			GUI.DrawTexture(new Rect(mag_offset, mag_offset + rcBackSlot.height * i
										, rcBackSlot.width, rcBackSlot.height), btSlot[0]);
			GUI.DrawTexture(new Rect(mag_offset + rcIcon.x, mag_offset + rcIcon.y + rcBackSlot.height * i
										, rcIcon.width, rcIcon.height), btSpecialPitch[i]);
			// Text starts 1.4 icon widths into the row.
			DrawItemText(mag_offset + rcIcon.width * 1.4f, mag_offset + rcBackSlot.height * i,
								rcBackSlot.width, rcBackSlot.height, price);
		}
		
		GUI.EndScrollView();
	}
	
	public void DrawItemText(float x, float y, float w, float h, InvenItemInfo o){
		
		int tempY = 0;
		int priceY = 0;

		
		// On screens up to 320 pixels high, a description wider than 70% of the row pushes the
		// name up and the description down to make room for a wrapped line.
		if(gi.height <= 320){

			if(nameSt.CalcSize(new GUIContent(o.desc)).x > w * 0.7f){
				tempY = (int)(y + rcBackSlot.height * 0.02f);
				priceY = (int)(y + rcBackSlot.height * 0.2f);
			}else{
				tempY = (int)(y + rcBackSlot.height * 0.05f);
				priceY = (int)(y + rcBackSlot.height * 0.12f);
			}
			
		}else{
			tempY = (int)(y + rcBackSlot.height * 0.05f);
			priceY = (int)(y + rcBackSlot.height * 0.3f);
		}
		
		// The shared nameSt colour is changed before each label and stays yellow afterwards.
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		GUI.Label(new Rect(x, tempY, w, h / 3), o.goodsInfo.goodsName, nameSt);

		nameSt.normal.textColor = new Color(0.0f, 1.0f, 0f);
		GUI.Label(new Rect(x, priceY, w * 0.7f, gi.height > 320 ? h / 3 : h / 2), o.desc, nameSt);

		
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 0f);
		// A price of zero shows the free text instead of priceStr.
		string tPrice = o.goodsInfo.price == 0 ? gi.GetText(gi.TXT_PRICE_FREE) : o.goodsInfo.priceStr;
		GUI.Label(new Rect(x, y + rcBackSlot.height * 0.55f, w, h / 3), tPrice, nameSt);
	}
		
	public void Main() {

	}

}
