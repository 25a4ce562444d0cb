/*
 * Shows a horizontally scrolling strip of character face slots inside an IMGUI scroll view, lets
 * the user drag it with inertia and snap-to-slot, and reports taps on a filled slot through
 * SendMessage("OnFaceSelected"). LoadRes must finish before ShowFaceSlider, which sizes every
 * rectangle from the loaded textures and stores the slot array and selection. Each frame UpdateSub
 * passes pointer input to UpdateSlide, which moves scrollPosition through three phases: drag,
 * inertial move, then snap. DrawGUI draws through DrawScrollFace, which also records the viewport
 * rectangle that UpdateSlide hit-tests on the next frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class creative_side_scroll_char : MonoBehaviour
{
	 private game_info gi;
	private play_sound sfx;
	private assetbundle_manager abm;
	private AssetBundle abObj;
	
	public GameObject slotMasterObj;
	public GameObject slotEmptyObj;
	
	/// <summary>
	/// Slot data given by ShowFaceSlider; null entries are empty slots, and a null array after
	/// HideFaceSlider makes UpdateSub do nothing.
	/// </summary>
	private CharInfo[] slots;
	
	private int SLOT_WIDTH = 40;
	private float ROTATER_CENTER = 480.0f;
	private float ROTATER_SPEED = 0.6f;
	
	private Texture2D btBg;
	private Texture2D btBackSlot;
	private Texture2D[] btFront;
	private Texture2D noneFace;
	private Texture2D btLeft,btRight;
	private Texture2D btRock;
	
	private Rect rcBackSlot;
	private Rect rcFront;
	private Rect rcLeft,rcRight;
	private Rect rcRock;
	
	private float effectStartTime;
	private float cursorStartTime;
	private float scrollStartTime;
	private float scrollStartTime_1;
	private float halfStartTime;
	private float moveStartTime;
	private float selectStartTime;
	
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_LEFT = 0;
	public static int ACTIVE_RIGHT = 1;
	public static int ACTIVE_FRONT = 2;
	
	private int activeBt = ACTIVE_NONE;
	/// <summary>
	/// ACTIVE_FRONT while the tap effect plays; the selection frame is drawn only when this is
	/// ACTIVE_NONE.
	/// </summary>
	private int effectBt = ACTIVE_NONE;
	
	private float scale;
	private float sc2;
	private float startTime;
	private bool isShow;	
	private bool isSlideIn;
	private bool isSlideOut;
	
	private int slideX;
	
	
	private bool isKeyBlock;
	
	
	private Texture2D[] faces;
	
	
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Viewport rectangle from the last DrawScrollFace call; a drag can only start inside it, so
	/// none can begin before the first draw sets it.
	/// </summary>
	private Rect cursorPosition;
	/// <summary>
	/// Screen x of the last tapped slot, where DrawGUI centers the tap effect.
	/// </summary>
	private Vector2 btEvent = Vector2.zero;
	private Vector2 ScrollPos = Vector2.zero;
	private float DownPosX;
	private float DownScrollPosX;
	private float moveRangeX;
	private float moveTime;
	private float MoveScrollX;
	private bool  isScrollDragFlag  = false;
	/// <summary>
	/// Set on press and cleared when a drag is released, so a tap selects a slot but a released
	/// drag does not.
	/// </summary>
	private bool  isScrollClickButton  = false;
	private bool  isScrollMoveSlide  = false;
	private bool  isScrollhalfSlide  = false;
	private bool  isScrollSelectCharSlide  = false;
	/// <summary>
	/// Set during a drag: true while MoveScrollX lies between 0 and the last full page, false below
	/// 0 or above it; picks how the inertial step is computed.
	/// </summary>
	private bool  isScrollOutLine = false;
	/// <summary>
	/// Overwritten by ShowFaceSlider with the slot count and the visible count.
	/// </summary>
	private int scrollTotal_Length = 8;
	private int scrollView_Length = 3;
	
	private GUIStyle st;
	private GUISkin scrollSkin;
	private bool isBuyCharacter;
	private float cursorLength;
	
	private int selected;
	
	public Vector2 ap;
	
	#region Override Function
	
	/// <summary>
	/// Coroutine; the face bundle load is awaited, so callers must yield on it before
	/// ShowFaceSlider or DrawGUI. Faces are indexed like gi.originChars, each loaded by charName
	/// plus "_s"; btRock comes from the shop bundle passed in.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadRes(AssetBundle abShop)
	{
		sfx = (play_sound)	GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)		GameObject.Find("GameInfo").GetComponent(typeof(game_info));		
		abm = (assetbundle_manager) GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		scale = gi.GetResourcesScale();
		sc2 = gi.GetScale();
			
		scrollSkin  = (GUISkin)Resources.Load( "blank_skin" , typeof(GUISkin) );
		
		btBackSlot = (Texture2D) Resources.Load("gui/Sub_CharacterCreate_Slot", typeof(Texture2D));


		btFront = new Texture2D[3];
		btFront[0] = (Texture2D) Resources.Load( "gui/Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
		btFront[1] = (Texture2D) Resources.Load( "gui/Sub_CharacterCreate_Slot_eff", typeof(Texture2D));
		btFront[2] = (Texture2D) Resources.Load( "gui/button_effect", typeof(Texture2D));

		btLeft  = (Texture2D) Resources.Load("gui/Btn_Page_Next_Small_Left_no", typeof(Texture2D));
		btRight = (Texture2D) Resources.Load("gui/Btn_Page_Next_Small_Right_no", typeof(Texture2D));
		btRock = (Texture2D) abShop.Load("Mark_UnlockEquip", typeof(Texture2D));
		
		string abFName = gi.GetAssetBundlePath() + "faces.ab";

		yield return abm.StartCoroutine(abm.LoadAsset(abFName));
		abObj = abm.GetAssetObj(abFName);
		
		faces = new Texture2D[gi.originChars.Length];

		for(int i=0; i<faces.Length; i++)
			faces[i] = (Texture2D) abObj.Load(gi.originChars[i].charName + "_s", typeof(Texture2D));
		
		noneFace = (Texture2D) abObj.Load("None_s", typeof(Texture2D));
		
		st = new GUIStyle();
		st.border = new RectOffset(0,0,0,0);
		st.margin = new RectOffset(0,0,0,0);
		st.padding = new RectOffset(0,0,0,0);
		st.fixedWidth = 0;
		st.fixedHeight = 0;
		st.normal.background = faces[0];
		
		yield return null;
	}
	
	
	/// <summary>
	/// abm is null afterwards, so LoadRes must run again before this is called a second time.
	/// </summary>
	public virtual void ReleaseRes()
	{
		abm.UnloadAsset(abObj);
		abm = null;
		abObj = null;
	}
	
	/// <summary>
	/// The left arrow starts at sx, slots start cursorLength (three arrow widths) later, and the
	/// right arrow follows viewCount slots; with arrow width 20 and scale 1, cursorLength is 60.
	/// </summary>
	public virtual void ShowFaceSlider(int sx, int sy, int viewCount, CharInfo[] cis, int slotIdx)
	{
		slots = cis;
		selected = slotIdx;
		
		scrollTotal_Length = cis.Length;
		scrollView_Length = viewCount;
		
		cursorLength = btLeft.width*scale*3;
				
		rcLeft = new Rect(sx,
						  sy + btBackSlot.height*scale/2 -btLeft.height*scale/2,
						  btLeft.width*scale,
						  btLeft.height*scale);
		
		 rcRight = new Rect(sx + btBackSlot.width*scale*viewCount + cursorLength,
						  rcLeft.y,
						  btRight.width*scale,
						  btRight.height*scale);
		
		rcBackSlot = new Rect(sx + cursorLength , sy, btBackSlot.width*scale, btBackSlot.height*scale);
		rcFront = new Rect(sx + cursorLength , sy ,	btFront[0].width*scale, btFront[0].height*scale);
		rcRock = new Rect(sx + cursorLength , sy ,	btRock.width*sc2, btRock.height*sc2);
		
		Debug.Log("slideX = " + rcLeft);
		Debug.Log("rcBackSlot = " + rcBackSlot);
		
		// With 100-wide slots, viewCount 3 and selected 4, the offset is 3/2 = 1 and
		// scrollPosition.x is 300, showing slots 3 to 5. For the last slot the offset is fixed at
		// 2: 8 slots, selected 7 gives 500. Selecting slot 0 gives a negative start.
		if(scrollTotal_Length == selected+1)
			scrollPosition.x = rcBackSlot.width*(selected-2);
		else
			scrollPosition.x = rcBackSlot.width*(selected - ((scrollView_Length%2>0)? scrollView_Length/2 : (scrollView_Length/2-1)) );

		
		isShow = true;
	}
	
	
	public virtual void HideFaceSlider()
	{
		isShow = false;

		slots = null;
	}
	
	
	/// <summary>
	/// slideX only times the slide-in and slide-out, because DrawGUI places the strip from its ad
	/// argument.
	/// </summary>
	public virtual void ShowShopSideCharMenu()
	{
		startTime = Time.time;

		isSlideIn = true;
		isSlideOut= false;
		isShow = true;
		
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		
		effectStartTime = 0;
		cursorStartTime = 0;
		scrollStartTime = 0;
		
		
		
		slideX = gi.width;
		
	}
	
	/// <summary>
	/// When DrawGUI sees slideX reach gi.width it clears isShow.
	/// </summary>
	public virtual void HideShopSideCharMenu()
	{
		startTime = Time.time;

		isSlideOut= true;
		slideX = (int)rcLeft.x;
		
	}
	
	
	
	public virtual int GetSelectedSlot  (){	return selected;	}
	
	
	public virtual void  UpdateSub    ()
	{
		if(!isShow || slots == null || slots.Length<1 || isKeyBlock)
			return;
		
		UpdateSlide();
	}
	
	
	public virtual void UpdateSlide()
	{
		// A press only records its x; a drag starts later, once the held pointer is more than 10
		// px away and inside the viewport.
		if (Input.GetMouseButtonDown(0))
		{
			DownPosX = gi.GetMousePos().x;
			isScrollClickButton = true;
		}
        else if (Input.GetMouseButton(0))
        {
        	if(!isScrollDragFlag)
        		if(DownPosX-10 >gi.GetMousePos().x  ||  DownPosX+10<gi.GetMousePos().x)
					if(gi.GetMousePos().x >= cursorPosition.x)
						if(gi.GetMousePos().x < cursorPosition.x+cursorPosition.width)
							if(gi.GetMousePos().y > cursorPosition.y)
								if(gi.GetMousePos().y <= cursorPosition.y+cursorPosition.height)
        	{
        		// With every slot visible there is nothing to scroll, so no drag starts.
        		if(scrollTotal_Length <= scrollView_Length)
        			return;
        		
        		
        		isScrollDragFlag = true;
        		// Rebasing at the drag start keeps the strip from jumping by the 10 px threshold.
        		DownPosX = gi.GetMousePos().x;
        		DownScrollPosX = scrollPosition.x;
        		scrollStartTime = Time.time;
				
			}
		}
        else if(Input.GetMouseButtonUp(0))
        {
        	// Releasing a drag hands over to the inertial move and restarts both its clock and the
        	// snap clock.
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
        
        float rangeStartLine;
        if(isScrollDragFlag)
        {
        	isScrollhalfSlide = false;
        	isScrollClickButton = false;
        	// Dragging left raises the offset: start offset 200 with the pointer 50 px left of the
        	// press gives 250.
        	MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
			
					
			if(gi.GetMousePos().x - DownPosX > -10  && gi.GetMousePos().x - DownPosX < 10)
				isScrollClickButton = true;
		
				// With 100-wide slots, 8 slots and 3 visible, the drag is held between -200 and
				// 700.
				rangeStartLine = -rcBackSlot.width*(scrollView_Length-1);


			if(MoveScrollX < rangeStartLine)
			{
				MoveScrollX = rangeStartLine;
				isScrollOutLine = false;
			}
			else if(MoveScrollX >= rangeStartLine && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if(MoveScrollX > rcBackSlot.width*(scrollTotal_Length-1) )
			{
				MoveScrollX = rcBackSlot.width*(scrollTotal_Length-1);
				isScrollOutLine = false;
			}
			else if(MoveScrollX <= rcBackSlot.width*(scrollTotal_Length-1) && MoveScrollX > ( (scrollTotal_Length-scrollView_Length) * rcBackSlot.width))
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
			
			
        	scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
			
			
        		moveStartTime = Time.time;
        		// moveTime is the drag's duration so far and scales the inertial step.
        		moveTime = moveStartTime - scrollStartTime;
        }
        
        
        if(isScrollMoveSlide)
        {
			// If the drag ended where it began, the method returns here, skipping the snap too,
			// until a later drag changes MoveScrollX.
			if(MoveScrollX == DownScrollPosX)
				return;
				 
        	if(isScrollOutLine)
        		moveRangeX = MoveScrollX - DownScrollPosX;
        	else
        		moveRangeX = MoveScrollX;
			
			// Keeps moveTime*100 at most 100.
			if(moveTime>1.0f)
				moveTime = 0.9f;
			
			// Inside the normal range the first step is the drag distance over moveTime*100: 150
			// px in 0.5 s gives 3 px. Outside it the step starts from MoveScrollX itself.
			float maxDistance = moveRangeX/ ( ((!isScrollOutLine)?1:moveTime) * ((!isScrollOutLine)?1:100) );
        	if(scrollPosition.x > rcBackSlot.width* (scrollTotal_Length-scrollView_Length))
			{
				scrollPosition.x = rcBackSlot.width* (scrollTotal_Length-scrollView_Length);

				if(!isScrollOutLine)
					maxDistance -= scrollPosition.x;
				
				// Lerp from maxDistance to 0 over half a second since release, added each frame,
				// so motion slows to a stop; a zero step ends the move and starts the snap.
				float slideSpeed = Mathf.Lerp(maxDistance, 0, (Time.time - cursorStartTime)*2);

					scrollPosition.x +=  slideSpeed;

				if(slideSpeed == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				float slideSpeed = Mathf.Lerp(maxDistance, 0, (Time.time - cursorStartTime)*2);
        		
        		scrollPosition.x +=  slideSpeed;
				
				if(slideSpeed == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
        }
        
        if(isScrollhalfSlide)
        {
			// Snaps to the nearest slot edge: with 100-wide slots, 260 has remainder 60 and moves
			// up toward 300, while 230 has remainder 30 and moves back toward 200. The remainder
			// is recomputed every frame, so steps shrink near the edge.
			float fractionalNumber =  scrollPosition.x % rcBackSlot.width;
			if(fractionalNumber >= rcBackSlot.width/2)
			{
				float speed = Mathf.Lerp(0, rcBackSlot.width - fractionalNumber, (Time.time - halfStartTime)*0.3f);
				scrollPosition.x +=  speed;
				
				// Ends once the Lerp factor reaches 1, about 3.3 s after halfStartTime here and 2
				// s in the other branch.
				if(speed == rcBackSlot.width - fractionalNumber)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if(fractionalNumber < rcBackSlot.width/2)
			{
				float speed = Mathf.Lerp(0, fractionalNumber, (Time.time - halfStartTime)*0.5f);
				scrollPosition.x -=  speed;

				if(speed == fractionalNumber)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
        }
        
	}
	
	
	
	
	/// <summary>
	/// Draws slots in content coordinates inside a w by h viewport at x, y; slots must already be
	/// set by ShowFaceSlider.
	/// </summary>
	public virtual void DrawScrollFace(float x, float y, float w, float h)
	{
		bool button = true;
		
		cursorPosition = new Rect(x,y,w,h);
	
		// The content is widened to cover a position left of 0 or past the last full page: with
		// 100-wide slots, 8 slots and 3 visible, x = -50 gives left -50, and x = 600 gives width
		// 600 - 500 + 800 = 900.
		float leftPos = scrollPosition.x >= 0? 0 : scrollPosition.x;
		float rightPos = (scrollPosition.x <= rcBackSlot.width* (scrollTotal_Length-scrollView_Length)  ? rcBackSlot.width * (scrollTotal_Length) : scrollPosition.x - (rcBackSlot.width* (scrollTotal_Length-scrollView_Length)) + rcBackSlot.width * (scrollTotal_Length) );
		
		scrollPosition = GUI.BeginScrollView(new Rect(x, y, w, h),	scrollPosition,	new Rect(leftPos, 0, rightPos, rcBackSlot.height),	false,	false);
		
		
		// Only as many slots as there are faces are drawn.
		for(int i=0; i<slots.Length && i< faces.Length;i++)
		{
			// An empty slot reads as character 0, and an index beyond the face count is cut to the
			// last face. Empty or unnamed slots show noneFace and cannot be clicked.
			byte charIdx = slots[i] == null ? (byte)0 : slots[i].originCharIdx;
			if(charIdx >= faces.Length)
				charIdx = (byte) (faces.Length-1);

			Texture2D charFace;
			if(slots[i] == null || slots[i].charName == null)
				charFace = noneFace;
			else
				charFace = faces[charIdx];
				
				GUI.DrawTexture(new Rect( rcBackSlot.width*i , 0, rcBackSlot.width, rcBackSlot.height), charFace); 
				
				// A tap needs a filled slot, input allowed by gi and no drag in between.
				if( GUI.Button(new Rect( rcBackSlot.width*i , 0, rcBackSlot.width, rcBackSlot.height), string.Empty , GUIStyle.none) == button
					&& gi.isInputAvail && slots[i] != null && slots[i].charName != null && isScrollClickButton)
				{
					// Tapping the current selection closes the view and returns at once, so later
					// slots are not drawn that frame.
					if(i == selected)
					{
						GUI.EndScrollView();
						return;
					}
						
					// Slot offset plus viewport x minus scroll gives the slot's screen x.
					btEvent.x = rcBackSlot.width*i + cursorPosition.x - scrollPosition.x;
						
					selected = i;
					sfx.Play(play_sound.SFX_TICK_02);
					
					// Handlers of OnFaceSelected on this GameObject can read the new index through
					// GetSelectedSlot.
					SendMessage("OnFaceSelected", this);
					
					effectBt = ACTIVE_FRONT;
					activeBt = ACTIVE_FRONT;

					selectStartTime = Time.time;
				}
	
				
			// Every slot from index 2 on gets the lock mark centered on it; slots 0 and 1 never
			// do.
			if(i > 1)
				GUI.DrawTexture(new Rect( rcBackSlot.width*i + (rcBackSlot.width - rcRock.width )/2 , (rcBackSlot.height - rcRock.height) /2  , rcRock.width, rcRock.height), btRock);
				
			if(effectBt == ACTIVE_NONE)
				GUI.DrawTexture(new Rect( rcBackSlot.width*selected , 0, rcBackSlot.width, rcBackSlot.height), btFront[0]);
		}
		
		GUI.EndScrollView();
	
	
	}
	
	/// <summary>
	/// ad is the horizontal offset the caller supplies; ap adds a further offset to the strip and
	/// arrows.
	/// </summary>
	public virtual void DrawGUI   (float ad)
	{
		if(!isShow)
			return;
		
		// Lerp from the current slideX with a growing factor: it reaches rcLeft.x half a second
		// after showing, and gi.width a third of a second after hiding.
		if(isSlideIn)
		{
			slideX = (int)Mathf.Lerp(slideX, rcLeft.x, (Time.time - startTime) * 2);
			if(slideX == (int)rcLeft.x)
				isSlideIn = false;
		}
		else if(isSlideOut)
		{
			slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);
			if(slideX ==gi.width)
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		else
		{
			slideX = (int)rcLeft.x;
		}
	
		GUI.skin = scrollSkin;
		
		float fixedSlideX = ad;
		
		DrawScrollFace(fixedSlideX + ap.x + rcBackSlot.x, rcBackSlot.y + ap.y, rcBackSlot.width*scrollView_Length, rcBackSlot.height);
		
		// Arrow pulse: alpha goes from 1 to 0 in half a second, and the cycle restarts after one
		// second when fade reaches 3.9.
		float fade = Mathf.Lerp(1f, 3.9f, (Time.time - effectStartTime)*1);
		float fade_1 = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*2);
	
		int _rcLimitWidth = (int)(rcBackSlot.width * (scrollTotal_Length-scrollView_Length));
		int _ScrollPositionX = (int)scrollPosition.x;
	
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fade_1);
		
			// Left arrow only when scrolled away from 0, right arrow only before the last full
			// page; both drift outward as fade grows.
			if(scrollPosition.x != 0)
				GUI.DrawTexture(new Rect(	fixedSlideX + ap.x + rcLeft.x + rcLeft.width*2 - (rcLeft.width * fade*2 - rcLeft.width)/2,
											rcLeft.y + ap.y,
											rcLeft.width,
											rcLeft.height),  btLeft);

			if(_ScrollPositionX < _rcLimitWidth)
				GUI.DrawTexture(new Rect(	fixedSlideX + ap.x + rcRight.x + (rcRight.width * fade*2 - rcRight.width)/2,
											rcRight.y + ap.y,
											rcRight.width,
											rcRight.height),  btRight);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
	
		
		if(fade == 3.9f)	effectStartTime = Time.time;
		
		if(effectBt == ACTIVE_FRONT)
		{
			// Tap effect grows from 1 to 2 times the slot size around btEvent.x while fading out
			// over an eighth of a second, then clears effectBt.
			float fade2 = Mathf.Lerp(1f, 2f, (Time.time - selectStartTime)*8);
			float fade2_1 = Mathf.Lerp(1f, 0, (Time.time - selectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fade2_1);
			GUI.DrawTexture(new Rect(	fixedSlideX + btEvent.x - (rcFront.width * fade2 - rcFront.width)/2,
										rcFront.y - (rcFront.height * fade2 - rcFront.height)/2,
						 				rcFront.width * fade2, rcFront.height * fade2), btFront[2]);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			
			if(fade2 == 2)
			{
				selectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	
	}
	
	public virtual void Main      (){}
	#endregion
}
