/*
 * Draws and runs a slide-in panel that lists rivals in a vertically scrolling view, with honor
 * icons, win/lose counts and a delete button on each row, plus a confirmation popup. LoadRes must
 * run first to fetch the shared components and textures; ShowRivalSideMenu then builds text styles
 * and layout rectangles from those texture sizes and resets state through ShowRival. Update
 * handles button presses (UpdateButton) and drag scrolling with inertia and row snapping
 * (UpdateSlide), while DrawGUI animates the panel and popup and paints the rows. Both halves share
 * fields such as scrollPosition, scrollTotal_Length, isPop and effectBt. Row data is read from
 * gi.listRivals and gi.listRanking, and deletions go through the NetAdaptor.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class rivals_side_menu : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	private GameObject bgm;
	private NetAdaptor net;
	private GUIStyle nameSSt;
	private GUIStyle numSt;
	private GUIStyle numLSt;
	private GUIStyle nameSt;
	private GUIStyle nameLSt;
	private GUIStyle homerunSt;
	private Texture2D nationFlag;
	private float scale;
	private float scale_sub;
	private float startTime;
	private float startSubTime;
	private bool isShow;
	private bool isKeyBlock;
	private bool isSlideIn;
	private bool isSlideOut;
	/// <summary>
	/// Horizontal offset of the whole panel. It starts at gi.width, fully off the right edge, and
	/// DrawGUI eases it to 0 to slide in, or back to gi.width to slide out.
	/// </summary>
	private int slideX;
	private bool isLoading;
	private bool pop_isSlideIn;
	private bool pop_isSlideOut;
	private bool isPop;
	/// <summary>
	/// Current drawn height of the popup background, grown from 0 to rcPop.height on open and
	/// shrunk back to 0 on close.
	/// </summary>
	private float pop_slideX;
	private int popState;
	/// <summary>
	/// Left at its default of 0; DrawPop uses it as the import popup state. The popState value
	/// selects the popup text and whether it shows OK plus Cancel or a single centred OK.
	/// </summary>
	private int POP_STATE_IMPORT;
	private int POP_STATE_CHALLENGE = 1;
	private int POP_STATE_RIVAL_SUCCESS = 2;
	private int POP_STATE_RIVAL_FAIL = 3;
	private int POP_STATE_RIVAL_NOLIST = 4;
	private int POP_STATE_RIVAL_DEL = 5;
	private Texture2D[] btHonor;
	private Texture2D btBG;
	private Texture2D btList;
	private Texture2D[] btImport;
	private Texture2D[] btChallenge;
	private Texture2D[] btDel;
	private Texture2D[] btAccept;
	private Texture2D[] btResult;
	private Texture2D btEffect;
	private Texture2D btHonorBg;
	private Texture2D btPop;
	private Texture2D[] btPopOK;
	private Texture2D[] btPopCancel;
	private Rect rcBG;
	private Rect rcBackSlot;
	private Rect rcImport;
	private Rect rcChallenge;
	private Rect rcDel;
	private Rect rcAccept;
	private Rect rcResult;
	private Rect rcHonor;
	private Rect rcPop;
	private Rect rcPopOK;
	private Rect rcPopOK_Middle;
	private Rect rcPopCancel;
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Screen rectangle of the scroll view from the last DrawScrollView call; UpdateSlide uses it
	/// to decide whether a drag started over the list.
	/// </summary>
	private Rect cursorPosition;
	private bool faceClick;
	private Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// Despite the name, this holds the mouse y position at press time, the vertical drag anchor.
	/// </summary>
	private float DownPosX;
	private float DownScrollPosX;
	private GUISkin scrollSkin;
	private float moveRangeX;
	private float moveTime;
	private float MoveScrollX;
	private float effectStartTime;
	private float cursorStartTime;
	private float scrollStartTime;
	private float scrollStartTime_1;
	private float halfStartTime;
	private float autoStartTime;
	private float loopStartTime;
	private bool isScrollDragFlag;
	private bool isScrollClickButton;
	private bool isScrollMoveSlide;
	private bool isScrollhalfSlide;
	/// <summary>
	/// Number of rows currently in the list. It is reset to 0 and raised one at a time by
	/// SetFriendsList, so rows appear gradually.
	/// </summary>
	private int scrollTotal_Length = 10;
	/// <summary>
	/// Rows visible at once; the scroll view is this many rows of rcBackSlot.height tall.
	/// </summary>
	private int scrollView_Length = 6;
	/// <summary>
	/// True only when the drag position ends inside the normal range 0 to (scrollTotal_Length -
	/// scrollView_Length) rows; false while overscrolled past either end.
	/// </summary>
	private bool isScrollOutLine;
	/// <summary>
	/// Button codes shared by activeBt, which picks the pressed texture, and effectBt, which picks
	/// which burst animation DrawEffect or DrawPopEffect plays.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_IMPORT = 0;
	public static int ACTIVE_DEL = 1;
	public static int ACTIVE_ACCEPT = 2;
	public static int ACTIVE_CHALLENGE = 3;
	public static int ACTIVE_POPOK = 4;
	public static int ACTIVE_POPOK_M = 5;
	public static int ACTIVE_POPCANCEL = 6;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float lastRefreshTime;
	private int REFRESH_INTERVAL = 5;
	/// <summary>
	/// num3, listNum and subNum form a compact honor table built by SetupHonorIconList: num3 holds
	/// non-zero honor values, listNum their slot index 0 to 5, and subNum the start offset of each
	/// row's entries.
	/// </summary>
	private int[] num3;
	private int listAdd;
	private int[] listNum;
	private int[] subNum;
	private int clickNum;
	private int delNum;
	/// <summary>
	/// Row index under the pointer at press time, from GetIdxByMousePos: a row number for the
	/// challenge button, row + 10 for the delete button, or -1 for none.
	/// </summary>
	private int effItemIdx = -1;
	public virtual void Start()
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
	}
	public virtual void LoadRes(AssetBundle ab)
	{
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		// Fetches gi again so the resource loading works even if Start has not run yet.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		btBG = (Texture2D)ab.Load("rival_list_bg", typeof(Texture2D));
		btList = (Texture2D)ab.Load("rival_list", typeof(Texture2D));
		// Six textures as three normal/pressed pairs; DrawGUI picks the pair from
		// gi.curUser.idType.
		btImport = new Texture2D[6];
		btImport[0] = (Texture2D)ab.Load("rival_import_btn_01_no", typeof(Texture2D));
		btImport[1] = (Texture2D)ab.Load("rival_import_btn_01_pr", typeof(Texture2D));
		btImport[2] = (Texture2D)ab.Load("rival_import_btn_02_no", typeof(Texture2D));
		btImport[3] = (Texture2D)ab.Load("rival_import_btn_02_pr", typeof(Texture2D));
		btImport[4] = (Texture2D)ab.Load("rival_import_btn_03_no", typeof(Texture2D));
		btImport[5] = (Texture2D)ab.Load("rival_import_btn_03_pr", typeof(Texture2D));
		btChallenge = new Texture2D[2];
		btChallenge[0] = (Texture2D)ab.Load("rival_challenge_no", typeof(Texture2D));
		btChallenge[1] = (Texture2D)ab.Load("rival_challenge_pr", typeof(Texture2D));
		btDel = new Texture2D[2];
		btDel[0] = (Texture2D)ab.Load("rival_del_no", typeof(Texture2D));
		btDel[1] = (Texture2D)ab.Load("rival_del_pr", typeof(Texture2D));
		btAccept = new Texture2D[2];
		btAccept[0] = (Texture2D)ab.Load("rival_accept_no", typeof(Texture2D));
		btAccept[1] = (Texture2D)ab.Load("rival_accept_pr", typeof(Texture2D));
		btResult = new Texture2D[3];
		btResult[0] = (Texture2D)ab.Load("rival_win", typeof(Texture2D));
		btResult[1] = (Texture2D)ab.Load("rival_lose", typeof(Texture2D));
		btResult[2] = (Texture2D)ab.Load("rival_wait", typeof(Texture2D));
		btHonorBg = (Texture2D)ab.Load("honor_bg", typeof(Texture2D));
		// These assets come from Resources rather than the bundle.
		btEffect = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		btPop = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
		btPopOK = new Texture2D[2];
		btPopOK[0] = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
		btPopOK[1] = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
		btPopCancel = new Texture2D[2];
		btPopCancel[0] = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
		btPopCancel[1] = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));
	}
	/// <summary>
	/// Must be called after LoadRes, because every layout rectangle below is sized from the loaded
	/// textures' pixel sizes.
	/// </summary>
	public virtual void ShowRivalSideMenu()
	{
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		// Screens 320 pixels tall or less get the smaller font of each pair.
		numSt.font = ((gi.height <= 320) ? fl.font16 : fl.font24);
		numLSt = new GUIStyle();
		numLSt.alignment = TextAnchor.LowerCenter;
		numLSt.normal.textColor = new Color(0.921f, 0.172f, 0.196f);
		numLSt.font = ((gi.height <= 320) ? fl.font24 : fl.font48);
		nameSSt = new GUIStyle();
		nameSSt.alignment = TextAnchor.LowerLeft;
		nameSSt.normal.textColor = new Color(0.286f, 0.286f, 0.286f);
		nameSSt.font = ((gi.height <= 320) ? fl.font12 : fl.font16);
		nameSt = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(0.41f, 0.56f, 0.63f);
		nameSt.font = ((gi.height <= 320) ? fl.han12 : fl.han19);
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.LowerLeft;
		nameLSt.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		nameLSt.font = ((gi.height <= 320) ? fl.han19 : fl.han24);
		homerunSt = new GUIStyle();
		homerunSt.alignment = TextAnchor.LowerLeft;
		homerunSt.normal.textColor = new Color(0.35f, 0.5f, 0.6f);
		homerunSt.font = ((gi.height <= 320) ? fl.font10 : fl.font16);
		scale = gi.GetScale();
		scale_sub = gi.GetResourcesScale();
		// The background is drawn at 118% of its scaled size, centred horizontally and placed 17%
		// down the screen; the list slots start 20% into it.
		rcBG = new Rect((gi.width - (float)btBG.width * scale * 1.18f) / 2, (float)gi.height * 0.17f, (float)btBG.width * scale * 1.18f, (float)btBG.height * scale * 1.18f);
		rcBackSlot = new Rect(rcBG.x, rcBG.y + rcBG.height * 0.2f, rcBG.width, (float)btList.height * scale);
		rcImport = new Rect(rcBG.x + rcBG.width * 0.8f, rcBG.y + rcBG.height * 0.05f, (float)btImport[0].width * scale, (float)btImport[0].height * scale);
		// Challenge, accept and result share one position since a row shows only one of them;
		// delete sits further right at 85% of the screen width.
		rcChallenge = new Rect(rcBackSlot.x + rcBG.x + (float)gi.width * 0.65f, rcBackSlot.y + (float)gi.height * 0.008f, (float)btChallenge[0].width * scale, (float)btChallenge[0].height * scale);
		rcDel = new Rect(rcBackSlot.x + rcBG.x + (float)gi.width * 0.85f, rcBackSlot.y + (float)gi.height * 0.008f, (float)btDel[0].width * scale, (float)btDel[0].height * scale);
		rcAccept = new Rect(rcBackSlot.x + rcBG.x + (float)gi.width * 0.65f, rcBackSlot.y + (float)gi.height * 0.008f, (float)btAccept[0].width * scale, (float)btAccept[0].height * scale);
		rcResult = new Rect(rcBackSlot.x + rcBG.x + (float)gi.width * 0.65f, rcBackSlot.y + (float)gi.height * 0.008f, (float)btResult[0].width * scale, (float)btResult[0].height * scale);
		rcHonor = new Rect(0f, 0f, (float)btHonorBg.width * scale, (float)btHonorBg.height * scale);
		rcPop = new Rect(((float)gi.width - (float)btPop.width * scale_sub) / 2f, ((float)gi.height - (float)btPop.height * scale_sub) / 2f, (float)btPop.width * scale_sub, (float)btPop.height * scale_sub);
		rcPopOK = new Rect(rcPop.x + rcPop.width * 0.1f, rcPop.y + rcPop.height * 0.7f, (float)btPopOK[0].width * scale_sub, (float)btPopOK[0].height * scale_sub);
		// The Cancel button is sized from the OK texture and mirrored to the OK button: its right
		// edge sits 10% of the popup width in from the popup's right edge.
		rcPopCancel = new Rect(rcPop.x + rcPop.width - (float)btPopOK[0].width * scale_sub - rcPop.width * 0.1f, rcPop.y + rcPop.height * 0.7f, (float)btPopOK[0].width * scale_sub, (float)btPopOK[0].height * scale_sub);
		rcPopOK_Middle = new Rect(rcPop.x + (rcPop.width - (float)btPopOK[0].width * scale_sub) / 2f, rcPop.y + rcPop.height * 0.7f, (float)btPopOK[0].width * scale_sub, (float)btPopOK[0].height * scale_sub);
		// Empties the list before the reload so no stale rows are drawn while the friend list
		// loads.
		scrollTotal_Length = 0;
		ShowRival();
		if (gi.isOnline) net.StartCoroutine_Auto(net.LoadFriendList());
	}
	public virtual void LoadTexture2D(Texture2D[] ab)
	{
		btHonor = ab;
	}
	/// <summary>
	/// Resets the panel for a fresh showing: it starts off-screen to the right and slides in, with
	/// the list held back briefly by isLoading.
	/// </summary>
	public virtual void ShowRival()
	{
		loopStartTime = Time.time;
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		isLoading = true;
		isPop = false;
		// Tells other components on this GameObject that no popup is open.
		SendMessage("GetIsPop", isPop);
		effectStartTime = 0;
		cursorStartTime = 0;
		scrollStartTime = 0;
		slideX = gi.width;
		scrollPosition.y = 0;
		lastRefreshTime = -1;
	}
	/// <summary>
	/// Slides the panel back in without resetting the loading delay, effects or scroll position.
	/// </summary>
	public virtual void ShowRivalSlide()
	{
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		slideX = gi.width;
		isShow = true;
	}
	public virtual void HideRivalSideSlide()
	{
		startTime = Time.time;
		isSlideIn = false;
		isSlideOut = true;
	}
	/// <summary>
	/// Opens the popup from zero height and re-enables input. The growth animation itself runs in
	/// DrawPop.
	/// </summary>
	public virtual void IsPopOpen()
	{
		isShow = true;
		isPop = true;
		startSubTime = Time.time;
		pop_slideX = 0;
		pop_isSlideIn = true;
		pop_isSlideOut = false;
		isKeyBlock = false;
		sfx.Play(play_sound.SFX_SLIDE_01);
		SendMessage("GetIsPop", isPop);
	}
	/// <summary>
	/// Starts only the closing animation; isPop stays true until DrawPop finishes shrinking the
	/// popup to zero, and only then are input and GetIsPop restored.
	/// </summary>
	public virtual void IsPopClose()
	{
		pop_isSlideOut = true;
		startSubTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	/// <summary>
	/// Coroutine that reveals rows one by one: scrollTotal_Length grows by one every 0.1 s until it
	/// reaches the rival count. With 4 rivals the list is complete after about 0.4 s.
	/// </summary>
	public virtual System.Collections.IEnumerator SetFriendsList()
	{
		if (gi.listRivals == null)
		{
			Debug.Log("SetFriendsList null");
			scrollTotal_Length = 0;
			yield break;
		}
		// The honor table must exist before any row is drawn, since DrawHonor indexes subNum by
		// row.
		SetupHonorIconList(gi.listRivals.name.Count);
		// Stops early if listRivals is set to null while the rows are still appearing.
		while (gi.listRivals != null && scrollTotal_Length < gi.listRivals.name.Count)
		{
			scrollTotal_Length++;
			yield return new WaitForSeconds(0.1f);
		}
		if (scrollTotal_Length >= gi.listRanking.Length) isShow = true;
	}
	/// <summary>
	/// Flattens up to six honor values per entry into num3 and listNum, keeping only values above
	/// zero. For example, honors [0,2,0,5,1,0] add entries (slot 1, 2), (3, 5) and (4, 1).
	/// subNum[i] and subNum[i+1] bound row i's entries, so subNum needs idx + 1 slots.
	/// </summary>
	public virtual void SetupHonorIconList(int idx)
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
				if ((int)gi.listRanking[i].honor[j] > 0)
				{
					num3[listAdd] = (int)gi.listRanking[i].honor[j];
					listNum[listAdd] = j;
					listAdd++;
				}
			}
			subNum[i + 1] = listAdd;
		}
	}
	/// <summary>
	/// Coroutine that asks the server to delete the rival at delNum, waits on the network's receive
	/// coroutine while a status message is shown, then reloads the list.
	/// </summary>
	public virtual System.Collections.IEnumerator SetFriendsDelete()
	{
		net.SendMessage("SendDeleteRival", gi.listRivals.sn[delNum]);
		yield return (object)net.StartCoroutine_Auto(net.WaitRecv("친구 삭제 중입니다"));
		SetFriendsListUpdate();
	}
	public virtual void SetFriendsListUpdate()
	{
		scrollTotal_Length = 0;
		net.StartCoroutine_Auto(net.LoadFriendList());
	}
	public virtual void Update()
	{
		// isKeyBlock is set when a popup button is pressed and is cleared once the popup finishes
		// closing, so no further clicks or drags are handled in between.
		if (isKeyBlock) return;
		UpdateButton();
		UpdateSlide();
	}
	public virtual void UpdateButton()
	{
		// Ignores clicks while the panel is hidden or still sliding.
		if (!isShow || isSlideIn || isSlideOut) return;
		Vector3 position = (Vector3)gi.GetMousePos();
		if (Input.GetMouseButtonDown(0))
		{
			// The import button only shows a notice dialog. It is ignored while a popup is open or
			// when gi reports input unavailable.
			if (rcImport.Contains(position) && !isPop && gi.isInputAvail)
			{
				activeBt = ACTIVE_IMPORT;
				effectBt = ACTIVE_IMPORT;
				startTime = Time.time;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_UNDER_CONSTRUCTION));
			}
			else if (rcPopOK.Contains(position) && isPop)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_POPOK;
				effectBt = ACTIVE_POPOK;
				startTime = Time.time;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("SetFriendsDelete");
				IsPopClose();
			}
			else if (rcPopOK_Middle.Contains(position) && isPop)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_POPOK_M;
				effectBt = ACTIVE_POPOK_M;
				startTime = Time.time;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				IsPopClose();
			}
			else if (rcPopCancel.Contains(position) && isPop)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_POPCANCEL;
				effectBt = ACTIVE_POPCANCEL;
				startTime = Time.time;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				IsPopClose();
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			activeBt = ACTIVE_NONE;
		}
	}
	/// <summary>
	/// Handles press, drag and release on the list, then runs two follow-up phases: an inertial
	/// slide after release (isScrollMoveSlide) and a snap to the nearest row boundary
	/// (isScrollhalfSlide).
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (isPop) return;
		if (Input.GetMouseButtonDown(0))
		{
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
			// Remembered so the pressed row's delete button is drawn in its pressed texture until
			// release.
			effItemIdx = GetIdxByMousePos();
		}
		else if (Input.GetMouseButton(0))
		{
			if (!isScrollDragFlag)
				if (DownPosX - 10 > Input.mousePosition.y || !(DownPosX + 10 >= Input.mousePosition.y))
					if (!(gi.GetMousePos().x < cursorPosition.x))
						if (!(gi.GetMousePos().x >= cursorPosition.x + cursorPosition.width - 50))
							if (!(gi.GetMousePos().y <= cursorPosition.y))
								if (!(gi.GetMousePos().y > cursorPosition.y + cursorPosition.height))
								{
									// Lists that fit in the view never scroll.
									if (scrollTotal_Length <= scrollView_Length) return;
									isScrollDragFlag = true;
									// The anchor is re-taken here so the list does not jump by the
									// 10-pixel threshold.
									DownPosX = Input.mousePosition.y;
									DownScrollPosX = scrollPosition.y;
									scrollStartTime = Time.time;
								}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			{
				// Releasing after a drag switches to the inertial slide, timed from this moment.
				if (isScrollDragFlag)
				{
					isScrollDragFlag = false;
					isScrollClickButton = false;
					isScrollMoveSlide = true;
					isScrollhalfSlide = false;
					cursorStartTime = Time.time;
					halfStartTime = Time.time;
				}
				effItemIdx = -1;
			}
		}
		if (isScrollDragFlag)
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// The new scroll offset is the offset at drag start plus the vertical pointer travel.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
			// The allowed overscroll is view length minus one rows beyond either end. With h = 50,
			// 10 rows and 6 visible, values are clamped to the range -250 to 450; only 0 to 200
			// counts as in range.
			float fRange = (float)(scrollView_Length - 1);
			if (!(MoveScrollX >= 0 - (rcBackSlot.height * fRange)))
			{
				MoveScrollX = 0 - (rcBackSlot.height * fRange);
				isScrollOutLine = false;
			}
			else if (!(MoveScrollX < 0 - (rcBackSlot.height * fRange)) && !(MoveScrollX >= 0))
			{
				isScrollOutLine = false;
			}
			else if (!(MoveScrollX <= rcBackSlot.height * (scrollTotal_Length - 1)))
			{
				MoveScrollX = rcBackSlot.height * (scrollTotal_Length - 1);
				isScrollOutLine = false;
			}
			else if (!(MoveScrollX > rcBackSlot.height * (scrollTotal_Length - 1)) && !(MoveScrollX <= (scrollTotal_Length - scrollView_Length) * rcBackSlot.height))
			{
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
			// A release with no net movement leaves UpdateSlide here, which also skips the
			// snapping step for this frame.
			if (MoveScrollX == DownScrollPosX) return;
			if (isScrollOutLine)
			{
				// In range, the slide speed comes from the drag distance; when overscrolled, the
				// absolute position is used instead.
				moveRangeX = MoveScrollX - DownScrollPosX;
			}
			else
			{
				moveRangeX = MoveScrollX;
			}
			// Drag time is capped at 0.9 s, which sets a floor on the in-range slide speed.
			if (!(moveTime <= 1)) moveTime = 0.9f;
			// In range, the speed per frame is the distance divided by (seconds × 100). A 60-pixel
			// drag over 0.3 s gives 2 pixels per frame. That step eases to 0 over 0.5 s, because
			// the Lerp factor reaches 1 at (time since release) × 2 = 1.
			float tScroll = moveRangeX / ((((!isScrollOutLine) ? 1 : moveTime)) * ((!isScrollOutLine) ? 1 : 100));
			if (scrollPosition.y <= rcBackSlot.height * (scrollTotal_Length - scrollView_Length))
			{
				float lastPosY2 = Mathf.Lerp(tScroll, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + lastPosY2;
				if (lastPosY2 == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				// Past the last full page, the position is pinned to the maximum and the slide
				// continues from there.
				scrollPosition.y = rcBackSlot.height * (scrollTotal_Length - scrollView_Length);
				if (!isScrollOutLine) tScroll -= scrollPosition.y;
				float lastPosY3 = Mathf.Lerp(tScroll, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + lastPosY3;
				if (lastPosY3 == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		// Snaps to a row boundary. C# % keeps the sign, so a negative offset gives a negative
		// remainder and is pushed back toward 0. With h = 50, an offset of 120 leaves 20, under
		// half a row, so the list eases back toward 100.
		if (isScrollhalfSlide)
		{
			float half = scrollPosition.y % rcBackSlot.height;
			if (!(half < rcBackSlot.height / 2))
			{
				// Each frame moves by a growing share of the remaining gap; it ends when the Lerp
				// factor reaches 1, about 3.3 s after release at most.
				float lastPosY2 = Mathf.Lerp(0, rcBackSlot.height - half, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y + lastPosY2;
				if (lastPosY2 == (rcBackSlot.height - half))
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if (!(half >= rcBackSlot.height / 2))
			{
				float lastPosY3 = Mathf.Lerp(0, half, (Time.time - halfStartTime) * 0.3f);
				scrollPosition.y = scrollPosition.y - lastPosY3;
				if (lastPosY3 == half)
				{
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	/// <summary>
	/// Hit-tests the challenge and delete button columns of every row, shifted by the scroll
	/// offset. It returns the row for challenge, row + 10 for delete, or -1. For example, with h =
	/// 50 and scroll 30, row 2's buttons sit 70 pixels below rcBackSlot.y.
	/// </summary>
	public virtual int GetIdxByMousePos()
	{
		Vector2 mousePos = gi.GetMousePos();
		// Bounds the test to the unscrolled height of all rows.
		Rect tmpCursorPosition = new Rect(rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollTotal_Length);
		for (int i = 0; i < scrollTotal_Length; i++)
		{
			Rect tBtPos = new Rect(rcChallenge.x, rcBackSlot.y + rcBackSlot.height * i - scrollPosition.y, rcChallenge.width, rcChallenge.height);
			Rect tBtPos2 = new Rect(rcDel.x, rcBackSlot.y + rcBackSlot.height * i - scrollPosition.y, rcDel.width, rcDel.height);
			if (tBtPos.Contains(mousePos) && tmpCursorPosition.Contains(mousePos))
				return i;
			if (tBtPos2.Contains(mousePos) && tmpCursorPosition.Contains(mousePos))
				return i + 10;
		}
		return -1;
	}
	public virtual void DrawGUI()
	{
		// slideX is fed back into Lerp every frame, so the slide eases out and is cut short by the
		// int cast. Sliding in finishes by 0.5 s and sliding out by 0.125 s; after sliding out the
		// panel is marked hidden.
		if (isSlideIn)
		{
			slideX = (int)Mathf.Lerp((float)slideX, 0, (Time.time - startTime) * 2);
			if (slideX == 0) isSlideIn = false;
		}
		else if (isSlideOut)
		{
			slideX = (int)Mathf.Lerp((float)slideX, (float)gi.width, (Time.time - startTime) * 8);
			if (slideX == gi.width)
			{
				isSlideOut = false;
				isShow = false;
			}
		}
		int nSlideX = slideX;
		GUI.DrawTexture(new Rect(nSlideX + rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
		int nActive = (activeBt == ACTIVE_IMPORT) ? 1 : 0;
		// Picks the normal or pressed texture of the pair matching the user's idType. For example,
		// idType 2 while pressed gives index (2 - 1) × 2 + 1 = 3.
		GUI.DrawTexture(new Rect(nSlideX + rcImport.x, rcImport.y, rcImport.width, rcImport.height), btImport[(gi.curUser.idType - 1) * 2 + nActive]);
		if (isLoading)
		{
			// Acts as a 0.125 s delay: until the Lerp reaches 0.5, only the background and import
			// button are drawn.
			float tempfade = Mathf.Lerp(0, 0.5f, (Time.time - loopStartTime) * 8);
			if (tempfade == 0.5f)
			{
				loopStartTime = Time.time;
				isLoading = false;
			}
			else
				return;
		}
		GUI.skin = scrollSkin;
		DrawScrollView(nSlideX + rcBackSlot.x, rcBackSlot.y, rcBackSlot.width, rcBackSlot.height * scrollView_Length);
		DrawEffect();
		DrawPop();
		DrawPopEffect();
	}
	/// <summary>
	/// Stores the view rectangle for UpdateSlide, then sizes the content rectangle so overscroll
	/// survives GUI.BeginScrollView. A negative offset moves the content's top up to it, and an
	/// offset past the maximum lengthens the content. For example, h = 50, 10 rows, 6 visible and
	/// offset 260 gives a height of 260 - 200 + 500 = 560.
	/// </summary>
	public virtual void DrawScrollView(float x, float y, float w, float h)
	{
		cursorPosition = new Rect(x, y, w, h);
		float tmpMinus = ((scrollPosition.y >= 0) ? 0 : scrollPosition.y);
		float tmpPlus = ((scrollPosition.y <= rcBackSlot.height * (scrollTotal_Length - scrollView_Length)) ? rcBackSlot.height * scrollTotal_Length : scrollPosition.y - (rcBackSlot.height * (scrollTotal_Length - scrollView_Length)) + (rcBackSlot.height * scrollTotal_Length));
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, tmpMinus, rcBackSlot.width, tmpPlus));
		for (int i = 0; i < scrollTotal_Length; i++)
		{
			// Draws only rows at least partly inside the view. With h = 50 and offset 120, that is
			// rows 2 to 8.
			if ((scrollPosition.y - rcBackSlot.height * i) < -rcBackSlot.height * scrollView_Length) continue;
			if ((scrollPosition.y - rcBackSlot.height * i) >= rcBackSlot.height * 1) continue;
			DrawRivalView(rcBackSlot.height * i, i);
		}
		GUI.EndScrollView();
	}
	/// <summary>
	/// Draws one row in scroll-view-local coordinates: the slot image, the one-based rank, honor
	/// icons, the bracketed homerun value, the name, win/lose counts and a delete button.
	/// </summary>
	public virtual void DrawRivalView(float height, float idx)
	{
		bool ret = true;
		// Rows past the rival list, or whose name Boo's runtime treats as false, are skipped.
		if (idx >= gi.listRivals.name.Count || !RuntimeServices.ToBool(gi.listRivals.name[(int)idx])) return;
		float _x = rcBG.width * 0.02f;
		GUI.DrawTexture(new Rect(_x, height, btList.width * scale, rcBackSlot.height), btList);
		// The rank shown is the one-based row index.
		GUI.Label(new Rect(_x, (float)gi.height * 0.02f + height, rcBG.width * 0.054f, (float)gi.height * 0.045f), string.Empty + (idx + 1), numSt);
		DrawHonor(height, (int)idx);
		nameLSt.normal.textColor = new Color(0.35f, 0.5f, 0.6f);
		GUI.Label(new Rect(_x + rcBG.width * 0.236f, (float)gi.height * 0.02f + height, rcBG.width * 0.16f, (float)gi.height * 0.04f), "[" + gi.listRivals.homerun[(int)idx] + "]", nameSt);
		nameLSt.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		GUI.Label(new Rect(_x + rcBG.width * 0.395f, (float)gi.height * 0.02f + height, rcBG.width * 0.19f, (float)gi.height * 0.045f), string.Empty + gi.listRivals.name[(int)idx], nameLSt);
		// numSt is shared with the rank label of every row, so each colour change is set back to
		// grey after use.
		numSt.normal.textColor = new Color(0.4f, 0.58f, 1);
		GUI.Label(new Rect(_x + rcBG.width * 0.591f, (float)gi.height * 0.02f + height, rcBG.width * 0.05f, (float)gi.height * 0.045f), string.Empty + gi.listRivals.win[(int)idx], numSt);
		numSt.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		GUI.Label(new Rect(_x + rcBG.width * 0.591f, (float)gi.height * 0.02f + height, rcBG.width * 0.1f, (float)gi.height * 0.045f), "/", numSt);
		numSt.normal.textColor = new Color(1, 0.51f, 0.63f);
		GUI.Label(new Rect(_x + rcBG.width * 0.64f, (float)gi.height * 0.02f + height, rcBG.width * 0.05f, (float)gi.height * 0.045f), string.Empty + gi.listRivals.lose[(int)idx], numSt);
		numSt.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
		int nActive = (effItemIdx == (idx + 10)) ? 1 : 0;
		// rcDel is in screen space, so the scroll view origin is subtracted and the row's height
		// offset is added. The press is ignored while a popup is open; otherwise the row is
		// remembered in delNum and the delete popup opens.
		if (GUI.Button(new Rect(rcDel.x - rcBackSlot.x, rcDel.y - rcBackSlot.y + height, rcDel.width, rcDel.height), btDel[nActive], GUIStyle.none) == ret)
		{
			if (!isPop)
			{
				delNum = (int)idx;
				activeBt = ACTIVE_DEL;
				effectBt = ACTIVE_DEL;
				effectStartTime = Time.time;
				popState = POP_STATE_RIVAL_DEL;
				IsPopOpen();
			}
		}
	}
	/// <summary>
	/// Plays a burst on the last pressed button: the image scales from 1 to 3 times around its
	/// centre while fading from opaque to clear over 0.125 s. For a 40-pixel width at scale 3, the
	/// image is 120 wide and shifted left by 40.
	/// </summary>
	public virtual void DrawEffect()
	{
		if (effectBt == ACTIVE_IMPORT)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(rcImport.x - (rcImport.width * tScale - rcImport.width) / 2, rcImport.y - (rcImport.height * tScale - rcImport.height) / 2, rcImport.width * tScale, rcImport.height * tScale), btEffect);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			// Lerp clamps at a factor of 1, so the scale reaches exactly 3 and the burst ends.
			if (tScale == 3)
			{
				effectBt = ACTIVE_NONE;
				effectStartTime = -1;
				effItemIdx = -1;
			}
		}
		else if (effectBt == ACTIVE_CHALLENGE)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			// These bursts are drawn outside the scroll view, so the row position is applied
			// manually with clickNum and scrollPosition.y.
			GUI.DrawTexture(new Rect(rcChallenge.x - (rcChallenge.width * tScale - rcChallenge.width) / 2, rcChallenge.y - (rcChallenge.height * tScale - rcChallenge.height) / 2 - scrollPosition.y + rcBackSlot.height * clickNum, rcChallenge.width * tScale, rcChallenge.height * tScale), btEffect);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			if (tScale == 3)
			{
				effectStartTime = -1;
				effItemIdx = -1;
				effectBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_ACCEPT)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(rcAccept.x - (rcAccept.width * tScale - rcAccept.width) / 2, rcAccept.y - (rcAccept.height * tScale - rcAccept.height) / 2 - scrollPosition.y + rcBackSlot.height * clickNum, rcAccept.width * tScale, rcAccept.height * tScale), btEffect);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			if (tScale == 3)
			{
				effectStartTime = -1;
				effItemIdx = -1;
				effectBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_DEL)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			// The delete burst uses the pressed delete texture and the row stored in delNum.
			GUI.DrawTexture(new Rect(rcDel.x - (rcDel.width * tScale - rcDel.width) / 2, rcDel.y - (rcDel.height * tScale - rcDel.height) / 2 - scrollPosition.y + rcBackSlot.height * delNum, rcDel.width * tScale, rcDel.height * tScale), btDel[1]);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			if (tScale == 3)
			{
				effectStartTime = -1;
				effItemIdx = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	}
	/// <summary>
	/// Shows up to three honor icons from row idx's slice of the compact table, filling empty
	/// places with btHonorBg. A row with five entries still shows only its first three.
	/// </summary>
	public virtual void DrawHonor(float height, int idx)
	{
		if (subNum[idx + 1] - subNum[idx] > 2)
		{
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 0, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[idx] + 0], num3[subNum[idx] + 0]));
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 1, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[idx] + 1], num3[subNum[idx] + 1]));
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 2, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[idx] + 2], num3[subNum[idx] + 2]));
		}
		else if (subNum[idx + 1] - subNum[idx] == 2)
		{
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 0, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[idx]], num3[subNum[idx]]));
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 1, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[idx] + 1], num3[subNum[idx] + 1]));
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 2, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), btHonorBg);
		}
		else if (subNum[idx + 1] - subNum[idx] == 1)
		{
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 0, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), gi.GetHonorIcon(listNum[subNum[idx]], num3[subNum[idx]]));
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 1, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), btHonorBg);
			GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * 2, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), btHonorBg);
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				GUI.DrawTexture(new Rect((rcBG.width * 0.128f) + (rcHonor.width + (float)gi.width * 0.001f) * i, (rcBackSlot.height - rcHonor.height) / 3 + height, rcHonor.width, rcHonor.height), btHonorBg);
			}
		}
	}
	/// <summary>
	/// Animates the popup's height around its vertical centre. The offset bonus = (full height -
	/// current height) / 2 keeps it centred, so a 200-pixel popup drawn at 120 is shifted down 40.
	/// Text and buttons appear only once it is fully open.
	/// </summary>
	public virtual void DrawPop()
	{
		if (!isPop) return;
		if (pop_isSlideIn)
		{
			// Fed back into Lerp each frame, so the popup opens by 0.5 s and closes by about 0.33
			// s.
			pop_slideX = Mathf.Lerp(pop_slideX, rcPop.height, (Time.time - startSubTime) * 2);
			if (pop_slideX == rcPop.height)
			{
				pop_isSlideIn = false;
				startSubTime = Time.time;
			}
		}
		else if (pop_isSlideOut)
		{
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time - startSubTime) * 3);
			if (pop_slideX == 0)
			{
				pop_isSlideOut = false;
				isPop = false;
				isKeyBlock = false;
				SendMessage("GetIsPop", isPop);
			}
		}
		float pSlideX = pop_slideX;
		float bonus = rcPop.height / 2 - pSlideX / 2;
		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y + bonus, rcPop.width, pSlideX), btPop);
		if (!(pop_slideX >= rcPop.height)) return;
		// nameSt is shared with the row labels, so its alignment and colour are changed for the
		// popup text and restored afterwards.
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
		GUI.Label(new Rect(rcPop.x + rcPop.width * 0.1f, rcPop.y + rcPop.height * 0.3f + bonus, rcPop.width - rcPop.width * 0.2f, pSlideX), string.Empty + gi.GetRivalPopText(popState), nameSt);
		nameSt.normal.textColor = new Color(0.41f, 0.56f, 0.63f);
		nameSt.alignment = TextAnchor.LowerLeft;
		// Import, challenge and delete popups show OK plus Cancel; the success, fail and no-list
		// popups show a single centred OK.
		if (popState == POP_STATE_IMPORT)
		{
			GUI.DrawTexture(new Rect(rcPopOK.x, rcPopOK.y, rcPopOK.width, rcPopOK.height), btPopOK[0]);
			GUI.DrawTexture(new Rect(rcPopCancel.x, rcPopCancel.y, rcPopCancel.width, rcPopCancel.height), btPopCancel[0]);
		}
		else if (popState == POP_STATE_CHALLENGE)
		{
			GUI.DrawTexture(new Rect(rcPopOK.x, rcPopOK.y, rcPopOK.width, rcPopOK.height), btPopOK[0]);
			GUI.DrawTexture(new Rect(rcPopCancel.x, rcPopCancel.y, rcPopCancel.width, rcPopCancel.height), btPopCancel[0]);
		}
		else if (popState == POP_STATE_RIVAL_SUCCESS)
		{
			GUI.DrawTexture(new Rect(rcPopOK_Middle.x, rcPopOK_Middle.y, rcPopOK_Middle.width, rcPopOK_Middle.height), btPopOK[0]);
		}
		else if (popState == POP_STATE_RIVAL_FAIL)
		{
			GUI.DrawTexture(new Rect(rcPopOK_Middle.x, rcPopOK_Middle.y, rcPopOK_Middle.width, rcPopOK_Middle.height), btPopOK[0]);
		}
		else if (popState == POP_STATE_RIVAL_NOLIST)
		{
			GUI.DrawTexture(new Rect(rcPopOK_Middle.x, rcPopOK_Middle.y, rcPopOK_Middle.width, rcPopOK_Middle.height), btPopOK[0]);
		}
		else if (popState == POP_STATE_RIVAL_DEL)
		{
			GUI.DrawTexture(new Rect(rcPopOK.x, rcPopOK.y, rcPopOK.width, rcPopOK.height), btPopOK[0]);
			GUI.DrawTexture(new Rect(rcPopCancel.x, rcPopCancel.y, rcPopCancel.width, rcPopCancel.height), btPopCancel[0]);
		}
	}
	/// <summary>
	/// Plays the same 0.125 s scale-and-fade burst as DrawEffect, for the popup's OK, centred OK
	/// and Cancel buttons.
	/// </summary>
	public virtual void DrawPopEffect()
	{
		if (effectBt == ACTIVE_POPOK)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(rcPopOK.x - (rcPopOK.width * tScale - rcPopOK.width) / 2, rcPopOK.y - (rcPopOK.height * tScale - rcPopOK.height) / 2, rcPopOK.width * tScale, rcPopOK.height * tScale), btEffect);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			if (tScale == 3)
			{
				effectBt = ACTIVE_NONE;
				effectStartTime = -1;
				effItemIdx = -1;
			}
		}
		else if (effectBt == ACTIVE_POPOK_M)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(rcPopOK_Middle.x - (rcPopOK_Middle.width * tScale - rcPopOK_Middle.width) / 2, rcPopOK_Middle.y - (rcPopOK_Middle.height * tScale - rcPopOK_Middle.height) / 2, rcPopOK_Middle.width * tScale, rcPopOK_Middle.height * tScale), btEffect);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			if (tScale == 3)
			{
				effectStartTime = -1;
				effItemIdx = -1;
				effectBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_POPCANCEL)
		{
			float tScale = Mathf.Lerp(1f, 3f, (Time.time - effectStartTime) * 8);
			float tColor = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color guiColor = GUI.color;
			guiColor.a = tColor;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(rcPopCancel.x - (rcPopCancel.width * tScale - rcPopCancel.width) / 2, rcPopCancel.y - (rcPopCancel.height * tScale - rcPopCancel.height) / 2, rcPopCancel.width * tScale, rcPopCancel.height * tScale), btEffect);
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			if (tScale == 3)
			{
				effectStartTime = -1;
				effItemIdx = -1;
				effectBt = ACTIVE_NONE;
			}
		}
	}
	public virtual void Main()
	{
	}
}
