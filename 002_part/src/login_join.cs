/*
 * Drives the account-login panel of the login screen, where an e-mail and password are entered to
 * log in, a new account is registered, or a password reset is requested. LoadRes must run first:
 * it finds the shared scene objects, loads the textures and lays out every button rectangle. The
 * owner then calls UpdateSub for taps and DrawGUI each GUI pass. A tap sets isKeyBlock and starts
 * a chain of SendMessage calls and coroutines (check, register or log in, then load a scene).
 * Every failure path clears isKeyBlock so taps work again. One popup serves three modes, chosen by
 * isPW and isNewNickname.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class login_join : MonoBehaviour
{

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

	string debugMsg = string.Empty;
	
	bool isWaiting;
	NetAdaptor net;
	game_info gi;
	play_sound sfx;
	play_bgm bgm;
	login_controller con;
	
	bool isShow;
	bool isSlideIn;
	bool isSlideOut;
	/// <summary>
	/// Has no initializer, so it is 0, which still differs from every other button id above.
	/// </summary>
	public static int ACTIVE_JOIN;	
	/// <summary>
	/// Set when a button starts an action, so UpdateSub ignores taps until the action finishes or
	/// fails and clears it again.
	/// </summary>
	bool isKeyBlock;
	/// <summary>
	/// Horizontal offset added to the panel's x positions; it is animated from its current value
	/// toward slideX_end.
	/// </summary>
	float slideX;
	float slideX_end;
	GUIStyle nameSt;

	/// <summary>
	/// Layout scale from game_info, used for the panel and its main buttons; popup parts use
	/// scale_sub instead.
	/// </summary>
	float scale;
	float scale_sub;
	
	Texture2D btBG;
	Texture2D[] btIconJoin;
	Texture2D[] btCancel;
	Texture2D[] btPW;
	
	Texture2D btPop;
	Texture2D[] btPopOk;
	Texture2D[] btPopCancel;
	Texture2D[] btPopPW;

	Rect rcBG;
	Rect rcIconJoin;
	Rect rcCancel;
	Rect rcPW;
	Rect rcPopOk;
	Rect rcPopCancel;
	Rect rcPopJoinOk;

	Rect rcPop;
	Rect rcPopPW;
	Rect rcPopPWCancel;
	/// <summary>
	/// activeBt picks the pressed texture and is cleared on mouse-up; effectBt picks which button
	/// plays the expanding flash, with effectStartTime as its clock.
	/// </summary>
	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;
	float effectStartTime;
	
	/// <summary>
	/// Shared by the panel slide and the popup slide, so opening or closing the popup restarts the
	/// clock that a running panel slide also reads.
	/// </summary>
	float startTime;
	bool pop_isSlideIn;
	bool pop_isSlideOut;
	/// <summary>
	/// True while the popup is shown; while it is true the main text fields are not drawn and the
	/// main buttons ignore taps.
	/// </summary>
	bool isPop;
	float pop_slideX;
	
	/// <summary>
	/// isNewNickname switches the popup to nickname entry. isLongNickname picks the too-long-name
	/// message instead of the rename offer.
	/// </summary>
	bool isNewNickname;
	bool isLongNickname;
	
	/// <summary>
	/// True while the popup is in password-reset mode; this takes precedence over both nickname
	/// modes in DrawPop and UpdateSub.
	/// </summary>
	bool isPW;

	GUISkin scrollSkin;
	GUIStyle stTextField;
	iPhoneKeyboard emailKeyboard;
	
	public void Start ()
	{

	}
	
	/// <summary>
	/// Must run before DrawGUI or UpdateSub, because both read gi, sfx, con and the rectangles set
	/// here. It ends by setting isShow, which is what lets the panel draw.
	/// </summary>
	public void LoadRes (AssetBundle ab)
	{
		gi= (game_info)((GameObject.Find("GameInfo").GetComponent(typeof(game_info))));
		sfx= (play_sound)((GameObject.Find("SFX").GetComponent(typeof(play_sound))));
		bgm= (play_bgm)((GameObject.Find("BGM").GetComponent(typeof(play_bgm))));
		net= (NetAdaptor)((GameObject.Find("Network").GetComponent(typeof(NetAdaptor))));
		
		con= (login_controller)((GetComponent(typeof(login_controller))));
	
		font_list fl= (font_list)((GameObject.Find("GameInfo").GetComponent(typeof(font_list))));
		scale= gi.GetScale();
		
		scrollSkin= (GUISkin)(Resources.Load("blank_skin",typeof(GUISkin)));
		
		nameSt=new GUIStyle();
		nameSt.wordWrap=true;
		nameSt.alignment= TextAnchor.UpperCenter;
		nameSt.normal.textColor=new Color(1,1,1);
		// Screens taller than 320 pixels get the larger font; the text-field style copies this
		// choice below.
		nameSt.font= ((gi.height>320)?fl.han19:fl.han12);
		
		btBG=(Texture2D)(ab.Load("Login_join_back", typeof(Texture2D)));

		// Button arrays hold the normal texture at index 0, the pressed texture at 1 and, where
		// present, the shared flash texture at 2.
		btIconJoin=new Texture2D[3];
		btIconJoin[0]=(Texture2D)ab.Load("Login_Btn_Join_no",typeof(Texture2D));
		btIconJoin[1]=(Texture2D)ab.Load("Login_Btn_Join_pr",typeof(Texture2D));
		btIconJoin[2]=(Texture2D)Resources.Load("gui/button_effect",typeof(Texture2D));
		
		
		btCancel=new Texture2D[3]; 
		btCancel[0]=(Texture2D)ab.Load("Login_Btn_Cancel01_En_no",typeof(Texture2D));
		btCancel[1]=(Texture2D)ab.Load("Login_Btn_Cancel01_En_pr",typeof(Texture2D));
		btCancel[2]=(Texture2D)Resources.Load("gui/button_effect",typeof(Texture2D));

		btPop=(Texture2D)(Resources.Load("gui/Popup_Bg_Ingame",typeof(Texture2D)));
		
		btPopOk=new Texture2D[2];		
		btPopOk[0]=(Texture2D)(Resources.Load("gui/Btn_Ok_no",typeof(Texture2D)));
		btPopOk[1]=(Texture2D)(Resources.Load("gui/Btn_Ok_pr",typeof(Texture2D)));

		btPopCancel=new Texture2D[2];		
		btPopCancel[0]=(Texture2D)(Resources.Load("gui/Btn_Cancel_no",typeof(Texture2D)));
		btPopCancel[1]=(Texture2D)(Resources.Load("gui/Btn_Cancel_no",typeof(Texture2D)));
	
		btPW=new Texture2D[2];		
		btPW[0]=(Texture2D)(Resources.Load("gui/Btn_password_no",typeof(Texture2D)));
		btPW[1]=(Texture2D)(Resources.Load("gui/Btn_password_pr",typeof(Texture2D)));
		
		btPopPW=new Texture2D[2];		
		btPopPW[0]=(Texture2D)(Resources.Load("gui/Btn_Ok_no",typeof(Texture2D)));
		btPopPW[1]=(Texture2D)(Resources.Load("gui/Btn_Ok_pr",typeof(Texture2D)));
				
		// Height-only scale against an 801-pixel reference; for example, a 640-pixel-high screen
		// gives 640/801 ≈ 0.80.
		scale_sub=UnityBuiltins.parseFloat(gi.height)/801.0f;
		
		// The background is centred: x = (screen width − scaled width) / 2, and likewise for y.
		rcBG=new Rect((gi.width-btBG.width*scale)/2,(gi.height-btBG.height*scale)/2,btBG.width*scale,btBG.height*scale);
		// The join button sits at 67% across and 38% down the background. The cancel and password
		// buttons below are centred horizontally at 70% and 87% down.
		rcIconJoin=new Rect(rcBG.x+rcBG.width*0.67f,rcBG.y+rcBG.height*0.38f,btIconJoin[0].width*scale,btIconJoin[0].height*scale);
		rcCancel=new Rect(rcBG.x+rcBG.width/2-btCancel[0].width*scale*0.5f, rcBG.y+rcBG.height*0.70f, btCancel[0].width*scale,btCancel[0].height*scale);
		rcPW=new Rect(rcBG.x+rcBG.width/2-btPW[0].width*scale_sub*0.5f, rcBG.y+rcBG.height*0.87f, btPW[0].width*scale_sub,btPW[0].height*scale_sub);
												
		// The popup background is stretched 2.5× wide and 2× high on top of scale_sub, then
		// centred on the screen.
		rcPop=new Rect((gi.width-btPop.width*scale_sub*2.5f)/2, (gi.height-btPop.height*scale_sub*2.0f)/2, btPop.width*scale_sub*2.5f,btPop.height*scale_sub*2.0f);
		// OK sits just left of centre and Cancel just right, with a gap of 3% of the popup width
		// on each side. The single join-OK and password-cancel buttons share one centred slot on
		// the same row.
		rcPopOk=new Rect(rcPop.x+rcPop.width/2-btPopOk[0].width*scale_sub-rcPop.width*0.03f, rcPop.y+rcPop.height*0.75f, btPopOk[0].width*scale_sub,btPopOk[0].height*scale_sub);
		rcPopCancel=new Rect(rcPop.x+rcPop.width/2+rcPop.width*0.03f, rcPop.y+rcPop.height*0.75f, btPopOk[0].width*scale_sub,btPopOk[0].height*scale_sub);
		rcPopJoinOk=new Rect(rcPop.x+rcPop.width/2-btPopOk[0].width*scale_sub*0.5f, rcPop.y+rcPop.height*0.75f, btPopOk[0].width*scale_sub,btPopOk[0].height*scale_sub);
		// The send-reset button sits at 73% across, beside the popup's e-mail field, and is
		// narrowed to 58% of its texture width.
		rcPopPW=new Rect(rcPop.x+rcPop.width*0.73f,rcPop.y+rcPop.height*0.23f,btPopPW[0].width*scale_sub*0.58f,btPopPW[0].height*scale_sub);
		rcPopPWCancel=new Rect(rcPop.x+rcPop.width/2-btPopOk[0].width*scale_sub*0.5f, rcPop.y+rcPop.height*0.75f, btPopOk[0].width*scale_sub,btPopOk[0].height*scale_sub);
		
		stTextField=new GUIStyle();
		stTextField.alignment=TextAnchor.MiddleLeft;
		stTextField.font=nameSt.font;				
		stTextField.normal.textColor=new Color(1,1,1);
		
		isPW=false;
		
		isShow=true;
	}
	
	/// <summary>
	/// Starts the slide-in from the right edge (slideX = screen width) to 0 and unblocks input.
	/// </summary>
	public void OnJoinSlide()
	{
		slideX=gi.width;
		slideX_end=0;
		isSlideIn=true;
		isSlideOut=false;
		isKeyBlock=false;
		startTime=Time.time;
	}
	
	/// <summary>
	/// Slides the panel off to the left by animating toward minus the screen width.
	/// OutJoinSlideRight is the same but slides to the right.
	/// </summary>
	public void OutJoinSlideLeft()
	{
		isSlideOut=true;
		slideX_end=0-gi.width;
		startTime=Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}

	public void OutJoinSlideRight()
	{
		isSlideOut=true;
		slideX_end=gi.width;
		startTime=Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}

	/// <summary>
	/// Opens the popup; the mode it shows comes from isPW and isNewNickname, which the caller must
	/// set first.
	/// </summary>
	public void IsPopOpen(bool popup)
	{
		isPop=popup;
		startTime=Time.time;
		pop_slideX=0;
		pop_isSlideIn=true;
		pop_isSlideOut=false;
		isKeyBlock=false;
		sfx.Play(play_sound.SFX_SLIDE_01);
	}

	/// <summary>
	/// isPop is cleared right away, so DrawGUI stops drawing the popup and the main fields reappear
	/// at once.
	/// </summary>
	public void IsPopClose()
	{
		isPop=false;
		isKeyBlock=false;
		pop_isSlideOut=true;
		startTime=Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);		
	}

	/// <summary>
	/// Local check before the Circle path: the e-mail must be non-empty and the password 1 to 18
	/// characters long. Each rejection shows a notice and unblocks input.
	/// </summary>
	public void CircleLoginCheck()
	{		
		if( System.String.IsNullOrEmpty(gi.curUser.email) || gi.curUser.email.Length < 1 ) 
		{			
			gi.dlgNotify.ShowDlgNotify( gi.GetText( gi.TXT_INVALID_USER_ID ) );
			isKeyBlock=false;
		}
		else if( System.String.IsNullOrEmpty(gi.curUser.passwd) || gi.curUser.passwd.Length < 1 || gi.curUser.passwd.Length > 18 ) 
		{			
			gi.dlgNotify.ShowDlgNotify( gi.GetText( gi.TXT_VERIFY_PASSWD ) );
			isKeyBlock=false;
		}
		else
		{			
			// SendMessage runs synchronously, so SetCircleState finishes before JoinCheck reads
			// con.circleRetcode.
			SendMessage( "SetCircleState" , login_controller.CIRCLE_STATE_LOGIN );			
			SendMessage( "JoinCheck" );			
		}
	}

	/// <summary>
	/// 0 means the Circle step succeeded and the game-server ID check follows. Any other code shows
	/// a matching error notice and unblocks input.
	/// </summary>
	public void JoinCheck()
	{
		if( (int)con.circleRetcode == 0 )
			SendMessage( "OnRegisterCheck" );		
		else
		{
			switch( con.circleRetcode )
			{
				// Both connection failures share one message.
				case -1: //connect error
				case -2: //connect error
					isKeyBlock=false;					
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000006) );
					break;
					
				case -11: // not email format
					isKeyBlock=false;					
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000003) );					
					break;										
					
				case -12: // not password format
					isKeyBlock=false;				
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000004) );					
					break;										
					
				case -13: // not name format
					isKeyBlock=false;					
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000007) );					
					break;										

				case -20: // undefined year format
					isKeyBlock=false;					
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000008) );					
					break;										
					
				case -21: // under 13
					isKeyBlock=false;					
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000009) );					
					break;										
					
				// Any code not listed gets one generic error text.
				default:					
					isKeyBlock=false;				
					gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(130121035) );					
					break;										
			}		
		}
	}
	
	/// <summary>
	/// Asks the server whether this ID already exists. On success, an existing ID goes on to a
	/// normal login, and a new one opens the popup to confirm or choose a nickname. On failure the
	/// player may switch to a new client build, or else play offline.
	/// </summary>
	public IEnumerator OnRegisterCheck()
	{
		yield return net.StartCoroutine( net.CheckUserID( (byte)gi.curUser.idType , gi.curUser.email ) );

		// Read right after the check coroutine completes, since net.param is shared and later
		// calls may overwrite it.
		int isExistID=net.param;

		if( net.errCode!=0 )
		{
			// Both of these codes give the same new-client notice. Choice 1 opens the store page
			// and stops. Any other answer falls through to the offline prompt.
			if( net.errCode == 130220101 )
			{
				gi.dlgNotify.HideDlgNotify();
				gi.dlgChoice.ShowDlgChoice( "NOTICE" , gi.GetText( gi.TXT_NOTICE_NEW_CLIENT ) );				
				while( !gi.isInputAvail )
					yield return null;
		
				// Each wait loop yields one frame at a time until gi.isInputAvail is true again,
				// then reads gi.dlgChoiceNum.
				if( gi.dlgChoiceNum==1 )
				{
					Application.OpenURL( gi.GetStoreURL() );
					isKeyBlock=false;
					yield break;
				}
			}
			else if(net.errCode == 130121001)
			{
				gi.dlgNotify.HideDlgNotify();
				gi.dlgChoice.ShowDlgChoice( "NOTICE" , gi.GetText( gi.TXT_NOTICE_NEW_CLIENT ) );				
				while( !gi.isInputAvail )
					yield return null;
		
				if( gi.dlgChoiceNum==1 )
				{
					Application.OpenURL( gi.GetStoreURL() );
					isKeyBlock=false;
					yield break;
				}
			}
			else
			{
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText((uint)net.errCode) );				
				while( !gi.isInputAvail )
					yield return null;
			}

			// Reached after any error that did not end in the store redirect.
			gi.dlgNotify.HideDlgNotify();	
			gi.thisObj.SendMessage( "ShowDlgChoice" , gi.GetText(gi.TXT_DO_YOU_PLAY_OFFLINE) );				
			while( !gi.isInputAvail )
				yield return null;
			isKeyBlock=false;
			
			// Offline play: load the saved character, equip its selected items, slide the panel
			// out and switch to the "main" scene. The short waits let the slide and the loading
			// icon show.
			if( gi.dlgChoiceNum==1 )
			{
				gi.thisObj.SendMessage("ShowLoadingIcon");
	
	
				yield return gi.StartCoroutine(gi.LoadCurChar());
				gi.curChar.EquipAllBySelected();
				yield return new WaitForSeconds(0.2f);				
				
				SendMessage("OutJoinSlideLeft");
				yield return new WaitForSeconds(0.2f);
				gi.thisObj.SendMessage("HideLoadingIcon");
				
				SendMessage("UnloadResources");
				Application.LoadLevel("main");
			}			
		}
		else
		{
			// A non-zero result means the ID already exists, so the flow skips registration and
			// logs in.
			if( isExistID!=0 )
			{
				SendMessage( "JoinCheckMove" );
			}
			else
			{
				string nickname= con.circleNickname;
				// Names over 12 characters cannot be offered as-is; the name is cleared and the
				// popup shows the long-name message instead of the rename offer.
				if(nickname.ToString().Length>12)
				{
					isLongNickname=true;

					gi.curUser.name=string.Empty;
				}
				else
				{
					isLongNickname=false;
					
					gi.curUser.name=nickname;
				}

				isNewNickname=false;
				// Opens in the rename-confirm mode, because isNewNickname was just cleared.
				SendMessage( "IsPopOpen" , true );
			}
		}
	}

	/// <summary>
	/// Logs in to the game server after its own empty-field checks. Unlike CircleLoginCheck, it
	/// does not apply the 18-character password limit. On success it goes to "main" if a character
	/// slot is filled, otherwise to "creative".
	/// </summary>
	public IEnumerator JoinCheckMove()
	{
		if(System.String.IsNullOrEmpty(gi.curUser.email) || gi.curUser.email.Length < 1) {
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_INVALID_USER_ID));
			isKeyBlock=false;
			yield break;
		}

		if(System.String.IsNullOrEmpty(gi.curUser.passwd) || gi.curUser.passwd.Length < 1) {
			gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_VERIFY_PASSWD));
			isKeyBlock=false;
			yield break;
		}
	
		isNewNickname=false;

		// Waits for the whole login coroutine; net.errCode is valid only after it completes.
		yield return net.StartCoroutine( net.Login( gi.curUser.idType , gi.curUser.email , gi.curUser.passwd ) );
		
		if( net.errCode!=0 )
		{
			if( net.errCode == 130220101 )
			{
				gi.dlgNotify.HideDlgNotify();
				gi.dlgChoice.ShowDlgChoice( "NOTICE" , gi.GetText( gi.TXT_NOTICE_NEW_CLIENT ) );				
				while( !gi.isInputAvail )
					yield return null;
		
				if( gi.dlgChoiceNum==1 )
				{
					Application.OpenURL( gi.GetStoreURL() );
					isKeyBlock=false;
					yield break;
				}
			}
			else if(net.errCode == 130121001)
			{
				gi.dlgNotify.HideDlgNotify();
				gi.dlgChoice.ShowDlgChoice( "NOTICE" , gi.GetText( gi.TXT_NOTICE_NEW_CLIENT ) );				
				while( !gi.isInputAvail )
					yield return null;
		
				if( gi.dlgChoiceNum==1 )
				{
					Application.OpenURL( gi.GetStoreURL() );
					isKeyBlock=false;
					yield break;
				}			
			}
			else
			{
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText((uint)net.errCode) );
				while( !gi.isInputAvail )
					yield return null;

			}

			// The offline prompt is offered only if the locally saved game info loads; otherwise
			// the flow just unblocks input and stops.
			gi.LoadGameInfo();
			if( !gi.isLoadGameInfoSuccess )
			{
				isKeyBlock=false;
				yield break;
			}

			gi.dlgNotify.HideDlgNotify();			

			gi.thisObj.SendMessage( "ShowDlgChoice" , gi.GetText( gi.TXT_DO_YOU_PLAY_OFFLINE ) );								
			while( !gi.isInputAvail )
				yield return null;
			isKeyBlock=false;
			
			// Choice 1 follows the same offline path as in OnRegisterCheck.
			if( gi.dlgChoiceNum==1)
			{			
				gi.thisObj.SendMessage("ShowLoadingIcon");
				yield return gi.StartCoroutine(gi.LoadCurChar());
				gi.curChar.EquipAllBySelected();
				yield return new WaitForSeconds(0.2f);				
				
				SendMessage("OutJoinSlideLeft");
				yield return new WaitForSeconds(0.2f);
				gi.thisObj.SendMessage("HideLoadingIcon");
				
				SendMessage("UnloadResources");
				Application.LoadLevel("main");
			}
		}
		else
		{
			// The item list is fetched and saved only when a character exists; a new account goes
			// straight to character creation.
			if( gi.IsExistCharOnSlots() )			
			{		
				yield return net.StartCoroutine( net.LoadItemList() );								
				gi.SaveGameInfo();
			}
			
			isKeyBlock=false;
			SendMessage("OutJoinSlideLeft");

			// Only the "main" branch sends UnloadResources before loading the scene.
			if( gi.IsExistCharOnSlots() )
			{
				SendMessage("UnloadResources");		
				Application.LoadLevel("main");
			}
			else
			{
				Application.LoadLevel("creative");
			}
		}
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	public string setString(string str)
	{
		return str;	
	}
	
	/// <summary>
	/// Registers the account with the name in gi.curUser.name, after the player picks a country. On
	/// success it logs in through JoinCheckMove.
	/// </summary>
	public IEnumerator PopJoinNickname()
	{
		isNewNickname=false;

		SendMessage("ShowDlgCountry");
		while( !gi.isInputAvail )
			yield return null;
		
	
		// Choice 0 means the country dialog was cancelled; the popup closes without registering.
		if( gi.dlgChoiceNum==0)
		{
			isKeyBlock=false;
			IsPopClose();			
			yield break;
		}

		// Sends the ID type, the chosen nation, e-mail, password and nickname; the nickname was
		// set from the Circle name or typed in the popup.
		yield return net.StartCoroutine( net.RegisterUser( (byte)gi.curUser.idType , 
			gi.curUser.nation , gi.curUser.email , gi.curUser.passwd , gi.curUser.name ) );
		
		if( net.errCode != 0 ) 
		{
			isKeyBlock=false;
			IsPopClose();
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			yield break;
		}
				
		SendMessage( "JoinCheckMove" );//로그인 
	}	

	/// <summary>
	/// Runs the Circle password-reset state, then reports the result code. Input is unblocked
	/// first, whatever the result.
	/// </summary>
	public void PopPWChack()
	{
		SendMessage("SetCircleState" , login_controller.CIRCLE_STATE_PW );
		isKeyBlock=false;
		switch( con.circleRetcode )
		{
			case -1: //connect error
			case -2: //connect error
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(100000006) );
				break;
				
			case -3:
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetText( gi.TXT_CIRCLE_EMAIL_ZERO ) ); 
				break;
				
			// 10 means the reset mail went out: the typed password is cleared, the popup leaves
			// password mode and closes, and a notice confirms it.
			case 10:
				isPW=false;
				gi.curUser.passwd=string.Empty;
				IsPopClose();
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetText( gi.TXT_CIRCLE_PW_SEND ) );
				break;
				
			case -20:
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetText( gi.TXT_CIRCLE_EMAIL_NOEMAIL ) );
				break;
				
			default:
				gi.thisObj.SendMessage( "ShowDlgNotify" , gi.GetErrText(130121035) );
				break;										
		}		
	}

	/// <summary>
	/// Handles one tap per call. Written as a coroutine so a branch can wait out the button flash
	/// before acting.
	/// </summary>
	public IEnumerator UpdateSub()
	{	
		// Taps are ignored while hidden, while sliding out, while an action runs, or while a
		// dialog holds input.
		if( !isShow || isSlideOut || isKeyBlock || !gi.isInputAvail )
			yield break;

		Vector3 mp=(Vector3)gi.GetMousePos();
		if( Input.GetMouseButtonDown(0) )
		{			
			// Main-panel buttons respond only with no popup open. Popup buttons are told apart by
			// the isNewNickname and isPW flags, since some of them share one rectangle.
			if( rcIconJoin.Contains(mp) && gi.isInputAvail && !isPop )
			{
				isKeyBlock=true;				
				activeBt=ACTIVE_JOIN;
				effectBt=ACTIVE_JOIN;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				if( !gi.IsCircleDom() )
					SendMessage("JoinCheckMove");		
				else
					SendMessage("CircleLoginCheck");							
			}			
			else if( rcCancel.Contains(mp) && !isPop )
			{
				isKeyBlock=true;
				activeBt=ACTIVE_CANCEL;
				effectBt=ACTIVE_CANCEL;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				// The waits let the press flash play before the panel moves. After the slide-out
				// starts, the login panel slides in and the controller returns to the
				// login-account state.
				yield return new WaitForSeconds(0.1f);				


				SendMessage("OutJoinSlideRight");
				yield return new WaitForSeconds(0.2f);
				SendMessage("OnLoginSlide");				
				SendMessage("SetState",login_controller.ACTIVE_LOGIN_ACCOUNT);				
			}
			else if( rcPW.Contains(mp) && !isPop )
			{
				isKeyBlock=true;
				activeBt=ACTIVE_PW;
				effectBt=ACTIVE_PW;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				isPW=true;
				yield return new WaitForSeconds(0.2f);				
				SendMessage("IsPopOpen",true);
			}
	//Pop		
			else if( rcPopOk.Contains( mp ) && isPop && !isNewNickname && !isPW )
			{
				// Rename-confirm mode: OK registers with the offered name.
				isKeyBlock=true;
				activeBt=ACTIVE_POPOK;
				effectBt=ACTIVE_POPOK;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return new WaitForSeconds(0.2f);				

				SendMessage("PopJoinNickname");			
			}
			
			else if( rcPopCancel.Contains( mp ) && isPop && !isNewNickname && !isPW )
			{
				// Cancel here does not close the popup; it switches to nickname-entry mode. It
				// also leaves isKeyBlock unset, so taps are not blocked.
				activeBt=ACTIVE_POPCANCEL;
				effectBt=ACTIVE_POPCANCEL;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return new WaitForSeconds(0.2f);				
				
				isNewNickname=true;
			}
			
			else if( rcPopJoinOk.Contains( mp ) && isPop && isNewNickname && !isPW)
			{
				// Nickname-entry mode: registers with the typed name.
				isKeyBlock=true;
				activeBt=ACTIVE_POPJOINOK;
				effectBt=ACTIVE_POPJOINOK;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return new WaitForSeconds(0.2f);				
				
				SendMessage("PopJoinNickname");			
			}
						
			else if( rcPopPW.Contains( mp ) && isPop && isPW)
			{
				// Password mode: sends the reset request for the e-mail typed in the popup.
				activeBt=ACTIVE_POPPW;
				effectBt=ACTIVE_POPPW;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);				
				
				yield return new WaitForSeconds(0.2f);				
				
				SendMessage("PopPWChack");			
			}
			
			else if( rcPopPWCancel.Contains( mp ) && isPop && isPW)
			{
				activeBt=ACTIVE_POPPWCANCEL;
				effectBt=ACTIVE_POPPWCANCEL;
				effectStartTime=Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				yield return new WaitForSeconds(0.2f);				
				IsPopClose();
				// isPW stays true until the popup close has had time to begin. Because isPop is
				// already false, taps in this window are ignored by all the popup branches.
				yield return new WaitForSeconds(0.30f);				
				isPW=false;			
			}						
		}
		else if( Input.GetMouseButtonUp(0) )
		{
			// Releasing the button restores the normal textures; any running flash is left to
			// finish on its own.
			activeBt=ACTIVE_NONE;			
		}			
	}
	
	/// <summary>
	/// Draws the panel at its slide offset, its labels, its text fields (unless the popup is open)
	/// and its buttons, then any press flash, then the popup. It also advances the slide animation,
	/// so it must be called every frame.
	/// </summary>
	public void DrawGUI()
	{
		// Needs LoadRes to have run (isShow and btBG) and a current user whose fields the text
		// boxes edit.
		if(!isShow || gi.curUser == null || !btBG)
			return;				
	
		if(isSlideIn)
		{
			// Mathf.Lerp clamps t to 1, so after 1 second slideX equals the target exactly and the
			// slide ends. Using the current slideX as the start makes the motion ease out.
			// Slide-out uses twice the rate and ends after 0.5 seconds.
			slideX=Mathf.Lerp(slideX, UnityBuiltins.parseInt(slideX_end), (Time.time-startTime) *1);
			if( slideX==UnityBuiltins.parseInt(slideX_end) ) isSlideIn=false;

		}
		else if(isSlideOut)
		{
			slideX=Mathf.Lerp(slideX, UnityBuiltins.parseInt(slideX_end), (Time.time-startTime) *2);
			if( slideX == UnityBuiltins.parseInt(slideX_end) ) isSlideOut=false;
		}
		else
			slideX=slideX_end;
		
		// Only x is offset; y positions stay fixed, so the panel slides horizontally.
		float deltaX=slideX;
		GUI.DrawTexture(new Rect(deltaX+rcBG.x,rcBG.y,rcBG.width,rcBG.height),btBG);
		GUI.Label(new Rect(deltaX+rcBG.x,rcBG.y+rcBG.height*0.12f,rcBG.width,rcBG.height), gi.GetText( gi.TXT_INPUT_CIRCLEDOM_EMAIL ), nameSt );
		
		// Index 1 is the pressed texture, 0 the normal one.
		int tempActive=activeBt== ACTIVE_JOIN? 1 : 0;		
		GUI.DrawTexture(new Rect(deltaX+rcIconJoin.x,rcIconJoin.y,rcIconJoin.width,rcIconJoin.height),btIconJoin[tempActive]);				

		// nameSt is shared: its alignment is switched here for the field labels and restored to
		// UpperCenter below, and DrawPop relies on that.
		nameSt.alignment=TextAnchor.MiddleLeft;
		GUI.Label(new Rect(deltaX+rcBG.x+rcBG.width*0.18f,rcBG.y+rcBG.height*0.4f,rcBG.width,gi.height*0.08f), "E-mail", nameSt );
		GUI.Label(new Rect(deltaX+rcBG.x+rcBG.width*0.18f,rcBG.y+rcBG.height*0.5f,rcBG.width,gi.height*0.08f), "Password", nameSt );
		
		
		// The text fields draw with the blank skin and the panel font.
		GUI.skin = scrollSkin;
		GUI.skin.textField.font=nameSt.font;
		GUI.skin.textField.alignment=TextAnchor.MiddleLeft;
		
		
		// The fields write straight into gi.curUser on each GUI pass, so the values checked on
		// Join are whatever is in the boxes.
		if( !isPop )
		{
			// While a dialog holds input, the fields are drawn disabled and then GUI.enabled is
			// restored for the rest of the pass.
			if( !gi.isInputAvail )
				GUI.enabled = false;			
			gi.curUser.email=GUI.TextField(new Rect(deltaX+rcBG.x+rcBG.width*0.33f, rcBG.y+rcBG.height*0.4f, rcBG.width*0.34f, gi.height*0.08f), gi.curUser.email);						
			if( !gi.isInputAvail )
				GUI.enabled = true;


			// While the on-screen keyboard is up, the password text is drawn fully transparent,
			// then the previous colour is restored.
			Color lastColor=GUI.contentColor;
			if(iPhoneKeyboard.visible)
				GUI.contentColor=new Color(0,0,0,0);
				
			if( !gi.isInputAvail )
				GUI.enabled = false;			
			// Masks with '*' and caps input at 19 characters.
			gi.curUser.passwd=GUI.PasswordField(new Rect(deltaX+rcBG.x+rcBG.width*0.33f, rcBG.y+rcBG.height*0.5f, 
												rcBG.width*0.34f, gi.height*0.08f), gi.curUser.passwd ,'*', 19);
			if( !gi.isInputAvail )
				GUI.enabled = true;
												
			if(iPhoneKeyboard.visible)
				GUI.contentColor=lastColor;
		}

		nameSt.alignment=TextAnchor.UpperCenter;
		
		tempActive= activeBt== ACTIVE_PW ? 1 : 0;	
		GUI.DrawTexture(new Rect(deltaX+rcPW.x,rcPW.y,rcPW.width,rcPW.height),btPW[tempActive]);				

		tempActive= activeBt== ACTIVE_CANCEL ? 1 : 0;	
		GUI.DrawTexture(new Rect(deltaX+rcCancel.x,rcCancel.y,rcCancel.width,rcCancel.height),btCancel[tempActive]);				


		// The flash grows from 1× to 2× while fading from opaque to clear, at 8× speed, so it
		// lasts 0.125 seconds. For example, at 0.0625 s scale is 1.5 and alpha is 0.5. It is
		// centred on the button by offsetting half of the added size.
		if( effectBt== ACTIVE_JOIN )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			float alpha2=alpha;

			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcIconJoin.x - (rcIconJoin.width*scale-rcIconJoin.width)/2,rcIconJoin.y - (rcIconJoin.height*scale-rcIconJoin.height)/2,rcIconJoin.width*scale,rcIconJoin.height*scale),btIconJoin[2]);
			
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;					
			
			// Lerp returns exactly 2 once t reaches 1, which ends the flash and clears the pressed
			// state.
			if( scale==2 )
			{				
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}
		}
		else if( effectBt== ACTIVE_PW )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			
			float alpha2=alpha;

			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcPW.x - (rcPW.width*scale-rcPW.width)/2,rcPW.y - (rcPW.height*scale-rcPW.height)/2,rcPW.width*scale,rcPW.height*scale),btCancel[2]);
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;					
			
			if( scale==2 )
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}
		}
		
		
		
		else if( effectBt== ACTIVE_CANCEL )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			
			float alpha2=alpha;

			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcCancel.x - (rcCancel.width*scale-rcCancel.width)/2,rcCancel.y - (rcCancel.height*scale-rcCancel.height)/2,rcCancel.width*scale,rcCancel.height*scale),btCancel[2]);
			
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;					
			
			if( scale==2 )
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}			
		}					
		
		// The popup is drawn last so it covers the panel.
		if(isPop) DrawPop();
	}

	/// <summary>
	/// Draws the popup in the mode set by isPW, then isNewNickname, and plays any popup button
	/// flash. It also advances pop_slideX, on the same startTime clock as the panel slide.
	/// </summary>
	public void DrawPop()
	{
		if(pop_isSlideIn)
		{
			// Reaches the full popup height after 0.5 seconds, then resets startTime.
			pop_slideX=Mathf.Lerp( pop_slideX, rcPop.height, (Time.time-startTime) *2);
			if( pop_slideX==rcPop.height ) 
			{
				pop_isSlideIn=false;
				startTime=Time.time;
			}


		}
		else if(pop_isSlideOut)
		{
			// On reaching 0 the slide-out clears isPop.
			pop_slideX=Mathf.Lerp( pop_slideX, 0, (Time.time-startTime) *3);
			if( pop_slideX == 0 ) 
			{
				pop_isSlideOut=false;
				isPop=false;
			}
		}				
		
		// deltaY_1 works out to 0, so the background is drawn at its full rectangle.
		float deltaY_0=rcPop.height;
		float deltaY_1=rcPop.height/2-deltaY_0/2;

		GUI.DrawTexture(new Rect(rcPop.x,rcPop.y+deltaY_1,rcPop.width,deltaY_0),btPop);
		
		// Password mode: an e-mail field bound to gi.curUser.email, an explanation, the send
		// button and a centred cancel. Text colour and alignment are changed on the shared nameSt
		// and reset to white and UpperCenter afterwards.
		if( isPW )
		{
			nameSt.alignment=TextAnchor.UpperLeft;
			nameSt.normal.textColor=new Color(0.2f,0.2f,0.2f);
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.08f,rcPop.y+rcPop.height*0.3f,rcPop.width,gi.height*0.08f),"E-mail",nameSt);
			
			nameSt.alignment=TextAnchor.UpperLeft;
			nameSt.normal.textColor=new Color(0.4f,0.4f,0.4f);
			
			if( !gi.isInputAvail )
				GUI.enabled = false;
			Rect emailRect=new Rect(rcPop.x+rcPop.width*0.28f,rcPop.y+rcPop.height*0.25f,rcPop.width*0.45f,rcPop.height*0.15f);						
			gi.curUser.email=GUI.TextField(emailRect, gi.curUser.email);//email						
			if( !gi.isInputAvail )
				GUI.enabled = true;
			
			string inputText=gi.GetText( gi.TXT_CIRCLE_PW_EXPLAN );
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.1f,rcPop.y+rcPop.height*0.5f+deltaY_1,rcPop.width-rcPop.width*0.2f,deltaY_0), inputText ,nameSt);

			nameSt.normal.textColor=new Color(1,1,1);
			nameSt.alignment= TextAnchor.UpperCenter;
			
			int tempActive= 0;	
			GUI.DrawTexture(new Rect(rcPopPW.x,rcPop.y+rcPop.height*0.25f,rcPopPW.width,rcPop.height*0.15f),btPopPW[tempActive]);				
			GUI.DrawTexture(new Rect(rcPopPWCancel.x,rcPopPWCancel.y,rcPopPWCancel.width,rcPopPWCancel.height),btPopCancel[tempActive]);											
		}
		else if(!isNewNickname)
		{
			// Rename-confirm mode: offers the Circle nickname with OK and Cancel, or shows the
			// long-name message if it was over 12 characters.
			nameSt.alignment=TextAnchor.UpperLeft;
			nameSt.normal.textColor=new Color(0.4f,0.4f,0.4f);		
			
			string inputText=(isLongNickname)? 
							gi.GetText( gi.TXT_CIRCLE_JOIN_LONGNAME ):							
							gi.GetText( gi.TXT_CIRCLE_JOIN_RENAME_0 ) + 
							con.circleNickname +
							gi.GetText( gi.TXT_CIRCLE_JOIN_RENAME_1 );
			
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.2f,rcPop.y+rcPop.height*0.3f+deltaY_1,rcPop.width-rcPop.width*0.4f,deltaY_0), inputText ,nameSt);
			
			nameSt.normal.textColor=new Color(1,1,1);
			nameSt.alignment= TextAnchor.UpperCenter;
			int tempActive= 0;	
			GUI.DrawTexture(new Rect(rcPopOk.x,rcPopOk.y,rcPopOk.width,rcPopOk.height),btPopOk[tempActive]);				
			GUI.DrawTexture(new Rect(rcPopCancel.x,rcPopCancel.y,rcPopCancel.width,rcPopCancel.height),btPopCancel[tempActive]);											
		}
		else
		{
			// Nickname-entry mode: a prompt, a label and a text field bound to gi.curUser.name,
			// which PopJoinNickname sends, with one centred OK.
			nameSt.alignment=TextAnchor.UpperLeft;
			nameSt.normal.textColor=new Color(0.4f,0.4f,0.4f);			
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.1f,rcPop.y+rcPop.height*0.2f,rcPop.width-rcPop.width*0.2f,deltaY_0), gi.GetText( gi.TXT_PLEASE_INPUT_NICKNAME ), nameSt );
		        

			nameSt.alignment=TextAnchor.UpperLeft;nameSt.normal.textColor=new Color(0.7f,0.4f,0.4f);			
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.07f,rcPop.y+rcPop.height*0.53f,rcPop.width,deltaY_0), "Nickname:", nameSt );


			nameSt.normal.textColor=new Color(1,1,1);
			nameSt.alignment= TextAnchor.UpperCenter;
			
			// The skin is set again because this path may run in a pass where the popup draws its
			// own field.
			GUI.skin = scrollSkin;
			GUI.skin.textField.font=nameSt.font;
			GUI.skin.textField.alignment=TextAnchor.MiddleLeft;
			
			if( !gi.isInputAvail )
				GUI.enabled = false;
			gi.curUser.name= GUI.TextField(new Rect(rcPop.x+rcPop.width*0.4f,rcPop.y+rcPop.height*0.45f,rcPop.width*0.5f,rcPop.height*0.2f), gi.curUser.name);
			if( !gi.isInputAvail )
				GUI.enabled = true;
		
			
			int tempActive= 0;	
			GUI.DrawTexture(new Rect(rcPopJoinOk.x,rcPopJoinOk.y,rcPopJoinOk.width,rcPopJoinOk.height),btPopOk[tempActive]);				
		}
		
		// The popup button flashes follow the same 0.125-second grow-and-fade as the panel
		// buttons, but use each button's pressed texture instead of the shared flash texture.
		if( effectBt== ACTIVE_POPOK )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			float alpha2=alpha;
			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;
			GUI.DrawTexture(new Rect(rcPopOk.x - (rcPopOk.width*scale-rcPopOk.width)/2,rcPopOk.y - (rcPopOk.height*scale-rcPopOk.height)/2,rcPopOk.width*scale,rcPopOk.height*scale),btPopOk[1]);
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;					
			
			if( scale==2 ) 
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}
		}
				
		else if( effectBt== ACTIVE_POPCANCEL )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			float alpha2=alpha;

			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcPopCancel.x - (rcPopCancel.width*scale-rcPopCancel.width)/2,rcPopCancel.y - (rcPopCancel.height*scale-rcPopCancel.height)/2,rcPopCancel.width*scale,rcPopCancel.height*scale),btPopCancel[1]);
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;		

			if( scale==2 ) 
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}			
		}
		else if( effectBt== ACTIVE_POPJOINOK )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			float alpha2=alpha;

			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcPopJoinOk.x - (rcPopJoinOk.width*scale-rcPopJoinOk.width)/2,rcPopJoinOk.y - (rcPopJoinOk.height*scale-rcPopJoinOk.height)/2,rcPopJoinOk.width*scale,rcPopJoinOk.height*scale),btPopOk[1]);
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;					
			
			if( scale==2 ) 
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}
		}
		else if( effectBt== ACTIVE_POPPW )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			float alpha2=alpha;


			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcPopPW.x - (rcPopPW.width*scale-rcPopPW.width)/2,rcPopPW.y - (rcPopPW.height*scale-rcPopPW.height)/2,rcPopPW.width*scale,rcPopPW.height*scale),btPopPW[1]);
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;		
			
			if( scale==2 ) 
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}			
		}
		else if( effectBt== ACTIVE_POPPWCANCEL )
		{
			float scale=Mathf.Lerp(1, 2, (Time.time - effectStartTime) *8);
			float alpha=Mathf.Lerp(1, 0, (Time.time - effectStartTime) *8);
			
			float alpha2=alpha;

			Color tempColor= GUI.color;
			tempColor.a= alpha2;
			GUI.color= tempColor;			
			GUI.DrawTexture(new Rect(rcPopPWCancel.x - (rcPopPWCancel.width*scale-rcPopPWCancel.width)/2,rcPopPWCancel.y - (rcPopPWCancel.height*scale-rcPopPWCancel.height)/2,rcPopPWCancel.width*scale,rcPopPWCancel.height*scale),btPopCancel[1]);
			
			alpha=1;
			tempColor= GUI.color;
			tempColor.a= alpha;
			GUI.color= tempColor;					
			
			if( scale==2 ) 
			{
				effectStartTime=-1;
				effectBt= ACTIVE_NONE;
				activeBt= ACTIVE_NONE;
			}			
		}		
	}

	public void Main()
	{
		
	}
}
