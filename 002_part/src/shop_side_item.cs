/*
 * Shows a vertical list of shop goods in a side panel. It takes the goods for one character slot
 * plus the user's goods, lets the player drag the list with inertia, and sends the tapped entry to
 * "OnBuyItemClicked" through SendMessage. LoadRes must run first: it looks up the shared services,
 * builds items and the parallel btIcon array, and sizes every rect from gi.GetScale().
 * ShowShopSideItem builds the text styles and starts the slide-in, and HideShopSideItem starts the
 * slide-out. Each frame UpdateSub passes input to UpdateSlide, which picks the view under the
 * pointer and runs slideInfo or slideItem, while DrawGUI animates the panel and draws both scroll
 * views from the same scroll fields.
 */
using UnityEngine;

[System.Serializable]
public class shop_side_item : MonoBehaviour
{
		/// <summary>
		/// Button state codes; ACTIVE_NONE (-1) is the starting value of activeBt and effectBt.
		/// </summary>
		public static int ACTIVE_INFO 	= 0;
		public static int ACTIVE_ITEM 	= 1;
		public static int ACTIVE_NONE = -1 ;

    /// <summary>
    /// Tab ids compared with CurrentTap to choose which scroll position GetScrollPos returns and
    /// which slide routine UpdateSlide runs.
    /// </summary>
    private int SCROLLITEM_INFO = 0;
		private int SCROLLITEM_ITEM = 1;
		 
		/// <summary>
		/// The view the latest drag started in; LoadRes resets it to the info tab.
		/// </summary>
		private int CurrentTap= 0; 

		private int char_num;
		private int selected; 
		private int activeBt	= ACTIVE_NONE;
		private int effectBt	= ACTIVE_NONE;

		/// <summary>
		/// Character-use goods come first (only for a valid slot), then user goods; btIcon uses the
		/// same indexes.
		/// </summary>
		private UnityScript.Lang.Array items = new UnityScript.Lang.Array();
		private int itemlist;

		//-----------------------------------------------------
		
		private game_info gi;
		private play_sound sfx;
		private NetAdaptor net;
		private shop_controller con;
		private font_list fl;

		private Texture2D btBackSlot, bg;
		private Texture2D[] btIcon, btSlot;
		private Texture2D btRock, btSoldOut, btLock;
		private Rect rcIcon, rcBG, rcBackSlot, rcRock, rcSoldOut, rcLock;

		/// <summary>
		/// These hold Time.time snapshots; each animation lerps with (Time.time - start) * k, so it
		/// completes once that product reaches 1, e.g. k = 2 finishes within 0.5 s.
		/// </summary>
		private float effectStartTime, cursorStartTime, scrollStartTime; 
		private float scrollStartTime_1; 
		private float halfStartTime;  
		private float autoStartTime;
		private float scale;
		private float startTime;
		private bool isShow;
		private bool isSlideIn;
		private bool isSlideOut;
		/// <summary>
		/// Panel x offset, moved from gi.width to rcBG.x on show and back to gi.width on hide.
		/// </summary>
		private int slideX;
		

		//-----------------------------------------------------

		private bool isKeyBlock;

		private GUIStyle numSt, numLSt, nameSt, nameLSt, homerunSt, levelSt;
		private Texture2D nationFlag;
		private Vector2 scrollPosition = Vector2.zero, scrollPositionInfo= Vector2.zero, scrollPositionItem= Vector2.zero;
		private Rect cursorPositionItem;
		private Rect cursorPositionInfo;
		private Vector2 btEvent = Vector2.zero;
		private bool faceClick;

		private Vector2 ScrollPos = Vector2.zero;
		/// <summary>
		/// Despite the X in the names, DownPosX holds the pointer's screen y at press or drag
		/// start, DownScrollPosX the scroll offset at that moment, and MoveScrollX the clamped
		/// offset the drag asks for.
		/// </summary>
		private float DownPosX;
		private float DownScrollPosX;
		private float moveRangeX;
		private float moveTime;
		private float MoveScrollX;
		private bool isScrollDragFlag;
		private bool isScrollClickButton;
		private bool isScrollMoveSlide;
		private bool isScrollhalfSlide;

		/// <summary>
		/// Row pressed on mouse down, -1 when none; that row is drawn shifted while held and is the
		/// buy target on release.
		/// </summary>
		private int effItemIdx = -1;
		private float effItemTime = -1;

    /// <summary>
    /// No member of the class assigns this, so it keeps the default 0 and the info view is laid out
    /// with zero height.
    /// </summary>
    private int InfoscrollView_Length ;
		private int InfoScrollTotal_Length = 3 ;
		
		private int ItemscrollView_Length = 4 ;
		/// <summary>
		/// ShowShopSideItem replaces this with items.length - 6; ItemscrollView_Length is the
		/// number of rows visible at once.
		/// </summary>
		private int ItemScrollTotal_Length = 14 ;

    /// <summary>
    /// Set by the drag clamp: true only when the offset lies in the ordinary range [0, (total -
    /// visible) * rowHeight], which picks the velocity-based inertia formula.
    /// </summary>
    private bool isScrollOutLine = false;

    private float loopStartTime;
		/// <summary>
		/// While true, DrawGUI returns before drawing anything.
		/// </summary>
		private bool isLoading;
		
		public GUISkin scrollSkin;

		public virtual void LoadRes(int slotIdx, AssetBundle dugout, AssetBundle shop)
		{
			sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
			gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
			con = (shop_controller) GetComponent(typeof(shop_controller));
	
			scale = gi.GetScale();
			char_num = slotIdx;
			
			// Character goods are only fetched for a slot that passes IsValidSlot; user goods
			// (char index -1) are appended after them either way.
			if(gi.IsValidSlot(gi.slots[slotIdx]))
				items = net.GetGoodsInfo((int) gi.slots[slotIdx].originCharIdx, (BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE) game_info.ITEM_TYPE_CHAR_USE_ITEM);

			UnityScript.Lang.Array tmp = net.GetGoodsInfo(-1, (BrateBex.Game.Drariria.CommGame2Drariria.ITEM_TYPE) game_info.ITEM_TYPE_USER_ITEM);
			foreach(object i in tmp)
				items.Add(i);
			tmp.Clear();

			// btIcon matches items index for index; entries whose itemCode is 14 through 20 are
			// skipped and stay null.
			btIcon = new Texture2D[items.length];
			for(var i = 0; i < items.length; i++)
			{
				InvenItemInfo item = (InvenItemInfo) items[i];
				if(item.itemCode == 14)
					continue;
				else if(item.itemCode == 15)
					continue;
				else if(item.itemCode == 16)
					continue;
				else if(item.itemCode == 17)
					continue;
				else if(item.itemCode == 18)
					continue;
				else if(item.itemCode == 19)
					continue;
				else if(item.itemCode == 20)
					continue;
				
				// Each icon is looked up in the dugout bundle under the item code written as a
				// decimal string.
				btIcon[i] = (Texture2D) dugout.Load("" + item.itemCode, typeof(Texture2D));
			}

			btBackSlot	= (Texture2D) dugout.Load("List_se2", typeof(Texture2D));
			bg			= (Texture2D) dugout.Load("Shop_Bg_Costume", typeof(Texture2D));
			
			btSlot = new Texture2D[4];
			btSlot[0]	= (Texture2D) dugout.Load("List_no2", typeof(Texture2D));
			btSlot[1]	= (Texture2D) dugout.Load("List_se2", typeof(Texture2D));		
			btSlot[2]	= (Texture2D) dugout.Load("List_no2", typeof(Texture2D));
			btSlot[3]	= (Texture2D) dugout.Load("List_UnlockEquip", typeof(Texture2D));

			btRock		= (Texture2D) shop.Load("Mark_UnlockEquip", typeof(Texture2D));
			btSoldOut	= (Texture2D) shop.Load("Mark_Soldout", typeof(Texture2D));
			btLock		= (Texture2D) shop.Load("Mark_UnlockEquip", typeof(Texture2D));
			
			scrollSkin	= (GUISkin) Resources.Load("blank_skin", typeof(GUISkin));
			
		
			// Example with gi.width 960, gi.height 640, a 400x300 background and scale 1: rcBG is
			// (460.8, 115.2, 400, 300) and rcBackSlot starts at (480.8, 135.2); both offsets use
			// 5% of rcBG.width, including the y offset.
			rcBG		= new Rect(gi.width * 0.48f, gi.height * 0.18f, bg.width * scale, bg.height * scale);
			rcBackSlot	= new Rect(rcBG.x + (rcBG.width * 0.05f), rcBG.y + (rcBG.width * 0.05f), btBackSlot.width * scale, btBackSlot.height * scale);

			// The icon rect is sized from the first loaded icon. It keeps its previous value when
			// no item has an icon or there are no items at all.
			Texture2D iconRef = System.Array.Find(btIcon, t => t != null);
			if(iconRef != null)
				rcIcon		 = new Rect(iconRef.width * scale*0.15f, iconRef.height * scale*0.15f, iconRef.width * scale, iconRef.height * scale); 
			// These rects are relative to one row: x at 80% (or 70% for sold out) of the row
			// width, and y centres the mark vertically, e.g. row height 100 and mark height 40
			// give y 30.
			rcRock		= new Rect(rcBackSlot.width * 0.8f, (rcBackSlot.height - (btRock.height * scale)) / 2, btRock.width * scale, btRock.height * scale);
			rcSoldOut	= new Rect(rcBackSlot.width * 0.7f,  (rcBackSlot.height - (btSoldOut.height * scale)) / 2, btSoldOut.width * scale, btSoldOut.height * scale);
			rcLock		= new Rect(rcBackSlot.width * 0.8f, (rcBackSlot.height - (btLock.height * scale)) / 2, btLock.width * scale, btLock.height * scale);
			this.CurrentTap=0;
		}

		public virtual void ShowShopSideItem()
		{
			fl = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));
			numSt = new GUIStyle();
			numSt.alignment = TextAnchor.LowerCenter;
			numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
			// Screens taller than 320 pixels get the larger font of each pair.
			numSt.font = (gi.height > 320) ? fl.font24 : fl.font16;							
			numLSt = new GUIStyle();
			numLSt.alignment = TextAnchor.LowerCenter;
			numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
			numLSt.font = (gi.height > 320) ? fl.font48 : fl.font24;							
			nameSt = new GUIStyle();
			nameSt.alignment = TextAnchor.LowerLeft;
			nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
			nameSt.font = (gi.height > 320) ? fl.font24 : fl.font16;							
			nameLSt = new GUIStyle();
			nameLSt.alignment = TextAnchor.LowerLeft;
			nameLSt.normal.textColor = new Color(1, 0, 0);
			nameLSt.font = (gi.height > 320) ? fl.font24 : fl.font16;							
			homerunSt = new GUIStyle();
			homerunSt.alignment = TextAnchor.LowerLeft;
			homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
			homerunSt.font = (gi.height > 320) ? fl.font16 : fl.font10;
			levelSt = new GUIStyle();
			levelSt.alignment = TextAnchor.UpperCenter;
			levelSt.normal.textColor = new Color(0.9f, 0.1f, 0.1f);
			levelSt.font = (gi.height > 320) ? fl.font16 : fl.font10;
			
			startTime = Time.time;
			isSlideIn = true;
			isSlideOut = false;
			isShow = true;
			effectStartTime=0;
			cursorStartTime=0;
			scrollStartTime=0;
			// Starting at gi.width puts the panel off the right edge so DrawGUI can slide it in.
			slideX = gi.width;
			

			// With 10 goods this gives 4 rows; 6 or fewer goods give 0 or less, which also turns
			// on the isLoading wait in DrawGUI.
			ItemScrollTotal_Length = items.length-6;
			isLoading = (ItemScrollTotal_Length > 0) ? false : true;
			
			loopStartTime = Time.time;
		}
		
	
	  /// <summary>
	  /// Stores charNum as the current slot number and returns the same value.
	  /// </summary>
	  public virtual int GetCharNum(int charNum){
	    char_num=charNum;
	    return char_num;
		}
		
		public virtual void HideShopSideItem()
		{
			startTime = Time.time;
			isSlideOut = true;								
			// Starting from the resting x makes the slide-out lerp begin where the panel is shown.
			slideX = (int) rcBG.x;
		}
		
	  public virtual void itemScrollPosition(){
	      scrollPositionItem.y  = 0 ;
		    scrollPositionInfo.y  = 0 ;
	  }
		
	  public virtual void UpdateSub()
		{
			if(isKeyBlock || !gi.isInputAvail) return;
			UpdateSlide();
		}

	  public virtual Vector2 GetScrollPos(){
	    int tabNum =  CurrentTap;
	      // Values other than the two tab ids fall back to ScrollPos.
	      return (tabNum == SCROLLITEM_INFO) ? scrollPositionInfo : (tabNum == SCROLLITEM_ITEM) ? scrollPositionItem : ScrollPos;
	  }
	  
	  public virtual void UpdateSlide(){
	    // Mouse-down records the screen y and the row under gi.GetMousePos() as the possible tap
	    // target.
	    if(Input.GetMouseButtonDown(0)) {
				DownPosX = Input.mousePosition.y;
				isScrollClickButton = true;
				effItemIdx = GetItemIdxByMousePos();
			}else if(Input.GetMouseButton(0)) {
				if(!isScrollDragFlag) {
          
          // A drag only begins after the pointer moves more than 10 pixels up or down. A press
          // that moves that far outside both views never becomes a drag, so its release still
          // counts as a tap.
          if(DownPosX - 10 > Input.mousePosition.y || DownPosX + 10  < Input.mousePosition.y ){
            // Both views share x and width in DrawGUI, so the info rect's horizontal span is also
            // used for the item view.
            if( gi.GetMousePos().x>=cursorPositionInfo.x && gi.GetMousePos().x<cursorPositionInfo.x + cursorPositionInfo.width){
					    if(gi.GetMousePos().y>cursorPositionInfo.y && gi.GetMousePos().y<=cursorPositionInfo.y + cursorPositionInfo.height){
					      CurrentTap = SCROLLITEM_INFO;
					      isScrollDragFlag = true;
					      DownPosX = Input.mousePosition.y;
					      DownScrollPosX = GetScrollPos().y;
					      scrollStartTime = Time.time;
					    }else if(gi.GetMousePos().y>cursorPositionItem.y && gi.GetMousePos().y<=cursorPositionItem.y + cursorPositionItem.height){	
					      // Returning here skips the slide routine for this frame too; the item
					      // list can't be dragged when it has no more rows than fit in view.
					      if(ItemScrollTotal_Length <= ItemscrollView_Length)	return;
					      CurrentTap = SCROLLITEM_ITEM;
					      isScrollDragFlag = true;
					      DownPosX = Input.mousePosition.y;
					      DownScrollPosX = GetScrollPos().y;
					      scrollStartTime = Time.time;
					    }
				    }  
				  }
        }	
			} else if(Input.GetMouseButtonUp(0)) {
              if(isScrollDragFlag) {
				      isScrollDragFlag = false;
				      isScrollClickButton = false;
				      // Releasing a drag hands off to the inertia phase, timed from
				      // cursorStartTime, and arms the snap timer.
				      isScrollMoveSlide = true;
				      isScrollhalfSlide = false;
				      cursorStartTime = Time.time;
				      halfStartTime = Time.time;
			      } else if(effItemIdx >= 0) { 
				      sfx.Play(play_sound.SFX_TICK_02);
				      if(effItemIdx >= ItemScrollTotal_Length){
					    effItemIdx += 6;
					    }
					 // The tapped goods object is sent to any component on this GameObject that
					 // handles OnBuyItemClicked.
					 SendMessage("OnBuyItemClicked", items[effItemIdx]);
			      }
			      effItemIdx = -1;
			}
			
		int tabNum =  CurrentTap;
			if(tabNum == SCROLLITEM_INFO) slideInfo();
			else if(tabNum == SCROLLITEM_ITEM) slideItem();	
		}
		
		public virtual void slideInfo()
		{
	    if(isScrollDragFlag){
				isScrollhalfSlide = false;
				isScrollClickButton = false;
				// Input y grows upward while the scroll offset grows downward, so dragging up 50
				// px adds 50 to the offset and moves the content up.
				MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);

				var scrollShowLimitAddition = InfoscrollView_Length - 1;
				
				float scrollMaxPos = 0;
				
				// The offset may overshoot the top by up to (visible - 1) rows and the bottom up
				// to (total - 1) rows; offsets between 0 and (total - visible) rows are the
				// ordinary range.
				if(MoveScrollX < -(rcBackSlot.height * scrollShowLimitAddition)){	
					MoveScrollX = -(rcBackSlot.height * scrollShowLimitAddition);	
					isScrollOutLine = false;
						
				}
				else if(MoveScrollX >= -(rcBackSlot.height * scrollShowLimitAddition) && MoveScrollX < scrollMaxPos){	
					MoveScrollX = MoveScrollX;	
					isScrollOutLine = false;		
				}
				else if(MoveScrollX > rcBackSlot.height * (InfoScrollTotal_Length-1))	{
					MoveScrollX = rcBackSlot.height * (InfoScrollTotal_Length-1);
					isScrollOutLine = false;
				}
				else if(MoveScrollX <= rcBackSlot.height * (InfoScrollTotal_Length-1) && MoveScrollX > (InfoScrollTotal_Length - InfoscrollView_Length) * rcBackSlot.height){					
					MoveScrollX = MoveScrollX;
					isScrollOutLine = false;
				}
				else isScrollOutLine = true;
					
				scrollPositionInfo = new Vector2(scrollPositionInfo.x, MoveScrollX);
				
				scrollStartTime_1 = Time.time;
				moveTime = scrollStartTime_1 - scrollStartTime;
			}
		
				
	    if(isScrollMoveSlide){
	      
	      // No inertia runs when the drag ended at the offset it started from.
	      if(MoveScrollX == DownScrollPosX) return;
				
				if(isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
				else moveRangeX = MoveScrollX;
				
				if(moveTime > 1) moveTime = 0.9f;
				
				// In the ordinary range L is a speed: 180 px dragged in 0.3 s gives 180 / (0.3 *
				// 100) = 6 px per frame. moveTime is capped to 0.9 when above 1. Otherwise L is
				// the raw offset.
				float L = moveRangeX / ((isScrollOutLine ? moveTime : 1) * (isScrollOutLine ? 100 : 1f));	
				
				if (scrollPositionInfo.y > rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length)) {		
					scrollPositionInfo.y = rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length);												
					if(!isScrollOutLine) { L -= scrollPositionInfo.y; }		
					// The step shrinks linearly from L to 0 over 0.5 s. Above the limit the offset
					// is clamped first, then offset by the step, so an overshoot of 150 springs
					// back to the limit.
					var Y =  Mathf.Lerp(L, 0, (Time.time - cursorStartTime)*2);	
					scrollPositionInfo.y = scrollPositionInfo.y + Y;					
					if (Y == 0) {					
						cursorStartTime = -1;						
						isScrollMoveSlide = false;						
						isScrollhalfSlide = true;						
					}				
				}else{	
					var X =  Mathf.Lerp(L, 0, (Time.time - cursorStartTime)*2);									
					scrollPositionInfo.y = scrollPositionInfo.y + X;					
					if (X == 0) {					
						cursorStartTime = -1;						
						isScrollMoveSlide = false;						
						isScrollhalfSlide = true;						
					}				
				}		
			}
		}
		
		public virtual void slideItem()
		{
	    if(isScrollDragFlag){
				isScrollhalfSlide = false;
				isScrollClickButton = false;
				// Same drag and inertia rules as slideInfo, applied to the item list; with 8 rows
				// of height 100 and 4 visible, the drag is clamped to [-300, 700] and the ordinary
				// range is [0, 400].
				MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);

				var scrollShowLimitAddition = ItemscrollView_Length - 1;
				
				float scrollMaxPos = 0;
				
				if(MoveScrollX < -(rcBackSlot.height * scrollShowLimitAddition)){	
					MoveScrollX = -(rcBackSlot.height * scrollShowLimitAddition);	
					isScrollOutLine = false;
						
				}
				else if(MoveScrollX >= -(rcBackSlot.height * scrollShowLimitAddition) && MoveScrollX < scrollMaxPos){	
					MoveScrollX = MoveScrollX;	
					isScrollOutLine = false;		
				}
				else if(MoveScrollX > rcBackSlot.height * (ItemScrollTotal_Length-1))	{
					MoveScrollX = rcBackSlot.height * (ItemScrollTotal_Length-1);
					isScrollOutLine = false;
				}
				else if(MoveScrollX <= rcBackSlot.height * (ItemScrollTotal_Length-1) && MoveScrollX > (ItemScrollTotal_Length - ItemscrollView_Length) * rcBackSlot.height){					
					MoveScrollX = MoveScrollX;
					isScrollOutLine = false;
				}
				else isScrollOutLine = true;
					
				scrollPositionItem = new Vector2(scrollPositionItem.x, MoveScrollX);
				
				scrollStartTime_1 = Time.time;
				moveTime = scrollStartTime_1 - scrollStartTime;
			}
		
				
	    if(isScrollMoveSlide){
	      
	      if(MoveScrollX == DownScrollPosX) return;
				
				if(isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
				else moveRangeX = MoveScrollX;
				
				if(moveTime > 1) moveTime = 0.9f;
				
				float L = moveRangeX / ((isScrollOutLine ? moveTime : 1) * (isScrollOutLine ? 100 : 1f));	
				
				if (scrollPositionItem.y > rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length)) {		
					scrollPositionItem.y = rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length);												
					if(!isScrollOutLine) { L -= scrollPositionItem.y; }		
					var Y =  Mathf.Lerp(L, 0, (Time.time - cursorStartTime)*2);	
					scrollPositionItem.y = scrollPositionItem.y + Y;					
					if (Y == 0) {					
						cursorStartTime = -1;						
						isScrollMoveSlide = false;						
						isScrollhalfSlide = true;						
					}				
				}else{	
					var X =  Mathf.Lerp(L, 0, (Time.time - cursorStartTime)*2);									
					scrollPositionItem.y = scrollPositionItem.y + X;					
					if (X == 0) {					
						cursorStartTime = -1;						
						isScrollMoveSlide = false;						
						isScrollhalfSlide = true;						
					}				
				}		
			}
			
			// After the inertia ends, the item list is eased toward the nearest row boundary. A
			// remainder of at least half a row moves forward to the next row, a smaller one moves
			// back; the snap ends when a step equals the remaining gap.
			if(isScrollhalfSlide){				
				var mRemainder = scrollPositionItem.y % rcBackSlot.height;				
				if (mRemainder >= rcBackSlot.height / 2) {					
					var Y = Mathf.Lerp(0, rcBackSlot.height - mRemainder, (Time.time - halfStartTime)*0.3f);					
					scrollPositionItem.y = scrollPositionItem.y + Y;					
					if (Y == rcBackSlot.height - mRemainder) {						
						halfStartTime = -1;						
						isScrollhalfSlide = false;						
					}					
				} else if (mRemainder < rcBackSlot.height / 2) {					
					var Y = Mathf.Lerp(0, mRemainder, (Time.time - halfStartTime)*0.3f);
					scrollPositionItem.y = scrollPositionItem.y - Y;					
					if (Y == mRemainder) {						
						halfStartTime = -1;						
						isScrollhalfSlide = false;						
					}						
				}
			}
		}
		
		
		/// <summary>
		/// Returns the item row under the pointer, or -1. Row i spans rcBackSlot.y + rowHeight * i
		/// - scroll offset, so with row height 100, y 135 and offset 50, row 1 covers 185 to 285. A
		/// hit also has to fall inside the window of visible rows.
		/// </summary>
		public virtual int GetItemIdxByMousePos()
		{
			Vector2 mp = gi.GetMousePos();
			Rect cp;
			
			for(var i = 0; i < ItemScrollTotal_Length; i++){
				cp = new Rect(rcBackSlot.x, rcBackSlot.y + rcBackSlot.height * i - scrollPositionItem.y, rcBackSlot.width, rcBackSlot.height);
				if(cp.Contains(mp)){
					var cursorPositionBig = new Rect(rcBackSlot.x, rcBackSlot.y, rcBackSlot.width , rcBackSlot.height * ItemscrollView_Length);
					if(cursorPositionBig.Contains(mp)) {
						return i;
					}
				}
			}
			return -1;
		}

		public virtual void DrawGUI(float ad)
		{
			if(isSlideIn) {
				// Lerping from the moving slideX eases the panel in, and it always arrives once
				// 0.5 s have passed.
				slideX = (int) Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime) * 2);				
				if(slideX == (int) rcBG.x) isSlideIn = false;
			}else if(isSlideOut) {
				slideX = (int) Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);				
				if(slideX == gi.width) {
					isSlideOut = false;
					isShow = false;
				}
			}else slideX = (int) rcBG.x;

			float iVal;
			if(isLoading) {
				// Reaches 2 after 2 seconds, so an empty list shows a blank panel for that long
				// before anything is drawn.
				iVal = Mathf.Lerp(0, 2, (Time.time - loopStartTime) * 0.5f);
				if(iVal == 2) {
					loopStartTime = Time.time;
					isLoading = false;
				}else if(isLoading && iVal != 2) {					
					return;
				}
			}
			
			GUI.DrawTexture(new Rect( ad + slideX, rcBG.y, rcBG.width, rcBG.height), bg);

			float rcBackSlotX = 0;
			
			rcBackSlotX = ad + slideX + rcBG.width * 0.04f;

			GUI.skin = scrollSkin;
      // The info view sits 1.15 row heights above the item view.
      DrawScrollViewInfo(rcBackSlotX, rcBackSlot.y - (rcBackSlot.height * 1.15f), rcBackSlot.width, rcBackSlot.height * InfoscrollView_Length);
			DrawScrollViewItem(rcBackSlotX, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * ItemscrollView_Length);
			
			// An empty list shows a not-found label whose alpha fades from 0.5 to 0 over 2 s and
			// restarts when tmpScale hits 1.5; afterwards nameSt and GUI.color are set back so
			// later drawing is unaffected.
			if(ItemScrollTotal_Length == 0) {
				var tmpScale = Mathf.Lerp(0f, 1.5f, (Time.time - loopStartTime) * 0.5f);
				var fI = Mathf.Lerp(0.5f, 0, (Time.time - loopStartTime) * 0.5f);
				float fFade = fI;
				Color fTextColor = GUI.color;
				
				fTextColor.a = fFade;
				GUI.color = fTextColor;
				
				nameSt.alignment = TextAnchor.LowerCenter;
					nameSt.normal.textColor = new Color(1f, 1f, 1f);
				GUI.Label(new Rect(rcBackSlotX, rcBackSlot.y + (rcBackSlot.height/2), rcBackSlot.width, rcBackSlot.height), gi.GetText(gi.TXT_ITEM_NOT_FOUND),nameSt);
				nameSt.alignment = TextAnchor.LowerLeft;
				nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
				var myAlpha = 1f;			
				Color myColor = GUI.color;
				myColor.a = myAlpha;
				
				GUI.color = myColor;
			
				if(tmpScale == 1.5f) loopStartTime = Time.time;
			}
		}
    
		public virtual void DrawScrollViewInfo(float x, float y, float w, float h)
		{
			cursorPositionInfo = new Rect(x, y, w, h);
      // The content rect starts at the offset when it is negative and grows past the last row when
      // the offset is beyond the limit. This keeps BeginScrollView from clamping an overshoot;
      // e.g. with 8 rows of 100 and 4 visible, offset 550 gives height 550 - 400 + 800 = 950.
      var scrollDownSize = scrollPositionInfo.y >= 0 ? 0 : scrollPositionInfo.y;			
			var scrollMoveSize = scrollPositionInfo.y <= rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length) ? rcBackSlot.height*InfoScrollTotal_Length : 
																		scrollPositionInfo.y - (rcBackSlot.height*(InfoScrollTotal_Length - InfoscrollView_Length)) + (rcBackSlot.height*InfoScrollTotal_Length);
			scrollPositionInfo = GUI.BeginScrollView(cursorPositionInfo, scrollPositionInfo, new Rect(0, scrollDownSize, rcBackSlot.width, scrollMoveSize));
			
			GUI.EndScrollView();
		}
		
		public virtual void DrawScrollViewItem(float x, float y, float w, float h)
		{
			cursorPositionItem = new Rect(x, y, w, h);
      var scrollDownSize = scrollPositionItem.y >= 0 ? 0 : scrollPositionItem.y;			
			var scrollMoveSize = scrollPositionItem.y <= rcBackSlot.height * (ItemScrollTotal_Length - ItemscrollView_Length) ? rcBackSlot.height*ItemScrollTotal_Length : 
																		scrollPositionItem.y - (rcBackSlot.height*(ItemScrollTotal_Length - ItemscrollView_Length)) + (rcBackSlot.height*ItemScrollTotal_Length);
			scrollPositionItem = GUI.BeginScrollView(cursorPositionItem, scrollPositionItem, new Rect(0, scrollDownSize, rcBackSlot.width, scrollMoveSize));
	
			for(var i = 0; i < ItemScrollTotal_Length; i++){				
				// Rows that sit more than the visible height below the window, or more than two
				// rows above it, are skipped; with row height 100 and offset 250, rows 1 to 6 are
				// drawn.
				if(scrollPositionItem.y - (rcBackSlot.height * i) < -(rcBackSlot.height * ItemscrollView_Length)) continue;				
				else if(scrollPositionItem.y - (rcBackSlot.height * i) > rcBackSlot.height*2) continue;				
				 
				if(i >= ItemScrollTotal_Length) {					
					itemlist = i + 6;				
				}else{				
					itemlist = i;				
				}
				
				InvenItemInfo o = (InvenItemInfo) items[itemlist];
				int margin;
				if(i == effItemIdx){
					// The pressed row is drawn shifted right and down by 3% of a row height.
					margin = (int) (rcBackSlot.height * 0.03f);	
				}else{
					margin = 0;
				}
				
				GUI.DrawTexture(new Rect(margin, (rcBackSlot.height * i) + margin, rcBackSlot.width, rcBackSlot.height), btSlot[0]);
				GUI.DrawTexture(new Rect(rcIcon.x + margin, rcIcon.y + (rcBackSlot.height * i) + margin, rcIcon.width, rcIcon.height), btIcon[itemlist]);
				DrawItemText(rcIcon.width*1.4f + margin, rcBackSlot.height * i + margin, rcBackSlot.width, rcBackSlot.height, o);
				
				// Sold out takes precedence over the lock mark. The lock appears when buying isn't
				// possible or the current character's level is below availLevel, and the level
				// text appears only in the second case.
				if(o.goodsInfo.isSoldOut) {
					GUI.DrawTexture(new Rect(rcSoldOut.x + margin, rcSoldOut.y + (rcBackSlot.height * i) + margin, rcSoldOut.width, rcSoldOut.height), btSoldOut);
				}else if(!o.goodsInfo.isBuyPossible || gi.curChar.lv < o.availLevel) {
					GUI.DrawTexture(new Rect(rcLock.x + margin, rcLock.y + (rcBackSlot.height * i) + margin, rcLock.width, rcLock.height), btLock);
					if(gi.curChar.lv < o.availLevel)
          GUI.Label(new Rect(rcLock.x+margin, rcLock.y+ (rcBackSlot.height * i) + margin + rcLock.height, rcLock.width, rcBackSlot.height*0.3f), "Lv." + o.availLevel, levelSt);
				}
			}
					
			GUI.EndScrollView();
		}

		/// <summary>
		/// Draws name, description and price at 5%, 35% and 65% of the row height, each label one
		/// third of the row tall, in white, green and yellow.
		/// </summary>
		public virtual void DrawItemText(float x, float y, float w, float h, InvenItemInfo o)
		{

			if(gi.height <= 320){
				// On screens 320 pixels tall or less, a text measured with the current font that
				// fits in 80% of the width gets han12, otherwise han9; that font stays on nameSt
				// for the next label.
				if(nameSt.CalcSize(new GUIContent(o.goodsInfo.goodsName)).x <= w*0.8f)
					nameSt.font = fl.han12;
				else
					nameSt.font = fl.han9;
			}
      
			nameSt.normal.textColor = new Color(1, 1, 1);
			GUI.Label(new Rect(x, y + (rcBackSlot.height * 0.05f), w, h / 3), o.goodsInfo.goodsName, nameSt);
			
      
			if(gi.height <= 320 ){
				if(nameSt.CalcSize(new GUIContent(o.desc)).x <= w*0.8f)
						nameSt.font = fl.han12;
				else
						nameSt.font = fl.han9;
		  }
			
			nameSt.normal.textColor = new Color(0, 1, 0);
			GUI.Label(new Rect(x, y + (rcBackSlot.height * 0.35f), w, h / 3), o.desc, nameSt);
			nameSt.normal.textColor = new Color(1, 1, 0);
			// A price of 0 shows the localized free text instead of priceStr.
			var priceStr = (o.goodsInfo.price != 0) ? o.goodsInfo.priceStr : gi.GetText(gi.TXT_PRICE_FREE);
			GUI.Label(new Rect(x, y + (rcBackSlot.height * 0.65f), w, h / 3), priceStr, nameSt);
		}

	
		public virtual void Main()
		{
		}
	
}
