/*
 * Drives the social-network login panel on the login screen: LoadRes loads textures and lays out
 * every rectangle, coroutines run the sign-in and registration sequence, and DrawGUI draws the
 * panel, a nickname popup and a terms-agreement popup with immediate-mode GUI. Most steps call
 * each other through SendMessage on the same GameObject, so methods such as OnFaceIDRegisterCheck,
 * JoinFacebookCheckMove and IsFacebookPopOpen are reached by string and must keep their names. A
 * login request leads to SetFacebookID, then a server ID check; an existing account logs in, and a
 * new one passes through the nickname popup, the terms popup and registration before logging in.
 * UpdateSub and DrawGUI share the flags isPop, isProvision, isKeyBlock and startTime, and LoadRes
 * must run before either.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class login_facebook : MonoBehaviour
{
	string debugMsg = string.Empty;
	bool isWaiting = false;
	NetAdaptor net;
	NetCore netCore;
	game_info gi;
	play_sound sfx;
	play_bgm bgm;
	login_controller con;

	/// <summary>
	/// Set true in LoadRes; UpdateSub ignores all input while it is false.
	/// </summary>
	bool isShow;
	/// <summary>
	/// Panel slide state read by DrawGUI; UpdateSub also ignores input while isSlideOut is set.
	/// </summary>
	bool isSlideIn, isSlideOut;
	/// <summary>
	/// Set by the nickname OK tap so a second tap cannot start another check; cleared again by the
	/// coroutines that tap starts, and UpdateSub returns at once while it is true.
	/// </summary>
	bool isKeyBlock;

	/// <summary>
	/// slideX is the horizontal offset added to the panel each frame; slideX_end is its target: 0
	/// on screen, -gi.width or +gi.width off screen.
	/// </summary>
	float slideX, slideX_end;
	/// <summary>
	/// scale comes from game_info and sizes the panel; scale_sub is screen height divided by 801
	/// and sizes the popups.
	/// </summary>
	float scale, scale_sub;

	Texture2D btBG;
	Texture2D btIconFacebook;
	Texture2D btPop;
	/// <summary>
	/// Two-entry arrays hold the normal image at index 0 and the pressed or effect image at index
	/// 1, except btPopCheck, where index 0 is the check mark and index 1 the empty box.
	/// </summary>
	Texture2D[] btPopOk;
	Texture2D[] btPopCheck;
	Texture2D[] btPopView;
	Texture2D[] btPopAgree;
	Texture2D[] btPopsubOk;
	Texture2D[] btEffect;
	Texture2D[] btPopBack;
	Texture2D[] btAgree;

	Rect rcBG;
	Rect rcIconFacebook;
	Rect rcPopOk;
	Rect rcPopCancel;
	Rect rcPopJoinOk;
	Rect rcPop;
	Rect rcPopPW, rcPopPWCancel;
	Rect rcPop_pro;
	Rect rcPopCheck;
	Rect rcPopCheckClick;
	Rect rcPopView;
	Rect rcPopBack;

	public static int ACTIVE_JOIN;

	/// <summary>
	/// Button ids stored in activeBt and effectBt; ACTIVE_NONE means no button is pressed or
	/// animating.
	/// </summary>
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_CANCEL = 1;
	public static int ACTIVE_PW = 2;
	public static int ACTIVE_POPOK = 3;
	public static int ACTIVE_POPCANCEL = 4;
	public static int ACTIVE_POPJOINOK = 5;
	public static int ACTIVE_POPPW = 6;
	public static int ACTIVE_POPPWCANCEL = 7;
	public static int ACTIVE_POP_PROVISION_OK = 8;
	public static int ACTIVE_POP_PROVISION_BACK = 9;
	public static int ACTIVE_POP_PROVISION_CHECK = 10;
	public static int ACTIVE_POP_PROVISION_VIEW = 11;
	public static int ACTIVE_POP_PROVISION_VIEW_OK = 12;

	GUIStyle nameSt;
	GUIStyle nameSSt;
	GUIStyle nameSt_p;

	/// <summary>
	/// activeBt records the pressed button until mouse-up; effectBt picks which pulse effect the
	/// draw methods play, and they reset it to ACTIVE_NONE when the pulse ends.
	/// </summary>
	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;
	float effectStartTime;
	/// <summary>
	/// Shared by the panel slide and the nickname popup slide, so opening or closing the popup also
	/// restarts the panel's slide timer.
	/// </summary>
	float startTime;

	bool pop_isSlideIn, pop_isSlideOut;
	/// <summary>
	/// True while the nickname popup is shown; UpdateSub sends clicks to the nickname popup when
	/// true and to the terms popup only when it is false and isProvision is set.
	/// </summary>
	bool isPop;
	/// <summary>
	/// Current drawn height of the nickname popup, grown from 0 to rcPop.height and shrunk back to
	/// 0.
	/// </summary>
	float pop_slideX;

	/// <summary>
	/// Set when the server reports that the ID does not exist yet; the join OK button reacts only
	/// while it is true.
	/// </summary>
	bool isNewNickname;
	bool isLongNickname;
	bool isPW;
	/// <summary>
	/// Holds the last result passed to SetLoginFacebook.
	/// </summary>
	bool isFacebookLogin;
	/// <summary>
	/// Marks that an ID check is running or done; SetFacebookID ignores its input while it is true,
	/// so a repeated callback cannot start a second check. Failure, cancel and back paths clear it
	/// so the next login can proceed.
	/// </summary>
	bool isFacebookIDCheck;

	GUISkin scrollSkin;

	/// <summary>
	/// isProvision shows the terms popup; isProvisionAgree is its checkbox and must be true before
	/// the agree button starts registration.
	/// </summary>
	bool isProvision = false;
	bool isProvisionAgree = false;

	/// <summary>
	/// Only its size is used: one slot of the terms scroll view, 80 percent of the terms popup's
	/// width and 60 percent of its height; scroll limits are counted in slot heights.
	/// </summary>
	Rect rcBackSlot;
	/// <summary>
	/// Scroll offset of the terms view, written by the drag logic in slideCircle and by
	/// GUI.BeginScrollView.
	/// </summary>
	Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Rect of the terms scroll view as last drawn; UpdateSlide uses it as the hit area for
	/// starting a drag.
	/// </summary>
	Rect cursorPosition;
	Rect cursorPosition_info;
	Vector2 btEvent = Vector2.zero;
	bool faceClick;
	Vector2 ScrollPos = Vector2.zero;


	/// <summary>
	/// Holds the vertical screen coordinate where the press happened, and DownScrollPosX the scroll
	/// offset at drag start; the drag offset is measured from these two.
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
	/// Lengths counted in rcBackSlot heights: the visible part and the whole content;
	/// PopFacebookJoinNickname sets the total to 5 or 7, and a drag is refused when the total is
	/// not larger than the visible part.
	/// </summary>
	int scrollView_Length = 1;
	int ScrollTotal_Length = 1;
	/// <summary>
	/// Set by slideCircle when the dragged offset was not clamped, which switches the release slide
	/// to a speed based on drag distance over drag time.
	/// </summary>
	bool isScrollOutLine;
	float cursorStartTime;
	float scrollStartTime;
	float scrollStartTime_1;
	float halfStartTime;
	float autoStartTime;


	/// <summary>
	/// Title and body text of the terms popup, filled by PopFacebookJoinNickname.
	/// </summary>
	string Facebook_Provision;
	string Facebook_ProvisionView;

	/// <summary>
	/// Set by LoginFacebook and AutoLoginFacebook and cleared by SetLoginFacebook, so only the
	/// first result after a login request is acted on.
	/// </summary>
	bool isFace;


	public virtual void Start()
	{
	}

	/// <summary>
	/// Must run before UpdateSub or DrawGUI. Components are found through GameObjects named
	/// GameInfo, SFX, BGM and Network; if one is absent, GameObject.Find returns null and the
	/// GetComponent call throws.
	/// </summary>
	public virtual void LoadRes(AssetBundle ab)
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent (typeof(NetAdaptor));
		con = (login_controller)GetComponent (typeof(login_controller));

		font_list font = (font_list)GameObject.Find("GameInfo").GetComponent (typeof(font_list));
		scale = gi.GetScale();
		netCore = (NetCore)this.gameObject.GetComponent (typeof(NetCore));
		scrollSkin = (GUISkin)Resources.Load ("blank_skin", typeof(GUISkin));

		nameSt = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(1f, 1f, 1f);
		// Screens taller than 320 pixels get the 24-size font, smaller ones the 12-size font;
		// nameSt_p below uses the same rule.
		nameSt.font = (gi.height > 320 ? font.font24 : font.font12);

		nameSt_p = new GUIStyle();
		nameSt_p.wordWrap = true;
		nameSt_p.alignment = TextAnchor.UpperLeft;
		nameSt_p.normal.textColor = new Color(0, 0, 0);
		nameSt_p.font = (gi.height > 320 ? font.font24 : font.font12);


		nameSSt = new GUIStyle();
		nameSSt.wordWrap = true;
		nameSSt.alignment = TextAnchor.UpperLeft;
		nameSSt.normal.textColor = new Color(0, 0, 0);
		nameSSt.font = font.font10;


		btBG = (Texture2D)ab.Load("Login_Panel", typeof(Texture2D));
		btIconFacebook = (Texture2D)ab.Load("Login_Btn_Facebook_no", typeof(Texture2D));
		btPop = (Texture2D)Resources.Load("gui/Popup_Bg_Ingame", typeof(Texture2D));
		btAgree = new Texture2D[2];
		btAgree[0] = (Texture2D)ab.Load("Login_Btn_Agree_En_no", typeof(Texture2D));
		btAgree[1] = (Texture2D)ab.Load("Login_Btn_Agree_En_pr", typeof(Texture2D));
		btPopOk = new Texture2D[2];
		btPopOk[0] = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
		btPopOk[1] = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));

		btPopAgree = new Texture2D[2];
		btPopAgree[0] = (Texture2D)Resources.Load("gui/Option_CheckBox_Bg", typeof(Texture2D));
		btPopAgree[1] = (Texture2D)Resources.Load("gui/Option_Check", typeof(Texture2D));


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



		// Popup scale is screen height over 801, taken through a string round-trip; a
		// 640-pixel-high screen gives about 0.799.
		scale_sub = System.Single.Parse(gi.height.ToString())/801;
		// The panel is 80 percent of the scaled texture width and centered; with gi.width 960, a
		// 500-pixel texture and scale 1, it is 400 wide at x = (960 - 400) / 2 = 280.
		rcBG = new Rect((gi.width-btBG.width*scale*0.8f)/2, (gi.height-btBG.height*scale)/2, btBG.width*scale*0.8f, btBG.height*scale);
		// The icon sits 10 percent of the panel width in from its left edge and is centered
		// vertically on the panel.
		rcIconFacebook = new Rect(rcBG.x+rcBG.width*0.1f, rcBG.y+rcBG.height/2-btIconFacebook.height*scale/2, btIconFacebook.width*scale, btIconFacebook.height*scale);
		// Nickname popup: the popup texture stretched 2.5 times wide and 2 times tall by
		// scale_sub, centered on screen.
		rcPop = new Rect((gi.width-btPop.width*scale_sub*2.5f)/2,(gi.height-btPop.height*scale_sub*2)/2, btPop.width*scale_sub*2.5f, btPop.height*scale_sub*2);
		rcPopCancel = new Rect(rcPop.x+rcPop.width/2+rcPop.width*0.03f, rcPop.y+rcPop.height*0.75f, btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);
		// Join OK is centered horizontally at 75 percent of the popup height; rcPopCancel above
		// sits just right of center on the same row.
		rcPopJoinOk = new Rect(rcPop.x+rcPop.width/2-btPopOk[0].width*scale_sub*0.5f, rcPop.y+rcPop.height*0.75f, btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);

		// Terms popup: the same texture stretched 4 times wide and 3 times tall, centered on
		// screen; the terms buttons below are placed inside it.
		rcPop_pro = new Rect((gi.width-btPop.width*scale_sub*4)/2, (gi.height-btPop.height*scale_sub*3)/2, btPop.width*scale_sub*4, btPop.height*scale_sub*3);
		rcPopBack = new Rect(rcPop_pro.x+rcPop_pro.width*0.82f, rcPop_pro.y+rcPop_pro.height*0.063f, btPopBack[0].width*scale_sub*0.8f, btPopBack[0].height*scale_sub*0.8f);
		rcBackSlot = new Rect(0, 0, rcPop_pro.width*0.8f, rcPop_pro.height*0.6f);
		rcPopOk = new Rect(rcPop_pro.x+rcPop_pro.width/2, rcPop_pro.y+rcPop_pro.height*0.78f, btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);
		rcPopCheck = new Rect(rcPop_pro.x+rcPop.width*0.25f, rcPop_pro.y+rcPop_pro.height*0.8f, btPopCheck[0].width*scale_sub*0.6f,btPopCheck[0].height*scale_sub*0.6f);
		// The tap area for the checkbox is 1.5 texture sizes against 0.6 for the drawn box and
		// starts further up and left, so it surrounds the drawn box.
		rcPopCheckClick = new Rect(rcPop_pro.x+rcPop.width*0.2f, rcPop_pro.y+rcPop_pro.height*0.76f, btPopCheck[0].width*scale_sub*1.5f,btPopCheck[0].height*scale_sub*1.5f);
		rcPopView = new Rect(rcPop.x+rcPop.width*0.58f, rcPop.y+rcPop.height*0.25f, btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);



		// Resets the login state so the panel starts with no ID check running and accepts input.
		isFacebookIDCheck = false;
		isPW = false;
		isShow = true;
	}

	/// <summary>
	/// Sets isFace so SetLoginFacebook accepts the next result, and blocks the account panel's
	/// keys. The fixed waits give the SDK time, but do not confirm it; the result arrives later
	/// through SetLoginFacebook and SetFacebookID. On the other branch the SDK is skipped and the
	/// ID check starts directly.
	/// </summary>
	public virtual IEnumerator LoginFacebook()
	{
		Debug.Log (" ===========aaaaaa======================= ");
		isFace = true;
		SendMessage("IsKeyBlockAccount", true);
		if(gi.IsCircleDom())
		{
			isFacebookIDCheck = false;
			// In a development build this fills the current user with fixed values and goes
			// straight to server login, skipping the SDK.
			if(Debug.isDebugBuild)
			{
				Debug.Log (" ================================== ");
				gi.curUser.email = "100000000000001";
				gi.curUser.passwd = "TEST_PASSWORD";
				gi.curUser.facebookEmail = "tester@mail.example";
				StartCoroutine(JoinFacebookCheckMove());
				yield break;
			}		

			FacebookAndroid.init(gi.Facebook_AppId);
			// Logging out before logging in forces a fresh sign-in; AutoLoginFacebook skips this
			// step.
			FacebookAndroid.logout ();
			yield return new WaitForSeconds(0.5f);
			FacebookAndroid.login ();
			yield return new WaitForSeconds(2.0f);
			// The panel slides out after two seconds whether or not the SDK has answered.
			SendMessage ("OutFacebookSlideLeft");
		}
	    else
		{
			isFacebookIDCheck = true;
			SendMessage ("OnFaceIDRegisterCheck");
		}
	}
	
	/// <summary>
	/// Same sequence as LoginFacebook without the logout, the development-build shortcut or the
	/// longer wait, so a session the SDK already holds can be reused.
	/// </summary>
	public virtual IEnumerator AutoLoginFacebook()
	{
		isFace = true;
		SendMessage("IsKeyBlockAccount", true);
		if(gi.IsCircleDom())
		{
			isFacebookIDCheck = false;
		
			FacebookAndroid.init(gi.Facebook_AppId);
			yield return new WaitForSeconds(0.2f);
			FacebookAndroid.login ();
			yield return new WaitForSeconds(2.0f);
			SendMessage ("OutFacebookSlideLeft");
		}
		else
		{
			isFacebookIDCheck = true;
			SendMessage ("OnFaceIDRegisterCheck");
		}
	}
	
	/// <summary>
	/// Clears the stored social ID along with the SDK session so a later check cannot reuse it.
	/// </summary>
	public virtual void LogoutFacebook()
	{
		gi.curUser.email = string.Empty;
		FacebookAndroid.logout ();
	}

	/// <summary>
	/// Acts only when isFace is set, then clears it, so any further results for the same request
	/// are ignored. Success keeps keys blocked and asks for the user data after 0.3 s; failure logs
	/// out, unblocks keys, slides the panel right, returns to account login and shows the cancel
	/// notice.
	/// </summary>
	public virtual IEnumerator SetLoginFacebook(bool boo)
	{
		if (isFace)
		{
		 isFace = false;
		Debug.Log (" SetLoginFacebook ");
		isFacebookLogin = boo;
		
		if(isFacebookLogin)
		{
			SendMessage("IsKeyBlockAccount", true);
			yield return new WaitForSeconds(0.3f);
			SendMessage ("LoginGraphRequest");
		}
		else
		{
			SendMessage("LogoutFacebook");
			SendMessage("IsKeyBlockAccount", false);
			yield return new WaitForSeconds(0.1f);

			SendMessage ("OutFacebookSlideRight");
			yield return new WaitForSeconds(0.2f);
			SendMessage ("OnLoginSlide");
			SendMessage ("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_FACEBOOK_LOGIN_CANCEL));
		}
		}
	}
	
	/// <summary>
	/// Expects at least two strings: index 1 becomes gi.curUser.email, used as the login ID, and
	/// index 0 becomes facebookEmail. Null or shorter input is ignored, and the guard flag is set
	/// before the check starts so repeated calls are dropped.
	/// </summary>
	public virtual void SetFacebookID(string[] str)
	{
		if(!isFacebookIDCheck)
		{
			if( str == null || str.Length<2)
				return;
			
			gi.curUser.email = str[1];
			gi.curUser.facebookEmail = str[0];

			
			Debug.Log(" isFacebookIDCheck gi.curUser.idType="+gi.curUser.idType+", gi.curUser.email ="+gi.curUser.email
			          +"------gi.curUser.facebookEmail =-"+gi.curUser.facebookEmail);	
			isFacebookIDCheck = true;
			SendMessage("IsKeyBlockAccount", true);
	
			// 수동 로그인
			SendMessage ("OnFaceIDRegisterCheck");
		}
	}
	
	/// <summary>
	/// Starts the panel off the right edge and slides it to 0; DrawGUI does the motion.
	/// </summary>
	public virtual void OnFacebookSlide()
	{
		slideX = gi.width;
		slideX_end = 0;
		isSlideIn = true;
		isSlideOut = false;
		isKeyBlock = false;
		startTime = Time.time;

	}
	
	/// <summary>
	/// After the one-second slide, account keys are unblocked only if no ID check has started,
	/// because a running check still needs them blocked.
	/// </summary>
	public virtual IEnumerator OutFacebookSlideLeft()
	{
		isSlideOut = true;
		slideX_end = 0 - gi.width;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
		yield return new WaitForSeconds(1.0f);
		if(!isFacebookIDCheck)
			SendMessage ("IsKeyBlockAccount", false);
	}
	
	/// <summary>
	/// Slides the panel off to the right; unlike the left slide it leaves the key block as it is.
	/// </summary>
	public virtual void OutFacebookSlideRight()
	{
		isSlideOut = true;
		slideX_end = gi.width;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}



	/// <summary>
	/// The popup height restarts at 0 and grows in DrawPop; the shared startTime is reset too.
	/// </summary>
	public virtual void IsFacebookPopOpen(bool popup)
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
	/// isPop stays true until DrawPop finishes shrinking the popup, so it keeps drawing during the
	/// close.
	/// </summary>
	public virtual void IsFacebookPopClose()
	{
		isKeyBlock = false;
		pop_isSlideOut = true;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}

	/// <summary>
	/// Asks the server whether gi.curUser.email exists. A nonzero errCode unblocks keys and shows
	/// the error text; a nonzero net.param means the account exists and goes to login, and zero
	/// opens the nickname popup for a new account.
	/// </summary>
	public virtual IEnumerator OnFaceIDRegisterCheck()
	{
		yield return net.StartCoroutine(net.CheckUserID(System.Convert.ToByte(gi.curUser.idType), gi.curUser.email));
		if(net.errCode != 0)
		{			
			SendMessage("IsKeyBlockAccount", false);
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			isKeyBlock = false;
			yield break;
		}
		int isExistID = net.param;
		if(isExistID != 0)
			SendMessage("JoinFacebookCheckMove");
		else
		{
			isNewNickname = true;
			SendMessage("IsFacebookPopOpen", true);
		}
	}
	

	/// <summary>
	/// Waits for the country dialog; a choice of 0 is treated as cancel and logs out. Otherwise it
	/// registers the user with nation, ID, password, nickname and social email, shows the success
	/// notice, waits for it to be dismissed, then logs in.
	/// </summary>
	public virtual IEnumerator RegisterFacebookCheckMove()
	{
		SendMessage("ShowDlgCountry");
		while(!gi.isInputAvail)
			yield return null;
		
		if(gi.dlgChoiceNum == 0)
		{
			isKeyBlock = false;
			isFacebookIDCheck = false;
			SendMessage("LogoutFacebook");
			yield break;
		}
		yield return net.StartCoroutine(net.RegisterUser(System.Convert.ToByte(gi.curUser.idType), gi.curUser.nation, gi.curUser.email, gi.curUser.passwd, gi.curUser.name,gi.curUser.facebookEmail));
		if(net.errCode != 0)
		{				
			isKeyBlock = false;
			isFacebookIDCheck = false;
			SendMessage("LogoutFacebook");
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			yield break;
		}
		gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_USER_REGISTER_SUCCESS));
		while(!gi.isInputAvail)
			yield return null;	
		StartCoroutine(JoinFacebookCheckMove());	
	}


	/// <summary>
	/// Clears isKeyBlock, then logs in with the current user.
	/// </summary>
	public virtual IEnumerator JoinFacebookCheckMove()
	{
		isKeyBlock = false;
		yield return net.StartCoroutine(net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
		// On a login error the session and check flag are reset, the error is shown, and after it
		// is closed the user is offered offline play; choice 1 loads the main scene anyway.
		if(net.errCode != 0)
		{
			SendMessage("IsKeyBlockAccount", false);
			SendMessage("LogoutFacebook");
			isFacebookIDCheck = false;
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			while(!gi.isInputAvail)
				yield return null;
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_DO_YOU_PLAY_OFFLINE));
			while(!gi.isInputAvail)
				yield return null;

			if(gi.dlgChoiceNum == 1)
			{
				yield return new WaitForSeconds(0.2f);
				Application.LoadLevel("main");
			}
		}
		else
		{
			// After a login the item list is loaded and game info saved; the main scene loads if
			// any slot holds a character, otherwise character creation.
			yield return net.StartCoroutine(net.LoadItemList());
			gi.SaveGameInfo();
			yield return new WaitForSeconds(0.2f);
			if(gi.IsExistCharOnSlots())
				Application.LoadLevel("main");
			else
				Application.LoadLevel("creative");
		}
	}


	/// <summary>
	/// Runs after the join OK tap: clears the key block that tap set, then checks the typed
	/// nickname. An error or a taken name shows a notice and leaves the popup open for another try.
	/// A free name closes the popup, resets the terms scroll and opens the terms popup with the box
	/// unchecked.
	/// </summary>
	public virtual IEnumerator PopFacebookJoinNickname()
	{
		isKeyBlock = false;
		yield return net.StartCoroutine(net.CheckNickname(gi.curUser.name));
		int isExistID = net.param;
		if(net.errCode != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			yield break;
		}
		if(isExistID != 0)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_INVALID_NICKNAME));
			yield break;
		}
		IsFacebookPopClose();
		SendMessage("IsKeyBlockAccount", true);
		scrollPosition.y = 0;
		// Screens 320 pixels high or less get a scroll limit of 5 slot heights, larger ones 7.
		if (gi.height <= 320)
			ScrollTotal_Length = 5;
		else
			ScrollTotal_Length = 7;
		
		Facebook_Provision = gi.GetText(gi.TXT_TERMS_TITLE);
		

		
		// Korean text when the language is Korean, Japanese when Japanese, English text for every
		// other language.
		if (!gi.IsLangKr ())
		{
			if (!gi.IsLangJp ())
			{
				Facebook_ProvisionView = "Guide for collection and usage of personal information\n\n\nPlease agree to the guide for collection and usage of personal information for smooth operation of the game.\n\n1. Collecting Company and Contact Details\n- Company Name: Bratebex Co.\n- Contact Number: +82-70-0000-0000\n* Operating Hours – Mon./Fri. (GMT 01:00~10:00), Closed on Sat./Sun./Public Holidays\n* Consultation via phone will not be available during lunch time (GMT 04:00~14:00)\n\n2. Personal information items collected and collection method \nThe company collects the following items to resolve customer complaints more effectively, provide various services, and to establish a statistical database.\nA. Items – E-mail information, game ID information, record of game playing, logins, record of payment, game version, communication company information\nCollection method – The company collects personal information when users log in after installation.\n\n3. Purpose of collecting and using personal information\nThe company uses and applies personal information within the indicated scope for the following purposes. The company never reveals the personal information of the user without his prior agreement (If the user agrees to reveal his/her personal information beforehand or if the information is required by law or investigative agencies under lawful procedure and methods, then the personal information will be opened for access.)\nA. The fulfillment of contract and provision of accounting contents related to the service provided, provision of custom services, confirmation of official payment\nB. Customer Management - Identification check for customer management and customer services provided, personal identification, prevention of illegal usage by bad customers and unauthorized use, confirmation of will for approval, preservation of records to settle disputes, customer service including complaints, and notifications\nC. Development of new services and application of marketing tools, provision of services and advertisements based on statistical factors, confirmation of service’s validity, provision of information on events, promotions and chances to participate in events, understanding frequency of access, statistics related to customer’s service usage\n\n4. Preservation of personal information and period of usage – In principle, the information must be deleted after accomplishing the purpose of collection and usage. If, however, this information must be preserved due to the rules set by the law, then the company will keep the information for a certain period of time as follows. \nA. Preserved Items 2. Among the items and the collection methods, we preserve all contents under A.\nB. Customer information will be preserved for a certain period of time if required by commercial laws related to the holding of information and customer protection laws for e-commerce. In this case, the company will not use the information for other purposes and the preservation period is mentioned below. Records related to the contract or withdrawal of the subscription.\nReason: Consumer Protection Law for e-commerce\nPeriod: 5 years\nRecords related to cash payment and supply of goods\nReason: Consumer Protection Law for e-commerce\nPeriod: 5 years\nRecords related to customer complaints and dispute settlements\nReason: Consumer Protection Law for e-commerce\nPeriod: 3 years\nThe record related to log-ins – Reason: Telecommunications Security Protection Act\nPeriod: 3 months.";
			} 
			else 
				Facebook_ProvisionView = "個人情報の収集及びご利用案内\n\n\nゲームを円滑にご利用して頂くために、個人情報の収集及びご利用案内に同意して下さい。\n\n1．収集会社及び連絡先\n-社名：(株)プレイビーン\n-連絡先：070-0000-0000\n＊お問い合わせ時間：月曜～金曜（09：00～18：00），土曜・日曜・祝日は休業\n＊昼休憩（12：00～13：00）は電話によるお問い合わせができません。\n\n2．収集する個人情報の項目及び収集方法\n\u3000当社は顧客との円滑な相談、各種サービスの提供、データ統計のために下記の通り個人情報を収集しています。\n一．収集項目：Ｅメールアドレス、個人ＩＤ、ゲーム利用記録、接続ログ、決済記録、ゲームバージョン、通信会社情報\n二．個人情報の収集方法\n当社はゲームダウンロード後、ログイン時にゲーム情報を収集します。\n\n3．個人情報の収集及び利用目的当社は収集した個人情報を次のような目的のために、告知した範囲内で使用及び活用するものとし、原則的にユーザーによる事前の同意なくして同範囲を超過して利用したり、ユーザーの個人情報を外部に公開することはありません。（但し、ユーザーが事前に個人情報の公開に同意した場合、法律の規定に基づき、或いは捜査目的で法律に定められた手続きと方法に従って、捜査機関の要請があった場合は、外部に公開いたします。）\n一．サービス提供に関する契約履行及びサービス提供に伴う料金精算コンテンツの提供、特定サービスの提供、正式購入の認証、購入及び料金決済\n二．顧客管理：顧客サービスの利用に伴う本人確認、個人識別、不良顧客の不正利用防止と非認可利用防止、認証意志の確認、紛争調停のための記録保存、クレーム処理などの苦情処理、告知事項の伝達\n三．新規サービスの開発及びマーケティング広告の活用、新規サービスの開発、統計学的特性によるサービスの提供及び広告の掲載、サービスの有効性確認、イベント及び広告情報の提供及び参加機会の提供、接続頻度の把握、顧客のサービス利用に対する統計\n\n4．個人情報の保有及び利用期間：原則的に、個人情報の収集及び利用目的を達成した後は、当該情報を即時にすべて破棄します。但し、関連法令の規定により保存する必要がある場合、本社は下記のとおり関連法令に定められた一定の期間個人情報を保存します。\n一．保存項目：当社は「2．収集する個人情報の項目及び収集方法」のうち「一．収集項目」の内容すべてを保存します。\n二．関連法令による情報保有の理由：商法、電子商取引などの消費者情報に関する法令など、関連法律規定に従い保存する必要がある場合、当社は関連法令に定められた一定の期間、顧客情報を保存します。この場合、当社は保存する情報を当該情報の目的でのみ利用するものとし、保存期間は下記のとおりです。\n\n• 契約もしくは申請契約の撤回に関する記録\n－保存の根拠：電子商取引などの消費者保護に関する法律\n－保存期間：5年\n\n• 代金決済及び代金支払いに関する記録\n－保存の根拠：電子商取引などの消費者保護に関する法律\n－保存期間：5年\n\n• 消費者の不満またはクレーム処理に関する記録\n－保存の根拠：電子商取引などの消費者保護に関する法律\n－保存期間：3年\n\n• 訪問利用に関する記録\n－保存の根拠：通信秘密保護法\n－保存期間：3ヶ月";
		}
		else 
			Facebook_ProvisionView = "개인정보 수집 및 이용안내\n\n\n원활한 게임 이용을 위해서 개인정보 수집 및 이용안내에 동의해 주세요.\n\n1.\t수집회사 및 연락처\n- 회사명 : 플레이빈㈜\n- 연락처 : 070-0000-0000\n* 상담시간 : 월요일~금요일(09:00~18:00), 토/일/공휴일 휴무\n* 점심시간(12:00~13:00)은 전화상담 불가\n\n2.\t수집하는 개인정보 항목 및 수집방법 \n회사는 원활한 고객상담, 각종 서비스 제공, 데이터 통계들을 위해 아래와 같은 개인정보를 수집하고 있습니다.\n가.\t수집항목\nE-mail 정보, 게임ID 정보, 게임 이용기록, 접속 로그, 결제기록, 게임버전, 통신사정보 수집\n나.\t개인정보 수집방법\n회사는 게임 설치 후 로그인 시 개인 정보를 수집합니다.\n\n3.\t개인정보의 수집 및 이용목적\n회사는 수집한 개인정보를 다음의 목적을 위해 고지한 범위 내에서 사용 및 활용하며, 원칙적으로 이용자의 사전 동의 없이는 동 범위를 초과하여 이용하거나 이용자의 개인정보를 외부에 공개하지 않습니다. (단, 이용자가 사전에 개인정보 공개에 대하여 동의한 경우와 법령의 규정에 의거하거나, 수사목적으로 법령에 정해진 절차와 방법에 따라 수사기관의 요구가 있는 경우에는 외부에 공개합니다.)\n가.\t서비스 제공에 관한 계약 이행 및 서비스 제공에 따른 요금정산 컨텐츠 제공, 특정 맞춤 서비스 제공, 정식구매인증, 구매 및 요금결제\n나.\t고객관리\n고객 서비스 이용에 따른 본인확인, 개인식별, 불량 고객의 부정 이용방지와 비인가 사용방지, 인증 의사 확인, 분쟁 조정을 위한 기록보존, 분만처리 등 민원처리, 고지사항 전달다.\t신규서비스 개발 및 마케팅 광고의 활용 신규 서비스 개발, 통계학적 특성에 따른 서비스 제공 및 광고 게재, 서비스의 유효성 확인, 이벤트 및 광고성 정보 제공 및 참여기회 제공, 접속빈도 파악, 고객의 서비스이용에 대한 통계\n\n4.\t개인정보의 보유 및 이용기간\n원칙적으로, 개인정보 수집 및 이용 목적이 달성된 후에는 해당 정보를 지체 없이 파기합니다. 단, 관계법령의 규정에 의하여 보존할 필요가 있는 경우 회사는 아래와 같이 관계법령에서 정한 일정한 기간 동안 개인정보를 보관합니다. \n가.\t보존 항목\n회사는 2. 수집하는 개인정보 항목 및 수집방법 중 가. 수집항목의 내용 모두를 보존합니다.\n나.\t관계법령에 의한 정보보유 사유\n상법, 전자상거래 등에서의 소비자보호에 관한 법률 등 관계법령의 규정에 의하여 보존할 필요가 있는 경우 회사는 관계법령에서 정한 일정한 기간 동안 고객 정보를 보관합니다. 이 경우 회사는 보관하는 정보를 그 보관의 목적으로만 이용하며 보존기간은 아래와 같습니다.\n계약 또는 청약철회 등에 관한 기록\n보존 이유 : 전자상거래 등에서의 소비자 보호에 관한 법률\n보존 기간 : 5년\n대금결제 및 재화 등의 공급에 관한 기록\n보존 이유 : 전자상거래 등에서의 소비자보호에 관한 법률\n보존 기간 : 5년\n소비자의 불만 또는 분쟁처리에 관한 기록\n보존 이유 : 전자상거래 등에서의 소비자보호에 관한 법률\n보존 기간 : 3년\n방문에 관한 기록\n보존 이유 : 통신비밀보호법\n보존 기간 : 3개월.";
		
		isProvision = true;
		isProvisionAgree = false;
	}


	/// <summary>
	/// Returns at once while the panel is hidden or sliding out, while a tap is pending or while a
	/// dialog holds input.
	/// </summary>
	public virtual IEnumerator UpdateSub()
	{
		if(!isShow || isSlideOut || isKeyBlock || !gi.isInputAvail)
			yield break;
		// Escape clears the user fields and all popup state, logs out, then after 0.2 s slides the
		// panel right and returns to account login.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			gi.curUser.name = string.Empty;
			gi.curUser.passwd = string.Empty;
			gi.curUser.email = string.Empty;
			
			isFacebookIDCheck = false;
			isPop = false;
			SendMessage("LogoutFacebook");
			SendMessage("IsKeyBlockAccount", false);
			isProvisionAgree = false;
			yield return new WaitForSeconds(0.2f);
			
			
			isProvision = false;
			gi.isFacebook = false;
			SendMessage("OutFacebookSlideRight");
			yield return new WaitForSeconds(0.2f);
			SendMessage("OnLoginSlide");
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			yield break;
		}

		// Taken in the same space as the GUI rects, so it can be tested against them directly.
		Vector3 mp = gi.GetMousePos();
		if(Input.GetMouseButtonDown(0))
		{
			// Join OK counts only while the nickname popup is open for a new account; the 0.2 s
			// wait lets the press effect start before the check runs.
			if(rcPopJoinOk.Contains(mp) && isPop && isNewNickname && !isPW)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_POPJOINOK;
				effectBt = ACTIVE_POPJOINOK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				yield return new WaitForSeconds(0.2f);
				StartCoroutine(PopFacebookJoinNickname());
			}

			else if (rcPopCheckClick.Contains(mp) && !isPop && isProvision)
			{
				activeBt = ACTIVE_POP_PROVISION_CHECK;
				effectBt = ACTIVE_POP_PROVISION_CHECK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// Each tap flips the agreement checkbox.
				isProvisionAgree = isProvisionAgree ? false : true;
			}
			else if(rcPopBack.Contains(mp) && !isPop && isProvision)
			{
				activeBt = ACTIVE_POP_PROVISION_BACK;
				effectBt = ACTIVE_POP_PROVISION_BACK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("LogoutFacebook");
				SendMessage("IsKeyBlockAccount", false);
				isProvisionAgree = false;
				isFacebookIDCheck = false;
				// The 0.2 s wait lets the close button's pulse, which lasts 1/8 s, finish drawing
				// before isProvision hides the popup.
				yield return new WaitForSeconds(0.2f);
				
				
				isProvision = false;
				gi.isFacebook = false;	
			}
			else if(rcPopOk.Contains(mp) && !isPop && isProvision)
			{
				activeBt = ACTIVE_POP_PROVISION_OK;
				effectBt = ACTIVE_POP_PROVISION_OK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				// Registration starts only with the box checked; otherwise a notice asks for
				// agreement and the frame ends there.
				if (isProvisionAgree) 
					StartCoroutine(RegisterFacebookCheckMove());
				else
				{
					
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CIRCLE_PROVISION_CHECK));
					yield break;
				}
			}
			
		}
		else if(Input.GetMouseButtonUp(0))
			activeBt = ACTIVE_NONE;
		UpdateSlide();
	}

	/// <summary>
	/// Tracks a vertical drag on the terms text. A drag starts only after the pointer moves more
	/// than 10 pixels from the press: a press at y 300 starts one once y leaves 290 to 310, and
	/// only inside the scroll view's rect. Releasing after a drag starts the inertia slide in
	/// slideCircle.
	/// </summary>
	public virtual void UpdateSlide()
	{
		if (Input.GetMouseButtonDown(0))
		{
			DownPosX = Input.mousePosition.y;
			isScrollClickButton = true;
			
		}
		else if (Input.GetMouseButton(0)) // 드래그 일때
		{
			if (!isScrollDragFlag)
				if (DownPosX-10 > Input.mousePosition.y || DownPosX+10 < Input.mousePosition.y)
				{
					if (gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x+cursorPosition.width)
					{
						if (gi.GetMousePos().y > cursorPosition.y) 
							if (gi.GetMousePos().y <= cursorPosition.y+cursorPosition.height)	
							{
								// Content no longer than the view cannot scroll; returning here
								// also skips slideCircle for this frame.
								if (ScrollTotal_Length <= scrollView_Length)
									return;
								isScrollDragFlag = true;
								// Rebased when the drag starts, so the 10-pixel dead zone does not
								// jump the content.
								DownPosX = Input.mousePosition.y; // 드래그 하기전 터치한 손가락에 y 값 저장.
								DownScrollPosX = scrollPosition.y; // 스크롤되있는 상태에서 드래그 시작
								
								scrollStartTime = Time.time;
							}
					}
					else if (gi.GetMousePos().x >= cursorPosition_info.x)
						if (gi.GetMousePos().x < cursorPosition_info.x+cursorPosition_info.width) 	
							if (gi.GetMousePos().y > cursorPosition_info.y) 
								if (gi.GetMousePos().y <= cursorPosition_info.y+cursorPosition_info.height)	
								{
									isScrollDragFlag = true;
									DownPosX = Input.mousePosition.y; // 드래그 하기전 터치한 손가락에 y 값 저장.
									DownScrollPosX = scrollPosition.y; // 스크롤되있는 상태에서 드래그 시작
									
									scrollStartTime = Time.time;
								}
				}
		}
		else if (Input.GetMouseButtonUp(0)) // 마우스 땔때
		{
			if (isScrollDragFlag)
			{
				isScrollDragFlag = false;
				
				isScrollClickButton = false;
				isScrollMoveSlide = true;
				isScrollhalfSlide = false;
				
				cursorStartTime = Time.time;
				halfStartTime = Time.time;
			}
		}
		// Runs every frame so the drag and the release slide keep moving between inputs.
		slideCircle();
	
	}
	

	/// <summary>
	/// CircleScroller Move
	/// </summary>
	public virtual void slideCircle()
	{
		// 드래그나 클릭이벤트 일때
		if(isScrollDragFlag) // 드래래근하는 계산 값 부분
		{
			// Screen y grows upward, so moving the pointer up raises the offset by the same number
			// of pixels.
			isScrollhalfSlide = false;
			isScrollClickButton = false;
			
			MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
			
			// The drag is clamped between -(slot height x (scrollView_Length - 1)) and slot height
			// x (ScrollTotal_Length - 1); clamped values clear isScrollOutLine. With view 1, total
			// 7 and slot height 200, values below 0 become 0 and above 1200 become 1200, while any
			// value from 0 to 1200 falls to the last branch and sets the flag.
			float minPos = (scrollView_Length-1);
			float maxPos = 0;
			
			
			if (MoveScrollX < -(rcBackSlot.height*minPos))
			{
				MoveScrollX = -(rcBackSlot.height*minPos);
				isScrollOutLine = false;
			}
			
			else if (
				MoveScrollX >= -(rcBackSlot.height*minPos) && 
				MoveScrollX < 0
				)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			
			else if (MoveScrollX > 
			         rcBackSlot.height*(ScrollTotal_Length-1)
			         )
			{
				MoveScrollX = rcBackSlot.height*(ScrollTotal_Length-1);
				isScrollOutLine = false;
			}
			
			else if (
				MoveScrollX <= 
				rcBackSlot.height*(ScrollTotal_Length-1) &&
				MoveScrollX > 
				(ScrollTotal_Length-scrollView_Length)*rcBackSlot.height
				)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}
			else 
				isScrollOutLine = true;
			
			
			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);
			
			scrollStartTime_1 = Time.time;
			
			// Time from drag start to now, later used to turn the drag distance into a release
			// speed.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}
		
		if(isScrollMoveSlide) // 드래그 후 스크롤 유동성
		{
			if(MoveScrollX != DownScrollPosX)
			{
				if (isScrollOutLine)
				{moveRangeX = MoveScrollX - DownScrollPosX;}
				
				else
				{moveRangeX = MoveScrollX;}
				
				// The drag time is kept between one frame and 0.9 s so the division below cannot
				// blow up or go to zero.
				if (moveTime > 1)
					moveTime = 0.9F;
				else if (moveTime <= 0)
					moveTime = Time.deltaTime;
				
				// An unclamped drag slides at distance over time x 100 per frame: 200 pixels in
				// 0.5 s gives 200 / 50 = 4 pixels per frame at release.
				float tester2 =  moveRangeX/((isScrollOutLine)?(moveTime*100):1.0F);
				
				if (scrollPosition.y > rcBackSlot.height * (ScrollTotal_Length - scrollView_Length))
				{
					scrollPosition.y = rcBackSlot.height * (ScrollTotal_Length - scrollView_Length);
					
					if (!isScrollOutLine)
						tester2 = tester2 - scrollPosition.y;
					
					
					// The step shrinks to 0 as the Lerp factor reaches 1, 0.5 s after release; it
					// is then exactly 0 and the slide stops. This branch first pulls the offset
					// back to the end of the content.
					float tester1 = Mathf.Lerp(tester2, 0, (Time.time - cursorStartTime)*2);
					
					scrollPosition.y = scrollPosition.y + tester1;
					if (tester1 == 0)
					{
						cursorStartTime = -1;
						isScrollMoveSlide = false;
						isScrollhalfSlide = true;
					}
					
				}
				else
				{
					float tester1 = Mathf.Lerp(tester2, 0, (Time.time - cursorStartTime)*2);
					scrollPosition.y = scrollPosition.y + tester1;
					if (tester1 == 0)
					{
						cursorStartTime = -1;
						isScrollMoveSlide = false;
						isScrollhalfSlide = true;
					}
					
				}
				
			}
		}
		
		
	}
	
	/// <summary>
	/// Panel slides ease toward the target: the Lerp factor reaches 1 after 1 s when sliding in and
	/// after 0.5 s when sliding out, when slideX lands on the target and the flag clears. Popups
	/// are drawn last, so they cover the panel.
	/// </summary>
	public virtual void DrawGUI()
	{
		if(gi.curUser==null)
			return;
		
		if(isSlideIn)
		{
			slideX = Mathf.Lerp(slideX, System.Int32.Parse(slideX_end.ToString()) , (Time.time-startTime)*1);
			if(slideX == System.Int32.Parse(slideX_end.ToString()))
				isSlideIn = false;
		}
		else if(isSlideOut)
		{
			slideX = Mathf.Lerp(slideX, System.Int32.Parse(slideX_end.ToString()), (Time.time-startTime)*2);
			if(slideX == System.Int32.Parse(slideX_end.ToString()))
				isSlideOut = false;
		}
		else
			slideX = slideX_end;
		 
		float x = slideX;
		
		GUI.DrawTexture(new Rect(x+rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
		nameSt.alignment = TextAnchor.MiddleLeft;
		// The caption starts 1.5 icon widths to the right of the icon and is centered vertically
		// on the panel.
		GUI.Label(new Rect(x+rcIconFacebook.x+rcIconFacebook.width*1.5f, rcBG.y, rcBG.width, rcBG.height), gi.GetText(gi.TXT_FACEBOOK_LOGIN), nameSt);
		GUI.DrawTexture(new Rect(x+rcIconFacebook.x, rcIconFacebook.y, rcIconFacebook.width, rcIconFacebook.height), btIconFacebook);
		if(isPop)
			DrawPop();
		if(isProvision)
			DrawPop_FacebookProvision();
	}

	/// <summary>
	/// Grows the popup height to rcPop.height with a factor of 2 (0.5 s) and restarts startTime;
	/// closing shrinks it with a factor of 3 (about 0.33 s) and then clears isPop.
	/// </summary>
	public virtual void DrawPop()
	{
		if(pop_isSlideIn)
		{
			pop_slideX = Mathf.Lerp(pop_slideX, rcPop.height, (Time.time-startTime)*2);
			if(pop_slideX == rcPop.height)
			{
				pop_isSlideIn = false;
				startTime = Time.time;
			}
		}
		else if(pop_isSlideOut)
		{
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time-startTime)*3);
			if(pop_slideX == 0)
			{
				pop_isSlideOut = false;
				isPop = false;
			}
		}
		
		float w=pop_slideX;
		// The popup grows from its vertical center: with height 400 and w 100 it is drawn 150
		// pixels down at height 100.
		float y = rcPop.height/2 - w/2;
		
		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y+y, rcPop.width, w), btPop);
		
		// Labels and the text field are drawn only once the popup is at least half open.
		if(pop_slideX < rcPop.height/2)
			return;
		
		// On Popup
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(0.4f,0.4f, 0.4f);
		GUI.Label(new Rect(rcPop.x+rcPop.width*0.1f, rcPop.y+rcPop.height*0.2f, rcPop.width-rcPop.width*0.2f, w), gi.GetText(gi.TXT_PLEASE_INPUT_NICKNAME), nameSt);
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(0.7f, 0.4f, 0.4f);
		GUI.Label(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y+rcPop.height*0.53f, rcPop.width*0.3f, w), "Nickname:", nameSt);
		nameSt.normal.textColor = new Color(1f, 1f, 1f);
		nameSt.alignment = TextAnchor.UpperCenter;
		
		// GUI.skin is left set to scrollSkin after this, so later GUI calls in the frame use it.
		GUI.skin = scrollSkin;
		GUI.skin.textField.font = nameSt.font;
		GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
		// The text field is disabled while a dialog holds input; GUI.enabled is restored only in
		// that case.
		if(!gi.isInputAvail)
			GUI.enabled = false;
		// The nickname is edited in place on gi.curUser.name, which PopFacebookJoinNickname checks
		// and registration sends.
		gi.curUser.name = GUI.TextField(new Rect(rcPop.x+rcPop.width*0.4f, rcPop.y+rcPop.height*0.475f, rcPop.width*0.5f, rcPop.height*0.15f), gi.curUser.name);
		if(!gi.isInputAvail)
			GUI.enabled = true;




		GUI.DrawTexture(new Rect(rcPopJoinOk.x, rcPopJoinOk.y, rcPopJoinOk.width, rcPopJoinOk.height), btPopOk[0]);
		// ok effect
		if(effectBt == ACTIVE_POPJOINOK)
		{
			// The pulse scales the pressed image from 1 to 2 and fades it from 1 to 0 over 1/8 s;
			// at 1/16 s it is 1.5 times the size at alpha 0.5, grown around the button's center.
			float tScale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)*8.0f);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime)*8.0f);
			float temp_alpha2 = alpha;
			Color temp_color = GUI.color;
			temp_color.a = temp_alpha2;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(rcPopJoinOk.x-(rcPopJoinOk.width*tScale-rcPopJoinOk.width)/2, rcPopJoinOk.y-(rcPopJoinOk.height*tScale-rcPopJoinOk.height)/2, rcPopJoinOk.width*tScale, rcPopJoinOk.height*tScale), btPopOk[1]);
			float temp_alpha = 1f;
			
			// Alpha goes back to 1 so later GUI draws are not faded.
			var temp_color2 = GUI.color;
			temp_color2.a = temp_alpha;
			GUI.color = temp_color2;
			
			// Lerp clamps its factor at 1, so the scale lands on exactly 2 and the effect ends.
			if(tScale == 2f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
	}


	/// <summary>
	/// Draws the terms popup each frame while isProvision is set: background, title, heading,
	/// scrolling text, checkbox, agree button and close button, then at most one pulse effect
	/// chosen by effectBt.
	/// </summary>
	public virtual void DrawPop_FacebookProvision()
	{
		GUI.DrawTexture(new Rect(rcPop_pro.x, rcPop_pro.y, rcPop_pro.width,rcPop_pro.height), btPop);
		
		nameSt.normal.textColor = new Color(0.3f,0.3f,0.3f);
		nameSt.alignment = TextAnchor.UpperCenter;
		
		GUI.Label(new Rect(rcPop_pro.x, rcPop_pro.y+rcPop_pro.height*0.1f, (rcPop_pro.width), rcPop_pro.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION), nameSt);
		nameSt.alignment = TextAnchor.UpperLeft;
		
		nameSt.normal.textColor = new Color(0.5f,0.5f,0.5f);
		nameSt.normal.textColor = new Color(0.8f,0.2f,0.2f);
		GUI.Label(new Rect(rcPop_pro.x+rcPop_pro.width*0.07f, rcPop_pro.y+rcPop_pro.height*0.2f, rcPop_pro.width, rcPop_pro.height*0.2f), Facebook_Provision, nameSt);
		nameSt.normal.textColor = new Color(0.5f,0.5f,0.5f);
		
		
		GUI.skin.box.alignment = TextAnchor.UpperLeft;
		GUI.skin.box.font = nameSt_p.font;
		GUI.skin.box.wordWrap = true;
		
		// The text view starts 7 percent in and 27 percent down, 6 percent wider than a slot and
		// 80 percent of a slot high for each visible slot.
		DrawScrollView_Provision(rcPop_pro.x+rcPop_pro.width*0.07f, rcPop_pro.y+rcPop_pro.height*0.27f,  rcBackSlot.width+rcBackSlot.width*0.06f, (rcBackSlot.height-rcBackSlot.height*0.2f)*scrollView_Length);
		
		
		// 약관 동의 체크박스 그려지기
		GUI.DrawTexture(new Rect(rcPopCheck.x, rcPopCheck.y, rcPopCheck.width,rcPopCheck.height), btPopCheck[1]);
		if (isProvisionAgree)
			GUI.DrawTexture(new Rect(rcPopCheck.x, rcPopCheck.y, rcPopCheck.width,rcPopCheck.height), btPopCheck[0]);
		
		
		nameSt_p.normal.textColor = new Color(1f,0,0);
		GUI.Label(new Rect(rcPopCheck.x+rcPopCheck.width+rcPop_pro.width*0.01f, rcPopCheck.y+rcPopCheck.height/2, rcPop_pro.width, rcPop_pro.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_AGREE), nameSt_p);
		nameSt_p.normal.textColor = new Color(0,0,0);
		// The agree button uses the btAgree images, not the OK images loaded for the popups.
		GUI.DrawTexture(new Rect(rcPopOk.x, rcPopOk.y, rcPopOk.width, rcPopOk.height), btAgree[0]);
		GUI.DrawTexture(new Rect(rcPopBack.x, rcPopBack.y, rcPopBack.width, rcPopBack.height), btPopBack[0]);

		// ok effect
		if(effectBt == ACTIVE_POP_PROVISION_OK)
		{
			float tScale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)*8.0f);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime)*8.0f);
			float temp_alpha2 = alpha;
			Color temp_color = GUI.color;
			temp_color.a = temp_alpha2;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(rcPopOk.x-(rcPopOk.width*tScale-rcPopOk.width)/2, rcPopOk.y-(rcPopOk.height*tScale-rcPopOk.height)/2, rcPopOk.width*tScale, rcPopOk.height*tScale), btAgree[1]);
			float temp_alpha = 1f;
			
			var temp_color2 = GUI.color;
			temp_color2.a = temp_alpha;
			GUI.color = temp_color2;
			
			if(tScale == 2f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if(effectBt == ACTIVE_POP_PROVISION_BACK)
		{
			float tScale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)*8.0f);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime)*8.0f);
			float temp_alpha2 = alpha;
			Color temp_color = GUI.color;
			temp_color.a = temp_alpha2;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(rcPopBack.x-(rcPopBack.width*tScale-rcPopBack.width)/2, rcPopBack.y-(rcPopBack.height*tScale-rcPopBack.height)/2, rcPopBack.width*tScale, rcPopBack.height*tScale), btPopBack[1]);
			float temp_alpha = 1f;
			
			var temp_color2 = GUI.color;
			temp_color2.a = temp_alpha;
			GUI.color = temp_color2;
			
			if(tScale == 2f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if(effectBt == ACTIVE_POP_PROVISION_CHECK)
		{
			float tScale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)*8.0f);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime)*8.0f);
			float temp_alpha2 = alpha;
			Color temp_color = GUI.color;
			temp_color.a = temp_alpha2;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(rcPopCheck.x-(rcPopCheck.width*tScale-rcPopCheck.width)/2, rcPopCheck.y-(rcPopCheck.height*tScale-rcPopCheck.height)/2, rcPopCheck.width*tScale, rcPopCheck.height*tScale), btPopCheck[0]);
			float temp_alpha = 1f;
			
			var temp_color2 = GUI.color;
			temp_color2.a = temp_alpha;
			GUI.color = temp_color2;
			
			if(tScale == 2f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if(effectBt == ACTIVE_POP_PROVISION_VIEW)
		{
			float tScale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)*8.0f);
			float alpha = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime)*8.0f);
			float temp_alpha2 = alpha;
			Color temp_color = GUI.color;
			temp_color.a = temp_alpha2;
			GUI.color = temp_color;
			
			GUI.DrawTexture(new Rect(rcPopView.x-(rcPopView.width*tScale-rcPopView.width)/2, rcPopView.y-(rcPopView.height*tScale-rcPopView.height)/2, rcPopView.width*tScale, rcPopView.height*tScale), btPopView[1]);
			float temp_alpha = 1f;
			
			var temp_color2 = GUI.color;
			temp_color2.a = temp_alpha;
			GUI.color = temp_color2;
			
			if(tScale == 2f)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}

	}
	
	/// <summary>
	/// Stores the drawn rect in cursorPosition, which UpdateSlide hit-tests on the next frame's
	/// input.
	/// </summary>
	public virtual void DrawScrollView_Provision(float x, float y, float w ,float h)
	{
		
		cursorPosition = new Rect (x, y, w, h);
		// Pos1 follows a negative offset so content stays under the view when pulled past the top.
		float Pos1 = (scrollPosition.y)>=0?0:scrollPosition.y;
		// Content height is slot height x ScrollTotal_Length, extended by any pull past the end:
		// slot 200, total 7, view 1 and offset 1300 give 1300 - 1200 + 1400 = 1500.
		float Pos2 = (scrollPosition.y)<=
			rcBackSlot.height*(ScrollTotal_Length-scrollView_Length)?rcBackSlot.height*ScrollTotal_Length:
				scrollPosition.y - rcBackSlot.height*(ScrollTotal_Length-scrollView_Length)+rcBackSlot.height*ScrollTotal_Length;
		
		
		// The position BeginScrollView returns is written back, so the GUI and the drag logic
		// share one offset.
		scrollPosition = GUI.BeginScrollView (
			cursorPosition, 
			scrollPosition, 
			new Rect (0, Pos1, rcBackSlot.width, Pos2));		
		for (int cycleNum=0; cycleNum<ScrollTotal_Length; cycleNum++)
		{
			// The body text uses nameSt as DrawPop_FacebookProvision left it: gray and aligned
			// upper left.
			GUI.Label (new Rect (0, 0, rcBackSlot.width, Pos2), Facebook_ProvisionView, nameSt);
		}
		
		GUI.EndScrollView ();
	}
}
