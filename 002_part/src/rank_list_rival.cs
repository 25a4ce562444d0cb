/*
 * Shows a scrolling rival ranking list built from gi.listRanking. LoadRes must run first to find
 * the shared game_info and sound objects, load textures and lay out rectangles from the screen
 * size; ShowListRival then builds the text styles and LoadTexture2D supplies the honor icons. The
 * ExtractRanking coroutine flattens each entry's honors and reveals rows one at a time by raising
 * scrollTotal_Length, which the drag code in Update and the drawing in DrawGUI both read.
 * UpdateSlide changes scrollPosition by dragging, inertia and row snapping, and DrawScrollView
 * passes it to GUI.BeginScrollView and stores the view rectangle that UpdateSlide later hit-tests.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class rank_list_rival : MonoBehaviour
{
	private game_info gi;

	private play_sound sfx;

	private Texture2D[] btRivalDel;

	private Texture2D btScrollLine;

	private Texture2D btHonorBg;

	private Texture2D[] btHonor;

	private Texture2D btEvent;

	private Rect rcBG;

	private Rect rcBackSlot;

	private Rect rcHonor;

	private Rect rcRivalDel;

	private Rect rcScrollLine;

	private Rect rcEvent;

	private float effectStartTime;

	private float cursorStartTime;

	private float scrollStartTime;

	private float scrollStartTime_1;

	private float halfStartTime;

	private float autoStartTime;

	/// <summary>
	/// UI scale factor from game_info, applied to texture sizes so buttons and icons keep their
	/// proportion across resolutions.
	/// </summary>
	private float scale;

	private float startTime;

	private bool isShow;

	private bool isSlideIn;

	private bool isSlideOut;

	/// <summary>
	/// Horizontal offset of the whole panel, animated by DrawGUI between gi.width (off screen to
	/// the right) and rcBG.x.
	/// </summary>
	private int slideX;

	private bool isKeyBlock;

	private GUIStyle nameSSt;

	private GUIStyle numSt;

	private GUIStyle numLSt;

	private GUIStyle nameSt;

	private GUIStyle nameLSt;

	private GUIStyle homerunSt;

	private Texture2D nationFlag;

	private int rivalNum;

	/// <summary>
	/// Vertical scroll offset in pixels; row i sits at rcBackSlot.height * i, and negative values
	/// or values past the last page mean the list is overscrolled.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;

	/// <summary>
	/// View rectangle from the last DrawScrollView call, used by UpdateSlide to decide whether a
	/// drag started over the list.
	/// </summary>
	private Rect cursorPosition;

	private bool faceClick;

	private Vector2 ScrollPos = Vector2.zero;

	/// <summary>
	/// Holds the vertical mouse position where the press or drag began.
	/// </summary>
	private float DownPosX;

	/// <summary>
	/// Scroll offset when the drag began, so the drag can be applied as a delta.
	/// </summary>
	private float DownScrollPosX;

	private float moveRangeX;

	/// <summary>
	/// Seconds from the start of the drag to the latest drag frame, used to turn drag distance into
	/// release speed.
	/// </summary>
	private float moveTime;

	/// <summary>
	/// Scroll offset the drag currently asks for, after clamping to the overscroll limits.
	/// </summary>
	private float MoveScrollX;

	private bool isScrollDragFlag;

	private bool isScrollClickButton;

	private bool isScrollMoveSlide;

	private bool isScrollhalfSlide;

	private bool isScrollSelectCharSlide;

	private float myCharNum = 10f;

	private int scrollTotal_Length;

	/// <summary>
	/// Number of rows visible at once; the view is this many rcBackSlot heights tall.
	/// </summary>
	private int scrollView_Length = 9;

	/// <summary>
	/// Set true only when the drag ends inside the normal range, between the top and the start of
	/// the last page.
	/// </summary>
	private bool isScrollOutLine;

	public static int ACTIVE_NONE = -1;

	public static int ACTIVE_RIVALDEL = 0;

	private int activeBt = ACTIVE_NONE;

	private int effectBt = ACTIVE_NONE;

	/// <summary>
	/// Time the newest row was revealed; DrawCursor flashes the highlight from this moment.
	/// </summary>
	private float eventTime;

	private int userRank;

	/// <summary>
	/// Honor values above zero, flattened across all entries; paired by index with listNum, which
	/// holds each value's slot (0 to 5).
	/// </summary>
	public int[] num3;

	public int listAdd;

	public int[] listNum;

	/// <summary>
	/// Start index into num3/listNum for each entry, with one extra element so subNum[i + 1] -
	/// subNum[i] gives entry i's honor count.
	/// </summary>
	public int[] subNum;

	public virtual void LoadRes(AssetBundle ab)
	{
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		scale = gi.GetScale();
		btRivalDel = new Texture2D[2];
		btRivalDel[0] = (Texture2D)ab.Load("Rank_Btn_Del_no", typeof(Texture2D));
		btRivalDel[1] = (Texture2D)ab.Load("Rank_Btn_Del_pr", typeof(Texture2D));
		btScrollLine = (Texture2D)ab.Load("Rank_Bg_Line1", typeof(Texture2D));
		btHonorBg = (Texture2D)ab.Load("honor_bg", typeof(Texture2D));
		btEvent = (Texture2D)Resources.Load("gui/white", typeof(Texture2D));
		rcBG = new Rect(0f, 0f, gi.width, gi.height);
		// Each row is 7.8% of screen height and 78% of screen width, so the 9 visible rows span
		// 70.2% of the height starting at 30%.
		rcBackSlot = new Rect(rcBG.x + rcBG.width * 0.01f, rcBG.y + rcBG.height * 0.3f, (float)gi.width * 0.78f, rcBG.height * 0.078f);
		rcRivalDel = new Rect(rcBG.x + rcBG.width * 0.717f, rcBackSlot.y, (float)btRivalDel[0].width * scale, (float)btRivalDel[0].height * scale);
		// The separator height is half the texture height and, unlike the other sizes, is not
		// multiplied by scale.
		rcScrollLine = new Rect(rcBG.x + rcBG.width * 0.03f, rcBG.y + rcBG.height * 0.5f, (float)btScrollLine.width * scale, (float)btScrollLine.height * 0.5f);
		rcHonor = new Rect(0f, 0f, (float)btHonorBg.width * scale, (float)btHonorBg.height * scale);
		// White highlight rectangle the size of one row; DrawCursor moves it down to the newest
		// row.
		rcEvent = new Rect(0f, 0f, rcBackSlot.width, rcBackSlot.height);
	}

	public virtual void ShowListRival()
	{
		font_list font_list = (font_list)gi.thisObj.GetComponent(typeof(font_list));
		nameSSt = new GUIStyle();
		nameSSt.alignment = TextAnchor.LowerLeft;
		nameSSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		// Every style picks a smaller font when the screen is 320 pixels tall or less.
		nameSSt.font = (gi.height <= 320) ? font_list.font12 : font_list.font16;
		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		numSt.font = (gi.height <= 320) ? font_list.font16 : font_list.font24;
		numLSt = new GUIStyle();
		numLSt.alignment = TextAnchor.LowerCenter;
		numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
		numLSt.font = (gi.height <= 320) ? font_list.font24 : font_list.font48;
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameSt.font = (gi.height <= 320) ? font_list.han12 : font_list.han19;
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.LowerLeft;
		nameLSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameLSt.font = (gi.height <= 320) ? font_list.han19 : font_list.han24;
		homerunSt = new GUIStyle();
		homerunSt.alignment = TextAnchor.LowerLeft;
		homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
		homerunSt.font = (gi.height <= 320) ? font_list.font10 : font_list.font16;
		// Resetting the count hides all rows until ExtractRanking reveals them again.
		scrollTotal_Length = 0;
	}

	public virtual void LoadTexture2D(Texture2D[] ab)
	{
		btHonor = ab;
	}

	/// <summary>
	/// Flattens the six honor slots of the first idx entries, keeping only values above zero.
	/// Example: honors {0,2,0,1,0,0} for entry 0 give num3 = {2,1}, listNum = {1,3}, subNum[0] = 0
	/// and subNum[1] = 2. Arrays are sized for six honors per entry, the most the inner loop can
	/// add.
	/// </summary>
	public virtual void SetupRivalHonorIconList(int idx)
	{
		num3 = new int[6 * idx];
		listNum = new int[6 * idx];
		subNum = new int[idx + 1];
		listAdd = 0;
		for (int i = 0; i < idx; i++)
		{
			subNum[i] = listAdd;
			for (int j = 0; j < 6; j++)
			{
				if (gi.listRanking[i].honor[j] > 0)
				{
					num3[listAdd] = gi.listRanking[i].honor[j];
					listNum[listAdd] = j;
					listAdd++;
				}
			}
			subNum[i + 1] = listAdd;
		}
	}

	/// <summary>
	/// Coroutine that reveals rows one every 0.1 seconds and, once there are more than 9, sets the
	/// scroll so the newest row stays at the bottom. Example: at the 12th row with userRank 0,
	/// dynamiteStartPos is 12 and scrollPosition.y becomes three row heights. With a non-zero
	/// userRank the start position only advances while the newest row is fewer than 5.4 rows (0.6 *
	/// 9) past userRank.
	/// </summary>
	public virtual IEnumerator ExtractRanking()
	{
		if (gi.listRanking == null)
		{
			Debug.Log("ExtractRanking null");
			yield break;
		}
		int c = gi.listRanking.Length;
		SetupRivalHonorIconList(c);
		int dynamiteStartPos = 0;
		userRank = 0;
		scrollTotal_Length = 0;
		while (gi.listRanking != null && scrollTotal_Length < gi.listRanking.Length)
		{
			scrollTotal_Length++;
			if (userRank != 0)
			{
				if (scrollTotal_Length - userRank < (float)scrollView_Length * 0.6f)
				{
					dynamiteStartPos = scrollTotal_Length;
				}
			}
			else
			{
				dynamiteStartPos = scrollTotal_Length;
			}
			if (scrollTotal_Length > scrollView_Length)
			{
				scrollPosition.y = rcBackSlot.height * (float)(dynamiteStartPos - scrollView_Length);
			}
			eventTime = Time.time;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Touch and drag input is ignored while isKeyBlock is set.
	/// </summary>
	public virtual void Update()
	{
		if (!isKeyBlock)
		{
			UpdateSlide();
		}
	}

	/// <summary>
	/// Runs three phases in order: finger drag, inertial slide after release, then easing to the
	/// nearest row boundary. Input.mousePosition.y grows upward, so dragging up raises the scroll
	/// offset.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0))
		{
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
		}
		else if (Input.GetMouseButton(0))
		{
			// A drag starts only after the pointer has moved more than 10 pixels vertically, so
			// short taps stay clicks; the rightmost 50 pixels of the view do not start a drag.
			if (!isScrollDragFlag && ((float)DownPosX - 10f > Input.mousePosition.y || (float)DownPosX + 10f < Input.mousePosition.y))
			{
				Vector3 mousePos = gi.GetMousePos();
				if (mousePos.x >= cursorPosition.x && mousePos.x < cursorPosition.x + cursorPosition.width - 50f && mousePos.y > cursorPosition.y && mousePos.y <= cursorPosition.y + cursorPosition.height)
				{
					// With 9 rows or fewer everything fits, so dragging is refused.
					if (scrollTotal_Length <= scrollView_Length)
					{
						return;
					}
					isScrollDragFlag = true;
					DownPosX = Input.mousePosition.y;
					DownScrollPosX = scrollPosition.y;
					scrollStartTime = Time.time;
				}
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
			MoveScrollX = (float)DownScrollPosX + (Input.mousePosition.y - (float)DownPosX);
			// The drag may overscroll up to 8 rows above the top and until only the last row
			// remains below the end. Either overscroll region leaves isScrollOutLine false; only
			// the normal range sets it true.
			int overscrollRows = scrollView_Length - 1;
			if (MoveScrollX < 0f - rcBackSlot.height * (float)overscrollRows)
			{
				MoveScrollX = 0f - rcBackSlot.height * (float)overscrollRows;
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= 0f - rcBackSlot.height * (float)overscrollRows && MoveScrollX < 0f)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.height * (float)(scrollTotal_Length - 1))
			{
				MoveScrollX = rcBackSlot.height * (float)(scrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.height * (float)(scrollTotal_Length - 1) && MoveScrollX > (float)(scrollTotal_Length - scrollView_Length) * rcBackSlot.height)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else
			{
				isScrollOutLine = true;
			}
			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		if (isScrollMoveSlide)
		{
			if (MoveScrollX == DownScrollPosX)
			{
				return;
			}
			// Inside the normal range the release speed uses the distance dragged; in an
			// overscrolled region it uses the absolute offset instead.
			moveRangeX = ((!isScrollOutLine) ? MoveScrollX : (MoveScrollX - DownScrollPosX));
			if (moveTime > 1f)
			{
				moveTime = 0.9f;
			}
			// Example inside the range: 50 pixels dragged in 0.5 seconds gives 50 / (0.5 * 100) =
			// 1 pixel for the first step. The step then fades to zero over 0.5 seconds, because
			// the Lerp factor doubles the elapsed time.
			float slideSpeed = moveRangeX / (((!isScrollOutLine) ? 1f : moveTime) * (float)((!isScrollOutLine) ? 1 : 100));
			// Past the start of the last page the position is pulled back to that page before the
			// decaying step is added.
			if (scrollPosition.y > rcBackSlot.height * (float)(scrollTotal_Length - scrollView_Length))
			{
				scrollPosition.y = rcBackSlot.height * (float)(scrollTotal_Length - scrollView_Length);
				if (!isScrollOutLine)
				{
					slideSpeed -= scrollPosition.y;
				}
				float backStep = Mathf.Lerp(slideSpeed, 0f, (Time.time - cursorStartTime) * 2f);
				scrollPosition.y += backStep;
				// When the step reaches zero the slide ends and row snapping takes over.
				if (backStep == 0f)
				{
					cursorStartTime = -1f;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				float slideStep = Mathf.Lerp(slideSpeed, 0f, (Time.time - cursorStartTime) * 2f);
				scrollPosition.y += slideStep;
				if (slideStep == 0f)
				{
					cursorStartTime = -1f;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		if (!isScrollhalfSlide)
		{
			return;
		}
		// Distance past the last row boundary. Example: row height 50 and y 130 give 30, which is
		// at least half a row, so y eases toward 150. A negative y gives a negative remainder and
		// moves toward the boundary nearer zero.
		float rowOffset = scrollPosition.y % rcBackSlot.height;
		if (rowOffset >= rcBackSlot.height / 2f)
		{
			// The Lerp factor reaches 1 after about 3.3 seconds, when the full remaining distance
			// is added and snapping stops.
			float snapForward = Mathf.Lerp(0f, rcBackSlot.height - rowOffset, (Time.time - halfStartTime) * 0.3f);
			scrollPosition.y += snapForward;
			if (snapForward == rcBackSlot.height - rowOffset)
			{
				halfStartTime = -1f;
				isScrollhalfSlide = false;
			}
		}
		else if (rowOffset < rcBackSlot.height / 2f)
		{
			float snapBack = Mathf.Lerp(0f, rowOffset, (Time.time - halfStartTime) * 0.3f);
			scrollPosition.y -= snapBack;
			if (snapBack == rowOffset)
			{
				halfStartTime = -1f;
				isScrollhalfSlide = false;
			}
		}
	}

	/// <summary>
	/// Starts the slide-in from the right edge with the list scrolled to the top.
	/// </summary>
	public virtual void ShowRankListRival()
	{
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		effectStartTime = 0f;
		cursorStartTime = 0f;
		scrollStartTime = 0f;
		slideX = gi.width;
		scrollPosition.y = 0f;
	}

	/// <summary>
	/// Starts the slide-out from the resting position toward the right edge.
	/// </summary>
	public virtual void HideRankListWorld()
	{
		startTime = Time.time;
		isSlideOut = true;
		slideX = (int)rcBG.x;
	}

	public virtual void DrawGUI()
	{
		if (isSlideIn)
		{
			// Each frame moves the remaining distance by a fraction that grows with time, so
			// slide-in finishes within 0.5 seconds and slide-out within about 0.33 seconds.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime) * 2f);
			if (slideX == (int)rcBG.x)
			{
				isSlideIn = false;
			}
		}
		else if (isSlideOut)
		{
			slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3f);
			if (slideX == gi.width)
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		else
		{
			slideX = (int)rcBG.x;
		}
		DrawScrollView((float)slideX + rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * (float)scrollView_Length);
		DrawRivalDelEffect();
	}

	/// <summary>
	/// Draws one ranking row at vertical offset height in scroll-content coordinates, skipping
	/// indices past the list and null entries. Ranks above 1000 use the smaller name style so long
	/// numbers fit.
	/// </summary>
	public virtual void DrawRankView(float height, float idx)
	{
		if (!((double)idx >= (double)gi.listRanking.Length) && gi.listRanking[(int)idx] != null)
		{
			GUI.Label(new Rect(rcBG.x + (float)gi.width * 0f, (float)((float)gi.height * 0.01f) + height, (float)gi.width * 0.06f, (float)gi.height * 0.05f), string.Empty + gi.listRanking[(int)idx].ranking, (gi.listRanking[(int)idx].ranking > 1000) ? nameSSt : numSt);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.06f, (float)((float)gi.height * 0.008f) + height, rcHonor.width, rcHonor.height), gi.GetNationFlagIcon(gi.listRanking[(int)idx].nation));
			DrawHonor(height, (int)idx);
			GUI.Label(new Rect(rcBG.x + (float)gi.width * 0.23f, (float)gi.height * 0f + height, (float)gi.width * 0.15f, (float)gi.height * 0.04f), "[" + gi.listRanking[(int)idx].homerun + "]", homerunSt);
			GUI.Label(new Rect(rcBG.x + (float)gi.width * 0.228f, (float)((float)gi.height * 0.03f) + height, (float)gi.width * 0.252f, (float)gi.height * 0.045f), string.Empty + gi.listRanking[(int)idx].name, nameSt);
			// homerunSt and nameSt are shared by every row, so their colors are changed for one
			// label and then set back.
			homerunSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
			GUI.Label(new Rect(rcBG.x + (float)gi.width * 0.46f, (float)((float)gi.height * 0.01f) + height, gi.width * 0.1f, gi.height * 0.05f), string.Empty + gi.listRanking[(int)idx].win + "/" + gi.listRanking[(int)idx].lose, homerunSt);
			homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
			nameSt.normal.textColor = new Color(0.654f, 0.184f, 0f);
			GUI.Label(new Rect(rcBG.x + (float)gi.width * 0.53f, (float)((float)gi.height * 0.012f) + height, (float)gi.width * 0.2f, (float)gi.height * 0.05f), "DP" + gi.listRanking[(int)idx].dp, nameSt);
			nameSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
			GUI.DrawTexture(new Rect(rcRivalDel.x, (float)((float)gi.height * 0.008f) + height, rcRivalDel.width, rcRivalDel.height), (Texture)btRivalDel[0]);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.01f, (float)((float)gi.height * 0.071f) + height, rcBackSlot.width, rcScrollLine.height), (Texture)btScrollLine);
		}
	}

	/// <summary>
	/// Fills three icon slots from the entry's flattened honors, using the honor background for
	/// empty slots. The icon index is value - 1 + slot * 3; for example value 2 in slot 1 picks
	/// btHonor[4]. SetupRivalHonorIconList must have run for the current list.
	/// </summary>
	public virtual void DrawHonor(float height, int idx)
	{
		if (subNum[idx + 1] - subNum[idx] > 2)
		{
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 0f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonor[num3[subNum[idx]] - 1 + listNum[subNum[idx]] * 3]);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 1f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonor[num3[subNum[idx] + 1] - 1 + listNum[subNum[idx] + 1] * 3]);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 2f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonor[num3[subNum[idx] + 2] - 1 + listNum[subNum[idx] + 2] * 3]);
		}
		else if (subNum[idx + 1] - subNum[idx] == 2)
		{
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 0f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonor[num3[subNum[idx]] - 1 + listNum[subNum[idx]] * 3]);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + ((float)gi.width * 0.001f + rcHonor.width) * 1f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonor[num3[subNum[idx] + 1] - 1 + listNum[subNum[idx] + 1] * 3]);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 2f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonorBg);
		}
		else if (subNum[idx + 1] - subNum[idx] == 1)
		{
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 0f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonor[num3[subNum[idx]] - 1 + listNum[subNum[idx]] * 3]);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 1f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonorBg);
			GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * 2f, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonorBg);
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				GUI.DrawTexture(new Rect(rcBG.x + (float)gi.width * 0.105f + (rcHonor.width + (float)gi.width * 0.001f) * (float)i, (float)((float)gi.height * 0.006f) + height, rcHonor.width, rcHonor.height), btHonorBg);
			}
		}
	}

	public virtual void DrawScrollView(float x, float y, float w, float h)
	{
		if (gi.listRanking != null)
		{
			cursorPosition = new Rect(x, y, w, h);
			// GUI.BeginScrollView keeps the offset inside the content rectangle, so the content is
			// widened above zero for negative offsets and lengthened past the end for overscroll.
			// Example: 12 rows of 50 pixels with y at 180 give a height of 180 - 150 + 600 = 630.
			float top = ((!(scrollPosition.y >= 0f)) ? scrollPosition.y : 0f);
			float vh = ((!(scrollPosition.y > rcBackSlot.height * (float)(scrollTotal_Length - scrollView_Length))) ? (rcBackSlot.height * (float)scrollTotal_Length) : (scrollPosition.y - rcBackSlot.height * (float)(scrollTotal_Length - scrollView_Length) + rcBackSlot.height * (float)scrollTotal_Length));
			scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0f, top, rcBackSlot.width, vh));
			DrawCursor();
			for (int i = 0; i < scrollTotal_Length; i++)
			{
				// Draws only rows from one above the view down to the last visible row. Example: y
				// 100 and height 50 draw rows 2 to 11.
				if (!(scrollPosition.y - rcBackSlot.height * (float)i < (0f - rcBackSlot.height) * (float)scrollView_Length) && !(scrollPosition.y - rcBackSlot.height * (float)i >= rcBackSlot.height * 1f))
				{
					DrawRankView(rcBackSlot.height * (float)i, i);
				}
			}
			GUI.EndScrollView();
		}
	}

	/// <summary>
	/// After the delete button is pressed, draws the pressed image growing from 1 to 3 times its
	/// size and fading out over 0.125 seconds, centered on the button in row rivalNum and shifted
	/// by the scroll. GUI alpha is set back to 1 afterwards so later drawing is not faded.
	/// </summary>
	public virtual void DrawRivalDelEffect()
	{
		if (effectBt != ACTIVE_RIVALDEL)
		{
			return;
		}
		float size = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8f);
		float fade = Mathf.Lerp(1f, 0f, (Time.time - effectStartTime) * 8f);
		float alpha = fade;
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		GUI.DrawTexture(new Rect(rcRivalDel.x - (rcRivalDel.width * size - rcRivalDel.width) / 2f, rcRivalDel.y - (rcRivalDel.height * size - rcRivalDel.height) / 2f - scrollPosition.y + rcBackSlot.height * (float)rivalNum, rcRivalDel.width * size, rcRivalDel.height * size), btRivalDel[1]);
		Color color3 = GUI.color;
		color3.a = 1f;
		GUI.color = color3;
		if (size == 3f)
		{
			effectStartTime = -1f;
			effectBt = ACTIVE_NONE;
		}
	}

	public virtual void DrawCursor()
	{
		// Alpha climbs from 0.1 to 2 over 0.125 seconds; values of 1 or more are mirrored as 2 -
		// alpha, so the highlight fades in to full and back out.
		float alpha = Mathf.Lerp(0.1f, 2f, (Time.time - eventTime) * 8f);
		if (alpha < 1f)
		{
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
		}
		else
		{
			float fadeOut = 2f - alpha;
			Color color3 = GUI.color;
			color3.a = fadeOut;
			GUI.color = color3;
		}
		// The highlight is drawn only while rows are still being revealed and the list has not yet
		// filled the view.
		if (scrollTotal_Length < scrollView_Length && scrollTotal_Length != gi.listRanking.Length)
		{
			GUI.DrawTexture(new Rect(rcEvent.x, rcEvent.y + rcBackSlot.height * (float)(scrollTotal_Length - 1), rcEvent.width, rcEvent.height), btEvent);
		}
		Color color6 = GUI.color;
		color6.a = 1f;
		GUI.color = color6;
		if (alpha == 0f)
		{
			eventTime = -1f;
		}
	}

	public virtual void Main()
	{
	}
}
