/*
 * Runs a side panel on the dugout screen that lists a character's owned costume items in five tabs
 * (uniform, bat, glove, shoes, helmet) and equips the row the player clicks. LoadRes must run
 * first: it records the slot index, finds the shared game_info, play_sound and NetAdaptor
 * components, loads one texture per owned item through LoadCharInventory, and lays out every
 * rectangle from texture sizes times gi.GetScale(). ShowDugoutSideCostume then builds the
 * GUIStyles that the text drawing needs. Each frame UpdateSub passes mouse input to UpdateButton,
 * which switches CurrentTap, and to UpdateSlide, which turns vertical drags into a drag, inertia
 * and snap sequence on the active tab's own scroll offset. DrawGUI draws the panel, the tab icons,
 * a pulsing bonus banner and the active tab's scroll view, whose row buttons write the choice into
 * gi and send it through NetAdaptor; the drag flags and timers are shared by all tabs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class dugout_side_costume : MonoBehaviour
{
	/// <summary>
	/// Shared game state used everywhere here: screen width and height, UI scale, per-slot
	/// inventories with their selected indices, the current character, language and text lookup. It
	/// is fetched in LoadRes, so every other method assumes LoadRes has already run.
	/// </summary>
	private game_info gi;
	
	/// <summary>
	/// Plays the tick sound on tab and row clicks; like gi and net, it is looked up by GameObject
	/// name in LoadRes.
	/// </summary>
	private play_sound sfx;
	/// <summary>
	/// Equip requests are started as coroutines on this component, so they run on the NetAdaptor's
	/// object rather than on this panel.
	/// </summary>
	private NetAdaptor net;

	/// <summary>
	/// Its scaled size becomes rcBackSlot, whose height is the unit for every scroll bound, snap
	/// step and row offset below.
	/// </summary>
	private Texture2D btBackSlot;
	
	private Texture2D bg;
	/// <summary>
	/// Stretched over the banner rect behind the bonus text, with the pulsing alpha that
	/// DrawSpecialCostume sets.
	/// </summary>
	private Texture2D black;
	private Texture2D wearIcon;
	
	/// <summary>
	/// Six tab images: indices 0 to 4 are the uniform, bat, glove, shoes and helmet buttons, and
	/// index 5 is the overlay drawn on top of the active tab.
	/// </summary>
	private Texture2D[] btIcon;
	/// <summary>
	/// Row backgrounds; the list drawing uses index 0 for every row.
	/// </summary>
	private Texture2D[] btSlot;
	/// <summary>
	/// One texture per owned uniform, in the same order as gi.slots[charSlotIdx].uniform, so index
	/// i here, index i there and selectedUniform all refer to the same item. It stays null when the
	/// slot owns none, and the draw, drag and bonus code test that null to treat the tab as empty.
	/// The four arrays below follow the same rule for their categories.
	/// </summary>
	private Texture2D[] btUniform;
	private Texture2D[] btBat;
	private Texture2D[] btGlove;
	private Texture2D[] btShoes;
	private Texture2D[] btHelmet;
	
	/// <summary>
	/// Tab hit areas, stacked one tab height apart at rcBG.x. UpdateButton tests clicks against
	/// them as stored, while DrawGUI takes only their y and size and draws the icons at its own x.
	/// </summary>
	private Rect rcIcon_Uniform;
	private Rect rcIcon_Bat;
	private Rect rcIcon_Glove;
	private Rect rcIcon_Shoes;
	private Rect rcIcon_Helmet;
	
	/// <summary>
	/// Where the item picture sits inside a row, relative to the row's top-left corner. It stays a
	/// zero rect when no category has items.
	/// </summary>
	private Rect rcIcon;
	
	/// <summary>
	/// Panel bounds at rest; rcBG.x is also the x that the slide-in animation settles on.
	/// </summary>
	private Rect rcBG;
	/// <summary>
	/// rcBackSlot.y is the top of every list, and rcBackSlot.height is the step between rows and
	/// the unit of all scroll arithmetic.
	/// </summary>
	private Rect rcBackSlot;
	/// <summary>
	/// Banner area on the left of the screen behind the special-costume text. It ends at 45% of the
	/// width, before the panel starts at 48%.
	/// </summary>
	private Rect rcAlvarez;
	private Rect rcCostume;
	
	private Rect rcScrollLine;
	
	/// <summary>
	/// Moment of release. The inertia lerp in the slide methods measures its fraction from this
	/// time.
	/// </summary>
	private float cursorStartTime ;
	/// <summary>
	/// Moment a drag was recognised; subtracting it from the latest drag frame time gives moveTime.
	/// </summary>
	private float scrollStartTime;
	private float scrollStartTime_1;
	
	/// <summary>
	/// Also stamped at release, so the snap lerp's fraction already includes the inertia time when
	/// snapping begins.
	/// </summary>
	private float halfStartTime;
	private float autoStartTime;
	
	private float scale;
	/// <summary>
	/// Start time for the slide-in and slide-out lerps in DrawGUI.
	/// </summary>
	private float startTime;
	
	/// <summary>
	/// Panel slide state: DrawGUI moves slideX toward rcBG.x while isSlideIn holds and toward the
	/// right screen edge while isSlideOut holds, then clears isShow when slideX arrives there.
	/// </summary>
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	private int slideX;
	
	/// <summary>
	/// While true, UpdateSub ignores all input, so there is no tab switch, no drag and no progress
	/// of inertia or snapping.
	/// </summary>
	private bool isKeyBlock;

	/// <summary>
	/// Created in ShowDugoutSideCostume and null until then, so the draw methods that use nameSt
	/// and nameLSt need that call first.
	/// </summary>
	private GUIStyle numSt;
	private GUIStyle numLSt;
	private GUIStyle nameSt;
	private GUIStyle nameLSt;
	private GUIStyle homerunSt;
	
	private Texture2D nationFlag;
	
	private int charPlace;
	private int rivalNum;
	
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Screen rect of the most recently drawn list, stored by the DrawScrollView methods.
	/// UpdateSlide starts a drag only while the pointer is inside it, so no drag can begin before
	/// the first list is drawn.
	/// </summary>
	private Rect cursorPosition;
	
	private Vector2 btEvent = Vector2.zero;
	private bool faceClick;


	
	/// <summary>
	/// Returned by GetScrollPos when CurrentTap matches no tab.
	/// </summary>
	private Vector2 ScrollPos = Vector2.zero;
	
	/// <summary>
	/// Holds the vertical mouse coordinate at press time (Input.mousePosition.y) and is rebased
	/// when a drag is recognised; drag offsets are measured from it.
	/// </summary>
	private float DownPosX = 0f;
	/// <summary>
	/// The active tab's scroll y at the moment the drag was recognised.
	/// </summary>
	private float DownScrollPosX = 0f; 
	
	private float moveRangeX = 0f;	
	/// <summary>
	/// How long the drag lasted, used to turn drag distance into a speed; a value above 1 s is cut
	/// to 0.9 s.
	/// </summary>
	private float moveTime = 0f;
	/// <summary>
	/// Scroll y computed from the finger during a drag. It keeps its last value after release, and
	/// the inertia phase compares it with DownScrollPosX to see whether anything moved.
	/// </summary>
	private float MoveScrollX = 0f;
	
	/// <summary>
	/// Gesture phases shared by all five tabs: isScrollDragFlag while the finger drags,
	/// isScrollMoveSlide for the release inertia, and isScrollhalfSlide while the list snaps to a
	/// whole row.
	/// </summary>
	private bool isScrollDragFlag = false;	
	/// <summary>
	/// Set on press and cleared once a drag is recognised or released.
	/// </summary>
	private bool isScrollClickButton  = false; 
	private bool isScrollMoveSlide  = false; 	
	private bool isScrollhalfSlide  = false; 	
	private bool isScrollSelectCharSlide  = false; 

	private float myCharNum = 10;
	/// <summary>
	/// Rows visible in a list. A list with this many items or fewer cannot be dragged, and the view
	/// is this many rows tall.
	/// </summary>
	private int scrollView_Length = 4;

	/// <summary>
	/// Set during a drag. It is true only when the finger position lies in the normal range from 0
	/// to the last full page, and false in either overscroll band. The inertia phase picks its
	/// formula from it.
	/// </summary>
	private bool isScrollOutLine = false;
	/// <summary>
	/// Although public, it is overwritten in LoadRes with the blank_skin resource, and DrawGUI
	/// installs it as GUI.skin before drawing the list.
	/// </summary>
	public GUISkin scrollSkin;
	
	
	
	/////////////////////////////////
	
	public static int ACTIVE_UNIFORM = 0;
	/// <summary>
	/// Values for activeBt and effectBt. ACTIVE_NONE means no tab is pressed; the others equal the
	/// SCROLLITEM number of the same category.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BAT = 1;
	public static int ACTIVE_GLOVE = 2;
	public static int ACTIVE_SHOES = 3;
	public static int ACTIVE_HELMET = 4;
	
	/// <summary>
	/// Values of CurrentTap, one per tab, in the same order as btIcon and the rcIcon_* rows.
	/// </summary>
	private int SCROLLITEM_UNIFORM  = 0 ;		
	private int SCROLLITEM_BAT  = 1 ;		
	private int SCROLLITEM_GLOVE  = 2;		
	private int SCROLLITEM_SHOES  = 3;		
	private int SCROLLITEM_HELMET  = 4;			
		
	/// <summary>
	/// Each tab keeps its own scroll offset, so switching away and back shows the list where it was
	/// left. The slide code changes only y.
	/// </summary>
	private Vector2 scrollPositionUniform = Vector2.zero;	
	private Vector2 scrollPositionBat = Vector2.zero;	
	private Vector2 scrollPositionGlove = Vector2.zero;	
	private Vector2 scrollPositionShoes = Vector2.zero;	
	private Vector2 scrollPositionHelmet = Vector2.zero;	
	
	
	/// <summary>
	/// Decides which list is dragged, which is drawn and which equipped item feeds the bonus text;
	/// LoadRes sets it to the uniform tab.
	/// </summary>
	private int CurrentTap = 0 ;		//현재 탭 
	
	
	
	////////////////////////////	
	

		
	private int charSlotIdx;
	
	/// <summary>
	/// Tab under the current press, reset to ACTIVE_NONE on release; effectBt keeps the last
	/// pressed tab.
	/// </summary>
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	/// <summary>
	/// Shared timer for the empty-list fade and the loading cycle in DrawGUI; a tab click restarts
	/// it.
	/// </summary>
	private float loopStartTime;
	private bool isLoading;
	/// <summary>
	/// Bonus text for the equipped item of the active category. It is null when that item has none,
	/// and DrawSpecialCostume then draws nothing.
	/// </summary>
	private string strSpecialCostume;

	/////////////////////////
	
	
	public virtual void LoadRes(int charSlot,AssetBundle ab)
	{
		// Stored first because LoadCharInventory, BuildSpecialCostumeString and every row click
		// index gi.slots with it.
		charSlotIdx = charSlot;
		
		// GameObject.Find returns null when no object has that name, and GetComponent on null then
		// throws, so these three objects must exist in the scene.
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		scale = gi.GetScale();
		
		
		// This must run before rcIcon is computed below, because rcIcon is sized from the first
		// loaded item texture.
		LoadCharInventory(ab);
		
		// Same asset as btSlot[0]; only its size is used, to build rcBackSlot.
		btBackSlot = (Texture2D)ab.Load("List_di", typeof(Texture2D)); 
		
		bg = (Texture2D)ab.Load("Shop_Bg_Costume", typeof(Texture2D));
		black = (Texture2D)Resources.Load("gui/white", typeof(Texture2D));
		wearIcon = (Texture2D)ab.Load("Shop_Icon_wear", typeof(Texture2D));
		
		
		btIcon = new Texture2D[6];
		btIcon[0] = (Texture2D)ab.Load("Shop_Btn_Costume_Menu_Uniform", typeof(Texture2D));
		btIcon[1] = (Texture2D)ab.Load("Shop_Btn_Costume_Menu_Bat", typeof(Texture2D));
		btIcon[2] = (Texture2D)ab.Load("Shop_Btn_Costume_Menu_Glove", typeof(Texture2D));
		btIcon[3] = (Texture2D)ab.Load("Shop_Btn_Costume_Menu_Shoes", typeof(Texture2D));
		btIcon[4] = (Texture2D)ab.Load("Shop_Btn_Costume_Menu_Helmet", typeof(Texture2D));
		btIcon[5] = (Texture2D)ab.Load("Shop_Btn_Costume_Menu_Se", typeof(Texture2D));
		
		
		btSlot = new Texture2D[4];
		btSlot[0] = (Texture2D)ab.Load("List_di", typeof(Texture2D));
		btSlot[1] = (Texture2D)ab.Load("List_no", typeof(Texture2D));
		btSlot[2] = (Texture2D)ab.Load("List_se", typeof(Texture2D));
		btSlot[3] = (Texture2D)ab.Load("List_UnlockEquip", typeof(Texture2D));
		
		
		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		
		// Panel at 48% across and 18% down, sized as texture times scale. For a 960x640 screen,
		// scale 1.5 and a 400x300 background this gives x 460.8, y 115.2, 600 wide and 450 tall.
		rcBG = new Rect(gi.width * 0.48f, gi.height * 0.18f, bg.width * scale, bg.height * scale );
		rcAlvarez = new Rect(gi.width * 0.02f, gi.height * 0.15f, gi.width * 0.43f, gi.height * 0.08f );
		
		// Rows start 23% into the panel. The y offset is 13% of the unscaled row texture height,
		// while width and height are scaled.
		rcBackSlot = new Rect(rcBG.x + rcBG.width  * 0.23f, rcBG.y + btBackSlot.height * 0.13f , btBackSlot.width * scale, btBackSlot.height * scale );
		
		// All five tab rects take the first tab image's size and step down one tab height each,
		// starting 0.15 of a height below the panel top. With a scaled tab height of 60 they sit
		// at rcBG.y plus 9, 69, 129, 189 and 249.
		rcIcon_Uniform = new Rect( rcBG.x, rcBG.y + btIcon[0].height * scale * 0.15f  , btIcon[0].width * scale, btIcon[0].height * scale);
		rcIcon_Bat = new Rect( rcBG.x, rcBG.y + btIcon[0].height * scale * 1.15f  , btIcon[0].width * scale, btIcon[0].height * scale);
		rcIcon_Glove = new Rect( rcBG.x, rcBG.y + btIcon[0].height * scale * 2.15f , btIcon[0].width * scale, btIcon[0].height * scale);
		rcIcon_Shoes = new Rect( rcBG.x, rcBG.y + btIcon[0].height * scale * 3.15f , btIcon[0].width * scale, btIcon[0].height * scale);
		rcIcon_Helmet = new Rect( rcBG.x, rcBG.y + btIcon[0].height * scale * 4.15f , btIcon[0].width * scale, btIcon[0].height * scale);
		// rcIcon sets where each row's item picture sits for every tab. It is measured from the
		// first helmet, or from the first item of another category when there are no helmets.
		Texture2D iconRef = (btHelmet != null) ? btHelmet[0] : (btUniform != null) ? btUniform[0] : (btBat != null) ? btBat[0] : (btGlove != null) ? btGlove[0] : (btShoes != null) ? btShoes[0] : null;
		// The offset from the row corner is 10% of the icon width across and 14% of its height
		// down.
		if (iconRef != null)
			rcIcon = new Rect(iconRef.width  * scale * 0.1f , iconRef.height * scale * 0.14f  , iconRef.width * scale, iconRef.height * scale);
		
		
		// Opens on the uniform tab and builds its bonus text from the equipped uniform, which
		// reads gi.slots[charSlotIdx].selectedUniform.
		CurrentTap = 0;
		
		BuildSpecialCostumeString();
	}		
	
	public virtual void LoadCharInventory(AssetBundle ab)
	{
		int i;
		InvenItemInfo invenItem = null;
		// Reads the five category arrays of the slot chosen in LoadRes, so charSlotIdx must
		// already be set.
		UnityScript.Lang.Array itemHelmet = gi.slots[charSlotIdx].helmet;
		UnityScript.Lang.Array itemGlove = gi.slots[charSlotIdx].glove;
		UnityScript.Lang.Array itemUniform = gi.slots[charSlotIdx].uniform;
		UnityScript.Lang.Array itemBat = gi.slots[charSlotIdx].bat;
		UnityScript.Lang.Array itemShoes = gi.slots[charSlotIdx].shoes;

		/////////////// Helem 
		if (itemHelmet.length > 0)
		{
			// An array is created only for a non-empty category. For an empty one the field is
			// left as it was, which on the first load is null and marks the tab as empty.
			btHelmet = new Texture2D[itemHelmet.length];
			for (i=0; i < btHelmet.Length; i++)
			{
				// Each element must be an InvenItemInfo, or the cast throws.
				invenItem = (InvenItemInfo)itemHelmet[i];
				// The texture's asset name is the item code as a string, so an item with code 17
				// loads the bundle asset named "17". If the bundle has no such texture, the entry
				// is null.
				btHelmet[i] = (Texture2D)ab.Load(string.Empty + (object)invenItem.itemCode,typeof(Texture2D));
			}
		}
		
		/////////////// Gloves
		if (itemGlove.length > 0)
		{
			btGlove = new Texture2D[itemGlove.length];
			for (i=0; i < btGlove.Length; i++)
			{
				invenItem = (InvenItemInfo)itemGlove[i];
				btGlove[i] = (Texture2D)ab.Load(string.Empty + (object)invenItem.itemCode,typeof(Texture2D));
			}
		}		

		/////////////// uniform 
		if (itemUniform.length > 0)
		{
			btUniform = new Texture2D[itemUniform.length];
			for (i=0; i < btUniform.Length; i++)
			{
				invenItem = (InvenItemInfo)itemUniform[i];
				btUniform[i] = (Texture2D)ab.Load(string.Empty + (object)invenItem.itemCode,typeof(Texture2D));
			}
		}
		
		/////////////// bat
		if (itemBat.length > 0)
		{
			btBat = new Texture2D[itemBat.length];
			for (i=0; i < btBat.Length; i++)
			{
				invenItem = (InvenItemInfo)itemBat[i];
				btBat[i] = (Texture2D)ab.Load(string.Empty + (object)invenItem.itemCode,typeof(Texture2D));
			}
		}
		
		/////////////// shoes
		if (itemShoes.length > 0)
		{
			btShoes = new Texture2D[itemShoes.length];
			for (i=0; i < btShoes.Length; i++)
			{
				invenItem = (InvenItemInfo)itemShoes[i];
				btShoes[i] = (Texture2D)ab.Load(string.Empty + (object)invenItem.itemCode,typeof(Texture2D));
			}
		}		
	}

	public virtual void ShowDugoutSideCostume()
	{
		// Fonts come from the font_list component on the GameInfo object.
		font_list font = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		// Screens taller than 320 pixels get the larger font of each pair, for example font24
		// instead of font16.
		numSt.font = (gi.height > 320)? font.font24: font.font16;

		numLSt = new GUIStyle();
		numLSt.alignment = TextAnchor.LowerCenter;
		numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
		numLSt.font = (gi.height > 320)? font.font48: font.font24;
		

		// nameSt draws item names, descriptions and the empty-list text. DrawText and
		// DrawEmptyText overwrite its colour and alignment, so the red set here lasts only until
		// their first call.
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(1.0f, 0f, 0f);
		nameSt.font = (gi.height > 320)? font.font24: font.font16;

		// nameLSt draws the bonus text; DrawSpecialCostume swaps its colour to white and then
		// restores this grey.
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.MiddleCenter;
		nameLSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameLSt.font = (gi.height > 320)? font.font24: font.font16;

		homerunSt = new GUIStyle();
		homerunSt.alignment = TextAnchor.LowerLeft;
		homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
		homerunSt.font = (gi.height > 320)? font.font16: font.font10;
		
	}

	public virtual void UpdateSub ()
	{
		if (isKeyBlock) return;

		// Tabs are handled before the slide, so a press on a tab switches CurrentTap before
		// UpdateSlide picks which list to move in the same frame.
		UpdateButton();
		UpdateSlide();
		
	}
	
	public virtual void UpdateButton()
	{
		// Pointer position taken from gi; Rect.Contains uses only its x and y.
		Vector3 Mpos = (Vector3)gi.GetMousePos();
		
		// Tabs switch on press, not on release. The tab rects do not overlap, so at most one
		// branch matches.
		if (Input.GetMouseButtonDown(0)) 
		{
			if (rcIcon_Uniform.Contains(Mpos)) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_UNIFORM;
				effectBt = ACTIVE_UNIFORM;
				// Restarts the timer that the empty-list text fades on.
				loopStartTime = Time.time;
				
				CurrentTap = SCROLLITEM_UNIFORM;
				// Must come after the CurrentTap assignment, because the parameterless
				// BuildSpecialCostumeString reads CurrentTap to find the category.
				BuildSpecialCostumeString();
				// Unity calls a method named FocusUniform on every script on this GameObject and,
				// with the default options, logs an error if none has one. The other tabs send
				// FocusBat, FocusGlove, FocusShoes and FocusHelmet.
				SendMessage("FocusUniform");
				
			}
			else if (rcIcon_Bat.Contains(Mpos)) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_BAT;
				effectBt = ACTIVE_BAT;
				loopStartTime = Time.time;
				CurrentTap = SCROLLITEM_BAT;
				BuildSpecialCostumeString();
				SendMessage("FocusBat");
			}
			else if (rcIcon_Glove.Contains(Mpos)) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_GLOVE;
				effectBt = ACTIVE_GLOVE;
				loopStartTime = Time.time;
				
				CurrentTap = SCROLLITEM_GLOVE;
				BuildSpecialCostumeString();
				SendMessage("FocusGlove");
			}
			else if (rcIcon_Shoes.Contains(Mpos)) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_SHOES;
				effectBt = ACTIVE_SHOES;
				loopStartTime = Time.time;
				
				CurrentTap = SCROLLITEM_SHOES;
				BuildSpecialCostumeString();
				SendMessage("FocusShoes");
			}
			else if (rcIcon_Helmet.Contains(Mpos)) {
				sfx.Play(play_sound.SFX_TICK_02);
				activeBt = ACTIVE_HELMET;
				effectBt = ACTIVE_HELMET;
				loopStartTime = Time.time;

				CurrentTap = SCROLLITEM_HELMET;
				BuildSpecialCostumeString();
				SendMessage("FocusHelmet");
			}
		}
		
		else if (Input.GetMouseButtonUp(0)) {
			// Release clears only activeBt; effectBt and CurrentTap keep the last tab.
			activeBt = ACTIVE_NONE;

			
		}
	}

	public virtual Vector2 GetScrollPos() 
	{
		// Returns a copy of the active tab's Vector2, so a caller cannot move the list through the
		// returned value.
		int localIdx = CurrentTap;

		// Uniform
		if (localIdx == SCROLLITEM_UNIFORM ) 
			return scrollPositionUniform;
		// Bat
		else if (localIdx == SCROLLITEM_BAT )
			return scrollPositionBat;
		// Glove
		else if (localIdx == SCROLLITEM_GLOVE ) 
			return scrollPositionGlove;
		// Shoes
		else if (localIdx == SCROLLITEM_SHOES ) 
			return scrollPositionShoes;
		// Helmet
		else if (localIdx == SCROLLITEM_HELMET ) 
			return scrollPositionHelmet;
		else
			return ScrollPos;
	}


/*  ////////////// 스크롤뷰 //////////////////////   */

	public virtual void UpdateSlide()
	{
		
		// The press position is the origin for both the 10-pixel drag threshold and the drag
		// offset.
		if(Input.GetMouseButtonDown(0))							//마우스 다운
		{
			DownPosX = Input.mousePosition.y ;
			isScrollClickButton = true;
					
		}
		else if(Input.GetMouseButton(0))						//마우스 다운중
		{		
			//판단
			if(!isScrollDragFlag)
			{
				//마우스 조금
				if((DownPosX - 10 > Input.mousePosition.y || DownPosX + 10 < Input.mousePosition.y)
					&& gi.GetMousePos().x >= cursorPosition.x
					&& gi.GetMousePos().x < (cursorPosition.x + cursorPosition.width)
					&& gi.GetMousePos().y > cursorPosition.y
					&& gi.GetMousePos().y <= (cursorPosition.y + cursorPosition.height) )
				{
					// Reached only after the pointer has moved more than 10 pixels up or down from
					// the press while inside cursorPosition (left and bottom edges inclusive,
					// right and top exclusive). A list with scrollView_Length items or fewer, or
					// none, refuses the drag: with 4 visible rows, 4 uniforms stay put but 5 can
					// scroll. The return also skips this frame's slide call.
					if (CurrentTap == SCROLLITEM_UNIFORM) {
						if (btUniform == null || btUniform.Length <= scrollView_Length ) 
							return;
					}
					else if (CurrentTap == SCROLLITEM_BAT) {
						if (btBat == null || btBat.Length <= scrollView_Length ) 
							return;
					}				
					else if (CurrentTap == SCROLLITEM_GLOVE) {
						if (btGlove == null || btGlove.Length <= scrollView_Length ) 
							return;
					}
					else if (CurrentTap == SCROLLITEM_SHOES) {
						if (btShoes == null || btShoes.Length <= scrollView_Length ) 
							return;
					}				
					else if (CurrentTap == SCROLLITEM_HELMET) {
						if (btHelmet == null || btHelmet.Length <= scrollView_Length ) 
							return;
					}				
									
					// Rebasing the press point to the current pointer stops the list from jumping
					// by the 10-pixel threshold when the drag begins.
					isScrollDragFlag = true;
					DownPosX = Input.mousePosition.y ;
			        // Drag offsets are added to the tab's offset as it is at this moment.
			        DownScrollPosX = GetScrollPos().y ;	
		        				
					scrollStartTime = Time.time;
				}
			}
			
		}					
		else if(Input.GetMouseButtonUp(0))			//마우스 업
		{		
			// A release ends the drag, starts the inertia phase and stamps both lerp timers. A
			// release without a drag changes nothing here.
			if(isScrollDragFlag)
			{ 
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false; 
				
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}				
		}		
		
		// Only the active tab's slide method runs, but the phase flags it advances are shared, so
		// a tab switch in mid-animation carries the phase over to the new tab's list.
		if (CurrentTap == SCROLLITEM_UNIFORM )
			slideUniform();		
		else if (CurrentTap == SCROLLITEM_BAT )
			slideBat();
		else if (CurrentTap == SCROLLITEM_GLOVE )
			slideGlove();
		else if (CurrentTap == SCROLLITEM_SHOES )
			slideShoes();
		else if (CurrentTap == SCROLLITEM_HELMET )
			slideHelmet();
		
		return;
	}
	

	///////////////////////
	public virtual void slideUniform()
	{
									
		// Drag phase: runs every frame after a drag was recognised and cancels any snap in
		// progress.
		if(isScrollDragFlag)	
		{
							
				///////////// 슬라이드 중 //////////////////
						
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// Input.mousePosition.y grows upward while a larger scroll y shows later rows, so
			// moving the finger up scrolls the list forward by the same number of pixels.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y  - DownPosX);
			
			int ScrollDragArea_OUT;   //영역내 
			
			// Overscroll above the first row is allowed down to minus this many rows; with
			// 80-pixel rows and 4 visible rows that is -240.
			ScrollDragArea_OUT = scrollView_Length - 1;

			//최상단 : < -12 
			if(MoveScrollX < - (rcBackSlot.height * ScrollDragArea_OUT )) 
			{
				MoveScrollX =  - (rcBackSlot.height * ScrollDragArea_OUT );
				isScrollOutLine = false;
			}			
			//최상단 : -12  ~  0
			else if( MoveScrollX >= - (rcBackSlot.height * ScrollDragArea_OUT )
					 && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}	
			//최하단 : 5  <
			else if(MoveScrollX > rcBackSlot.height * (btUniform.Length-1))
			{
				// Past the last full page the finger may pull the list until the last row reaches
				// the top, which is (Length - 1) rows. With 6 uniforms and 80-pixel rows the
				// normal range is 0 to 160, the band up to 400 is kept, and anything beyond is
				// clamped to 400.
				MoveScrollX = rcBackSlot.height * (btUniform.Length-1);
				isScrollOutLine = false;
			}			
			//최하단 : 0 ~ 5
			else if(MoveScrollX <= rcBackSlot.height * (btUniform.Length-1) 
						&& MoveScrollX > (btUniform.Length - scrollView_Length) * rcBackSlot.height)
			{			
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
				
			// isScrollOutLine ends true only when MoveScrollX fell through every band above, that
			// is, from 0 to (Length - scrollView_Length) rows; exactly 0 also lands there.
			scrollPositionUniform = new Vector2(scrollPositionUniform.x, MoveScrollX);
						
			scrollStartTime_1 = Time.time;
			
			// Drag duration so far; at release it is the time over which the drag distance becomes
			// a speed.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		
		
		
		
		if (isScrollMoveSlide)
		{
			
				///////////// 슬라이드 모션 //////////////////
			
				
			if(MoveScrollX == DownScrollPosX)
			     return;
			
			// A release inside the normal range uses the drag distance; a release in an overscroll
			// band uses the absolute position.
			if(isScrollOutLine)
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			
			
			if(moveTime > 1.0f)
				moveTime = 0.9f;
					
			
			// In range, the starting value is distance per second divided by 100: 200 pixels in
			// 0.5 s gives 200 / 0.5 / 100 = 4 pixels added on the first frame. Out of range, both
			// divisors are 1.
			float lerp = moveRangeX / ( isScrollOutLine? moveTime :1.0f)  / ( isScrollOutLine?100 :1);
			
			
			//최하단
			if(scrollPositionUniform.y > (rcBackSlot.height * ( btUniform.Length -  scrollView_Length)) )
			{
				scrollPositionUniform.y = (rcBackSlot.height * ( btUniform.Length -  scrollView_Length));

				
				if(!isScrollOutLine)
					lerp = lerp - scrollPositionUniform.y;

				// Lerp clamps its fraction to 1, so L_ becomes exactly 0 half a second after
				// release, and that ends this phase.
				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionUniform.y = scrollPositionUniform.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
			else
			{
				// Inside the range L_ is added on every frame while it shrinks, so the list keeps
				// drifting in the drag direction and comes to rest after 0.5 s.
				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionUniform.y = scrollPositionUniform.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		
		
		if(isScrollhalfSlide)
		{
				
				
				///////////// 아이템 정렬 //////////////////
			float rest = scrollPositionUniform.y % rcBackSlot.height;
							
			
			// rest is how far the offset lies past a row boundary. C# % keeps the sign of the
			// dividend, so a negative offset gives a negative rest and takes the second branch.
			// With 80-pixel rows, y = 130 gives rest 50, at least half a row, so the list moves
			// toward 160; y = 100 gives rest 20 and moves back toward 80.
			if(rest >= rcBackSlot.height / 2)
			{
				// rest is recomputed from the already moved offset each frame, and the fraction
				// counts from halfStartTime, stamped at release. The phase ends when L_ equals the
				// whole gap: once the fraction reaches 1, about 3.3 s after release, or as soon as
				// the gap is zero.
				float L_ = Mathf.Lerp(0f, rcBackSlot.height - rest, (Time.time - halfStartTime) * 0.3f);
				
				scrollPositionUniform.y = scrollPositionUniform.y + L_;
				
				if(L_ == (rcBackSlot.height - rest))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
					
				}								
	    	 }
			else if(rest < rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rest, (Time.time-halfStartTime) * 0.3f);
				
				scrollPositionUniform.y = scrollPositionUniform.y - L_;
				
				if(L_ == rest)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
	
			}					       
		}
	}
	
	
	///////bat///////
	public virtual void slideBat()
	{
									
		// Same drag, inertia and snap sequence as slideUniform, applied to scrollPositionBat and
		// bounded by btBat.Length.
		if(isScrollDragFlag)	
		{
							
				///////////// 슬라이드 중 //////////////////
						
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// Dragging 50 pixels up from a bat offset of 80 gives 130.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y  - DownPosX);
			
			int ScrollDragArea_OUT;   //영역내 
			
			ScrollDragArea_OUT = scrollView_Length - 1;

			//최상단 : < -12 
			if(MoveScrollX < - (rcBackSlot.height * ScrollDragArea_OUT )) 
			{
				MoveScrollX =  - (rcBackSlot.height * ScrollDragArea_OUT );
				isScrollOutLine = false;
			}			
			//최상단 : -12  ~  0
			else if( MoveScrollX >= - (rcBackSlot.height * ScrollDragArea_OUT )
					 && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}	
			//최하단 : 5  <
			else if(MoveScrollX > rcBackSlot.height * (btBat.Length-1))
			{
				// With 5 bats and 70-pixel rows the normal range is 0 to 70 and the overscroll
				// band ends at 280, where the value is clamped.
				MoveScrollX = rcBackSlot.height * (btBat.Length-1);
				isScrollOutLine = false;
			}			
			//최하단 : 0 ~ 5
			else if(MoveScrollX <= rcBackSlot.height * (btBat.Length-1) 
						&& MoveScrollX > (btBat.Length - scrollView_Length) * rcBackSlot.height)
			{			
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
				
			scrollPositionBat = new Vector2(scrollPositionBat.x, MoveScrollX);
						
			scrollStartTime_1 = Time.time;
			
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		
		
		
		
		if (isScrollMoveSlide)
		{
			
				///////////// 슬라이드 모션 //////////////////
			
				
			if(MoveScrollX == DownScrollPosX)
			     return;
			
			if(isScrollOutLine)
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			
			
			// Capping the time raises the speed of a slow drag: 150 pixels over 1.5 s counts as
			// 0.9 s and starts the inertia at 150 / 0.9 / 100, about 1.67 pixels per frame.
			if(moveTime > 1.0f)
				moveTime = 0.9f;
					
			
			float lerp = moveRangeX / ( isScrollOutLine? moveTime :1.0f)  / ( isScrollOutLine?100 :1);
			
			
			//최하단
			if(scrollPositionBat.y > (rcBackSlot.height * ( btBat.Length -  scrollView_Length)) )
			{
				scrollPositionBat.y = (rcBackSlot.height * ( btBat.Length -  scrollView_Length));

				
				if(!isScrollOutLine)
					lerp = lerp - scrollPositionBat.y;

				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionBat.y = scrollPositionBat.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
			else
			{
				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionBat.y = scrollPositionBat.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		
		
		if(isScrollhalfSlide)
		{
				
				
				///////////// 아이템 정렬 //////////////////
			float rest = scrollPositionBat.y % rcBackSlot.height;
							
			
			// Half a row is the tipping point: with 70-pixel rows a rest of exactly 35 rounds
			// forward to the next row.
			if(rest >= rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rcBackSlot.height - rest, (Time.time - halfStartTime) * 0.3f);
				
				scrollPositionBat.y = scrollPositionBat.y + L_;
				
				if(L_ == (rcBackSlot.height - rest))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
					
				}								
	    	 }
			else if(rest < rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rest, (Time.time-halfStartTime) * 0.3f);
				
				scrollPositionBat.y = scrollPositionBat.y - L_;
				
				if(L_ == rest)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
	
			}					       
		}
	}
	
	
	///////////bat//////
	
	//////glove////
	public virtual void slideGlove()
	{
									
		// Same drag, inertia and snap sequence as slideUniform, applied to scrollPositionGlove and
		// bounded by btGlove.Length.
		if(isScrollDragFlag)	
		{
							
				///////////// 슬라이드 중 //////////////////
						
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// Because the press point was rebased when the drag was recognised, the first drag
			// frame leaves the glove offset where it was.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y  - DownPosX);
			
			int ScrollDragArea_OUT;   //영역내 
			
			ScrollDragArea_OUT = scrollView_Length - 1;

			//최상단 : < -12 
			if(MoveScrollX < - (rcBackSlot.height * ScrollDragArea_OUT )) 
			{
				// With 60-pixel rows the top overscroll stops at -180, three rows above the first
				// glove.
				MoveScrollX =  - (rcBackSlot.height * ScrollDragArea_OUT );
				isScrollOutLine = false;
			}			
			//최상단 : -12  ~  0
			else if( MoveScrollX >= - (rcBackSlot.height * ScrollDragArea_OUT )
					 && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}	
			//최하단 : 5  <
			else if(MoveScrollX > rcBackSlot.height * (btGlove.Length-1))
			{
				MoveScrollX = rcBackSlot.height * (btGlove.Length-1);
				isScrollOutLine = false;
			}			
			//최하단 : 0 ~ 5
			else if(MoveScrollX <= rcBackSlot.height * (btGlove.Length-1) 
						&& MoveScrollX > (btGlove.Length - scrollView_Length) * rcBackSlot.height)
			{			
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
				
			scrollPositionGlove = new Vector2(scrollPositionGlove.x, MoveScrollX);
						
			scrollStartTime_1 = Time.time;
			
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		
		
		
		
		if (isScrollMoveSlide)
		{
			
				///////////// 슬라이드 모션 //////////////////
			
				
			if(MoveScrollX == DownScrollPosX)
			     return;
			
			if(isScrollOutLine)
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			
			
			if(moveTime > 1.0f)
				moveTime = 0.9f;
					
			
			// For an overscroll release both divisors are 1, so lerp starts as the clamped drag
			// position itself.
			float lerp = moveRangeX / ( isScrollOutLine? moveTime :1.0f)  / ( isScrollOutLine?100 :1);
			
			
			//최하단
			if(scrollPositionGlove.y > (rcBackSlot.height * ( btGlove.Length -  scrollView_Length)) )
			{
				// Resetting to the page end every frame means the shown position is always page
				// end plus the current L_, not a running sum.
				scrollPositionGlove.y = (rcBackSlot.height * ( btGlove.Length -  scrollView_Length));

				
				if(!isScrollOutLine)
					lerp = lerp - scrollPositionGlove.y;

				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionGlove.y = scrollPositionGlove.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
			else
			{
				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionGlove.y = scrollPositionGlove.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		
		
		if(isScrollhalfSlide)
		{
				
				
				///////////// 아이템 정렬 //////////////////
			float rest = scrollPositionGlove.y % rcBackSlot.height;
							
			
			if(rest >= rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rcBackSlot.height - rest, (Time.time - halfStartTime) * 0.3f);
				
				scrollPositionGlove.y = scrollPositionGlove.y + L_;
				
				if(L_ == (rcBackSlot.height - rest))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
					
				}								
	    	 }
			else if(rest < rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rest, (Time.time-halfStartTime) * 0.3f);
				
				scrollPositionGlove.y = scrollPositionGlove.y - L_;
				
				if(L_ == rest)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
	
			}					       
		}
	}	
	
	/////////glove //////
	
	/////shoes///////
	public virtual void slideShoes()
	{
									
		// Same drag, inertia and snap sequence as slideUniform, applied to scrollPositionShoes and
		// bounded by btShoes.Length.
		if(isScrollDragFlag)	
		{
							
				///////////// 슬라이드 중 //////////////////
						
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y  - DownPosX);
			
			int ScrollDragArea_OUT;   //영역내 
			
			ScrollDragArea_OUT = scrollView_Length - 1;

			//최상단 : < -12 
			if(MoveScrollX < - (rcBackSlot.height * ScrollDragArea_OUT )) 
			{
				MoveScrollX =  - (rcBackSlot.height * ScrollDragArea_OUT );
				isScrollOutLine = false;
			}			
			//최상단 : -12  ~  0
			else if( MoveScrollX >= - (rcBackSlot.height * ScrollDragArea_OUT )
					 && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}	
			//최하단 : 5  <
			else if(MoveScrollX > rcBackSlot.height * (btShoes.Length-1))
			{
				MoveScrollX = rcBackSlot.height * (btShoes.Length-1);
				isScrollOutLine = false;
			}			
			//최하단 : 0 ~ 5
			else if(MoveScrollX <= rcBackSlot.height * (btShoes.Length-1) 
						&& MoveScrollX > (btShoes.Length - scrollView_Length) * rcBackSlot.height)
			{			
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
				
			scrollPositionShoes = new Vector2(scrollPositionShoes.x, MoveScrollX);
						
			scrollStartTime_1 = Time.time;
			
			// Overwritten on every drag frame, so at release it holds the whole time from
			// recognition to the last drag frame.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		
		
		
		
		if (isScrollMoveSlide)
		{
			
				///////////// 슬라이드 모션 //////////////////
			
				
			if(MoveScrollX == DownScrollPosX)
			     return;
			
			if(isScrollOutLine)
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			
			
			if(moveTime > 1.0f)
				moveTime = 0.9f;
					
			
			float lerp = moveRangeX / ( isScrollOutLine? moveTime :1.0f)  / ( isScrollOutLine?100 :1);
			
			
			//최하단
			if(scrollPositionShoes.y > (rcBackSlot.height * ( btShoes.Length -  scrollView_Length)) )
			{
				scrollPositionShoes.y = (rcBackSlot.height * ( btShoes.Length -  scrollView_Length));

				
				if(!isScrollOutLine)
					lerp = lerp - scrollPositionShoes.y;

				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionShoes.y = scrollPositionShoes.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
			else
			{
				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionShoes.y = scrollPositionShoes.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		
		
		if(isScrollhalfSlide)
		{
				
				
				///////////// 아이템 정렬 //////////////////
			float rest = scrollPositionShoes.y % rcBackSlot.height;
							
			
			// Each frame moves by Lerp(0, gap, fraction) against the remaining gap, so the share
			// taken grows over time while the gap shrinks.
			if(rest >= rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rcBackSlot.height - rest, (Time.time - halfStartTime) * 0.3f);
				
				scrollPositionShoes.y = scrollPositionShoes.y + L_;
				
				if(L_ == (rcBackSlot.height - rest))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
					
				}								
	    	 }
			else if(rest < rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rest, (Time.time-halfStartTime) * 0.3f);
				
				scrollPositionShoes.y = scrollPositionShoes.y - L_;
				
				if(L_ == rest)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
	
			}					       
		}
	}	
	
	/////////shoes //////	
	
	/////Helmet///////
	public virtual void slideHelmet()
	{
									
		// Same drag, inertia and snap sequence as slideUniform, applied to scrollPositionHelmet
		// and bounded by btHelmet.Length.
		if(isScrollDragFlag)	
		{
							
				///////////// 슬라이드 중 //////////////////
						
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y  - DownPosX);
			
			int ScrollDragArea_OUT;   //영역내 
			
			ScrollDragArea_OUT = scrollView_Length - 1;

			//최상단 : < -12 
			if(MoveScrollX < - (rcBackSlot.height * ScrollDragArea_OUT )) 
			{
				MoveScrollX =  - (rcBackSlot.height * ScrollDragArea_OUT );
				isScrollOutLine = false;
			}			
			//최상단 : -12  ~  0
			else if( MoveScrollX >= - (rcBackSlot.height * ScrollDragArea_OUT )
					 && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}	
			//최하단 : 5  <
			else if(MoveScrollX > rcBackSlot.height * (btHelmet.Length-1))
			{
				// With 8 helmets and 100-pixel rows the normal range is 0 to 400 and the
				// overscroll band runs to 700.
				MoveScrollX = rcBackSlot.height * (btHelmet.Length-1);
				isScrollOutLine = false;
			}			
			//최하단 : 0 ~ 5
			else if(MoveScrollX <= rcBackSlot.height * (btHelmet.Length-1) 
						&& MoveScrollX > (btHelmet.Length - scrollView_Length) * rcBackSlot.height)
			{			
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
				
			scrollPositionHelmet = new Vector2(scrollPositionHelmet.x, MoveScrollX);
						
			scrollStartTime_1 = Time.time;
			
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		
		
		
		
		if (isScrollMoveSlide)
		{
			
				///////////// 슬라이드 모션 //////////////////
			
				
			if(MoveScrollX == DownScrollPosX)
			     return;
			
			if(isScrollOutLine)
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			
			
			if(moveTime > 1.0f)
				moveTime = 0.9f;
					
			
			float lerp = moveRangeX / ( isScrollOutLine? moveTime :1.0f)  / ( isScrollOutLine?100 :1);
			
			
			//최하단
			if(scrollPositionHelmet.y > (rcBackSlot.height * ( btHelmet.Length -  scrollView_Length)) )
			{
				scrollPositionHelmet.y = (rcBackSlot.height * ( btHelmet.Length -  scrollView_Length));

				
				if(!isScrollOutLine)
					lerp = lerp - scrollPositionHelmet.y;

				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionHelmet.y = scrollPositionHelmet.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
			else
			{
				float L_ = Mathf.Lerp(lerp, 0f, (Time.time-cursorStartTime) * 2);
				
				scrollPositionHelmet.y = scrollPositionHelmet.y + L_;
				
				if(L_ == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		
		
		if(isScrollhalfSlide)
		{
				
				
				///////////// 아이템 정렬 //////////////////
			float rest = scrollPositionHelmet.y % rcBackSlot.height;
							
			
			if(rest >= rcBackSlot.height / 2)
			{
				float L_ = Mathf.Lerp(0f, rcBackSlot.height - rest, (Time.time - halfStartTime) * 0.3f);
				
				scrollPositionHelmet.y = scrollPositionHelmet.y + L_;
				
				if(L_ == (rcBackSlot.height - rest))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
					
				}								
	    	 }
			else if(rest < rcBackSlot.height / 2)
			{
				// A rest below half a row, such as 30 with 100-pixel rows, pulls the offset back
				// by up to 30 toward the smaller row boundary.
				float L_ = Mathf.Lerp(0f, rest, (Time.time-halfStartTime) * 0.3f);
				
				scrollPositionHelmet.y = scrollPositionHelmet.y - L_;
				
				if(L_ == rest)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
	
			}					       
		}
	}	
	
	/////////Helmet //////	
	
	/////////////////////////////////////////////////////
	public virtual void BuildSpecialCostumeString()
	{
		// Stays 0 when the active tab's category is empty, and code 0 is then passed on to the
		// lookup.
		ushort itemCode = 0;
		int localIdx = CurrentTap;
		InvenItemInfo invenItem ;
		
		// Uniform
		if (localIdx == SCROLLITEM_UNIFORM ) {
			if (btUniform != null)
			{
				// The equipped item is the slot's selected index into its category array; a
				// non-null texture array shows that the category has items.
				invenItem = (InvenItemInfo)gi.slots[charSlotIdx].uniform[gi.slots[charSlotIdx].selectedUniform];
				itemCode = invenItem.itemCode;
			}
		}
		// Bat
		else if (localIdx == SCROLLITEM_BAT ) {
			if (btBat != null)
			{
				invenItem = (InvenItemInfo)gi.slots[charSlotIdx].bat[gi.slots[charSlotIdx].selectedBat];
				itemCode = invenItem.itemCode;
			}
		}				
		// Glove
		else if (localIdx == SCROLLITEM_GLOVE ) {
			if (btGlove != null)
			{
				invenItem = (InvenItemInfo)gi.slots[charSlotIdx].glove[gi.slots[charSlotIdx].selectedGlove];
				itemCode = invenItem.itemCode;
			}
		}
		// Shoes
		else if (localIdx == SCROLLITEM_SHOES ) {
			if (btShoes != null)
			{
				invenItem = (InvenItemInfo)gi.slots[charSlotIdx].shoes[gi.slots[charSlotIdx].selectedShoes];
				itemCode = invenItem.itemCode;
			}
		}				
		// Helmet
		else if (localIdx == SCROLLITEM_HELMET ) {
			if (btHelmet != null)
			{
				invenItem = (InvenItemInfo)gi.slots[charSlotIdx].helmet[gi.slots[charSlotIdx].selectedHelmet];
				itemCode = invenItem.itemCode;
			}			
		}		

		BuildSpecialCostumeString(itemCode);
	}

	/// <summary>
	/// Maps an item code to its bonus label through gi.GetSpecialCostumeType. It is called with the
	/// equipped item when the tab changes and with the newly chosen item when a row is clicked.
	/// </summary>
	public virtual void BuildSpecialCostumeString(ushort itemCode)
	{   
		// Cleared first, so an item without a bonus, or a type matching none of the five cases,
		// removes the banner.
		strSpecialCostume = null;
		int specialCostumeType = gi.GetSpecialCostumeType(itemCode);
		
		if (specialCostumeType == game_info.SPECIAL_COSTUME_HIT_3000)
		{
			// The Korean label is used when gi.IsLangKr() is true, the English one otherwise.
			strSpecialCostume = (!gi.IsLangKr()) ? "Hit +3,000" : "히트 +3,000점" ;
		}
		else if (specialCostumeType == game_info.SPECIAL_COSTUME_HIT_FOUL_3000)
		{
			strSpecialCostume = (!gi.IsLangKr()) ? "Hit,Foul +3,000" : "히트, 파울 +3,000점" ;
		}
		else if (specialCostumeType == game_info.SPECIAL_COSTUME_CYCLING_5000)
		{
			strSpecialCostume = (!gi.IsLangKr()) ? "Cycling +5,000" : "싸이클링 +5,000점" ;
		}
		else if (specialCostumeType == game_info.SPECIAL_COSTUME_CYCLING_CALLED_5000)
		{
			strSpecialCostume = (!gi.IsLangKr()) ? "Cycling,Called +5,000" : "싸이클링, 예고 +5,000점" ;
		}
		else if (specialCostumeType == game_info.SPECIAL_COSTUME_DP_50)
		{
			strSpecialCostume = (!gi.IsLangKr()) ? "DP +50%" : "DP 획득량 +50%" ;
		}
	}

	public virtual void DrawSpecialCostume(float xx,float yy)
	{
		if (strSpecialCostume == null)
			return;

		Color tempColor;
		// PingPong rises from 0 to 0.3 and back. Its input advances at half the speed of time, so
		// one full pulse takes 1.2 s.
		float lerp = Mathf.PingPong(Time.time * 0.5f, 0.3f);
		// Only alpha changes; the colour the caller left in GUI.color is kept for the banner.
		Color oldColor = GUI.color;
		oldColor.a = lerp;
		GUI.color = oldColor;
		GUI.DrawTexture(rcAlvarez,black);		
		
		// Alpha goes back to fully opaque, so the text and everything drawn after it are not
		// faded.
		int alpha = 1;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;

		// nameLSt is shared, so it is white only for this label and then restored.
		tempColor = nameLSt.normal.textColor;
		nameLSt.normal.textColor = new Color(1f,1f,1f);
		// The label starts 3% of the screen width in from xx, which DrawGUI passes as 0, and is
		// rcBG.x wide.
		GUI.Label(new Rect(xx + gi.width * 0.03f,yy,rcBG.x,gi.height * 0.05f),strSpecialCostume,nameLSt);
		nameLSt.normal.textColor = tempColor;

	}
	
	/// <summary>
	/// Shown in place of the list when the active tab's texture array is null: a message from gi
	/// that fades out in a repeating cycle.
	/// </summary>
	public virtual void DrawEmptyText(float xx)
	{
		// Both lerps count from loopStartTime. Alpha falls from 0.5 to 0 over the first second
		// (0.375 at 0.5 s), then the text stays invisible until lerp reaches 1.5 at 3 s and the
		// cycle restarts.
		float lerp = Mathf.Lerp(0, 1.5f, (Time.time-loopStartTime) * 0.5f);
		float alpha = Mathf.Lerp(0.5f, 0, (Time.time-loopStartTime) * 0.5f);

		Color oldColor = GUI.color;
		oldColor.a = alpha;
		GUI.color = oldColor;

		// nameSt is shared with DrawText, so it is switched to centred white for this label and
		// then set to left-aligned grey.
		nameSt.alignment = TextAnchor.LowerCenter;
		nameSt.normal.textColor = new Color(1f, 1f, 1f);
		// The message sits one row below the top of the list.
		GUI.Label(new Rect(xx, rcBackSlot.y + rcBackSlot.height, rcBackSlot.width, rcBackSlot.height), (string)gi.GetText(gi.TXT_ITEM_NOT_FOUND), nameSt);
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);

		// Restores full opacity for whatever is drawn next.
		alpha = 1f;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		
		if (lerp >= 1.5f)
			loopStartTime = Time.time;
	}

	/// <summary>
	/// Draws the uniform list inside a scroll view at (x, y, w, h) and equips a row when it is
	/// clicked; DrawGUI passes a height of scrollView_Length rows.
	/// </summary>
	public virtual void DrawScrollViewUniform(float x,float y,float w, float h)
	{
		// For an empty category nothing is drawn and cursorPosition keeps its previous value.
		if(btUniform == null)
			return;
			
		// Recorded so that UpdateSlide's drag test uses the bounds of this list.
		cursorPosition = new Rect(x,y,w,h);
		
		float _posY = 0;
		float _height = 0;
		
		// When the list is dragged above the top the offset is negative, and starting the content
		// rect at that offset keeps the offset within the content the view scrolls over.
		_posY = scrollPositionUniform.y >= 0 ? 0 : scrollPositionUniform.y;
		
		// Past the last full page the content grows by the overshoot. With 6 uniforms and 80-pixel
		// rows the content is 480 tall; at offset 200, which is 40 past the page end of 160, it is
		// 520.
		_height = scrollPositionUniform.y <= rcBackSlot.height * (btUniform.Length -  scrollView_Length) ? 
					rcBackSlot.height * btUniform.Length 
				: scrollPositionUniform.y - (rcBackSlot.height * (btUniform.Length - scrollView_Length)) + (rcBackSlot.height * btUniform.Length);
		
		// The view returns the offset it used, which is stored back so the slide code continues
		// from it next frame.
		scrollPositionUniform = GUI.BeginScrollView (cursorPosition, scrollPositionUniform, new Rect(0, _posY, rcBackSlot.width, _height));

		for (int i = 0; i < btUniform.Length; i++) 
		{		
			// Row i sits i row heights down inside the content, so content y and the scroll offset
			// use the same units as the slide code.
			GUI.DrawTexture(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), btSlot[0]);	
			
			// An invisible button covers the whole row; clicking the row that is already equipped
			// does nothing.
			if (GUI.Button(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none) && gi.slots[charSlotIdx].selectedUniform != i )
			{
				sfx.Play(play_sound.SFX_TICK_02);
				// The slot record and the current character both get the index, the model switches
				// mesh and texture, the choice is sent through a coroutine started on net, and the
				// bonus banner is rebuilt for the new item.
				gi.slots[charSlotIdx].selectedUniform = i;
				gi.curChar.selectedUniform = i;
				InvenItemInfo invenItem = (InvenItemInfo)gi.slots[charSlotIdx].uniform[i];
				gi.curChar.costume.ChangeUniform(invenItem.meshName,invenItem.texName);
				net.StartCoroutine(net.SendEquipItemUniform((byte)charSlotIdx,invenItem.itemCode));
				BuildSpecialCostumeString(invenItem.itemCode);
				
			}
			
				

			// Drawn after the button so the picture sits over the row, placed by rcIcon relative
			// to the row.
			GUI.DrawTexture(new Rect(rcIcon.x, rcIcon.y + rcBackSlot.height * i, rcIcon.width, rcIcon.height), btUniform[i]);
			// The equipped row gets the wear mark, inset by 2% of a row height.
			if (gi.slots[charSlotIdx].selectedUniform == i)
				GUI.DrawTexture(new Rect(rcIcon.x + (rcBackSlot.height * 0.02f), rcIcon.y + rcBackSlot.height * i + (rcBackSlot.height * 0.02f), wearIcon.width * scale, wearIcon.height * scale), wearIcon);
			// Name and description start 1.4 icon widths into the row.
			DrawText(rcIcon.width * 1.4f,rcBackSlot.height * i,rcBackSlot.width,rcBackSlot.height,(InvenItemInfo)gi.slots[charSlotIdx].uniform[i]);

			
		}	
			
		// Pairs with BeginScrollView; the early return comes before Begin, so the pair always
		// stays matched.
		GUI.EndScrollView ();		
	}

	/// <summary>
	/// Same layout and click handling as DrawScrollViewUniform for bats: it tracks selectedBat and
	/// equips through ChangeBat and SendEquipItemBat.
	/// </summary>
	public virtual void DrawScrollViewBat(float x,float y,float w, float h)
	{
		if(btBat == null)
			return;
			
		cursorPosition = new Rect(x,y,w,h);
		
		float _posY = 0;
		float _height = 0;
		
		_posY = scrollPositionBat.y >= 0 ? 0 : scrollPositionBat.y;
		
		// With 5 bats and 70-pixel rows the page end is 70 and the content 350 tall; at offset 100
		// the content grows to 380.
		_height = scrollPositionBat.y <= rcBackSlot.height * (btBat.Length -  scrollView_Length) ? 
					rcBackSlot.height * btBat.Length 
				: scrollPositionBat.y - (rcBackSlot.height * (btBat.Length - scrollView_Length)) + (rcBackSlot.height * btBat.Length);
		
		scrollPositionBat = GUI.BeginScrollView (cursorPosition, scrollPositionBat, new Rect(0, _posY, rcBackSlot.width, _height));

		for (int i = 0; i < btBat.Length; i++) 
		{		
			GUI.DrawTexture(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), btSlot[0]);	
			
			if (GUI.Button(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none) && gi.slots[charSlotIdx].selectedBat != i )
			{
				sfx.Play(play_sound.SFX_TICK_02);
				gi.slots[charSlotIdx].selectedBat = i;
				gi.curChar.selectedBat = i;
				InvenItemInfo invenItem = (InvenItemInfo)gi.slots[charSlotIdx].bat[i];
				gi.curChar.costume.ChangeBat(invenItem.meshName,invenItem.texName);
				net.StartCoroutine(net.SendEquipItemBat((byte)charSlotIdx,invenItem.itemCode));
				BuildSpecialCostumeString(invenItem.itemCode);
				
			}
			
				

			GUI.DrawTexture(new Rect(rcIcon.x, rcIcon.y + rcBackSlot.height * i, rcIcon.width, rcIcon.height), btBat[i]);
			if (gi.slots[charSlotIdx].selectedBat == i)
				GUI.DrawTexture(new Rect(rcIcon.x + (rcBackSlot.height * 0.02f), rcIcon.y + rcBackSlot.height * i + (rcBackSlot.height * 0.02f), wearIcon.width * scale, wearIcon.height * scale), wearIcon);
			DrawText(rcIcon.width * 1.4f,rcBackSlot.height * i,rcBackSlot.width,rcBackSlot.height,(InvenItemInfo)gi.slots[charSlotIdx].bat[i]);

			
		}	
			
		GUI.EndScrollView ();		
	}
	
	
	/// <summary>
	/// Same layout and click handling as DrawScrollViewUniform for gloves, tracking selectedGlove
	/// and equipping through ChangeGlove and SendEquipItemGlove.
	/// </summary>
	public virtual void DrawScrollViewGlove(float x,float y,float w, float h)
	{
		if(btGlove == null)
			return;
			
		cursorPosition = new Rect(x,y,w,h);
		
		float _posY = 0;
		float _height = 0;
		
		_posY = scrollPositionGlove.y >= 0 ? 0 : scrollPositionGlove.y;
		
		_height = scrollPositionGlove.y <= rcBackSlot.height * (btGlove.Length -  scrollView_Length) ? 
					rcBackSlot.height * btGlove.Length 
				: scrollPositionGlove.y - (rcBackSlot.height * (btGlove.Length - scrollView_Length)) + (rcBackSlot.height * btGlove.Length);
		
		scrollPositionGlove = GUI.BeginScrollView (cursorPosition, scrollPositionGlove, new Rect(0, _posY, rcBackSlot.width, _height));

		for (int i = 0; i < btGlove.Length; i++) 
		{		
			GUI.DrawTexture(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), btSlot[0]);	
			
			// The guard on selectedGlove keeps a second click on the worn glove from resending the
			// equip request.
			if (GUI.Button(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none) && gi.slots[charSlotIdx].selectedGlove != i )
			{
				sfx.Play(play_sound.SFX_TICK_02);
				gi.slots[charSlotIdx].selectedGlove = i;
				gi.curChar.selectedGlove = i;
				InvenItemInfo invenItem = (InvenItemInfo)gi.slots[charSlotIdx].glove[i];
				gi.curChar.costume.ChangeGlove(invenItem.meshName,invenItem.texName);
				net.StartCoroutine(net.SendEquipItemGlove((byte)charSlotIdx,invenItem.itemCode));
				BuildSpecialCostumeString(invenItem.itemCode);
				
			}
			
				

			GUI.DrawTexture(new Rect(rcIcon.x, rcIcon.y + rcBackSlot.height * i, rcIcon.width, rcIcon.height), btGlove[i]);
			if (gi.slots[charSlotIdx].selectedGlove == i)
				GUI.DrawTexture(new Rect(rcIcon.x + (rcBackSlot.height * 0.02f), rcIcon.y + rcBackSlot.height * i + (rcBackSlot.height * 0.02f), wearIcon.width * scale, wearIcon.height * scale), wearIcon);
			DrawText(rcIcon.width * 1.4f,rcBackSlot.height * i,rcBackSlot.width,rcBackSlot.height,(InvenItemInfo)gi.slots[charSlotIdx].glove[i]);

			
		}	
			
		GUI.EndScrollView ();		
	}
	
	/// <summary>
	/// Same layout and click handling as DrawScrollViewUniform for shoes, tracking selectedShoes
	/// and equipping through ChangeShoes and SendEquipItemShoes.
	/// </summary>
	public virtual void DrawScrollViewShoes(float x,float y,float w, float h)
	{
		if(btShoes == null)
			return;
			
		cursorPosition = new Rect(x,y,w,h);
		
		float _posY = 0;
		float _height = 0;
		
		_posY = scrollPositionShoes.y >= 0 ? 0 : scrollPositionShoes.y;
		
		_height = scrollPositionShoes.y <= rcBackSlot.height * (btShoes.Length -  scrollView_Length) ? 
					rcBackSlot.height * btShoes.Length 
				: scrollPositionShoes.y - (rcBackSlot.height * (btShoes.Length - scrollView_Length)) + (rcBackSlot.height * btShoes.Length);
		
		scrollPositionShoes = GUI.BeginScrollView (cursorPosition, scrollPositionShoes, new Rect(0, _posY, rcBackSlot.width, _height));

		for (int i = 0; i < btShoes.Length; i++) 
		{		
			GUI.DrawTexture(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), btSlot[0]);	
			
			if (GUI.Button(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none) && gi.slots[charSlotIdx].selectedShoes != i )
			{
				sfx.Play(play_sound.SFX_TICK_02);
				gi.slots[charSlotIdx].selectedShoes = i;
				gi.curChar.selectedShoes = i;
				InvenItemInfo invenItem = (InvenItemInfo)gi.slots[charSlotIdx].shoes[i];
				gi.curChar.costume.ChangeShoes(invenItem.meshName,invenItem.texName);
				net.StartCoroutine(net.SendEquipItemShoes((byte)charSlotIdx,invenItem.itemCode));
				BuildSpecialCostumeString(invenItem.itemCode);
				
			}
			
				

			GUI.DrawTexture(new Rect(rcIcon.x, rcIcon.y + rcBackSlot.height * i, rcIcon.width, rcIcon.height), btShoes[i]);
			if (gi.slots[charSlotIdx].selectedShoes == i)
				GUI.DrawTexture(new Rect(rcIcon.x + (rcBackSlot.height * 0.02f), rcIcon.y + rcBackSlot.height * i + (rcBackSlot.height * 0.02f), wearIcon.width * scale, wearIcon.height * scale), wearIcon);
			DrawText(rcIcon.width * 1.4f,rcBackSlot.height * i,rcBackSlot.width,rcBackSlot.height,(InvenItemInfo)gi.slots[charSlotIdx].shoes[i]);

			
		}	
			
		GUI.EndScrollView ();		
	}

	/// <summary>
	/// Same layout and click handling as DrawScrollViewUniform for helmets, tracking selectedHelmet
	/// and equipping through ChangeHelmet and SendEquipItemHelmet.
	/// </summary>
	public virtual void DrawScrollViewHelmet(float x,float y,float w, float h)
	{
		if(btHelmet == null)
			return;
			
		cursorPosition = new Rect(x,y,w,h);
		
		float _posY = 0;
		float _height = 0;
		
		_posY = scrollPositionHelmet.y >= 0 ? 0 : scrollPositionHelmet.y;
		
		_height = scrollPositionHelmet.y <= rcBackSlot.height * (btHelmet.Length -  scrollView_Length) ? 
					rcBackSlot.height * btHelmet.Length 
				: scrollPositionHelmet.y - (rcBackSlot.height * (btHelmet.Length - scrollView_Length)) + (rcBackSlot.height * btHelmet.Length);
		
		scrollPositionHelmet = GUI.BeginScrollView (cursorPosition, scrollPositionHelmet, new Rect(0, _posY, rcBackSlot.width, _height));

		for (int i = 0; i < btHelmet.Length; i++) 
		{	
			GUI.DrawTexture(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), btSlot[0]);	
			
			if (GUI.Button(new Rect(0, rcBackSlot.height * i, rcBackSlot.width, rcBackSlot.height), string.Empty, GUIStyle.none) && gi.slots[charSlotIdx].selectedHelmet != i )
			{
				sfx.Play(play_sound.SFX_TICK_02);
				gi.slots[charSlotIdx].selectedHelmet = i;
				gi.curChar.selectedHelmet = i;
				InvenItemInfo invenItem = (InvenItemInfo)gi.slots[charSlotIdx].helmet[i];
				gi.curChar.costume.ChangeHelmet(invenItem.meshName,invenItem.texName);
				net.StartCoroutine(net.SendEquipItemHelmet((byte)charSlotIdx,invenItem.itemCode));
				BuildSpecialCostumeString(invenItem.itemCode);
				
			}
			
				

			GUI.DrawTexture(new Rect(rcIcon.x, rcIcon.y + rcBackSlot.height * i, rcIcon.width, rcIcon.height), btHelmet[i]);
			if (gi.slots[charSlotIdx].selectedHelmet == i)
				GUI.DrawTexture(new Rect(rcIcon.x + (rcBackSlot.height * 0.02f), rcIcon.y + rcBackSlot.height * i + (rcBackSlot.height * 0.02f), wearIcon.width * scale, wearIcon.height * scale), wearIcon);
			DrawText(rcIcon.width * 1.4f,rcBackSlot.height * i,rcBackSlot.width,rcBackSlot.height,(InvenItemInfo)gi.slots[charSlotIdx].helmet[i]);
		}	
			
		GUI.EndScrollView ();		
	}	







	////////////////////////////////
	public virtual void DrawText(float x,float y,float w, float h, InvenItemInfo info)
	{	
		// The name is drawn in white from 12% of the row height and the description in green from
		// halfway down, each in a box one third of the row tall; nameSt is left green afterwards.
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);//white	
		GUI.Label(new Rect(x, y + rcBackSlot.height * 0.12f, w, h/3), info.name, nameSt);
		
		nameSt.normal.textColor = new Color(0f, 1.0f, 0f);//green	
		GUI.Label(new Rect(x, y + rcBackSlot.height * 0.5f, w, h/3), info.desc, nameSt);
	}


	/// <summary>
	/// Draws the whole panel for one GUI pass. ad is added to the x of the background, tab icons
	/// and list, but the bonus banner is not shifted.
	/// </summary>
	public virtual void DrawGUI(float ad)
	{
		if (isSlideIn)
		{
			// Slide-in eases slideX toward rcBG.x by a growing share of the remaining distance,
			// and the int cast truncates each step. From 960 toward 460.8 with a fraction of 0.1,
			// slideX becomes 910. It stops when the truncated values match, at the latest once the
			// fraction reaches 1 after 0.5 s.
			slideX = (int)Mathf.Lerp((float)slideX, rcBG.x, (Time.time-startTime) * 2);
			if (slideX == (int)(rcBG.x))
			{
				isSlideIn = false;
			}
		}
		else if (isSlideOut)
		{
			// Slide-out heads for the right screen edge and is done by 1/3 s, then hides the panel
			// by clearing isShow.
			slideX = (int)Mathf.Lerp((float)slideX, (float)(gi.width), (Time.time-startTime) * 3);
			if (slideX == gi.width)
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		else
		{
			// When not animating, the panel rests at rcBG.x.
			slideX = (int)rcBG.x;
		}

		// The banner is drawn first and at a fixed place, so it neither slides nor is covered by
		// the panel.
		DrawSpecialCostume(0, rcAlvarez.y + rcAlvarez.height * 0.1f);
		
		GUI.DrawTexture(new Rect(ad + slideX, rcBG.y, rcBG.width, rcBG.height), bg);
		
		// Tab icons are drawn 5% into the panel and move with it.
		float tempX = ad + slideX + rcBG.width * 0.05f;
		
		GUI.DrawTexture(new Rect(tempX,rcIcon_Uniform.y, rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[0]);
		GUI.DrawTexture(new Rect(tempX,rcIcon_Bat.y, rcIcon_Bat.width, rcIcon_Bat.height), btIcon[1]);
		GUI.DrawTexture(new Rect(tempX,rcIcon_Glove.y, rcIcon_Glove.width, rcIcon_Glove.height), btIcon[2]);
		GUI.DrawTexture(new Rect(tempX,rcIcon_Shoes.y, rcIcon_Shoes.width, rcIcon_Shoes.height), btIcon[3]);
		GUI.DrawTexture(new Rect(tempX,rcIcon_Helmet.y, rcIcon_Helmet.width, rcIcon_Helmet.height), btIcon[4]);	
		
		float lerp;
		// While set, a 4-second cycle runs on loopStartTime: lerp reaches 2 after 4 s, the timer
		// restarts and the flag clears until the tab code below sets it again.
		if (isLoading)
		{
			lerp = Mathf.Lerp(0, 2.0f, (Time.time-loopStartTime) * 0.5f);
			if (lerp == 2.0f) 
			{
				loopStartTime = Time.time;
				isLoading = false;
			}
		}
		
		// The list starts 22% into the sliding panel.
		tempX = ad + slideX + rcBG.width * 0.22f;
		
		// GUI.skin stays set to scrollSkin for every GUI call after this one in the same pass.
		GUI.skin = scrollSkin;
		
		int localIdx = CurrentTap;
		
		// Uniform
		if (localIdx == SCROLLITEM_UNIFORM) {			
			if (btUniform != null)
			{
				// True only for an array that exists but has length 0.
				isLoading = (btUniform.Length > 0) ? false : true;
				// btIcon[5] is drawn over the active tab's icon as a highlight. Every tab uses
				// rcIcon_Uniform's size, since all five rects share one size.
				GUI.DrawTexture(new Rect(ad + slideX + rcBG.width * 0.05f, rcIcon_Uniform.y , rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);
				DrawScrollViewUniform(tempX,rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			}
			else
				DrawEmptyText(tempX);
		}						
		// Bat
		else if (localIdx == SCROLLITEM_BAT )
		{			
			// Each remaining tab repeats the pattern: highlight its icon and draw its list, or
			// show the empty text when its array is null.
			if (btBat != null)
			{
				isLoading = (btBat.Length > 0) ? false : true;
				GUI.DrawTexture(new Rect(ad + slideX + rcBG.width * 0.05f, rcIcon_Bat.y , rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);
				DrawScrollViewBat(tempX,rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			}
			else
				DrawEmptyText(tempX);
		}
		// Glove
		else if (localIdx == SCROLLITEM_GLOVE )
		{		
			if (btGlove != null)
			{
				isLoading = (btGlove.Length > 0) ? false : true;
				GUI.DrawTexture(new Rect(ad + slideX + rcBG.width * 0.05f, rcIcon_Glove.y , rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);
				DrawScrollViewGlove(tempX,rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			}
			else
				DrawEmptyText(tempX);
		}
		// Shoes
		else if (localIdx == SCROLLITEM_SHOES )
		{			
			if (btShoes != null)
			{
				isLoading = (btShoes.Length > 0) ? false : true;
				GUI.DrawTexture(new Rect(ad + slideX + rcBG.width * 0.05f, rcIcon_Shoes.y , rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);
				DrawScrollViewShoes(tempX,rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			}
			else
				DrawEmptyText(tempX);
		}
		// Helmet
		else if (localIdx == SCROLLITEM_HELMET )
		{	
			if (btHelmet != null)
			{
				isLoading = (btHelmet.Length > 0) ? false : true;
				GUI.DrawTexture(new Rect(ad + slideX + rcBG.width * 0.05f, rcIcon_Helmet.y , rcIcon_Uniform.width, rcIcon_Uniform.height), btIcon[5]);
				DrawScrollViewHelmet(tempX,rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
			}
			else
				DrawEmptyText(tempX);
		}
	}
}
