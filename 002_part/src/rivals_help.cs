/*
 * Shows a two-page rival help screen with Unity's immediate-mode GUI. A header bar with title and
 * back button slides down from above while a horizontally scrollable strip of pages slides in from
 * the right. LoadRes loads textures and lays out rectangles, and ShowHelp fetches the sound and
 * font components, builds the styles and primes the animation. Only after that may RivalHelpSlide
 * or IsShowHelp(true) show the screen, because sfx and the styles stay null until ShowHelp runs.
 * Each frame Update handles the back key or button and drag scrolling, while DrawGUI animates and
 * draws; DrawScroll records the scroll rectangle that the next Update uses for drag hit-testing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class rivals_help : MonoBehaviour
{
	private game_info gi;

	private play_sound sfx;

	private play_bgm bgm;

	private Texture2D btBG;

	private Texture2D btBG_top;

	private Texture2D btTitle;

	private Texture2D[] btBack;

	private Texture2D btPage_0;

	private Texture2D[] btIcon;

	private Rect rcBG;

	private Rect rcBG_top;

	private Rect rcTitle;

	private Rect rcBack;

	private Rect rcPage0;

	private Rect rcIcon;

	private float scale;

	private float startTextTime;

	private bool isShow;

	private bool isKeyBlock;

	private bool isSlideIn;

	private bool isSlideOut;

	private int slideX;

	private int slideY;

	public static int ACTIVE_HELP;

	public static int ACTIVE_NONE = -1;

	public static int ACTIVE_BACK = 1;

	/// <summary>
	/// activeBt picks the pressed back texture and effectBt runs the expanding glow; a back press
	/// sets both together and the end of the glow clears both together.
	/// </summary>
	private int activeBt;

	private int effectBt;

	private float effectStartTime;

	private GUIStyle nameSt;

	private GUIStyle nameSt_y;

	private GUIStyle nameLSt;

	/// <summary>
	/// Size of one help page; its width is the unit of every scroll position, so page n starts at x
	/// = width * n inside the scroll view.
	/// </summary>
	private Rect rcBackSlot;

	private Vector2 scrollPosition = Vector2.zero;

	/// <summary>
	/// Screen rectangle of the scroll view, written by DrawScroll on each draw and read by
	/// UpdateSlide to decide whether a drag began over the pages.
	/// </summary>
	private Rect cursorPosition;

	/// <summary>
	/// DownPosX and DownScrollPosX are the pointer x and scroll x captured when a drag starts; the
	/// drag offset is measured from them.
	/// </summary>
	private float DownPosX;

	private float DownScrollPosX;

	private float moveRangeX;

	private float moveTime;

	private float MoveScrollX;

	/// <summary>
	/// Scrolling runs in three phases: isScrollDragFlag while the pointer is held,
	/// isScrollMoveSlide for release momentum, then isScrollhalfSlide to snap to a page edge.
	/// </summary>
	private bool isScrollDragFlag;

	private bool isScrollClickButton;

	private bool isScrollMoveSlide;

	private bool isScrollhalfSlide;

	private bool isScrollSelectCharSlide;

	/// <summary>
	/// True when the last drag position needed no clamping; only then does a release carry
	/// momentum.
	/// </summary>
	private bool isScrollOutLine;

	/// <summary>
	/// Page count and visible page count; LoadRes overwrites both through ShowHelpSlider.
	/// </summary>
	private int scrollTotal_Length = 5;

	private int scrollView_Length = 3;

	private int scrollPage;

	private float cursorStartTime;

	private float scrollStartTime;

	private float halfStartTime;

	private float moveStartTime;

	private GUISkin scrollSkin;

	private UnityScript.Lang.Array TextLists = new UnityScript.Lang.Array();

	private assetbundle_manager abm;

	private float x;

	/// <summary>
	/// Per-slot caches for stringWidh: w holds the built string and loop the last loop index, so
	/// index must be 0 to 9.
	/// </summary>
	private int[] loop = new int[10];

	private string[] w = new string[10];

	/// <summary>
	/// Starts with no button pressed and no glow running.
	/// </summary>
	public rivals_help()
	{
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
	}

	/// <summary>
	/// Loads the textures, then derives every rectangle from screen size and gi's scale. For
	/// example, an 800×480 screen gives a top bar 800 wide and 62.4 high at y 4.8, with the back
	/// button at x 720.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab)
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		btBG_top = (Texture2D)ab.Load("Main_Menu_Bg", typeof(Texture2D));
		btIcon = new Texture2D[8];
		btIcon[0] = (Texture2D)ab.Load("rival_import_btn_01_no", typeof(Texture2D));
		btIcon[1] = (Texture2D)ab.Load("rival_import_btn_02_no", typeof(Texture2D));
		btIcon[2] = (Texture2D)ab.Load("rival_import_btn_03_no", typeof(Texture2D));
		btIcon[3] = (Texture2D)ab.Load("rival_challenge_no", typeof(Texture2D));
		btIcon[4] = (Texture2D)ab.Load("rival_accept_no", typeof(Texture2D));
		btIcon[5] = (Texture2D)ab.Load("rival_wait", typeof(Texture2D));
		btIcon[6] = (Texture2D)ab.Load("rival_win", typeof(Texture2D));
		btIcon[7] = (Texture2D)ab.Load("rival_lose", typeof(Texture2D));
		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		btBG = (Texture2D)Resources.Load("gui/Sub_Help_Bg", typeof(Texture2D));
		btTitle = (Texture2D)Resources.Load("gui/Sub_Title_Help", typeof(Texture2D));
		btBack = new Texture2D[3];
		btBack[0] = (Texture2D)Resources.Load("gui/Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D)Resources.Load("gui/Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D)Resources.Load("gui/Btn_Back_eff", typeof(Texture2D));
		scale = gi.GetScale();
		rcBG = new Rect((float)Screen.width * 0f, (float)Screen.height * 0.18f, (float)btBG.width * scale, (float)btBG.height * scale);
		rcBG_top = new Rect(0f, (float)Screen.height * 0.01f, Screen.width, (float)Screen.height * 0.13f);
		rcTitle = new Rect(rcBG_top.x + rcBG_top.width * 0.01f, rcBG_top.y + rcBG_top.height * 0.2f, (float)btTitle.width * scale, (float)btTitle.height * scale);
		rcBack = new Rect((float)Screen.width * 0.9f, rcBG_top.y + rcBG_top.height * 0.05f, (float)btBack[0].width * scale, (float)btBack[0].height * scale);
		rcIcon = new Rect(0f, 0f, (float)btIcon[0].width * scale, (float)btIcon[0].height * scale);
		// The arguments land in different parameters: total 2, view count 1 (scrollPage), page 0.
		// The strip therefore has two pages, one visible, and opens on the first page at (20, 40).
		scrollTotal_Length = 2;
		scrollPage = 1;
		ShowHelpSlider(20, 40, scrollTotal_Length, scrollPage, 0);
	}

	/// <summary>
	/// Sets the page counts and page size and jumps the scroll straight to the given page; a
	/// 600-wide page and page 1 give scroll x 600.
	/// </summary>
	public virtual void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page)
	{
		scrollTotal_Length = total;
		scrollView_Length = viewCount;
		scrollPage = page;
		rcBackSlot = new Rect(sx, sy, (float)btBG.width * scale, (float)btBG.height * scale);
		scrollPosition.x = rcBackSlot.width * (float)scrollPage;
	}

	/// <summary>
	/// Makes the screen visible and restarts the slide-in, which DrawGUI animates toward the given
	/// page.
	/// </summary>
	public virtual void RivalHelpSlide(int page)
	{
		isShow = true;
		startTextTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		scrollPage = page;
	}

	/// <summary>
	/// Builds white and gold wrapped body styles and a red heading style, using smaller fonts on
	/// screens 320 px tall or less. The screen is left hidden but primed, with the header
	/// off-screen above and the pages at the right edge, so showing it animates in.
	/// </summary>
	public virtual void ShowHelp()
	{
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		font_list font_list2 = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		nameSt = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(1f, 1f, 1f);
		nameSt.font = ((Screen.height <= 320) ? font_list2.han9 : font_list2.han12);
		nameSt_y = new GUIStyle();
		nameSt_y.wordWrap = true;
		nameSt_y.alignment = TextAnchor.UpperLeft;
		nameSt_y.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
		nameSt_y.font = ((Screen.height <= 320) ? font_list2.han9 : font_list2.han12);
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.UpperLeft;
		nameLSt.normal.textColor = new Color(1f, 0f, 0f);
		nameLSt.font = ((Screen.height <= 320) ? font_list2.han12 : font_list2.han19);
		startTextTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = false;
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0f;
		slideX = Screen.width;
		slideY = (int)(0f - rcBG_top.height);
	}

	public virtual void helpTextList(UnityScript.Lang.Array list)
	{
		TextLists = list;
	}

	public virtual void IsShowHelp(bool boo)
	{
		isShow = boo;
	}

	/// <summary>
	/// Lets the press effect show for 0.1 s, then starts DrawGUI's slide-out. At 0.3 s and 0.7 s it
	/// messages other components on this GameObject to show the rival top menu, then its slide and
	/// friend list update. The slide-out takes up to a second, so the menu appears while the help
	/// is still leaving.
	/// </summary>
	public virtual IEnumerator OnClickedRival()
	{
		yield return new WaitForSeconds(0.1f);
		isSlideOut = true;
		startTextTime = Time.time;
		yield return new WaitForSeconds(0.2f);
		SendMessage("ShowRivalTopMenu");
		yield return new WaitForSeconds(0.4f);
		SendMessage("ShowRivalSlide");
		SendMessage("SetFriendsListUpdate");
	}

	public virtual void Update()
	{
		// Input is ignored during both slide animations, so a back press cannot retrigger while
		// sliding out.
		if (isShow && !isSlideIn && !isSlideOut)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				activeBt = ACTIVE_BACK;
				effectBt = ACTIVE_BACK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("OnClickedRival");
			}
			// After the slide-in, slideY is 0, so rcBack matches where the back button is drawn.
			Vector3 vector = gi.GetMousePos();
			if (Input.GetMouseButtonDown(0) && rcBack.Contains(vector))
			{
				activeBt = ACTIVE_BACK;
				effectBt = ACTIVE_BACK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("OnClickedRival");
			}
			UpdateSlide();
		}
	}

	/// <summary>
	/// Turns pointer input into horizontal scrolling: direct drag, then release momentum, then
	/// snapping to the nearest page edge.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0))
		{
			DownPosX = gi.GetMousePos().x;
			isScrollClickButton = true;
		}
		else if (Input.GetMouseButton(0))
		{
			// A drag starts only after the pointer moves more than 10 px sideways from the press
			// point while inside the scroll view; the threshold compares against raw
			// Input.mousePosition.
			if (!isScrollDragFlag && (DownPosX - 10f > Input.mousePosition.x || DownPosX + 10f < Input.mousePosition.x) && gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width && gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
			{
				// With no more pages than fit in view nothing scrolls, and returning here also
				// skips momentum and snapping for this frame.
				if (scrollTotal_Length <= scrollView_Length)
				{
					return;
				}
				isScrollDragFlag = true;
				DownPosX = gi.GetMousePos().x;
				DownScrollPosX = scrollPosition.x;
				scrollStartTime = Time.time;
			}
		}
		else if (Input.GetMouseButtonUp(0) && isScrollDragFlag)
		{
			isScrollDragFlag = false;
			isScrollClickButton = false;
			isScrollMoveSlide = true;
			isScrollhalfSlide = false;
			cursorStartTime = Time.time;
			halfStartTime = Time.time;
		}
		if (isScrollDragFlag)
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// Dragging right moves the content left: DownScrollPosX 600 and a 150 px rightward
			// drag give 450.
			MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);
			// Values below -(view-1) widths or above (total-1) widths are pinned. Values inside 0
			// to (total-view) widths are kept and set isScrollOutLine. With total 2, view 1 and a
			// 400 px page: -30 becomes 0, 250 stays with the flag set, and 500 becomes 400.
			float num = scrollView_Length - 1;
			if (MoveScrollX < 0f - rcBackSlot.width * num)
			{
				MoveScrollX = 0f - rcBackSlot.width * num;
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= 0f - rcBackSlot.width * num && MoveScrollX < 0f)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.width * (float)(scrollTotal_Length - 1))
			{
				MoveScrollX = rcBackSlot.width * (float)(scrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.width * (float)(scrollTotal_Length - 1) && MoveScrollX > (float)(scrollTotal_Length - scrollView_Length) * rcBackSlot.width)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
			{
				isScrollOutLine = true;
			}
			scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
			moveStartTime = Time.time;
			// moveTime is how long the drag has lasted, used to scale the release momentum.
			moveTime = moveStartTime - scrollStartTime;
		}
		if (isScrollMoveSlide)
		{
			// No net movement means there is no momentum or snap to run.
			if (MoveScrollX == DownScrollPosX)
			{
				return;
			}
			if (isScrollOutLine)
			{
				moveRangeX = MoveScrollX - DownScrollPosX;
			}
			else
			{
				moveRangeX = 0f;
			}
			// Drags longer than 1 s count as 0.9 s.
			if (moveTime > 1f)
			{
				moveTime = 0.9f;
			}
			// The initial per-frame step is the drag distance over drag time times 100, or 0 after
			// a clamp; 200 px in 0.5 s gives 4 px per frame. Lerp shrinks the step to 0 within 0.5
			// s of release.
			float num3 = moveRangeX / ((isScrollOutLine ? moveTime : 1f) * (isScrollOutLine ? 100f : 1f));
			// Past the last starting page the position is pinned at (total-view) widths. Without
			// momentum the step starts at minus that position, pulling the strip back toward 0 as
			// it decays.
			if (scrollPosition.x > rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length))
			{
				scrollPosition.x = rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length);
				if (!isScrollOutLine)
				{
					num3 -= scrollPosition.x;
				}
				float num4 = Mathf.Lerp(num3, 0f, (Time.time - cursorStartTime) * 2f);
				scrollPosition.x = scrollPosition.x + num4;
				// Lerp returns exactly 0 once its factor reaches 1, ending momentum and handing
				// over to the snap.
				if (num4 == 0f)
				{
					cursorStartTime = -1f;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				float num5 = Mathf.Lerp(num3, 0f, (Time.time - cursorStartTime) * 2f);
				scrollPosition.x = scrollPosition.x + num5;
				if (num5 == 0f)
				{
					cursorStartTime = -1f;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		// The remainder of x over the page width picks the nearer edge. Each frame moves a
		// fraction of the gap that grows 0.05 per second since release; 2 s after release a 100 px
		// gap closes by 10 px. The snap ends when the step equals the gap, at the latest when the
		// factor reaches 1.
		if (isScrollhalfSlide)
		{
			float num6 = scrollPosition.x % rcBackSlot.width;
			if (num6 >= rcBackSlot.width / 2f)
			{
				float num7 = Mathf.Lerp(0f, rcBackSlot.width - num6, (Time.time - halfStartTime) * 0.05f);
				scrollPosition.x = scrollPosition.x + num7;
				if (num7 == rcBackSlot.width - num6)
				{
					halfStartTime = -1f;
					isScrollhalfSlide = false;
				}
			}
			else if (num6 < rcBackSlot.width / 2f)
			{
				float num8 = Mathf.Lerp(0f, num6, (Time.time - halfStartTime) * 0.05f);
				scrollPosition.x = scrollPosition.x - num8;
				if (num8 == num6)
				{
					halfStartTime = -1f;
					isScrollhalfSlide = false;
				}
			}
		}
	}

	/// <summary>
	/// Must run inside a GUI pass; it advances the slide animations itself, since Update does not.
	/// </summary>
	public virtual void DrawGUI()
	{
		if (!isShow)
		{
			return;
		}
		if (isSlideIn)
		{
			// The slideX factor grows 1 per second, so the pages reach rcBG.x at the latest a
			// second after start, and the scroll reaches the target page within a third of a
			// second. The slide-in ends only when both land exactly, which Lerp guarantees once
			// its factors reach 1.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTextTime) * 1f);
			scrollPosition.x = Mathf.Lerp(0f, (int)(rcBackSlot.width * (float)scrollPage), (Time.time - startTextTime) * 3f);
			if (slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width * (float)scrollPage))
			{
				isSlideIn = false;
			}
		}
		else if (isSlideOut)
		{
			// Slides out to 1.1 screen widths, then hides the screen.
			slideX = (int)Mathf.Lerp(slideX, (float)Screen.width * 1.1f, (Time.time - startTextTime) * 1f);
			if (slideX == (int)((float)Screen.width * 1.1f))
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		// The header tracks the pages: slideX at the screen width lifts the bar its full height
		// above the screen, and 0 shows it in place. An 800 px screen, a 60 px bar and slideX 400
		// give -30.
		slideY = (int)(-rcBG_top.height * (float)slideX / (float)Screen.width);
		GUI.DrawTexture(new Rect(0f, (float)slideY + rcBG_top.y, rcBG_top.width, rcBG_top.height), btBG_top);
		GUI.DrawTexture(new Rect(rcTitle.x, (float)slideY + rcTitle.y, rcTitle.width, rcTitle.height), btTitle);
		int num = ((activeBt != ACTIVE_BACK) ? 0 : 1);
		GUI.DrawTexture(new Rect(rcBack.x, (float)slideY + rcBack.y, rcBack.width, rcBack.height), btBack[num]);
		GUI.skin = scrollSkin;
		// Pages start 1.5 bar heights down and slide horizontally with slideX.
		DrawScroll(slideX + 0, rcBG_top.height * 1.5f, Screen.width, rcBG.height);
		if (effectBt == ACTIVE_BACK)
		{
			// Over 1/8 s the glow grows from 1 to 3 times the button size, centred on it, while
			// fading out; alpha is then restored so later drawing is opaque.
			float num2 = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8f);
			float value = Mathf.Lerp(1f, 0f, (Time.time - effectStartTime) * 8f);
			Color color = GUI.color;
			color.a = value;
			GUI.color = color;
			GUI.DrawTexture(new Rect(rcBack.x - (rcBack.width * num2 - rcBack.width) / 2f, rcBack.y - (rcBack.height * num2 - rcBack.height) / 2f, rcBack.width * num2, rcBack.height * num2), btBack[2]);
			Color color2 = GUI.color;
			color2.a = 1f;
			GUI.color = color2;
			// Lerp returns exactly 3 at the end, which clears both press states.
			if (num2 == 3f)
			{
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
				effectStartTime = -1f;
			}
		}
	}

	/// <summary>
	/// The content rect starts at min(scroll x, 0) and spans total pages, extended by any overshoot
	/// past the last start page, so an overscrolled position still lies inside the content. Both
	/// sides get half the spare screen width as padding: an 800 px screen and a 600 px background
	/// add 100 px each side.
	/// </summary>
	public virtual void DrawScroll(float x, float y, float w, float h)
	{
		cursorPosition = new Rect(x, y, w, h);
		float num = ((!(scrollPosition.x >= 0f)) ? scrollPosition.x : 0f);
		float num2 = ((scrollPosition.x <= rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length)) ? (rcBackSlot.width * (float)scrollTotal_Length) : (scrollPosition.x - rcBackSlot.width * (float)(scrollTotal_Length - scrollView_Length) + rcBackSlot.width * (float)scrollTotal_Length));
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(num - (float)(Screen.width - rcBG.width) / 2f, 0f, num2 + (float)(Screen.width - rcBG.width), rcBackSlot.height), false, false);
		// Every page gets the background and an "(n/total)" counter, but only pages 0 and 1 get
		// text.
		for (int i = 0; i < scrollTotal_Length; i++)
		{
			GUI.DrawTexture(new Rect(rcBackSlot.width * (float)i, 0f, rcBackSlot.width, rcBackSlot.height), btBG);
			GUI.Label(new Rect(rcBackSlot.width * (float)i + rcBackSlot.width * 0.91f, rcBackSlot.height * 0.05f, 40f, 30f), "(" + (i + 1) + "/" + scrollTotal_Length + ")", nameSt);
		}
		DrawHelpPage_0();
		DrawHelpPage_1();
		GUI.EndScrollView();
	}

	/// <summary>
	/// Draws help text 0 as a red heading and texts 1 to 6 as rows on the first page, with
	/// btIcon[3] at half size beside text 5. x is the page's left edge in scroll-view coordinates.
	/// </summary>
	public virtual void DrawHelpPage_0()
	{
		x = rcBackSlot.width * 0f;
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.08f, rcBackSlot.width, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(0), nameLSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.2f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(1), nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.27f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(2), nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.34f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(3), nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.41f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(4), nameSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.12f, rcBackSlot.height * 0.46f, rcIcon.width * 0.5f, rcIcon.height * 0.5f), btIcon[3]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.12f + rcIcon.width * 0.6f, rcBackSlot.height * 0.48f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(5), nameSt);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.55f, rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(6), nameSt);
	}

	/// <summary>
	/// Draws the second page one page width to the right: the heading again, then icon-and-text
	/// rows for texts 7 to 12. The first icon depends on the current user's idType, where 1 gives
	/// btIcon[0], so idType must be 1 to 8.
	/// </summary>
	public virtual void DrawHelpPage_1()
	{
		x = rcBackSlot.width * 1f;
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.08f, rcBackSlot.width, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(0), nameLSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.2f, rcIcon.width * 0.8f, rcIcon.height * 0.8f), btIcon[gi.curUser.idType - 1]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f + rcIcon.width, rcBackSlot.height * 0.23f, rcBackSlot.width * 0.7f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(7), nameSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.3f, rcIcon.width * 0.8f, rcIcon.height * 0.8f), btIcon[3]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f + rcIcon.width, rcBackSlot.height * 0.33f, rcBackSlot.width * 0.7f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(8), nameSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.4f, rcIcon.width * 0.8f, rcIcon.height * 0.8f), btIcon[4]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f + rcIcon.width, rcBackSlot.height * 0.43f, rcBackSlot.width * 0.7f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(9), nameSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.5f, rcIcon.width * 0.8f, rcIcon.height * 0.8f), btIcon[5]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f + rcIcon.width, rcBackSlot.height * 0.53f, rcBackSlot.width * 0.7f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(10), nameSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.6f, rcIcon.width * 0.8f, rcIcon.height * 0.8f), btIcon[6]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f + rcIcon.width, rcBackSlot.height * 0.63f, rcBackSlot.width * 0.7f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(11), nameSt);
		GUI.DrawTexture(new Rect(x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.7f, rcIcon.width * 0.8f, rcIcon.height * 0.85f), btIcon[7]);
		GUI.Label(new Rect(x + rcBackSlot.width * 0.1f + rcIcon.width, rcBackSlot.height * 0.73f, rcBackSlot.width * 0.7f, rcBackSlot.height * 0.5f), string.Empty + gi.GetRivalHelpText(12), nameSt);
	}

	/// <summary>
	/// Appends TextLists[emptyNum] to w[index] idx/4 times, or idx/3 times on screens 320 px tall
	/// or less, and returns w[index]. It skips appending when loop[index] already equals the count
	/// minus 1. For example, idx 10 on a tall screen appends twice and leaves loop 1, so the next
	/// call skips.
	/// </summary>
	public virtual string stringWidh(int index, int idx, int emptyNum)
	{
		if (loop[index] != idx / ((Screen.height <= 320) ? 3 : 4) - 1)
		{
			for (int i = 0; i < idx / ((Screen.height <= 320) ? 3 : 4); i++)
			{
				w[index] += TextLists[emptyNum];
				loop[index] = i;
			}
		}
		return w[index];
	}

	/// <summary>
	/// Returns the pixel width of text in the Box style. The font is set on the current GUI.skin's
	/// Box style but measured with scrollSkin's, which are one style while GUI.skin is scrollSkin,
	/// as DrawGUI sets it.
	/// </summary>
	public virtual float TextWidth(string text, Font font)
	{
		GUI.skin.GetStyle("Box").font = font;
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
	}

	public virtual void Main()
	{
	}
}
