/*
 * Shows a hall-of-fame ranking for one contest week, drawn with Unity's immediate-mode GUI.
 * LoadRes must run first: it sets gi, loads the textures and lays out every rectangle;
 * ShowListFame then builds the text styles and resets the contest state. The ExtractRanking
 * coroutine copies gi.listRanking into per-row strings, adding one row every 0.1 s while keys are
 * blocked. Update lets the arrow buttons step contestNum and ask the "Network" object for that
 * contest's ranking. DrawGUI must run inside a GUI pass and draws the week, the first-place entry,
 * and a scroll list of the other entries with highlight effects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rank_list_fame : MonoBehaviour
{
	/// <summary>
	/// Looked up by object name in LoadRes and ShowListFame; every later method relies on these
	/// being set.
	/// </summary>
	private game_info gi;
	private play_sound sfx;
	private font_list fl;

	private Texture2D btFameTrophy;
	private Texture2D[] btButtonLeft;
	private Texture2D[] btButtonRight;
	private Texture2D btScrollLine;
	private Texture2D btFlagBg;
	private Texture2D btEvent;

	/// <summary>
	/// All rectangles are in screen pixels and come from gi.width, gi.height and scale, so they are
	/// computed once in LoadRes.
	/// </summary>
	private Rect rcBG;
	private Rect rcBackSlot;
	private Rect rcFameTrophy;

	private Rect rcButtonLeft;
	private Rect rcButtonRight;
	private Rect rcButtonLeftClick;
	private Rect rcButtonRightClick;
	private Rect rcFameContestStart;
	private Rect rcFameContestEnd;

	private Rect rcScrollLine;
	private Rect rcFlag;
	private Rect rcEvent;

	/// <summary>
	/// Time.time stamps used as the start of the Lerp-based animations; a value of -1 marks an
	/// animation as finished.
	/// </summary>
	private float effectStartTime = 0.0f;
	private float cursorDateStartTime = 0.0f;
	private float cursorStartTime = 0.0f;
	private float scrollStartTime = 0.0f;
	private float scrollStartTime_1 = 0.0f;
	private float halfStartTime = 0.0f;
	private float autoStartTime = 0.0f;

	private float scale;

	private float startTime;

	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;

	/// <summary>
	/// Horizontal offset for the slide-in and slide-out, eased in DrawGUI.
	/// </summary>
	private int slideX;

	/// <summary>
	/// True while ExtractRanking is filling rows; exposed through IsKeyBlock.
	/// </summary>
	private bool isKeyBlock;

	private GUIStyle nameSSt;
	private GUIStyle numSt;
	private GUIStyle numLSt;
	private GUIStyle nameSt;
	private GUIStyle nameSt_title_16;
	private GUIStyle nameSt_title_19;
	private GUIStyle nameLSt;
	private GUIStyle nameLSt_16;
	private GUIStyle nameLSt_24;
	private GUIStyle homerunSt;

	private Texture2D nationFlag;
	private int chapterIndex;

	private Vector2 scrollPosition = Vector2.zero;
	private Rect cursorPosition;

	/// <summary>
	/// Values for activeBt and effectBt saying which arrow was last pressed.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BUTTONLEFT = 0;
	public static int ACTIVE_BUTTONRIGHT = 1;

	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;

	private bool faceClick = false;

	private bool isLoaded = false;
	private float eventTime;
	private float randTime;

	/// <summary>
	/// contestNum is the 1-based contest being shown and indexes gi.listFameTime at contestNum - 1;
	/// contestMax holds the count of contests.
	/// </summary>
	private int contestNum = 0;
	private int contestMax = 0;
	private int minContestStart = 1;

	/// <summary>
	/// Set by isContestTrue so that the next ExtractRanking jumps to the latest contest;
	/// DrawButtonEffect also hides the idle arrows while it is set.
	/// </summary>
	private bool isContest = false;

	/// <summary>
	/// Progress values of the sweeping highlight in DrawEventCursor.
	/// </summary>
	private float sp = 0.0f;
	private float ap = 0.0f;

	/// <summary>
	/// Length of one sweep cycle of the event highlight in steps, set to 100 in ShowListFame.
	/// </summary>
	private int delay;
	private Vector2 ScrollPos = Vector2.zero;
	private float DownPosX = 0.0f;
	private float DownScrollPosX = 0.0f;
	private float moveRangeX = 0.0f;
	private float moveTime = 0.0f;
	private float MoveScrollX = 0.0f;
	private bool isScrollDragFlag = false;
	private bool isScrollClickButton = false;
	private bool isScrollMoveSlide = false;
	private bool isScrollhalfSlide = false;
	private bool isScrollSelectCharSlide = false;

	private float myCharNum = 10.0f;
	private int scrollTotal_Length = 0;
	/// <summary>
	/// Count of row-heights that fit in the visible scroll area.
	/// </summary>
	private int scrollView_Length = 9;

	private bool isScrollOutLine = false;

	/// <summary>
	/// One string per entry of gi.listRanking, filled by ExtractRanking; index 0 is shown by
	/// DrawFameTrophy and the rest by DrawRankView.
	/// </summary>
	private string[] rankDP;
	private string[] rankName;
	private string[] rankRanking;
	private string[] rankTitle;

	/// <summary>
	/// Ordinal suffix chosen by the entry's zero-based position in gi.listRanking, not by its
	/// ranking value: position 1 gets "nd", and positions 10 and up fall back to "th" in
	/// DrawRankView.
	/// </summary>
	private string[] listMark = new string[] { "st", "nd", "rd", "th", "th", "th", "th", "th", "th", "th" };

	public void LoadRes(AssetBundle ab)
	{
		// Both objects are found by name, so the scene must hold objects called "SFX" and
		// "GameInfo".
		sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		scale = gi.GetScale();

		btScrollLine = (Texture2D)ab.Load("Rank_Bg_Line1", typeof(Texture2D));
		btFameTrophy = (Texture2D)ab.Load("Rank_HallofFame_Trophy", typeof(Texture2D));

		btButtonLeft = new Texture2D[2];
		btButtonLeft[0] = (Texture2D)ab.Load("Rank_Btn_Left_no", typeof(Texture2D));
		btButtonLeft[1] = (Texture2D)ab.Load("Rank_Btn_Left_pr", typeof(Texture2D));

		btButtonRight = new Texture2D[2];
		btButtonRight[0] = (Texture2D)ab.Load("Rank_Btn_Right_no", typeof(Texture2D));
		btButtonRight[1] = (Texture2D)ab.Load("Rank_Btn_Right_pr", typeof(Texture2D));

		btEvent = (Texture2D)Resources.Load("gui/white", typeof(Texture2D));
		btFlagBg = (Texture2D)ab.Load("honor_bg", typeof(Texture2D));

		rcBG = new Rect(0, 0, gi.width, gi.height);
		// One list row: 45% of the screen wide and 6.4% high, so at a height of 640 a row is about
		// 41 px.
		rcBackSlot = new Rect(rcBG.x + rcBG.width * 0.34f, rcBG.y + rcBG.height * 0.42f, gi.width * 0.45f, rcBG.height * 0.064f);

		rcScrollLine = new Rect(rcBG.x + rcBG.width * 0.35f, rcBackSlot.y + rcBackSlot.height * 0.5f, btScrollLine.width * scale, btScrollLine.height * 0.5f);
		rcFameTrophy = new Rect(rcBG.x + rcBG.width * scale * 0.04f, rcBG.y + rcBG.height * 0.42f, btFameTrophy.width * scale, btFameTrophy.height * scale);

		rcButtonLeft = new Rect(rcBG.x + rcBG.width * scale * 0.2f, rcBG.y + rcBG.height * 0.32f, btButtonLeft[0].width * scale, btButtonLeft[0].height * scale);
		rcButtonRight = new Rect(rcBG.width - rcBG.width * 0.3f, rcBG.y + rcBG.height * 0.32f, btButtonRight[0].width * scale, btButtonRight[0].height * scale);

		// Click areas are three button-widths wide: the left one reaches two widths further left
		// and the right one two widths further right, which makes the small arrows easier to hit.
		rcButtonLeftClick = new Rect(rcButtonLeft.x - rcButtonLeft.width * 2, rcButtonLeft.y, rcButtonLeft.width * 3, rcButtonLeft.height);
		rcButtonRightClick = new Rect(rcButtonRight.x, rcButtonRight.y, rcButtonRight.width * 3, rcButtonRight.height);

		rcFameContestStart = new Rect(rcButtonLeft.x + rcButtonLeft.width, rcButtonLeft.y, rcBG.width * 0.4f, rcButtonLeft.height);

		rcFlag = new Rect(rcBG.x, rcBG.y, btFlagBg.width * scale, btFlagBg.height * scale);

		// Sits in scroll-view content coordinates and is lifted by a tenth of a row so the
		// highlight covers the row text.
		rcEvent = new Rect(0, -rcBackSlot.height * 0.1f, rcBackSlot.width, rcBackSlot.height);

		// Random.Range with int arguments excludes the upper bound, so the value is 0 to 8.
		chapterIndex = UnityEngine.Random.Range(0, 9);

		// Update does nothing until this is set.
		isLoaded = true;
	}

	public void ShowListFame()
	{
		// Each style picks a larger font when gi.height is above 320 and a smaller one otherwise,
		// so text scales with the screen.
		fl = GameObject.Find("GameInfo").GetComponent<font_list>();

		nameSSt = new GUIStyle();
		nameSSt.alignment = TextAnchor.LowerLeft;
		nameSSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameSSt.font = (gi.height > 320 ? fl.font16 : fl.font10);

		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		numSt.font = (gi.height > 320 ? fl.font24 : fl.font12);

		numLSt = new GUIStyle();
		numLSt.alignment = TextAnchor.LowerLeft;
		numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
		numLSt.font = (gi.height > 320 ? fl.font48 : fl.font16);

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
		nameSt.font = (gi.height > 320 ? fl.font24 : fl.font12);

		nameSt_title_16 = new GUIStyle();
		nameSt_title_16.alignment = TextAnchor.LowerCenter;
		nameSt_title_16.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
		nameSt_title_16.font = (gi.height > 320 ? fl.font16 : fl.font10);

		nameSt_title_19 = new GUIStyle();
		nameSt_title_19.alignment = TextAnchor.LowerCenter;
		nameSt_title_19.normal.textColor = new Color(0.85f, 0.85f, 0.85f);
		nameSt_title_19.font = (gi.height > 320 ? fl.font24 : fl.font16);

		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.MiddleCenter;
		nameLSt.normal.textColor = new Color(1f, 0.73f, 0f);
		nameLSt.font = (gi.height > 320 ? fl.font24 : fl.font12);

		nameLSt_16 = new GUIStyle();
		nameLSt_16.alignment = TextAnchor.LowerLeft;
		nameLSt_16.normal.textColor = new Color(1f, 0.73f, 0f);
		nameLSt_16.font = (gi.height > 320 ? fl.font16 : fl.font10);

		nameLSt_24 = new GUIStyle();
		nameLSt_24.alignment = TextAnchor.LowerLeft;
		nameLSt_24.normal.textColor = new Color(1f, 0.73f, 0f);
		nameLSt_24.font = (gi.height > 320 ? fl.font24 : fl.font12);

		homerunSt = new GUIStyle();
		homerunSt.alignment = TextAnchor.LowerCenter;
		homerunSt.normal.textColor = new Color(0.05f, 0.443f, 0.529f);
		homerunSt.font = (gi.height > 320 ? fl.font16 : fl.font10);

		scrollTotal_Length = 0;

		contestNum = 0;
		contestMax = 0;
		isContest = false;

		// Keeps DrawButtonEffect and DrawEventCursor off until DrawCursor clears this after the
		// last row has been added.
		isEvent = true;

		delay = 100;
	}

	/// <summary>
	/// Flattened honor lists built by SetupFameHonorIconList: num3 holds the honor values, listNum
	/// their slot (0 to 5), and entry i owns indices subNum[i] up to subNum[i + 1].
	/// </summary>
	public int[] num3;
	public int[] listNum;
	public int[] subNum;
	public int listAdd;

	/// <summary>
	/// Walks six honor slots for each of the first idx ranking entries and keeps only values above
	/// zero. Example: if entry 0 has honors {0,3,0,0,1,0}, then num3 starts 3,1, listNum starts
	/// 1,4, and subNum[0]=0, subNum[1]=2. The arrays are sized 6 * idx, so they hold every slot
	/// even if all are filled; each entry's honor array needs at least six elements.
	/// </summary>
	public void SetupFameHonorIconList(int idx)
	{
		num3 = new int[6 * idx];
		listNum = new int[6 * idx];
		subNum = new int[idx + 1];

		listAdd = 0;

		for (int i = 0; i < idx; i++) {

			subNum[i] = listAdd;

			for (int j = 0; j < 6; j++) {

				if (gi.listRanking[i].honor[j] > 0) {

					num3[listAdd] = gi.listRanking[i].honor[j];
					listNum[listAdd] = j;
					listAdd++;
				}
			}

			subNum[i + 1] = listAdd;
		}
	}

	public void isContestTrue()
	{
		isContest = true;
	}

	public bool IsKeyBlock()
	{
		return isKeyBlock;
	}

	public IEnumerator ExtractRanking()
	{
		// Returns without showing anything when there is no list or it has more than 15 entries.
		if (gi.listRanking == null || gi.listRanking.Length > 15)
		{
			Debug.Log("ExtractRanking null ");
			yield break;
		}

		isKeyBlock = true;
		// Blocks input for the whole fill so a contest change cannot start while rows are still
		// being copied.
		SetupFameHonorIconList(gi.listRanking.Length);

		contestMax = gi.listFameTime.Length;
		// When isContestTrue was called, the latest contest (the last one in listFameTime) is
		// selected; otherwise contestNum keeps its value.
		if (isContest) contestNum = contestMax;
		isContest = false;

		rankDP = null;
		rankName = null;
		rankRanking = null;
		rankTitle = null;

		rankDP = new string[gi.listRanking.Length];
		rankName = new string[gi.listRanking.Length];
		rankRanking = new string[gi.listRanking.Length];
		rankTitle = new string[gi.listRanking.Length];

		isShow = false;
		scrollTotal_Length = 0;

		// Row 0 is filled at once, without waiting, because it is the first-place entry shown by
		// DrawFameTrophy.
		rankDP[scrollTotal_Length] = "DP " + game_info.Num2Comma3(gi.listRanking[scrollTotal_Length].dp);
		rankName[scrollTotal_Length] = gi.listRanking[scrollTotal_Length].name;
		rankRanking[scrollTotal_Length] = "" + gi.listRanking[scrollTotal_Length].ranking;
		rankTitle[scrollTotal_Length] = gi.listRanking[scrollTotal_Length].homerun;
		// Restarts the idle arrow animation in DrawButtonEffect.
		cursorDateStartTime = Time.time;

		// Adds one row every 0.1 s so the list grows on screen; scrollTotal_Length ends at Length
		// - 1, the index of the last entry. With a single entry the loop never runs and the scroll
		// list stays empty.
		while (gi.listRanking != null && scrollTotal_Length < (gi.listRanking.Length - 1))
		{
			scrollTotal_Length++;
			rankDP[scrollTotal_Length] = "DP " + game_info.Num2Comma3(gi.listRanking[scrollTotal_Length].dp);
			rankName[scrollTotal_Length] = gi.listRanking[scrollTotal_Length].name;
			rankRanking[scrollTotal_Length] = "" + gi.listRanking[scrollTotal_Length].ranking;
			rankTitle[scrollTotal_Length] = gi.listRanking[scrollTotal_Length].homerun;

			if (scrollTotal_Length >= gi.listRanking.Length - 1) isShow = true;
			// Each new row restarts the flash that DrawCursor draws on the newest row.
			eventTime = Time.time;
			yield return new WaitForSeconds(0.1f);
		}

		isShow = true;

		// UpdateWeekStr reads index contestNum - 1, so contestNum must already be between 1 and
		// listFameTime.Length here.
		UpdateWeekStr();

		isKeyBlock = false;
	}

	private string strWeek;

	public void UpdateWeekStr()
	{
		strWeek = gi.listFameTime[contestNum - 1].startDate + " ~ " + gi.listFameTime[contestNum - 1].endDate;
	}

	public void Update()
	{
		// Buttons work only after LoadRes, while gi allows input, and while the list is shown;
		// isShow becomes false once the slide-out finishes.
		if (!isLoaded || !gi.isInputAvail || !isShow) return;

		UpdateButton();
	}

	public void UpdateButton()
	{
		Vector3 pos = gi.GetMousePos();

		if (Input.GetMouseButtonDown(0))
		{
			// The guards keep contestNum between minContestStart and listFameTime.Length. Example:
			// with 5 contests and contestNum 5, a right click is ignored and a left click moves to
			// 4.
			if (rcButtonLeftClick.Contains(pos) && contestNum > minContestStart)
			{
				activeBt = ACTIVE_BUTTONLEFT;
				effectBt = ACTIVE_BUTTONLEFT;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);

				if (contestNum <= minContestStart) contestNum = gi.listFameTime.Length;
				else contestNum = contestNum - 1;

				UpdateWeekStr();

				// SendMessage reaches every script on the object named "Network" that has a method
				// with this name, passing the new contest number.
				GameObject.Find("Network").SendMessage("SendGetRankingFameHof", contestNum);

			}
			else if (rcButtonRightClick.Contains(pos) && contestNum < gi.listFameTime.Length)
			{
				activeBt = ACTIVE_BUTTONRIGHT;
				effectBt = ACTIVE_BUTTONRIGHT;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);

				if (contestNum >= gi.listFameTime.Length) contestNum = minContestStart;
				else contestNum = contestNum + 1;

				UpdateWeekStr();

				GameObject.Find("Network").SendMessage("SendGetRankingFameHof", contestNum);

			}
		}
	}

	/// <summary>
	/// Vertical drag scrolling with momentum and snapping to rows, even though several fields are
	/// named with X. Input.mousePosition has its origin at the bottom left, so the view's top and
	/// bottom are turned into gi.height - y before comparing.
	/// </summary>
	public void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0)) {
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;

		}
		else if (Input.GetMouseButton(0)) {

			if (!isScrollDragFlag) {
				// A drag begins only after the pointer moves more than 10 px vertically from the
				// press point, and only inside the view minus a 50 px strip on its right side.
				if (DownPosX - 10 > Input.mousePosition.y || DownPosX + 10 < Input.mousePosition.y) {

					if (Input.mousePosition.x >= cursorPosition.x) {
						if (Input.mousePosition.x < cursorPosition.x + cursorPosition.width - 50) {
							if (Input.mousePosition.y < gi.height - cursorPosition.y) {
								if (Input.mousePosition.y >= gi.height - (cursorPosition.y + cursorPosition.height)) {
									isScrollDragFlag = true;
									DownPosX = Input.mousePosition.y;
									DownScrollPosX = scrollPosition.y;

									scrollStartTime = Time.time;
								}
							}
						}
					}
				}
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{

			if (isScrollDragFlag) {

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

			//Scroll
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);

			// The drag may pull the list down by up to scrollView_Length - 1 rows (8 rows by
			// default) and up by up to scrollTotal_Length - 1 rows.
			float maxY = scrollView_Length - 1;

			if (MoveScrollX < -(rcBackSlot.height * maxY)) {
				MoveScrollX = -(rcBackSlot.height * maxY);
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= -(rcBackSlot.height * maxY) && MoveScrollX < 0) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.height * (scrollTotal_Length - 1)) {
				MoveScrollX = rcBackSlot.height * (scrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.height * (scrollTotal_Length - 1) && MoveScrollX > (scrollTotal_Length - scrollView_Length) * rcBackSlot.height) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else isScrollOutLine = true;

			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);

			scrollStartTime_1 = Time.time;
			moveTime = scrollStartTime_1 - scrollStartTime;
		}

		if (isScrollMoveSlide) {
			// Returns from the whole method, so snapping is also skipped while the drag ended
			// where it began.
			if (MoveScrollX == DownScrollPosX) return;

			// Within the normal range the fling speed is drag distance / (drag time * 100): 90 px
			// in 0.3 s gives 3 px per frame. In overscroll the step starts from the overscroll
			// amount, which pulls the list back.
			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;

			if (moveTime > 1) moveTime = 0.9f;

			float tagScrollPosX = moveRangeX / ((isScrollOutLine == false ? 1f : moveTime) * (isScrollOutLine == false ? 1f : 100));

			if (scrollPosition.y > rcBackSlot.height * (scrollTotal_Length - scrollView_Length)) {

				scrollPosition.y = rcBackSlot.height * (scrollTotal_Length - scrollView_Length);

				if (!isScrollOutLine) tagScrollPosX = tagScrollPosX - scrollPosition.y;
				// The Lerp parameter reaches 1 after 0.5 s, so the per-frame step fades to zero in
				// that time; then snapping starts.
				float moveX = Mathf.Lerp(tagScrollPosX, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y += moveX;

				if (moveX == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}

			else
			{

				float moveX2 = Mathf.Lerp(tagScrollPosX, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y += moveX2;
				if (moveX2 == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}

		if (isScrollhalfSlide)
		{
			// Remainder within the current row. At or above half a row the list moves forward to
			// the next row boundary, otherwise back: with 40 px rows, 130 snaps back toward 120.
			float moveSlot = scrollPosition.y % rcBackSlot.height;

			if (moveSlot >= rcBackSlot.height / 2)
			{

				// Each frame adds a growing fraction of the remainder; the snap ends when the Lerp
				// reaches the full remainder, about 3.3 s after halfStartTime.
				float moveXIn = Mathf.Lerp(0, (rcBackSlot.height - moveSlot), (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y += moveXIn;
				if (moveXIn == (rcBackSlot.height - moveSlot))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if (moveSlot < rcBackSlot.height / 2)
			{

				float moveXOut = Mathf.Lerp(0, moveSlot, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y -= moveXOut;
				if (moveXOut == moveSlot)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}

	public void ShowRankListFame() {

		startTime = Time.time;

		isSlideIn = true;
		isSlideOut = false;
		isShow = true;

		effectStartTime = 0;
		cursorStartTime = 0;
		scrollStartTime = 0;

		// Starts off the right edge of the screen so DrawGUI can slide the panel in.
		slideX = gi.width;

		scrollPosition.y = 0;
	}

	public void HideRankListWorld() {

		startTime = Time.time;
		isSlideOut = true;

		slideX = (int)rcBG.x;
	}

	public void DrawGUI() {

		if (isSlideIn) {

			// Lerp runs from the current slideX each frame, so the slide eases in; it ends when
			// the integer offset reaches the target.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime) * 2);
			if (slideX == (int)rcBG.x) isSlideIn = false;
		} else if (isSlideOut) {

			slideX = (int)Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 3);
			if (slideX == gi.width) {

				// Clearing isShow at the end of the slide-out also stops Update from handling the
				// arrows.
				isSlideOut = false;
				isShow = false;
			}
		} else slideX = (int)rcBG.x;

		if (gi.listRanking == null) return;

		//Contest start & end
		DrawFameContest();

		//Contest title & flag flame
		DrawFameTrophy();

		// Arrow effects and the sweeping highlight are held back until the rows have finished
		// arriving (isEvent is cleared in DrawCursor).
		if (!isEvent) DrawButtonEffect();

		//Contest ranking list
		DrawScrollView(rcBG.x + rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollView_Length);

		if (!isEvent) DrawEventCursor();

	}

	public void DrawFameContest()
	{
		// Needs at least one contest and a selected contest; strWeek is only set by UpdateWeekStr.
		if (gi.listFameTime.Length < 1 || contestNum <= 0) return;

		GUI.Label(rcFameContestStart, strWeek, nameLSt);
	}

	public void DrawFameTrophy()
	{

		if (rankName == null || rankName.Length < 1) return;


		GUI.DrawTexture(new Rect(rcFameTrophy.x, rcFameTrophy.y, rcFameTrophy.width, rcFameTrophy.height), btFameTrophy);

		// Draws entry 0 as first place with a fixed "st" suffix beside the trophy.
		GUI.Label(new Rect(rcFameTrophy.x + rcFameTrophy.width * 0.1f, rcFameTrophy.y + rcFameTrophy.height * 1.01f, gi.width * 0.05f, gi.height * 0.1f), rankRanking[0], numLSt);

		// nameSSt, nameSt_title_19 and nameLSt_24 are shared with DrawRankView, so each change
		// made here is undone right after its label is drawn.
		nameSSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
		GUI.Label(new Rect(rcFameTrophy.x + rcFameTrophy.width * 0.18f, rcFameTrophy.y + rcFameTrophy.height * 1.01f, gi.width * 0.05f, gi.height * 0.09f), "st", nameSSt);


		nameSSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		GUI.DrawTexture(new Rect(rcFameTrophy.x + rcFameTrophy.width * 0.1f, rcFameTrophy.y + rcFameTrophy.height * 1.35f, rcFlag.width, rcFlag.height), gi.GetNationFlagIcon(gi.listRanking[0].nation));

		nameSt_title_19.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(rcFameTrophy.x + rcFameTrophy.width * 0.35f, rcFameTrophy.y + rcFameTrophy.height * 1.05f, gi.width * 0.2f, gi.height * 0.05f), rankTitle[0], nameSt_title_19);

		nameSt_title_19.alignment = TextAnchor.LowerCenter;
		GUI.Label(new Rect(rcFameTrophy.x + rcFameTrophy.width * 0.35f, rcFameTrophy.y + rcFameTrophy.height * 1.22f, gi.width * 0.2f, gi.height * 0.05f), rankName[0], nameLSt_24);


		nameLSt_24.normal.textColor = new Color(0.654f, 0.184f, 0f);
		GUI.Label(new Rect(rcFameTrophy.x + rcFameTrophy.width * 0.35f, rcFameTrophy.y + rcFameTrophy.height * 1.43f, gi.width * 0.3f, gi.height * 0.05f), rankDP[0], nameLSt_24);
		nameLSt_24.normal.textColor = new Color(1f, 0.73f, 0f);

	}

	public void DrawScrollView(float x, float y, float w, float h) {

		cursorPosition = new Rect(x, y, w, h);

		// Lets the content rectangle reach above 0 and below its normal end during overscroll, so
		// BeginScrollView does not clamp the position back. Example: 40 px rows, 14 entries, 9
		// visible rows, y = 240: the limit is 200, so endY = 240 - 200 + 560 = 600.
		float beginY = (scrollPosition.y >= 0 ? 0 : scrollPosition.y);
		float endY = (scrollPosition.y <= rcBackSlot.height * (scrollTotal_Length - scrollView_Length) ?
								rcBackSlot.height * scrollTotal_Length :
								scrollPosition.y - (rcBackSlot.height * (scrollTotal_Length - scrollView_Length)) + rcBackSlot.height * scrollTotal_Length);

		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, beginY, rcBackSlot.width, endY));

		DrawCursor();

		// Row i sits at content y = row height * i and shows entry i + 1, because entry 0 is drawn
		// by DrawFameTrophy. Rows further than a visible area above or one row below the scroll
		// position are skipped.
		for (int i = 0; i < scrollTotal_Length; i++) {

			if (scrollPosition.y - rcBackSlot.height * i < -rcBackSlot.height * scrollView_Length
			    || scrollPosition.y - rcBackSlot.height * i >= rcBackSlot.height * (1)) continue;

			DrawRankView(rcBackSlot.height * i, (i + 1));

		}

		GUI.EndScrollView();

	}

	public void DrawRankView(float y, float idx) {

		// Guards the extra row index against the list length.
		if (idx >= gi.listRanking.Length) return;
		//flag
		GUI.DrawTexture(new Rect(rcBG.x + (gi.width * 0), gi.height * 0 + y, rcFlag.width, rcFlag.height), gi.GetNationFlagIcon(gi.listRanking[(int)idx].nation));

		//ranking
		if (gi.width > 480)
		{
			GUI.Label(new Rect(rcBG.x + gi.width * 0.038f, gi.height * 0.01f + y, gi.width * 0.03f, gi.height * 0.05f), rankRanking[(int)idx], numSt);
			GUI.Label(new Rect(rcBG.x + gi.width * 0.065f, gi.height * 0.01f + y, gi.width * 0.025f, gi.height * 0.05f), ((int)idx < listMark.Length ? listMark[(int)idx] : "th"), nameSSt);
		}
		else GUI.Label(new Rect(rcBG.x + gi.width * 0.045f, gi.height * 0.01f + y, gi.width * 0.05f, gi.height * 0.05f), rankRanking[(int)idx], numSt);

		// A title that would take more than 35% of the row width in the 19 style falls back to the
		// smaller 16 style; names do the same with a 40% limit.
		if (nameSt_title_19.CalcSize(new GUIContent(rankTitle[(int)idx])).x > rcBackSlot.width * 0.35f)
		{
			GUI.Label(new Rect(rcBG.x + gi.width * 0.075f, gi.height * 0.01f + y, gi.width * 0.2f, gi.height * 0.045f), rankTitle[(int)idx], nameSt_title_16);
		}
		else
		{
			GUI.Label(new Rect(rcBG.x + gi.width * 0.075f, gi.height * 0.01f + y, gi.width * 0.2f, gi.height * 0.05f), rankTitle[(int)idx], nameSt_title_19);
		}
		//name

		if (nameLSt_24.CalcSize(new GUIContent(rankName[(int)idx])).x > rcBackSlot.width * 0.4f)
		{
			GUI.Label(new Rect(rcBG.x + gi.width * 0.265f, gi.height * 0.01f + y, gi.width * 0.26f, gi.height * 0.045f), rankName[(int)idx], nameLSt_16);
		}
		else
		{
			GUI.Label(new Rect(rcBG.x + gi.width * 0.265f, gi.height * 0.01f + y, gi.width * 0.26f, gi.height * 0.05f), rankName[(int)idx], nameLSt_24);
		}

		//  bar
		GUI.DrawTexture(new Rect(rcBG.x + gi.width * 0.01f, gi.height * 0.058f + y, rcBackSlot.width, rcScrollLine.height), btScrollLine);

	}

	/// <summary>
	/// After an arrow press, a copy of the pressed arrow grows from 1x to 3x around its centre
	/// while fading out over 0.25 s. With no press, the idle arrows slide outward and fade during a
	/// one-second cycle that restarts when sizeB reaches 10. Each arrow appears only when its
	/// direction can still change contestNum.
	/// </summary>
	public void DrawButtonEffect()
	{
		Color tempColor;

		if (effectBt == ACTIVE_BUTTONLEFT)
		{
			float effectSize = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 4);
			float effectA = Mathf.Lerp(1f, 0f, (Time.time - effectStartTime) * 4);

			// GUI.color is global state; alpha is set back to 1 after each effect so later drawing
			// is not faded.
			tempColor = GUI.color; tempColor.a = effectA; GUI.color = tempColor;

			GUI.DrawTexture(new Rect(rcButtonLeft.x - (rcButtonLeft.width * effectSize - rcButtonLeft.width) / 2, rcButtonLeft.y - (rcButtonLeft.height * effectSize - rcButtonLeft.height) / 2, rcButtonLeft.width * effectSize, rcButtonLeft.height * effectSize), btButtonLeft[1]);

			effectA = 1;

			tempColor = GUI.color; tempColor.a = effectA; GUI.color = tempColor;

			if (effectSize == 3f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}

		else if (effectBt == ACTIVE_BUTTONRIGHT)
		{
			float effectSize = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 4);
			float effectA = Mathf.Lerp(1f, 0f, (Time.time - effectStartTime) * 4);

			tempColor = GUI.color; tempColor.a = effectA; GUI.color = tempColor;

			GUI.DrawTexture(new Rect(rcButtonRight.x - (rcButtonRight.width * effectSize - rcButtonRight.width) / 2, rcButtonRight.y - (rcButtonRight.height * effectSize - rcButtonRight.height) / 2, rcButtonRight.width * effectSize, rcButtonRight.height * effectSize), btButtonRight[1]);

			effectA = 1;

			tempColor = GUI.color; tempColor.a = effectA; GUI.color = tempColor;

			if (effectSize == 3f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
			}
		}

		else
		{
			float sizeA = Mathf.Lerp(1f, 2f, (Time.time - cursorDateStartTime) * 1);
			float sizeB = Mathf.Lerp(1f, 10f, (Time.time - cursorDateStartTime) * 1);

			// Runs from 1 down to 0 over the second, fading the idle arrows while they slide out.
			float moveA = 2 - sizeA;

			tempColor = GUI.color; tempColor.a = moveA; GUI.color = tempColor;

			if (contestNum > minContestStart && !isContest) GUI.Label(new Rect(rcButtonLeft.x + rcButtonLeft.width - (rcButtonLeft.width * sizeA), rcButtonLeft.y, rcButtonLeft.width, rcButtonLeft.height), btButtonLeft[0]);
			if (contestNum < gi.listFameTime.Length && !isContest) GUI.Label(new Rect(rcButtonRight.x - rcButtonLeft.width + (rcButtonRight.width * sizeA), rcButtonRight.y, rcButtonRight.width, rcButtonRight.height), btButtonRight[0]);

			float effectA = 1f;

			tempColor = GUI.color; tempColor.a = effectA; GUI.color = tempColor;

			if (sizeB == 10f)
			{
				cursorDateStartTime = Time.time;
				sizeA = 0;
				sizeB = 0;
			}

		}

	}

	/// <summary>
	/// Row index of the sweeping highlight, running from 0 to delay.
	/// </summary>
	private int Event_y;
	private bool isEvent;

	/// <summary>
	/// Flashes the newest row while rows are still arriving: alpha rises toward 0.5, then falls
	/// from 1 to 0 within 0.125 s of eventTime. Once the flash has ended and the last row is in
	/// place, it starts the sweep in DrawEventCursor and clears isEvent.
	/// </summary>
	public void DrawCursor() {

		bool flag = true;
		float effectA = Mathf.Lerp(0.1f, 2f, (Time.time - eventTime) * 8);
		Color tempColor;

		if (effectA >= 1)
		{
			float effectA2 = 2 - effectA;
			tempColor = GUI.color; tempColor.a = effectA2; GUI.color = tempColor;
		}

		else
		{
			float effectHalf = effectA / 2;
			tempColor = GUI.color; tempColor.a = effectHalf; GUI.color = tempColor;

		}

		if (scrollTotal_Length < scrollView_Length && scrollTotal_Length != gi.listRanking.Length)
			GUI.DrawTexture(new Rect(rcEvent.x, rcEvent.y + rcBackSlot.height * (scrollTotal_Length - 1), rcEvent.width, rcEvent.height), btEvent);

		float effectA1 = 1f;

		tempColor = GUI.color; tempColor.a = effectA1; GUI.color = tempColor;

		if (effectA == 2f)
		{
			effectA = 0.1f;
			// With eventTime at -1 the Lerp stays at 2 on later frames, so the flash does not
			// replay until ExtractRanking adds another row.
			eventTime = -1;
			if (scrollTotal_Length + 1 == gi.listRanking.Length && isEvent == flag)
			{
				randTime = Time.time;
				Event_y = 0;
				isEvent = false;
			}
		}
	}

	public void DrawEventCursor()
	{

		// sp reaches 10 after 0.125 s, and Event_y then steps one row; randTime resets at that
		// point, so ap climbs only to about 1.05 and alpha peaks near 0.5.
		sp = Mathf.Lerp(1, 10f, (Time.time - randTime) * 8);
		ap = Mathf.Lerp(0.1f, 2f, (Time.time - randTime) * 4);
		Color tempColor;

		if (ap < 1)
		{
			float effectHalf = ap / 2;
			tempColor = GUI.color; tempColor.a = effectHalf; GUI.color = tempColor;
		}

		else
		{
			float effectA2 = 1 - (ap / 2);
			tempColor = GUI.color; tempColor.a = effectA2; GUI.color = tempColor;
		}
		// With delay 100 and 9 visible rows, the highlight is drawn only while Event_y is 91 to
		// 99, at row offsets 1 to 9. Event_y counts 0 to 100 and wraps, so one cycle is at least
		// 101 steps of 0.125 s and the sweep shows for 9 of them.
		if ((Event_y > delay - scrollView_Length - 1) && (Event_y < delay))
			GUI.DrawTexture(new Rect(rcBackSlot.x, rcBackSlot.y + rcEvent.y + rcBackSlot.height * (Event_y - (delay - scrollView_Length - 1)), rcEvent.width, rcEvent.height), btEvent);

		float effectA1 = 1f;

		tempColor = GUI.color; tempColor.a = effectA1; GUI.color = tempColor;

		if (sp == 10f)
		{
			randTime = Time.time;
			if (Event_y < delay) Event_y++;
			else Event_y = 0;
		}

	}

}
