/*
 * Runs a modal picker where the player scrolls a grid of flag-and-name entries and confirms one
 * with an OK button, which stores that entry's id as the current user's nation. LoadRes must run
 * first: it loads textures, finds the shared game_info and sound objects, builds the layout and
 * calls SetupCountryInfo to sort and place the entries. ShowDlgCountry opens the dialog and starts
 * a fade-in. Update handles button presses and touch scrolling only once the fade has finished.
 * DrawGUI draws everything from the OnGUI side, plays the button press effect and ends the
 * fade-out by clearing isShow.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class dialog_country : MonoBehaviour {
	
/// <summary>
/// Share of the pending scroll distance applied per frame; at 0.1, a pending 100 pixels moves 10
/// and leaves 90.
/// </summary>
public static float FOLLOW_RATE = 0.1f;
public static float BREAK_RATE = 0.1f;

private Texture2D back;
private Texture2D black;
private Texture2D btEff;
private Texture2D btRe;
private Texture2D btReA;
private Texture2D btCancel;
private Texture2D btCancelA;

private float sc;
private byte idx;
private bool isShow;
private string showTitle;
private string showTxt;
	
private Rect rcBack;
private Rect rcMsg;
private Rect rcRe;
private Rect rcCancel;

private GUIStyle stBt;
private GUIStyle stTitle;
private game_info gi;
private play_sound sfx;
private GUIStyle stLabel;

private bool rePushed;
private bool cancelPushed;
private float startTime;
/// <summary>
/// 0 means no fade is running, which Update requires before it accepts any input.
/// </summary>
private int fadeDir = 0; // 1 : in, 2: out
private float fadeTime = 0.0f;

//////////////////////////////////////////////////////////////////////////
private CountryInfo[] countrys;
/// <summary>
/// Position in the sorted countrys array, not the CountryInfo.idx id stored in the entry.
/// </summary>
private int selElemIdx = 0;
private int wCount = 1;
private int hCount = 1;

//////////////////////////////////////////////////////////////////////////
private bool touched  = false;
private Vector2 touchPos;
private Vector2 touchBeginPos;

private Vector2 scrPos = Vector2.zero;
/// <summary>
/// Scroll distance still to be applied; UpdateTouchScroll eases scrPos.y toward it each frame.
/// </summary>
private float scrPosWaitY = 0.0f;
private GUISkin scrSkin;
private Rect rcScrView;
private Rect rcInsideView;
private Rect rcSelFlag;
private Rect rcSelName;

private GUIStyle stCountryBig;
private GUIStyle stCountrySmall;

private Vector2 mp;
/// <summary>
/// Scratch reference reused by several methods; SelectElement reads whatever entry its loop last
/// assigned.
/// </summary>
private CountryInfo elem;
private Rect elemRc;
private float bakA;

public virtual void LoadRes()
{
	back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
	black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
	btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
	btRe = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
	btReA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
	btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
	btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));

	sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
	gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

	font_list fList = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
	
	sc = gi.GetResourcesScale();
	
	// All layout is in screen fractions of gi.width and gi.height, so it scales with resolution;
	// the OK button is centred horizontally and sized by the resource scale sc.
	rcBack = new Rect(gi.width *0.05f, gi.height*0.03f, gi.width*0.9f, gi.height*0.94f);
	rcScrView = new Rect(gi.width*0.12f, gi.height*0.26f, gi.width*0.78f, gi.height*0.5f);
	rcMsg = new Rect(rcBack.x, rcBack.y + rcBack.height*0.02f, rcBack.width, rcScrView.y - rcBack.y);
	rcRe = new Rect(rcBack.x + rcBack.width *0.5f- btRe.width*sc *0.5f, gi.height * 0.78f, btRe.width*sc, btRe.height*sc);
	rcCancel = new Rect(-1, -1, 0, 0);
	
	
	stLabel = new GUIStyle();
	stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
	stLabel.alignment = TextAnchor.UpperCenter;
	stLabel.wordWrap = true;
	// Heights above 320 get the larger fonts; the country-name font also depends on the language.
	stLabel.font = gi.height > 320 ? fList.font24 : fList.font16;
	
	stTitle = new GUIStyle();
	stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
	stTitle.alignment = TextAnchor.MiddleCenter;
	stTitle.wordWrap = true;
	stTitle.font = gi.height > 320 ? (gi.height>480 ? fList.font24: fList.font16) : fList.font12;
	
	stCountryBig = new GUIStyle();
	stCountryBig.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
	stCountryBig.alignment = TextAnchor.MiddleLeft;
	stCountryBig.wordWrap = true;
	stCountryBig.font = !gi.IsLangKr() ? (!gi.IsLangEn() ? (gi.height > 320 ? fList.japan19 : fList.japan12) : 
							(gi.height > 320 ? fList.font24 : fList.font16)) :
								(gi.height > 320 ? fList.han19 : fList.han12);
	
	stCountrySmall = new GUIStyle();
	stCountrySmall.normal.textColor = new Color(0.3f, 0.3f, 0.3f);
	stCountrySmall.alignment = TextAnchor.MiddleLeft;
	stCountrySmall.wordWrap = true;
	stCountrySmall.font = gi.height > 320 ? fList.font16 : fList.font10;
	
	SetupCountryInfo();
	
}

public virtual void SetupCountryInfo()
{
	// Sized from the flag icon count, and the assignments below fill indexes 0 through 26.
	countrys = new CountryInfo[(gi.nationFlagIcons.Length)];
	
	countrys[0] = new CountryInfo(0   , "ArlingtonTX"     );
	countrys[1] = new CountryInfo(1   , "Atlanta"     );
	countrys[2] = new CountryInfo(2   , "Baltimore"     );
	countrys[3] = new CountryInfo(3   , "Boston"     );
	countrys[4] = new CountryInfo(4   , "Chicago"     );
	countrys[5] = new CountryInfo(5   , "Cincinnati"     );
	countrys[6] = new CountryInfo(6  , "Cleveland"     );
	countrys[7] = new CountryInfo(7   , "Denver"     );
	countrys[8] = new CountryInfo(8   , "Detroit"     );
	countrys[9] = new CountryInfo(9   , "Houston"     );
	countrys[10] = new CountryInfo(10  , "Kansas City"     );
	countrys[11] = new CountryInfo(11  , "Los Angeles"     );
	countrys[12] = new CountryInfo(12  , "Miami"     );
	countrys[13] = new CountryInfo(13  , "Milwaukee"     );
	countrys[14] = new CountryInfo(14  , "Minneapolis"     );
	countrys[15] = new CountryInfo(15  , "New York"     );
	countrys[16] = new CountryInfo(16  , "Oakland"     );
	countrys[17] = new CountryInfo(17  , "Phoenix"     );
	countrys[18] = new CountryInfo(18  , "Philadelphia"     );
	countrys[19] = new CountryInfo(19  , "Pittsburgh"     );
	countrys[20] = new CountryInfo(20  , "San Diego"     );
	countrys[21] = new CountryInfo(21  , "San Francisco"     );
	countrys[22] = new CountryInfo(22  , "Seattle"     );
	countrys[23] = new CountryInfo(23  , "St. Louis"     );
	countrys[24] = new CountryInfo(24  , "Tampa Bay"     );
	countrys[25] = new CountryInfo(25  , "Toronto"     );
	countrys[26] = new CountryInfo(26  , "Washington"     );

	ArrayList arr = new ArrayList();
	CountryInfo cc = null;
	
	//sort
	for (int i = 0; i < countrys.Length; i++)
	{
		cc = countrys[i];
		int insertIdx = -1;
		
		// Insertion sort by name: each entry goes in front of the first stored name that compares
		// greater than or equal to it, or at the end if there is none.
		for (int j = 0; j < arr.Count; j++)
		{
			CountryInfo isCc = arr[j] as CountryInfo;
			
			if (String.Compare(cc.name, isCc.name) <= 0)
			{
				insertIdx = j;
				break;
			}
		}
		
		if (insertIdx < 0)
			arr.Add(cc);
		else
			arr.Insert(insertIdx, cc);
		
	}
	
	float flagHeight = gi.height*0.38f;
	
	int curIdx = 0;
	// Columns are the whole number of cells, each 0.38 of the screen height wide, that fit the
	// view width. For example, at 960x640 a cell is 243.2 wide and the view is 748.8, giving 3
	// columns, and 27 entries fill 9 rows.
	wCount = (int)(rcScrView.width / flagHeight);
	hCount = (countrys.Length / wCount);
	
	if (countrys.Length % wCount > 0)
		hCount++;	
	
	for (int y = 0; y < hCount; y++)
	{
		for (int x = 0; x < wCount;x++)
		{
			if (countrys.Length <= curIdx)
			{
				break;
			}	
			
			cc = (CountryInfo)arr[curIdx];
			// Writes the sorted order back into countrys, so later indexes follow grid order.
			countrys[curIdx] = cc;
			curIdx++;
			
			cc.rc = new Rect(x*flagHeight, y*(gi.height*0.12f), flagHeight, gi.height*0.12f);
			// The flag is a square of 80% of the cell height, inset 5%, and the name fills the
			// space to its right.
			cc.rcFlag = new Rect(cc.rc.x+cc.rc.height*0.05f, cc.rc.y+cc.rc.height*0.05f, cc.rc.height*0.8f, cc.rc.height*0.8f);
			cc.rcName = new Rect(cc.rc.x + cc.rcFlag.width*1.4f, cc.rc.y, cc.rc.width-cc.rcFlag.width*1.2f, cc.rc.height);
			
		}
	}	
	
	scrSkin = (GUISkin)Resources.Load("skin_rank", typeof(GUISkin));
	// cc is the last entry placed, and every cell has the same height, so this is one row height
	// times the row count.
	rcInsideView = new Rect(0, 0, rcScrView.width, cc.rc.height*hCount);
}

public virtual int GetElemIndex(int x, int y) 
{
	for(int i = 0; i < countrys.Length; i++) 
	{
		elem = countrys[i];
		// Coordinates are in scroll-content space; when no cell is hit, the current selection is
		// returned so a miss keeps it.
		if (elem.rc.Contains(new Vector2(x, y)))
		{
			return i;
		}
	}
	
	return selElemIdx;
}

public virtual void SelectElement(int idx)
{
	for(int i = 0; i < countrys.Length; i++) 
	{
		elem = countrys[i];
		
		
		if (elem.idx == idx)
		{
			selElemIdx = i;
			break;
		}
	}
	
	//강조선택 하기위한 스크롤 이동계산
	int dpy = (int)((selElemIdx / wCount -1 ) * elem.rc.height);
	
	scrPosWaitY += dpy;
	
}


public virtual void UpdateTouchScroll()
{
	
	mp = gi.GetMousePos();
	
	if (Input.GetMouseButtonDown(0) && rcScrView.Contains(mp))
	{
		touched = true;
		
		touchPos = mp;
		touchBeginPos = mp;
		
		sfx.Play(play_sound.SFX_TICK_02);
	}
	else if (touched && Input.GetMouseButton(0))
	{
		// A drag adds the finger's vertical movement since the last frame to the pending scroll.
		scrPosWaitY +=  (touchPos.y - mp.y);
		
		touchPos = mp;
	}
	else if (touched && Input.GetMouseButtonUp(0))
	{
		touched = false;
		
		// A release within 1/40 of the screen height of the press point counts as a tap, not a
		// drag.
		if (Vector2.Distance(mp, touchBeginPos) < gi.height/40)
		{	
			// Converts the screen point into content coordinates by removing the view origin and
			// adding the scroll offset.
			float x = (touchBeginPos.x - rcScrView.x) + scrPos.x;
			float y = (touchBeginPos.y - rcScrView.y) + scrPos.y;
			selElemIdx = GetElemIndex((int)x, (int)y);
			
			Debug.Log(" selElemIdx === " + selElemIdx);
			
			sfx.Play(play_sound.SFX_BUTTON_01);
		}
	}
	
	
	//////////////////////////////////////
	if (scrPosWaitY != 0)
	{
		scrPos.y += scrPosWaitY * FOLLOW_RATE;
		scrPosWaitY -= scrPosWaitY * FOLLOW_RATE;
		
		
		// Once less than one pixel remains, the scroll steps one pixel in the remaining direction
		// and stops.
		if (Mathf.Abs(scrPosWaitY) < 1)
		{
			scrPos.y += scrPosWaitY >= 0 ? 1 : -1;
			scrPosWaitY = 0;
		}
	}

}

public virtual void DrawCountryList()
{	
	
	GUI.skin = scrSkin;
	bakA = GUI.color.a;
	Color guiColor = GUI.color;
	guiColor.a = 0.2f;
	GUI.color = guiColor;
	GUI.DrawTexture(rcScrView, black);
	
	guiColor = GUI.color;
	guiColor.a = bakA;
	GUI.color = guiColor;
	
	
		
	scrPos = GUI.BeginScrollView(
			rcScrView, scrPos, 
			rcInsideView);
	
	// Row culling: a row is skipped once it has scrolled half a step above the top or lies more
	// than six steps below. With scrPos.y = 0, rows 0 through 6 are drawn.
	float stepY = rcScrView.height / 4;
	
	for(int i = 0; i < countrys.Length; i++) 
	{
		elem = countrys[i];
		
		int hCnt = i / wCount;
		
		
		if (scrPos.y - stepY * hCnt < -stepY*6 || scrPos.y - stepY * hCnt >= stepY*0.5f)
		{
			continue;
		}
		
		if (selElemIdx == i)
		{
			// The highlight alpha pulses between 0.1 and 0.3.
			float pulAlpha = 0.1f + Mathf.PingPong(Time.time * 0.5f, 0.2f);
			guiColor = GUI.color;
			guiColor.a = pulAlpha;
			GUI.color = guiColor;

			GUI.DrawTexture(elem.rc, black);
			
			guiColor = GUI.color;
			guiColor.a = bakA;
			GUI.color = guiColor;

		}
		
		GUI.DrawTexture(elem.rcFlag, gi.GetNationFlagIcon(elem.idx));

		
		
		GUI.Label(elem.rcName, elem.name, stCountrySmall);
	}
	
	GUI.EndScrollView();
	
}



public virtual void ShowDlgCountry()
{
	// A fade-in already in progress keeps its start time.
	if (fadeDir != 1)
	{
		//fade in
		fadeDir = 1;
		fadeTime = Time.time;
	}
	
	showTitle = null;
	showTxt = gi.GetText(gi.TXT_ASK_COUNTRY);
	isShow = true;
	// Blocks shared input while the dialog is open; HideDlgCountry restores it.
	gi.isInputAvail = false;
	rePushed = false;
	cancelPushed = false;
	startTime = -1;
	
	sfx.Play(play_sound.SFX_BUZZER_02);
	
	// current language.. set default selection slot
	if (gi.IsLangKr())
		SendMessage("SelectElement", 0);
	else if (gi.IsLangEn())
		SendMessage("SelectElement", 27);
	else
		SendMessage("SelectElement", 0);
	
	Input.ResetInputAxes();
}

public virtual void HideDlgCountry()
{
	if (!isShow || fadeDir == 2)
		return;
	
	// The fade-out itself ends in DrawGUI, which clears isShow.
	gi.isInputAvail = true;
	
	fadeDir = 2;
	fadeTime = Time.time;
}

public virtual void Update () 
{
	
	// Input is ignored while the dialog is hidden, while it is fading, after a button has been
	// pressed, or while gi.isDlgHold is set.
	if (!isShow || fadeDir != 0)
		return;
	
	if (rePushed || cancelPushed || gi.isDlgHold)
		return;
	
	
	Vector2 mp = gi.GetMousePos();
	
	if (Input.GetMouseButtonDown(0))
	{
		if (rcRe.Contains(mp))
		{
			rePushed = true;
			gi.dlgChoiceNum = 1;
			startTime = Time.time;
			
			elem = countrys[selElemIdx];
			// Stores the highlighted entry's id as the user's nation; gi.dlgChoiceNum tells the
			// caller which button was chosen.
			gi.curUser.nation = elem.idx;//국적 설정
			
			Debug.Log("elem.idx == " + elem.idx);
			
			sfx.Play(play_sound.SFX_BUTTON_02);
			
			// Clears the click so it is not also read as a scroll tap.
			Input.ResetInputAxes();
		}
		else if (rcCancel.Contains(mp))
		{
			cancelPushed = true;
			gi.dlgChoiceNum = 0;
			startTime = Time.time;
			
			sfx.Play(play_sound.SFX_BUTTON_02);
			
			
			Input.ResetInputAxes();
		}
	}
	
	UpdateTouchScroll();
	
}

public virtual void DrawGUI()
{
	
	if (!isShow)
		return;
	
	Color guiColor;
	
	// Dims the whole screen at half alpha, except during the fade-out.
	if ( fadeDir != 2)
	{
		guiColor = GUI.color;
		guiColor.a = 0.5f;
		GUI.color = guiColor;
		GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
		guiColor = GUI.color;
		guiColor.a = 1;
		GUI.color = guiColor;
	}
	
	if (fadeDir == 1)
	{
		// Mathf.Lerp clamps, so the fade lasts 0.2 s and ends exactly at alpha 1, which lets the
		// equality check reset fadeDir.
		float lerpAlpha = Mathf.Lerp(0, 1, (Time.time - fadeTime) * 5);
		guiColor = GUI.color;
		guiColor.a = lerpAlpha;
		GUI.color = guiColor;
		
		if (GUI.color.a == 1)
			fadeDir = 0;
	}
	else if(fadeDir == 2)
	{
		float lerpAlpha = Mathf.Lerp(1, 0, (Time.time - fadeTime) * 5);
		guiColor = GUI.color;
		guiColor.a = lerpAlpha;
		GUI.color = guiColor;
		
		if (GUI.color.a == 0)
		{
			fadeDir = 0;
			isShow = false;
		}
	}
	
	
	GUI.DrawTexture(rcBack, back);
	
	if (!String.IsNullOrEmpty(showTitle))
	{
		GUI.Label(rcMsg, showTitle, stTitle);	
		// Drawn a second time one pixel to the right to thicken the title.
		GUI.Label(new Rect(rcMsg.x+1, rcMsg.y, rcMsg.width, rcMsg.height), showTitle, stTitle);
	}
	
	elem = countrys[selElemIdx];
	// The prompt shows the flag of the currently highlighted entry.
	GUI.Label(rcMsg, new GUIContent(showTxt, gi.GetNationFlagIcon(elem.idx)), stLabel);
	
	DrawCountryList();
	
	if (startTime > 0)
	{
		// The press effect grows from 1x to 2x while fading out over 1/8 s. The clamped scale
		// reaching exactly 2 triggers the hide.
		float scale = Mathf.Lerp(1, 2, (Time.time - startTime) * 8);
		float lerpAlpha2 = Mathf.Lerp(1, 0, (Time.time - startTime) * 8);
		guiColor = GUI.color;
		guiColor.a = lerpAlpha2;
		GUI.color = guiColor;
		
		Rect rc = !rePushed ? rcCancel : rcRe;
		// Keeps the enlarged effect centred on the button by shifting it back half of the extra
		// size.
		GUI.DrawTexture(
			new Rect(rc.x - 	(rc.width*scale -  rc.width)  /2, 
				 rc.y - 	(rc.height*scale - rc.height )/2,
				 rc.width*scale, rc.height*scale), btEff);
		float lerpAlpha3 = 1;
		guiColor = GUI.color;
		guiColor.a = lerpAlpha3;
		GUI.color = guiColor;
		
		
		if (scale == 2)
		{
			HideDlgCountry();
			startTime = -1;
		}
	}
		
	// 확인
	if (rePushed) GUI.DrawTexture(rcRe, btReA);
	else GUI.DrawTexture(rcRe, btRe);
	
	if (cancelPushed) GUI.DrawTexture(rcCancel, btCancelA);
	else GUI.DrawTexture(rcCancel, btCancel);
	
	
	// Restores full opacity so later GUI drawing is not left faded.
	float lerpAlpha4 = 1;
	guiColor = GUI.color;
	guiColor.a = lerpAlpha4;
	GUI.color = guiColor;
	
}
}
