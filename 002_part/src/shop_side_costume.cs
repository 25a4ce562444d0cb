/*
 * Runs a five-tab costume shop list (uniform, bat, glove, shoes, helmet) for one character slot,
 * drawn with Unity's immediate-mode GUI. LoadRes finds the sound, game-info and network
 * components, fetches each category's goods through LoadCharInventory and computes the layout.
 * ShowShopSideCostume must follow it to build the text styles and size each list. Input then flows
 * through UpdateSub: a tab press switches CurrentTap, a vertical drag scrolls and glides the
 * active list, and a tap previews an item on gi.curChar.costume or, on a repeat tap of the
 * previewed row, sends OnBuyCostumeClicked. DrawGUI renders the panel, the active list and a bonus
 * banner from the state these calls share.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using BrateBex.Game.Drariria.CommGame2Drariria;
using Hashtable = System.Collections.Hashtable;
using ArrayList = System.Collections.ArrayList;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Expects scene objects named SFX, GameInfo and Network to exist when LoadRes runs. The Focus* and
/// OnBuyCostumeClicked messages it sends are handled by other components on the same GameObject.
/// </summary>
[System.Serializable]
public class shop_side_costume : MonoBehaviour {
    /// <summary>
    /// Shared game state: screen size, scale, the character slots, the current character's costume
    /// and localized text.
    /// </summary>
    private game_info gi;
	private play_sound sfx;
	/// <summary>
	/// Supplies each category's goods list for a character in LoadCharInventory.
	/// </summary>
	private NetAdaptor net;
	
	/// <summary>
	/// Row background texture; its scaled size becomes rcBackSlot, the height of every list row.
	/// </summary>
	private Texture2D  btBackSlot;
	private Texture2D  bg;
	private Texture2D   black;
	/// <summary>
	/// Six tab images. Indices 0 to 4 are the uniform, bat, glove, shoes and helmet tabs, and index
	/// 5 is the highlight drawn over the active tab.
	/// </summary>
	private Texture2D[] btIcon;
	/// <summary>
	/// Only index 0 is drawn by this class, as every row's background.
	/// </summary>
	private Texture2D[] btSlot;
	private Texture2D  imgSoldOut;
	private Texture2D  imgLock;
	
	/// <summary>
	/// Per-item icons, parallel to the goods list of the same category: entry i belongs to list
	/// item i.
	/// </summary>
	private Texture2D[]		btUniform;
	private Texture2D[]		btBat;
	private Texture2D[]		btGlove;
	private Texture2D[]		btShoes;
	private Texture2D[]		btHelmet;
	
	/// <summary>
	/// Tab hit areas used by UpdateButton; all five share btIcon[0]'s size and differ only in y.
	/// </summary>
	private Rect rcIcon_Uniform;
	private Rect rcIcon_Bat;
	private Rect rcIcon_Glove;
	private Rect rcIcon_Shoes;
	private Rect rcIcon_Helmet;
	
	/// <summary>
	/// Icon placement inside one row: x and y are offsets from the row's top-left corner in
	/// scroll-view coordinates.
	/// </summary>
	private Rect rcIcon;
	private Rect rcBG;
	/// <summary>
	/// Banner area for the special-costume bonus text, near the top-left of the screen.
	/// </summary>
	private Rect rcAlvarez;
	/// <summary>
	/// One list row: x and y are the list's top-left, width and height a single row. Hit testing,
	/// scrolling and drawing all step by its height.
	/// </summary>
	private Rect rcBackSlot;
	private Rect rcCostume;
	private Rect rcScrollLine;
	/// <summary>
	/// Start of the release glide; the slide methods measure the glide's decay from here.
	/// </summary>
	private float cursorStartTime = 0;
	/// <summary>
	/// Time the current drag began; together with scrollStartTime_1 it gives moveTime, the drag
	/// duration.
	/// </summary>
	private float scrollStartTime = 0;
	private float scrollStartTime_1 = 0;
	/// <summary>
	/// Start of the snap-to-row phase, stamped at release together with cursorStartTime.
	/// </summary>
	private float halfStartTime = 0;
	private float autoStartTime = 0;
	
	 
	/// <summary>
	/// Tab ids. ACTIVE_* and SCROLLITEM_* share the values 0 to 4, and SCROLLITEM_* doubles as an
	/// index into the five-entry showItemIdx, so the values must stay within 0..4.
	/// </summary>
	public static int ACTIVE_NONE	 = -1;
	public static int ACTIVE_BAT	 =  1;
	public static int ACTIVE_GLOVE	 =  2;
	public static int ACTIVE_SHOES	 =  3;
	public static int ACTIVE_HELMET	 =  4;
	
	public static int SCROLLITEM_BAT	 =  1;
	public static int SCROLLITEM_GLOVE	 =  2;
	public static int SCROLLITEM_SHOES	 =  3;
	public static int SCROLLITEM_HELMET	 =  4;
	 
	public static int ACTIVE_UNIFORM = 0;
	
	public static int SCROLLITEM_UNIFORM = 0;
	
	/// <summary>
	/// Screen scale factor from gi.GetScale(), applied to every texture size.
	/// </summary>
	private float scale=0.0f;
	
	
	private Vector2 scrollPosition=Vector2.zero;
	/// <summary>
	/// Start time for the panel's slide-in or slide-out in DrawGUI.
	/// </summary>
	private float startTime=0.0f;
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	/// <summary>
	/// Current x of the panel during slide-in or slide-out; DrawGUI draws the panel at ad + slideX.
	/// </summary>
	private int slideX;
	/// <summary>
	/// While true, UpdateSub ignores all input.
	/// </summary>
	private bool isKeyBlock;
	private GUIStyle numSt;
	private GUIStyle numLSt;
	private GUIStyle nameSt;
	private GUIStyle nameLSt;
	private GUIStyle homerunSt;
	private GUIStyle levelSt;
	private int charPlace;	
	private int rivalNum;
	
	/// <summary>
	/// Screen rect of the visible list. The active DrawScrollView* writes it on every draw, and
	/// UpdateSlide reads it to decide whether a held press may start a drag. Until the first draw
	/// it is zero-sized.
	/// </summary>
	private Rect cursorPosition;
	/// <summary>
	/// Vertical scroll offset per tab, kept separately so each list remembers its own position; the
	/// slide code changes only y.
	/// </summary>
	private Vector2 scrollPositionUniform = Vector2.zero;
	private Vector2 scrollPositionBat = Vector2.zero;
	private Vector2 scrollPositionGlove = Vector2.zero;
	private Vector2 scrollPositionShoes = Vector2.zero;
	private Vector2 scrollPositionHelmet = Vector2.zero;
	
	private Vector2 btEvent=Vector2.zero;
	private bool faceClick;
	 
	public int CurrentTap	 = 0;
	
	/// <summary>
	/// Index into gi.slots of the character being dressed.
	/// </summary>
	private int charSlotIdx;
	/// <summary>
	/// Tab under a held press, or ACTIVE_NONE after release.
	/// </summary>
	private int activeBt    = ACTIVE_NONE;
	private int effectBt    = ACTIVE_NONE;
	/// <summary>
	/// Row last previewed on each tab, indexed by CurrentTap; -1 means none yet. A tap on the row
	/// stored here buys the item instead of previewing it.
	/// </summary>
	private int[] showItemIdx= new int[]{ -1, -1, -1, -1, -1 };
	/// <summary>
	/// Row under the pointer at the last press, or -1. It is cleared on every release, and the
	/// pressed row is drawn slightly offset.
	/// </summary>
	private int effItemIdx = -1;
	private float effItemTime = -1;
	
	/// <summary>
	/// Fallback returned by GetScrollPos when CurrentTap is none of the five tabs.
	/// </summary>
	private Vector2 ScrollPos=Vector2.zero;
	/// <summary>
	/// Pointer screen y, first at the press and again at drag start.
	/// </summary>
	private float DownPosX ;
	/// <summary>
	/// Scroll offset of the active list when the drag started.
	/// </summary>
	private float DownScrollPosX ;
	/// <summary>
	/// Distance the release glide works from; see the slide methods.
	/// </summary>
	private float moveRangeX ;
	private float moveTime ;
	/// <summary>
	/// Scroll offset computed from the drag; it is compared with DownScrollPosX to tell whether the
	/// list moved at all.
	/// </summary>
	private float MoveScrollX;
	/// <summary>
	/// Set while a drag is in progress; a release that ends a drag never counts as an item tap.
	/// </summary>
	private bool isScrollDragFlag;
	private bool isScrollClickButton;
	/// <summary>
	/// Release glide in progress.
	/// </summary>
	private bool isScrollMoveSlide;
	/// <summary>
	/// Snap-to-nearest-row phase in progress, entered when the glide's slice reaches zero.
	/// </summary>
	private bool isScrollhalfSlide;
	private bool isScrollSelectCharSlide;
	float myCharNum = 10;
	/// <summary>
	/// Placeholder counts; ShowShopSideCostume replaces each with the length of its list.
	/// </summary>
	int  UniformScrollTotal_Length	= 11;
	int  BatScrollTotal_Length 		= 3;
	int  GloveScrollTotal_Length 	= 11;
	int  ShoesScrollTotal_Length 	= 11;
	int  HelmetScrollTotal_Length 	= 11 ;
	/// <summary>
	/// Number of rows visible at once; a list with no more rows than this cannot be dragged.
	/// </summary>
	int  scrollView_Length 			= 4;
	/// <summary>
	/// Set by the drag phase when the offset lies within 0..h*(total-4) for row height h; it
	/// selects how the release glide computes its distance.
	/// </summary>
	bool isScrollOutLine;
	
	/// <summary>
	/// Skin set as GUI.skin before the list scroll views are drawn.
	/// </summary>
	public GUISkin scrollSkin;
	 
	/// <summary>
	/// Goods lists of InvenItemInfo entries per category, filled by LoadCharInventory.
	/// </summary>
	Array helmet = new Array();
	Array glove = new Array();
	Array uniform = new Array();
	Array bat = new Array();
	Array shoes = new Array();
	
	/// <summary>
	/// Start of the two-second cycle behind the empty-list message fade; reset on each tab press.
	/// </summary>
	float loopStartTime = 0;
	bool isLoading = false;
	/// <summary>
	/// Bonus text for the selected costume, or null for no banner.
	/// </summary>
	string strSpecialCostume = null;
	
	/// <summary>
	/// Must run before ShowShopSideCostume, UpdateSub and DrawGUI. charNum is the gi.slots index,
	/// dugout supplies panel, tab, row and item textures, and shop supplies the sold-out and lock
	/// marks.
	/// </summary>
	public virtual void LoadRes( int charNum,AssetBundle dugout,AssetBundle shop ) {
		charSlotIdx = charNum;
		
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));	 	
		// An empty or unnamed slot ends setup here, leaving textures, rectangles and goods lists
		// at their initial values.
		if( gi.slots[charSlotIdx] == null || String.IsNullOrEmpty( gi.slots[charSlotIdx].charName ) || gi.slots[charSlotIdx].charName.Length == 0 )
			return;
		
		// Runs before the layout code because rcIcon is derived from the item texture arrays it
		// creates.
		LoadCharInventory( dugout );
		 
		btBackSlot = (Texture2D)dugout.Load("List_di", typeof(Texture2D));
		 
		bg  = (Texture2D)dugout.Load("Shop_Bg_Costume", typeof(Texture2D));
		// A white texture; drawn under a GUI.color alpha, it gives the banner its translucent
		// backing.
		black=(Texture2D)Resources.Load("gui/white", typeof(Texture2D));	
		
		imgSoldOut = (Texture2D)shop.Load( "Mark_Soldout", typeof(Texture2D) );
		imgLock    = (Texture2D)shop.Load( "Mark_UnlockEquip", typeof(Texture2D) );
		
		btIcon = new Texture2D[6];
		btIcon[0] = (Texture2D)dugout.Load("Shop_Btn_Costume_Menu_Uniform", typeof(Texture2D));
		btIcon[1] = (Texture2D)dugout.Load("Shop_Btn_Costume_Menu_Bat", typeof(Texture2D));
		btIcon[2] = (Texture2D)dugout.Load("Shop_Btn_Costume_Menu_Glove", typeof(Texture2D));
		btIcon[3] = (Texture2D)dugout.Load("Shop_Btn_Costume_Menu_Shoes", typeof(Texture2D));
		btIcon[4] = (Texture2D)dugout.Load("Shop_Btn_Costume_Menu_Helmet", typeof(Texture2D));
		btIcon[5] = (Texture2D)dugout.Load("Shop_Btn_Costume_Menu_Se", typeof(Texture2D));
		
		btSlot = new Texture2D[4];
		btSlot[0] = (Texture2D)dugout.Load("List_di", typeof(Texture2D));
		btSlot[1] = (Texture2D)dugout.Load("List_no", typeof(Texture2D));
		btSlot[2] = (Texture2D)dugout.Load("List_se", typeof(Texture2D));
		btSlot[3] = (Texture2D)dugout.Load("List_UnlockEquip", typeof(Texture2D));
		
		scrollSkin = ( GUISkin )Resources.Load( "blank_skin", typeof( GUISkin ));
		
		// Every pixel size below is a texture size times this scale.
		scale=gi.GetScale();
		
		// The panel starts at 48% of the screen width and 18% of its height and is sized to the
		// scaled background.
		rcBG      = new Rect( gi.width * 0.48f, gi.height * 0.18f, (bg.width*scale), (bg.height*scale) );
		rcAlvarez = new Rect( gi.width * 0.02f, gi.height * 0.15f, gi.width*0.43f, gi.height*0.08f );
		// The list starts 23% across the panel; this rect's height is the row pitch used
		// everywhere.
		rcBackSlot = new Rect( rcBG.x+rcBG.width*0.23f, rcBG.y+(btBackSlot.height*0.13f), (btBackSlot.width*scale), (btBackSlot.height*scale) );
		
		// Tabs stack down the panel's left edge one icon height apart, starting 0.15 icon heights
		// down. With icon height 100 and scale 0.5, their tops sit 7.5, 57.5, 107.5, 157.5 and
		// 207.5 below rcBG.y.
		rcIcon_Uniform = new Rect( rcBG.x, rcBG.y+(btIcon[0].height*scale*0.15f), (btIcon[0].width*scale), (btIcon[0].height)*scale );
		rcIcon_Bat = new Rect( rcBG.x, rcBG.y+(btIcon[0].height*scale*1.15f), (btIcon[0].width*scale), (btIcon[0].height)*scale );
		rcIcon_Glove = new Rect( rcBG.x, rcBG.y+(btIcon[0].height*scale*2.15f), (btIcon[0].width*scale), (btIcon[0].height)*scale );
		rcIcon_Shoes = new Rect( rcBG.x, rcBG.y+(btIcon[0].height*scale*3.15f), (btIcon[0].width*scale), (btIcon[0].height)*scale );
		rcIcon_Helmet = new Rect( rcBG.x, rcBG.y+(btIcon[0].height*scale*4.15f), (btIcon[0].width*scale), (btIcon[0].height)*scale );

		// rcIcon is sized from the first helmet texture, or from the first icon of the other lists
		// when the helmet list is empty. With no icons at all, rcIcon is left as it is.
		Texture2D iconTex = btHelmet.Concat( btUniform ).Concat( btBat ).Concat( btGlove ).Concat( btShoes ).FirstOrDefault();
		// x and y are fractions of the icon size, so the icon sits a little in from the row's
		// corner.
		if( iconTex != null )
			rcIcon = new Rect( iconTex.width*scale*0.1f, iconTex.height*scale*0.14f, (iconTex.width*scale), (iconTex.height)*scale );
		
		// The panel opens on the uniform tab.
		CurrentTap = 0;
	}
	
	
	
	/// <summary>
	/// For each of the five categories, fetches the goods offered to the slot's originCharIdx and
	/// loads one icon per entry, named by its item code. Entries whose code matches an item already
	/// in the slot's matching list are marked sold out. The flag is only ever set here, never
	/// cleared: with offered codes 101 and 102 and 102 owned, only the second entry is marked. Each
	/// check scans the whole owned list.
	/// </summary>
	public virtual void LoadCharInventory ( AssetBundle ab ){ 
		
		Debug.Log("LoadCharInventory : name=" + gi.slots[charSlotIdx].charName + ", originidx=" + gi.slots[charSlotIdx].originCharIdx );
		helmet = net.GetGoodsInfo( (int)gi.slots[charSlotIdx].originCharIdx, (ITEM_TYPE)game_info.ITEM_TYPE_HELMET );
		glove = net.GetGoodsInfo( (int)gi.slots[charSlotIdx].originCharIdx, (ITEM_TYPE)game_info.ITEM_TYPE_GLOVE );
		uniform = net.GetGoodsInfo( (int)gi.slots[charSlotIdx].originCharIdx, (ITEM_TYPE)game_info.ITEM_TYPE_UNIFORM );
		bat		= net.GetGoodsInfo( (int)gi.slots[charSlotIdx].originCharIdx, (ITEM_TYPE)game_info.ITEM_TYPE_BAT );
		shoes	= net.GetGoodsInfo( (int)gi.slots[charSlotIdx].originCharIdx, (ITEM_TYPE)game_info.ITEM_TYPE_SHOES );
		
		// Arrays are sized to the lists so that row i's icon is at index i; an empty list gives an
		// empty array.
		btHelmet = new Texture2D[ helmet.length ];
		btGlove  = new Texture2D[ glove.length ];
		btUniform = new Texture2D[ uniform.length ];
		btBat  = new Texture2D[ bat.length ];
		btShoes  = new Texture2D[ shoes.length ];
		
		InvenItemInfo item=null;
		InvenItemInfo myitem=null;
		
		for(int i=0; i<helmet.length; i++ ) {
			item = (InvenItemInfo)helmet[i];
			// Concatenating with string.Empty turns the numeric item code into the asset name.
			btHelmet[i] = (Texture2D)( ab.Load( string.Empty + item.itemCode , typeof( Texture2D ) ));
			
			for ( int k=0; k < gi.slots[charSlotIdx].helmet.length; k++ ) {
				myitem = (InvenItemInfo)gi.slots[charSlotIdx].helmet[k];
					
				if( myitem.itemCode == item.itemCode ) {
					item.goodsInfo.isSoldOut = true;
				}
			}
		}
		
		for(int i=0; i<glove.length; i++ ) {
			item = (InvenItemInfo)glove[i];
			btGlove[i] = (Texture2D)( ab.Load( string.Empty + item.itemCode, typeof( Texture2D ) ));
			
			for ( int k=0; k < gi.slots[charSlotIdx].glove.length; k++ ) {
				myitem = (InvenItemInfo)gi.slots[charSlotIdx].glove[k];
					
				if( myitem.itemCode == item.itemCode ) {
					item.goodsInfo.isSoldOut = true;
				}
			}
		}
		
		for(int i=0; i<uniform.length; i++ ) {
			item = (InvenItemInfo)uniform[i];
			btUniform[i] = (Texture2D)( ab.Load( string.Empty + item.itemCode, typeof( Texture2D ) ));
			
			for ( int k=0; k < gi.slots[charSlotIdx].uniform.length; k++ ) {
				myitem = (InvenItemInfo)gi.slots[charSlotIdx].uniform[k];
					
				if( myitem.itemCode == item.itemCode ) {
					item.goodsInfo.isSoldOut = true;
				}
			}
		}
		
		for(int i=0; i<bat.length; i++ ) {
			item = (InvenItemInfo)bat[i];
			btBat[i] = (Texture2D)( ab.Load( string.Empty + item.itemCode, typeof( Texture2D ) ));
			
			for ( int k=0; k < gi.slots[charSlotIdx].bat.length; k++ ) {
				myitem = (InvenItemInfo)gi.slots[charSlotIdx].bat[k];
					
				if( myitem.itemCode == item.itemCode ) {
					item.goodsInfo.isSoldOut = true;
				}
			}
		}
		
		for(int i=0; i<shoes.length; i++ ) {
			item = (InvenItemInfo)shoes[i];
			btShoes[i] = (Texture2D)( ab.Load( string.Empty + item.itemCode, typeof( Texture2D ) ));
			
			for ( int k=0; k < gi.slots[charSlotIdx].shoes.length; k++ ) {
				myitem = (InvenItemInfo)gi.slots[charSlotIdx].shoes[k];
					
				if( myitem.itemCode == item.itemCode ) {
					item.goodsInfo.isSoldOut = true;
				}
			}
		}
		 
	}
	
	
	/// <summary>
	/// Builds the text styles that DrawGUI uses and copies each list's length into its scroll
	/// total. Must follow LoadRes, since these totals bound the hit testing, scrolling and drawing
	/// loops that index the goods and icon arrays.
	/// </summary>
	public virtual void ShowShopSideCostume() { 
		
		font_list fl=(font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		numSt=new GUIStyle();
		numSt.alignment=TextAnchor.LowerCenter;
		numSt.normal.textColor= new Color(0.286f,0.286f,0.286f);
		// Screens taller than 320 pixels get the larger font of each pair.
		numSt.font=(gi.height>320)?fl.font24:fl.font16;
		
		numLSt=new GUIStyle();
		numLSt.alignment=TextAnchor.LowerCenter;
		numLSt.normal.textColor= new Color(0.921f,0.172f,0.196f);
		numLSt.font=(gi.height>320)?fl.font48:fl.font24;
		
		nameSt=new GUIStyle();
		nameSt.alignment=TextAnchor.LowerLeft;
		nameSt.normal.textColor= new Color(1,0,0);
		nameSt.font=(gi.height>320)?fl.font24:fl.font16;
		
		nameLSt=new GUIStyle();
		nameLSt.alignment=TextAnchor.MiddleCenter;
		nameLSt.normal.textColor= new Color(0.286f,0.286f,0.286f);
		nameLSt.font=(gi.height>320)?fl.font24:fl.font16;
		
		homerunSt=new GUIStyle();
		homerunSt.alignment=TextAnchor.LowerLeft;
		homerunSt.normal.textColor= new Color(0.05f,0.443f,0.529f);
		homerunSt.font=(gi.height>320)?fl.font16:fl.font10;
		
		levelSt=new GUIStyle();
		levelSt.alignment=TextAnchor.UpperCenter;
		levelSt.normal.textColor= new Color(0.9f,0.1f,0.1f);
		levelSt.font=(gi.height>320)?fl.font16:fl.font10;
		
		// From here on the totals match the lists, so the row loops stay within each list.
		UniformScrollTotal_Length = uniform.length;
		BatScrollTotal_Length = bat.length;
		GloveScrollTotal_Length = glove.length;
		ShoesScrollTotal_Length = shoes.length;
		HelmetScrollTotal_Length = helmet.length; 
	}
	
	/// <summary>
	/// Per-frame input entry. Tab presses are handled before list input, so on a tab press
	/// CurrentTap changes before UpdateSlide hit-tests the new list.
	/// </summary>
	public virtual void UpdateSub() {
		if(isKeyBlock || !gi.isInputAvail) return;
		UpdateButton();
		UpdateSlide();
	}
	

	/// <summary>
	/// On a press inside a tab rect, plays a tick, makes that tab current, restarts the empty-list
	/// timer, rebuilds the bonus text and sends the tab's Focus message. A release only clears
	/// activeBt; effectBt keeps the last tab.
	/// </summary>
	public virtual void UpdateButton() {
		Vector3 ptMouse = gi.GetMousePos();
		 
		if( Input.GetMouseButtonDown( 0 )) {
			if( rcIcon_Uniform.Contains( ptMouse )) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt    = ACTIVE_UNIFORM;
				effectBt    = ACTIVE_UNIFORM;
				loopStartTime = Time.time;
				CurrentTap = SCROLLITEM_UNIFORM;
				
				// Runs before UpdateSlide updates effItemIdx for this press, so it sees the index
				// left by the last release.
				BuildSpecialCostumeString();
				
				// Unity's SendMessage delivers this to every component on this GameObject that has
				// a FocusUniform method.
				SendMessage("FocusUniform");
			} else if( rcIcon_Bat.Contains( ptMouse )) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt    = ACTIVE_BAT;
				effectBt    = ACTIVE_BAT;
				loopStartTime = Time.time;
				CurrentTap = SCROLLITEM_BAT;
				
				BuildSpecialCostumeString();
				
				SendMessage("FocusBat");
			} else if( rcIcon_Glove.Contains( ptMouse ) ) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt    = ACTIVE_GLOVE;
				effectBt    = ACTIVE_GLOVE;
				loopStartTime = Time.time;
				CurrentTap = SCROLLITEM_GLOVE;
				
				BuildSpecialCostumeString();
				
				SendMessage("FocusGlove");
			} else if( rcIcon_Shoes.Contains( ptMouse )) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt    = ACTIVE_SHOES;
				effectBt    = ACTIVE_SHOES;
				loopStartTime = Time.time;
				CurrentTap = SCROLLITEM_SHOES;
				
				BuildSpecialCostumeString();
				
				SendMessage("FocusShoes");
			} else if( rcIcon_Helmet.Contains( ptMouse )) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt    = ACTIVE_HELMET;
				effectBt    = ACTIVE_HELMET;
				loopStartTime = Time.time;
				CurrentTap = SCROLLITEM_HELMET;
				
				BuildSpecialCostumeString();
				
				SendMessage("FocusHelmet");
			} 
		} else if( Input.GetMouseButtonUp( 0 )) {
			activeBt    = ACTIVE_NONE;	
		}	
	}
	
	/// <summary>
	/// Scrolls all five lists back to the top and selects the uniform tab; the glide and snap flags
	/// are left as they are.
	/// </summary>
	public virtual void constumeScrollPosition() { 
		
		scrollPositionUniform.y = 0;
		scrollPositionBat.y = 0;
		scrollPositionGlove.y = 0;
		scrollPositionShoes.y = 0;
		scrollPositionHelmet.y = 0;
		CurrentTap = SCROLLITEM_UNIFORM;
		
	}
	
	/// <summary>
	/// Forgets the previewed row of every tab, so the next tap on any row previews it rather than
	/// buying it.
	/// </summary>
	public virtual void ClearShowCostume() {
		showItemIdx= new int[]{ -1, -1, -1, -1, -1 };
	}
	
	/// <summary>
	/// Returns the offset of the current tab's list; UpdateSlide takes its y as the drag's starting
	/// offset.
	/// </summary>
	public virtual Vector2 GetScrollPos() { 
		if( CurrentTap == SCROLLITEM_UNIFORM )
			return scrollPositionUniform;
		else if( CurrentTap == SCROLLITEM_BAT )
			return scrollPositionBat;
		else if( CurrentTap == SCROLLITEM_GLOVE )
			return scrollPositionGlove;
		else if( CurrentTap == SCROLLITEM_SHOES )
			return scrollPositionShoes;
		else if( CurrentTap == SCROLLITEM_HELMET )
			return scrollPositionHelmet;
		else
			return ScrollPos;
	}

	/// <summary>
	/// Handles list input in three cases. A press records where it started and which row it hit, a
	/// hold may become a drag, and a release either starts the glide or acts on the pressed row.
	/// Afterwards the current tab's slide method runs to apply the drag, glide and snap.
	/// </summary>
	public virtual void UpdateSlide() {
		if( Input.GetMouseButtonDown( 0 )) {
			// Holds the pointer's y, since all list movement is vertical.
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
			// Row under the pointer at press, or -1. The release acts on this row, not on the row
			// where the pointer lifts.
			effItemIdx = GetItemIdxByMousePos();
		} else if( Input.GetMouseButton( 0 )){
			if ( !isScrollDragFlag ) {
				// Each empty branch rejects one case: movement within 10 pixels of the press, or a
				// pointer outside the visible list. Only the final block starts a drag.
				if ( ( DownPosX-10 ) <= Input.mousePosition.y && ( DownPosX+10 ) >= Input.mousePosition.y ){ } else 
				if (gi.GetMousePos().x < cursorPosition.x){ } else 
				if (gi.GetMousePos().x > (cursorPosition.x+cursorPosition.width)){ } else 
				if (gi.GetMousePos().y < cursorPosition.y){ } else 
				if (gi.GetMousePos().y > (cursorPosition.y+cursorPosition.height)){ } else
				{
					if( CurrentTap == SCROLLITEM_UNIFORM ) {
						// A list that fits in the view cannot be dragged; this return also skips
						// the slide call for this frame.
						if( UniformScrollTotal_Length <= scrollView_Length ) return;
					} else if( CurrentTap == SCROLLITEM_BAT ) {
						if( BatScrollTotal_Length <= scrollView_Length ) return;
					} else if( CurrentTap == SCROLLITEM_GLOVE ) {
						if( GloveScrollTotal_Length <= scrollView_Length ) return;
					} else if( CurrentTap == SCROLLITEM_SHOES ) {
						if( ShoesScrollTotal_Length <= scrollView_Length ) return;
					} else if( CurrentTap == SCROLLITEM_HELMET ) {
						if( HelmetScrollTotal_Length <= scrollView_Length ) return;
					}
					isScrollDragFlag=true;
					// Re-anchors at the current y so the 10-pixel dead zone does not make the list
					// jump.
					DownPosX = Input.mousePosition.y;
					DownScrollPosX = GetScrollPos().y;
					scrollStartTime = Time.time;
				}
			}        
		} else if( Input.GetMouseButtonUp( 0 ) ) {
			// A drag ends without selecting anything, and the glide and snap timers start here.
			if(isScrollDragFlag) {
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
				 
			} else if( effItemIdx >= 0 ) {
				// A first tap on a row previews it on the character, and a tap on the row already
				// previewed for this tab asks to buy it. For example, tapping row 2 previews it,
				// tapping row 2 again sends OnBuyCostumeClicked, and tapping row 3 instead
				// previews row 3.
				if( showItemIdx[CurrentTap] != effItemIdx ) {
					 
					InvenItemInfo item = null;
					sfx.Play(play_sound.SFX_BUTTON_01);
					
					if( CurrentTap == SCROLLITEM_UNIFORM ) {
						item = (InvenItemInfo)uniform[effItemIdx];
						gi.curChar.costume.ChangeUniform( item.meshName, item.texName );
					} else if( CurrentTap == SCROLLITEM_BAT ) {
						item = (InvenItemInfo)bat[effItemIdx];
						gi.curChar.costume.ChangeBat( item.meshName, item.texName );
					} else if( CurrentTap == SCROLLITEM_GLOVE ) {
						item = (InvenItemInfo)glove[effItemIdx];
						gi.curChar.costume.ChangeGlove( item.meshName, item.texName );
					} else if( CurrentTap == SCROLLITEM_SHOES ) {
						item = (InvenItemInfo)shoes[effItemIdx];
						gi.curChar.costume.ChangeShoes( item.meshName, item.texName );
					} else if( CurrentTap == SCROLLITEM_HELMET ) {
						item = (InvenItemInfo)helmet[effItemIdx];
						gi.curChar.costume.ChangeHelmet( item.meshName, item.texName );
					}
					
					// Recorded per tab, so each tab keeps its own preview.
					showItemIdx[CurrentTap] = effItemIdx;
					
					// Called before effItemIdx is cleared below, so the banner reflects the tapped
					// item.
					BuildSpecialCostumeString();
				} else {
					 
					sfx.Play(play_sound.SFX_TICK_02);
					
					InvenItemInfo item3 = null;
					if( CurrentTap == SCROLLITEM_UNIFORM ) {
						item3 = (InvenItemInfo)uniform[effItemIdx];
					} else if( CurrentTap == SCROLLITEM_BAT ) {
						item3 = (InvenItemInfo)bat[effItemIdx];
					} else if( CurrentTap == SCROLLITEM_GLOVE ) {
						item3 = (InvenItemInfo)glove[effItemIdx];
					} else if( CurrentTap == SCROLLITEM_SHOES ) {
						item3 = (InvenItemInfo)shoes[effItemIdx];
					} else if( CurrentTap == SCROLLITEM_HELMET ) {
						item3 = (InvenItemInfo)helmet[effItemIdx];
					}
					
					
					// The receiving component gets the row's InvenItemInfo; no state in this class
					// changes.
					SendMessage("OnBuyCostumeClicked", item3);
				}
			}
			// Cleared on every release, after a drag as well as after a tap.
			effItemIdx = -1;
		}
		
		// Runs on every frame that passes the input gate, even with no button held, so the glide
		// and snap keep animating.
		if( CurrentTap == SCROLLITEM_UNIFORM )
			slideUniform();
		else if( CurrentTap == SCROLLITEM_BAT )
			slideBat();
		else if( CurrentTap == SCROLLITEM_GLOVE )
			slideGlove();
		else if( CurrentTap == SCROLLITEM_SHOES )
			slideShoes();
		else if( CurrentTap == SCROLLITEM_HELMET )
			slideHelmet();
		
	}
	
	/// <summary>
	/// Finds the row under the pointer by stepping down from rcBackSlot.y one row height at a time,
	/// shifted up by the tab's scroll offset, and accepts a hit only within the four visible rows.
	/// With rcBackSlot.y 100, row height 50, offset 75 and pointer y 160, row 2 spans 125 to 175
	/// and is returned. Returns -1 when no row matches, including for an empty list.
	/// </summary>
	public virtual int GetItemIdxByMousePos() { 
		
		int totalLen = 0;
		Vector2 scrollPos2 = new Vector2(0, 0);
		
		if( CurrentTap == SCROLLITEM_UNIFORM ) {
			totalLen = UniformScrollTotal_Length;
			scrollPos2 = scrollPositionUniform;
		} else if( CurrentTap == SCROLLITEM_BAT ) {
			totalLen = BatScrollTotal_Length;
			scrollPos2 = scrollPositionBat;
		} else if( CurrentTap == SCROLLITEM_GLOVE ) {
			totalLen = GloveScrollTotal_Length;
			scrollPos2 = scrollPositionGlove;
		} else if( CurrentTap == SCROLLITEM_SHOES ) {
			totalLen = ShoesScrollTotal_Length;
			scrollPos2 = scrollPositionShoes;
		} else if( CurrentTap == SCROLLITEM_HELMET ) {
			totalLen = HelmetScrollTotal_Length;
			scrollPos2 = scrollPositionHelmet;
		} 
		
		Vector2 ptMouseU = gi.GetMousePos();
		Rect rcTouchArea = new Rect(rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollView_Length);
		
		for( int i=0; i<totalLen; i++ ) {
			Rect rcBT = new Rect(rcBackSlot.x, rcBackSlot.y + rcBackSlot.height * i - scrollPos2.y
				                     , rcBackSlot.width, rcBackSlot.height);
			
			if( rcBT.Contains(ptMouseU) && rcTouchArea.Contains(ptMouseU)) {
				return i;
			}
		}
		return -1;
	}
	
		
	/// <summary>
	/// Moves the uniform list in three phases, each gated by a flag. While dragging, the offset
	/// follows the pointer, clamped between three rows above the top and the last item at the top
	/// of the view. After release, a glide adds a shrinking slice each frame, and once that slice
	/// reaches zero a snap pulls the offset to the nearest row boundary.
	/// </summary>
	public virtual void slideUniform(){
		
		if( isScrollDragFlag ) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;	
			
			float totalLen =( scrollView_Length - 1);
			// Pointer screen y grows upward, so dragging up raises the offset and moves the rows
			// up.
			MoveScrollX = DownScrollPosX + ( Input.mousePosition.y - DownPosX );
			float resPos=0;
			
			// With row height 50 and 11 items, values below -150 are clamped and -150 to 0 is top
			// overshoot. 0 to 350 is the normal range and sets isScrollOutLine, 350 to 500 is
			// bottom overshoot, and values above 500 are clamped.
			if (MoveScrollX < (-(rcBackSlot.height * totalLen))) { 
				MoveScrollX =( -(rcBackSlot.height * totalLen));
				isScrollOutLine = false;
			} else if ((MoveScrollX >= (-(rcBackSlot.height * totalLen))) && (MoveScrollX < 0)) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else if (MoveScrollX > (rcBackSlot.height * ( UniformScrollTotal_Length - 1))) { 
				MoveScrollX = ( rcBackSlot.height * ( UniformScrollTotal_Length - 1));
				isScrollOutLine = false;
			} else if (((MoveScrollX <= (rcBackSlot.height * (UniformScrollTotal_Length - 1))) && (MoveScrollX > (( UniformScrollTotal_Length - scrollView_Length) * rcBackSlot.height)))) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else {
				isScrollOutLine = true;
			}
			
			scrollPositionUniform = new Vector2( scrollPositionUniform.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			// Drag duration so far; the glide speed is divided by it.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if( isScrollMoveSlide ) {
			// If the offset did not move since the drag began, there is nothing to glide.
			if( MoveScrollX == DownScrollPosX ) return;
			if( isScrollOutLine ) 
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			// Drags longer than one second count as 0.9 seconds.
			if( moveTime > 1 ) moveTime = 0.9f;
			// In the normal range, the starting step is distance over time over 100, so a
			// 120-pixel drag in 0.4 seconds starts at 3 pixels per frame. Otherwise the starting
			// step is the offset itself.
			float mrX = moveRangeX / ((isScrollOutLine) ? moveTime : 1) / ((isScrollOutLine) ? 100 : 1);
			
			// Past the bottom limit, the offset is pinned to the limit each frame and then pushed
			// out by the shrinking slice, so an overshoot of 70 eases back to the limit.
			if(scrollPositionUniform.y > (rcBackSlot.height * (UniformScrollTotal_Length - scrollView_Length))) {
				scrollPositionUniform.y =( rcBackSlot.height * (UniformScrollTotal_Length - scrollView_Length));
				if( !isScrollOutLine ) mrX -= scrollPositionUniform.y;
				
				// Mathf.Lerp clamps its factor, so the slice falls to exactly 0 half a second
				// after release and the snap phase begins.
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionUniform.y = scrollPositionUniform.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {                                                                          
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionUniform.y = scrollPositionUniform.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if( isScrollhalfSlide ) {       
	        // Remainder within the current row; for a negative offset it is negative and takes the
	        // second branch.
	        float showPageY = scrollPositionUniform.y % rcBackSlot.height;
		        // Half a row or more rounds forward to the next boundary: with height 50 and
		        // offset 130, the gap of 20 closes toward 150.
		        if( showPageY >= rcBackSlot.height / 2) {
				        // halfStartTime was stamped at release, so the factor reaches 1 about 3.3
				        // seconds after release. The slice then equals the gap and the snap ends;
				        // until then each frame closes a growing share of what remains.
				        float slice = Mathf.Lerp( 0, rcBackSlot.height - showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionUniform.y = scrollPositionUniform.y + slice;
				        if (slice == (rcBackSlot.height - showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
		        }else if( showPageY < rcBackSlot.height / 2 ) {
				        // Less than half a row rounds back to the current row boundary.
				        float slice = Mathf.Lerp( 0, showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionUniform.y = scrollPositionUniform.y - slice;
				        if (slice == (showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
			        }
		        }
	        }

	
	/// <summary>
	/// Same drag, glide and snap phases as slideUniform, applied to scrollPositionBat and bounded
	/// by BatScrollTotal_Length.
	/// </summary>
	public virtual void slideBat(){
		 
		if( isScrollDragFlag ) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;	
			
			float totalLen =( scrollView_Length - 1);
			MoveScrollX = DownScrollPosX + ( Input.mousePosition.y - DownPosX );
			float resPos=0;
			
			// With row height h and n bat items, values below -3h and above h*(n-1) are clamped,
			// and 0 to h*(n-4) is the normal range.
			if (MoveScrollX < (-(rcBackSlot.height * totalLen))) { 
				MoveScrollX =( -(rcBackSlot.height * totalLen));
				isScrollOutLine = false;
			} else if ((MoveScrollX >= (-(rcBackSlot.height * totalLen))) && (MoveScrollX < 0)) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else if (MoveScrollX > (rcBackSlot.height * ( BatScrollTotal_Length - 1))) { 
				MoveScrollX = ( rcBackSlot.height * ( BatScrollTotal_Length - 1));
				isScrollOutLine = false;
			} else if (((MoveScrollX <= (rcBackSlot.height * (BatScrollTotal_Length - 1))) && (MoveScrollX > (( BatScrollTotal_Length - scrollView_Length) * rcBackSlot.height)))) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else {
				isScrollOutLine = true;
			}
			
			scrollPositionBat = new Vector2( scrollPositionBat.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if( isScrollMoveSlide ) {
			if( MoveScrollX == DownScrollPosX ) return;
			if( isScrollOutLine ) 
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			if( moveTime > 1 ) moveTime = 0.9f;
			float mrX = moveRangeX / ((isScrollOutLine) ? moveTime : 1) / ((isScrollOutLine) ? 100 : 1);
			
			// The bottom limit h*(n-4) is where the last bat row fills the bottom of the view.
			if(scrollPositionBat.y > (rcBackSlot.height * (BatScrollTotal_Length - scrollView_Length))) {
				scrollPositionBat.y =( rcBackSlot.height * (BatScrollTotal_Length - scrollView_Length));
				if( !isScrollOutLine ) mrX -= scrollPositionBat.y;
				
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionBat.y = scrollPositionBat.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {                                                                          
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionBat.y = scrollPositionBat.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if( isScrollhalfSlide ) {       
	        // Snaps to the nearer row boundary, the same way as in slideUniform.
	        float showPageY = scrollPositionBat.y % rcBackSlot.height;
		        if( showPageY >= rcBackSlot.height / 2) {
				        float slice = Mathf.Lerp( 0, rcBackSlot.height - showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionBat.y = scrollPositionBat.y + slice;
				        if (slice == (rcBackSlot.height - showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
		        }else if( showPageY < rcBackSlot.height / 2 ) {
				        float slice = Mathf.Lerp( 0, showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionBat.y = scrollPositionBat.y - slice;
				        if (slice == (showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
			        }
		        }
	        }
	
	/// <summary>
	/// Same three phases as slideUniform, applied to scrollPositionGlove and bounded by
	/// GloveScrollTotal_Length.
	/// </summary>
	public virtual void slideGlove(){
		 
		if( isScrollDragFlag ) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;	
			
			float totalLen =( scrollView_Length - 1);
			MoveScrollX = DownScrollPosX + ( Input.mousePosition.y - DownPosX );
			float resPos=0;
			
			// The lower clamp is three rows above the top; the upper clamp puts the last glove
			// item at the top of the view.
			if (MoveScrollX < (-(rcBackSlot.height * totalLen))) { 
				MoveScrollX =( -(rcBackSlot.height * totalLen));
				isScrollOutLine = false;
			} else if ((MoveScrollX >= (-(rcBackSlot.height * totalLen))) && (MoveScrollX < 0)) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else if (MoveScrollX > (rcBackSlot.height * ( GloveScrollTotal_Length - 1))) { 
				MoveScrollX = ( rcBackSlot.height * ( GloveScrollTotal_Length - 1));
				isScrollOutLine = false;
			} else if (((MoveScrollX <= (rcBackSlot.height * (GloveScrollTotal_Length - 1))) && (MoveScrollX > (( GloveScrollTotal_Length - scrollView_Length) * rcBackSlot.height)))) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else {
				isScrollOutLine = true;
			}
			
			scrollPositionGlove = new Vector2( scrollPositionGlove.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if( isScrollMoveSlide ) {
			if( MoveScrollX == DownScrollPosX ) return;
			if( isScrollOutLine ) 
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			if( moveTime > 1 ) moveTime = 0.9f;
			float mrX = moveRangeX / ((isScrollOutLine) ? moveTime : 1) / ((isScrollOutLine) ? 100 : 1);
			
			// Overshoot past the last full view of glove rows springs back here.
			if(scrollPositionGlove.y > (rcBackSlot.height * (GloveScrollTotal_Length - scrollView_Length))) {
				scrollPositionGlove.y =( rcBackSlot.height * (GloveScrollTotal_Length - scrollView_Length));
				if( !isScrollOutLine ) mrX -= scrollPositionGlove.y;
				
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionGlove.y = scrollPositionGlove.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {                                                                          
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionGlove.y = scrollPositionGlove.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if( isScrollhalfSlide ) {       
	        float showPageY = scrollPositionGlove.y % rcBackSlot.height;
		        if( showPageY >= rcBackSlot.height / 2) {
				        float slice = Mathf.Lerp( 0, rcBackSlot.height - showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionGlove.y = scrollPositionGlove.y + slice;
				        if (slice == (rcBackSlot.height - showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
		        }else if( showPageY < rcBackSlot.height / 2 ) {
				        float slice = Mathf.Lerp( 0, showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionGlove.y = scrollPositionGlove.y - slice;
				        if (slice == (showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
			        }
		        }
	        }
	
	/// <summary>
	/// Same three phases as slideUniform, applied to scrollPositionShoes and bounded by
	/// ShoesScrollTotal_Length.
	/// </summary>
	public virtual void slideShoes(){
		 
		if( isScrollDragFlag ) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;	
			
			float totalLen =( scrollView_Length - 1);
			MoveScrollX = DownScrollPosX + ( Input.mousePosition.y - DownPosX );
			float resPos=0;
			
			// The drag offset is clamped between -3 row heights and (ShoesScrollTotal_Length - 1)
			// row heights.
			if (MoveScrollX < (-(rcBackSlot.height * totalLen))) { 
				MoveScrollX =( -(rcBackSlot.height * totalLen));
				isScrollOutLine = false;
			} else if ((MoveScrollX >= (-(rcBackSlot.height * totalLen))) && (MoveScrollX < 0)) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else if (MoveScrollX > (rcBackSlot.height * ( ShoesScrollTotal_Length - 1))) { 
				MoveScrollX = ( rcBackSlot.height * ( ShoesScrollTotal_Length - 1));
				isScrollOutLine = false;
			} else if (((MoveScrollX <= (rcBackSlot.height * (ShoesScrollTotal_Length - 1))) && (MoveScrollX > (( ShoesScrollTotal_Length - scrollView_Length) * rcBackSlot.height)))) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else {
				isScrollOutLine = true;
			}
			
			scrollPositionShoes = new Vector2( scrollPositionShoes.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if( isScrollMoveSlide ) {
			if( MoveScrollX == DownScrollPosX ) return;
			if( isScrollOutLine ) 
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			if( moveTime > 1 ) moveTime = 0.9f;
			float mrX = moveRangeX / ((isScrollOutLine) ? moveTime : 1) / ((isScrollOutLine) ? 100 : 1);
			
			// Overshoot past the last full view of shoes rows springs back here.
			if(scrollPositionShoes.y > (rcBackSlot.height * (ShoesScrollTotal_Length - scrollView_Length))) {
				scrollPositionShoes.y =( rcBackSlot.height * (ShoesScrollTotal_Length - scrollView_Length));
				if( !isScrollOutLine ) mrX -= scrollPositionShoes.y;
				
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionShoes.y = scrollPositionShoes.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {                                                                          
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionShoes.y = scrollPositionShoes.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if( isScrollhalfSlide ) {       
	        float showPageY = scrollPositionShoes.y % rcBackSlot.height;
		        if( showPageY >= rcBackSlot.height / 2) {
				        float slice = Mathf.Lerp( 0, rcBackSlot.height - showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionShoes.y = scrollPositionShoes.y + slice;
				        if (slice == (rcBackSlot.height - showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
		        }else if( showPageY < rcBackSlot.height / 2 ) {
				        float slice = Mathf.Lerp( 0, showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionShoes.y = scrollPositionShoes.y - slice;
				        if (slice == (showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
			        }
		        }
	        }
	
	/// <summary>
	/// Same three phases as slideUniform, applied to scrollPositionHelmet and bounded by
	/// HelmetScrollTotal_Length.
	/// </summary>
	public virtual void slideHelmet(){
		
		if( isScrollDragFlag ) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;	
			
			float totalLen =( scrollView_Length - 1);
			MoveScrollX = DownScrollPosX + ( Input.mousePosition.y - DownPosX );
			float resPos=0;
			
			// The drag offset is clamped between -3 row heights and (HelmetScrollTotal_Length - 1)
			// row heights.
			if (MoveScrollX < (-(rcBackSlot.height * totalLen))) { 
				MoveScrollX =( -(rcBackSlot.height * totalLen));
				isScrollOutLine = false;
			} else if ((MoveScrollX >= (-(rcBackSlot.height * totalLen))) && (MoveScrollX < 0)) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else if (MoveScrollX > (rcBackSlot.height * ( HelmetScrollTotal_Length - 1))) { 
				MoveScrollX = ( rcBackSlot.height * ( HelmetScrollTotal_Length - 1));
				isScrollOutLine = false;
			} else if (((MoveScrollX <= (rcBackSlot.height * (HelmetScrollTotal_Length - 1))) && (MoveScrollX > (( HelmetScrollTotal_Length - scrollView_Length) * rcBackSlot.height)))) { 
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} else {
				isScrollOutLine = true;
			}
			
			scrollPositionHelmet = new Vector2( scrollPositionHelmet.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if( isScrollMoveSlide ) {
			if( MoveScrollX == DownScrollPosX ) return;
			if( isScrollOutLine ) 
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			if( moveTime > 1 ) moveTime = 0.9f;
			float mrX = moveRangeX / ((isScrollOutLine) ? moveTime : 1) / ((isScrollOutLine) ? 100 : 1);
			
			// Overshoot past the last full view of helmet rows springs back here.
			if(scrollPositionHelmet.y > (rcBackSlot.height * (HelmetScrollTotal_Length - scrollView_Length))) {
				scrollPositionHelmet.y =( rcBackSlot.height * (HelmetScrollTotal_Length - scrollView_Length));
				if( !isScrollOutLine ) mrX -= scrollPositionHelmet.y;
				
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionHelmet.y = scrollPositionHelmet.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {                                                                          
				float slice = Mathf.Lerp( mrX, 0, (( Time.time - cursorStartTime ) * 2 ));
				scrollPositionHelmet.y = scrollPositionHelmet.y + slice;
				if( slice == 0 ) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if( isScrollhalfSlide ) {       
	        float showPageY = scrollPositionHelmet.y % rcBackSlot.height;
		        if( showPageY >= rcBackSlot.height / 2) {
				        float slice = Mathf.Lerp( 0, rcBackSlot.height - showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionHelmet.y = scrollPositionHelmet.y + slice;
				        if (slice == (rcBackSlot.height - showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
		        }else if( showPageY < rcBackSlot.height / 2 ) {
				        float slice = Mathf.Lerp( 0, showPageY, (( Time.time - halfStartTime ) * (float).3 ));
				        scrollPositionHelmet.y = scrollPositionHelmet.y - slice;
				        if (slice == (showPageY)) {
					        halfStartTime = -1;
						        isScrollhalfSlide = false;
				        }
			        }
		        }
	        }
	
	/// <summary>
	/// Clears the banner text, then looks up the current tab's row at effItemIdx and maps its item
	/// code through gi.GetSpecialCostumeType to a bonus label. The label is Korean when
	/// gi.IsLangKr() is true and English otherwise. A failed lookup returns with the banner
	/// cleared, and a type matching none of the five constants also leaves it null.
	/// </summary>
	public virtual void BuildSpecialCostumeString() {
		InvenItemInfo item = null;
		ushort costumeTypeId = 0;
		
		strSpecialCostume = null;
		
		// Catches any exception from indexing a list with effItemIdx, which the caller does not
		// range-check.
		try {
			if( CurrentTap == SCROLLITEM_UNIFORM ) {
				item = (InvenItemInfo)uniform[effItemIdx];
				costumeTypeId = item.itemCode;
			} else if( CurrentTap == SCROLLITEM_BAT ) {
				item = (InvenItemInfo)bat[effItemIdx];
				costumeTypeId = item.itemCode;
			} else if( CurrentTap == SCROLLITEM_GLOVE ) {
				item = (InvenItemInfo)glove[effItemIdx];
				costumeTypeId = item.itemCode;
			} else if( CurrentTap == SCROLLITEM_SHOES ) {
				item = (InvenItemInfo)shoes[effItemIdx];
				costumeTypeId = item.itemCode;
			} else if( CurrentTap == SCROLLITEM_HELMET ) {
				item = (InvenItemInfo)helmet[effItemIdx];
				costumeTypeId = item.itemCode;
			}
		} catch( Exception ) {
			return;
		}
		
		if( item != null )
			costumeTypeId = item.itemCode;
		
		int specType = gi.GetSpecialCostumeType( costumeTypeId );
		if( specType == game_info.SPECIAL_COSTUME_HIT_3000 )
			strSpecialCostume = ( !gi.IsLangKr() )? "Hit +3,000" : "히트 +3,000점";
		else if( specType == game_info.SPECIAL_COSTUME_HIT_FOUL_3000 )
			strSpecialCostume = ( !gi.IsLangKr() )? "Hit,Foul +3,000" : "히트, 파울 +3,000점";
		else if( specType == game_info.SPECIAL_COSTUME_CYCLING_5000 )
			strSpecialCostume = ( !gi.IsLangKr() )? "Cycling +5,000" : "싸이클링 +5,000점";
		else if( specType == game_info.SPECIAL_COSTUME_CYCLING_CALLED_5000 )
			strSpecialCostume = ( !gi.IsLangKr() )? "Cycling,Called +5,000" : "싸이클링, 예고 +5,000점";
		else if( specType == game_info.SPECIAL_COSTUME_DP_50 )
			strSpecialCostume = ( !gi.IsLangKr() )? "DP +50%" : "DP 획득량 +50%";
	}
	
	/// <summary>
	/// Draws nothing while strSpecialCostume is null. Otherwise the white texture pulses behind the
	/// banner, and the text is drawn in white over it.
	/// </summary>
	public virtual void DrawSpecialCostume(float xx, float yy) {
		if( strSpecialCostume == null )
			return;
		
		float alpha;
		
		// PingPong moves alpha from 0 up to 0.3 and back, one full cycle every 1.2 seconds.
		alpha = Mathf.PingPong( Time.time * 0.5f, 0.3f );
		
		Color c = GUI.color;
		c.a = alpha;
		GUI.color = c;
		
		GUI.DrawTexture( rcAlvarez, black );
		
		// Later GUI draws this frame use alpha 1.
		alpha = 1;
		
		c = GUI.color;
		c.a = alpha;
		GUI.color = c;
		
		// nameLSt is shared, so its colour is switched to white only for this label and then put
		// back.
		Color separateColor = nameLSt.normal.textColor;
		nameLSt.normal.textColor = new Color( 1, 1, 1 );
		
		GUI.Label (rcAlvarez, strSpecialCostume, nameLSt);
		
		nameLSt.normal.textColor = separateColor;
	}
	
	/// <summary>
	/// ad shifts the whole panel horizontally. Draws in order the bonus banner, the panel
	/// background and the five tab icons, then the active tab's highlight, its list and the
	/// empty-list message. Must run in Unity's GUI pass after ShowShopSideCostume has built the
	/// styles.
	/// </summary>
	public virtual void DrawGUI(float ad) {  
		 
		if(isSlideIn) {
			// Slides toward rcBG.x with a Lerp factor that grows over time; the int cast lets
			// slideX land exactly on the target, which ends the slide-in.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, ( Time.time - startTime ) * 2.0f);
			if(slideX == (int)(rcBG.x)) isSlideIn=false;
		} else if(isSlideOut){
			// Slide-out runs to the screen's right edge and then hides the panel.
			slideX = (int)Mathf.Lerp(slideX, gi.width, ( Time.time - startTime ) * 3.0f);
			if(slideX == gi.width) {
				isSlideOut=false;
				isShow=false;
			}
		} else slideX = (int)rcBG.x;
		
		DrawSpecialCostume( 0, rcAlvarez.y + rcAlvarez.height * 0.1f );
		
		GUI.DrawTexture( new Rect(ad+slideX, rcBG.y, rcBG.width, rcBG.height), bg ); 
		// Tabs are drawn 5% into the sliding panel.
		float xx = ad+slideX+rcBG.width*.05f;
		GUI.DrawTexture( new Rect(xx, rcIcon_Uniform.y, rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[0]); 
		GUI.DrawTexture( new Rect(xx, rcIcon_Bat.y, rcIcon_Bat.width, rcIcon_Bat.height), btIcon[1]);  
		GUI.DrawTexture( new Rect(xx, rcIcon_Glove.y, rcIcon_Glove.width, rcIcon_Glove.height), btIcon[2]);  
		GUI.DrawTexture( new Rect(xx, rcIcon_Shoes.y, rcIcon_Shoes.width, rcIcon_Shoes.height), btIcon[3]);  
		GUI.DrawTexture( new Rect(xx, rcIcon_Helmet.y, rcIcon_Helmet.width, rcIcon_Helmet.height), btIcon[4]);
		
		// isLoading still holds last frame's value here. While the list is empty, this resets
		// loopStartTime every 2 seconds.
		if( isLoading ) {
			float sliceL = Mathf.Lerp( 0, 2, ((Time.time - loopStartTime ) * 0.5f));
			
			if (sliceL == 2.0f) {
				loopStartTime = Time.time;
				isLoading = false;
			}
		}
		
		// The list column starts 22% into the panel.
		xx = ad+slideX+(rcBG.width)*0.22f; 
		
		// The scroll views use this skin, and it stays set after DrawGUI returns.
		GUI.skin = scrollSkin;
		if( CurrentTap == SCROLLITEM_UNIFORM ) {
			// An empty list turns on the timer reset above for the next frame.
			isLoading = ( UniformScrollTotal_Length > 0 )? false : true;
			// Highlight over the current tab. Every branch sizes it from rcIcon_Uniform, which
			// works because all tab rects share one size.
			GUI.DrawTexture( new Rect(ad+slideX+rcBG.width*.05f, rcIcon_Uniform.y, 
			                  	                                rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);									 
			// The view is four rows tall; the draw also stores this rect in cursorPosition for
			// UpdateSlide.
			DrawScrollViewUniform(xx, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			
			DrawPopText( xx, UniformScrollTotal_Length );
		} else if( CurrentTap == SCROLLITEM_BAT ) {
			isLoading = ( BatScrollTotal_Length > 0 )? false : true;
			GUI.DrawTexture( new Rect(ad+slideX+rcBG.width*.05f, rcIcon_Bat.y, 
			                  	                                 rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);		
			DrawScrollViewBat(xx, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			
			DrawPopText( xx, BatScrollTotal_Length );
		} else if( CurrentTap == SCROLLITEM_GLOVE ) {
			isLoading = ( GloveScrollTotal_Length > 0 )? false : true;
			GUI.DrawTexture( new Rect(ad+slideX+rcBG.width*.05f, rcIcon_Glove.y, 
			                          rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);				
			DrawScrollViewGlove(xx, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			
			DrawPopText( xx, GloveScrollTotal_Length );
		} else if( CurrentTap == SCROLLITEM_SHOES ) {
			isLoading = ( ShoesScrollTotal_Length > 0 )? false : true;
			GUI.DrawTexture( new Rect(ad+slideX+rcBG.width*.05f, rcIcon_Shoes.y, 
			                          rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);			
			DrawScrollViewShoes(xx, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			
			DrawPopText( xx, ShoesScrollTotal_Length );
		} else if( CurrentTap == SCROLLITEM_HELMET ) {
			isLoading = ( HelmetScrollTotal_Length > 0 )? false : true;
			GUI.DrawTexture( new Rect(ad+slideX+rcBG.width*.05f, rcIcon_Helmet.y, 
			                          rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);				
			DrawScrollViewHelmet(xx, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			
			DrawPopText( xx, HelmetScrollTotal_Length  );
		}	
	}
	
	/// <summary>
	/// Only for an empty list, shows gi's not-found text one row below the list top. The text fades
	/// from alpha 0.5 to 0 over 2 seconds and then starts over.
	/// </summary>
	public virtual void DrawPopText(float xx, int length) {
		if( length == 0 ) {
			float sliceL = Mathf.Lerp( 0, 1.5f, ((Time.time - loopStartTime ) * 0.5f));
			
			float aa = Mathf.Lerp( 0.5f, 0, ((Time.time - loopStartTime ) * 0.5f));
			
			float peekA = aa;
			
			
			Color c = GUI.color;
			c.a = peekA;
			GUI.color = c;
			
			// nameSt is shared with DrawText, so its alignment and colour are set for this label
			// and reset afterwards.
			nameSt.alignment = TextAnchor.LowerCenter;
			nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
			GUI.Label( new Rect( xx, 
			                     rcBackSlot.y + rcBackSlot.height, rcBackSlot.width, rcBackSlot.height ), 
			                     gi.GetText(gi.TXT_ITEM_NOT_FOUND), nameSt);	
			nameSt.alignment = TextAnchor.LowerLeft;
			nameSt.normal.textColor = new Color(0.286f,0.286f,0.286f);
			
			c = GUI.color;
			c.a = 1.0f;
			GUI.color = c;
			
			// sliceL reaches 1.5 exactly 2 seconds after loopStartTime, which restarts the fade.
			if( sliceL == 1.5f ) loopStartTime = Time.time;
		}
	}
	 
	/// <summary>
	/// Draws the uniform rows inside a GUI scroll view at the given screen rect and stores that
	/// rect in cursorPosition. Each row sits at row height times its index in scroll-view
	/// coordinates. GUI.BeginScrollView hands back the offset, which is written into
	/// scrollPositionUniform.
	/// </summary>
	public virtual void DrawScrollViewUniform(float x, float y, float w, float h) {
		cursorPosition = new Rect( x, y, w, h);
		// The content top follows a negative offset, so top overshoot stays inside the content
		// area.
		float tempumen =( scrollPositionUniform.y >= 0 ) ? 0 : scrollPositionUniform.y;
		// Content height covers every row, extended by any overshoot past the bottom limit. With
		// height 50, 11 rows and offset 400: 400 - 350 + 550 = 600.
		float tempvalue =( scrollPositionUniform.y <= (rcBackSlot.height * (UniformScrollTotal_Length - scrollView_Length))) ? rcBackSlot.height * UniformScrollTotal_Length : scrollPositionUniform.y - ( rcBackSlot.height * (UniformScrollTotal_Length - scrollView_Length)) + rcBackSlot.height * UniformScrollTotal_Length;
		scrollPositionUniform = GUI.BeginScrollView( cursorPosition, scrollPositionUniform, new Rect( 0, tempumen, rcBackSlot.width, tempvalue));
		
		InvenItemInfo item = null;
		for( int i = 0; i < UniformScrollTotal_Length; i++ ) {
			// Skips rows more than four rows below the view top and rows whose top is more than
			// one row above it. With offset 100 and height 50, rows 1 to 6 are drawn.
			if((scrollPositionUniform.y - (rcBackSlot.height * i)) < (-rcBackSlot.height * scrollView_Length)) continue;
			if((scrollPositionUniform.y - (rcBackSlot.height * i)) > (rcBackSlot.height  * 1)) continue;
			
			item = (InvenItemInfo)uniform[i];
			
			int movePos;
			// The pressed row shifts right and down by 3% of a row height.
			if( i == effItemIdx ) movePos = (int)(rcBackSlot.height*0.03f);
			else movePos = 0;
			GUI.DrawTexture( new Rect( movePos, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height ), btSlot[0] );
			GUI.DrawTexture( new Rect( movePos + rcIcon.x, movePos + rcIcon.y+rcBackSlot.height*i, rcIcon.width, rcIcon.height ), btUniform[i] );
			DrawText( movePos + rcIcon.width*1.4f, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height, item );
			
			// The sold-out mark sits at 65% of the row width.
			if( item.goodsInfo.isSoldOut ) 
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.65f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.15f
					, imgSoldOut.width*scale, imgSoldOut.height*scale ), imgSoldOut );
			
			// Shows the lock mark when the goods entry cannot be bought or the character's level
			// is below availLevel; only the level case adds the required level under it.
			if( !item.goodsInfo.isBuyPossible || gi.curChar.lv < item.availLevel ) {
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f
					, imgLock.width*scale, imgLock.height*scale ), imgLock );
				 
				if( gi.curChar.lv < item.availLevel ) {
					GUI.Label( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f +
						imgLock.height*scale, imgLock.width*scale, rcBackSlot.height*0.3f), ("Lv." + item.availLevel), levelSt);
				}
			}
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Same as DrawScrollViewUniform for the bat list, except that rows up to two rows above the
	/// view top are still drawn.
	/// </summary>
	public virtual void DrawScrollViewBat(float x, float y, float w, float h) {
		cursorPosition = new Rect( x, y, w, h);
		float tempumen =( scrollPositionBat.y >= 0 ) ? 0 : scrollPositionBat.y;
		float tempvalue =( scrollPositionBat.y <= (rcBackSlot.height * (BatScrollTotal_Length - scrollView_Length))) ? rcBackSlot.height * BatScrollTotal_Length : scrollPositionBat.y - ( rcBackSlot.height * (BatScrollTotal_Length - scrollView_Length)) + rcBackSlot.height * BatScrollTotal_Length;
		scrollPositionBat = GUI.BeginScrollView( cursorPosition, scrollPositionBat, new Rect( 0, tempumen, rcBackSlot.width, tempvalue));
		
		InvenItemInfo item = null;
		for( int i = 0; i < BatScrollTotal_Length; i++ ) {
			if((scrollPositionBat.y - (rcBackSlot.height * i)) < (-rcBackSlot.height * scrollView_Length)) continue;
			// With offset 100 and height 50, rows 0 to 6 pass these tests.
			if((scrollPositionBat.y - (rcBackSlot.height * i)) > (rcBackSlot.height  * 2)) continue;
			item = (InvenItemInfo)bat[i];
			
			int movePos;
			if( i == effItemIdx ) movePos = (int)(rcBackSlot.height*0.03f);
			else movePos = 0;
			GUI.DrawTexture( new Rect( movePos, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height ), btSlot[0] );
			GUI.DrawTexture( new Rect( movePos + rcIcon.x, movePos + rcIcon.y+rcBackSlot.height*i, rcIcon.width, rcIcon.height ), btBat[i] );
			DrawText( movePos + rcIcon.width*1.4f, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height, item );
			
			if( item.goodsInfo.isSoldOut ) 
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.65f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.15f
					, imgSoldOut.width*scale, imgSoldOut.height*scale ), imgSoldOut );
			
			if( !item.goodsInfo.isBuyPossible || gi.curChar.lv < item.availLevel ) {
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f
					, imgLock.width*scale, imgLock.height*scale ), imgLock );
				 
				if( gi.curChar.lv < item.availLevel ) {
					GUI.Label( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f +
						imgLock.height*scale, imgLock.width*scale, rcBackSlot.height*0.3f), ("Lv." + item.availLevel), levelSt);
				}
			}
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Same as DrawScrollViewUniform for the glove list, with the two-row allowance above the view
	/// top.
	/// </summary>
	public virtual void DrawScrollViewGlove(float x, float y, float w, float h) {
		cursorPosition = new Rect( x, y, w, h);
		float tempumen =( scrollPositionGlove.y >= 0 ) ? 0 : scrollPositionGlove.y;
		float tempvalue =( scrollPositionGlove.y <= (rcBackSlot.height * (GloveScrollTotal_Length - scrollView_Length))) ? rcBackSlot.height * GloveScrollTotal_Length : scrollPositionGlove.y - ( rcBackSlot.height * (GloveScrollTotal_Length - scrollView_Length)) + rcBackSlot.height * GloveScrollTotal_Length;
		scrollPositionGlove = GUI.BeginScrollView( cursorPosition, scrollPositionGlove, new Rect( 0, tempumen, rcBackSlot.width, tempvalue));
		
		InvenItemInfo item = null;
		for( int i = 0; i < GloveScrollTotal_Length; i++ ) {
			if((scrollPositionGlove.y - (rcBackSlot.height * i)) < (-rcBackSlot.height * scrollView_Length)) continue;
			// Rows whose top is more than two rows above the view are skipped.
			if((scrollPositionGlove.y - (rcBackSlot.height * i)) > (rcBackSlot.height  * 2)) continue;
			item = (InvenItemInfo)glove[i];
			
			int movePos;
			if( i == effItemIdx ) movePos = (int)(rcBackSlot.height*0.03f);
			else movePos = 0;
			GUI.DrawTexture( new Rect( movePos, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height ), btSlot[0] );
			GUI.DrawTexture( new Rect( movePos + rcIcon.x, movePos + rcIcon.y+rcBackSlot.height*i, rcIcon.width, rcIcon.height ), btGlove[i] );
			DrawText( movePos + rcIcon.width*1.4f, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height, item );
			
			if( item.goodsInfo.isSoldOut ) 
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.65f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.15f
					, imgSoldOut.width*scale, imgSoldOut.height*scale ), imgSoldOut );
			
			if( !item.goodsInfo.isBuyPossible || gi.curChar.lv < item.availLevel ) {
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f
					, imgLock.width*scale, imgLock.height*scale ), imgLock );
				if( gi.curChar.lv < item.availLevel ) {
					GUI.Label( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f +
						imgLock.height*scale, imgLock.width*scale, rcBackSlot.height*0.3f), ("Lv." + item.availLevel), levelSt);
				}
			}
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Same as DrawScrollViewUniform for the shoes list, with the two-row allowance above the view
	/// top.
	/// </summary>
	public virtual void DrawScrollViewShoes(float x, float y, float w, float h) {
		cursorPosition = new Rect( x, y, w, h);
		float tempumen =( scrollPositionShoes.y >= 0 ) ? 0 : scrollPositionShoes.y;
		float tempvalue =( scrollPositionShoes.y <= (rcBackSlot.height * (ShoesScrollTotal_Length - scrollView_Length))) ? rcBackSlot.height * ShoesScrollTotal_Length : scrollPositionShoes.y - ( rcBackSlot.height * (ShoesScrollTotal_Length - scrollView_Length)) + rcBackSlot.height * ShoesScrollTotal_Length;
		scrollPositionShoes = GUI.BeginScrollView( cursorPosition, scrollPositionShoes, new Rect( 0, tempumen, rcBackSlot.width, tempvalue));
		
		InvenItemInfo item = null;
		for( int i = 0; i < ShoesScrollTotal_Length; i++ ) {
			if((scrollPositionShoes.y - (rcBackSlot.height * i)) < (-rcBackSlot.height * scrollView_Length)) continue;
			// Rows whose top is more than two rows above the view are skipped.
			if((scrollPositionShoes.y - (rcBackSlot.height * i)) > (rcBackSlot.height  * 2)) continue;
			item = (InvenItemInfo)shoes[i];
			
			int movePos;
			if( i == effItemIdx ) movePos = (int)(rcBackSlot.height*0.03f);
			else movePos = 0;
			GUI.DrawTexture( new Rect( movePos, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height ), btSlot[0] );
			GUI.DrawTexture( new Rect( movePos + rcIcon.x, movePos + rcIcon.y+rcBackSlot.height*i, rcIcon.width, rcIcon.height ), btShoes[i] );
			DrawText( movePos + rcIcon.width*1.4f, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height, item );
			
			if( item.goodsInfo.isSoldOut ) 
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.65f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.15f
					, imgSoldOut.width*scale, imgSoldOut.height*scale ), imgSoldOut );
			
			if( !item.goodsInfo.isBuyPossible || gi.curChar.lv < item.availLevel ) {
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f
					, imgLock.width*scale, imgLock.height*scale ), imgLock );
				 
				if( gi.curChar.lv < item.availLevel ) {
					GUI.Label( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f +
						imgLock.height*scale, imgLock.width*scale, rcBackSlot.height*0.3f), ("Lv." + item.availLevel), levelSt);
				}
			}
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Same as DrawScrollViewUniform for the helmet list, with the two-row allowance above the view
	/// top.
	/// </summary>
	public virtual void DrawScrollViewHelmet(float x, float y, float w, float h) {
		cursorPosition = new Rect( x, y, w, h);
		float tempumen =( scrollPositionHelmet.y >= 0 ) ? 0 : scrollPositionHelmet.y;
		float tempvalue =( scrollPositionHelmet.y <= (rcBackSlot.height * (HelmetScrollTotal_Length - scrollView_Length))) ? rcBackSlot.height * HelmetScrollTotal_Length : scrollPositionHelmet.y - ( rcBackSlot.height * (HelmetScrollTotal_Length - scrollView_Length)) + rcBackSlot.height * HelmetScrollTotal_Length;
		scrollPositionHelmet = GUI.BeginScrollView( cursorPosition, scrollPositionHelmet, new Rect( 0, tempumen, rcBackSlot.width, tempvalue));
		
		InvenItemInfo item = null;
		for( int i = 0; i < HelmetScrollTotal_Length; i++ ) {
			if((scrollPositionHelmet.y - (rcBackSlot.height * i)) < (-rcBackSlot.height * scrollView_Length)) continue;
			if((scrollPositionHelmet.y - (rcBackSlot.height * i)) > (rcBackSlot.height  * 2)) continue;
			item = (InvenItemInfo)helmet[i];
			
			int movePos;
			if( i == effItemIdx ) movePos = (int)(rcBackSlot.height*0.03f);
			else movePos = 0;
			GUI.DrawTexture( new Rect( movePos, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height ), btSlot[0] );
			GUI.DrawTexture( new Rect( movePos + rcIcon.x, movePos + rcIcon.y+rcBackSlot.height*i, rcIcon.width, rcIcon.height ), btHelmet[i] );
			DrawText( movePos + rcIcon.width*1.4f, movePos + rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height, item );
			
			if( item.goodsInfo.isSoldOut )
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.65f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.15f
					, imgSoldOut.width*scale, imgSoldOut.height*scale ), imgSoldOut );
			else if( !item.goodsInfo.isBuyPossible || gi.curChar.lv < item.availLevel ) {
				GUI.DrawTexture( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f
					, imgLock.width*scale, imgLock.height*scale ), imgLock );
				if( gi.curChar.lv < item.availLevel ) {
					GUI.Label( new Rect ( movePos + rcBackSlot.width*0.8f, movePos + rcBackSlot.height*i + rcBackSlot.height*0.1f +
						imgLock.height*scale, imgLock.width*scale, rcBackSlot.height*0.3f), ("Lv." + item.availLevel), levelSt);
				}
			}
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Writes three lines into a row at 5%, 30% and 55% of the row height, each a third of a row
	/// tall: the name in white, the description in green and the price in yellow. It leaves nameSt
	/// yellow, and each caller sets its own colour before drawing.
	/// </summary>
	public virtual void DrawText(float x, float y, float w, float h, InvenItemInfo i3){ 
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		GUI.Label( new Rect( x, y + rcBackSlot.height * 0.05f , w, h / 3), i3.name, nameSt );
		nameSt.normal.textColor = new Color(0.0f, 1.0f, 0.0f);
		GUI.Label( new Rect( x, y + rcBackSlot.height * 0.3f, w, h / 3), i3.desc, nameSt );
		
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 0.0f);
 
		// A price of 0 shows gi's free-price text instead of priceStr.
		string text_price = (i3.goodsInfo.price != 0) ? i3.goodsInfo.priceStr : gi.GetText(gi.TXT_PRICE_FREE);
		GUI.Label( new Rect( x, y + rcBackSlot.height*0.55f, w, h/3), text_price , nameSt );
	}

	public virtual void Main() { 
	}
}
