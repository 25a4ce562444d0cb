/*
 * A Unity immediate-mode GUI panel that slides in from the right edge of the screen. It lists
 * stadium goods in a drag-scrolled vertical list and shows the selected stadium's description
 * image beside it. The LoadRes coroutine must finish before anything else runs. It loads two asset
 * bundles and fetches the stadium goods from the network adaptor. It marks as sold out any stadium
 * whose item code appears in a valid slot's stadium list, then builds rects and text styles from
 * the loaded textures. Each frame, UpdateSub passes mouse input to UpdateSlide, which picks the
 * scroll view being dragged and runs its drag, fling and snap stages; DrawGUI then animates the
 * panel and draws both views, and tapping an already selected stadium sends OnBuyStadiumClicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using BrateBex.Game.Drariria.CommGame2Drariria;

[Serializable]
public class shop_side_stadium : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	private NetAdaptor net;

	private Texture2D btBackSlotFront;
	private Texture2D effImg;
	private Texture2D soldOutImg;
	private Texture2D lockImg;

	/// <summary>
	/// One texture per entry of stadiums, at the same index, filled in LoadRes;
	/// DrawScrollViewStadium and DrawScrollViewStadiumInfo index them by row and by selectStadium.
	/// </summary>
	private Texture2D[] btStadium;
	private Texture2D[] btStadiumExplain;
	private Texture2D bg;

	private Texture2D[] btIcon;

	private Texture2D[] btSlot;
	/// <summary>
	/// Allocated with four entries but only indices 0 to 2 are loaded, and the draw code reads only
	/// index 0.
	/// </summary>
	private Texture2D[] btSlotUp;
	private Texture2D[] btSlotDown;

	private Rect rcSlotUp;
	private Rect rcSlotDown;
	private Rect rcBG;

	private Rect rcBackSlot;
	private Rect rcStadiumExplain;

	/// <summary>
	/// These times are Lerp start points read with Time.time; a finished animation sets its time to
	/// -1.
	/// </summary>
	private float effectStartTime;

	private float cursorStartTime;
	private float scrollStartTime;
	private float scrollStartTime_1;
	private float halfStartTime;

	private float autoStartTime;

	/// <summary>
	/// Factor from gi.GetScale that every texture width and height is multiplied by before layout.
	/// </summary>
	private float scale;

	private float startTime;
	/// <summary>
	/// Set true by ShowShopSideItem and false once the slide-out in DrawGUI reaches the right
	/// screen edge.
	/// </summary>
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	/// <summary>
	/// Current left x of the panel in whole pixels: gi.width (off screen) when shown, rcBG.x once
	/// slid in.
	/// </summary>
	private int slideX;

	private bool isKeyBlock;

	// Text style
	private GUIStyle numSt;
	private GUIStyle numLSt;
	private GUIStyle nameSt;
	private GUIStyle nameLSt;
	private GUIStyle homerunSt;
	private GUIStyle levelSt;

	//  The position of the scroll bar
	Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Only y is used: the screen y of the tapped row, where DrawGUI centres the selection burst.
	/// </summary>
	Vector2 btEvent = Vector2.zero;

	/// <summary>
	/// Screen rects of the two scroll views, stored on each draw and hit-tested by UpdateSlide, so
	/// input uses the layout from the previous frame.
	/// </summary>
	Rect cursorPosition;
	Rect cursorPosition_info;
	bool faceClick;

	// ScrollView Variables
	Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// Despite the X in their names, these hold vertical values: mouse y at press or drag start,
	/// the scroll y at drag start, and the dragged scroll y target.
	/// </summary>
	float DownPosX;
	float DownScrollPosX;
	float moveRangeX;
	float moveTime;
	float MoveScrollX;

	public bool isScrollDragFlag;
	/// <summary>
	/// Set on mouse press and cleared once a drag starts; a list button only reacts while it is
	/// set, so releasing a drag does not count as a tap.
	/// </summary>
	bool isScrollClickButton;

	bool isScrollMoveSlide;
	bool isScrollhalfSlide;

	/// <summary>
	/// Visible rows and total rows of the list; LoadRes replaces the total with the stadium count.
	/// The info view pair keeps the fixed values 3 and 5.
	/// </summary>
	int scrollView_Length = 3;
	int ScrollTotal_Length = 5;

	int InfoscrollView_Length = 3;
	int InfoScrollTotal_Length = 5;

	/// <summary>
	/// True when the dragged position lies inside the normal range 0 to (total - visible) rows,
	/// false when it is overscrolled past either end.
	/// </summary>
	bool isScrollOutLine;

	public GUISkin scrollSkin;
	public GUISkin scrollSkinExplain;

	// for choose bt
	public static int ACTIVE_NONE = -1;//Dummy
	public static int ACTIVE_FRONT = 0;
	int CurrentTap;

	int SCROLLSTADIUM = 0;
	int SCROLLSTADIUM_INFO = 1;

	Vector2 scrollPositionStadium = Vector2.zero;
	Vector2 scrollPositionStadiumInfo = Vector2.zero;

	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;

	int selectStadium = 0;
	float selectStartTime;

	Array stadiums = new Array();
	assetbundle_manager abm;
	AssetBundle abStadium;
	AssetBundle abStadiumDesc;

	Rect staticRc;

	// 초기화
	public virtual IEnumerator LoadRes(AssetBundle dugout, AssetBundle shop)
	{
		// 참조
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));

		font_list fonts = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		// 스케일
		scale = gi.GetScale();

		string abName;

		abName = gi.GetAssetBundlePath() + "ui_stadiums.ab";
		// Each load is awaited before GetAssetObj reads it, so both bundles are available when the
		// textures are fetched below.
		yield return abm.StartCoroutine_Auto (abm.LoadAsset (abName));
		abStadium = abm.GetAssetObj (abName);

		abName = gi.GetAssetBundlePath() + "ui_stadiums_desc_kr.ab";
		yield return abm.StartCoroutine_Auto (abm.LoadAsset (abName));
		abStadiumDesc = abm.GetAssetObj (abName);

		// 구장 정보 불러오기
		stadiums = net.GetGoodsInfo(-1, (ITEM_TYPE)game_info.ITEM_TYPE_STADIUM);
		ScrollTotal_Length = stadiums.length;

		// With no stadiums the arrays stay unset, and the rects below, which take their size
		// from btStadium[0] and btStadiumExplain[0], get none: the list is drawn empty.
		if (stadiums.length != 0)
		{
			btStadium = new Texture2D[stadiums.length];
			btStadiumExplain = new Texture2D[stadiums.length];
			for (int i = 0; i < stadiums.length; i++)
			{
				InvenItemInfo tmpItem = (InvenItemInfo)stadiums[i];

				Debug.Log(" ============== stadium =" + tmpItem.itemCode);

				// Textures are named by item code; the description image adds the suffix "_kr".
				btStadium[i] = (Texture2D)abStadium.Load(("") + tmpItem.itemCode, typeof(Texture2D));
				btStadiumExplain[i] = (Texture2D)abStadiumDesc.Load(("") + tmpItem.itemCode + "_kr", typeof(Texture2D));

				// Cross-checks every valid slot's stadium list against this item, so a stadium
				// already held in any slot is drawn with the sold-out mark.
				for (int j = 0; j < gi.slots.Length; j++)
				{
					if (!gi.IsValidSlot(gi.slots[j])) continue;
					for (int a = 0; a < gi.slots[j].stadium.length; a++)
					{
						InvenItemInfo tmpItem2 = (InvenItemInfo)gi.slots[j].stadium[a];
						if (tmpItem2.itemCode == tmpItem.itemCode)
							tmpItem.goodsInfo.isSoldOut = true;
					}
				}
			}
		}

		// 리소스 할당
		bg = (Texture2D)dugout.Load("Shop_Bg_Stadium", typeof(Texture2D));
		btBackSlotFront		= (Texture2D)dugout.Load("Sub_Stadium_Slot_eff", typeof(Texture2D));
		effImg     			= (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
		soldOutImg 			= (Texture2D)shop.Load("Mark_Soldout", typeof(Texture2D));
		lockImg    			= (Texture2D)shop.Load("Mark_UnlockEquip", typeof(Texture2D));

		// 스크롤 버튼
		btSlot = new Texture2D[4];
		btSlot[0]			= (Texture2D)dugout.Load("List_di", typeof(Texture2D));
		btSlot[1]			= (Texture2D)dugout.Load("List_no", typeof(Texture2D));
		btSlot[2]			= (Texture2D)dugout.Load("List_se", typeof(Texture2D));
		btSlot[3]			= (Texture2D)dugout.Load("List_UnlockEquip", typeof(Texture2D));

		btSlotUp = new Texture2D[4];
		btSlotUp[0]			= (Texture2D)dugout.Load("Btn_Page_Next03_Top_no", typeof(Texture2D));
		btSlotUp[1]			= (Texture2D)dugout.Load("Btn_Page_Next03_Top_pr", typeof(Texture2D));
		btSlotUp[2]			= (Texture2D)dugout.Load("Btn_Page_Next03_Top_eff", typeof(Texture2D));

		btSlotDown = new Texture2D[4];
		btSlotDown[0]		= (Texture2D)dugout.Load("Btn_Page_Next03_Under_no", typeof(Texture2D));
		btSlotDown[1]		= (Texture2D)dugout.Load("Btn_Page_Next03_Under_pr", typeof(Texture2D));
		btSlotDown[2]		= (Texture2D)dugout.Load("Btn_Page_Next03_Under_eff", typeof(Texture2D));

		scrollSkin			= (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		scrollSkinExplain	= (GUISkin)Resources.Load("skin_rank", typeof(GUISkin));

		// Rect 할당
		rcBG = new Rect(
			gi.width  * 0.48f,
			gi.height * 0.18f,
			bg.width  * scale,
			bg.height * scale
		);
		// List rows are as tall and wide as the first stadium texture, and every row height in
		// scrolling and drawing comes from rcBackSlot.height.
		rcBackSlot = new Rect(
			rcBG.x + rcBG.width * 0.03f,
			rcBG.y + rcBG.height * 0.07f,
			stadiums.length != 0 ? btStadium[0].width * scale : 0,
			stadiums.length != 0 ? btStadium[0].height * scale : 0
		);
		// The up arrow is centred over the list column near the top of the background; the down
		// arrow below reuses the up arrow's size and sits near the bottom.
		rcSlotUp = new Rect (
			rcBackSlot.x + (rcBackSlot.width/2 - btSlotUp[0].width/2*scale),
			rcBG.y + rcBG.height * 0.005f,
			btSlotUp[0].width * scale,
			btSlotUp[0].height * scale
		);
		rcSlotDown = new Rect (
			rcBackSlot.x + (rcBackSlot.width/2 - btSlotUp[0].width/2*scale),
			rcBG.y + rcBG.height -(rcBG.width * 0.005f + btSlotUp[0].height*scale),
			btSlotUp[0].width * scale,
			btSlotUp[0].height * scale
		);
		// Only the size is used; DrawScrollViewStadiumInfo draws the description at the scroll
		// view's own origin.
		rcStadiumExplain = new Rect (
			0,
			0,
			stadiums.length != 0 ? btStadiumExplain[0].width * scale : 0,
			stadiums.length != 0 ? btStadiumExplain[0].height * scale : 0
		);

		// 텍스트 스타일
		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.286f,0.286f,0.286f);
		// Screens taller than 320 pixels get the larger font of each pair.
		numSt.font = (gi.height > 320) ? fonts.font24 : fonts.font16;

		numLSt = new GUIStyle();
		numLSt.alignment = TextAnchor.LowerCenter;
		numLSt.normal.textColor = new Color(0.921f,0.172f,0.196f);
		numLSt.font = (gi.height > 320) ? fonts.font48 : fonts.font24;

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(0.286f,0.286f,0.286f);
		nameSt.font = (gi.height > 320) ? fonts.han19 : fonts.han12;

		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.LowerLeft;
		nameLSt.normal.textColor = new Color(0.286f,0.286f,0.286f);
		nameLSt.font = (gi.height > 320) ? fonts.han24 : fonts.han19;

		homerunSt = new GUIStyle();
		homerunSt.alignment = TextAnchor.LowerLeft;
		homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
		homerunSt.font = (gi.height > 320) ? fonts.font16 : fonts.font10;

		levelSt = new GUIStyle();
		levelSt.alignment = TextAnchor.UpperCenter;
		levelSt.normal.textColor = new Color(0.9f, 0.1f, 0.1f);
		levelSt.font = (gi.height > 320) ? fonts.font16 : fonts.font10;

		yield return null;
	}

	public virtual void UnloadResources()
	{
		// Releases both bundles only if the list bundle is loaded, and drops abm; LoadRes looks
		// abm up again, so a later reload still works.
		if (abStadium)
		{
			abm.UnloadAsset(abStadium);
			abStadium = null;
			abm.UnloadAsset(abStadiumDesc);
			abStadiumDesc = null;
			abm = null;
		}
	}

	public virtual void ShowShopSideItem()
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;

		effectStartTime = Time.time;
		cursorStartTime = 0;
		scrollStartTime = 0;

		// Starts the panel just past the right edge; DrawGUI lerps slideX toward rcBG.x.
		slideX = gi.width;

		CurrentTap = 0;
		selectStadium = 0;
	}

	public virtual void HideShopSideItem()
	{
		startTime = Time.time;
		// The slide-out starts from the resting x; DrawGUI moves it to gi.width.
		isSlideOut = true;

		slideX = (int)(rcBG.x);
	}

	public virtual void UpdateSub()
	{
		// Input is skipped while keys are blocked or the game disallows input, so drags, flings
		// and snaps also pause.
		if (isKeyBlock || !gi.isInputAvail) return;

		UpdateSlide();
	}

	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Uses Input.mousePosition, whose y grows upward, so dragging the finger up raises the
			// scroll y and moves the content up.
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
		}
		else if (Input.GetMouseButton(0))
		{
			if (!isScrollDragFlag) {
				// 클릭시에는 바로 넘어가지 않음
				if (DownPosX - 10 > Input.mousePosition.y ||
				    DownPosX + 10 < Input.mousePosition.y) {
					// 스크롤 뷰 안에서만 해당해야 함
					if (gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x+cursorPosition.width) {
						if (gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height) {
							// 리스트가 다 못들어간 경우만 드래그
							if (ScrollTotal_Length <= scrollView_Length) {
								return;
							}
							CurrentTap = SCROLLSTADIUM;
							isScrollDragFlag = true;
							DownPosX = Input.mousePosition.y;
							// Records the scroll start so slideStadium can add the finger's offset
							// to it.
							DownScrollPosX = GetScrollPos().y;

							scrollStartTime = Time.time;
						}
					}
					else if (gi.GetMousePos().x >= cursorPosition_info.x && gi.GetMousePos().x < cursorPosition_info.x+cursorPosition_info.width) {
						if (gi.GetMousePos().y > cursorPosition_info.y && gi.GetMousePos().y <= cursorPosition_info.y + cursorPosition_info.height) {
							CurrentTap = SCROLLSTADIUM_INFO;
							isScrollDragFlag = true;
							DownPosX = Input.mousePosition.y;
							DownScrollPosX = GetScrollPos().y;

							scrollStartTime = Time.time;
						}
					}
				}
			}
		}
		else if (Input.GetMouseButtonUp(0) && isScrollDragFlag) {
			// A release after a drag starts the fling stage and restarts its clock; a release
			// without a drag changes nothing here.
			isScrollDragFlag = false;
			isScrollClickButton = false;
			isScrollMoveSlide = true;
			isScrollhalfSlide = false;

			cursorStartTime = Time.time;
			halfStartTime = Time.time;
		}

		// Runs every frame, not just during a drag, so the fling and snap stages keep advancing
		// after release.
		switch (CurrentTap) {
			case 0: // 구장 리스트
				slideStadium();
				break;
			case 1: // 구장 설명
				slideStadiumInfo();
				break;
		}
	}

	public virtual Vector2 GetScrollPos() {
		switch (CurrentTap) {
			case 0:
				return scrollPositionStadium;

			case 1:
				return scrollPositionStadiumInfo;
		}
		// Returned for any CurrentTap other than 0 or 1.
		return ScrollPos;
	}


	public virtual void slideStadium() {
		// 스크롤시 가속 조절
		if(isScrollDragFlag)
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;

			// New scroll y is the start position plus the finger's vertical travel since the drag
			// began.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);

			// Overscroll is clamped to (visible - 1) rows above the top and to (total - 1) rows in
			// all, below the bottom. Example: row height 100, 5 rows and 3 visible give the range
			// -200 to 400, with 0 to 200 as the normal range.
			float checkMinPos = scrollView_Length - 1;

			if(MoveScrollX < -(rcBackSlot.height * checkMinPos))
			{
				MoveScrollX = -(rcBackSlot.height * checkMinPos);
				isScrollOutLine = false;
			}
			else if(MoveScrollX >= -(rcBackSlot.height * checkMinPos) && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if(MoveScrollX > rcBackSlot.height * (ScrollTotal_Length - 1))
			{
				MoveScrollX = rcBackSlot.height * (ScrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if(MoveScrollX <= rcBackSlot.height * (ScrollTotal_Length -1) &&
				MoveScrollX > (ScrollTotal_Length - scrollView_Length)*rcBackSlot.height)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
			{
				isScrollOutLine = true;
			}

			scrollPositionStadium= new Vector2(scrollPositionStadium.x, MoveScrollX);

			scrollStartTime_1 = Time.time;
			// Drag duration, used by the fling stage to turn distance into speed.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}

		// 마우스를 떼면서 슬라이드 효과
		if (isScrollMoveSlide) {
			// A release with no net movement produces no fling.
			if (MoveScrollX == DownScrollPosX) return;

			// Inside the range the fling uses the distance dragged; when overscrolled it uses the
			// raw position, so the view is pulled back toward the limit.
			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;

			// 이동 속도 제한
			if (moveTime > 1) moveTime = 0.9f;

			// 서서히 느려지게 하기 위해서 속도를 구하기 위한 코드
			float v = moveRangeX / ((isScrollOutLine ? moveTime : 1f) * (isScrollOutLine ? 100 : 1));

			// 맨 아래 도달 했을때
			if(scrollPositionStadium.y > rcBackSlot.height * (ScrollTotal_Length - scrollView_Length))
			{
				// Past the bottom, the position is reset to the last full page each frame. For an
				// overscroll it then starts with v = position - max, e.g. 260 - 200 = 60, fading
				// to zero.
				scrollPositionStadium.y = rcBackSlot.height * (ScrollTotal_Length - scrollView_Length);
				if (!isScrollOutLine) v -= scrollPositionStadium.y;

				float speed = Mathf.Lerp(v, 0, (Time.time - cursorStartTime) * 2);
				scrollPositionStadium.y += speed;

				if(speed == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				//후반 스크롤 유동성 추가
				float speed = Mathf.Lerp(v, 0, (Time.time - cursorStartTime) * 2);
				scrollPositionStadium.y += speed;

				if(speed == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}

		// 마우스를 떼었을 때 이동 제한
		if (isScrollhalfSlide) {
			// Snaps to a row boundary: with row height 100, y 260 leaves 60, at least half a row,
			// so it moves up toward 300; y 230 leaves 30 and moves back toward 200.
			float moveValue = scrollPositionStadium.y%rcBackSlot.height;

			if(moveValue >= rcBackSlot.height/2)
			{
				// The Lerp result is added each frame and grows with time. The stage ends when one
				// step equals the remaining distance, which happens once the factor reaches 1
				// after about 3.3 s.
				float speed = Mathf.Lerp(0, rcBackSlot.height - (moveValue), (Time.time - halfStartTime)*0.3f);
				scrollPositionStadium.y += speed;
				if(speed == rcBackSlot.height - (moveValue))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if(moveValue < rcBackSlot.height/2)
			{
				float speed = Mathf.Lerp(0, moveValue, (Time.time - halfStartTime)*0.3f);
				scrollPositionStadium.y -= speed;
				if(speed == moveValue)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}

	/// <summary>
	/// Same drag and fling rules as slideStadium, applied to the description view with its fixed 3
	/// and 5 row counts; this method has no snap stage.
	/// </summary>
	public virtual void slideStadiumInfo() {
		// 스크롤시 가속 조절
		if(isScrollDragFlag)
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;

			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);

			float checkMinPos = InfoscrollView_Length - 1;

			if(MoveScrollX < -(rcBackSlot.height * checkMinPos))
			{
				MoveScrollX = -(rcBackSlot.height * checkMinPos);
				isScrollOutLine = false;
			}
			else if(MoveScrollX >= -(rcBackSlot.height * checkMinPos) && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if(MoveScrollX > rcBackSlot.height * (InfoScrollTotal_Length - 1))
			{
				MoveScrollX = rcBackSlot.height * (InfoScrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if(MoveScrollX <= rcBackSlot.height * (InfoScrollTotal_Length -1) &&
				MoveScrollX > (InfoScrollTotal_Length - InfoscrollView_Length)*rcBackSlot.height)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
			{
				isScrollOutLine = true;
			}

			scrollPositionStadiumInfo = new Vector2(scrollPositionStadiumInfo.x, MoveScrollX);

			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}

		// 마우스를 떼면서 슬라이드 효과
		if (isScrollMoveSlide) {
			if (MoveScrollX == DownScrollPosX) return;

			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;

			// 이동 속도 제한
			if (moveTime > 1) moveTime = 0.9f;

			// 서서히 느려지게 하기 위해서 속도를 구하기 위한 코드
			float v = moveRangeX / ((isScrollOutLine ? moveTime : 1f) * (isScrollOutLine ? 100 : 1));

			// 맨 아래 도달 했을때
			if(scrollPositionStadiumInfo.y > rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length))
			{
				scrollPositionStadiumInfo.y = rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length);
				if (!isScrollOutLine) v -= scrollPositionStadiumInfo.y;

				float speed = Mathf.Lerp(v, 0, (Time.time - cursorStartTime) * 2);
				scrollPositionStadiumInfo.y += speed;

				if(speed == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				//후반 스크롤 유동성 추가
				float speed = Mathf.Lerp(v, 0, (Time.time - cursorStartTime) * 2);
				scrollPositionStadiumInfo.y += speed;

				if(speed == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
	}


	// 그리기
	public virtual void DrawGUI(float ad)
	{
		if (isSlideIn) {
			// Easing from the current slideX toward rcBG.x; the factor reaches 1 after 0.5 s, so
			// the slide-in always ends by then.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime) * 2.0f);
			if (slideX == UnityBuiltins.parseInt(rcBG.x)) isSlideIn = false;
		} else if (isSlideOut) {
			// The slide-out takes at most about 0.33 s; reaching gi.width hides the panel.
			slideX = (int)Mathf.Lerp(slideX, (float)gi.width, (Time.time - startTime) * 3.0f);
			if (slideX == (float)gi.width) {
				isSlideOut = false;
				isShow = false;
			}
		} else {
			slideX = (int)(rcBG.x);
		}

		GUI.DrawTexture(new Rect(ad + slideX, rcBG.y, rcBG.width, rcBG.height), bg);

		float x = ad + slideX + rcBG.width * 0.03f;

		// The list column sits 1.5% of the background width inside the sliding panel.
		x = ad + slideX + rcBG.width * 0.015f;

		GUI.skin = scrollSkin;
		DrawScrollViewStadium(x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollView_Length);
        
        GUI.skin = scrollSkinExplain;
		// The description view is placed 40% of the background width to the right of the list and
		// is 2.8 rows tall.
		DrawScrollViewStadiumInfo(x + (rcBG.width * 0.4f), rcBackSlot.y - 5, rcStadiumExplain.width + 5, rcBackSlot.height * 2.8f);

		// Draw effect
		float y1 = Mathf.Lerp(1, 3.9f, (Time.time - effectStartTime) * 1.0f);
		float y2 = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 2.0f);

		// Largest normal scroll y: the up arrow shows whenever the list is not at the top, and the
		// down arrow while the list is above this value.
		int temp = (int)(rcBackSlot.height * (ScrollTotal_Length - scrollView_Length));
		int scroll = (int)scrollPositionStadium.y;

		// up, down arrows
		Color color = GUI.color;
		color.a = y2;
		GUI.color = color;

		if (scrollPositionStadium.y != 0) GUI.DrawTexture(new Rect(ad + rcSlotUp.x, rcSlotUp.y, rcSlotUp.width, rcSlotUp.height), btSlotUp[0]);
		if (scroll < temp) GUI.DrawTexture (new Rect (ad + rcSlotDown.x, rcSlotDown.y, rcSlotDown.width, rcSlotDown.height), btSlotDown [0]);

		color = GUI.color;
		color.a = 1;
		GUI.color = color;

		if (y1 == 3.9f) effectStartTime = Time.time;

		if (effectBt == ACTIVE_FRONT) {
			// The selection burst doubles in size and fades out in 0.125 s, centred on the tapped
			// row. At full size it ends, and the highlight frame from DrawScrollViewStadium takes
			// over.
			float z1 = Mathf.Lerp(1.0f, 2.0f, (Time.time - selectStartTime)*8);
			float z2 = Mathf.Lerp(1, 0, (Time.time - selectStartTime) * 8);
            color = GUI.color;
            color.a = z2;
            GUI.color = color;
			GUI.DrawTexture(new Rect(rcBackSlot.x-(int)(gi.height*0.01f) - (rcBackSlot.width * z1 - rcBackSlot.width)/2, btEvent.y - (rcBackSlot.height * z1 - rcBackSlot.height) / 2, rcBackSlot.width * z1, rcBackSlot.height * z1), effImg);
			color = GUI.color;
			color.a = 1;
			GUI.color = color;

			if (z1 == 2) {
				selectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	}

	public virtual void DrawScrollViewStadium (float x, float y, float w, float h) {
		cursorPosition = new Rect (x, y, w, h);

		// The content rect grows by the overscroll at either end, so BeginScrollView keeps the
		// overscrolled position. Example: row 100, 5 rows, 3 visible, y 250 gives tempEnd = 250 -
		// 200 + 500 = 550.
		float tempTop = scrollPositionStadium.y >= 0 ? 0 : scrollPositionStadium.y;
		float tempEnd = ((scrollPositionStadium.y <= rcBackSlot.height * (ScrollTotal_Length - scrollView_Length)) ? rcBackSlot.height * (ScrollTotal_Length) 
			: scrollPositionStadium.y - (rcBackSlot.height * (ScrollTotal_Length - scrollView_Length)) + rcBackSlot.height * (ScrollTotal_Length));

		float tempW = rcBackSlot.width;

		scrollPositionStadium = GUI.BeginScrollView (cursorPosition, scrollPositionStadium, 
			new Rect (0, tempTop, tempW, tempEnd));

		// Reads stadiums by index up to ScrollTotal_Length, which matches the stadium count only
		// after LoadRes.
		for (int i=0; i<ScrollTotal_Length; i++) {
			InvenItemInfo tmpItem = (InvenItemInfo)stadiums[i];
			// Each row is inset by 1% of the screen height on every side.
			staticRc = new Rect((int)(gi.height*0.01f), rcBackSlot.height*i + (int)(gi.height*0.01f),
				rcBackSlot.width-(int)(gi.height*0.02f), rcBackSlot.height-(int)(gi.height*0.02f));

			GUI.DrawTexture(staticRc, btStadium[i]);

			if (GUI.Button(staticRc, "", GUIStyle.none) && gi.isInputAvail && isScrollClickButton) {
				sfx.Play(play_sound.SFX_TICK_02);

				// A second tap on the already selected row asks to buy it; the early EndScrollView
				// keeps the GUI begin and end calls paired.
				if (i == selectStadium) {
					SendMessage ("OnBuyStadiumClicked", tmpItem);
					GUI.EndScrollView ();
					return;
				}

				// Converts the row top to screen y: the view's top, plus the row offset, minus the
				// current scroll.
				btEvent.y = rcBackSlot.height * i + (cursorPosition.y - scrollPositionStadium.y);
				selectStadium = i;
				effectBt = ACTIVE_FRONT;
				activeBt = ACTIVE_FRONT;

				selectStartTime = Time.time;
			}

			// The sold-out mark goes at the row's top-left corner and takes priority. Otherwise a
			// lock is centred on the row when the item cannot be bought or the current character's
			// level is below its required level.
			if (tmpItem.goodsInfo.isSoldOut) {
				GUI.DrawTexture(new Rect((int)(gi.height*0.015f), rcBackSlot.height*i + (int)(gi.height*0.01f), soldOutImg.width * scale, soldOutImg.height * scale), soldOutImg);
			} else if (!tmpItem.goodsInfo.isBuyPossible || gi.curChar.lv < tmpItem.availLevel) {
				staticRc.x = staticRc.x + staticRc.width * 0.5f - lockImg.width * scale * 0.5f;
				staticRc.y = staticRc.y + staticRc.height * 0.5f - lockImg.height * scale * 0.5f;
				staticRc.width = lockImg.width * scale;
				staticRc.height = lockImg.height * scale;
				GUI.DrawTexture(staticRc, lockImg);
			}

			// The highlight frame marks the selected row only after its burst effect has finished.
			if (effectBt == ACTIVE_NONE && selectStadium == i) GUI.DrawTexture(new Rect((int)(gi.height*0.01f), rcBackSlot.height*i + (int)(gi.height*0.01f), rcBackSlot.width-(int)(gi.height*0.02f), rcBackSlot.height-(int)(gi.height*0.02f)), btBackSlotFront);	
		}
		GUI.EndScrollView ();
	}

	public virtual void DrawScrollViewStadiumInfo (float x, float y, float w, float h) {
		// With no stadiums nothing is drawn and cursorPosition_info keeps its earlier value.
		if (stadiums == null || stadiums.length == 0) return;

		cursorPosition_info = new Rect (x, y, w, h);

		float tempTop = scrollPositionStadiumInfo.y >= 0 ? 0 : scrollPositionStadiumInfo.y;
		float tempEnd = ((scrollPositionStadiumInfo.y <= rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length)) ? rcBackSlot.height * (InfoScrollTotal_Length) 
			: scrollPositionStadiumInfo.y - (rcBackSlot.height * (InfoScrollTotal_Length - InfoscrollView_Length)) + rcBackSlot.height * (InfoScrollTotal_Length));

		float tempW = rcBackSlot.width;

		scrollPositionStadiumInfo = GUI.BeginScrollView (cursorPosition_info, scrollPositionStadiumInfo, 
			new Rect (0, tempTop, tempW, tempEnd));
		

		// Shows one description image, the one for the selected stadium.
		GUI.DrawTexture(new Rect(0, 0, rcStadiumExplain.width, rcStadiumExplain.height), btStadiumExplain[selectStadium]);
		
		GUI.EndScrollView ();
	}

	public virtual void Main() {}
}
