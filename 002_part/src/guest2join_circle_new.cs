/*
 * Runs the screen where a guest user signs up for a circle account. It lays out and draws an entry
 * form, a popup with three provision checkboxes and a scrolling provision text viewer, reads taps
 * in UpdateSub, and runs coroutines that send circle requests and NetAdaptor calls. Most steps
 * call the next one by name through SendMessage. They share state through fields: isKeyBlock holds
 * input off while a step runs, con.isCircleRecv is cleared before each circle request and polled
 * until the controller sets it, and con.circleRetcode and con.ProvisionValue carry the replies.
 * LoadRes must run before the other methods, because it fetches the shared objects and builds
 * every rectangle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// 서클에 처음 가입할 경우
public class guest2join_circle_new : MonoBehaviour
{
	/// <summary>
	/// Progress text written by CheckInfo as it moves through its branches.
	/// </summary>
	private string debugMsg = string.Empty;
	private bool isWaiting;
	private NetAdaptor net;
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	/// <summary>
	/// Controller component on the same GameObject. It supplies the isCircleRecv handshake flag,
	/// circleRetcode, ProvisionValue and guestNick.
	/// </summary>
	private guest2join_controller con;
	
	/// <summary>
	/// isShow gates both DrawGUI and UpdateSub. isSlideIn and isSlideOut are true while the page
	/// animates sideways, and UpdateSub ignores input during that time. isKeyBlock is set when a
	/// button starts an async step, which stops a second tap from starting the same request.
	/// </summary>
	private bool isShow;
	private bool isSlideIn;
	private bool isSlideOut;
	private bool isKeyBlock;
	/// <summary>
	/// slideX is added to the x of every page element so the whole page moves as one. slideX_end is
	/// the x it eases toward.
	/// </summary>
	private float slideX, slideX_end;
	
	/// <summary>
	/// scale comes from gi.GetScale and sizes the page textures. scale_sub is screen height divided
	/// by 801 and sizes the popup icons.
	/// </summary>
	private float scale, scale_sub;
	private Texture2D btBG;
	/// <summary>
	/// Each two-element texture array uses index 0 for the idle image and index 1 for the pressed
	/// or highlighted one. DrawGUI picks between them with ok?1:0.
	/// </summary>
	private Texture2D[] btCheck;
	private Texture2D[] btAgree;
	private Texture2D[] btCancel;
	private Texture2D[] btEffect;
	private Texture2D btPop;
	private Texture2D[] btPopOk;
	private Texture2D[] btPopBack;
	private Texture2D[] btPopCheck;
	private Texture2D[] btPopView;
	private Texture2D[] btPopAgree;
	private Texture2D[] btPopsubOk;
	
	/// <summary>
	/// All rects are computed once in LoadRes and never move. DrawGUI adds slideX to the page rects
	/// when drawing them, while the popup rects are drawn as they are.
	/// </summary>
	private Rect rcBG;
	private Rect rcEmail, rcPassword, rcNickname;
	private Rect rcAgree, rcCancel;
	private Rect rcPop, rcPop_sub, rcPopOk, rcPopBack;
	private Rect rcPopCheck_0, rcPopCheck_1, rcPopCheck_2;
	private Rect rcPopCheckClick_0, rcPopCheckClick_1, rcPopCheckClick_2;
	private Rect rcPopView_0, rcPopView_1, rcPopView_2;
	private Rect rcPopViewAgree;

	/// <summary>
	/// These are button identifiers stored in activeBt and effectBt. ACTIVE_EMAIL has no
	/// initializer, so it is 0, and ACTIVE_NONE (-1) means no button.
	/// </summary>
	public static int ACTIVE_EMAIL;
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_PASSWORD = 1;
	public static int ACTIVE_NICKNAME = 2;
	public static int ACTIVE_AGREE = 3;
	public static int ACTIVE_CANCEL = 4;
	public static int ACTIVE_POP_OK = 5;
	public static int ACTIVE_POP_BACK = 6;
	public static int ACTIVE_POP_CHECK_0 = 7;
	public static int ACTIVE_POP_CHECK_1 = 8;
	public static int ACTIVE_POP_CHECK_2 = 9;
	public static int ACTIVE_POP_VIEW_0 = 10;
	public static int ACTIVE_POP_VIEW_1 = 11;
	public static int ACTIVE_POP_VIEW_2 = 12;
	public static int ACTIVE_POP_VIEW_AGREE = 13;
	public static int ACTIVE_POP_VIEW_BACK = 14;
	
	private GUIStyle nameSt, descSt, nameSSt;
	
	/// <summary>
	/// activeBt selects the pressed texture. It is set on mouse down and cleared on mouse up or
	/// when the button's effect animation ends.
	/// </summary>
	private int activeBt = ACTIVE_NONE;
	
	/// <summary>
	/// effectBt picks which button plays the expanding, fading effect. The effect is timed from
	/// effectStartTime, and both fields are reset once the effect's scale reaches 2.
	/// </summary>
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime;
	
	/// <summary>
	/// startTime is shared by the page slide and both popup animations. Whichever of them starts
	/// last restarts the timing for any of the others still running.
	/// </summary>
	private float startTime;
	
	private bool isCheck = false;	
	
	/// <summary>
	/// isPop means the provision popup is shown, and isPop_sub means the text viewer is drawn over
	/// it. UpdateSub checks both so that only the top layer's buttons respond.
	/// </summary>
	private bool isPop = false;
	private bool isPop_sub = false;
	
	/// <summary>
	/// pop_slideX is the drawn height of the popup background, which grows from 0 to rcPop.height
	/// when opening and shrinks back to 0 when closing.
	/// </summary>
	private float pop_slideX;
	private bool pop_isSlideIn;
	private bool pop_isSlideOut;
	
	private float popsub_slideX;
	private bool popsub_isSlideIn;
	private bool popsub_isSlideOut;
	
	private bool isEmail = false;
	private bool isPassword = false;
	private bool isNickname = false;
	
	private string circleName = string.Empty;
	
	/// <summary>
	/// idxProvision is the provision (0 to 2) shown in the viewer. It selects the ProvisionValue
	/// entry and the title drawn in red.
	/// </summary>
	private int idxProvision = 0;
	/// <summary>
	/// isProvision holds the three checkbox states, and all three must be true for the popup's OK
	/// button to register.
	/// </summary>
	private bool[] isProvision = new bool[3];
	private bool isProvisionAgree = false;
	
	/// <summary>
	/// provisionPreview holds up to the first 512 characters of each provision, filled in by
	/// CircleProvision for the small preview boxes.
	/// </summary>
	private string[] provisionPreview = new string[3];
	
	/// <summary>
	/// rcBackSlot is a copy of rcPop_sub, and its height is the unit used for every scroll range
	/// and scroll limit.
	/// </summary>
	private Rect rcBackSlot;
	private GUISkin scrollSkin;
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// cursorPosition is the rect of the scroll view drawn most recently. UpdateSlide hit-tests
	/// against it to decide whether a drag begins.
	/// </summary>
	private Rect cursorPosition, cursorPosition_info;
	private Vector2 btEvent = Vector2.zero;
	
	private bool faceClick;
	private Vector2 ScrollPos = Vector2.zero;
	/// <summary>
	/// DownPosX holds the vertical mouse position at press or drag start. DownScrollPosX holds the
	/// scroll offset at that moment, MoveScrollX the dragged target offset, and moveTime how long
	/// the drag lasted.
	/// </summary>
	private float DownPosX, DownScrollPosX, moveRangeX, moveTime, MoveScrollX;
	/// <summary>
	/// isScrollDragFlag is true while a drag is in progress. isScrollMoveSlide is true while the
	/// scroll keeps coasting after release.
	/// </summary>
	private bool isScrollDragFlag, isScrollClickButton, isScrollMoveSlide, isScrollhalfSlide;
	/// <summary>
	/// Scroll lengths are counted in multiples of rcBackSlot.height. scrollView_Length is the
	/// visible span, and ScrollTotal_Length is the content span, which IsNewPop_sub sets from the
	/// text's line count.
	/// </summary>
	private int scrollView_Length = 1, ScrollTotal_Length = 1;
	private bool isScrollOutLine;
	
	private float cursorStartTime, scrollStartTime, scrollStartTime_1, halfStartTime, autoStartTime;
	
	/// <summary>
	/// CheckInputFields uses these as inclusive bounds: a nickname must be 4 to 12 characters and a
	/// password 4 to 18.
	/// </summary>
	private int MaxCharNickname = 12;
	private int MinCharNickname = 4;
	private int MaxCharPasswd = 18;
	private int MinCharPasswd = 4;
	
	private GUIStyle stTextField;
	
	private iPhoneKeyboard emailKeyboard;
	private iPhoneKeyboard nameKeyboard;
	
	private string staticStr;
	
	/// <summary>
	/// Builds a left-aligned text style with white text.
	/// </summary>
	public virtual void Start()
	{
		stTextField = new GUIStyle();
		stTextField.alignment = TextAnchor.MiddleLeft;
		stTextField.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
	}
	
	/// <summary>
	/// Looks up the scene objects GameInfo, SFX, BGM and Network by name and gets the controller
	/// from this GameObject. It then loads textures, creates styles and computes every rect from
	/// the screen size. Everything that draws or handles input depends on the fields set here.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab)
	{	
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		con = (guest2join_controller)GetComponent(typeof(guest2join_controller));
		
		font_list style_ = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		scale = gi.GetScale();
		
		scrollSkin = (GUISkin)Resources.Load("skin_rank", typeof(GUISkin));
		
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.MiddleCenter;
		nameSt.normal.textColor = new Color(1, 1, 1);
		// Screens taller than 320 get the larger font. For example, at a height of 640 labels use
		// han19 and descriptions use han12.
		nameSt.font = (gi.height > 320) ? style_.han19 : style_.han12;
		
		descSt = new GUIStyle();
		descSt.alignment = TextAnchor.MiddleLeft;
		descSt.normal.textColor = new Color(0.55f, 0.55f, 0.55f);
		descSt.font = (gi.height > 320) ? style_.han12 : style_.han9;
		descSt.wordWrap = true;
		
		nameSSt = new GUIStyle();
		nameSSt.wordWrap = true;
		nameSSt.alignment = TextAnchor.UpperLeft;
		nameSSt.normal.textColor = new Color(0, 0, 0);
		nameSSt.font = style_.han9;
	
		// Page textures come from the given asset bundle, and popup textures come from Resources.
		btBG = (Texture2D)ab.Load("Login_join_back", typeof(Texture2D));
		
		btCheck = new Texture2D[2];
		btCheck[0] = (Texture2D)ab.Load("Login_Btn_Check01_En_no", typeof(Texture2D));		
		btCheck[1] = (Texture2D)ab.Load("Login_Btn_Check01_En_pr", typeof(Texture2D));
		
		btAgree = new Texture2D[2];
		btAgree[0] = (Texture2D)ab.Load("Login_Btn_Agree_En_no", typeof(Texture2D));
		btAgree[1] = (Texture2D)ab.Load("Login_Btn_Agree_En_pr", typeof(Texture2D));		
		
		btCancel = new Texture2D[2];
		btCancel[0] = (Texture2D)ab.Load("Login_Btn_Cancel02_En_no", typeof(Texture2D));
		btCancel[1] = (Texture2D)ab.Load("Login_Btn_Cancel02_En_pr", typeof(Texture2D));
		
		btPopOk = new Texture2D[2];
		btPopOk[0] = (Texture2D)Resources.Load("gui/Option_CheckBox_Bg", typeof(Texture2D));		
		btPopOk[1] = (Texture2D)Resources.Load("gui/Option_Check", typeof(Texture2D));
		
		btEffect = new Texture2D[2];
		btEffect[0] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
		btEffect[1] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
	
		btPopBack = new Texture2D[2];
		btPopBack[0] = (Texture2D)Resources.Load("gui/Btn_Close_no", typeof(Texture2D));		
		btPopBack[1] = (Texture2D)Resources.Load("gui/Btn_Close_pr", typeof(Texture2D));
	
		btPopCheck = new Texture2D[2];
		btPopCheck[0] = (Texture2D)Resources.Load("gui/Option_Check", typeof(Texture2D));		
		btPopCheck[1] = (Texture2D)Resources.Load("gui/Option_CheckBox_Bg", typeof(Texture2D));		
		
		btPopView = new Texture2D[2];
		btPopView[0] = (Texture2D)Resources.Load("gui/Btn_View_no", typeof(Texture2D));		
		btPopView[1] = (Texture2D)Resources.Load("gui/Btn_View_pr", typeof(Texture2D));
		
		btPopsubOk = new Texture2D[2];
		btPopsubOk[0] = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));		
		btPopsubOk[1] = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
	
		btPop = (Texture2D)Resources.Load("gui/Popup_Bg_Ingame", typeof(Texture2D));	
	
		// Centers the background on screen. For example, a width of 960 with an 800-wide texture
		// at scale 1 gives x = (960-800)/2 = 80.
		rcBG = new Rect((gi.width-btBG.width*scale)/2, (gi.height-btBG.height*scale)/2,
				btBG.width*scale, btBG.height*scale);
		rcEmail = new Rect(rcBG.x+rcBG.width*0.70f, rcBG.y+rcBG.height*0.25f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcPassword = new Rect(rcBG.x+rcBG.width*0.70f, rcBG.y+rcBG.height*0.35f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcNickname = new Rect(rcBG.x+rcBG.width*0.70f, rcBG.y+rcBG.height*0.45f, btCheck[0].width*scale, btCheck[0].height*scale);
		// Agree and Cancel are centered on 33% and 66% of the background width, because half the
		// button width is subtracted from each anchor.
		rcAgree = new Rect(rcBG.x+rcBG.width*0.33f-btAgree[0].width*scale*0.5f, rcBG.y+rcBG.height*0.75f, btAgree[0].width*scale, btAgree[0].height*scale);
		rcCancel = new Rect(rcBG.x+rcBG.width*0.66f-btCancel[0].width*scale*0.5f, rcBG.y+rcBG.height*0.75f, btCancel[0].width*scale, btCancel[0].height*scale);
		
		// With a screen height of 640, scale_sub = 640/801 ≈ 0.799.
		scale_sub = Convert.ToSingle(gi.height)/801.0f;
		
		// The popup covers the middle 80% of the screen. The viewer uses the same x and width but
		// spans from 20% to 80% of the height.
		rcPop = new Rect(gi.width*0.1f, gi.height*0.1f, gi.width*0.8f, gi.height*0.8f);
		rcPop_sub = new Rect(rcPop.x, gi.height*0.2f, gi.width*0.8f, gi.height*0.6f);
		// The popup OK button is the Agree texture at 70% size, centered across the screen.
		rcPopOk = new Rect((gi.width - btAgree[0].width * scale * 0.7f) / 2, rcPop.y + rcPop.height * 0.81f, btAgree[0].width*scale*0.7f, btAgree[0].height*scale*0.7f);
		rcPopBack = new Rect(rcPop.x + rcPop.width * 0.88f, rcPop.y + rcPop.height * 0.063f, btPopBack[0].width*scale_sub*0.8f, btPopBack[0].height*scale_sub*0.8f);
		// Rect is a struct, so rcBackSlot holds its own copy of the viewer rect.
		rcBackSlot = rcPop_sub;
		
		// The three checkbox rows sit at 25%, 45% and 65% of the popup height, 20% apart. The
		// label loop in DrawPop relies on the same 0.2 step.
		rcPopCheck_0 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.25f, btPopCheck[0].width*scale_sub*0.6f, btPopCheck[0].height*scale_sub*0.6f);
		rcPopCheck_1 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.45f, btPopCheck[0].width*scale_sub*0.6f, btPopCheck[0].height*scale_sub*0.6f);
		rcPopCheck_2 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.65f, btPopCheck[0].width*scale_sub*0.6f, btPopCheck[0].height*scale_sub*0.6f);
		// Click areas are 20% of the popup in each direction, which is larger than the scaled
		// checkbox icons, so taps near a box still toggle it.
		rcPopCheckClick_0 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.25f, rcPop.width*0.2f, rcPop.height*0.2f);
		rcPopCheckClick_1 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.45f, rcPop.width*0.2f, rcPop.height*0.2f);
		rcPopCheckClick_2 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.65f, rcPop.width*0.2f, rcPop.height*0.2f);
		rcPopView_0 = new Rect(rcPop.x + rcPop.width * 0.58f, rcPop.y + rcPop.height * 0.25f, btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);
		rcPopView_1 = new Rect(rcPop.x + rcPop.width * 0.58f, rcPop.y + rcPop.height * 0.45f, btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);
		rcPopView_2 = new Rect(rcPop.x + rcPop.width * 0.58f, rcPop.y + rcPop.height * 0.65f, btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);	
		// Centers the viewer's OK button horizontally, 80% of the way down the viewer.
		rcPopViewAgree = new Rect(rcPop_sub.x + rcPop_sub.width / 2 - btAgree[0].width * scale * 0.7f * 0.5f, rcPop_sub.y + rcPop_sub.height * 0.8f, btAgree[0].width*scale*0.7f, btAgree[0].height*scale*0.7f);
		
		// Resets the popup and checkbox state so every LoadRes starts with the popup closed and no
		// provision ticked.
		isPop = false;
		
		isShow = true;
		
		circleName = string.Empty;
		
		idxProvision = 0;
		isProvision[0] = false;
		isProvision[1] = false;
		isProvision[2] = false;
		
	}
	
	/// <summary>
	/// Only hides the page: drawing and input stop, but the loaded textures stay referenced.
	/// </summary>
	public virtual void UnloadResources()
	{
		isShow = false;
	}
	
	/// <summary>
	/// Puts the page one screen width to the right with a target of 0, so DrawGUI slides it in from
	/// the right. It clears the email and password but keeps the nickname, and plays the slide
	/// sound after 0.2 s.
	/// </summary>
	public virtual IEnumerator OnNewSlide()
	{
		slideX = gi.width;
		slideX_end = 0;
		
		isSlideIn = true;
		isSlideOut = false;
		
		isKeyBlock = false;
		startTime = Time.time;
		
		gi.curUser.email = string.Empty;
		gi.curUser.passwd = string.Empty;
		
		yield return new WaitForSeconds(0.2f);
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
	/// <summary>
	/// Slides the page off to the left. DrawGUI eases out at twice the slide-in speed.
	/// </summary>
	public virtual void OutNewSlideLeft()
	{
		isSlideOut = true;
		slideX_end = 0 - gi.width;
		startTime = Time.time;
		
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
    /// <summary>
    /// Slides the page off to the right, the direction both the Cancel and the
    /// successful-conversion paths use.
    /// </summary>
    public virtual void OutNewSlideRight()
	{
		isSlideOut = true;
		slideX_end = gi.width;
		startTime = Time.time;
		
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
	/// <summary>
	/// Logs the user out through NetAdaptor when online, then reads gi.isOnline again after the
	/// logout to set isCheck.
	/// </summary>
	public virtual IEnumerator CheckInfo()
	{
		if(gi.isOnline)
        {
            yield return net.StartCoroutine(net.LogoutUser());
        }
		debugMsg = "RegisterNLogin()";
		if( gi.isOnline )
		{
			isCheck = true;
			debugMsg = "isCheck true";
		}
		else
		{
			isCheck = false;
			debugMsg = "isCheck false";
		}
	}
	
	/// <summary>
	/// Starts the popup unfolding from zero height. It also clears isKeyBlock, so popup buttons
	/// respond once the unfold has passed halfway and the contents are drawn.
	/// </summary>
	public virtual void IsNewPop(bool popup)
	{
		isPop = popup;
		startTime = Time.time;
		pop_slideX = 0;
		pop_isSlideIn = true;
		pop_isSlideOut = false;
			
		isKeyBlock = false;
		
		sfx.Play(play_sound.SFX_SLIDE_01);
	}
	
	/// <summary>
	/// Opens the text viewer for idxProvision and sizes its scroll range from the number of pieces
	/// gi.StringParser returns for a newline separator. con.ProvisionValue must already hold that
	/// entry, which CircleProvision ensures.
	/// </summary>
	public virtual void IsNewPop_sub(bool popup)
	{
		isPop_sub = popup;
		startTime = Time.time;
		popsub_slideX = 0;
		popsub_isSlideIn = true;
		popsub_isSlideOut = false;
		
		isKeyBlock = false;
		
		sfx.Play(play_sound.SFX_SLIDE_01);
		
		string preView = (string)con.ProvisionValue[idxProvision];
		
		var newValue = gi.StringParser(preView, "\n");
		
		// The int cast truncates. At a screen height of 640, 90 lines give (int)(3/0.799) = 3, and
		// fewer than 80 lines give (int)(2/0.799) = 2. At a height of 801 the factor is 1, so the
		// counts are exactly 2 to 7.
		if(newValue.Count < 60)
			ScrollTotal_Length = (int)(2 / scale_sub);
		else if(newValue.Count >= 60 && newValue.Count < 80)
			ScrollTotal_Length = (int)(2 / scale_sub);
		else if(newValue.Count >= 80 && newValue.Count < 100)
			ScrollTotal_Length = (int)(3 / scale_sub);
		else if(newValue.Count >= 100 && newValue.Count < 120)
			ScrollTotal_Length = (int)(4 / scale_sub);
		else if(newValue.Count >= 120 && newValue.Count < 140)
			ScrollTotal_Length = (int)(5 / scale_sub);
		else if(newValue.Count >= 140 && newValue.Count < 150)
			ScrollTotal_Length = (int)(6 / scale_sub);
		else if(newValue.Count >= 150)
			ScrollTotal_Length = (int)(7 / scale_sub);
		
		// Each newly opened text starts at the top.
		scrollPosition.y = 0;
	}
	
	/// <summary>
	/// Starts folding the popup closed. isPop stays true and the popup keeps drawing until DrawPop
	/// sees the height reach 0. It also clears isKeyBlock, which re-enables the page after an
	/// error.
	/// </summary>
	public virtual void ClosePop()
	{
		pop_isSlideIn = false;
		pop_isSlideOut = true;
		
		isKeyBlock = false;
		
		startTime = Time.time;
	}
	
	/// <summary>
	/// Starts folding the viewer closed. DrawPop_sub clears isPop_sub when the height reaches 0.
	/// </summary>
	public virtual void ClosePop_sub()
	{
		popsub_isSlideIn = false;
		popsub_isSlideOut = true;
		
		isKeyBlock = false;
		
		startTime = Time.time;
	}
	
	/// <summary>
	/// Fetches the three provisions one after another behind a loading dialog, then opens the popup
	/// through PopPage. The code reads ProvisionValue[n-1] after requesting "n", so the controller
	/// must store each reply at that index.
	/// </summary>
	public virtual IEnumerator CircleProvision()
	{
		gi.dlgLoading.ShowDlgLoading(gi.GetText(gi.TXT_LOADING_TERMS));
		
		SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_PROVISION);
		
		// Clears the flag before every request. Otherwise the true left over from the previous
		// reply would end the wait at once. Each loop yields one frame at a time, and only the
		// controller setting the flag ends it.
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_PROVISION_GET("1");
		while(!con.isCircleRecv) yield return null;

		provisionPreview[0] = (string)con.ProvisionValue[0];
		
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_PROVISION_GET("2");
		while(!con.isCircleRecv) yield return null;
		
		provisionPreview[1] = (string)con.ProvisionValue[1];
		
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_PROVISION_GET("3");
		while(!con.isCircleRecv) yield return null;
			
		provisionPreview[2] = (string)con.ProvisionValue[2];
		
		// Preview boxes get at most 512 characters, so a 700-character text keeps only its first
		// 512. The viewer still reads the full text from ProvisionValue.
		if(provisionPreview[0].Length > 512)	provisionPreview[0] = provisionPreview[0].Substring(0, 512);
		if(provisionPreview[1].Length > 512)	provisionPreview[1] = provisionPreview[1].Substring(0, 512);
		if(provisionPreview[2].Length > 512)	provisionPreview[2] = provisionPreview[2].Substring(0, 512);

		gi.dlgLoading.HideDlgLoading();

		SendMessage("PopPage");
	}

	/// <summary>
	/// The first step of circle registration. It checks the input fields, sends a duplicate check
	/// with the email and password, then passes control to CircleRegisterResult. When validation
	/// fails, CheckInputFields has already shown the message and cleared isKeyBlock.
	/// </summary>
	public virtual IEnumerator CircleRegisterCheck()
	{
		if(!CheckInputFields())
			yield break;
		
		SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_REGISTER);
		
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_DUP_CHK(gi.curUser.email, gi.curUser.passwd);
		while(!con.isCircleRecv) yield return null;

		SendMessage("CircleRegisterResult");
	}
	
	/// <summary>
	/// Sends the actual registration after all three provisions are ticked. A return code of 0
	/// continues to OnCircleNewAgree. Any other code closes the popup, clears the provisions after
	/// 0.2 s and shows a message.
	/// </summary>
	public virtual IEnumerator CircleInRegister()
	{
		SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_REGISTER);
		
		con.isCircleRecv = false;
		// Sends the email, password, three "Y" flags, three empty strings and the typed nickname.
		TelviLin_Event.circle.CircleDom_request_ME_REG(gi.curUser.email, gi.curUser.passwd, "Y", "Y", "Y", "", "", "", gi.curUser.name);
		while(!con.isCircleRecv) yield return null;
		
		Debug.Log("CircleInregister : " + con.circleRetcode);
		if(con.circleRetcode == 0)
		{
			SendMessage("OnCircleNewAgree");
		}
		else 
		{
			ClosePop();
			
			yield return new WaitForSeconds(0.2f);
			
			SendMessage("ProvisionClear");
			
			// This return-code-to-message mapping is repeated in CircleRegisterResult and
			// CircleRegisterNicknameResult, so a change to one message has to be made in all three
			// places. Codes that are not listed get the default message.
			switch(con.circleRetcode)
			{
			case -1:
			case -2:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000006));
				break;
		    case -4:
			case -5:
			case -61:
			case -62:
			case -63:
			case -64:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000005));
				break;
			case -60:			
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));		
				break;	
			case -11:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000003));
				break;
			case -12:
			case -82:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000004));
				break;
			case -13:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000007));
				break;
			case -23:
			case -24:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130110004));
				break;
			default:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130121035));
				break;	
			}			
		}
	}
	
	/// <summary>
	/// Sends a circle logout for the current email and waits for the reply, with no further step.
	/// </summary>
	public virtual IEnumerator CircleInRegisterLogout()
	{
		SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_REGISTER);
		
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_USER_LOGOUT(gi.curUser.email);
		while(!con.isCircleRecv) yield return null;
	}
	/// <summary>
	/// Resets the scroll position, unblocks input and unticks all three boxes before opening the
	/// popup. Every time the popup opens, the provisions must be ticked again.
	/// </summary>
	public virtual void PopPage()
	{
		scrollPosition.y = 0;
		
		isKeyBlock = false;
		
		for(int i=0;i <isProvision.Length; i++)	
			isProvision[i] = false;
		
		IsNewPop(true);
	}
	/// <summary>
	/// Handles the reply to the duplicate check. A code of 0 goes on to a circle nickname check,
	/// and any other code shows a message and unblocks input so the user can edit and retry.
	/// </summary>
	public virtual IEnumerator CircleRegisterResult()
	{
		Debug.Log(" con.circleRetcode = " + con.circleRetcode);
		if(con.circleRetcode == 0)
		{
			//닉네임 확인
			con.isCircleRecv = false;
			TelviLin_Event.circle.CircleDom_request_DUP_CHK_NICKNAME(gi.curUser.name);
			while(!con.isCircleRecv) yield return null;

			SendMessage("CircleRegisterNicknameResult");
		}
		else
		{
			switch(con.circleRetcode)
			{
			case -1:
			case -2:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000006));
				break;
		    case -4:
			case -5:
			case -61:
			case -62:
			case -63:
			case -64:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000005));
				break;
			case -60:			
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));		
				break;	
			case -11:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000003));
				break;
			case -12:
			case -82:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000004));
				break;
			case -13:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000007));
				break;
			case -23:
			case -24:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130110004));
				break;
			default:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130121035));
				break;	
			}	
			isKeyBlock = false;	
		}
	}
	/// <summary>
	/// Runs after the circle nickname check succeeds. It asks the game server whether the email and
	/// then the nickname already exist, and stops with a message and unblocked input at the first
	/// error or existing entry. If both pass, the flow continues to AskNation.
	/// </summary>
	public virtual IEnumerator CircleRegisterNicknameResult()
	{
		Debug.Log(" CircleRegisterNicknameResult.circleRetcode = " + con.circleRetcode);
		if(con.circleRetcode == 0)
		{
			// friendkMail Check
			yield return net.StartCoroutine(net.CheckUserID((byte)gi.curUser.idType, gi.curUser.email));
			// net.param holds the result and net.errCode the error status of the call that just
			// finished, and they are read before the next call. A non-zero param means the email
			// is already in use.
			int isExistID = net.param;
			if( net.errCode != 0 )
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));

                isKeyBlock = false;
				yield break;
			}
			
			if( isExistID != 0 ) // 이미 존재한다.
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_EMAIL_ALREADY_USED));
				
				isKeyBlock = false;
				yield break;
			}
			
			// Duplicate Nickname Check
			yield return net.StartCoroutine(net.CheckNickname(gi.curUser.name));
			// The same pattern is repeated for the nickname check, with the result read back into
			// isExistID.
			isExistID = net.param;
			if( net.errCode != 0 )
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
                isKeyBlock = false;
                
				yield break;
			}
			
			if( isExistID != 0 ) // 이미 존재한다.
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));
                isKeyBlock = false;
                
				yield break;
			}
			//국가 물어보기
			SendMessage("AskNation");
		}
		else
		{
			switch(con.circleRetcode)
			{
			case -1:
			case -2:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000006));
				break;
		    case -4:
			case -5:
			case -61:
			case -62:
			case -63:
			case -64:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000005));
				break;
			case -60:			
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));		
				break;	
			case -11:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000003));
				break;
			case -12:
			case -82:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000004));
				break;
			case -13:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000007));
				break;
			case -23:
			case -24:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130110004));
				break;
			default:
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130121035));
				break;	
			}	
			isKeyBlock = false;	
		}
	}
	//guest계정을 새로운 계정으로 바꿈
	public virtual IEnumerator OnCircleNewAgree()
	{
		if(!gi.isOnline)
		{
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_GUEST_LOGOUT));
			
			// Polls gi.isInputAvail each frame and continues once it turns true.
			while(!gi.isInputAvail)
				yield return null;
			
			SendMessage("StartFadeOut", "login");
			yield break;
		}
		
		if(gi.IsCircleDom()) {
			SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_LOGIN);
			
			con.isCircleRecv = false;
			TelviLin_Event.circle.CircleDom_request_USER_LOGIN(gi.curUser.email, gi.curUser.passwd, "0", "0");
			while(!con.isCircleRecv) yield return null;
		}
		
		// ConvertUser receives the literal string shown, not gi.curUser.passwd.
		yield return net.StartCoroutine(net.ConvertUser((byte)USER_VALIDATION.ACCOUNT, gi.curUser.email, "111111", gi.curUser.nation, null));
		if( net.errCode != 0 )
		{
			isKeyBlock = false;
            
			// These two error codes bring up a choice dialog with the new-client notice. Choosing
			// 1 opens the store URL, and any other choice falls through to the final yield break.
			if(net.errCode == 130220101 || net.errCode == 130121001)
			{
				gi.dlgNotify.HideDlgNotify();
			
				
				gi.dlgChoice.ShowDlgChoice("NOTICE", gi.GetText(gi.TXT_NOTICE_NEW_CLIENT));
				
				while(!gi.isInputAvail)
					yield return null;
				
				if(gi.dlgChoiceNum == 1)
				{
                    Application.OpenURL(gi.GetStoreURL());
                    yield break;
				}
			}
			else
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
				
				while(!gi.isInputAvail)
					yield return null;
			}
			
			yield break;
		}

		// 기존 캐릭터 데이터 비우고 이어받기
		gi.curUser.name = con.guestNick;
		gi.curUser.guestID = string.Empty;
		
		// When character slots already exist, the item list is loaded and the game info saved. The
		// same check at the end chooses the main scene instead of creative.
		if(gi.IsExistCharOnSlots())
		{
			yield return net.StartCoroutine(net.LoadItemList());
			gi.SaveGameInfo();
		}
		
		isKeyBlock = false;
		ClosePop();
		// 화면 슬라이드 아웃
		yield return new WaitForSeconds(0.1f);
		SendMessage("OutNewSlideRight");
		yield return new WaitForSeconds(0.2f);
		if(gi.IsExistCharOnSlots())
			SendMessage("StartFadeOut", "main");
		else
			SendMessage("StartFadeOut", "creative");
	}
	
	/// <summary>
	/// Checks the fields in order: email not empty, then password length, then nickname length.
	/// Only the first failure shows a message, and it also clears isKeyBlock. For example, a
	/// 3-character password fails, 18 characters pass and 19 fail, even though the password field
	/// accepts up to 19.
	/// </summary>
	public virtual bool CheckInputFields()
	{
		string ipt_email = gi.curUser.email;
		string ipt_pass = gi.curUser.passwd;
		string ipt_name = gi.curUser.name;
		
		if(ipt_email.ToString().Length < 1)
		{
			isKeyBlock = false;
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CIRCLE_EMAIL_ZERO));
			return false;
		}
		else if(ipt_pass.ToString().Length < MinCharPasswd || ipt_pass.ToString().Length > MaxCharPasswd)
		{
			isKeyBlock = false;
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_USE_PASSWORD));
			return false;
		}
		else if(ipt_name.ToString().Length < MinCharNickname || ipt_name.ToString().Length > MaxCharNickname)
		{
			isKeyBlock = false;
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_USE_NICKNAME));
			return false;
		}
		
		
		return true;
	}
	
	
	/// <summary>
	/// Continues to the provision download only when gi.IsCircleDom() is true; otherwise the call
	/// does nothing.
	/// </summary>
	public virtual void AskNation()
	{
		if(gi.IsCircleDom()) {
			SendMessage("CircleProvision");
		}
	}	

	/// <summary>
	/// Handles one frame of input for the page. It does nothing while the page is hidden, sliding
	/// or blocked. On a mouse down, the first rect that contains the pointer wins. When a branch
	/// yields, UpdateSlide runs only after that wait.
	/// </summary>
	public virtual IEnumerator UpdateSub()
	{
		// ok is compared against each isProvision entry, so all three boxes must be true.
		bool ok = true;
		
		if(!isShow || isSlideIn || isSlideOut || isKeyBlock)
			yield break;

		// Taps are tested against the fixed rects without slideX. This works because taps are
		// ignored while the page slides, and after slide-in slideX equals its target of 0.
		Vector3 mp = gi.GetMousePos();
		
		if(Input.GetMouseButtonDown(0))
		{
			// Agree blocks input, clears the provisions and waits 0.2 s for the effect to play.
			// Off a circle domain, it asks for a country, cancels and unblocks on choice 0, and
			// otherwise sets the fixed password and converts directly. On a circle domain, it
			// starts the validation and duplicate-check chain.
			if(rcAgree.Contains(mp) && gi.isInputAvail && !isPop && !isPop_sub){
				isKeyBlock = true;
				activeBt = ACTIVE_AGREE;
				effectBt = ACTIVE_AGREE;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				SendMessage("ProvisionClear");
				
				yield return new WaitForSeconds(0.2f);
				
				// 정식서클생성 , 로그인 새로운 경로
				if(!gi.IsCircleDom())
				{
					SendMessage("ShowDlgCountry");
					
					while(!gi.isInputAvail) yield return null;
					
					if(gi.dlgChoiceNum == 0)
					{
						isKeyBlock = false;
						yield break;
					}
					
					gi.curUser.passwd = "111111";
					SendMessage("OnCircleNewAgree");
				} else {
					SendMessage("CircleRegisterCheck");
				}
			}
			else if(rcCancel.Contains(mp) && gi.isInputAvail && !isPop && !isPop_sub){
				isKeyBlock = true;
				activeBt = ACTIVE_CANCEL;
				effectBt = ACTIVE_CANCEL;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				gi.LoadGameInfo();
				gi.curUser.idType = (int)USER_VALIDATION.GUEST;
				gi.curUser.email = string.Empty;
				gi.curUser.passwd  = string.Empty;
				
				yield return new WaitForSeconds(0.2f);
				// 화면 슬라이드 아웃
				SendMessage("OutNewSlideRight");
				yield return new WaitForSeconds(0.5f);
				SendMessage("OnLoginSlide");
				SendMessage("SetState", guest2join_controller.ACTIVE_LOGIN_ACCOUNT);
			}
			else if(rcPopOk.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_OK;
				effectBt = ACTIVE_POP_OK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				if(isProvision[0] == ok && isProvision[1] == ok && isProvision[2] == ok) {
					isKeyBlock = true;
					isProvisionAgree = true;
					
					yield return new WaitForSeconds(1.0f);	
					
					SendMessage("CircleInRegister");
				} else {
					isProvisionAgree = false;
					
					yield return new WaitForSeconds(1.0f);
					
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CIRCLE_PROVISION_CHECK));
				}
			}
			else if(rcPopBack.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_BACK;
				effectBt = ACTIVE_POP_BACK;
				effectStartTime = Time.time;
				
				sfx.Play(play_sound.SFX_TOUCH);
				
				idxProvision = 0;
				
				yield return new WaitForSeconds(0.2f);
				
				ClosePop();

				yield return new WaitForSeconds(0.4f);
				
				SendMessage("ProvisionClear");
			}
			else if(rcPopCheckClick_0.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_CHECK_0;
				effectBt = ACTIVE_POP_CHECK_0;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				isProvision[0] = (isProvision[0]) ? false : true;
			}
			else if(rcPopCheckClick_1.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_CHECK_1;
				effectBt = ACTIVE_POP_CHECK_1;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				isProvision[1] = (isProvision[1]) ? false : true;
			}
			else if(rcPopCheckClick_2.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_CHECK_2;
				effectBt = ACTIVE_POP_CHECK_2;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				isProvision[2] = (isProvision[2]) ? false : true;
			}
			else if(rcPopView_0.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_VIEW_0;
				effectBt = ACTIVE_POP_VIEW_0;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				idxProvision = 0;
				
				SendMessage("IsNewPop_sub", true);
				
			}
			else if(rcPopView_1.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_VIEW_1;
				effectBt = ACTIVE_POP_VIEW_1;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				idxProvision = 1;
				
				SendMessage("IsNewPop_sub", true);
			}
			else if(rcPopView_2.Contains(mp) && gi.isInputAvail && isPop && !isPop_sub){
				activeBt = ACTIVE_POP_VIEW_2;
				effectBt = ACTIVE_POP_VIEW_2;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				idxProvision = 2;
				
				SendMessage("IsNewPop_sub", true);
			}
			else if(rcPopViewAgree.Contains(mp) && gi.isInputAvail && isPop_sub){
				activeBt = ACTIVE_POP_VIEW_AGREE;
				effectBt = ACTIVE_POP_VIEW_AGREE;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return new WaitForSeconds(0.2f);
				
				SendMessage("ClosePop_sub");
			}
		}
		else if(Input.GetMouseButtonUp(0))	activeBt = ACTIVE_NONE;
		
		UpdateSlide();
	}
	
	
	/// <summary>
	/// Tracks vertical drags over the viewer, then always calls slideCircle unless it returns
	/// early. A drag begins once the pointer has moved more than 10 px from the press point while
	/// inside cursorPosition. For example, a press at y 300 starts a drag below 290 or above 310.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0))	// 스크롤바 커서 눌렀을 때
		{
			// Input.mousePosition has y growing upward. A finger moving up therefore increases the
			// scroll offset and pushes the text up.
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
		}
		else if (Input.GetMouseButton(0))	// 스크롤바 드래그 중
		{
			if(!isScrollDragFlag)
			{
				if(DownPosX - 10 > Input.mousePosition.y || DownPosX + 10 < Input.mousePosition.y)
				{
					if (gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < (cursorPosition.x + cursorPosition.width))
					{
						if (gi.GetMousePos().y > cursorPosition.y)
						{
							if (gi.GetMousePos().y <= (cursorPosition.y + cursorPosition.height))
							{
								// Content that fits the view cannot be dragged. This return also
								// skips slideCircle for the frame.
								if (ScrollTotal_Length <= scrollView_Length) return;
								isScrollDragFlag = true;	// 드래그 시작될 때
								// The drag restarts from the current pointer position, so the 10
								// px dead zone is not added to the scroll.
								DownPosX = Input.mousePosition.y;
								DownScrollPosX = scrollPosition.y;
								scrollStartTime = Time.time;
							}
						}
					}
					else if (gi.GetMousePos().x >= cursorPosition_info.x)
					{
						if (gi.GetMousePos().x < (cursorPosition_info.x + cursorPosition_info.width))
							if (gi.GetMousePos().y > cursorPosition_info.y)
								if (gi.GetMousePos().y <= (cursorPosition_info.y + cursorPosition_info.height))
								{
									isScrollDragFlag = true;
									DownPosX = Input.mousePosition.y;
									DownScrollPosX = scrollPosition.y;
									scrollStartTime = Time.time;
								}
					}
				}
			}
		}
		else if(Input.GetMouseButtonUp(0)) // 드래그 종료
		{
			if (isScrollDragFlag)
			{
				isScrollDragFlag = false;		// 드래그 종료
				
				isScrollClickButton = false;
				
				isScrollMoveSlide = true;		// 움직이기 시작
				isScrollhalfSlide = false;
					
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}
		}
	
		slideCircle();
	}
	
	/// <summary>
	/// While dragging, sets the scroll offset to the drag start offset plus the pointer travel,
	/// clamped to the content range. After release, it adds a decaying step each frame until the
	/// step reaches 0.
	/// </summary>
	public virtual void slideCircle()
	{
		if(isScrollDragFlag)		// 드래그 중일 떄
		{
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			// For example, a start offset of 0, a press at y 300 and the pointer now at 380 give
			// MoveScrollX = 80.
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
			
			// With scrollView_Length at 1 the lower bound is 0, so negative values are clamped to
			// 0. Values above rcBackSlot.height*(ScrollTotal_Length-1) are clamped to that
			// maximum. A value left unclamped between those bounds sets isScrollOutLine to true.
			float scrollView = scrollView_Length - 1;
			float floatPos = 0;
			
			if (MoveScrollX < -(rcBackSlot.height * scrollView))
			{
				MoveScrollX = -(rcBackSlot.height * scrollView);
				isScrollOutLine = false;
			}
			else if (MoveScrollX >= -(rcBackSlot.height * scrollView) && MoveScrollX < floatPos)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if (MoveScrollX > rcBackSlot.height * (ScrollTotal_Length - 1))
			{
				MoveScrollX = (rcBackSlot.height * (ScrollTotal_Length - 1));
				isScrollOutLine = false;
			}
			else if (MoveScrollX <= rcBackSlot.height * (ScrollTotal_Length - 1) &&
				MoveScrollX > (ScrollTotal_Length - scrollView_Length) * rcBackSlot.height)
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
			// moveTime is the time from the start of the drag to this frame, and the coasting
			// speed after release is based on it.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if(isScrollMoveSlide)
		{
			// A drag that ended where it started does not coast.
			if (MoveScrollX == DownScrollPosX)
				return;
			
			if (isScrollOutLine)
				moveRangeX = MoveScrollX - DownScrollPosX;
			else
				moveRangeX = MoveScrollX;
			
			if (moveTime > 1.0f)
				moveTime = 0.9f;

			// Inside the range the step is the distance divided by moveTime*100. For example, 200
			// px dragged in 0.5 s gives 200/(0.5*100) = 4 px, and moveTime is capped at 0.9 when
			// over 1 s.
			float rangeX = moveRangeX / (((isScrollOutLine) ? moveTime : 1.0f) * ((isScrollOutLine) ? 100.0f : 1.0f));
			
			// Past the bottom limit the offset snaps to the limit, and a clamped drag measures its
			// step from the limit.
			if (scrollPosition.y > rcBackSlot.height * (ScrollTotal_Length - scrollView_Length))
			{
				scrollPosition.y = rcBackSlot.height * (ScrollTotal_Length - scrollView_Length);
				
				if (!isScrollOutLine)
					rangeX -= scrollPosition.y;
				
				// Mathf.Lerp clamps t to 1, so the step shrinks to exactly 0 half a second after
				// release. The check below relies on that exact 0 to stop coasting.
				float positionL = Mathf.Lerp(rangeX, 0.0f, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + positionL;
				
				if (positionL == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
			else
			{
				float positionL = Mathf.Lerp(rangeX, 0.0f, (Time.time - cursorStartTime) * 2);
				scrollPosition.y = scrollPosition.y + positionL;
				
				if (positionL == 0)
				{
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws one frame of the page: the slide animation, background, labels, the three input
	/// fields, Agree and Cancel with their press effects, and finally the popup when isPop is set.
	/// </summary>
	public virtual void DrawGUI()
	{
		if(!isShow)	return;
		
		// 화면 슬라이드
		if(isSlideIn)
		{
			// Lerping from the current value with t growing over time gives an ease-out that lands
			// exactly on the target once t reaches 1, which is 1 s for slide-in and 0.5 s for
			// slide-out.
			slideX = Mathf.Lerp(slideX, Convert.ToInt32(slideX_end), (Time.time - startTime) * 1);
			if(slideX == Convert.ToInt32(slideX_end))
				isSlideIn = false;
		}
		else if(isSlideOut)
		{
			slideX = Mathf.Lerp(slideX, Convert.ToInt32(slideX_end), (Time.time - startTime) * 2);
			if(slideX == Convert.ToInt32(slideX_end))
				isSlideOut = false;
		}
		else slideX = slideX_end;
		
		float gui_x = slideX;

		// 배경
		GUI.DrawTexture(new Rect(gui_x + rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
		
		// nameSt is shared, so its alignment is changed before each label group. It is set back to
		// MiddleCenter afterwards for later users.
		nameSt.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(gui_x+rcBG.x, rcBG.y+rcBG.height*0.10f, rcBG.width, rcBG.height), gi.GetText(gi.TXT_CIRCLE_DOM_REGISTER_TITLE), nameSt);
		
		nameSt.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(gui_x+rcBG.x+rcBG.width * 0.16f, rcBG.y+rcBG.height*0.31f, rcBG.width, gi.height*0.08f), "E-mail", nameSt);
		GUI.Label(new Rect(gui_x+rcBG.x+rcBG.width * 0.16f, rcBG.y+rcBG.height*0.43f, rcBG.width, gi.height*0.08f), "Password", nameSt);
		GUI.Label(new Rect(gui_x+rcBG.x+rcBG.width * 0.16f, rcBG.y+rcBG.height*0.55f, rcBG.width, gi.height*0.08f), "Nickname", nameSt);
		
		GUI.Label(new Rect(gui_x+rcBG.x+rcBG.width*0.68f, rcBG.y+rcBG.height*0.31f, rcBG.width*0.3f, gi.height*0.08f), gi.GetText(gi.TXT_EMAIL_FORMAT), descSt);
		GUI.Label(new Rect(gui_x+rcBG.x+rcBG.width*0.68f, rcBG.y+rcBG.height*0.43f, rcBG.width*0.3f, gi.height*0.08f), gi.GetText(gi.TXT_PASSWD_FORMAT), descSt);
		GUI.Label(new Rect(gui_x+rcBG.x+rcBG.width*0.68f, rcBG.y+rcBG.height*0.55f, rcBG.width*0.3f, gi.height*0.08f), gi.GetText(gi.TXT_NICKNAME_FORMAT), descSt);
		
		nameSt.alignment = TextAnchor.MiddleCenter;
		// 입력 폼
		GUI.skin = scrollSkin;
		// These changes to the skin's textField persist, and DrawPop keeps using the same
		// GUI.skin.
		GUI.skin.textField.font = nameSt.font;
		GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
	
		// While the popup is open the email and nickname fields are not drawn, so the values being
		// registered cannot be edited.
		if(!isPop)
		{
			// GUI.enabled affects every control drawn after it, so it is turned back on right
			// after the field.
			if(!gi.isInputAvail)	GUI.enabled = false;
			Rect	rctext1 = new Rect(gui_x+rcBG.x+rcBG.width*0.32f, rcBG.y + rcBG.height*0.31f, rcBG.width*0.34f, gi.height*0.08f);
			gi.curUser.email = GUI.TextField(rctext1, gi.curUser.email, GUI.skin.textField);
			if(!gi.isInputAvail)	GUI.enabled = true;
		}
		
		Color temp = GUI.contentColor;
		// While the on-screen keyboard is visible, the content color is made fully transparent,
		// which hides the password field's text.
		if(iPhoneKeyboard.visible) GUI.contentColor = new Color(0, 0, 0, 0.0f);
		if(!gi.isInputAvail)	GUI.enabled = false;
		// The field accepts 19 characters, one more than the limit enforced by CheckInputFields.
		if(!isPop)	gi.curUser.passwd = GUI.PasswordField(new Rect(gui_x+rcBG.x+rcBG.width*0.32f, rcBG.y+rcBG.height*0.43f, rcBG.width*0.34f, gi.height*0.08f), gi.curUser.passwd, '*', 19);
		if(!gi.isInputAvail)	GUI.enabled = true;
		
		if(iPhoneKeyboard.visible)	GUI.contentColor = temp;
		
		if(!isPop)
		{
			if(!gi.isInputAvail)	GUI.enabled = false;
			Rect	rctext2 = new Rect(gui_x+rcBG.x+rcBG.width*0.32f, rcBG.y+rcBG.height*0.55f, rcBG.width*0.34f, gi.height*0.08f);
			gi.curUser.name = GUI.TextField(rctext2, gi.curUser.name);
			if(!gi.isInputAvail)	GUI.enabled = true;
		}		
		
		// 버튼
		bool ok;
		if(activeBt == ACTIVE_AGREE)	ok = true;
		else	ok = false;

		GUI.DrawTexture(new Rect(gui_x+rcAgree.x, rcAgree.y, rcAgree.width, rcAgree.height), btAgree[ok?1:0]);
		
		if(activeBt == ACTIVE_CANCEL)	ok = true;
		else	ok = false;
		GUI.DrawTexture(new Rect(gui_x+rcCancel.x, rcCancel.y, rcCancel.width, rcCancel.height), btCancel[ok?1:0]);
		
		//버튼 이펙트
		if (effectBt == ACTIVE_AGREE)
		{
			// The effect grows from 1x to 2x and fades from alpha 1 to 0 over 1/8 s. For example,
			// after 62.5 ms it is drawn at 1.5x with alpha 0.5, with the enlarged rect kept
			// centered on the button.
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcAgree.x - ((rcAgree.width * scale) - rcAgree.width)/2
					, rcAgree.y - ((rcAgree.height * scale) - rcAgree.height)/2
					, rcAgree.width * scale
					, rcAgree.height * scale)
					,btEffect[1]);
					
			// Alpha is restored to 1 so later draws are not faded.
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	
			
			// Scale equals exactly 2 once t reaches 1. Ending the effect then also returns the
			// button to its idle texture.
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}
		else if (effectBt == ACTIVE_CANCEL)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcCancel.x - ((rcCancel.width * scale) - rcCancel.width)/2
					, rcCancel.y - ((rcCancel.height * scale) - rcCancel.height)/2
					, rcCancel.width * scale
					, rcCancel.height * scale)
					,btEffect[1]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	
			
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}

		// The popup is drawn last so it covers the page.
		if(isPop)	DrawPop();
	}
	
	/// <summary>
	/// Draws the provision popup unfolding or folding vertically about its center. Its contents
	/// appear only once it is half open: the three titles, checkboxes, previews, View buttons, OK
	/// and close, and the press effects. When the fold reaches 0 height, isPop is cleared.
	/// </summary>
	public virtual void DrawPop()
	{
		float slideX;
		
		if(pop_isSlideIn)
		{
			// Opening from 0 reaches the full height 0.5 s after IsNewPop. startTime is then reset
			// so the next fold is timed from that moment.
			pop_slideX = Mathf.Lerp(pop_slideX, rcPop.height, (Time.time - startTime) * 2);
			
			if(pop_slideX == rcPop.height)
			{
				pop_isSlideIn = false;
				startTime = Time.time;
			}
		}
		else if(pop_isSlideOut)
		{
			// Closing uses a factor of 3, so the fold takes about a third of a second.
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time - startTime) * 3);
		
			if(pop_slideX == 0)
			{
				pop_isSlideOut = false;
				isPop = false;
				
				isEmail = false;
				isPassword = false;
				isNickname = false;
			}
		}
		slideX = pop_slideX;
		
		// Keeps the background centered while it grows. For example, with rcPop.height 512 and a
		// current height of 256, it is drawn 128 px down.
		float slidePos_height = rcPop.height/2 - slideX/2;
		
		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y + slidePos_height, rcPop.width, slideX), btPop);
		
		// Nothing but the background is drawn until the popup is half open.
		if(pop_slideX < rcPop.height/2)	return;
		
		nameSt.normal.textColor = new Color(0.3f, 0.3f, 0.3f);
		nameSt.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(rcPop.x, rcPop.y  + rcPop.height * 0.1f + slidePos_height, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION), nameSt);
		
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		
		// The title of the provision currently open in the viewer is drawn in red.
		if(idxProvision == 0 && isPop_sub)
			nameSt.normal.textColor = new Color(0.8f, 0.2f, 0.2f);
		
		GUI.Label(new Rect(rcPop.x  + rcPop.width * 0.07f, rcPop.y + rcPop.height*0.2f, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_SERVICE), nameSt);
		
		nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		
		if(idxProvision == 1 && isPop_sub)
			nameSt.normal.textColor = new Color(0.8f, 0.2f, 0.2f);
		
		GUI.Label(new Rect(rcPop.x  + rcPop.width * 0.07f, rcPop.y + rcPop.height*0.4f, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_PERSONAL), nameSt);
		
		nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		
		if(idxProvision == 2 && isPop_sub)
			nameSt.normal.textColor = new Color(0.8f, 0.2f, 0.2f);
		
		GUI.Label(new Rect(rcPop.x  + rcPop.width * 0.07f, rcPop.y + rcPop.height*0.6f, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_POSITION), nameSt);
		
		nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		
		// 체크박스
		GUI.DrawTexture(new Rect(rcPopCheck_0.x, rcPopCheck_0.y, rcPopCheck_0.width, rcPopCheck_0.height), btPopCheck[1]);
		GUI.DrawTexture(new Rect(rcPopCheck_1.x, rcPopCheck_1.y, rcPopCheck_1.width, rcPopCheck_1.height), btPopCheck[1]);
		GUI.DrawTexture(new Rect(rcPopCheck_2.x, rcPopCheck_2.y, rcPopCheck_2.width, rcPopCheck_2.height), btPopCheck[1]);

		// 약관 미리보기 박스
		GUI.skin.box.alignment = TextAnchor.UpperLeft;
		GUI.skin.box.font = nameSSt.font;
		GUI.skin.box.wordWrap = true;
		
		// The second and third previews are drawn only if the controller holds that many entries.
		GUI.Box(new Rect(rcPop.x  + rcPop.width * 0.07f, rcPop.y + rcPop.height*0.25f, rcPop.width*0.5f, rcPop.height*0.13f),  provisionPreview[0]);
		if(con.ProvisionValue.Count > 1)
			GUI.Box(new Rect(rcPop.x  + rcPop.width * 0.07f, rcPop.y + rcPop.height*0.45f, rcPop.width*0.5f, rcPop.height*0.13f), provisionPreview[1]);
		if(con.ProvisionValue.Count > 2)
			GUI.Box(new Rect(rcPop.x  + rcPop.width * 0.07f, rcPop.y + rcPop.height*0.65f, rcPop.width*0.5f, rcPop.height*0.13f), provisionPreview[2]);

		// 체크
		if(isProvision[0])
			GUI.DrawTexture(new Rect(rcPopCheck_0.x, rcPopCheck_0.y, rcPopCheck_0.width, rcPopCheck_0.height), btPopCheck[0]);
		if(isProvision[1])
			GUI.DrawTexture(new Rect(rcPopCheck_1.x, rcPopCheck_1.y, rcPopCheck_1.width, rcPopCheck_1.height), btPopCheck[0]);
		if(isProvision[2])
			GUI.DrawTexture(new Rect(rcPopCheck_2.x, rcPopCheck_2.y, rcPopCheck_2.width, rcPopCheck_2.height), btPopCheck[0]);		
		
		// 보기 버튼
		GUI.DrawTexture(new Rect(rcPopView_0.x, rcPopView_0.y, rcPopView_0.width, rcPopView_0.height), btPopView[0]);
		GUI.DrawTexture(new Rect(rcPopView_1.x, rcPopView_1.y, rcPopView_1.width, rcPopView_1.height), btPopView[0]);
		GUI.DrawTexture(new Rect(rcPopView_2.x, rcPopView_2.y, rcPopView_2.width, rcPopView_2.height), btPopView[0]);
		
		// One agree label per row, offset by rcPop.height*0.2 per index to line up with the
		// 25/45/65% checkbox rows.
		for(int i=0; i<3; i++)
			GUI.Label(new Rect(rcPopCheck_0.x+rcPopCheck_0.width+rcPop.width*0.01f, rcPopCheck_0.y+rcPopCheck_0.height/3 + rcPop.height*0.2f*i, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_AGREE), nameSSt);
			
		// OK and close are always drawn idle, and their highlight comes only from the effect
		// below.
		GUI.DrawTexture(new Rect(rcPopOk.x, rcPopOk.y, rcPopOk.width, rcPopOk.height), btAgree[0]);
		GUI.DrawTexture(new Rect(rcPopBack.x, rcPopBack.y, rcPopBack.width, rcPopBack.height), btPopBack[0]);
		
		//버튼 이펙트
		if (effectBt == ACTIVE_POP_OK)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(
					rcPopOk.x - ((rcPopOk.width * scale) - rcPopOk.width)/2
					, rcPopOk.y - ((rcPopOk.height * scale) - rcPopOk.height)/2
					, rcPopOk.width * scale
					, rcPopOk.height * scale)
					,btAgree[1]);			

			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	

			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}
		else if (effectBt == ACTIVE_POP_BACK)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(
					rcPopBack.x - ((rcPopBack.width * scale) - rcPopBack.width)/2
					, rcPopBack.y - ((rcPopBack.height * scale) - rcPopBack.height)/2
					, rcPopBack.width * scale
					, rcPopBack.height * scale)
					,btAgree[1]);			

			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;		
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}
		else if (effectBt == ACTIVE_POP_CHECK_0)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcPopCheck_0.x - ((rcPopCheck_0.width * scale) - rcPopCheck_0.width)/2
					             , rcPopCheck_0.y - ((rcPopCheck_0.height * scale) - rcPopCheck_0.height)/2
				                 , rcPopCheck_0.width * scale
					             , rcPopCheck_0.height * scale)
					, btPopCheck[0]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;		
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}
		else if (effectBt == ACTIVE_POP_CHECK_1)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcPopCheck_1.x - ((rcPopCheck_1.width * scale) - rcPopCheck_1.width)/2
					              , rcPopCheck_1.y - ((rcPopCheck_1.height * scale) - rcPopCheck_1.height)/2
					              , rcPopCheck_1.width * scale
					              , rcPopCheck_1.height * scale)
					, btPopCheck[0]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;		
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}		
		else if (effectBt == ACTIVE_POP_CHECK_2)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcPopCheck_2.x - ((rcPopCheck_2.width * scale) - rcPopCheck_2.width)/2
					              , rcPopCheck_2.y - ((rcPopCheck_2.height * scale) - rcPopCheck_2.height)/2
					              , rcPopCheck_2.width * scale
					              , rcPopCheck_2.height * scale)
					, btPopCheck[0]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;		
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}				
		else if (effectBt == ACTIVE_POP_VIEW_0)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcPopView_0.x - ((rcPopView_0.width * scale) - rcPopView_0.width)/2
					, rcPopView_0.y - ((rcPopView_0.height * scale) - rcPopView_0.height)/2
					, rcPopView_0.width * scale
					, rcPopView_0.height * scale)
					,btPopView[1]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}
		else if (effectBt == ACTIVE_POP_VIEW_1)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcPopView_1.x - ((rcPopView_1.width * scale) - rcPopView_1.width)/2
					, rcPopView_1.y - ((rcPopView_1.height * scale) - rcPopView_1.height)/2
					, rcPopView_1.width * scale
					, rcPopView_1.height * scale)
					,btPopView[1]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}
		else if (effectBt == ACTIVE_POP_VIEW_2)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(rcPopView_2.x - ((rcPopView_2.width * scale) - rcPopView_2.width)/2
					, rcPopView_2.y - ((rcPopView_2.height * scale) - rcPopView_2.height)/2
					, rcPopView_2.width * scale
					, rcPopView_2.height * scale)
					,btPopView[1]);				
					
			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	
			
			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}		
		
		// The viewer is drawn over the popup.
		if(isPop_sub)	DrawPop_sub();
	}

	/// <summary>
	/// Draws the viewer at its full height. popsub_slideX still animates, and it only decides when
	/// isPop_sub is cleared after ClosePop_sub. The viewer holds the scroll view of the selected
	/// text and an OK button with its press effect.
	/// </summary>
	public virtual void DrawPop_sub()
	{
		float slideX;
		
		if(popsub_isSlideIn)
		{
			popsub_slideX = Mathf.Lerp(popsub_slideX, rcPop_sub.height, (Time.time - startTime) * 2);
			
			if(popsub_slideX == rcPop_sub.height)
			{
				popsub_isSlideIn = false;
				startTime = Time.time;
			}
		}
		else if(popsub_isSlideOut)
		{
			popsub_slideX = Mathf.Lerp(popsub_slideX, 0, (Time.time - startTime) * 3);
		
			if(popsub_slideX == 0)
			{
				popsub_isSlideOut = false;
				isPop_sub = false;
			}
		}
		
		slideX = rcPop_sub.height;
		float slidePos_height = rcPop_sub.height/2 - slideX/2;
		
		GUI.DrawTexture(new Rect(rcPop_sub.x, rcPop_sub.y, rcPop_sub.width, slideX), btPop);
		
		nameSt.normal.textColor = new Color(0.3f, 0.3f, 0.3f);
		
		GUI.skin = scrollSkin;
		// The scroll area starts 20% down the viewer and is 60% of its height tall. For example,
		// with a height of 384 it starts 76.8 px down and is 230.4 px tall.
		DrawScrollView(rcPop_sub.x, rcBackSlot.y + rcBackSlot.height * 0.2f, rcBackSlot.width, (rcBackSlot.height - rcBackSlot.height * 0.4f) * scrollView_Length);
		
		// 보기 닫기버튼
		// 확인 버튼
		GUI.DrawTexture(new Rect(rcPopViewAgree.x, rcPopViewAgree.y, rcPopViewAgree.width, rcPopViewAgree.height), btPopsubOk[0]);

		if (effectBt == ACTIVE_POP_VIEW_AGREE)
		{
			float scale = Mathf.Lerp (1.0f , 2.0f , (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp (1.0f , 0.0f , (Time.time - effectStartTime) * 8);
			float setAlpha = alpha;
			Color setColor = GUI.color;
			setColor.a = setAlpha;
			GUI.color = setColor;
		
			GUI.DrawTexture(new Rect(
					rcPopViewAgree.x - ((rcPopViewAgree.width * scale) - rcPopViewAgree.width)/2
					, rcPopViewAgree.y - ((rcPopViewAgree.height * scale) - rcPopViewAgree.height)/2
					, rcPopViewAgree.width * scale
					, rcPopViewAgree.height * scale)
					,btPopsubOk[1]);			

			float stAlpha = 1.0f;
			Color stColor = GUI.color;
			stColor.a = stAlpha;
			GUI.color = stColor;	

			if(scale == 2.0f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;			
			}
		}		
	}		
	
	/// <summary>
	/// Records the drawn rect for UpdateSlide, then builds the scroll content from the current
	/// offset. A negative offset moves the content top up, and an offset past the bottom limit
	/// extends the content height. For example, with rcBackSlot.height 384 and ScrollTotal_Length 3
	/// the content is 1152 tall, and an offset of 800 against a limit of 768 makes it 1184.
	/// </summary>
	public virtual void DrawScrollView(float x, float y, float w, float h)
	{
		cursorPosition = new Rect(x, y, w, h);
		
		float scrollHeight = scrollPosition.y >= 0 ? 0 : scrollPosition.y;
		float scrollBarLengh = scrollPosition.y <= (rcBackSlot.height * (ScrollTotal_Length - scrollView_Length)) ? (rcBackSlot.height * ScrollTotal_Length) : (scrollPosition.y - (rcBackSlot.height * (ScrollTotal_Length - scrollView_Length))) + (rcBackSlot.height * ScrollTotal_Length);
		
		// GUI.BeginScrollView returns the updated offset, which is stored so the next frame starts
		// from it.
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(0, scrollHeight, rcBackSlot.width, scrollBarLengh));

		for(int drawIdx = 0; drawIdx < ScrollTotal_Length; drawIdx++) 
		{		
			// The count check keeps idxProvision from indexing past the entries the controller
			// holds.
			if(con.ProvisionValue.Count > idxProvision)
			{
				staticStr = (string)con.ProvisionValue[idxProvision];
				
				// The text box spans the full content height with a 10% margin on each side.
				GUI.Box(new Rect(rcPop_sub.width*0.1f, 0, rcPop_sub.width - rcPop_sub.width*0.2f, scrollBarLengh),  staticStr);
			}
		}
		
		GUI.EndScrollView();
	}
	
	public virtual void Main()
	{
	}
}
