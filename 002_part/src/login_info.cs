/*
 * Draws a sign-up form on a background panel, with labeled text fields for e-mail, password,
 * nickname and phone number, agree and cancel buttons, and a timed pop-up message. LoadRes must
 * run first. It finds the shared GameInfo, SFX and Network objects, loads textures, and computes
 * screen rectangles scaled by gi's scale. UpdateSub tests mouse presses against those rectangles
 * and sets activeBt and effectBt. DrawGUI reads those to choose pressed textures and to animate a
 * growing, fading effect. DrawGUI shifts the form by slideX and calls DrawPop while isPop is set;
 * the pop-up opens, holds, then closes and clears isPop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class login_info : MonoBehaviour {

	string debugMsg = string.Empty;

	//=============================================
	// 액션 처리용
	//=============================================
	bool isWaiting;

	//=============================================
	// 네트웍 처리용
	//=============================================
	NetAdaptor net;
	
	//=============================================
	// 게임정보
	//=============================================
	game_info gi;
	/// <summary>
	/// Both are looked up in LoadRes; sfx plays the touch and slide sounds used by UpdateSub and
	/// DrawPop.
	/// </summary>
	play_sound sfx;
	login_controller con;
	
	//=============================================
	// 인터페이스용 상태값
	//=============================================
	
	//-----------------------
	// 전체 인터페이스 변수
	//-----------------------
	bool isShow;
	/// <summary>
	/// While either slide flag is set, DrawGUI eases slideX toward slideX_end and UpdateSub ignores
	/// all input.
	/// </summary>
	bool isSlideIn;
	bool isSlideOut;
	/// <summary>
	/// When true, UpdateSub returns immediately; this class only ever clears it.
	/// </summary>
	bool isKeyBlock;
	/// <summary>
	/// Horizontal offset added to the panel, labels, fields and buttons, but not to the button
	/// effect or the pop-up.
	/// </summary>
	float slideX;
	float slideX_end;
	float scale;

	//-----------------------
	// 텍스쳐
	//-----------------------
	Texture2D btBG;
	/// <summary>
	/// Sized 3, but only slot 0 (normal) and slot 1 (pressed) are loaded, and DrawGUI only indexes
	/// 0 or 1.
	/// </summary>
	Texture2D[] btAgree;
	Texture2D[] btCancel;
	/// <summary>
	/// Both slots hold the same texture; DrawGUI draws only slot 1.
	/// </summary>
	Texture2D[] btEffect;
	
	Texture2D btPop;

	//-----------------------
	// 객체 사이즈
	//-----------------------
	Rect rcBG;
	/// <summary>
	/// Computed once in LoadRes in screen pixels; the button rectangles are placed as fractions of
	/// rcBG.
	/// </summary>
	Rect rcAgree;
	Rect rcCancel;
	Rect rcPop;
	
	//-----------------------
	// 버튼 동작용
	//-----------------------
	public static int ACTIVE_NONE = -1;
	/// <summary>
	/// Shared ids for activeBt and effectBt; this class only assigns NONE, AGREE and CANCEL.
	/// </summary>
	public static int ACTIVE_EMAIL = 0;
	public static int ACTIVE_PASSWORD = 1;
	public static int ACTIVE_NICKNAME = 2;
	public static int ACTIVE_AGREE = 3;
	public static int ACTIVE_CANCEL = 4;

	//-----------------------
	// 이름 출력용
	//-----------------------
	private GUIStyle nameSt;	
	
	//-----------------------
	// 현재 상태값
	//-----------------------
	int activeBt = ACTIVE_NONE;
	/// <summary>
	/// effectBt picks which button's burst DrawGUI animates, timed from effectStartTime.
	/// </summary>
	int effectBt = ACTIVE_NONE;
	float effectStartTime;
	/// <summary>
	/// Shared by the slide easing and every pop-up phase; DrawPop resets it at each phase change.
	/// </summary>
	float startTime;

	bool isPop;
	float pop_slideX;
	bool pop_isSlideIn;
	bool pop_isSlideOut;

	//-----------------------
	// 텍스트 입력상태
	//-----------------------
	bool isEmail;
	bool isPassword;
	bool isNickname;

	//----------------------
	// 입력된 회원정보
	//----------------------
	string eMail;
	string passWord;
	string nickName;
	string phoneNumber;
	
	//---------------------------------------------
	// 리소스 로딩
	//---------------------------------------------
	public virtual void LoadRes(AssetBundle ab)
	{
		// GameObject.Find returns null for a missing name, so a missing GameInfo, SFX or Network
		// object makes this line throw.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		con = (login_controller)GetComponent(typeof(login_controller));
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		//-------------------------
		// 현재 사용하는 해상도
		//-------------------------
		scale = gi.GetScale();
		
		// 닉네임 출력용
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(1f, 1f, 1f);	
		// Screens taller than 320 pixels get the larger font.
		nameSt.font = (gi.height > 320 ) ? fl.han19 : fl.han12;
		
		// 배경
		btBG = (Texture2D)ab.Load("Login_join_back", typeof(Texture2D));
		
		// 버튼 
		btAgree = new Texture2D[3];
		btAgree[0] = (Texture2D)ab.Load("Login_Btn_Agree_En_no", typeof(Texture2D));
		btAgree[1] = (Texture2D)ab.Load("Login_Btn_Agree_En_pr", typeof(Texture2D));
		btCancel = new Texture2D[3];
		btCancel[0] = (Texture2D)ab.Load("Login_Btn_Cancel02_En_no", typeof(Texture2D));
		btCancel[1] = (Texture2D)ab.Load("Login_Btn_Cancel02_En_pr", typeof(Texture2D));
		btEffect = new Texture2D[3];
		btEffect[0] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
		btEffect[1] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));		
		btPop = (Texture2D)Resources.Load("gui/Popup_Bg_Ingame", typeof(Texture2D));
		
		//======================================
		// 객체 사이즈
		//======================================
		// 배경
		rcBG = new Rect((gi.width - (btBG.width*scale))/2,
					(gi.height - (btBG.height*scale))/2,
					btBG.width*scale, btBG.height*scale);
		// 버튼			
		rcAgree = new Rect(rcBG.x + rcBG.width*0.45f, rcBG.y + rcBG.height*0.85f, btAgree[0].width*scale, btAgree[0].height*scale);
		rcCancel = new Rect(rcBG.x + rcBG.width*0.7f, rcBG.y + rcBG.height*0.85f, btCancel[0].width*scale, btCancel[0].height*scale);
		// The pop-up box is centered on the screen the same way as the panel.
		rcPop = new Rect((gi.width - (btPop.width*scale))/2,
					(gi.height - (btPop.height*scale))/2,
					btPop.width*scale, btPop.height*scale);
					
		//--------------------
		// 팝업메시지
		//-------------------
		isPop = false;

		//--------------------
		// 기본값은 보임
		//--------------------
		isShow = true;

		//-----------
		// 회원정보
		//-----------
		phoneNumber = string.Empty;
		// Empty strings give TextField a blank starting value.
		eMail = string.Empty;
		passWord = string.Empty;
		nickName = string.Empty;
	}
	
	//--------------------------------------------
	// 업데이트
	//--------------------------------------------
	public virtual IEnumerator UpdateSub()
	{
		print("isKeyBlock = " + isKeyBlock);
	
		// 화면이 보여지지 않을땐 처리를 중단.
		if(!isShow || isSlideIn || isSlideOut || isKeyBlock || !(gi.isInputAvail)) yield break;
		
		//----------------------------
		// 키가 눌렸을때 입력좌표
		//----------------------------
		Vector3 mp = gi.GetMousePos();
		if(Input.GetMouseButtonDown(0))
		{
			// 긍정 버튼
			if(rcAgree.Contains(mp) && gi.isInputAvail && !isPop)
			{
				isKeyBlock = false;
				activeBt = ACTIVE_AGREE;
				effectBt = ACTIVE_AGREE;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
			}
			// 부정 버튼
			else if(rcCancel.Contains(mp) && gi.isInputAvail && !isPop)
			{
				isKeyBlock = false;
				activeBt = ACTIVE_CANCEL;
				effectBt = ACTIVE_CANCEL;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// Waits 0.3 s so the press effect can play. It then sends OnLoginSlide and
				// SetState to components on this GameObject to return to the login-account state.
				yield return new WaitForSeconds(0.1f);
				yield return new WaitForSeconds(0.2f);
				SendMessage("OnLoginSlide");
				SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			}
		}
		// 버튼을 땠을때는 다시 상태 변경.
		else if(Input.GetMouseButtonUp(0))
		{
			// Release clears only the pressed texture; effectBt is left so a running burst
			// finishes.
			activeBt = ACTIVE_NONE;
		}
	}
	
	//---------------------------------------
	// 화면 그림
	//---------------------------------------
	public virtual void DrawGUI()
	{
		//----------------
		// 슬라이딩 처리
		//----------------
		if(isSlideIn)
		{
			// Lerp clamps t at 1, so sliding in reaches slideX_end exactly after 1 s and sliding
			// out after 0.5 s, which ends the slide.
			slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time - startTime)*1);
			if(slideX == (int)slideX_end) isSlideIn  = false;
		}
		else if(isSlideOut)
		{
			slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time - startTime)*2);
			if(slideX == (int)slideX_end) isSlideOut  = false;
		}
		else slideX = slideX_end;
	
		//-------------------
		// 배경엘리먼트 출력
		//-------------------
		float x = slideX;
		// 배경출력
		GUI.DrawTexture(new Rect(x + rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
		GUI.Label(new Rect(x + rcBG.x, rcBG.y + rcBG.height*0.12f, rcBG.width, rcBG.height), gi.GetText(gi.TXT_PLEASE_INPUT_NICKNAME), nameSt);
		
		//----------------
		// 텍스트 라벨 표시
		//----------------
		nameSt.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(x + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.3f, rcBG.width, rcBG.height), "E-mail", nameSt);
		GUI.Label(new Rect(x + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.4f, rcBG.width, rcBG.height), "Password", nameSt);
		GUI.Label(new Rect(x + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.5f, rcBG.width, rcBG.height), "Nickname", nameSt);
		GUI.Label(new Rect(x + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.6f, rcBG.width, rcBG.height), "Phone No.", nameSt);
		nameSt.alignment = TextAnchor.UpperCenter;
	
		//---------------------
		// 텍스트 입력상자 출력
		//---------------------
		if(!gi.isInputAvail) GUI.enabled = false;		
		eMail = GUI.TextField(new Rect(x + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.26f, rcBG.width*0.4f, gi.height*0.08f), eMail);
		if(!gi.isInputAvail) GUI.enabled = true;		
		if(!gi.isInputAvail) GUI.enabled = false;
		passWord = GUI.TextField(new Rect(x + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.36f, rcBG.width*0.4f, gi.height*0.08f), passWord);
		if(!gi.isInputAvail) GUI.enabled = true;
		if(!gi.isInputAvail) GUI.enabled = false;
		nickName = GUI.TextField(new Rect(x + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.46f, rcBG.width*0.4f, gi.height*0.08f), nickName);
		if(!gi.isInputAvail) GUI.enabled = true;
		if(!gi.isInputAvail) GUI.enabled = false;
		phoneNumber = GUI.TextField(new Rect(x + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.56f, rcBG.width*0.4f, gi.height*0.08f), phoneNumber);
		if(!gi.isInputAvail) GUI.enabled = true;
	
		//----------------------
		// 버튼 이미지 출력
		//----------------------
		int index = (activeBt != ACTIVE_AGREE) ? 0 : 1;
		GUI.DrawTexture(new Rect(x + rcAgree.x, rcAgree.y, rcAgree.width, rcAgree.height), btAgree[index]);
		index = (activeBt != ACTIVE_CANCEL) ? 0 : 1;
		GUI.DrawTexture(new Rect(x + rcCancel.x, rcCancel.y, rcCancel.width, rcCancel.height), btCancel[index]);
		
		//--------------------------
		// 버튼 효과 출력
		//--------------------------
		if(effectBt == ACTIVE_AGREE)
		{
			// Over 1/8 s the burst grows from 1x to 2x and fades from opaque to clear. It stays
			// centered on the button: at rate 1.5 a 100-wide button draws 150 wide, starting 25 to
			// the left.
			float rate = Mathf.Lerp(1, 2, (Time.time - effectStartTime)*8);
			float col = Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
			float color = col;
			Color tcolor = GUI.color; tcolor.a = color; GUI.color = tcolor;
			GUI.DrawTexture(new Rect(rcAgree.x-(rcAgree.width*rate-rcAgree.width)/2, rcAgree.y-(rcAgree.height*rate-rcAgree.height)/2, rcAgree.width*rate, rcAgree.height*rate), btEffect[1]);
			float c = 1;
			Color tc = GUI.color; tc.a = c; GUI.color = tc;
			
			// Lerp returns exactly 2 once t reaches 1, so after 0.125 s the burst ends and both
			// ids are cleared.
			if(rate == 2) 
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		else if(effectBt == ACTIVE_CANCEL)
		{
			// Same burst as the agree branch, centered on the cancel button.
			float rate = Mathf.Lerp(1, 2, (Time.time - effectStartTime)*8);
			float col = Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
			float color = col;
			Color tcolor = GUI.color; tcolor.a = color; GUI.color = tcolor;
			GUI.DrawTexture(new Rect(rcCancel.x-(rcCancel.width*rate-rcCancel.width)/2, rcCancel.y-(rcCancel.height*rate-rcCancel.height)/2, rcCancel.width*rate, rcCancel.height*rate), btEffect[1]);
			float c = 1;
			Color tc = GUI.color; tc.a = c; GUI.color = tc;
			
			if(rate == 2) 
			{
				effectStartTime = -1;
				effectBt = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;
			}
		}
		
		//--------------------------
		// 팝업 표시
		//--------------------------
		if(isPop) DrawPop();
	}
	
	//--------------------------------------------
	// 팝업용 화면 그림
	//--------------------------------------------
	public virtual void DrawPop()
	{
		//------------------------------
		// 팝업화면의 슬라이딩 처리
		//------------------------------
		if(pop_isSlideIn)
		{
			// Opens to full height within 0.5 s, then resets startTime so the hold phase can time
			// itself.
			pop_slideX = Mathf.Lerp(pop_slideX, rcPop.height, (Time.time - startTime)*2);
			if(pop_slideX == rcPop.height) 
			{
				pop_isSlideIn  = false;
				startTime = Time.time;
			}
		}
		else if(pop_isSlideOut)
		{
			// Closes within 1/3 s; reaching 0 hides the pop-up by clearing isPop.
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time - startTime)*3);
			if(pop_slideX == 0) 
			{
				pop_isSlideOut  = false;
				isPop = false;
			}
		}
		// 고정된 메시지 표시
		else 
		{
			pop_slideX = rcPop.height;
			
			// popWt reaches exactly 5 one second into the hold, which starts the close and plays
			// the slide sound.
			float popWt = Mathf.Lerp(0, 5, (Time.time - startTime)*1);
			if(popWt == 5) 
			{
				pop_isSlideOut = true;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_SLIDE_02);
			}
		}
		
		//------------------
		// 팝업 화면 출력
		//------------------
		float y = pop_slideX;
		// Centers the band vertically: with box height 200 and y = 100, py is 50, so the band
		// grows from the middle.
		float py = rcPop.height/2-y/2;
		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y+py, rcPop.width, y), btPop);
		// 입력 이메일 체크
		nameSt.alignment = TextAnchor.MiddleCenter;
		// Message text is grey; the white color and UpperCenter alignment are restored below
		// because DrawGUI reuses nameSt.
		nameSt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);	
		if(!isEmail) GUI.Label(new Rect(rcPop.x, rcPop.y+py, rcPop.width, y), gi.GetText(gi.TXT_CANT_USE_EMAIL), nameSt);
		else if(!isPassword) GUI.Label(new Rect(rcPop.x, rcPop.y+py, rcPop.width, y), gi.GetText(gi.TXT_CANT_USE_PASSWORD), nameSt);
		else if(!isNickname) GUI.Label(new Rect(rcPop.x, rcPop.y+py, rcPop.width, y), gi.GetText(gi.TXT_CANT_USE_NICKNAME), nameSt);
		// Cleared on every pop-up frame, so input is unblocked while the pop-up is visible.
		isKeyBlock = false;
		nameSt.normal.textColor = new Color(1f, 1f, 1f);	
		nameSt.alignment = TextAnchor.UpperCenter;
	}
	
	//--------------------------------------------
	// 메인처리
	//--------------------------------------------
	public virtual void Main()
	{

	}
}
