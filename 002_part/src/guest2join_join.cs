/*
 * Shows a sliding panel where a guest enters an e-mail and password to turn the guest account into
 * a registered one, plus a popup for a password reminder or a nickname. LoadRes must run first: it
 * finds the shared scene components, loads the textures, computes every screen rectangle and then
 * turns drawing on. UpdateSub handles taps and DrawGUI draws each GUI pass. Taps start coroutines
 * through SendMessage, which chain CircleLoginCheck, JoinCheck, OnRegisterCheck and JoinCheckMove,
 * waiting on flags held by guest2join_controller and game_info. isKeyBlock stops new taps while a
 * step is running, and slideX, startTime and effectBt carry animation state from input handling
 * into drawing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class guest2join_join : MonoBehaviour
{
	private string							debugMsg = string.Empty;
	private bool								isWaiting;
	private NetAdaptor					net;
	private game_info						gi;
	private play_sound					sfx;
	private play_bgm						bgm;
	private guest2join_controller		con;
	
	/// <summary>
	/// Set true at the end of LoadRes; until then DrawGUI and UpdateSub do nothing.
	/// </summary>
	private bool							isShow;
	private bool							isSlideIn;
	private bool							isSlideOut;
	/// <summary>
	/// Set when a button is pressed and cleared by the flow it started, so UpdateSub ignores taps
	/// meanwhile.
	/// </summary>
	private bool							isKeyBlock;
	
	/// <summary>
	/// slideX is the horizontal offset added to the main panel's drawn rects; slideX_end is its
	/// target: 0 on screen, minus or plus the screen width off screen.
	/// </summary>
	private float							slideX;
	private float							slideX_end;
	/// <summary>
	/// scale places the main panel; scale_sub is screen height divided by 801 and sizes the popup
	/// and the password button.
	/// </summary>
	private float							scale;
	private float							scale_sub;
	
	private Texture2D						btBG;
	
	/// <summary>
	/// Index 0 is the normal image and 1 the pressed one; index 2 of btIconJoin and btCancel is the
	/// shared tap-effect texture.
	/// </summary>
	private Texture2D[]					btIconJoin;
	private Texture2D[]					btCancel;
	private Texture2D[]					btPW;
	
	private Texture2D					btPop;
	private Texture2D[]					btPopOk;
	private Texture2D[]					btPopCancel;
	private Texture2D[]					btPopPW;
	
	
	private Rect							rcBG;
	
	private Rect							rcIconJoin;
	private Rect							rcCancel;
	private Rect							rcPW;
	
	private Rect							rcPopOk;
	private Rect							rcPopCancel;
	private Rect							rcPopJoinOk;
	private Rect							rcPop;
	private Rect							rcPopPW;
	private Rect							rcPopPWCancel;
	
	/// <summary>
	/// Button ids kept in activeBt and effectBt.
	/// </summary>
	public static int					ACTIVE_NONE = -1;
	public static int					ACTIVE_CANCEL = 1;
	public static int					ACTIVE_PW = 2;
	
	public static int					ACTIVE_POPOK = 3;
	public static int					ACTIVE_POPCANCEL = 4;
	public static int					ACTIVE_POPJOINOK = 5;
	public static int					ACTIVE_POPPW = 6;
	public static int					ACTIVE_POPPWCANCEL = 7;
	/// <summary>
	/// No initializer, so ACTIVE_JOIN is 0, which is distinct from every other id.
	/// </summary>
	public static int					ACTIVE_JOIN;
	
	private GUIStyle						nameSt;
	/// <summary>
	/// activeBt picks the pressed image until mouse-up or the effect ends; effectBt names the
	/// button whose expanding effect is playing, timed from effectStartTime.
	/// </summary>
	private int								activeBt = ACTIVE_NONE;
	private int								effectBt = ACTIVE_NONE;
	private float							effectStartTime;
	/// <summary>
	/// Shared by the panel slide and the popup slide, so starting one restarts the clock of the
	/// other.
	/// </summary>
	private float							startTime;
	
	private bool							pop_isSlideIn;
	private bool							pop_isSlideOut;
	/// <summary>
	/// While true, taps go only to popup buttons and DrawGUI calls DrawPop.
	/// </summary>
	private bool							isPop;
	private float							pop_slideX;
	/// <summary>
	/// When true the popup shows the nickname field; otherwise it shows the rename prompt with Ok
	/// and Cancel.
	/// </summary>
	private bool							isNewNickname;
	
	/// <summary>
	/// Picks the long-name message instead of the rename prompt in DrawPop.
	/// </summary>
	private bool							isLongNickname;
	
	/// <summary>
	/// Puts the popup in password-reminder mode; only then are the reminder buttons hit-tested.
	/// </summary>
	private bool							isPW;
	
	private GUISkin						scrollSkin;
	
	private GUIStyle						stTextField;
	private iPhoneKeyboard				emailKeyboard;
	
	public	void				Start			()
	{
	}
	
	/// <summary>
	/// Must be called before any other method, since it fills gi, sfx, bgm, net and con.
	/// </summary>
	public	void	LoadRes			(AssetBundle		ab)
	{
		// Scene objects are found by name; if one is absent, GetComponent on the null result
		// throws here.
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm) GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		con = (guest2join_controller) GetComponent(typeof(guest2join_controller));

		font_list				fl = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		nameSt = new GUIStyle();
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(1, 1, 1);
		// Screens taller than 320 pixels get the larger font.
		nameSt.font = gi.height > 320 ? fl.han19 : fl.han12;
		
		scale = gi.GetScale();
		
		scrollSkin = (GUISkin) Resources.Load("blank_skin", typeof(GUISkin));
		
		btBG = (Texture2D) ab.Load("Login_join_back", typeof(Texture2D));
		btIconJoin = new Texture2D[3];
		btIconJoin[0] = (Texture2D) ab.Load("Login_Btn_Join_no", typeof(Texture2D));
		btIconJoin[1] = (Texture2D) ab.Load("Login_Btn_Join_pr", typeof(Texture2D));
		btIconJoin[2] = (Texture2D) Resources.Load("gui/button_effect", typeof(Texture2D));
		
		btCancel = new Texture2D[3];
		btCancel[0] = (Texture2D) ab.Load("Login_Btn_Cancel01_En_no", typeof(Texture2D));
		btCancel[1] = (Texture2D) ab.Load("Login_Btn_Cancel01_En_pr", typeof(Texture2D));
		btCancel[2] = (Texture2D) Resources.Load("gui/button_effect", typeof(Texture2D));

		btPop = (Texture2D) Resources.Load("gui/Popup_Bg_Ingame", typeof(Texture2D));
		btPopOk = new Texture2D[2];
		btPopOk[0] = (Texture2D) Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
		btPopOk[1] = (Texture2D) Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
		
		btPopCancel = new Texture2D[2];
		btPopCancel[0] = (Texture2D) Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
		btPopCancel[1] = (Texture2D) Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
	
		btPW = new Texture2D[2];
		btPW[0] = (Texture2D) Resources.Load("gui/Btn_password_no", typeof(Texture2D));
		btPW[1] = (Texture2D) Resources.Load("gui/Btn_password_pr", typeof(Texture2D));
	
		btPopPW = new Texture2D[2];
		btPopPW[0] = (Texture2D) Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
		btPopPW[1] = (Texture2D) Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
		
		// Example: a 640-pixel-high screen gives 640/801, about 0.80.
		scale_sub = (float)gi.height/801f;
		
		// Background is centred: with width 960, texture width 800 and scale 1, x is (960-800)/2 =
		// 80.
		rcBG = new Rect((gi.width-(btBG.width*scale))/2, (gi.height-(btBG.height*scale))/2, btBG.width*scale, btBG.height*scale);
		// Buttons are placed at fractions of the background rect; rcPW is sized with scale_sub,
		// not scale.
		rcIconJoin = new Rect(rcBG.x+(rcBG.width*0.67f), rcBG.y+(rcBG.height*0.38f), btIconJoin[0].width*scale, btIconJoin[0].height*scale);
		rcCancel = new Rect(rcBG.x+rcBG.width/2-(btCancel[0].width*scale*0.5f), rcBG.y+(rcBG.height*0.7f), btCancel[0].width*scale, btCancel[0].height*scale);
		rcPW = new Rect(rcBG.x+rcBG.width/2-(btPW[0].width*scale_sub*0.5f), rcBG.y+(rcBG.height*0.87f), btPW[0].width*scale_sub, btPW[0].height*scale_sub);

		// Popup is the texture scaled 2.5 times wide and 2 times high by scale_sub, centred on
		// screen.
		rcPop = new Rect((gi.width-(btPop.width*scale_sub*2.5f))/2, (gi.height-(btPop.height*scale_sub*2f))/2, btPop.width*scale_sub*2.5f, btPop.height*scale_sub*2);
		// Ok sits left and Cancel right of the popup centre, each 3% of popup width from it;
		// rcPopJoinOk and rcPopPWCancel are centred at the same height and used when only one
		// button shows.
		rcPopOk = new Rect(rcPop.x+rcPop.width/2-(btPopOk[0].width*scale_sub)-rcPop.width*0.03f, rcPop.y+(rcPop.height*0.75f), btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);
		rcPopCancel = new Rect(rcPop.x+rcPop.width/2+rcPop.width*0.03f, rcPop.y+(rcPop.height*0.75f), btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);
		rcPopJoinOk = new Rect(rcPop.x+rcPop.width/2-(btPopOk[0].width*scale_sub*0.5f), rcPop.y+(rcPop.height*0.75f), btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);
		rcPopPW = new Rect(rcPop.x+rcPop.width*0.73f, rcPop.y+(rcPop.height*0.23f), btPopPW[0].width*scale_sub*0.58f, btPopPW[0].height*scale_sub);
		rcPopPWCancel = new Rect(rcPop.x+rcPop.width/2-(btPopOk[0].width*scale_sub*0.5f), rcPop.y+(rcPop.height*0.75f), btPopOk[0].width*scale_sub, btPopOk[0].height*scale_sub);
		
		stTextField = new GUIStyle();
		stTextField.alignment = TextAnchor.MiddleLeft;
		stTextField.font = nameSt.font;
		stTextField.normal.textColor = new Color((float)1, (float)1, (float)1);
		
		// Credentials start empty because DrawGUI reads and writes these fields directly every
		// frame.
		gi.curUser.email = string.Empty;
		gi.curUser.passwd = string.Empty;
		
		isPW = false;
		
		isShow = true;
	}
	
	/// <summary>
	/// Starts the panel one screen width to the right and slides it to 0; taps are unblocked.
	/// </summary>
	public	void	OnJoinSlide			()
	{
		slideX = gi.width;
		slideX_end = 0;
		
		isSlideIn = true;
		isSlideOut = false;
		
		isKeyBlock = false;
		
		startTime = Time.time;
	}
	
	/// <summary>
	/// DrawGUI moves the panel to minus the screen width; UpdateSub ignores taps while isSlideOut
	/// is true.
	/// </summary>
	public	void	OutJoinSlideLeft	()
	{
		isSlideOut = true;
		slideX_end = 0 - gi.width;
		
		startTime = Time.time;
		
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
	public	void	OutJoinSlideRight	()
	{
		isSlideOut = true;
		slideX_end = gi.width;
		
		startTime = Time.time;
		
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
	/// <summary>
	/// The argument becomes isPop, and the popup slide restarts from 0.
	/// </summary>
	public	void	IsPopOpen			(bool	popup)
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
	/// isPop is cleared at once, so UpdateSub stops routing taps to the popup and DrawGUI stops
	/// calling DrawPop.
	/// </summary>
	public	void	IsPopClose			()
	{
		isPop = false;
		isKeyBlock = false;
		pop_isSlideOut = true;
		startTime = Time.time;
		
		sfx.Play(play_sound.SFX_SLIDE_02);
	}
	
	/// <summary>
	/// Checks the typed fields locally, then sends a login request and polls con.isCircleRecv every
	/// frame until the controller reports a reply.
	/// </summary>
	public	IEnumerator		CircleLoginCheck	()
	{
		if (string.IsNullOrEmpty(gi.curUser.email) || gi.curUser.email.Length < 1)
		{
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_INVALID_USER_ID));
			isKeyBlock = false;
			yield break;
		}
		else if (string.IsNullOrEmpty(gi.curUser.passwd) || gi.curUser.passwd.Length < 1 || gi.curUser.passwd.Length > 18)
		{
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_VERIFY_PASSWD));
			isKeyBlock = false;
			yield break;
		}
		
		SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_LOGIN);
		// Cleared before the request so the loop below waits for this request's reply rather than
		// an earlier one.
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_USER_LOGIN(gi.curUser.email, gi.curUser.passwd, "0", "0");
		while (!con.isCircleRecv)
			yield return null;
		
		// JoinCheck then reads con.circleRetcode.
		SendMessage("JoinCheck");
	}
	
	/// <summary>
	/// Converts the guest with the typed e-mail, then loads the main or creation scene. When
	/// offline it tells the user and fades back to login.
	/// </summary>
	public	IEnumerator	JoinCheckMove		()
	{
		if (gi.isOnline == false)
		{
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_GUEST_LOGOUT));
			while (!gi.isInputAvail)	yield return	null;
			
			SendMessage("StartFadeOut", "login");
			yield break;
		}
		
		
		isNewNickname = false;
		
		// Waits for the network coroutine to finish, then reads net.errCode.
		yield return net.StartCoroutine_Auto(net.ConvertUser((byte)1, gi.curUser.email, "111111", gi.curUser.nation, null));
		if (net.errCode != 0)
		{
			// These two codes show a choice dialog; choice 1 opens the store URL and stays here,
			// while any other choice falls through to the fade-out to login.
			if (net.errCode == 130220101 || net.errCode == 130121001)
			{
				gi.dlgNotify.HideDlgNotify();
				gi.dlgChoice.ShowDlgChoice("NOTICE", gi.GetText(gi.TXT_NOTICE_NEW_CLIENT));
				while (!gi.isInputAvail)	yield return	null;
				if (gi.dlgChoiceNum == 1)
				{
					Application.OpenURL(gi.GetStoreURL()); isKeyBlock = false;
					yield break;
				}
				
			}
			else
			{
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
				while (!gi.isInputAvail)	yield return	null;
			}
			SendMessage("StartFadeOut", "login");
			yield break;
		}
		
		// guestID is cleared only after the conversion succeeded.
		gi.curUser.guestID = string.Empty;

		// Item list loading and saving happen only when a character slot is filled.
		if (gi.IsExistCharOnSlots())
		{
			yield return net.StartCoroutine_Auto(net.LoadItemList());
			
			gi.SaveGameInfo();
		}

		isKeyBlock = false;
		SendMessage("OutJoinSlideLeft");
		
		// Scene depends on whether a slot holds a character: "main" if so, "creative" otherwise.
		if (gi.IsExistCharOnSlots())
		{
			SendMessage("UnloadResources");
			Application.LoadLevel("main");
		}
		else
			Application.LoadLevel("creative");
	}
	
	/// <summary>
	/// A return code of 0 continues to OnRegisterCheck; each known negative code shows its own
	/// error text, and every other code shows the generic one. Each failure branch clears
	/// isKeyBlock.
	/// </summary>
	public	void	JoinCheck			()
	{
		if (con.circleRetcode == 0)
		{
			SendMessage("OnRegisterCheck");
		}
		else
		{
			int	thisRetCode = con.circleRetcode;

			
			if (thisRetCode == -1 || thisRetCode == -2)	// 서버에러
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000006));
			}
			else if (thisRetCode == -11)	// 잘못된 계정정보
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000003));
			}
			else if (thisRetCode == -12)	// 패스워드틀림
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000004));
			}
			else if (thisRetCode == -13)	// 로그인실패
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000007));
			}
			else if (thisRetCode == -20)	// 디비오류
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000008));
			}
			else if (thisRetCode == -21)	// 미가입회원
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000009));
			}
			else						// 그외 시스템에러
			{
				isKeyBlock = false;
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130121035));
			}
			
		}
	}

	public	IEnumerator	OnRegisterCheck		()
	{
		bool				isExistID = false;
		
		if (isExistID == false)
		{
			SendMessage("JoinCheckMove");
		}
		else
		{
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_EMAIL_ALREADY_USED));
			while (!gi.isInputAvail)	yield return	null;
			isKeyBlock = false;
		}
	}
	
	public	string	setString			(string	str)
	{
		return	str;
	}
	
	/// <summary>
	/// Asks for a country; choice 0 closes the popup, and any other choice registers the user with
	/// the current fields.
	/// </summary>
	public	IEnumerator	PopJoinNickname	()
	{
		isNewNickname = false;
		
		SendMessage("ShowDlgCountry");
		
		while (!gi.isInputAvail)	yield return	null;
		
		if (gi.dlgChoiceNum == 0)
		{
			isKeyBlock = false;
			IsPopClose();			
			yield break;
		}
		
		// On a registration error the popup is closed before the error text is shown; on success
		// conversion continues in JoinCheckMove.
		yield return net.StartCoroutine_Auto(net.RegisterUser((byte)gi.curUser.idType, gi.curUser.nation, gi.curUser.email, gi.curUser.passwd, gi.curUser.name));
		if (net.errCode != 0)
		{
			isKeyBlock = false;
			IsPopClose();
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			yield break;
		}
		
		SendMessage("JoinCheckMove");
	}
	
	/// <summary>
	/// Uses the same request-and-poll pattern as CircleLoginCheck, but for the password reminder.
	/// </summary>
	public	IEnumerator	PopPWChack			()
	{
		SendMessage("SetCircleState", guest2join_controller.CIRCLE_STATE_PW);
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_FORGET_PUT(gi.curUser.email, "");
		while (!con.isCircleRecv)
			yield return null;

		// Taps are unblocked as soon as any reply arrives, whatever the result.
		isKeyBlock = false;
		
		int	thisRetCode = con.circleRetcode;
		
		if (thisRetCode == -1 || thisRetCode == -2)	// 서버에러
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(100000006));
		}
		else if (thisRetCode == -3)	// 잘못된 메일계정정보
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CIRCLE_EMAIL_ZERO));
		}
		else if (thisRetCode == 10)	// 성공
		{
			isPW = false;
			gi.curUser.passwd = string.Empty;
			IsPopClose();
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CIRCLE_PW_SEND));
		}
		else if (thisRetCode == -20)	// 잘못된 메일계정정보
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CIRCLE_EMAIL_NOEMAIL));
		}
		else						// 그외 시스템에러
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(130121035));
		}
	}
	
	/// <summary>
	/// Handles at most one tap per call and ignores input while hidden, sliding out, blocked or
	/// while gi.isInputAvail is false.
	/// </summary>
	public		IEnumerator		UpdateSub	()
	{
		if (isShow == false || isSlideOut == true || isKeyBlock == true || gi.isInputAvail == false)
			yield break;
		
		// Hit tests use the stored rects without slideX, so taps match the panel's resting
		// position.
		Vector3					mp = (Vector3)gi.GetMousePos();
		
		if (Input.GetMouseButtonDown(0))
		{
			if (rcIconJoin.Contains(mp) && gi.isInputAvail == true && isPop == false)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_JOIN;
				effectBt = ACTIVE_JOIN;
				effectStartTime = Time.time;
				
				sfx.Play(play_sound.SFX_TOUCH);
				
				// When IsCircleDom is false, the account-service login check is skipped and
				// conversion runs directly.
				if (gi.IsCircleDom() == false)
					SendMessage("JoinCheckMove");
				else
					SendMessage("CircleLoginCheck");
			}
			else if (rcCancel.Contains(mp) && isPop == false)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_CANCEL;
				effectBt = ACTIVE_CANCEL;
				effectStartTime = Time.time;
				
				sfx.Play(play_sound.SFX_TOUCH);
				// Cancel reloads saved game info and resets the user to idType 3 with empty
				// credentials before sliding back to the login panel.
				gi.LoadGameInfo();
				gi.curUser.idType = 3;
				gi.curUser.email = string.Empty;
				gi.curUser.passwd = string.Empty;
				
				// The 0.1 s wait lets most of the 0.125 s tap effect play before the panel moves.
				yield return	new WaitForSeconds(0.1f);
				SendMessage("OutJoinSlideRight");
				
				yield return	new WaitForSeconds(0.2f);
				SendMessage("OnLoginSlide");

				SendMessage("SetState", guest2join_controller.ACTIVE_LOGIN_ACCOUNT);
			}
			else if (rcPW.Contains(mp) && isPop == false)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_PW;
				effectBt = ACTIVE_PW;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				// Set before the popup opens so DrawPop draws the reminder layout on its first
				// frame.
				isPW = true;
				
				yield return	new WaitForSeconds(0.2f);
				SendMessage("IsPopOpen", true);
			}
			else if (rcPopOk.Contains(mp) && isPop == true && isNewNickname == false && isPW == false)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_POPOK;
				effectBt = ACTIVE_POPOK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return	new WaitForSeconds(0.2f);
				
				SendMessage("PopJoinNickname");
			}
			else if (rcPopCancel.Contains(mp) && isPop == true && isNewNickname == false && isPW == false)
			{
				activeBt = ACTIVE_POPCANCEL;
				effectBt = ACTIVE_POPCANCEL;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return	new WaitForSeconds(0.2f);
				
				isNewNickname = true;
			}
			else if (rcPopJoinOk.Contains(mp) && isPop == true && isNewNickname == true && isPW == false)
			{
				isKeyBlock = true;
				activeBt = ACTIVE_POPJOINOK;
				effectBt = ACTIVE_POPJOINOK;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return	new WaitForSeconds(0.2f);
				
				SendMessage("PopJoinNickname");
			}
			else if (rcPopPW.Contains(mp) && isPop == true && isPW == true)
			{
				activeBt = ACTIVE_POPPW;
				effectBt = ACTIVE_POPPW;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return	new WaitForSeconds(0.2f);
				
				SendMessage("PopPWChack");
			}
			else if (rcPopPWCancel.Contains(mp) && isPop == true && isPW == true)
			{
				activeBt = ACTIVE_POPPWCANCEL;
				effectBt = ACTIVE_POPPWCANCEL;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return	new WaitForSeconds(0.2f);
				
				IsPopClose();
				yield return	new WaitForSeconds(0.3f);
				// Reminder mode is left 0.3 s after the close starts.
				isPW = false;
			}
		}
		else if (Input.GetMouseButtonUp(0))
			activeBt = ACTIVE_NONE;
	}
	
	/// <summary>
	/// Returns early until LoadRes has loaded the background and set isShow.
	/// </summary>
	public	void	DrawGUI			()
	{
		if (isShow == false || gi.curUser == null || !btBG)
			return;
		
		if (isSlideIn)
		{
			// Mathf.Lerp clamps t to 1, so slide-in reaches its target exactly after 1 s and
			// slide-out after 0.5 s. Because slideX is fed back in, the motion starts fast and
			// slows down.
			slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time - startTime)*1);
			if (slideX == (int)slideX_end)
				isSlideIn= false;
		}
		else if (isSlideOut)
		{
			slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time - startTime)*2);
			if (slideX == (int)slideX_end)
				isSlideOut= false;
		}
		else
			slideX = slideX_end;

		float		x = slideX;
		
		GUI.DrawTexture(new Rect(x+rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
		
		GUI.Label(new Rect(x+rcBG.x, rcBG.y+rcBG.height*0.12f, rcBG.width, rcBG.height), gi.GetText(gi.TXT_INPUT_CIRCLEDOM_EMAIL), nameSt);
		
		// Index 1, the pressed image, is used while activeBt names this button.
		int activeJoin = activeBt == ACTIVE_JOIN ? 1 : 0;
		GUI.DrawTexture(new Rect(x+rcIconJoin.x, rcIconJoin.y, rcIconJoin.width, rcIconJoin.height), btIconJoin[activeJoin]);
		
		// nameSt is shared with the popup and persists across frames, so each alignment or colour
		// change is undone afterwards.
		nameSt.alignment = TextAnchor.MiddleLeft;
		
		GUI.Label(new Rect(x+rcBG.x+(rcBG.width*0.18f), rcBG.y+(rcBG.height*0.4f), rcBG.width, gi.height*0.08f), "E-mail", nameSt);
		GUI.Label(new Rect(x+rcBG.x+(rcBG.width*0.18f), rcBG.y+(rcBG.height*0.50f), rcBG.width, gi.height*0.08f), "Password", nameSt);
		
		GUI.skin = scrollSkin;
		GUI.skin.textField.font = nameSt.font;
		GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
		
		if (isPop == false)
		{
			Rect rect = new Rect();
			
			// The field is disabled while gi.isInputAvail is false and re-enabled right after, so
			// the rest of the GUI stays enabled.
			if (gi.isInputAvail == false)
				GUI.enabled = false;
			
			rect = new Rect(x+rcBG.x+(rcBG.width*0.33f), rcBG.y+(rcBG.height*0.40f), rcBG.width*0.34f, gi.height*0.08f);
			
			gi.curUser.email = GUI.TextField(new Rect(x+rcBG.x+(rcBG.width*0.33f), rcBG.y+(rcBG.height*0.40f), rcBG.width*0.34f, gi.height*0.08f), gi.curUser.email);
			
			if (gi.isInputAvail == false)
				GUI.enabled = true;
			
			// While the on-screen keyboard is visible the password text is drawn fully
			// transparent.
			Color oldColor = GUI.contentColor; 
			if (iPhoneKeyboard.visible == true)
				GUI.contentColor = new Color(0, 0, 0, 0); 
			
			if (gi.isInputAvail == false)
				GUI.enabled = false;
			
			// Masked with '*' and limited to 19 characters.
			gi.curUser.passwd = GUI.PasswordField(new Rect(x+rcBG.x+(rcBG.width*0.33f), rcBG.y+(rcBG.height*0.50f), rcBG.width*0.34f, gi.height*0.08f), gi.curUser.passwd, "*"[0], 19);
			if (gi.isInputAvail == false)
				GUI.enabled = true;
			
			if (iPhoneKeyboard.visible == true)
				GUI.contentColor = oldColor;
			
		}
		
		nameSt.alignment = TextAnchor.UpperCenter;
		activeJoin = activeBt == ACTIVE_PW ? 1 : 0;
		GUI.DrawTexture(new Rect(x+rcPW.x, rcPW.y, rcPW.width, rcPW.height), btPW[activeJoin]);
		
		activeJoin = activeBt == ACTIVE_CANCEL ? 1 : 0;
		GUI.DrawTexture(new Rect(x+rcCancel.x, rcCancel.y, rcCancel.width, rcCancel.height), btCancel[activeJoin]);
		
		// The effect grows from 1 to 2 times and fades from 1 to 0 over 0.125 s; at 0.0625 s scale
		// is 1.5 and alpha 0.5. It is offset by half the growth to stay centred, and it ends when
		// clamping makes scale exactly 2.
		if (effectBt == ACTIVE_JOIN)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcIconJoin.x-((rcIconJoin.width*scale)-rcIconJoin.width)/2, rcIconJoin.y-((rcIconJoin.height*scale)-rcIconJoin.height)/2, rcIconJoin.width*scale, rcIconJoin.height*scale), btIconJoin[2]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_PW)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			// btCancel[2] is the same effect texture as btIconJoin[2].
			GUI.DrawTexture(new Rect(rcPW.x-((rcPW.width*scale)-rcPW.width)/2, rcPW.y-((rcPW.height*scale)-rcPW.height)/2, rcPW.width*scale, rcPW.height*scale), btCancel[2]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{	
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_CANCEL)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcCancel.x-((rcCancel.width*scale)-rcCancel.width)/2, rcCancel.y-((rcCancel.height*scale)-rcCancel.height)/2, rcCancel.width*scale, rcCancel.height*scale), btCancel[2]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		
		// The popup is drawn last so it lies over the panel.
		if (isPop == true)
			DrawPop();
	}
	
	/// <summary>
	/// Popup slide only moves pop_slideX and flips its flags; the background is always drawn at
	/// full rcPop height.
	/// </summary>
	public	void	DrawPop			()
	{
		if (pop_isSlideIn == true)
		{
			pop_slideX = Mathf.Lerp(pop_slideX, rcPop.height, (Time.time - startTime)*2);
			if (pop_slideX == rcPop.height)
			{
				pop_isSlideIn = false;
				startTime = Time.time;
			}
		}
		else if (pop_isSlideOut == true)
		{
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time - startTime)*3);
			if (pop_slideX == 0)
			{
				pop_isSlideOut = false;
				isPop = false;
			}
		}
		
		
		
		float		w = rcPop.height;
		// With w equal to rcPop.height, h is always 0.
		float		h = (rcPop.height/2)-(w/2);

		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y+h, rcPop.width, w), btPop);
		
		
		if (isPW == true)
		{
			nameSt.alignment = TextAnchor.UpperLeft;
			nameSt.normal.textColor = new Color(0.2f, 0.2f, 0.2f);
			GUI.Label(new Rect(rcPop.x+(rcPop.width*0.08f), rcPop.y+(rcPop.height*0.3f), rcPop.width, gi.height*0.08f), "E-mail", nameSt);

			nameSt.alignment = TextAnchor.UpperLeft;
			nameSt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
			Rect		rect;
			
			if (gi.isInputAvail == false)
				GUI.enabled = false;
			
			rect = new Rect(rcPop.x+(rcPop.width*0.28f), rcPop.y+(rcPop.height*0.25f), rcPop.width*0.45f, rcPop.height*0.15f);
			
			// Writes the same gi.curUser.email as the main panel, which PopPWChack sends.
			gi.curUser.email = GUI.TextField(rect, gi.curUser.email);
			
			if (gi.isInputAvail == false)
				GUI.enabled = true;
			
			string		temp = gi.GetText(gi.TXT_CIRCLE_PW_EXPLAN);
			
			
			GUI.Label(new Rect(rcPop.x+(rcPop.width*0.1f), rcPop.y+(rcPop.height*0.5f)+h, rcPop.width-(rcPop.width*0.2f), w), temp, nameSt);
			
			nameSt.normal.textColor = new Color(1f, 1f, 1f);
			nameSt.alignment = TextAnchor.UpperCenter;
			GUI.DrawTexture(new Rect(rcPopPW.x, rcPop.y+(rcPop.height*0.25f), rcPopPW.width, rcPop.height*0.15f), btPopPW[0]);
			
			GUI.DrawTexture(new Rect(rcPopPWCancel.x, rcPopPWCancel.y, rcPopPWCancel.width, rcPopPWCancel.height), btPopCancel[0]);
		}
		else if (isNewNickname == false)
		{


			nameSt.alignment = TextAnchor.UpperLeft;
			nameSt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
			
			string		temp;
			
			if (isLongNickname == false)
			{
				// Rename prompt is built from two localized parts around con.circleNickname.
				temp = gi.GetText(gi.TXT_CIRCLE_JOIN_RENAME_0) + con.circleNickname + gi.GetText(gi.TXT_CIRCLE_JOIN_RENAME_1);
				GUI.Label(new Rect(rcPop.x+(rcPop.width*0.2f), rcPop.y+(rcPop.height*0.3f)+h, rcPop.width-(rcPop.width*0.4f), w), temp, nameSt);
			}
			else
			{
				GUI.Label(new Rect(rcPop.x+(rcPop.width*0.2f), rcPop.y+(rcPop.height*0.3f)+h, rcPop.width-(rcPop.width*0.4f), w), gi.GetText(gi.TXT_CIRCLE_JOIN_LONGNAME), nameSt);
			}
			

			
			
			nameSt.normal.textColor = new Color(1f, 1f, 1f);
			nameSt.alignment = TextAnchor.UpperCenter;
			GUI.DrawTexture(new Rect(rcPopOk.x, rcPopOk.y, rcPopOk.width, rcPopOk.height), btPopOk[0]);
			
			GUI.DrawTexture(new Rect(rcPopCancel.x, rcPopCancel.y, rcPopCancel.width, rcPopCancel.height), btPopCancel[0]);
		}
		else
		{
			nameSt.alignment = TextAnchor.UpperLeft;
			nameSt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
			GUI.Label(new Rect(rcPop.x+(rcPop.width*0.1f), rcPop.y+(rcPop.height*0.2f), rcPop.width-(rcPop.width*0.2f), w), gi.GetText(gi.TXT_PLEASE_INPUT_NICKNAME), nameSt);

			
			nameSt.alignment = TextAnchor.UpperLeft;
			nameSt.normal.textColor = new Color(0.7f, 0.4f, 0.4f);
			GUI.Label(new Rect(rcPop.x+(rcPop.width*0.07f), rcPop.y+(rcPop.height*0.53f), rcPop.width, w), "Nickname:", nameSt);
			
			



			GUI.skin = scrollSkin;
			GUI.skin.textField.font = nameSt.font;
			GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
			
			if (gi.isInputAvail == false)
				GUI.enabled = false;
			
			// gi.curUser.name is what PopJoinNickname passes to RegisterUser.
			gi.curUser.name = GUI.TextField(new Rect(rcPop.x+(rcPop.width*0.4f), rcPop.y+(rcPop.height*0.45f), rcPop.width*0.5f, rcPop.height*0.2f), gi.curUser.name);
			
			if (gi.isInputAvail == false)
				GUI.enabled = true;
			
			nameSt.normal.textColor = new Color(1f, 1f, 1f);
			nameSt.alignment = TextAnchor.UpperCenter;
			GUI.DrawTexture(new Rect(rcPopJoinOk.x, rcPopJoinOk.y, rcPopJoinOk.width, rcPopJoinOk.height), btPopOk[0]);
		}
		
		// Popup effects use the same 0.125 s timing as the main panel, but draw the pressed
		// texture at index 1 as the expanding image.
		if (effectBt == ACTIVE_POPOK)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcPopOk.x-((rcPopOk.width*scale)-rcPopOk.width)/2, rcPopOk.y-((rcPopOk.height*scale)-rcPopOk.height)/2, rcPopOk.width*scale, rcPopOk.height*scale), btPopOk[1]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_POPCANCEL)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcPopCancel.x-((rcPopCancel.width*scale)-rcPopCancel.width)/2, rcPopCancel.y-((rcPopCancel.height*scale)-rcPopCancel.height)/2, rcPopCancel.width*scale, rcPopCancel.height*scale), btPopCancel[1]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_POPJOINOK)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcPopJoinOk.x-((rcPopJoinOk.width*scale)-rcPopJoinOk.width)/2, rcPopJoinOk.y-((rcPopJoinOk.height*scale)-rcPopJoinOk.height)/2, rcPopJoinOk.width*scale, rcPopJoinOk.height*scale), btPopOk[1]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_POPPW)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcPopPW.x-((rcPopPW.width*scale)-rcPopPW.width)/2, rcPopPW.y-((rcPopPW.height*scale)-rcPopPW.height)/2, rcPopPW.width*scale, rcPopPW.height*scale), btPopPW[1]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if (effectBt == ACTIVE_POPPWCANCEL)
		{
			float	scale = Mathf.Lerp(1f, 2f, (Time.time - effectStartTime)*8);
			float	alpha = Mathf.Lerp(1f, 0, (Time.time - effectStartTime)*8);
			
			Color	c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			
			GUI.DrawTexture(new Rect(rcPopPWCancel.x-((rcPopPWCancel.width*scale)-rcPopPWCancel.width)/2, rcPopPWCancel.y-((rcPopPWCancel.height*scale)-rcPopPWCancel.height)/2, rcPopPWCancel.width*scale, rcPopPWCancel.height*scale), btPopCancel[1]);
			
			c = GUI.color;
			c.a = 1;
			GUI.color = c;
			
			if (scale == 2)
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
	}
	
	public	void	Main				()
	{
	}
}
