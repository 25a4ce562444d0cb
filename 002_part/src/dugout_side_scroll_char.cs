/*
 * Shows a sideways-scrolling strip of character face slots that the player can drag, flick and tap
 * to choose a slot, with pulsing arrow hints and a burst effect on selection. LoadRes must run to
 * completion first because it fills the textures and the face array that every other method reads;
 * ShowFaceSlider then lays out the rectangles and the starting scroll offset. Each frame UpdateSub
 * passes mouse input to UpdateSlide, which moves scrollPosition through drag, inertia and snap
 * phases, while DrawGUI draws through DrawScrollFace. DrawScrollFace records the view rectangle
 * that UpdateSlide uses for its next hit test, and a tap on an occupied slot sends OnFaceSelected
 * to this GameObject.
 */
using UnityEngine;
using System.Collections;

public class dugout_side_scroll_char : MonoBehaviour {

private game_info gi;
private play_sound sfx;
private assetbundle_manager abm;
private AssetBundle abObj;
private dugout_skill scDlgSkill;
private NetAdaptor net;

private int SLOT_WIDTH = 40;
private float ROTATER_CENTER = 480;
private float ROTATER_SPEED = 0.6f;

private Rect rcBackSlot;
private Rect rcFront;
private Rect rcLeft;
private Rect rcRight;

private Texture2D btBg;
private Texture2D btBackSlot;
private Texture2D[] btFront;
private Texture2D btLeft;
private Texture2D btRight;
private Texture2D[] faces;
private Texture2D noneFace;
/// <summary>
/// ACTIVE_NONE and ACTIVE_FRONT are the values effectBt takes; ACTIVE_FRONT means the selection
/// burst is playing.
/// </summary>
public static int ACTIVE_NONE = -1;
	 public static int ACTIVE_LEFT =0;
public static int ACTIVE_RIGHT = 1;
public static int ACTIVE_FRONT = 2;
private int activeBt = ACTIVE_NONE;

/// <summary>
/// Start times taken from Time.time for the animations below; -1 is stored when an animation
/// finishes.
/// </summary>
private float effectStartTime = 0;
private float cursorStartTime = 0;
private float scrollStartTime = 0;
private float scrollStartTime_1 = 0;
private float halfStartTime = 0;
private float moveStartTime = 0;
private float selectStartTime = 0;

private int effectBt = ACTIVE_NONE;
private float scale = 0;
private float faceSc = 0;
private float startTime = 0;
private bool isShow = false;
private bool isSlideIn = false;
private bool isSlideOut = false;
private int slideX = 0;
private bool isKeyBlock = false;
private Vector2 scrollPosition = Vector2.zero;
/// <summary>
/// Written by DrawScrollFace every frame and read by UpdateSlide to decide whether a drag began
/// inside the strip.
/// </summary>
private Rect cursorPosition; //기준점 잡을 rect
private Vector2 btEvent = Vector2.zero;
private Vector2 ScrollPos = Vector2.zero;
private float DownPosX = 0; //마우스 클릭
private float DownScrollPosX = 0;
private float moveRangeX = 0; //이동할 거리
private float moveTime = 0; //이동할 시간
private float MoveScrollX = 0; //움직이는 scrollX
private bool isScrollDragFlag = false; //드레그 중이면
private bool isScrollClickButton = false; //버튼클릭
private bool isScrollMoveSlide = false; //움직임 슬라이드중
private bool isScrollhalfSlide = false; //절반 슬라이드
private bool isScrollSelectCharSlide = false; //선택캐릭터 슬라이드
private bool isScrollOutLine = false; //선을 넘어갔냐
private int scrollTotal_Length = 8; //슬롯수
private int scrollView_Length = 3;//보여줄 슬롯수
private int scrollUser_Length  = 3;//다이얼로그에 표시되는 유저수-고정



private GUIStyle st;
private GUISkin scrollSkin;


private float cursorLength; //커서 길이

/// <summary>
/// Index into gi.slots of the chosen slot, copied from gi.selectedSlot in ShowFaceSlider and
/// changed by taps.
/// </summary>
public int selected = 0;
/// <summary>
/// Screen offset added to the strip and arrow positions when drawing.
/// </summary>
public Vector2 ap;

/// <summary>
/// Coroutine that yields until the faces asset bundle is loaded, so callers must wait for it before
/// calling ShowFaceSlider or DrawGUI.
/// </summary>
public virtual IEnumerator LoadRes() {
	sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
	gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
	abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
	net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
	scDlgSkill = (dugout_skill)GetComponent(typeof(dugout_skill));
	scale = gi.GetResourcesScale();
	faceSc = gi.GetScale();
	
	
	btFront = new Texture2D[3];
	btFront[0] = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot_eff",typeof(Texture2D));
	btFront[1] = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot_eff",typeof(Texture2D));
	btFront[2] = (Texture2D)Resources.Load("gui/button_effect",typeof(Texture2D));
	
	btBackSlot = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot",typeof(Texture2D));
	btLeft = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Left_no",typeof(Texture2D));
	btRight = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Right_no",typeof(Texture2D));
	
	scrollSkin = (GUISkin)Resources.Load("blank_skin",typeof(GUISkin));
	
	string faceDir = gi.GetAssetBundlePath() + "faces.ab";
	
	yield return abm.StartCoroutine(abm.LoadAsset(faceDir));
	
	abObj = abm.GetAssetObj(faceDir);
	
	// faces is indexed like gi.originChars, so a slot's originCharIdx picks its texture directly;
	// each texture name is the character name with "_s" appended.
	faces = new Texture2D[gi.originChars.Length];
	for(int i=0; i<faces.Length; i++) {
		faces[i] = (Texture2D)abObj.Load(gi.originChars[i].charName + "_s",typeof(Texture2D));
	}
	noneFace = (Texture2D)abObj.Load("None_s",typeof(Texture2D));
	
	st = new GUIStyle();
	st.border = new RectOffset(0,0,0,0);
	st.margin = new RectOffset(0,0,0,0);
	st.padding = new RectOffset(0,0,0,0);
	st.fixedWidth = 0;
	st.fixedHeight = 0;
	// The style background is the selected slot's face, or the empty-slot face when that slot has
	// no character.
	st.normal.background = (gi.slots[gi.selectedSlot] != null && gi.slots[gi.selectedSlot].charName != null) ? faces[(int)gi.slots[gi.selectedSlot].originCharIdx] : noneFace;
}
	


public virtual void UnloadResources() {
	abm.UnloadAsset(abObj);
	abObj = null;
}
public virtual void ShowFaceSlider(int sx, int sy,int viewCount) {
	scrollTotal_Length = gi.slots.Length;
	selected = gi.selectedSlot;
	scrollView_Length = viewCount;
	// The gap left for the left arrow is three arrow widths; the first slot starts after it, and
	// the right arrow sits after viewCount slots plus that gap.
	cursorLength = btLeft.width * scale * 3;
	rcLeft = new Rect(
		sx,
		sy + (btBackSlot.height * scale)/2 - (btLeft.height * scale)/2,
		btLeft.width * scale,
		btLeft.height * scale
		);
	rcRight = new Rect(
		sx + (btBackSlot.width * scale) * viewCount + cursorLength,
		rcLeft.y,
		btRight.width * scale,
		btRight.height * scale
		);
	rcBackSlot = new Rect(
		sx + cursorLength,
		sy,
		btBackSlot.width * scale,
		btBackSlot.height * scale
		); 
	rcFront = new Rect(
		sx + cursorLength,
		sy,
		btFront[0].width * scale,
		btFront[0].height * scale
		);		
	// When the last slot is selected the view is pinned two slots to its left, e.g. selecting slot
	// 7 of 8 gives an offset of 5 widths, showing slots 5 to 7 when three are visible.
	if(scrollTotal_Length == (selected+1)) {
		//end slot
		scrollPosition.x = rcBackSlot.width * (selected-2);
	}else {
		// Otherwise the selected slot is placed near the middle: with 3 visible, 3%2 is 1, so the
		// offset is selected-1 widths and the selected slot is the middle one; with 4 visible it
		// is 4/2-1 = 1, so the selected slot is second from the left.
		scrollPosition.x = rcBackSlot.width * (selected - (scrollView_Length % 2 <= 0?scrollView_Length/2 - 1 : scrollView_Length/2)  );
	}
}

public virtual void HideFaceSlider() {
	isShow = false;
}

/// <summary>
/// Starts the slide-in: slideX begins at the screen width and DrawGUI eases it toward rcLeft.x; the
/// effect timers are cleared so the arrows and the burst restart.
/// </summary>
public virtual void ShowDugoutSideCharMenu() {
	startTime = Time.time;
	isSlideIn = true;
	isSlideOut = false;
	isShow = true;
	activeBt = ACTIVE_NONE;
	effectBt = ACTIVE_NONE;
	effectStartTime = 0;
	cursorStartTime = 0;
	scrollStartTime = 0;
	slideX = gi.width;
}

/// <summary>
/// Starts the slide-out from rcLeft.x; DrawGUI clears isShow once slideX reaches the screen width.
/// </summary>
public virtual void HideDugoutSideCharMenu() {
	startTime = Time.time;
	isSlideOut = true;
	slideX = (int)rcLeft.x;
}

public virtual int GetSelectedSlot() {
	return selected;
}


public virtual void UpdateSub() {
	if(isShow == false || isKeyBlock == true || gi.isInputAvail == false)	return;
	UpdateSlide();	
}

public virtual void UpdateSlide(){
	// A press only records its x and marks a possible tap; scrolling starts later.
	if(Input.GetMouseButtonDown(0)) {
		DownPosX = gi.GetMousePos().x;
		isScrollClickButton = true;
	}else if(Input.GetMouseButton(0)) {		
		if(!isScrollDragFlag) {
			// A drag begins once the pointer has moved more than 10 units sideways from the press
			// and is inside the strip drawn last frame; nothing scrolls when every slot already
			// fits in view.
			if(DownPosX - 10> gi.GetMousePos().x || DownPosX + 10 < gi.GetMousePos().x) {
				if(gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width) {
					if(gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height) {
						if(scrollTotal_Length <= scrollView_Length) {
							return;
						}
						isScrollDragFlag = true;
						DownPosX = gi.GetMousePos().x;
						DownScrollPosX = scrollPosition.x;
						scrollStartTime = Time.time;
					}
				}
			}
		}
	}else if(Input.GetMouseButtonUp(0)) {
		// Releasing after a drag hands over to the inertia phase; halfStartTime also starts here,
		// so the snap phase's easing includes the time spent in inertia.
		if(isScrollDragFlag) {
		  	isScrollDragFlag = false;
		 	isScrollClickButton = false;
			isScrollMoveSlide = true;
			isScrollhalfSlide = false;
			cursorStartTime = Time.time;
			halfStartTime = Time.time;
		}
		
	}
	
	if(isScrollDragFlag) {
		isScrollhalfSlide = false;
		isScrollClickButton = false;
		// Dragging right lowers the offset: a press at 300 with offset 80, moved to 250, gives
		// 80-(250-300) = 130.
		MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
		
		// Moves within 10 units of the press still count as a tap for the slot buttons.
		if(gi.GetMousePos().x - DownPosX > -10 && gi.GetMousePos().x - DownPosX < 10) {
			isScrollClickButton = true;
		}
		// The offset may overshoot by up to view-1 slots on the left and up to total-1 slots on
		// the right; isScrollOutLine becomes true only when the offset lies inside the normal
		// range of 0 to (total-view) slot widths.
		float scrollsetX = scrollView_Length -1;
		if(MoveScrollX < -(rcBackSlot.width * scrollsetX)) {
			MoveScrollX = -(rcBackSlot.width * scrollsetX);
			isScrollOutLine = false;
		}else if(MoveScrollX>=-(rcBackSlot.width * scrollsetX) && MoveScrollX < 0 ){
			MoveScrollX = MoveScrollX;
			isScrollOutLine = false;
		}else if(MoveScrollX > rcBackSlot.width * (scrollTotal_Length-1)){
			MoveScrollX =  rcBackSlot.width * (scrollTotal_Length-1);
			isScrollOutLine = false;	
		}else if((MoveScrollX <= rcBackSlot.width * (scrollTotal_Length-1)) 
			&& (MoveScrollX > (scrollTotal_Length - scrollView_Length) * rcBackSlot.width)) {
			MoveScrollX = MoveScrollX;
			isScrollOutLine = false;
			
		}else {
			isScrollOutLine = true;
		}
		scrollPosition = new Vector2(MoveScrollX,scrollPosition.y); 
		
		moveStartTime = Time.time;
		// moveTime is the drag duration so far, which later scales the flick speed.
		moveTime = moveStartTime - scrollStartTime;
		
	}
	
	if(isScrollMoveSlide) {
		// Returns before inertia and snapping when the offset equals where the drag started.
		if(MoveScrollX == DownScrollPosX)	return;
		if(isScrollOutLine) {
			// Inside the normal range the step is the drag distance divided by duration times 100,
			// so a 200-unit drag over 0.5 s gives a first step of 200/(0.5*100) = 4 per frame;
			// outside it the divisor is 1 and the step starts at the offset itself.
			moveRangeX = MoveScrollX - DownScrollPosX;
		}else {
			moveRangeX = MoveScrollX;
		}
	
		// Slow drags are capped at 0.9 s in the divisor.
		if(moveTime > 1) {
			moveTime = 0.9f;
		}
		
		float lerpMove = moveRangeX/((isScrollOutLine == false?1 : moveTime) * (isScrollOutLine == false?1:100));
		
		
		// Past the right limit the offset is clamped to the last full page before the step is
		// added.
		if(scrollPosition.x > rcBackSlot.width * (scrollTotal_Length-scrollView_Length)) {
			scrollPosition.x = rcBackSlot.width * (scrollTotal_Length-scrollView_Length);
			if(isScrollOutLine == false) {
				lerpMove -= scrollPosition.x;
			}
			// The per-frame step shrinks linearly to exactly 0 half a second after release, and
			// then the snap phase takes over.
			float lerpCalc = Mathf.Lerp(lerpMove,0,(Time.time - cursorStartTime) * 2);
			scrollPosition.x += lerpCalc;
			if(lerpCalc == 0) {
				cursorStartTime = -1;
				isScrollMoveSlide = false;
				isScrollhalfSlide = true;
			}
				
		}else {
			float lerpCalc = Mathf.Lerp(lerpMove,0,(Time.time - cursorStartTime) * 2);
			scrollPosition.x += lerpCalc;
			if(lerpCalc == 0) {
				cursorStartTime = -1;
				isScrollMoveSlide = false;
				isScrollhalfSlide = true;
			}
		}
	}
	

	if(isScrollhalfSlide) {
		// The remainder within one slot decides the snap: with 80-wide slots, an offset of 130
		// leaves 50, which is at least half, so the strip eases forward to 160; a remainder of 30
		// eases back to 120.
		float slideX = scrollPosition.x % rcBackSlot.width;
		
		if(slideX >= rcBackSlot.width/2) {
			float half = Mathf.Lerp(0,rcBackSlot.width-slideX,(Time.time  - halfStartTime) * 0.3f);
			scrollPosition.x += half;
			// Finishes when the eased amount equals the whole remaining gap, which happens once
			// the Lerp factor reaches 1.
			if(half == rcBackSlot.width - slideX) {
				halfStartTime = -1;
				isScrollhalfSlide = false;
			}
		}else if(slideX < rcBackSlot.width/2) {
			float half = Mathf.Lerp(0,slideX,(Time.time  - halfStartTime) * 0.5f);
			scrollPosition.x -= half;
			if(half == slideX) {
				halfStartTime = -1;
				isScrollhalfSlide = false;
			}
		}
		
	}
}


public virtual void  DrawScrollFace(float x, float y, float w, float h) {
	cursorPosition = new Rect(x, y, w, h); 
	
	// The content rectangle starts at a negative offset and widens past the last page, so an
	// overscrolled scrollPosition still fits inside it while bouncing.
	float sx = scrollPosition.x >= 0?0:scrollPosition.x;
	float vw = scrollPosition.x <= rcBackSlot.width * (scrollTotal_Length - scrollView_Length) ? 
				rcBackSlot.width * scrollTotal_Length : 
				scrollPosition.x - rcBackSlot.width * (scrollTotal_Length - scrollView_Length) + rcBackSlot.width*scrollTotal_Length;
	
	scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(sx, 0, vw, rcBackSlot.height),false,false);

	for(int i = 0 ; i < scrollTotal_Length; i++) {
		// Slot rectangles are in content coordinates, one slot width apart.
		Rect rc = new Rect(rcBackSlot.width * (i) ,	0, rcBackSlot.width, rcBackSlot.height);
		Texture2D face;
		if(gi.slots[i] != null && gi.slots[i].charName != null) {
			face = faces[(int)gi.slots[i].originCharIdx];
		}else {
			face = noneFace;
		}
		// A missing texture stops drawing the remaining slots.
		if(!face)	break;
		GUI.DrawTexture(rc, face);
		
		// A tap selects only occupied slots, only while the skill dialog is hidden, and only if
		// the pointer did not move more than 10 units.
		if(GUI.Button(rc,"",GUIStyle.none)== true && gi.isInputAvail && gi.slots[i] != null &&gi.slots[i].charName != null && scDlgSkill.IsShow() == false && isScrollClickButton) {	
			// Tapping the already selected slot, or tapping before the network reports a received
			// reply, leaves the loop.
			if (i == selected)
				break;
			if (! net.IsRecved())
				break;
			// Converts the slot's left edge to screen x for the burst drawn in DrawGUI.
			btEvent.x = rcBackSlot.width * i + cursorPosition.x - scrollPosition.x;
			selected = i;
			sfx.Play(play_sound.SFX_TICK_02);				
			SendMessage("OnFaceSelected", this);		
			effectBt = ACTIVE_FRONT;
			activeBt = ACTIVE_FRONT;
			selectStartTime = Time.time;
		}
		// The plain highlight is drawn on the selected slot only while no burst is playing.
		if(effectBt == ACTIVE_NONE)
			GUI.DrawTexture( new Rect(rcBackSlot.width * selected,	0, rcBackSlot.width, rcBackSlot.height), btFront[0]);
	}
	GUI.EndScrollView();
}


public virtual void DrawGUI() {
	if(isShow == false) return;
	// The slide position eases toward its target; the slide-out ends by hiding the menu.
	if(isSlideIn) {
		slideX = (int)Mathf.Lerp(slideX, rcLeft.x, (Time.time - startTime) * 2);
		if(slideX == (int)rcLeft.x) isSlideIn = false;
	}else if(isSlideOut) {
		slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);
		if(slideX == gi.width) {
			isSlideOut = false;
			isShow = false;
		}
	}else {
		slideX = (int)rcLeft.x;
	}

	GUI.skin = scrollSkin;

	int startPosX = 0;
	DrawScrollFace(startPosX + ap.x + rcBackSlot.x ,rcBackSlot.y + ap.y, rcBackSlot.width * scrollView_Length, rcBackSlot.height);
	
	//start effect = end scroll show
	float effScale = Mathf.Lerp(1, 3.9f,(Time.time - effectStartTime) * 1);  //커서 크기 
	float effAlpha = Mathf.Lerp(1,0,(Time.time - effectStartTime) * 2); //커서 알파값
	int scrollMaxLength = (int)(rcBackSlot.width * (scrollTotal_Length - scrollView_Length));
	int tempMaxWidth = (int)scrollPosition.x;
	float effectAlpha= effAlpha;
	Color guiColor = GUI.color;
	guiColor.a = effectAlpha;
	GUI.color = guiColor;
	// Each hint cycle lasts one second: the scale reaches 3.9 after 1 s and the alpha reaches 0
	// after 0.5 s. The left arrow moves from 1.5 arrow widths right of rcLeft.x to 1.4 widths left
	// of it, and the right arrow moves outward from 0.5 to 3.4 widths. The left arrow shows only
	// when scrolled away from 0, the right one only before the last page.
	if(scrollPosition.x != 0) {
		 GUI.DrawTexture(new Rect(startPosX + ap.x + rcLeft.x + rcLeft.width*2 - (rcLeft.width * (effScale*2) - rcLeft.width)/2,
		 						rcLeft.y + ap.y,
		 						rcLeft.width ,
		 						rcLeft.height	),
		 						btLeft);
	}
	if(tempMaxWidth < scrollMaxLength) {
		 GUI.DrawTexture(new Rect(startPosX + ap.x + rcRight.x + (rcRight.width * (effScale*2) - rcRight.width)/2,
		 						rcRight.y + ap.y,
		 						rcRight.width,
		 						rcRight.height),
		 						btRight);
	}
	// Restores full opacity so later drawing is not faded.
	float effecAlpha = 1.0f;
	guiColor = GUI.color;
	guiColor.a = effecAlpha;
	GUI.color = guiColor;
	
	//end scroll show
	
	if(effScale == 3.9f) {
		// Restarts the hint cycle once the scale reaches its end value.
		effectStartTime = Time.time;	
	}
	
	
	
	if(effectBt == ACTIVE_FRONT) {
		
		// The burst doubles in size and fades out over 1/8 s, centred on the tapped slot's
		// left-edge x and on rcFront's y.
		float scale = Mathf.Lerp(1, 2,(Time.time - selectStartTime) * 8);
		float alpha = Mathf.Lerp(1,0,(Time.time - selectStartTime) * 8);
		
		float clearAlpha = alpha;
		guiColor = GUI.color;
		guiColor.a = clearAlpha;
		GUI.color = guiColor;
		GUI.DrawTexture(
				new Rect(	 btEvent.x - (rcFront.width * scale - rcFront.width)/2, 
							 rcFront.y - (rcFront.height * scale - rcFront.height)/2,
							 rcFront.width * scale,
							 rcFront.height * scale), 
				btFront[2]
				);
		
		effecAlpha = 1.0f;
		guiColor = GUI.color;
		guiColor.a = effecAlpha;
		GUI.color = guiColor;
		
		
		
		// When the burst is done, effectBt returns to none and DrawScrollFace draws the plain
		// highlight again.
		if(scale == 2) { 
			selectStartTime = -1; 
			effectBt = ACTIVE_NONE; 
		}
		
	}
		
	
}
}
