/*
 * Runs a slide-in popup that lists the current user's honor rows, each with three level icons and
 * texts, inside a drag-scrolled view with momentum and snapping to row boundaries. LoadRes must
 * run first: it finds the sound, music and game-info objects and computes every layout rect from
 * texture sizes. ShowHonor then builds the text styles, and HonorSlide makes the panel visible.
 * ExtractHonor raises the row count to at most six. Each frame, Update handles close input and
 * drag tracking, while DrawGUI, which must be called during a GUI pass, animates the slide, draws
 * the panel and rows, and plays the close effect that starts the slide-out; scroll position, drag
 * flags, the selected row and the button state are shared between those two paths.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class gui_honor : MonoBehaviour
{
	/// <summary>
	/// Looked up by object name in LoadRes; every other method assumes LoadRes has already run.
	/// </summary>
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;

	private Texture2D bg;

	private Texture2D btBackSlot;
	private Texture2D[] btSlot;
	private Texture2D btHonorBg;
	private Texture2D[] btClose;
	private Texture2D[] btHelp;

	/// <summary>
	/// All layout rects are computed once in LoadRes; only the width and height of rcHelp and
	/// rcHonor are used, so their zero origin has no effect.
	/// </summary>
	private Rect rcBG;
	private Rect rcBackSlot;
	private Rect rcSlot;
	private Rect rcClose;
	private Rect rcHelp;
	private Rect rcHonor;

	/// <summary>
	/// Time anchors for the Lerp animations; each phase measures elapsed time from its own anchor.
	/// </summary>
	private float cursorStartTime = 0;
	private float scrollStartTime = 0;
	private float scrollStartTime_1 = 0;
	private float halfStartTime = 0;
	private float scale;
	private float sc2;
	private float startTime;
	/// <summary>
	/// Gates both Update and DrawGUI; it is set by HonorSlide and cleared only when the slide-out
	/// reaches the right edge.
	/// </summary>
	private bool isShow = false;
	private bool isSlideIn;
	private bool isSlideOut;
	/// <summary>
	/// Horizontal offset of the whole panel: 0 means in place and gi.width means fully off screen
	/// to the right.
	/// </summary>
	private int slideX;
	/// <summary>
	/// Stops Update, and so all input, once the close button is clicked; HonorSlide or the end of
	/// the slide-out clears it.
	/// </summary>
	private bool isKeyBlock = false;
	private GUIStyle nameSSt;
	private GUIStyle nameSSt_y;
	private GUIStyle nameSt;
	private GUIStyle nameLSt;
	/// <summary>
	/// Vertical scroll offset of the row view. During a drag it can go below 0 or past the last
	/// row, and DrawScrollView stretches the content rect to allow this.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Viewport rect, rewritten by every DrawScrollView call and used by UpdateSlide to decide
	/// whether a drag began inside the list.
	/// </summary>
	private Rect cursorPosition;
	private Vector2 btEvent = Vector2.zero;
	private bool faceClick = false;

	private Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// Screen y of the press or drag start, and the scroll offset at drag start; the drag target is
	/// measured from both.
	/// </summary>
	private float DownPosX, DownScrollPosX;
	private float moveRangeX, moveTime, MoveScrollX;
	private bool isScrollDragFlag, isScrollClickButton, isScrollMoveSlide;
	private bool isScrollhalfSlide, isScrollOutLine;
	/// <summary>
	/// Number of rows visible at once; the viewport height is this many row heights.
	/// </summary>
	private int scrollView_Length = 4;
	/// <summary>
	/// Number of rows drawn, raised step by step by ExtractHonor; scrolling is only allowed when it
	/// exceeds scrollView_Length.
	/// </summary>
	private int ScrollTotal_Length;
	private float effectStartTime;
	
	public GUISkin scrollSkin;
	/// <summary>
	/// Row whose detail view is open, or -1 when no row is open.
	/// </summary>
	private int selected = -1;
	/// <summary>
	/// Row whose detail was just closed, kept so its help-button effect can finish playing.
	/// </summary>
	private int honorEff = -1;
	private bool isExplain = false;
	public static int ACTIVE_HELP = 0;
	public static int ACTIVE_CLOSE = 1;
	public static int ACTIVE_NONE = -1;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;

	private Array TextLists = new Array ();
	private int empty = 42;

	private float x;
	private int startText = 0;
	/// <summary>
	/// Per-index caches used by stringWidh: the built string, and the last loop count that built
	/// it.
	/// </summary>
	private int[] loop = new int[28];
	private string[] StringWidth = new string[28];
	private int idx;
	/// <summary>
	/// Extra horizontal offset added to every element DrawGUI draws.
	/// </summary>
	public float ad;

	/// <summary>
	/// Loads textures from the bundle and from Resources, then derives every rect from texture size
	/// times the scale factors.
	/// </summary>
	public virtual void LoadRes( AssetBundle ab ) {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent( typeof(play_sound) );
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent( typeof(play_bgm) );
		gi = (game_info)GameObject.Find("GameInfo").GetComponent( typeof(game_info) );
		// scale sizes the list pieces and sc2 sizes the popup frame and close button.
		scale = gi.GetScale();
		sc2 = gi.GetResourcesScale();
		
		bg = (Texture2D)Resources.Load ("gui/Popup_Bg02", typeof(Texture2D ));	//init

		btBackSlot = (Texture2D)ab.Load ("Sub_Lobby_List_01", typeof(Texture2D ));
		btSlot = new Texture2D[4];
		btSlot[0] = (Texture2D)ab.Load ("Sub_Lobby_List_02", typeof(Texture2D ));
		btSlot[1] = (Texture2D)ab.Load ("Sub_Lobby_List_03", typeof(Texture2D ));
		
		btClose = new Texture2D[3];
		btClose[0] = (Texture2D)Resources.Load ("gui/Btn_Close_no", typeof(Texture2D ));
		btClose[1] = (Texture2D)Resources.Load ("gui/Btn_Close_pr", typeof(Texture2D ));
		btClose[2] = (Texture2D)Resources.Load ("gui/button_effect", typeof(Texture2D ));
		
		btHelp = new Texture2D[3];
		btHelp[0] = (Texture2D)ab.Load ("Btn_Help_no", typeof(Texture2D ));
		btHelp[1] = (Texture2D)ab.Load ("Btn_Help_pr", typeof(Texture2D ));
		btHelp[2] = (Texture2D)Resources.Load ("gui/button_effect", typeof(Texture2D ));

		btHonorBg = (Texture2D)ab.Load ("honor_bg", typeof(Texture2D ));
		scrollSkin = (GUISkin)Resources.Load("skin_rank", typeof(GUISkin));
		// Width is bg.width*sc2*1.625, centred horizontally, with the top at 10% of screen height.
		// For example, bg width 400, sc2 1 and screen width 1280 give width 650 and x 315.
		rcBG = new Rect((gi.width - bg.width*sc2*1.3f*1.25f)/2, gi.height*0.1f, bg.width*sc2*1.3f*1.25f, bg.height*sc2*1.4f);
		// The height of one row slot also serves as the row pitch for all scroll, clamp and snap
		// arithmetic below.
		rcBackSlot = new Rect(rcBG.x + rcBG.width*0.07f, rcBG.y + rcBG.height*0.23f, (int)(btBackSlot.width*scale*1.43f), (int)(btBackSlot.height*scale * 1.7f));
		// Placed against the right edge of the frame, inset by 1.1 button widths and pushed down
		// by 0.1 of a button height.
		rcClose = new Rect(rcBG.x + rcBG.width - btClose[0].width*sc2 * 1.1f, rcBG.y + btClose[0].height*sc2 * 0.1f, btClose[0].width*sc2, btClose[0].height*sc2);
		rcHelp = new Rect(0, 0, btHelp[0].width*scale*0.7f, btHelp[0].height*scale*0.7f);
		rcHonor = new Rect(0, 0, btHonorBg.width*scale*1.5f, btHonorBg.height*scale*1.5f);
	}

	/// <summary>
	/// Builds the four label styles, choosing larger fonts when the screen is taller than 320, and
	/// resets slide and selection state. isShow stays false here; HonorSlide is what shows the
	/// panel.
	/// </summary>
	public virtual void ShowHonor() {
		font_list font = (font_list)GameObject.Find("GameInfo").GetComponent( typeof(font_list) );
		nameSSt = new GUIStyle();
		nameSSt.wordWrap = true;
		nameSSt.alignment = TextAnchor.UpperLeft;
		nameSSt.normal.textColor = new Color(1, 1, 1);
		nameSSt.font = (gi.height > 320) ? font.han12 : font.han9;
		
		nameSSt_y = new GUIStyle();
		nameSSt_y.wordWrap = true;
		nameSSt_y.alignment = TextAnchor.UpperLeft;
		nameSSt_y.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
		nameSSt_y.font = (gi.height > 320) ? font.han12 : font.han9;
		
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(1, 1, 1);
		nameSt.font = (gi.height > 320) ? font.han19 : font.han12;
		
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.MiddleLeft;
		nameLSt.normal.textColor = new Color(1, 1, 1);
		nameLSt.font = (gi.height > 320) ? font.font30 : font.font24;
		
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = false;
		cursorStartTime = 0;
		scrollStartTime = 0;
		// Start fully off screen to the right, so the slide-in runs from there toward 0.
		slideX = gi.width;
		
		scrollView_Length = 4;
		selected = -1;
		isExplain = false;

	}

	/// <summary>
	/// Finishes only after ExtractHonor has finished.
	/// </summary>
	public virtual IEnumerator OnRecvHonor() {
		yield return StartCoroutine (ExtractHonor());
	}

	/// <summary>
	/// Reads no honor data itself. While gi.userHonor is non-null, it adds one row every 0.025 s up
	/// to six, so rows appear one by one over about 0.15 s. If userHonor turns null partway, the
	/// count stops where it is.
	/// </summary>
	public virtual IEnumerator ExtractHonor() {
		if (gi.userHonor == null) {
			Debug.Log("ExtractRanking null");
			yield break;
		}
		
		ScrollTotal_Length = 0;
		while (gi.userHonor != null && ScrollTotal_Length < 6) {
			ScrollTotal_Length++;
			yield return new WaitForSeconds(0.025f);
		}
	}

	/// <summary>
	/// Starts the slide-out from the in-place position; DrawGUI only runs the slide-out branch once
	/// isSlideIn is false.
	/// </summary>
	public virtual void HideHonorSide() {
		startTime = Time.time;
		isSlideOut = true;
		slideX = 0;
	}

	/// <summary>
	/// Shows the panel, restarts the slide-in from the right, clears the input block and plays the
	/// slide sound.
	/// </summary>
	public virtual void HonorSlide() {
		isShow = true;
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isKeyBlock = false;
		slideX = gi.width;
		sfx.Play(play_sound.SFX_SLIDE_01);
	}
	
	/// <summary>
	/// A new UpdateButton coroutine starts every frame. It ends at once unless a close input
	/// arrives that frame.
	/// </summary>
	public virtual void Update() {
		if (!isShow || isKeyBlock)
			return;
		
		StartCoroutine (UpdateButton());
		UpdateSlide();
	}

	public virtual IEnumerator UpdateButton() {
		
		if (!isShow || !gi.isInputAvail)
			yield break;
		
		// Escape closes through the same steps as the close button but does not set isKeyBlock.
		if (Input.GetKeyDown (KeyCode.Escape) ) {
			
			activeBt = ACTIVE_CLOSE;
			effectBt = ACTIVE_CLOSE;
			effectStartTime = Time.time;
			sfx.Play (play_sound.SFX_TOUCH);

			// The close effect in DrawGUI finishes after 1/8 s and then starts the slide-out; the
			// main mode changes only after this half-second wait.
			yield return new WaitForSeconds (0.5f);
			
			gi.mainMode = game_info.MAINMODE_NONE;
			
			scrollPosition.y = 0;

			yield break;
		}
		
		// GUI-space pointer position, tested against rcClose.
		Vector3 mp = gi.GetMousePos();
		if ((Input.GetMouseButtonDown (0) && rcClose.Contains (mp)) ) {
			
			
			activeBt = ACTIVE_CLOSE;
			effectBt = ACTIVE_CLOSE;
			effectStartTime = Time.time;
			sfx.Play (play_sound.SFX_TOUCH);
			
			isKeyBlock = true;		//OnGUI는 메인스레드에서 돌기에 클릭이벤트가 끝나고 닫는다.미리 막아준다..
			
			yield return new WaitForSeconds (0.5f);
			
			gi.mainMode = game_info.MAINMODE_NONE;
			
			scrollPosition.y = 0;
			
		}
		
	}
	
	
	/// <summary>
	/// Tracks the press, the drag and the release of a vertical drag, then calls slide to move the
	/// content. DownPosX holds a screen y value taken from Input.mousePosition.
	/// </summary>
	public virtual void UpdateSlide() {
		
		//버튼 클릭 및 콘텐츠 정보 스크롤
		//btn click
		if(Input.GetMouseButtonDown(0)) {
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
		}
		//content info move
		else if(Input.GetMouseButton(0)) {
			// A drag starts only when the pointer has moved more than 10 px up or down from the
			// press point and lies inside the viewport. For example, a press at 500 starts a drag
			// below 490 or above 510.
			if(!isScrollDragFlag && ((DownPosX -10 > Input.mousePosition.y) || !(DownPosX + 10 >= Input.mousePosition.y)) && (gi.GetMousePos().x >= cursorPosition.x) && (gi.GetMousePos().x < cursorPosition.x + cursorPosition.width) && (gi.GetMousePos().y > cursorPosition.y) && (gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)) {
				// No drag is possible when every row fits, for example 4 rows in a 4-row view;
				// with 6 rows it proceeds.
				if(ScrollTotal_Length <= scrollView_Length) {
					return;
				}
				isScrollDragFlag = true;
				// Re-anchor at the point where the drag actually began, so the first 10 px of
				// movement do not cause a jump.
				DownPosX = Input.mousePosition.y;
				DownScrollPosX = scrollPosition.y;
				scrollStartTime = Time.time;
			}
		}
		//content postion setting
		else if(Input.GetMouseButtonUp(0) && isScrollDragFlag) {
			isScrollDragFlag = false;
			isScrollClickButton = false;
			
			// On release after a drag, hand over to the momentum phase, then to the snap phase,
			// and restart both of their timers.
			isScrollMoveSlide = true;
			isScrollhalfSlide = false;
			
			cursorStartTime = Time.time;
			halfStartTime = Time.time;
		}
		
		slide();
				
	}
	
	/// <summary>
	/// Runs up to three phases each frame: follow the drag, apply decaying momentum after release,
	/// and ease to the nearest row boundary.
	/// </summary>
	public virtual void slide() {
		
		//content positin setting
		if(isScrollDragFlag) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// Input.mousePosition y grows upward, so dragging up raises the offset. For example,
			// start offset 0, press at 500, pointer now at 560 gives 60.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
			
			// With 4 visible rows, a is 3, so the lowest allowed value is -3 row heights.
			float a = scrollView_Length - 1;
			float b = 0;
			
			//content click min
			if(MoveScrollX < -(rcBackSlot.height * a)) {
				MoveScrollX = -(rcBackSlot.height * a);
				isScrollOutLine = false;
			}
			//content click low normal
			else if(MoveScrollX >= -(rcBackSlot.height * a) && MoveScrollX < 0) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			//content click max
			else if(MoveScrollX > rcBackSlot.height * (ScrollTotal_Length - 1)) {
				MoveScrollX = rcBackSlot.height * (ScrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			//content click normal
			else if(MoveScrollX <= rcBackSlot.height * (ScrollTotal_Length - 1) && MoveScrollX > (ScrollTotal_Length - scrollView_Length) * rcBackSlot.height) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			//content click high
			else {
				isScrollOutLine = true;
			}
			
			
			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);
			
			// Records how long the drag has lasted; the momentum speed divides by this.
			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		
		//content slide move
		if(isScrollMoveSlide) {
			// No net movement means no momentum. The early return also skips the snap phase for
			// this frame.
			if (MoveScrollX == DownScrollPosX) {
				return;
			}
			
			//content slide range
			if(isScrollOutLine)	moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;
			
			// Durations over one second are capped at 0.9.
			if(moveTime > 1f) moveTime = 0.9f;
			// In range, this is displacement / (time*100). For example, 150 px over 0.5 s gives a
			// step of 3. Out of range, the step equals moveRangeX itself.
			float pas = moveRangeX / ((isScrollOutLine?moveTime:1f) * (isScrollOutLine?100:1f));
			
			// Past the bottom limit, (total - visible) row heights, the offset is pinned to the
			// limit. When the target was outside the normal range, the limit is also taken off the
			// step.
			if(scrollPosition.y > rcBackSlot.height * (ScrollTotal_Length - scrollView_Length)) {
				scrollPosition.y = rcBackSlot.height * (ScrollTotal_Length - scrollView_Length);
				
				if(!isScrollOutLine) pas -= scrollPosition.y;
				// The step decays linearly from pas to 0 over 0.5 s after release. Reaching
				// exactly 0 ends momentum and starts the snap.
				float ls = Mathf.Lerp(pas, 0, (Time.time - cursorStartTime) * 2);
                scrollPosition.y = scrollPosition.y + ls;
				if(ls == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
			else {
				// Same decay for every other offset, including negative ones.
				float ls = Mathf.Lerp(pas, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + ls;
				if(ls == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
				
			}
		}
		
		//content half slide
		if(isScrollhalfSlide) {
			// Offset within the current row. For a negative offset the C# remainder is zero or
			// negative, so the Down branch is taken.
			float val = scrollPosition.y % rcBackSlot.height;

			// Row height 100 and offset 270 give val 70, which is at least 50, so the view eases
			// up by a fraction of the remaining 30. The fraction grows with time and reaches the
			// whole distance after about 3.3 s.
			if(val >= rcBackSlot.height / 2) {//Up
				float ms = Mathf.Lerp(0, rcBackSlot.height - val, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y + ms;
				if(ms == rcBackSlot.height - val) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
				
			}
			else if(val < rcBackSlot.height / 2) {//Down

				// Offset 230 gives val 30, which is under 50, so the view eases down toward 200.
				// The phase ends when the step equals the remaining distance.
				float ms = Mathf.Lerp(0, val, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y - ms;
				if(ms == val) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			
		}


	}

		
	/// <summary>
	/// Makes GUI calls, so it must run inside an OnGUI pass. It also advances the slide animation,
	/// so the slide only moves while this is being called.
	/// </summary>
	public virtual void DrawGUI() {
		if (!isShow)
			return;
		
		if (isSlideIn) {
			// Lerps from the current value, so the motion eases. The truncation to int lets it hit
			// 0 exactly, at the latest 2 s after start.
			slideX = (int)Mathf.Lerp(slideX, 0, (Time.time - startTime) * 0.5f);
			if(slideX == UnityBuiltins.parseInt(0))
				isSlideIn = false;
		}
		else if (isSlideOut) {
			// Slides toward gi.width and arrives within 1 s. Arriving hides the panel and resets
			// the selection and input block.
			slideX = (int)Mathf.Lerp(slideX, UnityBuiltins.parseInt(gi.width), (Time.time - startTime) * 1);
			if(slideX == UnityBuiltins.parseInt(gi.width)) {
				isSlideOut = false;
				isShow = false;
				
				isExplain = false;
				selected = -1;
				isKeyBlock = false;
			}
		}
		else slideX = 0;

		// Background, shifted by the public offset and the slide offset.
		GUI.DrawTexture (new Rect (ad + slideX + rcBG.x, rcBG.y, rcBG.width, rcBG.height), bg);//배경

		float uiMove = ad + slideX;
		// Pressed texture while the close button is active.
		int idx = (activeBt != ACTIVE_CLOSE) ? 0 : 1;
		GUI.DrawTexture (new Rect (uiMove + rcClose.x, rcClose.y, rcClose.width, rcClose.height), btClose[idx]);

		GUIContent tLabel = new GUIContent ("FEATS");
		Vector2 tLen = nameLSt.CalcSize (tLabel);
		GUI.Label (new Rect (uiMove + rcBG.x + rcBG.width * 0.05f, rcClose.y, tLen.x, rcClose.height), tLabel, nameLSt);

		// Also required by TextWidth, which relies on GUI.skin being this skin.
		GUI.skin = scrollSkin;
		
		// The viewport is one row wide and scrollView_Length rows high.
		DrawScrollView (uiMove + rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height*scrollView_Length);
		
		if (effectBt == ACTIVE_CLOSE) {
			// Over 1/8 s the effect grows from 1x to 3x and fades out, centred on rcClose. Lerp
			// clamps at t = 1, so size reaches exactly 3 and the check below fires.
			float size = Mathf.Lerp(1.0f, 3.0f, (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime)*8);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture(new Rect(rcClose.x - (rcClose.width*size-rcClose.width)/2,rcClose.y - (rcClose.height*size-rcClose.height)/2,rcClose.width*size,rcClose.height*size), btClose[2]);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			
			// When the effect ends, the button state is cleared and the slide-out starts.
			if(size == 3) {
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				effectBt = ACTIVE_NONE;
				
				isSlideOut = true;
				startTime = Time.time;
			}
		}
	}

	/// <summary>
	/// Stores the viewport for UpdateSlide, then widens the content rect so offsets outside the
	/// normal range stay where slide put them.
	/// </summary>
	public virtual void DrawScrollView(float x, float y, float w, float h) {
		bool dp = true;
		
		cursorPosition = new Rect(x, y, w, h);

		
		// Above the top, the content rect starts at the negative offset. For example, an offset of
		// -40 gives a content top of -40.
		float h1 = scrollPosition.y >= 0? 0 : scrollPosition.y;
		// Past the bottom limit, the extra is added to the height. Row height 100, 6 rows, 4
		// visible: the limit is 200, so an offset of 260 gives 60 + 600 = 660.
		float h2 = scrollPosition.y <= rcBackSlot.height * (ScrollTotal_Length - scrollView_Length) ? 
			rcBackSlot.height * ScrollTotal_Length : 
			scrollPosition.y - rcBackSlot.height * (ScrollTotal_Length - scrollView_Length) + 
				rcBackSlot.height * ScrollTotal_Length;
		
		// BeginScrollView may change the position, so the result is written back.
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, h1, rcBackSlot.width, h2));

		for (int i=0; i<ScrollTotal_Length;i++) {
			// Pressed help texture only for the selected row while the help button is active.
			int idx = (activeBt == ACTIVE_HELP && selected == i) ? 1 : 0;
			
			GUI.DrawTexture((new Rect(rcBackSlot.width*0.9f + 0, rcBackSlot.height*i + rcBackSlot.height*0.2f, rcHelp.width, rcHelp.height)), btHelp[idx]);
			
			
			// An invisible button over the right 20% of the row, compared with dp, which is true.
			if(GUI.Button((new Rect(rcBackSlot.width*0.8f, rcBackSlot.height*i, rcBackSlot.width*0.2f, rcBackSlot.height)), string.Empty, GUIStyle.none) == dp) {
				activeBt = ACTIVE_HELP;
				effectBt = ACTIVE_HELP;
				effectStartTime = Time.time;
				
				
				// The first click opens the row; a click on another row switches to it. Clicking
				// the open row closes it and records it in honorEff so its effect still plays.
				if(selected != i) selected = i;
				else {
					honorEff = i;
					selected = -1;
				}
			}
			
			// The y position uses honorEff when this row is not the selected one, which covers the
			// row just closed.
			if (effectBt == ACTIVE_HELP) {
				if (selected == i || honorEff == i) {
					float size = Mathf.Lerp (1f, 3f, (Time.time - effectStartTime) * 8);
					float alpha = Mathf.Lerp (1f, 0f, (Time.time - effectStartTime) * 8);
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.DrawTexture (new Rect (rcBackSlot.width * 0.9f - (rcHelp.width * size - rcHelp.width) / 2,
					                          rcBackSlot.height * ((selected != i) ? honorEff : selected) + rcBackSlot.height * 0.2f - (rcHelp.height * size - rcHelp.height) / 2,
					                          rcHelp.width * size, rcHelp.height * size), btHelp [2]);
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
					
					// After 1/8 s the effect and button state are cleared.
					if (size == 3) {
						effectStartTime = -1;
						activeBt = ACTIVE_NONE;
						effectBt = ACTIVE_NONE;
						honorEff = -1;
					}
				}
			}

			DrawHonorView(rcBackSlot.height, i);
		}
		
		GUI.EndScrollView();
	}

	/// <summary>
	/// Draws one icon per level, with j = 0..2 mapping to levels 3..1. Only the icon matching
	/// gi.curUser.honors[i] is at full alpha, for example honors[i] = 2 lights j = 1. It is dimmed
	/// to 0.2 when the row is open so the detail text stands out. honors must hold at least
	/// ScrollTotal_Length entries.
	/// </summary>
	public virtual void DrawHonorView(float height, int i) {
		for (int j=0; j<3; j++) {
			int idx = 3 - j;
			if (gi.curUser.honors[i] == idx) {
				if (selected == i) {
					float alpha = 0.2f;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				}
				// Icons are spaced 1.1 icon widths apart, 10% below the row top.
				GUI.DrawTexture(new Rect(rcHonor.width * j * 1.1f, height*i + rcBackSlot.height*0.1f, rcHonor.width, rcHonor.height),
							    gi.GetHonorIcon (i, idx));
				if (selected == i) {
					float alpha = 1f;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				}
			} else {
				float alpha = 0.2f;
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.DrawTexture (new Rect (rcHonor.width * j * 1.1f, height * i + rcBackSlot.height * 0.1f, rcHonor.width, rcHonor.height),
				                           gi.GetHonorIcon (i, idx));
				alpha = 1f;
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			}
		}
		DrawHonorText (height, i);

	}

	/// <summary>
	/// Replaces the list reference that stringWidh reads from.
	/// </summary>
	public virtual void honorTextList(Array list) {
		TextLists = list;
	}
	/// <summary>
	/// Text keys are 10*i plus an offset. A closed row shows its title at 10*i and subtitle at
	/// 10*i+1. An open row shows a header at 10*i+2 and, for each level column j, texts at
	/// 10*i+3+2j and 10*i+4+2j. For example, row 2 uses 22, then 23/24, 25/26 and 27/28.
	/// </summary>
	public virtual void DrawHonorText(float height, int i) {
		x = rcBackSlot.width*0;
		if (selected != i) { 
			// On non-Korean small screens, the rows right above and below the open row are drawn
			// at 0.3 alpha; alpha is restored after the two labels.
			if (!gi.IsLangKr () && gi.height <= 320) { 
				if (selected != -1) { 
					if (i == selected - 1 || i == selected + 1) { 
						float alpha = 0.3f; 
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha); 
					} 
				}
				GUI.Label (new Rect(rcBackSlot.width*0.4f, height*i + rcBackSlot.height*0.2f, rcBackSlot.width, rcBackSlot.height), 
				           string.Empty + gi.GetHonorText (10 * i), nameSt);
				// The colour is set again each time because the detail branch changes the same
				// shared style.
				nameSSt_y.normal.textColor = new Color (1, 0.75f, 0);
				GUI.Label (new Rect (rcBackSlot.width*0.4f, height*i+rcBackSlot.height*0.55f, rcBackSlot.width*0.5f, rcBackSlot.height), 
				           string.Empty + gi.GetHonorText (10 * i + 1), nameSSt_y);
				if (selected != -1) { 
					if (i == selected - 1 || i == selected + 1) { 
						float alpha = 1f; 
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha); 
					} 
				} 
			} else { 
				GUI.Label (new Rect(rcBackSlot.width*0.4f, height*i + rcBackSlot.height*0.2f, rcBackSlot.width, rcBackSlot.height), 
				           string.Empty + gi.GetHonorText (10 * i), nameSt);
				nameSSt_y.normal.textColor = new Color (1, 0.75f, 0);
				GUI.Label (new Rect (rcBackSlot.width*0.4f, height*i+rcBackSlot.height*0.55f, rcBackSlot.width*0.5f, rcBackSlot.height), 
				           string.Empty + gi.GetHonorText (10 * i + 1), nameSSt_y);
			} 
		} else { 
			// Branches for rows 0 to 6 share one layout. Row 1 has narrower labels on non-Korean
			// small screens, row 5 lifts a long header by 8%, and row 6 leaves out the extra 2%
			// lift. An open row above 6 draws no text.
			if (i == 0) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2);
				int a = 0, b = 0;
				// A header wider than 60% of the row is lifted by a, and the icon line moves down
				// by b - a. At row height 100 that is 5 up and 15 down, so the icons sit at 55.
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					a = (int)(rcBackSlot.height * 0.05f);
					b = (int)(rcBackSlot.height * 0.2f);
				} else {
					a = 0;
					b = 0;
				}

				// Header y is the row top plus 15% of the row height, minus a, minus 2%.
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - (a + rcBackSlot.height * 0.02f), rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y);

				// Three columns, 30% of the row width apart, each with a half-size icon and two
				// labels beside it.
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
				} 
			} else if (i == 1) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2);
				int a = 0, b = 0;
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					a = (int)(rcBackSlot.height * 0.05f);
					b = (int)(rcBackSlot.height * 0.2f);
				} else {
					a = 0;
					b = 0;
				}
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - (a + rcBackSlot.height * 0.02f), rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y);
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					// Narrower wrap widths here, with the second line at 85% of the row height
					// instead of 65%.
					if (!gi.IsLangKr () && gi.height <= 320) {
						GUI.Label (new Rect (x + rcBackSlot.width * 0.045f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width * 0.25f, rcBackSlot.height), 
						           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
						GUI.Label (new Rect (x + rcBackSlot.width * 0.045f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.85f + b - a, rcBackSlot.width * 0.3f, rcBackSlot.height), 
						           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
					} else { 
						GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
						           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
						GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
						           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
					}
				}
			} else if (i == 2) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2);
				int a = 0, b = 0; 
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					a = (int)(rcBackSlot.height * 0.05f); 
					b = (int)(rcBackSlot.height * 0.2f); 
				} else { 
					a = 0; 
					b = 0; 
				} 
				
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - (a + rcBackSlot.height * 0.02f), rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y); 
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
				} 
			} else if (i == 3) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2); 
				int a = 0, b = 0; 
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					a = (int)(rcBackSlot.height * 0.05f); 
					b = (int)(rcBackSlot.height * 0.2f); 
				} else { 
					a = 0; 
					b = 0; 
				} 
				
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - (a + rcBackSlot.height * 0.02f), rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y); 
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
				} 
			} else if (i == 4) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2); 
				int a = 0, b = 0; 
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					a = (int)(rcBackSlot.height * 0.05f); 
					b = (int)(rcBackSlot.height * 0.2f); 
				} else { 
					a = 0; 
					b = 0; 
				} 
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - (a + rcBackSlot.height * 0.02f), rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y);
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
				} 
			} else if (i == 5) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2);
				int a = 0, b = 0; 
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					// This row lifts a long header by 8% instead of 5%, so the icons move down by
					// 12% instead of 15%.
					a = (int)(rcBackSlot.height * 0.08f); 
					b = (int)(rcBackSlot.height * 0.2f); 
				} else { 
					a = 0; 
					b = 0; 
				} 
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - (a + rcBackSlot.height * 0.02f), rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y);
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
				} 
			} else if (i == 6) {
				nameSSt_y.normal.textColor = new Color (0.2f, 1, 0);
				string txt = string.Empty + gi.GetHonorText (10 * i + 2); 
				int a = 0, b = 0; 
				if (TextWidth (txt, nameSSt_y.font) > rcBackSlot.width * 0.6f) {
					a = (int)(rcBackSlot.height * 0.05f); 
					b = (int)(rcBackSlot.height * 0.2f); 
				} else { 
					a = 0; 
					b = 0; 
				} 
				// Unlike the other rows, the header is not lifted the extra 2%.
				GUI.Label (new Rect (rcBackSlot.width * 0.1f, height * i + rcBackSlot.height * 0.15f - a, rcBackSlot.width * 0.7f, rcBackSlot.height),
				           txt, nameSSt_y);
				for (int j = 0; j < 3; j++) {
					GUI.DrawTexture (new Rect (x + rcBackSlot.width * 0.3f * j, height * i + (rcBackSlot.height * 0.4f + b - a), rcHonor.width * 0.5f, rcHonor.height * 0.5f), 
					                 gi.GetHonorIcon (i, 3 - j));
					nameSSt_y.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.4f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 3 + j * 2), nameSSt_y);
					GUI.Label (new Rect (x + rcBackSlot.width * 0.05f + rcBackSlot.width * 0.3f * j, height * i + rcBackSlot.height * 0.65f + b - a, rcBackSlot.width, rcBackSlot.height), 
					           string.Empty + gi.GetHonorText (10 * i + 4 + j * 2), nameSSt_y);
				}
			}
		}
	}
	/// <summary>
	/// Appends TextLists[emptyNum] idx/k times to the cache slot, where k is 4 on screens taller
	/// than 320 and 3 otherwise. With idx 9 and k 3 it appends 3 times and stores 2, so a later
	/// call with the same idx returns the cached string. index must be below 28.
	/// </summary>
	public virtual string stringWidh(int index, int idx, int emptyNum) {
		if (loop [index] != (idx / ((gi.height > 320)? 4 : 3)) - 1) {
			for (int i = 0; i < idx / ((gi.height > 320)? 4 : 3); i++) {
				StringWidth [index] += TextLists [emptyNum];
				loop [index] = i;
			}
		}
		return StringWidth[index];
	}

	/// <summary>
	/// Sets the font on the current skin's Box style but measures with scrollSkin's Box style.
	/// These are the same style only after DrawGUI has set GUI.skin to scrollSkin.
	/// </summary>
	public virtual float TextWidth(string text, Font font) {
		GUI.skin.GetStyle ("Box").font = font;
		return scrollSkin.GetStyle("Box").CalcSize (new GUIContent( text )).x;
	}
}
