/*
 * Shows a sideways-scrolling row of character face slots using Unity's immediate-mode GUI, and
 * reports taps on filled slots. LoadRes is a coroutine that gets the SFX and GameInfo components,
 * loads the textures and reads the face images from an asset bundle. It must finish before
 * ShowFaceSlider, because ShowFaceSlider sizes its layout rects from those textures. Update runs a
 * drag, then a fling, then a snap to the slot grid, plus an optional auto-scroll, all on
 * scrollPosition. DrawGUI reads that value each GUI pass to draw the slide-in and slide-out, the
 * slots, the arrow hints and the burst shown when a slot is picked. DrawScrollFace also stores the
 * visible rect, which UpdateSlide uses for its mouse hit tests.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class gui_face_slider : MonoBehaviour{
	
	private game_info gi;				// gameInfo
	private play_sound sfx;				// sound (SFX)
	private assetbundle_manager abm;
	/// <summary>
	/// Bundle that holds the face textures; UnloadResources releases it and sets it to null, so
	/// later calls do nothing.
	/// </summary>
	private AssetBundle abObj;


	//------------------------------//
	// slot 
	//------------------------------//
	public GameObject slotMasterObj;
	public GameObject slotEmptyObj;

	/// <summary>
	/// Set by ShowFaceSlider and cleared by HideFaceSlider; an entry that is null or has a null
	/// charName is drawn with noneFace and cannot be selected.
	/// </summary>
	private CharInfo[] slots;

	private int SLOT_WIDTH = 40;						// 슬롯의 폭
	private float ROTATER_CENTER = 480;					// 회전판 중단
	private float ROTATER_SPEED = 0.6f;					// 회전판 속도
	
	
	private Rect rcBackSlot;
	private Rect rcFront;
	private Rect rcLeft;
	private Rect rcRight;
	
	private Texture2D btBg;
	public Texture2D btBackSlot;
	/// <summary>
	/// activeBt and effectBt hold these values; a slot tap sets both to ACTIVE_FRONT.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_RIGHT = 1;
	public static int ACTIVE_FRONT = 2;
	
	/// <summary>
	/// Index 0 is the highlight drawn over the selected slot, and index 2 is the expanding burst
	/// drawn after a tap.
	/// </summary>
	private Texture2D[] btFront;
	private Texture2D noneFace;
	private Texture2D btLeft;
	private Texture2D btRight;
	
	/// <summary>
	/// Start time of the arrow pulse; DrawGUI resets it every time the pulse reaches full size, so
	/// the pulse repeats about once a second.
	/// </summary>
	private float effectStartTime = 0;
	private float cursorStartTime = 0;
	private float scrollStartTime = 0;
	
	
	private float scrollStartTime_1 = 0;
	/// <summary>
	/// Times measured by the snap (halfStartTime), the drag (moveStartTime), the tap burst
	/// (selectStartTime) and the auto-scroll (autoStartTime).
	/// </summary>
	private float halfStartTime = 0;
	private float moveStartTime = 0;
	private float selectStartTime = 0;
	private float autoStartTime = 0;
	
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	
	
	
	/// <summary>
	/// Filled from game_info in LoadRes; scale multiplies every texture size when the rects are
	/// built.
	/// </summary>
	private float scale = 0;
	private float faceSc = 0;
	
	private float startTime = 0;

	private bool isShow = false;		// slot 보이기
	private bool isSlideIn = false;		// slide effect
	private bool isSlideOut = false;	// slide effect
	private int slideX = 0;				// x slide 좌표   
	private bool isKeyBlock = false;	// 키 입력 block
	
	private Texture2D[] faces;
	
	/// <summary>
	/// Horizontal scroll offset in pixels; slot i covers the range from rcBackSlot.width*i to
	/// rcBackSlot.width*(i+1) in content space.
	/// </summary>
	private Vector2 scrollPosition = new Vector2();
	/// <summary>
	/// Rewritten on each DrawScrollFace call; until the first draw it is an empty rect, so no press
	/// can hit it.
	/// </summary>
	private Rect cursorPosition = new Rect();
	private Vector2 btEvent = Vector2.zero;
	private Vector2 ScrollPos = new Vector2();
	
	public static int ACTIVE_LEFT;
	
	/// <summary>
	/// Mouse x and scroll x recorded when a drag starts; the drag offsets the scroll from these
	/// values.
	/// </summary>
	private float DownPosX = 0;
	private float DownScrollPosX = 0;
	
	private float moveRangeX = 0;
	private float moveTime = 0;
	private float MoveScrollX = 0;
	
	/// <summary>
	/// Drag is active, the press still counts as a tap, fling is running, snap is running,
	/// auto-scroll is running, and the scroll lies inside the normal range.
	/// </summary>
	private bool isScrollDragFlag = false;
	private bool isScrollClickButton = false;
	private bool isScrollMoveSlide = false;
	private bool isScrollhalfSlide = false;
	private bool isScrollSelectCharSlide = false;
	private bool isScrollOutLine = false;
	
	/// <summary>
	/// Default values only; ShowFaceSlider replaces them with the slot count and the number of
	/// visible slots.
	/// </summary>
	private int scrollTotal_Length = 8;
	private int scrollView_Length = 3;
	private GUISkin scrollSkin;
	
	
	//---------------------
	// CharacterCrerate 변수
	//---------------------
	private int selected;
	private float yourCharNum = 10;
	/// <summary>
	/// The drag is handled only while this flag is true; it is set through yourTouch.
	/// </summary>
	private bool yourScrollTouch = false;
	private bool isScrollLock = false;
	

	
	/// <summary>
	/// Coroutine; run it with StartCoroutine. faces follows the order of gi.originChars, and
	/// DrawScrollFace looks a face up by each slot's originCharIdx.
	/// </summary>
	public virtual IEnumerator LoadRes(){
		// get game_info obj
		this.sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		this.gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		this.abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		
		this.btBackSlot = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot", typeof(Texture2D));
		this.btFront = new Texture2D[3];
		this.btFront[0] = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
		this.btFront[1] = (Texture2D)Resources.Load("gui/Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
		this.btFront[2] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
	
		this.btLeft = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Left_no", typeof(Texture2D));
		this.btRight = (Texture2D)Resources.Load("gui/Btn_Page_Next_Small_Right_no", typeof(Texture2D));
		
		this.scale = gi.GetResourcesScale();
		this.faceSc = gi.GetScale();
		
		// load face image
		string path = gi.GetAssetBundlePath() + "faces.ab";
		// Waits until the bundle has loaded, so that GetAssetObj can return it.
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		
		// get assetbundle object
		abObj = abm.GetAssetObj(path);
		
		// load ally face
		faces = new Texture2D[gi.originChars.Length];
		for(int i=0; i<faces.Length; i++){
			// Each face texture is named after the character's charName with "_s" added.
			faces[i] = (Texture2D)abObj.Load(gi.originChars[i].charName + "_s", typeof(Texture2D));
		}
		
		// load empty face
		this.noneFace = (Texture2D)abObj.Load("None_s", typeof(Texture2D));
		
		// load gui_skin
		this.scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
	}
	
	public virtual void ReleaseRes(){
		UnloadResources();
	}
	
	public virtual void UnloadResources(){
		if(abObj){
			abm.UnloadAsset(abObj, false);
			abObj = null;
		}
	}
	
	/// <summary>
	/// Example: slot texture width 100, scale 1, slotCount 3 gives 100*(3+2) = 500.
	/// </summary>
	public virtual int GetWidth(int slotCount){
		return (int)(btBackSlot.width * scale * (slotCount + 2));	// 2칸은 좌우 이동용으로 할당
	}
	
	/// <summary>
	/// Scrolls the view so that the chosen slot appears near the middle, without animation.
	/// </summary>
	public virtual void SelectFaceSlot(int idx){
		this.selected 	= idx;
		
		// The last slot is placed at the right of the view by backing off two slots. Otherwise the
		// offset is selected-1 for a view of 3, or 4: with width 100 and selected 4 that is 300,
		// so slots 3 to 5 are visible.
		if(scrollTotal_Length == selected+1)
			scrollPosition.x = rcBackSlot.width * (selected - 2);
		else
			scrollPosition.x = rcBackSlot.width * (selected - (scrollView_Length % 2 <= 0 ? scrollView_Length / 2 - 1 : scrollView_Length / 2));

	}
	
	public virtual int GetSelectedSlot(){
		return selected;
	}
	
	/// <summary>
	/// Example with slot width 100, sx 0 and viewCount 3: the left arrow is at 0, the first slot at
	/// 100 and the right arrow at 400. The arrows are centred vertically on the slot.
	/// </summary>
	public virtual void ShowFaceSlider(int sx, int sy, int viewCount, CharInfo[] cis){
		
		this.scrollTotal_Length = cis.Length;
		this.scrollView_Length  = viewCount;
		
		this.rcLeft = new Rect(sx,											sy + (btBackSlot.height * scale / 2 - btLeft.height * scale / 2),
		                       btLeft.width * scale,						btLeft.height * scale);
		
		this.rcRight= new Rect(sx + btBackSlot.width * scale * (viewCount + 1),	rcLeft.y,
		                       btRight.width * scale,						btRight.height * scale);
		
		this.rcBackSlot  = new Rect(sx + btBackSlot.width * scale,			sy,
		                            btBackSlot.width * scale,				btBackSlot.height * scale);
		
		this.rcFront = new Rect(sx + btBackSlot.width * scale + gi.height * 0.01f,	sy,
		                        btFront[0].width * scale,							btFront[0].height * scale);
		
		
		this.slots = cis;
		this.isShow = true;
	}
	
	/// <summary>
	/// With slots null, Update returns early; isShow false also stops DrawGUI.
	/// </summary>
	public virtual void HideFaceSlider(){
		isShow = false;
		slots = null;
	}
	
	
	public virtual void Update(){
		
		// Nothing is updated while the slider is hidden, has no slots, or keys are blocked.
		if(!isShow || slots == null || slots.Length < 1 || isKeyBlock)
			return;
		
		UpdateSlide();
		UpdateAutoSlide();
	}
	
	public virtual void yourTouch(bool boo){
		yourScrollTouch = boo;
	}
	
	/// <summary>
	/// A press inside cursorPosition may be a tap. Holding it and moving more than 10 px starts a
	/// drag. While dragging, the scroll follows the mouse within clamps. On release a fling starts,
	/// and when it ends a snap to the nearest slot edge follows.
	/// </summary>
	public virtual void UpdateSlide(){
		
		// Event Lock
		if(!yourScrollTouch || gi.isInputAvail ==false) return;
		
		// 마우스가 커서안에 있을때 
		// mouse button을 선택했을때
		if(Input.GetMouseButtonDown(0)) {
			// cursor ractangle 이벤트 체크
			if(gi.GetMousePos().x  >= cursorPosition.x){
				if(gi.GetMousePos().x  < cursorPosition.x + cursorPosition.width){
                    if(gi.GetMousePos().y > cursorPosition.y){
						if(gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height) {
							// isScrollClickButton lets DrawScrollFace accept the tap, and
							// isScrollLock is needed for the hold branch below.
							this.DownPosX = gi.GetMousePos().x;
							
							this.isScrollClickButton = true;
							this.isScrollLock = true;
						}
					}
				}
			}
		}else if(Input.GetMouseButton(0) && this.isScrollLock ==true){
			// The drag starts only once per press; later frames leave the start values alone.
			if(this.isScrollDragFlag==false){
				
				// 마우스 다운 지속
				if(DownPosX - 10 <= Input.mousePosition.x && DownPosX + 10 >= Input.mousePosition.x) { }
				else{
					
					// 마우스가 커서안에 있을때
					if(gi.GetMousePos().x  >= cursorPosition.x){
						if(gi.GetMousePos().x  < cursorPosition.x + cursorPosition.width){
							if(gi.GetMousePos().y > cursorPosition.y){
								if(gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height){
									this.isScrollDragFlag = true;
									this.DownPosX = gi.GetMousePos().x;
									
									// The scroll position and time at drag start are the base for
									// MoveScrollX and moveTime.
									this.DownScrollPosX = scrollPosition.x;
									this.scrollStartTime = Time.time;
								}
							}
						}
					}
				}
				
			}
		}else if(Input.GetMouseButtonUp(0)){
			// Releasing always ends the lock. Only a release after a drag starts the fling, and it
			// resets cursorStartTime and halfStartTime to now.
			this.isScrollLock = false;
			// Uptouch) 드래그 해제
			if(this.isScrollDragFlag ==true){
				this.isScrollDragFlag = false;
				this.isScrollClickButton = false;
				// 슬라이드
				this.isScrollMoveSlide = true;
				this.isScrollhalfSlide = false;
				this.cursorStartTime = Time.time;
				this.halfStartTime = Time.time;
			}
				
		}
		
		if(isScrollDragFlag){
				this.isScrollhalfSlide = false;
				
				isScrollClickButton =false;
				
				// 드래그한 만큼 스와이핑
				this.MoveScrollX = this.DownScrollPosX - (gi.GetMousePos().x - DownPosX);
				
				// If the mouse stays within 10 px of the press point, the press still counts as a
				// tap.
				if(  gi.GetMousePos().x - DownPosX <= -10 ){
					
				}else if(gi.GetMousePos().x - DownPosX >= 10 ){
					
				}else{
						// move 이동을 했는지 안했는지 체크
						isScrollClickButton =true;
					
				}
				
				
				var Sx = scrollView_Length - 1;
				
				// x축 값 영역 체크 
				if(MoveScrollX < -(rcBackSlot.width * Sx) ){
					MoveScrollX = -(rcBackSlot.width * Sx);
					isScrollOutLine = false;
				}
				else if(MoveScrollX >=-(rcBackSlot.width * Sx) && MoveScrollX <0){
					MoveScrollX = MoveScrollX;
					isScrollOutLine = false;
				}
				else if(MoveScrollX > rcBackSlot.width * (scrollTotal_Length - 1)){
					MoveScrollX = rcBackSlot.width * (scrollTotal_Length - 1);
					isScrollOutLine = false;
				}
				else if(MoveScrollX <= rcBackSlot.width * (scrollTotal_Length - 1) && MoveScrollX > ( ( scrollTotal_Length - scrollView_Length ) * rcBackSlot.width ) ){
					MoveScrollX = MoveScrollX;
					isScrollOutLine = false;
				}else{
					isScrollOutLine = true;
				}
				
				// read scrollList position
				this.scrollPosition = new Vector2(MoveScrollX , this.scrollPosition.y);
				
				// slide event
				this.moveStartTime  = Time.time;
				// moveStartTime is updated every frame, so moveTime is the time since the drag
				// started.
				this.moveTime = this.moveStartTime - this.scrollStartTime;
				
		}
		
		
		
		
		if(isScrollMoveSlide){
			
			// If the scroll did not move, UpdateSlide returns here and skips the snap below.
			if(MoveScrollX == DownScrollPosX) return;
			
			
			if(isScrollOutLine == true)
				this.moveRangeX = MoveScrollX - DownScrollPosX;
			else
				this.moveRangeX = MoveScrollX;
			
			if(moveTime > 1.0)
				moveTime = 0.90f;
				
			// In range, f = drag distance / (moveTime*100). For example, 120 px in 0.4 s gives f =
			// 3 px per frame. Out of range, f is the raw MoveScrollX.
			var f 	= moveRangeX / (( !isScrollOutLine ? 1 : moveTime) *(!isScrollOutLine ? 1 : 100));
			
			//스크롤 리스트 이미지 가 슬라이딩 되는 맥스치
			if(scrollPosition.x  > rcBackSlot.width * ( scrollTotal_Length - scrollView_Length ) ){
				this.scrollPosition.x = rcBackSlot.width * ( scrollTotal_Length - scrollView_Length );
				
				if(isScrollOutLine == false)
					f -= this.scrollPosition.x;
				
				// The step shrinks from f to 0 over 0.5 s after release. Lerp clamps at 0, so the
				// exact zero check ends the fling and starts the snap.
				var handleMoveX2 = Mathf.Lerp(f ,0 , (Time.time - cursorStartTime) * 2 );
				
				this.scrollPosition.x += handleMoveX2;

                if (handleMoveX2 == 0) {
                    cursorStartTime = -1;
                    isScrollMoveSlide = false;
                    isScrollhalfSlide = true;
                }
				
			} else {

                var handleMoveX2 = Mathf.Lerp(f, 0, (Time.time - cursorStartTime) * 2);
                scrollPosition.x += handleMoveX2;
                
                if (handleMoveX2 == 0) {
                    cursorStartTime = -1;
                    isScrollMoveSlide = false;
                    isScrollhalfSlide = true;
                }

            }
			
		}
		
		if(isScrollhalfSlide){
			// XT is how far past the last slot edge the scroll lies. Example with width 100 and
			// scroll 260: XT is 60, which is half or more, so the scroll moves on toward 300.
			var XT = scrollPosition.x % rcBackSlot.width;
				
			// 값 floot
			if( XT >= rcBackSlot.width / 2 ){
				var handleMoveXed = Mathf.Lerp(0, rcBackSlot.width - XT , (Time.time - halfStartTime) * 0.3f);
				scrollPosition.x = scrollPosition.x = scrollPosition.x + handleMoveXed;
				// The snap ends only when this frame's step covers the whole remaining gap; that
				// happens at the latest once (time since release)*0.3 reaches 1.
				if(handleMoveXed == rcBackSlot.width - XT){
					halfStartTime = -1;
					isScrollhalfSlide = false;
					
				}
					
			}else if(XT < rcBackSlot.width / 2 ){
				var handleMoveXing = Mathf.Lerp(0, XT , (Time.time - halfStartTime) * 0.5f);
				scrollPosition.x = scrollPosition.x - handleMoveXing;
				
				if(handleMoveXing == XT){
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the selection without a tap and starts an animated scroll to it from now.
	/// </summary>
	public virtual void yourCharSlide(int num){
		selected = num;
		isScrollSelectCharSlide = true;
		this.autoStartTime =  Time.time;
	}
	
	
	
	public virtual void UpdateAutoSlide(){
		

		if(isScrollSelectCharSlide){
			// The target keeps the selected slot second in the view: 0 for the first slot, two
			// slots back for the last. Example with width 100 and slot 5: the target is 400.
			var C = rcBackSlot.width * (selected - 1);
			
			if(selected == 0)
				C = 0;
			
			if(selected == scrollTotal_Length - 1)
				C = rcBackSlot.width * (selected - 2);
			
			if( scrollPosition.x < C ){
				// Each frame the scroll moves a growing fraction of the remaining gap; after about
				// 3.3 s the fraction reaches 1 and lands exactly on C.
				var makePos = Mathf.Lerp( 0 , (C - scrollPosition.x), (Time.time - autoStartTime) * 0.3f);
				scrollPosition.x = scrollPosition.x + makePos;
				// 값 floot
				if(scrollPosition.x == C){
					autoStartTime = -1;
					isScrollSelectCharSlide = false;				
				}
				
			}else if(scrollPosition.x > C ){
				var makePos = Mathf.Lerp( 0 ,(scrollPosition.x - C), (Time.time - autoStartTime) * 0.3f);
				scrollPosition.x = scrollPosition.x - makePos;
				// 값 floot
				if(scrollPosition.x == C){
					autoStartTime = -1;
					isScrollSelectCharSlide = false;				
				}
			}else{
				isScrollSelectCharSlide = false;	
			}
		}
	}
	
	
	/// <summary>
	/// Starts a slide in from the right screen edge and clears any running effects.
	/// </summary>
	public virtual void ShowDugoutSideCharMenu(){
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
	/// Slides out toward gi.width; DrawGUI sets isShow to false when the slide arrives.
	/// </summary>
	public virtual void HideDugoutSideCharMenu(){
		startTime = Time.time;
		isSlideOut = true;
		
		slideX = (int)rcLeft.x;
	}
	
	public virtual void DrawScrollFace(float x, float y, float w, float h){
		var TE = true;

        cursorPosition = new Rect(x, y, w, h);


		// The content rect grows to include any overshoot past either end, so BeginScrollView
		// keeps the overshoot instead of clamping it. Example with width 100, 8 total, 3 visible,
		// scroll 560: eX = 60+800 = 860.
		var aX = (scrollPosition.x >= 0 ? 0 : scrollPosition.x);
		var eX = (scrollPosition.x <= rcBackSlot.width * ( scrollTotal_Length - scrollView_Length ) 
			?	rcBackSlot.width * scrollTotal_Length
			: 	(scrollPosition.x - (rcBackSlot.width * ( scrollTotal_Length - scrollView_Length ) )) + (rcBackSlot.width * scrollTotal_Length) );
		
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(aX,0,eX,rcBackSlot.height),false,false);
        
        for (var i = 0; i < scrollTotal_Length; i++) {
            Texture2D tex = null;   
            if (slots[i] != null && slots[i].charName != null){   // 빈 슬롯이 아님
                tex = faces[(int)slots[i].originCharIdx];
            } else {
                tex = noneFace;
            }
            
			GUI.DrawTexture(new Rect(rcBackSlot.width * i, 0, 
				rcBackSlot.width, rcBackSlot.height), tex);
			
			// An invisible button over each slot; TE is true, so the test just means the slot was
			// tapped.
			if(GUI.Button(new Rect(rcBackSlot.width * i, 0, 
				rcBackSlot.width, rcBackSlot.height),"", GUIStyle.none) == TE){
					
					
				// A tap is accepted only when input is available, the slot is filled, the press
				// was not a drag and touch input is enabled.
				if(gi.isInputAvail && slots[i] != null && slots[i].charName != null && isScrollClickButton && yourScrollTouch){
						
						if(i==selected){
							// Tapping the slot that is already selected ends the scroll view
							// early, which keeps Begin and End paired, and returns.
							GUI.EndScrollView();
							return;
						}
						
						// Screen x of the tapped slot, used to place the burst. Example: slot 4,
						// width 100, view x 150, scroll 300 gives 250.
						btEvent.x = rcBackSlot.width * i + cursorPosition.x - scrollPosition.x;
						this.selected = i;
						
						this.sfx.Play( play_sound.SFX_TICK_02 );
						
						// Sends OnFaceSelected to components on this same GameObject; a receiver
						// can read the new index through GetSelectedSlot.
						gameObject.SendMessage("OnFaceSelected", this);
						
						effectBt = ACTIVE_FRONT;
					    activeBt = ACTIVE_FRONT;
						selectStartTime = Time.time;
					
						
				}
			}
			
				if(effectBt == ACTIVE_NONE){
					GUI.DrawTexture(new Rect(rcBackSlot.width * selected,0, 
		                         rcBackSlot.width, rcBackSlot.height), btFront[0]);
				}
		}
		
		
		GUI.EndScrollView();
	}
	
	public virtual void DrawGUI(Vector2 ap){
		
		if(!isShow) return;
		
		//--------------
		// slide effect
		//--------------
		if(isSlideIn){
			// The slide-in reaches rcLeft.x within 0.5 s, and the whole-number comparison then
			// ends it.
			slideX = (int)Mathf.Lerp(slideX, rcLeft.x, (Time.time - startTime) * 2);
			
			if(slideX == (int)rcLeft.x){
				isSlideIn = false;
			}
			
			
			
		}else if(isSlideOut){
			// The slide-out reaches gi.width within 1/3 s, and the slider is then hidden.
			slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);
			
			if(slideX == gi.width){
				isSlideOut = false;
				isShow = false;
			}
			
	
		}else{
			slideX = (int)rcLeft.x;
		}
		
		
		var aa = slideX;
		
		GUI.skin = scrollSkin;
		
		
		aa = (int)(slideX +  rcLeft.width * 7.55f);
		
		DrawScrollFace(aa - rcBackSlot.width + ap.x, rcBackSlot.y + ap.y, rcBackSlot.width * scrollView_Length, rcBackSlot.height);
		
		
		// Over one second the arrows' x offsets grow from scale 1 to 3.9 while their alpha fades
		// from 1 to 0 within half a second; their size stays fixed.
		var scaler = Mathf.Lerp( 1, 3.9f, (Time.time - effectStartTime) * 1 );
		var alpha2 = Mathf.Lerp(1 , 0  , (Time.time - effectStartTime) * 2);
		// The left arrow shows only while the scroll is not at 0, and the right arrow only while
		// the scroll is below its maximum.
		int scrollWidthPos = (int)(rcBackSlot.width * (scrollTotal_Length - scrollView_Length));
		int scrollCurruntPos = (int)scrollPosition.x;
	
		Color guiColor = GUI.color;
		guiColor.a = alpha2;
		GUI.color = guiColor;
		// leftBtn
		
		if(scrollPosition.x != 0)
		GUI.DrawTexture(new Rect(rcLeft.x + btBackSlot.width * scale -(rcLeft.width * (scaler * 2) - rcLeft.width) / 2 - gi.height * 0.025f + ap.x,
		                         rcLeft.y + ap.y,
		                         rcLeft.width,rcLeft.height), btLeft);
		
		// rightBtn
		if(scrollCurruntPos < scrollWidthPos )
			GUI.DrawTexture(new Rect(rcRight.x + (rcRight.width * (scaler*2) - rcRight.width) / 2 - gi.height * 0.025f + ap.x,
			                         rcRight.y + ap.y,
			                         rcRight.width,rcRight.height), btRight);
			
			
		// Alpha is set back to 1 so that later GUI drawing is not faded.
		guiColor = GUI.color;
		guiColor.a = 1;
		GUI.color = guiColor;
		if(scaler == 3.9f)
			effectStartTime = Time.time;
		
		if(effectBt == ACTIVE_FRONT){
			// effect
			var scaler2 = Mathf.Lerp( 1, 2, (Time.time - selectStartTime) * 8 );
			var alpha = Mathf.Lerp( 1, 0, (Time.time - selectStartTime) * 8 );
			
			guiColor = GUI.color;
			guiColor.a = alpha;
			GUI.color = guiColor;
	
			GUI.DrawTexture(new Rect(btEvent.x - (rcFront.width * scaler2 - rcFront.width) / 2 , rcFront.y - 
					(rcFront.height * scaler2 - rcFront.height) / 2,
			                         rcFront.width * scaler2, rcFront.height * scaler2), btFront[2]);
					
			
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			
			if(scaler2 == 2){
				selectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}

	}
	
	public virtual void Main(){
		
	}

}
