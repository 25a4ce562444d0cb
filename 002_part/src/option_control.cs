/*
 * Runs the options screen as a set of pages swiped sideways: picture-in-picture on/off, sound and
 * music volume, and login/logout. Start adds helper components and looks up scene objects.
 * LoadResMain then loads textures from an asset bundle and from Resources, computes the layout
 * rects, and only at the end sets isShow, which gates both Update and OnGUI. Update handles the
 * back button and the swipe motion in UpdateSlide. OnGUI slides the screen in or out and draws the
 * pages through DrawScroll, whose page methods both draw and react to IMGUI buttons, writing
 * choices straight to gi, sfx and bgm. Leaving goes through a fade whose completion message
 * unloads the bundle and loads the next scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class option_control : MonoBehaviour {

	/// <summary>
	/// Button ids stored in activeBt (which texture variant looks pressed) and effectBt (which
	/// button is playing its grow-and-fade burst); ACTIVE_NONE means neither.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;
	public static int ACTIVE_SOUND_FX = 2;
	public static int ACTIVE_SOUND_BGM = 3;
	public static int ACTIVE_VOLUME_FX = 4;
	public static int ACTIVE_VOLUME_BGM = 5;
	public static int ACTIVE_LOGIN = 6;
	public static int ACTIVE_POP_OK = 7;
	public static int ACTIVE_POP_CANCEL = 8;
	public static int ACTIVE_CIRCLEHOME = 9;
	public static int ACTIVE_FACEBOOK = 10;

	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	private NetAdaptor net;
	/// <summary>
	/// Shared label style; draw methods switch its alignment or color for one label and set it back
	/// to upper-left white afterwards, so any new label code must restore it the same way.
	/// </summary>
	private GUIStyle nameSt;
	private fader scFader;
	private fader2 scFader2;
	private Texture2D btBG;
	private Texture2D btBG_top;
	private Texture2D btTitle;
	private Texture2D[] btBack;
	private Texture2D[] btTouchPad;
	private Texture2D[] btGyro;
	private Texture2D[] btPipon;
	private Texture2D[] btPipoff;
	private Texture2D[] btSound;
	private Texture2D[] btCheck;
	private Texture2D[] btIcon;
	private Texture2D[] btLogout;
	private Texture2D[] btCircleMove;
	private Texture2D btPop;
	private Texture2D[] btPopOk;
	private Texture2D[] btPopCancel;
	/// <summary>
	/// Layout rects are computed once in LoadResMain; rects for page content are relative to one
	/// page and get rcBackSlot.width*page added when drawn.
	/// </summary>
	private   Rect rcBG, rcBG_top, rcTitle, rcBack;
	private Rect rcTouchPad, rcGyro, rcPipon, rcPipoff, rcSound;
	private Rect rcCheckTouch, rcCheckGyro, rcCheckPipon, rcCheckPipoff, rcCheckGraphicsH, rcCheckGraphicsL, rcCheckHigh, rcCheckLow;
	private Rect rcVolumeFX, rcVolumeBGM, rcFX, rcBGM;
	private Rect rcIcon, rcLogout, rcCircleMove, rcPop, rcPopOk, rcPopCancel, rcFacebook;
	/// <summary>
	/// scale sizes the bundle textures; sc2 sizes the Resources textures such as the page
	/// background, back button and popup.
	/// </summary>
	private float scale, sc2;

	private float startTime;
	/// <summary>
	/// Stays false until LoadResMain has built the textures and rects, so Update and OnGUI do
	/// nothing before then.
	/// </summary>
	private bool isShow = false;
	/// <summary>
	/// Set by the first OK press in the popup so a second press cannot run the logout steps again;
	/// only Start clears it.
	/// </summary>
	private bool isPopKeyBlock;
	/// <summary>
	/// While either slide is running Update skips all input, so the back button cannot fire again
	/// during the exit slide.
	/// </summary>
	private bool isSlideIn, isSlideOut;
	/// <summary>
	/// Horizontal offset of the whole screen; Start sets it to gi.width, off to the right, and
	/// OnGUI eases it to rcBG.x or past the right edge.
	/// </summary>
	private int slideX;
	public static int ACTIVE_HELP = 0;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	/// <summary>
	/// Time.time when the current burst started; bursts last 1/8 second because their Lerp factor
	/// is elapsed time times 8.
	/// </summary>
	private float effectStartTime = 0;
	/// <summary>
	/// Shared start time for the looping pulse on the selected option; reset each time the pulse
	/// Lerp reaches its end, so the pulse repeats every second.
	/// </summary>
	private float loopStartTime;
	private int ACTIVE_SHOP_NONE = -1;
	/// <summary>
	/// Local copies of the settings, loaded from gi in ShowFaceSlider and written back to gi or the
	/// sound players on each change.
	/// </summary>
	private bool isControl, isPip, isGraphics;
	private bool isVolumeSFX, isVolumeBGM;
	/// <summary>
	/// Volume in gauge cells, 0 to 10, where each cell is a tenth of the player volume.
	/// </summary>
	private int volumeSFX, volumeBGM;
	/// <summary>
	/// isPop is true while the logout/notice popup is open or closing; it blocks Escape, the back
	/// button and the page buttons.
	/// </summary>
	private bool isCircleDom, isNate, isPop;
	private bool pop_isSlideIn, pop_isSlideOut;
	/// <summary>
	/// Current popup height in units, animated between 0 and rcPop.height.
	/// </summary>
	private int pop_slideX;
	private string[] logName;
	
	/// <summary>
	/// Size of one page; its width is the step between pages in the scroll view and the unit the
	/// swipe snaps to.
	/// </summary>
	private Rect rcBackSlot;
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Screen rect of the scroll view, refreshed by each DrawScroll call; UpdateSlide only starts a
	/// drag inside it.
	/// </summary>
	private Rect cursorPosition;
	private float DownPosX, DownScrollPosX;       // 터치된 마우스 좌표
	private float moveRangeX, moveTime;              // 이동해야할 X축 범위
	private float MoveScrollX;                    // 실제로 움직이는 X축 좌표 길이
	private bool isScrollDragFlag = false;        // 마우스나 손가락으로 입력중인지 체크하는 플래그
	private bool isScrollClickButton;             // 버튼으로 터치되었는지 체크하는 플래그
	private bool isScrollMoveSlide;               // 움직이는 중인지 체크하는 플래그
	private bool isScrollhalfSlide;               // 움직이는 중인지 체크하는 플래그
	private bool isScrollSelectCharSlide;	      // 캐릭터 선택이 되었는지 체크하는 플래그	
	private bool isScrollOutLine = false;         // 가장자리를 넘어가면 체크하는 플래그
	/// <summary>
	/// Both defaults are overwritten by ShowFaceSlider, which LoadResMain calls with 3 pages and 1
	/// visible.
	/// </summary>
	private int scrollTotal_Length = 7;             // 전체 숫자
	private int scrollView_Length = 3;              // 보이는 숫자
	private float cursorStartTime;
	private float scrollStartTime;
	private float halfStartTime;
	private float moveStartTime;
	
	/// <summary>
	/// Set as GUI.skin just before DrawScroll, so the scroll view and TextWidth use its styles.
	/// </summary>
	private GUISkin scrollSkin;

	private assetbundle_manager abm;
	private AssetBundle abObj;
	
	// Use this for initialization
	public virtual void Start () {
		// SendMessage calls InitIAP on each component of this GameObject that has it, so the
		// helper components are added before it is sent.
		gameObject.AddComponent(typeof(TelviLin_Event));
		gameObject.AddComponent(typeof(FacebookEventListener));
		gameObject.AddComponent(typeof(FacebookManager));
		gameObject.AddComponent(typeof(FacebookUIManager));
		gameObject.AddComponent(typeof(IAP));
		SendMessage("InitIAP");

		// Scene objects are found by name; if one is missing, Find returns null and the
		// GetComponent call throws.
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		font_list font = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		// Screens taller than 320 units get the larger font.
		nameSt.font = (gi.height>320) ? font.font24 : font.font16;
		nameSt.wordWrap = true;
		scFader = (fader)GetComponent(typeof(fader));
		scFader2 = (fader2)GetComponent(typeof(fader2));
		// Starts the slide-in; Update ignores input until OnGUI clears isSlideIn.
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0;
		slideX = gi.width;
		isPopKeyBlock = false;
		// Loading continues in LoadResMain, started by message; until it finishes isShow stays
		// false.
		SendMessage("LoadResMain");
	}
	public virtual IEnumerator LoadResMain() {
		// Yields until abm's LoadAsset coroutine finishes, then fetches the bundle object by the
		// same path.
		var path = gi.GetAssetBundlePath() + "ui_option.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abObj = abm.GetAssetObj(path);

		btBG_top = (Texture2D)abObj.Load("Main_Menu_Bg", typeof(Texture2D));
		btTitle = (Texture2D)abObj.Load("Sub_Title_Option", typeof (Texture2D));
		btTouchPad = new Texture2D[2];
		btTouchPad[0] = (Texture2D)abObj.Load("Option_TouchPad_on", typeof (Texture2D));
		btTouchPad[1] = (Texture2D)abObj.Load("Option_TouchPad_off", typeof (Texture2D));
		btGyro = new Texture2D[2];
		btGyro[0] = (Texture2D)abObj.Load("Option_Gyro_on", typeof (Texture2D));
		btGyro[1] = (Texture2D)abObj.Load("Option_Gyro_off", typeof (Texture2D));
		btPipon = new Texture2D[2];
		btPipon[0] = (Texture2D)abObj.Load("Option_Pipon_on", typeof (Texture2D));
		btPipon[1] = (Texture2D)abObj.Load("Option_Pipon_off", typeof (Texture2D));
		btPipoff = new Texture2D[2];
		btPipoff[0] = (Texture2D)abObj.Load("Option_Pipoff_on", typeof (Texture2D));
		btPipoff[1] = (Texture2D)abObj.Load("Option_Pipoff_off", typeof (Texture2D));
		btSound = new Texture2D[8];
		btSound[0] = (Texture2D)abObj.Load("Option_Sound_off", typeof (Texture2D));
		btSound[1] = (Texture2D)abObj.Load("Option_Sound_Gauge", typeof (Texture2D));
		btSound[2] = (Texture2D)abObj.Load("Option_Sound_on_High", typeof (Texture2D));
		btSound[3] = (Texture2D)abObj.Load("Option_Sound_on_Low", typeof (Texture2D));
		btSound[4] = (Texture2D)abObj.Load("option_btn_music_on", typeof (Texture2D));
		btSound[5] = (Texture2D)abObj.Load("option_btn_music_off", typeof (Texture2D));
		btSound[6] = (Texture2D)abObj.Load("option_btn_sound_on", typeof (Texture2D));
		btSound[7] = (Texture2D)abObj.Load("option_btn_sound_off", typeof (Texture2D));
		btCheck = new Texture2D[3];
		btCheck[0] = (Texture2D)abObj.Load("Option_CheckBox_Bg", typeof (Texture2D));
		btCheck[1] = (Texture2D)abObj.Load("Option_Check", typeof (Texture2D));
		btIcon = new Texture2D[5];
		btIcon[0] = (Texture2D)abObj.Load("Login_circledom", typeof (Texture2D));
		btIcon[1] = (Texture2D)abObj.Load("Login_facebook", typeof (Texture2D));
		btIcon[2] = (Texture2D)abObj.Load("Login_gooplus", typeof (Texture2D));
		// Falls back to a second texture name when the first is not in the bundle, since a missing
		// Unity object tests as false.
		if(!btIcon[2]) btIcon[2] = (Texture2D)abObj.Load("Login_nate", typeof (Texture2D));
		btIcon[3] = (Texture2D)abObj.Load("Btn_Login_facebook_no", typeof (Texture2D));
		btIcon[4] = (Texture2D)abObj.Load("Btn_Login_facebook_pr", typeof (Texture2D));
		btLogout = new Texture2D[3];
		btLogout[0] = (Texture2D)abObj.Load("Btn_Logout_no", typeof (Texture2D));
		btLogout[1] = (Texture2D)abObj.Load("Btn_Logout_pr", typeof (Texture2D));
		btLogout[2] = (Texture2D)abObj.Load("Login_Btn_eff02", typeof (Texture2D));
		btCircleMove = new Texture2D[2];
		// Non-Korean languages get the English variant of the button art.
		btCircleMove[0] = (Texture2D)abObj.Load( (!gi.IsLangKr()) ? "Btn_gocircle_no_en" : "Btn_gocircle_no", typeof (Texture2D));
		btCircleMove[1] = (Texture2D)abObj.Load( (!gi.IsLangKr()) ? "Btn_gocircle_pr_en" : "Btn_gocircle_pr", typeof (Texture2D));

		// These textures come from Resources rather than the bundle.
		btBG = (Texture2D)Resources.Load("gui/Sub_Help_Bg", typeof (Texture2D));
		btBack = new Texture2D[2];
		btBack[0] = (Texture2D)Resources.Load("gui/Btn_Back_no", typeof (Texture2D));
		btBack[1] = (Texture2D)Resources.Load("gui/Btn_Back_pr", typeof (Texture2D));
		btPop = (Texture2D)Resources.Load("gui/Popup_Bg_Ingame", typeof (Texture2D));
		btPopOk = new Texture2D[5];
		btPopOk[0] = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof (Texture2D));
		btPopOk[1] = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof (Texture2D));
		btPopOk[2] = (Texture2D)Resources.Load("gui/button_effect", typeof (Texture2D));
		btPopOk[3] = (Texture2D)Resources.Load("gui/Btn_Yes_no", typeof (Texture2D));
		btPopOk[4] = (Texture2D)Resources.Load("gui/Btn_Yes_pr", typeof (Texture2D));
		btPopCancel = new Texture2D[5];
		btPopCancel[0] = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof (Texture2D));
		btPopCancel[1] = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof (Texture2D));
		btPopCancel[2] = (Texture2D)Resources.Load("gui/button_effect", typeof (Texture2D));
		btPopCancel[3] = (Texture2D)Resources.Load("gui/Btn_No_no", typeof (Texture2D));
		btPopCancel[4] = (Texture2D)Resources.Load("gui/Btn_No_pr", typeof (Texture2D));

		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));

		scale = gi.GetScale();
		sc2 = gi.GetResourcesScale();
		// The page background is scaled by sc2*2.1; for example, a 200-wide texture with sc2 of 1
		// gives a 420-wide page. Most rects below are fractions of this rcBG size.
		rcBG = new Rect(gi.width*0, gi.height*0.18f, btBG.width*sc2*2.1f, btBG.height*sc2*2.1f);
		rcBG_top = new Rect(0, 0, gi.width, btBack[0].height*sc2+btBack[0].height*0.1f);
		rcTitle = new Rect(rcBG_top.x+rcBG_top.width*0.01f, rcBG_top.y+rcBG_top.height*0.1f, btTitle.width*scale, btTitle.height*scale);
		rcBack = new Rect(gi.width*0.9f, rcBG_top.height*0.05f, btBack[0].width*sc2, btBack[0].height*sc2);
		rcTouchPad = new Rect(rcBG.width*0.05f, rcBG.height*0.15f, btTouchPad[0].width*scale, btTouchPad[0].height*scale);
		rcGyro = new Rect(rcBG.width*0.55f, rcBG.height*0.15f, btGyro[0].width*scale, btGyro[0].height*scale);
		rcPipon = new Rect(rcBG.width*0.1f, rcBG.height*0.22f, btPipon[0].width*scale, btPipon[0].height*scale);
		rcPipoff = new Rect(rcBG.width*0.5f, rcBG.height*0.22f, btPipoff[0].width*scale, btPipoff[0].height*scale);
		rcSound = new Rect(rcBG.width*0.2f, rcBG.height*0.18f, btSound[0].width*scale, btSound[0].height*scale);
		rcCheckTouch = new Rect(rcTouchPad.x+rcTouchPad.width*0.2f, rcBG.height*0.65f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcCheckGyro = new Rect(rcGyro.x+rcGyro.width*0.15f, rcBG.height*0.65f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcCheckPipon = new Rect(rcPipon.x+rcPipon.width*0.2f, rcBG.height*0.65f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcCheckPipoff = new Rect(rcPipoff.x+rcPipoff.width*0.2f, rcBG.height*0.65f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcCheckGraphicsH = new Rect(-1, -1, 1, 1);
		rcCheckGraphicsL = new Rect(-1, -1, 1, 1);
		rcVolumeFX = new Rect(rcSound.x+rcSound.width*0.222f, rcBG.height*0.375f, btSound[1].width*scale, btSound[1].height*scale);
		rcVolumeBGM = new Rect(rcSound.x+rcSound.width*0.222f, rcBG.height*0.58f, btSound[1].width*scale, btSound[1].height*scale);
		rcCheckHigh = new Rect(rcSound.x+rcSound.width*0.31f, rcBG.height*0.77f, btSound[2].width*scale, btSound[2].height*scale);
		rcCheckLow = new Rect(rcSound.x+rcSound.width*0.848f, rcBG.height*0.78f, btSound[3].width*scale, btSound[3].height*scale);
		rcFX = new Rect(rcSound.x+rcSound.width*1.1f, rcBG.height*0.37f, btSound[4].width*scale, btSound[4].height*scale);
		rcBGM = new Rect(rcSound.x+rcSound.width*1.1f, rcBG.height*0.575f, btSound[4].width*scale, btSound[4].height*scale);
		rcIcon = new Rect(rcBG.width*0.2f, rcBG.height*0.3f, btIcon[0].width*scale, btIcon[0].height*scale);
		// Logout, circle-move and the guest login button are centered on the page: (page width -
		// button width)/2.
		rcLogout = new Rect((rcBG.width-btLogout[0].width*scale)/2, rcBG.height*0.5f, btLogout[0].width*scale, btLogout[0].height*scale);
		rcCircleMove = new Rect((rcBG.width-btCircleMove[0].width*scale)/2, rcBG.height*0.7f, btCircleMove[0].width*scale, btCircleMove[0].height*scale);
		rcFacebook = new Rect((rcBG.width-btIcon[3].width*scale)/2, rcBG.height*0.5f, btIcon[3].width*scale, btIcon[3].height*scale);
		// The popup is centered within one page; OK and Cancel sit at 10% and 50% of its width,
		// 70% down, drawn at 0.8 size.
		rcPop = new Rect( (rcBG.width- btPop.width*sc2 ) / 2, (rcBG.height- btPop.height*sc2 ) / 2 , btPop.width*sc2, btPop.height*sc2);
		rcPopOk = new Rect( rcPop.x + rcPop.width*0.1f, rcPop.y + rcPop.height*0.7f, btPopOk[0].width*sc2*0.8f, btPopOk[0].height*sc2*0.8f);
		rcPopCancel = new Rect( rcPop.x + rcPop.width*0.5f, rcPop.y + rcPop.height*0.7f, btPopCancel[0].width*sc2*0.8f, btPopCancel[0].height*sc2*0.8f);
		logName = new string[] {	(!gi.IsLangKr()) ? "CircleDom" : "서클돔",	(!gi.IsLangKr()) ? "FaceBook" : "페이스북",	(!gi.IsLangKr()) ? "Guest" : "게스트"	};
		// Three pages with one visible; this also copies the current settings into the local
		// fields.
		ShowFaceSlider(20, 40, 3, 1);
		// Only now may Update and OnGUI run, since the rects they read have been set.
		isShow = true;
		// Sent to each component here that handles StartFadeIn.
		SendMessage("StartFadeIn", "Start");
	}
	public virtual void UnloadResources() {	
		// Guarded by abObj so a second call does nothing; hides the screen first so OnGUI stops
		// drawing textures from the bundle being unloaded.
		if( abObj ) {
			isShow = false;
			abm.UnloadAsset(abObj);
			abObj = null;
			abm = null;
		}
	}
	public virtual void ShowFaceSlider(int sx, int sy, int total, int viewCount) {
		// sx and sy set the slot origin, but the drawing and scroll code read only the slot width
		// and height.
		scrollTotal_Length = total;
		scrollView_Length = viewCount;		 
		rcBackSlot = new Rect(sx, sy, rcBG.width, rcBG.height);
		isControl = gi.isGyro;
		isPip = gi.isPIP;
		isGraphics = false;
		isVolumeSFX =  false;
		isVolumeBGM = false;
		volumeSFX = 0;
		volumeBGM = 0;
		
		// Player volume becomes gauge cells by multiplying by 10 and parsing to an int; 0.5 gives
		// 5, while 0 or less leaves the switch off at 0 cells.
		if(sfx.GetSFXVolume()>0) {
			isVolumeSFX = true;
			volumeSFX = UnityScript.Lang.UnityBuiltins.parseInt(sfx.GetSFXVolume()*10);
		} else {
			isVolumeSFX = false;
			volumeSFX = 0;
		}
		if(bgm.GetBGMVolume()>0) {
			isVolumeBGM = true;
			volumeBGM = UnityScript.Lang.UnityBuiltins.parseInt(bgm.GetBGMVolume()*10);
		} else {
			isVolumeBGM = false;
			volumeBGM = 0;
		}
	}
	/// <summary>
	/// Getters for other scripts to read the settings chosen here.
	/// </summary>
	public virtual bool IsOptionContorl() {	return isControl;	}
	public virtual bool IsOptionPip() {	return isPip;	}
	public virtual bool IsOptionGraphics() {	return isGraphics;	}
	public virtual bool IsOptionVolumeFX() {	return isVolumeSFX;	}
	public virtual bool IsOptionVolumeBGM() {	return isVolumeBGM;	}
	public virtual int OptionVolumeFX() {	return volumeSFX;	}
	public virtual int OptionVolumeBGM() {	return volumeBGM;	}
	
	public virtual void ShopHelpSlide() {
		// Restarts the slide-in from the current slideX, so it only visibly slides if slideX was
		// moved away from rcBG.x first.
		isSlideIn = true;
		isSlideOut = false;
		startTime = Time.time;	
	}
	public virtual void OnFadeInComplete (string fn) {
	}
	public virtual void OnFadeOutComplete (string fn) {
		// Unloads the bundle before any scene load; the message string picks the scene, and an
		// unknown string only unloads.
		SendMessage("UnloadResources");
		switch(fn) {
		case "main": Application.LoadLevel("main"); break;
		case "login": Application.LoadLevel("login"); break;
		case "guest2join" : Application.LoadLevel("guest2join"); break;
		default: break;
		}
	}
	
	public virtual void IsPopIn(bool popup) {
		// Opens the popup from zero height; DrawPopup grows it using startTime.
		pop_slideX = 0;
		pop_isSlideIn = true;
		pop_isSlideOut = false;
		sfx.Play(play_sound.SFX_SLIDE_01);
		startTime = Time.time;
		isPop = popup;
	}
	public virtual IEnumerator IsPopOut(bool popup) {
		startTime = Time.time;
		// Starts closing from full height; isPop is set after 0.2 s, and DrawPopup also clears
		// isPop once the height reaches 0.
		pop_slideX = (int)(rcPop.height);
		pop_isSlideIn = false;
		pop_isSlideOut = true;
		sfx.Play(play_sound.SFX_SLIDE_01);
		yield return new WaitForSeconds(0.2f);
		isPop = popup;
	}
	/// <summary>
	/// Sends a logout request for the current user's email through the static circle object on
	/// TelviLin_Event.
	/// </summary>
	public virtual void CircleInRegisterLogout() { TelviLin_Event.circle.CircleDom_request_USER_LOGOUT(gi.curUser.email); }
	// Update is called once per frame
	public virtual void Update () {
		// Nothing runs until LoadResMain finishes.
		if(!isShow) return;
		// No input is handled while the screen slides in or out.
		if(isSlideIn || isSlideOut) {
		} else {
			if(gi.isInputAvail) {
				UpdateButton();
				UpdateSlide();
			}
		}
	}
	public virtual IEnumerator GoMain() {
		// Marks the back button so OnGUI draws its burst.
		activeBt = ACTIVE_BACK;
		effectBt = ACTIVE_BACK;
		effectStartTime = Time.time;
		
		// Starts the slide-out, which also stops Update from handling input.
		isSlideOut = true;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_TOUCH);
		// Waits 0.4 s so the slide and burst play, saves locally, waits for the web save to
		// finish, and then fades toward the main scene.
		yield return new WaitForSeconds(0.4f);
		
		gi.SaveGameInfo();
		yield return gi.StartCoroutine(gi.SaveGameInfoWeb());
		SendMessage("StartFadeOut", "main");
	}
	
	
	public virtual void UpdateButton() {
		// Escape and a tap on the back rect both go back, but not while the popup is open.
		if(Input.GetKeyDown(KeyCode.Escape) && !isPop ) SendMessage("GoMain");
		
		Vector3 touchPos = gi.GetMousePos();
		// rcBack is tested without slideX, which matches where the button is drawn because slideX
		// rests at rcBG.x, which is 0.
		if ( Input.GetMouseButtonDown(0) && gi.isInputAvail ) {
			if( rcBack.Contains(touchPos) && !isPop ) SendMessage("GoMain");
		}		
	}
	public virtual void UpdateSlide() {
		//* 슬라이드 모드 System.
		if(Input.GetMouseButtonDown(0) && gi.isInputAvail) 
		{
			// A press records where it started; it counts as a tap until it moves far enough to
			// become a drag.
			DownPosX =  gi.GetMousePos().x;
			isScrollClickButton = true;
		}
		//* 버튼을 누르고 있을때
		else if(Input.GetMouseButton(0) && !isPop && gi.isInputAvail) 
		{
			if(!isScrollDragFlag) {
				// A drag begins only after the pointer moves more than 10 units sideways while
				// inside the scroll view rect, and only if there are more pages than fit in view.
				if(DownPosX-10>UnityEngine.Input.mousePosition.x || DownPosX+10<UnityEngine.Input.mousePosition.x) {
					if(gi.GetMousePos().x>=cursorPosition.x && gi.GetMousePos().x<cursorPosition.x+cursorPosition.width && gi.GetMousePos().y>cursorPosition.y && gi.GetMousePos().y<=cursorPosition.y+cursorPosition.height) {
						if(scrollTotal_Length<=scrollView_Length) return;
						
						isScrollDragFlag = true;
						// The drag is measured from here, relative to the scroll offset at this
						// moment.
						DownPosX = gi.GetMousePos().x;      
						DownScrollPosX = scrollPosition.x;				
						scrollStartTime = Time.time;
					}
				}
			}
		}		
		//* 버튼을 땔때
		else if(UnityEngine.Input.GetMouseButtonUp(0) && isScrollDragFlag) 
		{
			// Release hands over to the momentum phase; the momentum timer and the later snap
			// timer both start now.
			isScrollDragFlag = false;
			isScrollClickButton = false;
			isScrollMoveSlide = true;
			isScrollhalfSlide = false;
			cursorStartTime = Time.time;
			halfStartTime = Time.time;
		}
		//* 스크롤 System
		if(isScrollDragFlag) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			// The scroll offset moves against the finger: dragging left by 100 raises the offset
			// by 100.
			MoveScrollX = DownScrollPosX - (gi.GetMousePos().x-DownPosX);           //아래 if(isScrollDragFlag) 내부문에서 값을 대입중.
			
			// 슬라이드 아이콘 이동 최대최소 범위
			float range = scrollView_Length-1;
			float value = 0;
			
			// Offsets outside 0 to width*(total-1) are clamped. With 3 pages and 1 visible, range
			// is 0 and both pass-through branches cover empty ranges, so any in-range offset
			// reaches the last else and sets isScrollOutLine.
			if(MoveScrollX < -(rcBackSlot.width*range)) {    
				MoveScrollX = -(rcBackSlot.width*range);
				isScrollOutLine = false;
			}
			else if(MoveScrollX >= -(rcBackSlot.width*range) && MoveScrollX < value) {   
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else if(MoveScrollX > rcBackSlot.width*(scrollTotal_Length-1)) {   
				MoveScrollX = rcBackSlot.width*(scrollTotal_Length-1);
				isScrollOutLine = false;
			}
			else if(MoveScrollX <=  rcBackSlot.width*(scrollTotal_Length-1) && MoveScrollX > (scrollTotal_Length-scrollView_Length) * rcBackSlot.width) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else isScrollOutLine = true;

			scrollPosition = new Vector2(MoveScrollX, scrollPosition.y);
			moveStartTime = Time.time;
			// moveTime is how long the drag has lasted; it scales the release momentum.
			moveTime = moveStartTime - scrollStartTime;
		}
		if(isScrollMoveSlide) {
			// If the offset ended where the drag began there is no momentum, and the whole method
			// returns, skipping the snap phase as well.
			if(MoveScrollX == DownScrollPosX) return;
			
			//가장자리 넘어간 범위 저장
			if(isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = 0;

			// Drag time is capped at 0.9 s when over 1 s, and moveRangeX is 0 unless
			// isScrollOutLine. Example: a 200-unit drag over 0.5 s gives disp = 200/(0.5*100) = 4
			// units added in the first frame.
			if (moveTime > 1) moveTime = 0.9f;
			float disp = moveRangeX/((isScrollOutLine==false ? 1.0f:moveTime)*(isScrollOutLine==false? 1:100));

			//양 끝면 도달한 슬라이드를 가운데로 돌아오도록 처리
			if(scrollPosition.x > rcBackSlot.width*(scrollTotal_Length-scrollView_Length)) {
				scrollPosition.x = rcBackSlot.width*(scrollTotal_Length-scrollView_Length);
				if(isScrollOutLine==false) disp -= scrollPosition.x;
				// The push decays from disp to 0 over 0.5 s because its factor is elapsed time
				// times 2. Lerp clamps the factor, so the push reaches exactly 0 and hands over to
				// the snap phase.
				float range = Mathf.Lerp(disp/1f, 0, ((Time.time - cursorStartTime)*2));
				scrollPosition.x += range;

				//슬라이드가 끝으로 되돌아오면 슬라이드 무브 False
				if(range == 0 ) { 
					cursorStartTime = -1;  
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}else {
				float range = Mathf.Lerp(disp, 0, ((Time.time - cursorStartTime)*2));
				scrollPosition.x += range;
				if(range == 0) { 
					cursorStartTime = -1;  
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
		if(isScrollhalfSlide) {
			// Snap phase: remainder is how far the offset sits into a page. From half a page on,
			// the offset moves forward to the next page start; below that it moves back. For
			// example, width 400 and offset 250 give remainder 250 and a move toward 400.
			float remainder = scrollPosition.x % rcBackSlot.width;	//슬라이드 전후 길이 중 간 범위 아이콘 체크
			if(remainder >= rcBackSlot.width/2 ) {
				// The factor grows by 0.05 per second since release and remainder is recomputed
				// each frame, so each frame moves a growing share of the current gap.
				float range = Mathf.Lerp(0, rcBackSlot.width-remainder, ((Time.time - halfStartTime)*0.05f));
				scrollPosition.x += range;
				if(range == rcBackSlot.width-remainder) { 
					halfStartTime = -1;  
					isScrollhalfSlide = false;
				}
			}else if(remainder < rcBackSlot.width/2) {
				float range = Mathf.Lerp(0, remainder, ((Time.time - halfStartTime)*0.05f));
				scrollPosition.x -= range;
				if(range == remainder) { 
					halfStartTime = -1;  
					isScrollhalfSlide = false;
				}
			}
		}
	}
	public virtual void OnGUI () {
		if(!isShow) return;
		
		gi.SetGUIMatrix();
		float alpha = 0;
		// Slide-in eases slideX toward rcBG.x: each frame covers a share of the remaining distance
		// that grows by 0.5 per second, and the int cast lets it land exactly so the flag clears.
		if(isSlideIn) { 
			slideX = (int)(Mathf.Lerp(slideX, rcBG.x, (Time.time - startTime)*0.5f));
			if(slideX == UnityScript.Lang.UnityBuiltins.parseInt(rcBG.x)) isSlideIn = false;
		}else if(isSlideOut)  { 
			// Slide-out eases toward gi.width+10, fully off screen, with its factor growing twice
			// as fast as the slide-in's.
			slideX =(int)(Mathf.Lerp(slideX,UnityScript.Lang.UnityBuiltins.parseInt(gi.width+10),(Time.time-startTime)*1.0f));
			if(slideX == UnityScript.Lang.UnityBuiltins.parseInt(gi.width+10)) isSlideOut = false;
		}
		float posy = 0;
		// The header and the scroll view follow slideX; GUI.skin is switched to scrollSkin just
		// before the scroll view and stays set for TextWidth.
		GUI.DrawTexture(new Rect(slideX, posy, this.rcBG_top.width, this.rcBG_top.height), btBG_top);
		GUI.skin = scrollSkin;
		DrawScroll(slideX, rcBG.y+rcBG.height*0.1f, gi.width, rcBG.height);
		GUI.DrawTexture(new Rect(slideX+rcTitle.x, rcTitle.y, rcTitle.width, rcTitle.height), btTitle);
		GUI.DrawTexture( new Rect(slideX+rcBack.x, rcBack.y, rcBack.width, rcBack.height), btBack[0]);
		// Back-button burst: the pressed texture grows from 1x to 3x around the button's center
		// while fading out over 1/8 s; this local sc2 hides the field.
		if(effectBt==ACTIVE_BACK) {
			float sc2 = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			float alpha2 = alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha2);
			GUI.DrawTexture( new Rect(rcBack.x-(rcBack.width*sc2-rcBack.width)/2 , rcBack.y-(rcBack.height*sc2-rcBack.height)/2 , rcBack.width*sc2, rcBack.height*sc2), btBack[1]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			// Lerp clamps its factor, so sc2 reaches exactly 3 and the burst ends.
			if(sc2 == 3) { effectBt = ACTIVE_NONE; effectStartTime = -1; }
		}

		// Drawn after the page content, so their output is layered above it.
		gi.DrawGUI();
		scFader.DrawGUI();
		scFader2.DrawGUI();
	}
	public virtual void DrawScroll(float x, float y, float w, float h) {
		// Stored for UpdateSlide, which tests drags against it.
		cursorPosition = new Rect(x, y, w, h);
		// posX goes negative when the offset is below 0, widening the content to the left so the
		// view can scroll past the first page.
		float posX = scrollPosition.x >= 0 ? 0 : scrollPosition.x;
		// viewX is the width of all pages, extended by however far the offset passes the last page
		// start; for example, 3 pages of 400 give 1200.
		float viewX = scrollPosition.x <= rcBackSlot.width*(scrollTotal_Length-scrollView_Length) ? rcBackSlot.width*scrollTotal_Length : scrollPosition.x - rcBackSlot.width*(scrollTotal_Length-scrollView_Length)+rcBackSlot.width*scrollTotal_Length;
		// The content starts half the side margin to the left, so a page of rcBG.width sits
		// centered in a view gi.width wide; the offset returned by BeginScrollView is kept.
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(posX-(gi.width-rcBG.width)/2, 0, viewX+(gi.width-rcBG.width), rcBackSlot.height), false, false);

		// Backgrounds for all pages first; then page 0 is picture-in-picture, page 1 is sound and
		// page 2 is login.
		for(int i = 0; i < scrollTotal_Length; i++) GUI.DrawTexture(new Rect(rcBackSlot.width*i , 0, rcBackSlot.width, rcBackSlot.height), btBG);
		int page = 0;
		DrawPip(page);
		page = 1;
		DrawSound(page);
		page = 2;
		// StartCoroutine runs DrawLogin at once up to its first yield, so its drawing still
		// happens inside this scroll view.
		StartCoroutine( DrawLogin(page) );
		GUI.EndScrollView();
	}
	public virtual void DrawControl(int page) {
		bool isClick = true;
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcTouchPad.x, rcTouchPad.y, rcTouchPad.width, rcTouchPad.height), btTouchPad[1]);
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcGyro.x, rcGyro.y, rcGyro.width, rcGyro.height), btGyro[1]);
		float sc, alpha;
		// The selected choice pulses: its on texture fades from full to clear over 1 s, then
		// loopStartTime resets to repeat.
		if(!isControl) {
			sc = Mathf.Lerp(1, 3, (Time.time-loopStartTime)*1);
			alpha = Mathf.Lerp(1, 0, (Time.time-loopStartTime)*1);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcTouchPad.x, rcTouchPad.y, rcTouchPad.width, rcTouchPad.height), btTouchPad[0]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) loopStartTime = Time.time;
		}
		else if(isControl) {
			sc = Mathf.Lerp(1, 3, (Time.time-loopStartTime)*1);
			alpha = Mathf.Lerp(1, 0, (Time.time-loopStartTime)*1);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcGyro.x, rcGyro.y, rcGyro.width, rcGyro.height), btGyro[0]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) loopStartTime = Time.time;
		}
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcCheckTouch.x, rcCheckTouch.y, rcCheckTouch.width, rcCheckTouch.height), btCheck[0]);
		// The check boxes act as a radio pair: each button reacts only when it would change the
		// setting, and it writes the change to gi.isGyro as well.
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcCheckTouch.x, rcCheckTouch.y, rcCheckTouch.width, rcCheckTouch.height), "",GUIStyle.none) == isClick && gi.isInputAvail && isControl) {
			isControl = false;
			gi.isGyro = false;
			loopStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcCheckGyro.x, rcCheckGyro.y, rcCheckGyro.width, rcCheckGyro.height), btCheck[0]);
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcCheckGyro.x, rcCheckGyro.y, rcCheckGyro.width, rcCheckGyro.height), "",GUIStyle.none) == isClick && gi.isInputAvail && !isControl) {
			isControl = true;
			gi.isGyro = true;
			loopStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		// The tick is drawn over whichever box matches isControl.
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+ (isControl ? rcCheckGyro.x : rcCheckTouch.x), rcCheckTouch.y, rcCheckTouch.width, rcCheckTouch.height), btCheck[1]);
	}
	public virtual void DrawPip(int page) {
		bool isClick = true;
		string str = gi.GetText(gi.TXT_OPTION_PIP);
		// Title centered across the page, then the style is put back to upper-left.
		nameSt.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(rcBackSlot.width*page, rcPipon.y*0.8f, rcBG.width, rcBG.height), str, nameSt);
		nameSt.alignment = TextAnchor.UpperLeft;
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcPipon.x, rcPipon.y, rcPipon.width, rcPipon.height), btPipon[1]);
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcPipoff.x, rcPipoff.y, rcPipoff.width, rcPipoff.height), btPipoff[1]);
		float sc, alpha;
		// Same pulse and radio-pair pattern as DrawControl, applied to gi.isPIP.
		if(isPip) {
			sc = Mathf.Lerp(1, 3, (Time.time-loopStartTime)*1);
			alpha = Mathf.Lerp(1, 0, (Time.time-loopStartTime)*1);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcPipon.x, rcPipon.y, rcPipon.width, rcPipon.height), btPipon[0]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) loopStartTime = Time.time;
		}
		else {
			sc = Mathf.Lerp(1, 3, (Time.time-loopStartTime)*1);
			alpha = Mathf.Lerp(1, 0, (Time.time-loopStartTime)*1);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcPipoff.x, rcPipoff.y, rcPipoff.width, rcPipoff.height), btPipoff[0]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) loopStartTime = Time.time;
		}
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcCheckPipon.x, rcCheckPipon.y, rcCheckPipon.width, rcCheckPipon.height), btCheck[0]);
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcCheckPipon.x, rcCheckPipon.y, rcCheckPipon.width, rcCheckPipon.height), "",GUIStyle.none) == isClick && gi.isInputAvail && !isPip) {
			isPip = true;
			gi.isPIP = true;
			loopStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcCheckPipoff.x, rcCheckPipoff.y, rcCheckPipoff.width, rcCheckPipoff.height), btCheck[0]);
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcCheckPipoff.x, rcCheckPipoff.y, rcCheckPipoff.width, rcCheckPipoff.height), "",GUIStyle.none) == isClick && gi.isInputAvail && isPip) {
			isPip = false;
			gi.isPIP = false;
			loopStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		// Tick over the on box when isPip, otherwise over the off box.
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+ (!isPip ? rcCheckPipoff.x : rcCheckPipon.x), rcCheckPipon.y, rcCheckPipon.width, rcCheckPipon.height), btCheck[1]);
	}
	public virtual void DrawSound(int page) {
		bool isClick = true;
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcSound.x, rcSound.y, rcSound.width, rcSound.height), btSound[0]);
		if(isVolumeSFX) {
			// One filled cell per gauge step, spaced 1.01 cell widths apart.
			for(int i = 0; i < volumeSFX; i++) GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcVolumeFX.x+i*(rcVolumeFX.width*1.01f), rcVolumeFX.y, rcVolumeFX.width, rcVolumeFX.height), btSound[1]);
		}
		// Ten invisible hit boxes, larger than the cells, set the volume to index+1 tenths: the
		// seventh cell (i = 6) gives 0.7. Pressing one also switches the sound on if it was off.
		for(int i = 0; i < 10; i++) if( GUI.Button(new Rect(rcBackSlot.width*page+rcVolumeFX.x+i*(rcVolumeFX.width*1.01f), rcVolumeFX.y, rcVolumeFX.width*1.3f, rcVolumeFX.height*1.5f), "",GUIStyle.none) == isClick && gi.isInputAvail) {
			if(!isVolumeSFX) isVolumeSFX = true;
			volumeSFX = i+1;
			sfx.SetSFXVolume(volumeSFX*0.1f);
			activeBt = ACTIVE_VOLUME_FX;
			effectBt = ACTIVE_VOLUME_FX;
			effectStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcFX.x, rcFX.y, rcFX.width, rcFX.height), btSound[isVolumeSFX ? 6 : 7]);
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcFX.x, rcFX.y, rcFX.width*1.3f, rcFX.height*1.3f), "",GUIStyle.none) == isClick && gi.isInputAvail)
		{
			// volumeSFX is kept while the switch is off, so switching back on restores the earlier
			// level; if the screen opened at volume 0, this sets 0 until a cell is pressed.
			if(!isVolumeSFX) {
				isVolumeSFX = true;
				sfx.SetSFXVolume(volumeSFX*0.1f);
				activeBt = ACTIVE_SOUND_FX;
				effectBt = ACTIVE_SOUND_FX;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
			} else {
				// Switching off only mutes the player; it plays no touch sound and no burst.
				isVolumeSFX = false;
				sfx.SetSFXVolume(0);
			}
		}
		if(isVolumeBGM) {
			for(int i = 0; i < volumeBGM; i++) GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcVolumeBGM.x+i*(rcVolumeBGM.width*1.01f), rcVolumeBGM.y, rcVolumeBGM.width, rcVolumeBGM.height), btSound[1]);
		}
		for(int i = 0; i < 10; i++) if( GUI.Button(new Rect(rcBackSlot.width*page+rcVolumeBGM.x+i*(rcVolumeBGM.width*1.01f), rcVolumeBGM.y, rcVolumeBGM.width*1.3f, rcVolumeBGM.height*1.5f), "",GUIStyle.none) == isClick && gi.isInputAvail) {
			if(!isVolumeBGM) isVolumeBGM = true;
			volumeBGM = i+1;
			bgm.SetBGMVolume(volumeBGM*0.1f);
			activeBt = ACTIVE_VOLUME_BGM;
			effectBt = ACTIVE_VOLUME_BGM;
			effectStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcBGM.x, rcBGM.y, rcBGM.width, rcBGM.height), btSound[isVolumeBGM ? 4 : 5]);
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcBGM.x, rcBGM.y, rcBGM.width*1.3f, rcBGM.height*1.3f), "",GUIStyle.none) == isClick && gi.isInputAvail)
		{
			if(!isVolumeBGM){
				isVolumeBGM = true;
				bgm.SetBGMVolume(volumeBGM*0.1f);
				activeBt = ACTIVE_SOUND_BGM;
				effectBt = ACTIVE_SOUND_BGM;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
			} else {
				isVolumeBGM = false;
				bgm.SetBGMVolume(0);
			}
		}
		// Both hit rects sit at -1,-1 with size 1; pressing either sends ShowDlgNotify with the
		// under-construction text.
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcCheckGraphicsH.x, rcCheckGraphicsH.y, rcCheckGraphicsH.width, rcCheckGraphicsH.height), "",GUIStyle.none) == isClick && gi.isInputAvail)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_UNDER_CONSTRUCTION));
		}
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcCheckGraphicsL.x, rcCheckGraphicsL.y, rcCheckGraphicsL.width, rcCheckGraphicsL.height), "",GUIStyle.none) == isClick && gi.isInputAvail)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_UNDER_CONSTRUCTION));
		}
		float sc, alpha;
		// One burst runs at a time, chosen by effectBt. A gauge burst is centered on cell volume-1
		// by shifting it left and up by half its extra size, which at sc 3 is one full cell.
		if(effectBt==ACTIVE_VOLUME_FX) {
			sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcVolumeFX.x+(volumeSFX-1)*(rcVolumeFX.width*1.01f)-(rcVolumeFX.width*sc-rcVolumeFX.width)/2 , rcVolumeFX.y-(rcVolumeFX.height*sc-rcVolumeFX.height)/2 , rcVolumeFX.width*sc, rcVolumeFX.height*sc), btSound[1]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) { effectBt = ACTIVE_NONE; effectStartTime = -1; }
		} else if(effectBt==ACTIVE_VOLUME_BGM) {
			sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcVolumeBGM.x+(volumeBGM-1)*(rcVolumeBGM.width*1.01f)-(rcVolumeBGM.width*sc-rcVolumeBGM.width)/2 , rcVolumeBGM.y-(rcVolumeBGM.height*sc-rcVolumeBGM.height)/2 , rcVolumeBGM.width*sc, rcVolumeBGM.height*sc), btSound[1]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) { effectBt = ACTIVE_NONE; effectStartTime = -1; }
		} else if(effectBt==ACTIVE_SOUND_FX) {
			sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcFX.x-(rcFX.width*sc-rcFX.width)/2 , rcFX.y-(rcFX.height*sc-rcFX.height)/2 , rcFX.width*sc, rcFX.height*sc), btSound[6]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) { effectBt = ACTIVE_NONE; effectStartTime = -1; }
		} else if(effectBt==ACTIVE_SOUND_BGM) {
			sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcBGM.x-(rcBGM.width*sc-rcBGM.width)/2 , rcBGM.y-(rcBGM.height*sc-rcBGM.height)/2 , rcBGM.width*sc, rcBGM.height*sc), btSound[4]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) { effectBt = ACTIVE_NONE; effectStartTime = -1; }
		}
	}
	
	public virtual IEnumerator DrawLogin(int page) {
		float sc, alpha;
		bool isClick = true;
		// idType 1 and 2 index btIcon 0 and 1; idType 3 is treated as a guest and draws no icon.
		int idx = gi.curUser.idType-1;
		string str;
		if(gi.curUser.idType == 3) str = gi.GetText(gi.TXT_GUEST_LOGON);
		else {
			str = gi.GetText(gi.TXT_LOGIN_FROM);
			// The icon sits just left of the centered text: half the page width, minus the icon
			// width, minus half the measured text width.
			GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcBG.width/2-rcIcon.width-TextWidth(str, nameSt.font)/2, rcIcon.y, rcIcon.width, rcIcon.height), btIcon[idx]);
		}
		nameSt.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(rcBackSlot.width*page, rcIcon.y*1.1f, rcBG.width, rcBG.height), str, nameSt);
		nameSt.alignment = TextAnchor.UpperLeft;
		// The logout art shows its pressed variant while activeBt is ACTIVE_LOGIN.
		int idxEff = (activeBt!=ACTIVE_LOGIN ? 0 : 1);

		if(!isPop) {
			// Non-guests get a logout button, and idType 1 also gets the circle-move button;
			// guests get the btIcon[3] button instead, which also opens the popup.
			if(gi.curUser.idType != 3) {
				GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcLogout.x, rcLogout.y, rcLogout.width, rcLogout.height), btLogout[ idxEff ]);
				if( GUI.Button(new Rect(rcBackSlot.width*page+rcLogout.x, rcLogout.y, rcLogout.width, rcLogout.height), "",GUIStyle.none) == isClick && !isPop && gi.isInputAvail) {
					activeBt = ACTIVE_LOGIN;
					effectBt = ACTIVE_LOGIN;
					effectStartTime = Time.time;
					sfx.Play(play_sound.SFX_TOUCH);
				}
				if(gi.curUser.idType == 1) {
					int idxHome = (activeBt!=ACTIVE_CIRCLEHOME ? 0 : 1);
					GUI.DrawTexture(new Rect(rcBackSlot.width* page+rcCircleMove.x, rcCircleMove.y, rcCircleMove.width, rcCircleMove.height), btCircleMove[idxHome]);
					if( GUI.Button(new Rect(rcBackSlot.width*page+rcCircleMove.x, rcCircleMove.y, rcCircleMove.width, rcCircleMove.height), "",GUIStyle.none) == isClick && !isPop && gi.isInputAvail) {
						activeBt = ACTIVE_CIRCLEHOME;
						effectBt = ACTIVE_CIRCLEHOME;
						effectStartTime = Time.time;
						sfx.Play(play_sound.SFX_TOUCH);
					}
				}
				// When the logout burst ends, the popup opens with the same state changes as
				// IsPopIn.
				if(effectBt==ACTIVE_LOGIN) {
					sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
					alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcLogout.x-(rcLogout.width*sc-rcLogout.width)/2 , rcLogout.y-(rcLogout.height*sc-rcLogout.height)/2 , rcLogout.width*sc, rcLogout.height*sc), btLogout[2]);
					alpha = 1;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					if(sc == 3) { 
						effectBt = ACTIVE_NONE;
						activeBt = ACTIVE_NONE;
						effectStartTime = -1; 
						startTime = Time.time;
						pop_slideX = 0;
						pop_isSlideIn = true;
						pop_isSlideOut = false;
						isPop = true;
						sfx.Play(play_sound.SFX_SLIDE_01);
					}
				} else if(effectBt==ACTIVE_CIRCLEHOME) {
					sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
					alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.DrawTexture( new Rect((rcBackSlot.width*page)+rcCircleMove.x-(rcCircleMove.width*sc-rcCircleMove.width)/2 , rcCircleMove.y-(rcCircleMove.height*sc-rcCircleMove.height)/2 , rcCircleMove.width*sc, rcCircleMove.height*sc), btLogout[2]);
					alpha = 1;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					// The circle-move burst only resets the ids, plays a sound and waits 0.2 s.
					if(sc == 3) { 
						effectBt = ACTIVE_NONE;
						activeBt = ACTIVE_NONE;
						effectStartTime = -1; 
						sfx.Play(play_sound.SFX_SLIDE_01);
						yield return new WaitForSeconds(0.2f);
					}
				}
			} else {
				GUI.DrawTexture(new Rect(rcBackSlot.width*page+rcFacebook.x, rcFacebook.y, rcFacebook.width, rcFacebook.height), btIcon[3]);
				if( GUI.Button(new Rect(rcBackSlot.width*page+rcFacebook.x, rcFacebook.y, rcFacebook.width, rcFacebook.height), "",GUIStyle.none) == isClick && !isPop && gi.isInputAvail) {
					activeBt = ACTIVE_LOGIN;
					effectBt = ACTIVE_LOGIN;
					effectStartTime = Time.time;
					sfx.Play(play_sound.SFX_TOUCH);
				}
				if(effectBt==ACTIVE_LOGIN) {
					sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
					alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcFacebook.x-(rcFacebook.width*sc-rcFacebook.width)/2 , rcFacebook.y-(rcFacebook.height*sc-rcFacebook.height)/2 , rcFacebook.width*sc, rcFacebook.height*sc), btIcon[4]);
					alpha = 1;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
					if(sc == 3) { 
						effectBt = ACTIVE_NONE;
						activeBt = ACTIVE_NONE;
						effectStartTime = -1; 
						startTime = Time.time;
						pop_slideX = 0;
						pop_isSlideIn = true;
						pop_isSlideOut = false;
						isPop = true;
						sfx.Play(play_sound.SFX_SLIDE_01);
					}
				}
			}
		}
		// The popup is drawn after the buttons so it layers over them, and it keeps drawing while
		// it closes.
		if(isPop) DrawPopup(page);
	}
	public virtual void DrawPopup(int page) {
		bool isClick = true;
		if(pop_isSlideIn) { 
			// Opening grows pop_slideX toward rcPop.height within 1/8 s; closing shrinks it to 0
			// and then clears isPop; otherwise it stays at full height.
			pop_slideX = (int)(Mathf.Lerp(pop_slideX, rcPop.height, (Time.time - startTime)*8));
			if(pop_slideX == rcPop.height) pop_isSlideIn = false;
		}else if(pop_isSlideOut) { 
			pop_slideX = (int)(Mathf.Lerp(pop_slideX, 0, (Time.time - startTime)*8));
			if(pop_slideX == 0) {
				pop_isSlideOut = false;
				isPop = false;
			}
		}else pop_slideX = (int)rcPop.height;
		
		// The popup grows from its vertical middle, and yy is half the missing height; rate is the
		// missing fraction, 1 when closed and 0 when open. For example, height 200 and sb 100 give
		// yy 50 and rate 0.5, so the buttons are drawn at half height.
		int sb = pop_slideX;
		float yy = rcPop.height/2-sb/2;
		float rate = UnityScript.Lang.UnityBuiltins.parseFloat(rcPop.height-sb)/rcPop.height;
		GUI.DrawTexture( new Rect( rcBackSlot.width*page+rcPop.x, rcPop.y+yy , rcPop.width  , sb),		btPop);
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(0.7f, 0.7f, 0.7f);
		GUI.Box( new Rect( rcBackSlot.width*page+rcPop.x*1.0f, rcPop.y*1.7f , rcPop.width  , sb), gi.GetText((gi.curUser.idType==3) ? gi.TXT_GUEST_DAILY_NOTICE : gi.TXT_ASK_LOGOUT), nameSt);
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		nameSt.alignment = TextAnchor.UpperLeft;
		int idx = (activeBt!=ACTIVE_POP_OK ? 0 : 1);
		// Guests get the yes/no art, stored 3 places further on in the arrays.
		GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcPopOk.x+rcPopOk.width*rate/2, rcPopOk.y-yy/2, rcPopOk.width, rcPopOk.height-rcPopOk.height*rate),  btPopOk[ (gi.curUser.idType==3 ? 3+idx : idx) ]);
		// isPopKeyBlock lets the OK action run only once.
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcPopOk.x+rcPopOk.width*rate/2, rcPopOk.y-yy/2, rcPopOk.width, rcPopOk.height-rcPopOk.height*rate), "",GUIStyle.none) == isClick && isPop && !isPopKeyBlock)	{
			activeBt = ACTIVE_POP_OK;
			effectBt = ACTIVE_POP_OK;
			effectStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
			isPopKeyBlock = true;
			// idType 1 logs out online through net and, when gi.IsCircleDom() holds, through the
			// circle logout. idType 2 clears isFacebook and, when online, logs out; if
			// gi.IsCircleDom() also holds, it clears the email and calls FacebookAndroid.logout.
			if(gi.curUser.idType == 1) {
				if(gi.isOnline) {
					net.SendMessage("LogoutUser");
					if( gi.IsCircleDom() ) CircleInRegisterLogout();
				}
			}
			else if(gi.curUser.idType == 2) {
				gi.isFacebook = false;
				if(gi.isOnline) {
					net.SendMessage("LogoutUser");
					if(gi.IsCircleDom() ) {
						gi.curUser.email = "";
						FacebookAndroid.logout();
					}
				}
			}else if(gi.curUser.idType == 3) {
				// Guests only record today's notice, save, fade to guest2join and return, so the
				// clearing steps below are skipped.
				gi.isTodayGuestNoticed = true;
				gi.SaveGameInfo();
				SendMessage("StartFadeOut", "guest2join");
				return;
			}
			// Other login types drop the password and the current character, save, then fade to
			// the login scene.
			gi.curUser.passwd = "";
			gi.SaveGameInfo();
			gi.curChar.Release();
			gi.curChar = null;
			SendMessage("StartFadeOut", "login");
		}
		// Cancel has no key block; when its burst ends, the closing slide starts.
		idx = (activeBt!=ACTIVE_POP_CANCEL ? 0 : 1);
		GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcPopCancel.x+rcPopCancel.width*rate/2, rcPopCancel.y-yy/2, rcPopCancel.width, rcPopCancel.height-rcPopCancel.height*rate), btPopCancel[ (gi.curUser.idType==3 ? 3+idx : idx) ]);
		if( GUI.Button(new Rect(rcBackSlot.width*page+rcPopCancel.x+rcPopCancel.width*rate/2, rcPopCancel.y-yy/2, rcPopCancel.width, rcPopCancel.height-rcPopCancel.height*rate), "",GUIStyle.none) == isClick && isPop) {
			activeBt = ACTIVE_POP_CANCEL;
			effectBt = ACTIVE_POP_CANCEL;
			effectStartTime = Time.time;
			sfx.Play(play_sound.SFX_TOUCH);
		}
		float sc, alpha;
		if(effectBt==ACTIVE_POP_OK) 
		{
			sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcPopOk.x-(rcPopOk.width*sc-rcPopOk.width)/2 , rcPopOk.y-(rcPopOk.height*sc-rcPopOk.height)/2 , rcPopOk.width*sc, rcPopOk.height*sc), btPopOk[2]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			if(sc == 3) { effectBt = ACTIVE_NONE; activeBt = ACTIVE_NONE; effectStartTime = -1; }
		} else if(effectBt==ACTIVE_POP_CANCEL) 
		{
			sc = Mathf.Lerp(1, 3, (Time.time-effectStartTime)*8);
			alpha = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture( new Rect(rcBackSlot.width*page+rcPopCancel.x-(rcPopCancel.width*sc-rcPopCancel.width)/2 , rcPopCancel.y-(rcPopCancel.height*sc-rcPopCancel.height)/2 , rcPopCancel.width*sc, rcPopCancel.height*sc), btPopCancel[2]);
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			// Closing starts from full height; DrawPopup clears isPop once the height reaches 0.
			if(sc == 3) { 
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
				effectStartTime = -1; 
				startTime = Time.time;
				pop_slideX = (int)rcPop.height;
				pop_isSlideIn = false;
				pop_isSlideOut = true;
				sfx.Play(play_sound.SFX_SLIDE_01);
			}
		}
	}
	public virtual float TextWidth(string text, Font font) {
		// The font is set through GUI.skin but the size is measured with scrollSkin. During OnGUI,
		// GUI.skin is scrollSkin, so both refer to the same Box style and the font change applies
		// to the measurement.
		GUI.skin.GetStyle("Box").font = font;
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
	}

	public virtual void Main() {}
	
}
