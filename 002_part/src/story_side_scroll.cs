/*
 * An IMGUI picker for story episodes and chapters that slides in from the right, with left and
 * right arrows that step gi.selectedEpisode and a horizontally dragged strip of chapter cards.
 * LoadRes has to run first, because every other method dereferences gi, sfx and the textures it
 * loads. ShowSideMenu resets the state and starts the slide-in. Update reads the arrow taps and
 * then calls UpdateSlide, which turns pointer drags into scrollPosition changes with fling and
 * snap phases. DrawGUI animates the panel and calls DrawScroll, which draws the cards. Tapping an
 * unlocked card sets gi.selectedChapter and sends OnClickedScroll, which messages other components
 * in a timed order.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class story_side_scroll : MonoBehaviour {

	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	private Texture2D effImg;
	private Texture2D[] btBG;
	private Texture2D[] btBall;
	private Texture2D[] btLeftCursor;
	private Texture2D[] btRightCursor;

	private Rect rcBG;
	private Rect rcBG_top;
	private Rect rcBall;
	private Rect rcEff;
	private Rect rcLeft;
	private Rect rcRight;
	private float sc;
	private float startTextTime;

	private bool isShow;
	private bool isKeyBlock;
	private bool isSlideIn;
	private bool isSlideOut;
	private bool isSlidePostion;

	private float effStartTime = -1;
	private int slideX;
	private int slideY;

	/// <summary>
	/// Values for effectBt: ACTIVE_FRONT is 0 and marks a chapter-card tap effect, ACTIVE_CURSOR
	/// marks an arrow tap effect, and ACTIVE_NONE means no effect is running.
	/// </summary>
	public static int ACTIVE_FRONT;
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_CURSOR = 1;
	private int activeBt = ACTIVE_NONE;

	private int effectBt = ACTIVE_NONE;
	private float effectStartTime;
	private Vector2 btEvent = Vector2.zero;

	private GUIStyle stChapter;
	private GUIStyle stTitle;

	private Rect rcBackSlot;
	private Vector2 scrollPosition = Vector2.zero;
	private Rect cursorPosition;
	private float DownPosX;
	private float DownScrollPosX;
	private float moveRangeX;
	private float moveTime;
	private float MoveScrollX;
	private bool isScrollDragFlag;
	private bool isScrollClickButton;
	private bool isScrollMoveSlide;
	private bool isScrollhalfSlide;
	private bool isScrollSelectCharSlide;
	private bool isScrollOutLine;
	/// <summary>
	/// scrollTotal_Length is the number of cards and scrollView_Length is how many cards fit in
	/// view; ShowStorySlider and the arrow handlers overwrite both.
	/// </summary>
	private int scrollTotal_Length = 5;
	private int scrollView_Length = 3;
	private int scrollPage;
	private bool isScroll;
	private int selected = -1;
	private int page;
	private float cursorStartTime;
	private float scrollStartTime;
	private float halfStartTime;
	private float moveStartTime;
	private GUISkin scrollSkin;

	private string txtTitle;
	private UnityScript.Lang.Array txtEpisode;

	/// <summary>
	/// Card and ball rects are sized from the textures' pixel size times gi.GetScale(), while the
	/// arrows use gi.GetResourcesScale(); the right arrow takes its size from the left arrow
	/// texture.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab) {
		
		scrollSkin = Resources.Load("blank_skin", typeof(GUISkin)) as GUISkin;
		
		btBG = new Texture2D[5];
		btBG[0] = ab.Load("Sub_Story_Bg_no", typeof(Texture2D)) as Texture2D;
		btBG[1] = ab.Load("Sub_Story_Bg_pr", typeof(Texture2D)) as Texture2D;
		btBG[2] = ab.Load("Sub_Story_Bg_eff", typeof(Texture2D)) as Texture2D;
		btBG[3] = ab.Load("Sub_Story_Bg_di", typeof(Texture2D)) as Texture2D;
		btBG[4] = ab.Load("Sub_Story_Bg_dia_no", typeof(Texture2D)) as Texture2D;
		
		btBall = new Texture2D[4];
		btBall[0] = ab.Load("Sub_Story_Icon_Ball01", typeof(Texture2D)) as Texture2D;
		btBall[1] = ab.Load("Sub_Story_Icon_Ball02", typeof(Texture2D)) as Texture2D;
		btBall[2] = ab.Load("Sub_Story_Icon_Ball03", typeof(Texture2D)) as Texture2D;
		btBall[3] = ab.Load("Sub_Story_Icon_dia01", typeof(Texture2D)) as Texture2D;
		
		btLeftCursor = new Texture2D[3];
		btLeftCursor[0] = Resources.Load("gui/Btn_Page_Next02_Left_no" , typeof(Texture2D)) as Texture2D;
		btLeftCursor[1] = Resources.Load("gui/Btn_Page_Next02_Left_pr" , typeof(Texture2D)) as Texture2D;
		btLeftCursor[2] = Resources.Load("gui/Btn_Page_Next02_Left_eff" , typeof(Texture2D)) as Texture2D;
		
		btRightCursor = new Texture2D[3];
		btRightCursor[0] = Resources.Load("gui/Btn_Page_Next02_Right_no" , typeof(Texture2D)) as Texture2D;
		btRightCursor[1] = Resources.Load("gui/Btn_Page_Next02_Right_pr" , typeof(Texture2D)) as Texture2D;
		btRightCursor[2] = Resources.Load("gui/Btn_Page_Next02_Right_eff" , typeof(Texture2D)) as Texture2D;
		
		sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		bgm = GameObject.Find("BGM").GetComponent<play_bgm>();
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		sc = gi.GetScale();
		float gsc = gi.GetResourcesScale();
		
		rcBG = new Rect(0, 0, btBG[0].width * sc, btBG[0].height * sc);
		rcBall = new Rect(0, 0, btBall[0].width * sc, btBall[0].height * sc);
		rcLeft = new Rect(gi.width * 0.2f, gi.height * 0.2f, btLeftCursor[0].width * gsc, btLeftCursor[0].height * gsc);
		// Mirrors the left arrow against the right edge; with gi.width 480 and an arrow 60 wide,
		// rcLeft.x is 96 and rcRight.x is 480 − (96 + 60) = 324.
		rcRight = new Rect(gi.width - (gi.width * 0.2f + rcLeft.width), gi.height * 0.2f, btLeftCursor[0].width * gsc, btLeftCursor[0].height * gsc);
		
		font_list fnt = GameObject.Find("GameInfo").GetComponent<font_list>();
		
		stChapter = new GUIStyle();
		stChapter.wordWrap = true;
		stChapter.alignment = TextAnchor.MiddleCenter;
		stChapter.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		// Screens taller than 320 get the larger font.
		stChapter.font = (gi.height > 320) ? fnt.han19 : fnt.han12;
		
		stTitle = new GUIStyle();
		stTitle.alignment = TextAnchor.MiddleCenter;
		stTitle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		stTitle.font = (gi.height > 320) ? fnt.han24 : fnt.han12;
	}

	/// <summary>
	/// Shows a single card at a time, sized like the background texture and placed 0.2 of the
	/// screen height down, and sets scrollPage to the chapter already selected so that the slide-in
	/// can scroll to it.
	/// </summary>
	public virtual void ShowStorySlider () {

		isScroll = true;
		selected = -1;
		scrollTotal_Length = gi.storyChapterCounts[gi.selectedEpisode];
		page = gi.selectedChapter;
		scrollPage = page;
		scrollView_Length = 1;
		rcBackSlot = new Rect(0, rcBG.y + gi.height * 0.2f, btBG[0].width * sc, btBG[0].height * sc);
		scrollPosition.x = rcBackSlot.width * page;
	}

	public virtual void ShowSideMenu () {
		
		ShowStorySlider();
		
		startTextTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isSlidePostion = false;
		
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0;
		
		// Starting slideX at gi.width puts the whole panel off screen to the right; DrawGUI then
		// eases it to rcBG.x.
		slideX = gi.width;
		slideY = (int)(-rcBG_top.height);
		
		isShow = true;
	}

	public virtual void ShowSlideScroll () {
		
		isSlideIn = true;
		isSlideOut = false;
		isScroll = false;
		
		startTextTime = Time.time;
	}

	public virtual void HideSlideScroll () {
		
		isSlideOut = true;
		startTextTime = Time.time;
	}

	/// <summary>
	/// The order is: hide the top bar, wait 0.2 s, slide this panel out, set story state 1, wait
	/// 0.3 s, then start the story teller.
	/// </summary>
	public virtual IEnumerator OnClickedScroll () {
		
		SendMessage("HideTop");
		yield return new WaitForSeconds(0.2f);
		SendMessage("HideSlideScroll");
		
		SendMessage("SetStateStory", 1);
		
		yield return new WaitForSeconds(0.3f);
		
		SendMessage("StartStoryTeller");
	}

	public virtual void Update () {
		
		// Input is ignored until the panel is shown and while it is sliding in or out.
		if(!isShow || isSlideIn || isSlideOut) return;

		Vector3 pos = gi.GetMousePos();
		
		if(Input.GetMouseButtonDown (0)) {
			if(rcLeft.Contains(pos)) {
				// The left arrow steps back only from episode 1 or higher; at episode 0 the early
				// return also skips UpdateSlide for that frame.
				if(gi.selectedEpisode >= 1)
				{
					gi.selectedEpisode = gi.selectedEpisode - 1;
					scrollTotal_Length = gi.storyChapterCounts[gi.selectedEpisode];
				}
				else
					return;
					
				effStartTime = Time.time;
				rcEff = rcLeft;
				effImg = btLeftCursor[2];
				effectBt = ACTIVE_CURSOR;
			
				sfx.Play(play_sound.SFX_TICK_02);
				
				startTextTime = Time.time;
				// Makes DrawGUI ease scrollPosition.x back to 0, so the new episode opens at its
				// first card.
				isSlidePostion = true;
			}
			else if(rcRight.Contains(pos)) {
				// The right arrow steps forward only from episode 0 or 1, so index 2 is the
				// highest that this code can reach.
				if(gi.selectedEpisode <= 1)
				{
					gi.selectedEpisode = gi.selectedEpisode + 1;
					scrollTotal_Length = gi.storyChapterCounts[gi.selectedEpisode];
				}
				else
					return;
				
				effStartTime = Time.time;
				rcEff = rcRight;
				effImg = btRightCursor[2];
				effectBt = ACTIVE_CURSOR;
				
				sfx.Play(play_sound.SFX_TOUCH);
				
				startTextTime = Time.time;
				isSlidePostion = true;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			
		}
		
		UpdateSlide ();
	}

	public virtual void UpdateSlide () {
		
		// A press records its x position. While the button is held, a drag starts only once the
		// raw pointer x is more than 10 units from DownPosX and the pointer lies inside
		// cursorPosition, the strip rect that DrawScroll stored on the previous frame.
		if (Input.GetMouseButtonDown(0)) 
		{
			DownPosX = gi.GetMousePos().x;
			isScrollClickButton = true;
		}
		else if (Input.GetMouseButton(0))
		{
			if (!isScrollDragFlag)
			{
				if (!(DownPosX-10 <= Input.mousePosition.x && DownPosX+10 >= Input.mousePosition.x)
					&& gi.GetMousePos().x >= cursorPosition.x
					&& gi.GetMousePos().x < cursorPosition.x+cursorPosition.width
					&& gi.GetMousePos().y > cursorPosition.y
					&& gi.GetMousePos().y <= cursorPosition.y+cursorPosition.height)
				{
					// No drag starts when all the cards already fit in view.
					if (scrollTotal_Length <= scrollView_Length) { return; }
					
					isScrollDragFlag = true;
					// The start point is re-captured here so the strip follows the pointer from
					// where the drag began, with no jump.
					DownPosX = gi.GetMousePos().x;
					DownScrollPosX = scrollPosition.x;
					scrollStartTime = Time.time;
				}
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (isScrollDragFlag)
			{
				// Releasing after a drag hands over to the fling phase, and both phase timers
				// start now.
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				
				isScrollhalfSlide = false;
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}
		}

		if (isScrollDragFlag)
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// The scroll moves opposite to the pointer; for example, with DownScrollPosX 200 and
			// the pointer going from 100 to 60, the result is 200 − (−40) = 240.
			MoveScrollX = DownScrollPosX-( gi.GetMousePos().x-DownPosX );
			// A movement under 10 units still counts as a tap, so DrawScroll will accept button
			// clicks.
			if (gi.GetMousePos().x-DownPosX > -10 && gi.GetMousePos().x-DownPosX < 10)
			{
				isScrollClickButton = true;
			}
			
			// Clamping with card width 300, 5 cards and 1 in view: values below 0 become 0 and
			// values above 1200 become 1200, both with isScrollOutLine false; values from 0 to
			// 1200 fall through to the final else and set isScrollOutLine true.
			var leftMaxSlide = scrollView_Length-1;
			var rightMaxSlide = 0;
			
			if (MoveScrollX < -(rcBackSlot.width*leftMaxSlide))
			{
				MoveScrollX = -(rcBackSlot.width*leftMaxSlide);
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= -(rcBackSlot.width*leftMaxSlide) && MoveScrollX < 0)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.width*(scrollTotal_Length-1))
			{
				MoveScrollX = rcBackSlot.width*(scrollTotal_Length-1);
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.width*(scrollTotal_Length-1) && MoveScrollX > (scrollTotal_Length-scrollView_Length)*rcBackSlot.width)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
				isScrollOutLine = true;
			
			scrollPosition = new Vector2(MoveScrollX , scrollPosition.y);
			
			moveStartTime = Time.time;
			// moveTime is how long the drag has lasted so far, and it scales the fling.
			moveTime = moveStartTime-scrollStartTime;
		}
		
		if (isScrollMoveSlide)
		{
			// If the drag ended where it started, the method returns, which also skips the snap
			// phase.
			if (MoveScrollX == DownScrollPosX) { return; }
			
			if (isScrollOutLine)
				moveRangeX = MoveScrollX-DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			if (moveTime > 1)
				moveTime = 0.9f;
			// When isScrollOutLine is true, the fling is the drag distance over moveTime·100; for
			// example, 300 units in 0.5 s gives 6 per frame. Otherwise it is the raw MoveScrollX.
			// moveTime is first capped to 0.9.
			float slideRangeX = moveRangeX / ((isScrollOutLine ? moveTime : 1) * (isScrollOutLine ? 100 : 1));
			
			
			// Past the last card's resting position, the scroll is pinned to the end and the
			// offset is eased from there.
			if (scrollPosition.x > rcBackSlot.width*(scrollTotal_Length-scrollView_Length))
			{
				scrollPosition.x = rcBackSlot.width * (scrollTotal_Length-scrollView_Length);
				
				if (!isScrollOutLine)
					slideRangeX -= scrollPosition.x;
				
				// The per-frame step goes from slideRangeX down to 0 over 0.5 s, because the
				// factor reaches 1 at 0.5 s. When the step hits exactly 0, the fling ends and the
				// snap phase begins.
				float tempPosX_2 = Mathf.Lerp(slideRangeX, 0, ( Time.time - cursorStartTime )*2);
				scrollPosition.x = scrollPosition.x+tempPosX_2;
				
				if (tempPosX_2 == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				var tempPosX = Mathf.Lerp(slideRangeX, 0, ( Time.time - cursorStartTime )*2);
				scrollPosition.x = scrollPosition.x+tempPosX;
				
				if (tempPosX == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}

		}
		
		
		if (isScrollhalfSlide)
		{
			// Snaps to a card boundary: a remainder of at least half a card moves forward to the
			// next boundary, a smaller one moves back. With width 300 and x 1000, the remainder is
			// 100, so x moves toward 900.
			float remainderX = scrollPosition.x % rcBackSlot.width;

			if (remainderX >= rcBackSlot.width/2)
			{
				// Each frame moves a growing fraction (0.05 per second) of the remainder, which is
				// recomputed every frame. The phase ends once the step equals the whole remainder,
				// which includes landing on a boundary where the remainder is 0.
				float tempHalfPosX_2 = Mathf.Lerp(0, rcBackSlot.width-remainderX , ( Time.time - halfStartTime )*0.05f);
				scrollPosition.x = scrollPosition.x+tempHalfPosX_2;
				if (tempHalfPosX_2 == rcBackSlot.width-remainderX)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if (remainderX < rcBackSlot.width/2)
			{
				float tempHalfPosX = Mathf.Lerp(0, remainderX , ( Time.time - halfStartTime )*0.05f);
				scrollPosition.x = scrollPosition.x-tempHalfPosX;
				if (tempHalfPosX == remainderX)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}

		}
	}

	/// <summary>
	/// Every GUI call here needs to run during an OnGUI pass.
	/// </summary>
	public virtual void DrawGUI () {
		
		if (!isShow) return;
		
		if(isSlideIn) {
			// The factor grows by 1 each second from a moving start point, so slideX eases in
			// quickly and ends by about 1 s; the int cast lets it match the target exactly.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTextTime) * 1);
			if (isScroll)
			{
				// During the slide-in, the strip also scrolls from 0 to the selected chapter's
				// card within a third of a second, and the slide-in finishes only when both the
				// panel and the strip have arrived.
				scrollPosition.x = Mathf.Lerp(0, (int)(rcBackSlot.width * scrollPage), ( Time.time - startTextTime )*3);
				if(slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width * scrollPage))
					isSlideIn = false;
			}
			else if(slideX == (int)rcBG.x)
				isSlideIn = false;
		}
		else if(isSlideOut) {
			// Slides off to gi.width+10 at twice the speed, finishing within 0.5 s.
			slideX = (int)Mathf.Lerp(slideX, gi.width+10, (Time.time - startTextTime) * 2);
			if(slideX == gi.width+10)
				isSlideOut = false;
		}
		
		if(isSlidePostion) {
			scrollPosition.x = Mathf.Lerp(scrollPosition.x, 0, (Time.time - startTextTime) * 1);
			if(scrollPosition.x == 0)
				isSlidePostion = false;
		}
		
		// The arrows, title and strip are all offset by slideX so they move together.
		GUI.DrawTexture(new Rect(slideX+rcLeft.x, rcLeft.y, rcLeft.width, rcLeft.height), btLeftCursor[0]);
		GUI.DrawTexture(new Rect(slideX+rcRight.x, rcRight.y, rcRight.width, rcRight.height), btRightCursor[0]);
		
		// The title fills the gap between the arrows: gi.width minus twice the right edge of the
		// left arrow.
		GUI.Label(new Rect(slideX+rcLeft.x+rcLeft.width, rcLeft.y, gi.width-(rcLeft.x+rcLeft.width)*2, rcLeft.height), gi.GetEpisodeText(gi.selectedEpisode), stTitle);
		
		GUI.skin = scrollSkin;
		DrawScroll (slideX+0, rcBG.y + gi.height * 0.4f, gi.width, rcBG.height);
		
		// The arrow tap effect grows the image from 1× to 2× about its centre while fading it out
		// over 1/8 s; with width 60 and a at 1.5, x shifts left by 15 and the width becomes 90.
		// The previous GUI alpha is restored afterwards.
		if(effStartTime > 0 && effectBt == ACTIVE_CURSOR) {
			
			var a = Mathf.Lerp(1.0f, 2.0f, (Time.time - effStartTime) * 8);
			var alpha = Mathf.Lerp(1.0f, 0, (Time.time - effStartTime) * 8);
			var tempAlpha = GUI.color.a;
			
			Color temp_color = GUI.color;
			temp_color.a = alpha;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(rcEff.x - (rcEff.width * a - rcEff.width) / 2, rcEff.y - (rcEff.height * a - rcEff.height) / 2, rcEff.width * a, rcEff.height * a), effImg);
			GUI.Label(new Rect(rcLeft.x+rcLeft.width - ((gi.width-(rcLeft.x+rcLeft.width)*2) * a - (gi.width-(rcLeft.x+rcLeft.width)*2)) / 2, rcLeft.y - (rcLeft.height * a - rcLeft.height) / 2, (gi.width-(rcLeft.x+rcLeft.width)*2) * a, rcLeft.height * a), gi.GetEpisodeText(gi.selectedEpisode), stTitle);
			
			temp_color = GUI.color;
			temp_color.a = tempAlpha;
			GUI.color = temp_color;
			
			if(a == 2.0f) {
				effStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}
		
		// The card tap effect uses the same 1/8 s grow and fade at btEvent, but resets the alpha
		// to 1 rather than to a saved value.
		if(effectBt == ACTIVE_FRONT) {
			
			var a2 = Mathf.Lerp(1.0f, 2.0f, (Time.time - effStartTime) * 8);
			var alpha2 = Mathf.Lerp(1.0f, 0, (Time.time - effStartTime) * 8);
			
			Color temp_color = GUI.color;
			temp_color.a = alpha2;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(btEvent.x - (rcBackSlot.width * a2 - rcBackSlot.width) / 2, btEvent.y - (rcBackSlot.height * a2 - rcBackSlot.height) / 2, rcBackSlot.width * a2, rcBackSlot.height * a2), btBG[2]);
			
			temp_color = GUI.color;
			temp_color.a = 1.0f;
			GUI.color = temp_color;
			
			if(a2 == 2.0f) {
				effStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	}

	/// <summary>
	/// Stores cursorPosition for UpdateSlide's hit test. temp_left and temp_right widen the content
	/// rect whenever the scroll sits before 0 or past the end, so BeginScrollView keeps the
	/// overscrolled position. The content is also padded by half the side margin, (gi.width −
	/// rcBG.width)/2, on each side so that cards sit centred.
	/// </summary>
	public virtual void DrawScroll (float x, float y, float w, float h) {
		
		var dg = true;
		int j;
		int i;
		float tempPos;
		
		cursorPosition = new Rect(x, y, w, h);
		
		float temp_left = scrollPosition.x >= 0 ? 0 : scrollPosition.x;
		float temp_right = scrollPosition.x <= (rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) ? rcBackSlot.width * scrollTotal_Length : scrollPosition.x - (rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) + rcBackSlot.width * scrollTotal_Length;
		
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(temp_left - (gi.width-rcBG.width)/2, 0, temp_right + (gi.width-rcBG.width), rcBackSlot.height), false, false);
		for (i = 0; i < scrollTotal_Length; i++)
		{
			// Skips any card whose offset from the scroll is outside (−width·(view+0.5),
			// width·1.5).
			if (scrollPosition.x-rcBackSlot.width*i < -rcBackSlot.width*(scrollView_Length+0.5f) ||
				scrollPosition.x-rcBackSlot.width*i >= rcBackSlot.width*(1+0.5f))
				continue;
			
			// A card is unlocked when its index is at or below the episode's clear flag; locked
			// cards get btBG[3], grey text and no button.
			if(i <= gi.storyClearFlags[gi.selectedEpisode]) {
				
				if(gi.isDiamond[gi.selectedEpisode]) 
				{
					if(selected == i)
					{
						float newAlpha;
						// In diamond episodes, the selected card pulses its alpha between 0.5 and
						// 1, and the alpha is reset to 1 after it is drawn.
						newAlpha = 0.5f + Mathf.PingPong(Time.time, 0.5f);
		            	Color tempColor = GUI.color;
		            	tempColor.a = newAlpha;
		            	GUI.color = tempColor;
					}
					
				
					GUI.DrawTexture(new Rect(rcBackSlot.width*i, 0, rcBackSlot.width, rcBackSlot.height), btBG[4]);
					
					if(selected == i)
					{
						float temp_alpha;
						temp_alpha = 1.0f;
		            	Color temp_Color = GUI.color;
		            	temp_Color.a = temp_alpha;
		            	GUI.color = temp_Color;
					}
				}
				else
					GUI.DrawTexture(new Rect(rcBackSlot.width*i, 0, rcBackSlot.width, rcBackSlot.height), btBG[selected == i ? 1 : 0]);

				// A click counts only if isScrollClickButton is set, meaning a press without a
				// drag. Every return path calls EndScrollView first, which keeps it paired with
				// BeginScrollView.
				if(GUI.Button(new Rect(rcBackSlot.width*i, 0, rcBackSlot.width, rcBackSlot.height), "", GUIStyle.none) == dg && isScrollClickButton) 
				{
					if(i == selected) { GUI.EndScrollView(); return; }
					
					selected = i;
					gi.selectedChapter = i;
					
					effectBt = ACTIVE_FRONT;
					effStartTime = Time.time;
					// Converts the card position from scroll-content coordinates to screen
					// coordinates: margin + card offset + strip x − scroll x.
					btEvent.x = (gi.width-rcBG.width)/2 + rcBackSlot.width*i + cursorPosition.x - scrollPosition.x;
					btEvent.y = cursorPosition.y;
					
					sfx.Play(play_sound.SFX_BUTTON_03);
					
					SendMessage("OnClickedScroll");
					
					GUI.EndScrollView();
					return;
				}
				
				var archive = gi.GetStoryArchive(gi.selectedEpisode, i);
				
				if(archive != game_info.CHAPTER_CLEAR_NONE) {
					for(j = 0; j < archive; j++) {
						
						// Balls are spaced 0.272 of the card width apart starting at 0.13, so the
						// third ball (j = 2) sits at 0.674. Diamond episodes instead draw one
						// diamond icon at a fixed spot, and only for CHAPTER_CLEAR_DIAMOND.
						float temp_mul = 0.13f+0.272f*j;
						tempPos = rcBackSlot.width*temp_mul;
						if(gi.isDiamond[gi.selectedEpisode])
						{
							if(archive == game_info.CHAPTER_CLEAR_DIAMOND)
								GUI.DrawTexture(new Rect(rcBackSlot.width*i + rcBackSlot.width*0.343f, rcBackSlot.height*0.504f, btBall[3].width * sc, btBall[3].height * sc), btBall[3]);
						}
						else
							GUI.DrawTexture(new Rect(rcBackSlot.width*i + tempPos, rcBackSlot.height*0.635f, rcBall.width, rcBall.height), btBall[j]);
					}
				}
				
				// stTitle is shared with the episode title in DrawGUI, so its colour is set to
				// gold for this label and then put back to white.
				stTitle.normal.textColor = new Color(0.85f, 0.65f, 0.3f);
				GUI.Label(new Rect(rcBackSlot.width*i, rcBackSlot.height*0.1f, rcBackSlot.width, rcBackSlot.height*0.2f), (gi.IsLangKr() ? "챕터-" : (gi.IsLangEn() ? "Chapter-" : "チャプター-")) + (i+1), stTitle);
				// Chapter text is looked up at index i + episode·10.
				GUI.Label(new Rect(rcBackSlot.width*i, rcBackSlot.height*0.3f, rcBackSlot.width, rcBackSlot.height*0.2f), gi.GetChapterText(i+(gi.selectedEpisode*10)), stChapter);
				stTitle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
			}
			else // block
			{
				GUI.DrawTexture(new Rect(rcBackSlot.width*i, 0, rcBackSlot.width, rcBackSlot.height), btBG[3]);
				
				stTitle.normal.textColor = new Color(0.3f, 0.3f, 0.3f);
				GUI.Label(new Rect(rcBackSlot.width*i, rcBackSlot.height*0.1f, rcBackSlot.width, rcBackSlot.height*0.2f), (gi.IsLangKr() ? "챕터-" : (gi.IsLangEn() ? "Chapter-" : "チャプター-")) + (i+1), stTitle);
				GUI.Label(new Rect(rcBackSlot.width*i, rcBackSlot.height*0.3f, rcBackSlot.width, rcBackSlot.height*0.2f), gi.GetChapterText(i+(gi.selectedEpisode*10)), stChapter);
				stTitle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
			}
		}
		GUI.EndScrollView();
	}

	public virtual float TextWidth(string text, Font font) {
		// Sets the font on the current GUI.skin's Box style but measures with scrollSkin's Box
		// style; the two are the same only while GUI.skin is scrollSkin, as DrawGUI sets it.
		GUI.skin.GetStyle("Box").font = font;
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
	}

	public virtual void Main()
	{
		
	}
}
