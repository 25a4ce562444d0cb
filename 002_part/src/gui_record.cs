/*
 * Shows a player-statistics popup that slides in from the right, fetches the current user's record
 * over the network, and lists label/value rows in a vertically draggable scroll view. LoadRes must
 * run first to resolve the shared scene objects, textures and rectangles, and RecordSlide then
 * makes the panel visible. When the slide-in ends, DrawGUI sends SetRecordText, which fills two
 * parallel lists and lets ExtractRecord reveal the rows one at a time. Update polls input for
 * closing and dragging, while DrawGUI draws and advances the animations, so both read and write
 * the same timing and flag fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_record : MonoBehaviour 
{
	// Reference System Variables ---------------------------
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	private NetAdaptor net;
	// Resource Variables -----------------------------------
	Texture2D bg;
	Texture2D btBackSlot;
	/// <summary>
	/// Filled in LoadRes: index 0 is drawn normally, index 1 while the close button is active, and
	/// index 2 as the expanding press effect.
	/// </summary>
	Texture2D[] btClose;

	// Coordinate Variables ---------------------------------
	Rect rcBG;
	Rect rcBackSlot;
	Rect rcSlot;
	Rect rcClose;
	Rect rcHonor;

	// Animation Variables ----------------------------------
	float cursorStartTime = 0;
	float scrollStartTime = 0;
	float scrollStartTime_1 = 0;
	float halfStartTime = 0;
	
	// Logic Variables --------------------------------------
	float scale;
	float sc2;
	float startTime;
	bool isShow = false;
	bool isSlideIn = false;
	bool isSlideOut = false;
	int slideX = 0;
	bool isKeyBlock = false;
	GUIStyle nameSt;
	GUIStyle nameLSt;
	GUIStyle nameCSt;
	
	Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Rectangle of the scroll view as last drawn by DrawScrollView; UpdateSlide tests it to decide
	/// whether a drag began over the list, so it is all zero until the first draw.
	/// </summary>
	Rect cursorPosition;
	Vector2 btEvent = Vector2.zero;
	bool faceClick = false;
	Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// DownPosX and DownScrollPosX hold the pointer's screen y and the scroll offset at the moment
	/// a drag begins.
	/// </summary>
	float DownPosX;
	float DownScrollPosX;
	float moveRangeX;
	float moveTime;
	float MoveScrollX;
	bool isScrollDragFlag;
	bool isScrollClickButton;
	bool isScrollMoveSlide;
	bool isScrollhalfSlide;
	/// <summary>
	/// Set by slide while dragging: true when the offset lies between 0 and the last full page,
	/// false in the overscroll zones above or below that range.
	/// </summary>
	bool isScrollOutLine;
	/// <summary>
	/// Rows visible at once; DrawGUI makes the view this many row heights tall.
	/// </summary>
	int  scrollView_Length = 6;
	/// <summary>
	/// Rows revealed so far; ExtractRecord grows it, and it bounds both the draw loop and the
	/// scroll limits.
	/// </summary>
	int  ScrollTotal_Length = 0;
	
	public GUISkin scrollSkin;
	
	int selected = -1;
	
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_CLOSE = 1;
	public static int ACTIVE_HELP;
	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;
	float effectStartTime;

	/// <summary>
	/// Parallel lists: entry i of each forms row i, so entries must be added to both in the same
	/// order.
	/// </summary>
	UnityScript.Lang.Array TextLists = new UnityScript.Lang.Array();
	UnityScript.Lang.Array ValueLists = new UnityScript.Lang.Array();
		
	/// <summary>
	/// Horizontal offset added to every x that DrawGUI draws at; public, defaulting to 0.
	/// </summary>
	public float ad = 0;
	// <All-Branch Procedure> -------------------------------
	public virtual void LoadRes(AssetBundle ab)
	{
		// If a named object is missing, GameObject.Find returns null and the GetComponent call
		// throws.
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));

		scale = gi.GetScale();	
		sc2 = gi.GetResourcesScale();
		
		// 리소스 로딩 -------
		bg = (Texture2D)Resources.Load("gui/Popup_Bg02",typeof(Texture2D));
		btBackSlot = (Texture2D)ab.Load("Popup_Img04", typeof(Texture2D));

		btClose = new Texture2D[3];
		btClose[0] = (Texture2D)Resources.Load("gui/Btn_Close_no",typeof(Texture2D));
		btClose[1] = (Texture2D)Resources.Load("gui/Btn_Close_pr",typeof(Texture2D));
		btClose[2] = (Texture2D)Resources.Load("gui/button_effect",typeof(Texture2D));
							
		scrollSkin = (GUISkin)Resources.Load("skin_rank",typeof(GUISkin));

        // 위치 초기화 ------ 
        rcBG = new Rect((gi.width - (bg.width * sc2 * 1.5f)) / 2, gi.height*0.1f, bg.width*sc2*1.5f, bg.height*sc2*1.4f);
        // One row slot, inset 10% of the panel width and 24% of its height; its height is the row
        // pitch used by all the scroll math.
        rcBackSlot = new Rect(rcBG.x + rcBG.width * 0.1f, rcBG.y + rcBG.height*0.24f, (int)(btBackSlot.width * scale * 1.3f), (int)(btBackSlot.height * scale * 1.3f));
        // Close button sits at the top right, inset 0.1 of its own width from the right edge and
        // 0.1 of its height from the top.
        rcClose = new Rect(rcBG.x + rcBG.width-btClose[0].width*sc2*1.1f, rcBG.y + btClose[0].height*sc2*0.1f, btClose[0].width*sc2, btClose[0].height*sc2);
	}

	/// <summary>
	/// Builds the three text styles, choosing fonts by language and by whether the screen height
	/// exceeds 320, and resets the animation state; isShow stays false, so nothing draws until
	/// RecordSlide.
	/// </summary>
	public virtual void ShowRecord()
	{
		font_list font_texture = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		nameSt = new GUIStyle();
		
		nameSt.alignment = TextAnchor.MiddleLeft;
		
		nameSt.normal.textColor = new Color(1, 1, 1);
		if (gi.IsLangKr()) nameSt.font = (gi.height > 320) ? font_texture.han19 : font_texture.han12;
		else if (gi.IsLangEn()) nameSt.font = (gi.height > 320) ? font_texture.font16 : font_texture.font10;
		else nameSt.font = (gi.height > 320) ? font_texture.japan19 : font_texture.japan12;
		
		nameLSt = new GUIStyle();
		
		nameLSt.alignment = TextAnchor.UpperLeft;
		
		nameLSt.normal.textColor = new Color(1, 1, 1);
		nameLSt.font = (gi.height > 320) ? font_texture.font30 : font_texture.font24;
		
		nameCSt = new GUIStyle();
		
		nameCSt.alignment = TextAnchor.LowerCenter;
		
		nameCSt.normal.textColor = new Color(1, 0.5f, 0.4f);
		nameCSt.font = (gi.height > 320) ? font_texture.font24 : font_texture.font16;
		
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = false;
		cursorStartTime = 0;
		scrollStartTime = 0;
		// One screen width to the right is where the slide-in starts.
		slideX = gi.width;
		
		ScrollTotal_Length = 0;
		scrollView_Length = 6;
	}
	
	public virtual void HideRecordSide()
	{
		startTime = Time.time;
		isSlideOut = true;
		slideX = 0;
	}	
	
	/// <summary>
	/// Makes the panel visible and restarts the slide-in from the right edge; clearing
	/// ScrollTotal_Length hides the rows until they are reloaded after the slide-in ends.
	/// </summary>
	public virtual void RecordSlide()
	{
		isShow = true;
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		
		isKeyBlock = false;
		slideX = gi.width;
		sfx.Play(play_sound.SFX_SLIDE_01);
		ScrollTotal_Length = 0;
	}
	
	public virtual void Update()
	{
		if (!isShow || isKeyBlock == true || !gi.isInputAvail) return;
		
		// A new UpdateButton coroutine starts every frame and ends at once unless a close press is
		// seen; the isKeyBlock it sets stops Update from starting more during its wait.
		StartCoroutine_Auto(UpdateButton());
		UpdateSlide();
	}

	public virtual IEnumerator UpdateButton()
	{
		if (!isShow || !gi.isInputAvail) yield break;
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			activeBt = ACTIVE_CLOSE;
			effectBt = ACTIVE_CLOSE;
			effectStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
			isKeyBlock = true;
			// 1.2 s covers the 0.125 s press effect plus the slide-out of at most 1 s that DrawGUI
			// starts when the effect ends.
			yield return new WaitForSeconds(1.2f);
			
			gi.mainMode = game_info.MAINMODE_NONE;
			// Resetting the offset makes the next opening start at the top of the list.
			scrollPosition.y = 0;
			yield break;
		}
		else
		{
			Vector3 mp = (Vector3)gi.GetMousePos();
			if (Input.GetMouseButtonDown(0))
			{
				if (rcClose.Contains(mp))
				{
					activeBt = ACTIVE_CLOSE;
					effectBt = ACTIVE_CLOSE;
					effectStartTime = Time.time;
					sfx.Play(play_sound.SFX_TOUCH);
					isKeyBlock = true;
					yield return new WaitForSeconds(1.2f);
					
					gi.mainMode = game_info.MAINMODE_NONE;
					scrollPosition.y = 0;
				}
			}
		}
	}

	/// <summary>
	/// Turns pointer input into a drag state for slide: a press records the start, holding past a
	/// threshold begins a drag, and release after a drag starts the coasting phase.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown (0)) {
			DownPosX = (Input.mousePosition.y);
			isScrollClickButton = true;
		} else if (Input.GetMouseButton (0)) {
			if (!isScrollDragFlag) {
				// A drag begins only after the pointer moves more than 10 px vertically from the
				// press point and is inside the last drawn view rectangle; smaller moves never
				// start one.
				if ((DownPosX-10) > Input.mousePosition.y || (DownPosX+10) < Input.mousePosition.y)
					if (gi.GetMousePos().x >= cursorPosition.x)
						if (gi.GetMousePos().x < (cursorPosition.x + cursorPosition.width))
							if (gi.GetMousePos().y > cursorPosition.y)
								if (gi.GetMousePos().y <= (cursorPosition.y + cursorPosition.height))
				{
					// With six or fewer rows everything fits, so no drag starts; this return also
					// skips slide for that frame.
					if (ScrollTotal_Length <= scrollView_Length) return;
					
					isScrollDragFlag = true;
					DownPosX = (Input.mousePosition.y);
					DownScrollPosX = scrollPosition.y;
					scrollStartTime = (Time.time);
				}
			}
		} else if (Input.GetMouseButtonUp (0)) {
			// Both timers restart on release: cursorStartTime drives the coasting decay and
			// halfStartTime the later snap.
			if (isScrollDragFlag) {
				isScrollDragFlag = false;
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				cursorStartTime = (Time.time);
				halfStartTime = (Time.time);
			}
		}
		
		slide ();
	}


	/// <summary>
	/// Runs up to three phases each frame: follow the pointer while dragging, coast after release,
	/// then snap the offset to a row boundary.
	/// </summary>
	public virtual void slide()
	{
		if (isScrollDragFlag) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// Offset equals the offset at drag start plus the pointer's screen-y movement since
			// then.
			MoveScrollX = (DownScrollPosX + (Input.mousePosition.y - DownPosX));
			
			float ViewCount = (scrollView_Length-1);
			float ResetPos = (0);
			// With row height 50, six visible rows and 22 rows, the offset is clamped to
			// -250..1050; only inside 0..800 is isScrollOutLine set true.
			if ((MoveScrollX) < ((-rcBackSlot.height) * ViewCount)) {
				MoveScrollX = (-rcBackSlot.height) * ViewCount;
				isScrollOutLine = false;
			} else if (((MoveScrollX) >= ((-rcBackSlot.height) * ViewCount)) && ((MoveScrollX) < ResetPos)) {
				MoveScrollX = (MoveScrollX);
				isScrollOutLine = false;
			} else if ((MoveScrollX) > ((rcBackSlot.height) * (ScrollTotal_Length-1))) {
				MoveScrollX = (rcBackSlot.height) * (ScrollTotal_Length-1);
				isScrollOutLine = false;
			} else if (((MoveScrollX) <= ((rcBackSlot.height) * (ScrollTotal_Length-1))) && ((MoveScrollX) > ((ScrollTotal_Length-scrollView_Length)*rcBackSlot.height))) {
				MoveScrollX = (MoveScrollX);
				isScrollOutLine = false;
			} else isScrollOutLine = true;
			
			scrollPosition = new Vector2 (scrollPosition.x, MoveScrollX);
			scrollStartTime_1 = (Time.time);
			
			// Seconds since the drag began, later used to scale the coasting speed.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if (isScrollMoveSlide) {
			if (MoveScrollX == DownScrollPosX)
				return;
			
			// Inside the normal range the coasting amount is the drag distance; in an overscroll
			// zone it is the absolute offset.
			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;
			
			if (moveTime > 1) moveTime = 0.9f;
			
			// Per-frame step: in the normal range a 200 px drag over 0.5 s gives 200 / (0.5 * 100)
			// = 4 px per frame; otherwise the full amount.
			float curt = (moveRangeX) / ((!isScrollOutLine ? 1 : moveTime )*(!isScrollOutLine ? 1 : 100));
			// Past the last full page the offset is pinned to that limit before the decaying step
			// is added, so it eases back toward the limit.
			if ((scrollPosition.y > ((rcBackSlot.height) * (ScrollTotal_Length-scrollView_Length)))) {
				scrollPosition.y = (rcBackSlot.height) * (ScrollTotal_Length-scrollView_Length);
				if (!isScrollOutLine) curt = curt - scrollPosition.y;
				// The Lerp factor reaches 1 after 0.5 s, when the step becomes 0 and the snap
				// phase takes over.
				float SlideTemp2 = Mathf.Lerp (curt, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + SlideTemp2;
				if (SlideTemp2 == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {
				float SlideTemp = Mathf.Lerp (curt, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + SlideTemp;
				if (SlideTemp == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		
		if (isScrollhalfSlide) {
			// Remainder past the last row boundary; e.g. row height 50 and offset 820 give 20,
			// below half, so the offset is pulled back toward 800.
			float nx = scrollPosition.y % rcBackSlot.height;
			if (nx >= rcBackSlot.height/2) {
				// The factor reaches 1 after about 3.3 s; the remainder is recomputed each frame,
				// so the motion eases in, and the phase ends once the step equals the whole
				// remainder.
				float SlideTemp2 = Mathf.Lerp (0, rcBackSlot.height - nx, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y + SlideTemp2;
				if (SlideTemp2 == (rcBackSlot.height - nx)) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if (nx < rcBackSlot.height/2) {
				float SlideTemp = Mathf.Lerp (0, nx, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y - SlideTemp;
				if (SlideTemp == nx) {
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Advances the slide animations, draws the panel, close button, title and rows, and plays the
	/// close effect, which in turn starts the slide-out.
	/// </summary>
	public virtual void DrawGUI()
	{
		if (!isShow) return;
		
		// Animation <Slide-In/Slide-Out>
		if (isSlideIn)
		{
			// Feeding slideX back into Lerp with a growing factor eases it toward 0; the int cast
			// lets it reach exactly 0, within 2 s at most.
			slideX = (int)(Mathf.Lerp(slideX, 0, (Time.time - startTime) * 0.5f));
			if (slideX == 0)
			{
				isSlideIn = false;
				// Data is requested only after the panel has fully slid in.
				SendMessage("SetRecordText");
			}
		}
		else if (isSlideOut)
		{
			// Completes within 1 s; clearing isKeyBlock here lets the next opening accept input
			// again.
			slideX = (int)(Mathf.Lerp(slideX, gi.width, (Time.time - startTime) * 1));
			if (slideX == gi.width)
			{
				isSlideOut = false;
				isShow = false;
				isKeyBlock = false;
			}
		}
		else slideX = 0;

		GUI.DrawTexture(new Rect(ad + slideX + rcBG.x, rcBG.y, rcBG.width, rcBG.height), bg);
		float posX = ad + slideX;
		GUI.DrawTexture(new Rect(posX + rcClose.x, rcClose.y, rcClose.width, rcClose.height), btClose[(activeBt == ACTIVE_CLOSE) ? 1 : 0]);

		GUIContent myContent = new GUIContent("STATS");
        Vector2 myVector2 = nameLSt.CalcSize(myContent);
		// Title width comes from CalcSize so the text is not clipped; it shares the close button's
		// y and height.
		GUI.Label(new Rect(posX + rcBG.x + rcBG.width * 0.05f, rcClose.y, myVector2.x, rcClose.height), myContent, nameLSt);

		GUI.skin = scrollSkin;
		// View height is scrollView_Length rows, e.g. 6 * 50 = 300.
		DrawScrollView (posX + rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollView_Length);
		
		if (effectBt == ACTIVE_CLOSE)
		{
			// Animation <Begin>
			float size = Mathf.Lerp(1, 3, (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color effectColor = GUI.color;
			effectColor.a = alpha;
			GUI.color = effectColor;
			GUI.DrawTexture(new Rect (rcClose.x - (rcClose.width * size - rcClose.width) / 2, rcClose.y - (rcClose.height * size - rcClose.height) / 2, rcClose.width * size, rcClose.height * size), btClose[2]);
			effectColor = GUI.color;
			effectColor.a = 1;
			GUI.color = effectColor;
			// When the effect is done, the button state is cleared and the slide-out begins.
			if (size == 3)
			{
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
				effectBt = ACTIVE_NONE;
				isSlideOut = true;
				startTime = Time.time;
			}
		}
	}
	
	public virtual void DrawScrollView(float x, float y, float w, float h)
	{
		cursorPosition = new Rect (x, y, w, h);
		
		// Content top follows a negative offset so overscroll above the first row still shows.
		float scrollPos1 = (scrollPosition.y >= 0) ? 0 : scrollPosition.y;
		// Content height grows by any offset past the last full page, e.g. offset 850 with limit
		// 800 and 22 rows of 50 gives 850 - 800 + 1100 = 1150.
		float scrollPos2 = (scrollPosition.y <= ((rcBackSlot.height) * (ScrollTotal_Length-scrollView_Length))) ? (rcBackSlot.height * ScrollTotal_Length) : scrollPosition.y - rcBackSlot.height * (ScrollTotal_Length-scrollView_Length) + rcBackSlot.height*ScrollTotal_Length;
		scrollPosition = GUI.BeginScrollView (cursorPosition, scrollPosition, new Rect (0, scrollPos1, rcBackSlot.width, scrollPos2));
		
		for (int i = 0 ; i < ScrollTotal_Length ; i++) {
			// Only rows near the view are drawn: at offset 100 with row height 50, rows 2 through
			// 8 pass both tests.
			if (scrollPosition.y - (rcBackSlot.height*i) < -rcBackSlot.height*scrollView_Length) continue;
			if (scrollPosition.y - (rcBackSlot.height*i) >= rcBackSlot.height*1) continue;
			
			GUI.DrawTexture (new Rect(0, rcBackSlot.height*i, rcBackSlot.width, rcBackSlot.height), btBackSlot);
			DrawRecordView (rcBackSlot.height*i, i);
		}
		
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Rows that ExtractRecord has counted but that have no text yet, and all rows after a failed
	/// load, are skipped.
	/// </summary>
	public virtual void DrawRecordView(float height, float idx)
	{
		if (idx < 0 || idx >= TextLists.length) return;
		string str1 = (string)TextLists[(int)idx];
		string str2 = (string)ValueLists[(int)idx];

		// Korean labels use a narrower first column; positions are relative to the scroll content,
		// so they use panel width rather than screen x.
		if (gi.IsLangKr())
		{
			GUI.Label(new Rect(rcBG.width * 0.05f, gi.height*0.02f + height, gi.width*0.4f, gi.height*0.045f), str1, nameSt);
			GUI.Label(new Rect(rcBG.width * 0.45f, gi.height*0.025f + height, gi.width*0.2f, gi.height*0.045f), str2, nameCSt);
		}
		else
		{
			GUI.Label(new Rect(rcBG.width * 0.01f, gi.height*0.02f + height, gi.width*0.45f, gi.height*0.045f), str1, nameSt);
			GUI.Label(new Rect(rcBG.width * 0.5f, gi.height*0.025f + height, gi.width*0.2f, gi.height*0.045f), str2, nameCSt);
		}
	}

	/// <summary>
	/// Reloads both lists from the network and then reveals the rows; called by message once the
	/// slide-in ends.
	/// </summary>
	public virtual IEnumerator SetRecordText()
	{
		TextLists.Clear();
		ValueLists.Clear();
		
		yield return net.StartCoroutine_Auto(net.SendGetRecord());
		// On a nonzero error code a notice is shown and the lists stay empty, so no rows are
		// drawn.
		if (net.errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			while (!gi.isInputAvail) yield return null;
			yield break;
		}
		// 22 labels whose order must match the 22 values added below.
		TextLists.Add(gi.IsLangKr() ? "총 경기 횟수" : (gi.IsLangEn() ? "Total number of matches" : "トータルのゲーム数"));
		TextLists.Add(gi.IsLangKr() ? "총 승리 횟수" : (gi.IsLangEn() ? "Total number of victories" : "トータルの勝利数"));
		TextLists.Add(gi.IsLangKr() ? "총 패배 횟수" : (gi.IsLangEn() ? "Total number of losses" : "トータルの敗北数"));
		TextLists.Add(gi.IsLangKr() ? "연승 횟수" : (gi.IsLangEn() ? "Most consecutive wins" : "連勝数"));	
		TextLists.Add(gi.IsLangKr() ? "상위 유저에게 승리 횟수" : (gi.IsLangEn() ? "Wins against higher titled players" : "上位ユーザーからの勝利数"));
		TextLists.Add(gi.IsLangKr() ? "하위 유저에게 승리 횟수" : (gi.IsLangEn() ? "Wins against lower titled players" : "下位ユーザーからの勝利数"));
		TextLists.Add(gi.IsLangKr() ? "하위 유저에게 패배 횟수" : (gi.IsLangEn() ? "Losses against lower titled players" : "下位ユーザーからの敗北数"));
		TextLists.Add(gi.IsLangKr() ? "타율 [전체]" : (gi.IsLangEn() ? "Batting Average" : "打率「全体」"));
		TextLists.Add(gi.IsLangKr() ? "총 홈런 개수" : (gi.IsLangEn() ? "Total number of homeruns" : "ホームラン数"));
		TextLists.Add(gi.IsLangKr() ? "경기당 최고 홈런 개수" : (gi.IsLangEn() ? "Most homeruns in a game" : "1ゲーム内の最高ホームラン数"));
		TextLists.Add(gi.IsLangKr() ? "총 예고 홈런 개수" : (gi.IsLangEn() ? "Total number of called homeruns" : "予告ホームラン数"));
		TextLists.Add(gi.IsLangKr() ? "경기당 최고 예고 홈런 개수" : (gi.IsLangEn() ? "Most called homeruns in a game" : "1ゲーム内の予告ホームラン数"));
		TextLists.Add(gi.IsLangKr() ? "총 싸이클링 개수" : (gi.IsLangEn() ? "Total number of cycling" : "サイクリング数"));
		TextLists.Add(gi.IsLangKr() ? "경기당 최고 싸이클링 개수" : (gi.IsLangEn() ? "Most cyclings in a game" : "1ゲーム内の最高サイクリング数"));
		TextLists.Add(gi.IsLangKr() ? "총 크래쉬 횟수" : (gi.IsLangEn() ? "Total number of crashes" : "クラッシュ数"));
		TextLists.Add(gi.IsLangKr() ? "경기당 최고 크래쉬 횟수" : (gi.IsLangEn() ? "Highest number of crashes in each game" : "1ゲーム内の最高クラッシュ数"));
		TextLists.Add(gi.IsLangKr() ? "경기당 최고 홈런 콤보 개수" : (gi.IsLangEn() ? "Most combo homeruns in a game" : "1ゲーム内の最高ホームランコンボ数"));
		TextLists.Add(gi.IsLangKr() ? "총 파울 개수" : (gi.IsLangEn() ? "Total number of fouls" : "ファウル数"));
		TextLists.Add(gi.IsLangKr() ? "최고 비거리" : (gi.IsLangEn() ? "Longest Distance" : "最高飛距離"));
		TextLists.Add(gi.IsLangKr() ? "최고 스코어 [ARCADE]" : (gi.IsLangEn() ? "Highest Score [Arcade]" : "最高スコア[アーケード]"));
		TextLists.Add(gi.IsLangKr() ? "최고 스코어 [VS USER]" : (gi.IsLangEn() ? "Highest Score [VS User]" : "最高スコア[VSユーザー]"));
		TextLists.Add(gi.IsLangKr() ? "아케이드 모드 경기 횟수" : (gi.IsLangEn() ? "Total number of games in Arcade Mode" : "アーケードモードでのゲーム数"));
		
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.total));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.win));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.lose));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.winStreak));	
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.winSuperior));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.winInferior));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.loseinferior));
		string avg;
		// Exactly 1 shows as "1.000"; a longer string such as "0.33333" is cut by Substring(1, 4)
		// to ".333".
		if (gi.curUser.record.average == 1) avg = "1.000";
		else avg = "" + gi.curUser.record.average;
		if (avg.Length > 5) avg = avg.Substring(1,4);
		ValueLists.Add(avg);
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrTotalSum));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrTotalMax));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrNoticedSum));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrNoticedMax));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrCyclingSum));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrCyclingMax));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrCrashSum));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrCrashMax));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.hrComboMax));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.foulSum));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.bestDistance));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.bestScoreArcade));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.bestScoreMatchup));
		ValueLists.Add(game_info.Num2Comma3(gi.curUser.record.progressArcade));
	
		yield return StartCoroutine_Auto(ExtractRecord());
	}
	
	/// <summary>
	/// Counts the rows up one every 0.025 s, so 22 rows appear over about 0.55 s and dragging only
	/// unlocks once more than six are shown.
	/// </summary>
	public virtual IEnumerator ExtractRecord()
	{
		ScrollTotal_Length = 0;
		
		for (int i = 0; i < TextLists.length; i++)
		{
			ScrollTotal_Length++;

			yield return new WaitForSeconds(0.025f);
		}
	}
}
