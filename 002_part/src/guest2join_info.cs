/*
 * Runs a Unity immediate-mode form where a guest enters an e-mail, password, nickname and phone
 * number, with Agree and Cancel buttons and a timed pop-up message. LoadRes must run first: it
 * finds the GameInfo, SFX and Network objects, loads textures and builds every layout rect scaled
 * by gi.GetScale(). UpdateSub polls the mouse and records presses in activeBt and effectBt.
 * DrawGUI reads those fields each GUI pass to draw pressed textures and a flash, and calls DrawPop
 * while isPop is set. DrawPop and the slide code in DrawGUI share startTime and the mutable nameSt
 * style.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class guest2join_info : MonoBehaviour {
	/// <summary>
	/// Button ids compared against activeBt and effectBt; ACTIVE_NONE means nothing is pressed or
	/// flashing.
	/// </summary>
	public static int 	ACTIVE_NONE = -1;
	public static int 	ACTIVE_PASSWORD = 1;
	public static int	ACTIVE_NICKNAME = 2;
	public static int	ACTIVE_AGREE = 3;
	public static int 	ACTIVE_CANCEL = 4;
	
	private string debugMsg = string.Empty;
	
	//----------helper------------
	private bool isWaiting;
	private NetAdaptor net;
	private game_info gi;
	private play_sound sfx;
	private guest2join_controller con;
	
	//----------common----------
	private bool isShow, isSlideIn, isSlideOut , isKeyBlock;
	private float slideX, slideX_end;
	private float scale;
	
	//-----------button------------	
	private Texture2D btBG;	
	private Texture2D[] btAgree;
	private Texture2D[] btCancel;
	private Texture2D[] btEffect;
	private Texture2D btPop;
	
	private Rect rcBG;	
	private Rect rcAgree;
	private Rect rcCancel;
	private Rect rcPop;
	
	// 선택된 버튼들
	public static int ACTIVE_EMAIL = 0;
	
	private GUIStyle nameSt;
	
	/// <summary>
	/// Picks texture index 1 (pressed) over 0 (normal) in DrawGUI; cleared on mouse-up or when the
	/// flash ends.
	/// </summary>
	private int activeBt = ACTIVE_NONE;				// 현재 클릭된 버튼

	private int effectBt = ACTIVE_NONE;				// 클릭될때 깜빡거리는 짧은 효과
	private float effectStartTime;
	
	/// <summary>
	/// Shared timer: the panel slide in DrawGUI and every popup phase in DrawPop measure elapsed
	/// time from it.
	/// </summary>
	private float startTime;

	/// <summary>
	/// While true, DrawPop runs each frame and UpdateSub ignores both buttons.
	/// </summary>
	private bool isPop;
	private float pop_slideX;
	private bool pop_isSlideIn;
	private bool pop_isSlideOut;
	/// <summary>
	/// DrawPop checks these in order (e-mail, password, nickname); the first false one picks the
	/// message, and none is shown if all are true.
	/// </summary>
	private bool isEmail;
	private bool isPassword;
	private bool isNickname;
	
	//---------input-------
	private string eMail;
	private string passWord;
	private string nickName;
	private string phoneNumber;
	
	/// <summary>
	/// Looks objects up by the names "GameInfo", "SFX" and "Network", so those objects must exist
	/// in the scene before this call.
	/// </summary>
	public virtual void LoadRes (AssetBundle ab) {
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net = (NetAdaptor)  GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		
		con= (guest2join_controller)GetComponent(typeof(guest2join_controller));
		font_list font_list= (font_list)	GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		scale  = gi.GetScale();

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.UpperCenter;
		nameSt.normal.textColor = new Color(1f, 1f, 1f);
		// Screens taller than 320 get the larger font.
		nameSt.font = (gi.height>320) ? font_list.han19 : font_list.han12;	
		
		btBG = (Texture2D)ab.Load("Login_join_back", typeof(Texture2D));		
		
		// Arrays hold three slots, but only 0 (normal) and 1 (pressed) are filled, and DrawGUI
		// reads no other index.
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

		// Centres the scaled background: width 800, texture 400 wide, scale 1.5 gives a 600-wide
		// rect at x = (800 - 600) / 2 = 100.
		rcBG = new Rect((gi.width - btBG.width * scale) / 2, (gi.height - btBG.height * scale) / 2, btBG.width * scale, btBG.height * scale);			
		// Agree sits 45% across and 85% down the background; Cancel uses 70% at the same height.
		rcAgree = new Rect(rcBG.x + rcBG.width * 0.45f, rcBG.y + rcBG.height * 0.85f, btAgree[0].width * scale, btAgree[0].height * scale);
		rcCancel = new Rect(rcBG.x + rcBG.width * 0.70f, rcBG.y + rcBG.height * 0.85f, btCancel[0].width * scale, btCancel[0].height * scale);
		rcPop = new Rect((gi.width-btPop.width*scale)/2, (gi.height-btPop.height*scale)/2,btPop.width*scale,btPop.height*scale);
		isPop = false;
		// Lets UpdateSub accept input; the strings start empty so each TextField gets a non-null
		// value.
		isShow = true;
		phoneNumber = string.Empty;
		eMail = string.Empty;
		passWord = string.Empty;
		nickName = string.Empty;
	}
	
	/// <summary>
	/// Returns at once while hidden, sliding, key-blocked or input is off. Presses count only on
	/// the mouse-down frame, and Agree is tested first when both rects contain the point.
	/// </summary>
	public virtual IEnumerator UpdateSub () {
		print("isKeyBlock = " + isKeyBlock);
		if((!isShow) || isSlideIn || isSlideOut || isKeyBlock || !gi.isInputAvail){ yield break; }
		var mp = gi.GetMousePos();
	
		if ( Input.GetMouseButtonDown(0) )
		{
			if(rcAgree.Contains(mp) && gi.isInputAvail && !isPop){
				isKeyBlock = false;
				activeBt = ACTIVE_AGREE;
				effectBt = ACTIVE_AGREE;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
			}else if(rcCancel.Contains(mp) && gi.isInputAvail && !isPop){
				isKeyBlock = false;
				activeBt = ACTIVE_CANCEL;							
				effectBt = ACTIVE_CANCEL;
				effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// The two waits total 0.3 s, longer than the 0.125 s flash, before OnLoginSlide
				// and then SetState(ACTIVE_LOGIN_ACCOUNT) go to this GameObject's components.
				yield return new WaitForSeconds(0.1f);
				
				yield return new WaitForSeconds(0.2f);
				SendMessage("OnLoginSlide");	
				SendMessage("SetState", guest2join_controller.ACTIVE_LOGIN_ACCOUNT);				
			}
		}else if ( Input.GetMouseButtonUp(0) ){
			// Release clears only the pressed look; a running flash keeps going.
			activeBt = ACTIVE_NONE;

		}
	}

	public virtual void DrawGUI () {
		if(isSlideIn){
				// Lerp clamps t at 1, so slideX lands exactly on the target after 1 s sliding in
				// (0.5 s out, factor 2); the equality test then ends the slide.
				slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time - startTime) * 1);
				if(slideX == (int)slideX_end)isSlideIn = false;
		}else if(isSlideOut){
				slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time - startTime) * 2);			
				if(slideX == (int)slideX_end)isSlideOut = false;
		}else{		
			slideX = slideX_end;
		}
		
		// pos shifts the background, labels, fields and buttons sideways together.
		var pos = slideX;	
	 	GUI.DrawTexture(new Rect(pos + rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
		GUI.Label( new Rect(pos + rcBG.x, rcBG.y + rcBG.height*0.12f , rcBG.width,rcBG.height),  gi.GetText(gi.TXT_PLEASE_INPUT_NICKNAME), nameSt) ;

		// nameSt is shared, so the alignment is switched back to UpperCenter for the next frame's
		// title and for DrawPop.
		nameSt.alignment = TextAnchor.UpperLeft;
		GUI.Label( new Rect(pos + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.3f, rcBG.width,rcBG.height),  "E-mail", nameSt) ;
		GUI.Label( new Rect(pos + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.4f, rcBG.width,rcBG.height),  "Password", nameSt) ;
		GUI.Label( new Rect(pos + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.5f, rcBG.width,rcBG.height),  "Nickname", nameSt) ;
		GUI.Label( new Rect(pos + rcBG.x + rcBG.width*0.18f, rcBG.y + rcBG.height*0.6f, rcBG.width,rcBG.height),  "Phone No.", nameSt) ;
		nameSt.alignment = TextAnchor.UpperCenter;
		
		// With input unavailable the fields still draw but are disabled; GUI.enabled is restored
		// after each one.
		if(!gi.isInputAvail) GUI.enabled = false;
		eMail = GUI.TextField(new Rect(pos + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.26f, rcBG.width*0.4f,gi.height*0.08f), eMail);
		if(!gi.isInputAvail) GUI.enabled = true;
		
		if(!gi.isInputAvail) GUI.enabled = false;
		passWord = GUI.TextField(new Rect(pos + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.36f, rcBG.width*0.4f,gi.height*0.08f), passWord);
		if(!gi.isInputAvail) GUI.enabled = true;
		
		if(!gi.isInputAvail) GUI.enabled = false;
		nickName = GUI.TextField(new Rect(pos + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.46f, rcBG.width*0.4f,gi.height*0.08f), nickName);
		if(!gi.isInputAvail) GUI.enabled = true;

		if(!gi.isInputAvail) GUI.enabled = false;
		phoneNumber = GUI.TextField(new Rect(pos + rcBG.x + rcBG.width*0.33f, rcBG.y + rcBG.height*0.56f, rcBG.width*0.4f,gi.height*0.08f), phoneNumber);
		if(!gi.isInputAvail) GUI.enabled = true;

		var bt_idx = ( ACTIVE_AGREE == activeBt) ? 1: 0; 
		GUI.DrawTexture(new Rect(pos + rcAgree.x, rcAgree.y, rcAgree.width, rcAgree.height), btAgree[bt_idx]);
		
		bt_idx = ( ACTIVE_CANCEL == activeBt) ? 1: 0; 
		GUI.DrawTexture(new Rect(pos + rcCancel.x, rcCancel.y, rcCancel.width, rcCancel.height), btCancel[bt_idx]);

		//-------Effect-------
		if( effectBt == ACTIVE_AGREE){
			// Scale runs 1 to 2 and opacity 1 to 0 over 0.125 s; at 0.0625 s scale is 1.5 and the
			// rect moves left by (w*1.5 - w)/2 = w/4 to stay centred.
			var scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
			var opacity  = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			
			var tempC = GUI.color;
			tempC.a = opacity;GUI.color = tempC;
			
			GUI.DrawTexture(new Rect(rcAgree.x - ((rcAgree.width * scale) - rcAgree.width)/2, rcAgree.y - ((rcAgree.height * scale) - rcAgree.height)/2,
			rcAgree.width * scale, rcAgree.height*scale), btEffect[1]);

	        // Resets alpha so later draws are not faded.
	        tempC = GUI.color;
	        tempC.a =1;GUI.color = tempC;
			// Scale reaches exactly 2 once t clamps, which ends the flash and clears both button
			// states.
			if(scale == 2){
				effectStartTime = -1;
				effectBt  = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;				
			}
		}else if( effectBt == ACTIVE_CANCEL){
			var scale = Mathf.Lerp(1, 2, (Time.time - effectStartTime) * 8);
			var opacity  = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			
			var tempC = GUI.color;
			tempC.a = opacity;GUI.color = tempC;
			
			GUI.DrawTexture(new Rect(rcCancel.x - ((rcCancel.width * scale) - rcCancel.width)/2, rcCancel.y - ((rcCancel.height * scale) - rcCancel.height)/2,
			rcCancel.width * scale, rcCancel.height*scale), btEffect[1]);

	        tempC = GUI.color;
	        tempC.a =1;GUI.color = tempC;
			if(scale == 2){
				effectStartTime = -1;
				effectBt  = ACTIVE_NONE;
				activeBt = ACTIVE_NONE;				
			}
		}

		//-------Pop--------	
		if(isPop)DrawPop();	
	}

	/// <summary>
	/// Grows the popup vertically from its current height to full over 0.5 s, holds it, then
	/// shrinks it to zero and clears isPop.
	/// </summary>
	public virtual void DrawPop(){		
		//slide in
		if(pop_isSlideIn){
			pop_slideX = Mathf.Lerp(pop_slideX,  rcPop.height, (Time.time - startTime) * 2);
			if(pop_slideX == rcPop.height){
				pop_isSlideIn = false;
				// Restarts the shared timer so the hold phase below counts from full height.
				startTime = Time.time;
			}
		}else if(pop_isSlideOut){
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time - startTime) * 3);
			if(pop_slideX == 0){
				pop_isSlideOut = false;
				isPop = false;
			}	
		}else{
			pop_slideX =rcPop.height;
			// Lerp(0, 5, elapsed) equals 5 only once elapsed reaches 1 s, so the popup holds for
			// one second before sliding out with a sound.
			var t = Mathf.Lerp(0, 5, (Time.time - startTime) * 1);			
			if(t == 5){ pop_isSlideOut = true; startTime = Time.time; sfx.Play(play_sound.SFX_SLIDE_02);}
		}
		
		var pos = pop_slideX;
		// Keeps the shrinking band centred: full height 200 and pos 100 give pos_fix 50.
		var pos_fix = (rcPop.height / 2) - (pos / 2);
		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y  + pos_fix , rcPop.width, pos), btPop);
		
		nameSt.alignment = TextAnchor.MiddleCenter;
		// Popup text is grey; colour and alignment go back to white and UpperCenter below so
		// DrawGUI's labels are unaffected.
		nameSt.normal.textColor = new Color(0.4f,0.4f,0.4f);
		
		if(!isEmail)GUI.Label(new Rect(rcPop.x, rcPop.y + pos_fix, rcPop.width, pos), gi.GetText(gi.TXT_CANT_USE_EMAIL), nameSt);
		else if(!isPassword)GUI.Label(new Rect(rcPop.x, rcPop.y + pos_fix, rcPop.width, pos), gi.GetText(gi.TXT_CANT_USE_PASSWORD), nameSt);
		else if(!isNickname)GUI.Label(new Rect(rcPop.x, rcPop.y + pos_fix, rcPop.width, pos), gi.GetText(gi.TXT_CANT_USE_NICKNAME), nameSt);

		// Clears the key block on every frame the popup is drawn.
		isKeyBlock = false;
		
		nameSt.normal.textColor = new Color(1f,1f,1f);
		nameSt.alignment = TextAnchor.UpperCenter;
	}
	
	public virtual void Main () {
	}
}
