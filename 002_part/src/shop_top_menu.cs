/*
 * Draws and runs the shop's top bar: a background strip, a main title, a sub title for the current
 * shop page, and Help and Back buttons. LoadRes must run first, because it looks up the shared
 * components, loads textures from the asset bundle and computes every scaled rect. ShowShopTopMenu
 * and HideShopTopMenu only set the slide state. DrawGUI animates that state each frame and draws
 * the bar, and UpdateSub reads clicks and Escape. Button actions reach sibling components through
 * SendMessage and the static shop_controller.ACTIVE_STATE.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shop_top_menu : MonoBehaviour {
	private game_info gi;
	private shop_controller con;
	private play_sound sfx;
	private Texture2D	bg;
	private Texture2D[]	btHelp;
	private Texture2D[]	btBack;
	private Texture2D[]	btTitle;
	/// <summary>
	/// All rects are computed once in LoadRes from texture sizes times scale.
	/// </summary>
	private Rect		rcBG, rcHelp, rcBack, rcMainTitle, rcSubTitle;
	private float		scale, startTime;
	/// <summary>
	/// isShow gates both drawing and input, and either slide flag blocks input until DrawGUI clears
	/// it.
	/// </summary>
	private bool		isShow, isSlideIn, isSlideOut;
	/// <summary>
	/// Vertical offset of the bar, running from -rcBG.height (hidden above the screen) to 0
	/// (resting).
	/// </summary>
	private int			slideY;
	public static int	ACTIVE_NONE		= -1;
	public static int	ACTIVE_HELP		= 0;
	public static int	ACTIVE_BACK		= 1;
	/// <summary>
	/// activeBt picks the pressed texture (index 1), while effectBt picks which button plays the
	/// expanding effect.
	/// </summary>
	private int			activeBt		= ACTIVE_NONE;
	private int			effectBt		= ACTIVE_NONE;
	private float		effectStartTime;
	
	public void LoadRes (AssetBundle ab) {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		con = (shop_controller)GetComponent(typeof(shop_controller));

		bg = (Texture2D)ab.Load("Sub_Dogout_Top", typeof(Texture2D));
		
		// Index 0 is the main shop title, and indexes 1 to 5 are drawn as the sub title at
		// ACTIVE_STATE+1.
		btTitle = new Texture2D[6];
		btTitle[0] = (Texture2D)ab.Load("Sub_Title_Shop", typeof(Texture2D));
		btTitle[1] = (Texture2D)ab.Load("Sub_Title_Character", typeof(Texture2D));
		btTitle[2] = (Texture2D)ab.Load("Sub_Title_Costume", typeof(Texture2D));
		btTitle[3] = (Texture2D)ab.Load("Sub_Title_Item", typeof(Texture2D));
		btTitle[4] = (Texture2D)ab.Load("Sub_Title_Stadium", typeof(Texture2D));
		btTitle[5] = (Texture2D)ab.Load("Sub_Title_SpecialPitch", typeof(Texture2D));

		// Index 0 is the normal image, 1 the pressed image and 2 the image drawn by the click
		// effect.
		btHelp = new Texture2D[3];
		btHelp[0] = (Texture2D)ab.Load("Main_Btn_Help_no", typeof(Texture2D));
		btHelp[1] = (Texture2D)ab.Load("Main_Btn_Help_pr", typeof(Texture2D));
		btHelp[2] = (Texture2D)ab.Load("Main_Btn_Help_pr", typeof(Texture2D));

		btBack = new Texture2D[3];
		btBack[0] = (Texture2D)ab.Load("Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D)ab.Load("Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D)ab.Load("Btn_Back_eff", typeof(Texture2D));
		
		scale = gi.GetScale();
		
		// Bar height is the scaled help-button height plus 10% of its unscaled height, so height
		// 100 and scale 0.5 give 50 + 10 = 60.
		rcBG = new Rect(0, 0, gi.width, 
					btHelp[0].height * scale + btHelp[0].height * 0.1f);
		
		rcMainTitle = new Rect(rcBG.x + rcBG.width * 0.01f, 
						   rcBG.y + rcBG.height * 0.1f,
						   btTitle[0].width * scale,
						   btTitle[0].height * scale);
		rcSubTitle = new Rect(rcBG.x + rcBG.width * 0.2f, 
						   rcBG.y + rcBG.height * 0.1f,
						   btTitle[1].width * scale,
						   btTitle[1].height * scale);
		
		// Help sits at 80% and Back at 90% of screen width, so a width of 1280 gives x = 1024 and
		// 1152.
		rcHelp = new Rect(gi.width * 0.8f, 
						   0,
						   btHelp[0].width * scale,
						   btHelp[0].height * scale);
		rcBack = new Rect(gi.width * 0.9f, 
						   0,
						   btBack[0].width * scale,
						   btBack[0].height * scale);
	}
	
	public void UnloadResources () {
		isShow = false;
	}
	public void ShowShopTopMenu () {
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0;
		
		// Starts fully above the screen so that DrawGUI slides the bar down to 0.
		slideY = (int)-rcBG.height;
	}
	public void HideShopTopMenu () {
		startTime = Time.time;
		isSlideOut = true;
		
		// Slide-out starts from the resting position.
		slideY = 0;
	}
	
	public IEnumerator OnClickedHelp () {
		effectBt = ACTIVE_HELP;
		effectStartTime = Time.time;
		sfx.Play(play_sound.SFX_TICK_02);
		// A negative state (no sub page) opens help page 0.
		int page = (shop_controller.ACTIVE_STATE >= 0) ?
				   shop_controller.ACTIVE_STATE : 0;
		// The 0.2 s wait lets the click effect show before help slides in, and the 0.1 s wait
		// comes before the state switch.
		yield return new WaitForSeconds(0.2f);
		SendMessage("ShopHelpSlide", page);
		yield return new WaitForSeconds(0.1f);
		SendMessage("SetStateShop", shop_controller.ACTIVE_SHOP_HELP);
	}
	
	/// <summary>
	/// On the top-level shop page, Back leaves the scene. On any of the five sub pages it asks the
	/// sub page to slide out instead.
	/// </summary>
	public void OnClickedExit () {
		if (shop_controller.ACTIVE_STATE == shop_controller.ACTIVE_SHOP_NONE)
			SendMessage("ClickedShopTopMenu", "Back");
			
		activeBt = ACTIVE_BACK;
		effectBt = ACTIVE_BACK;
		startTime = Time.time;
		effectStartTime = Time.time;
		
		int state = shop_controller.ACTIVE_STATE;
		if (state == shop_controller.ACTIVE_SHOP_CHARACTER
			|| state == shop_controller.ACTIVE_SHOP_COSTUME
			|| state == shop_controller.ACTIVE_SHOP_ITEM
			|| state == shop_controller.ACTIVE_SHOP_STADIUM
			|| state == shop_controller.ACTIVE_SHOP_SPECIALPITCH)
			SendMessage("OnShopIsSlideOut_sub");
		
		sfx.Play(play_sound.SFX_TOUCH);
	}
	
	public void UpdateSub () {
		// Input is ignored while this bar or any main or sub panel of the controller is sliding,
		// or while input is unavailable.
		if (isShow == false || isSlideIn || isSlideOut || gi.isInputAvail == false
			|| con.isSlideIn_main || con.isSlideOut_main
			|| con.isSlideIn_sub || con.isSlideOut_sub)
			return;
		
		Vector3 mousePos = gi.GetMousePos();
		if (Input.GetMouseButtonDown(0)) {
			if (rcHelp.Contains(mousePos)
				&& shop_controller.ACTIVE_STATE != shop_controller.ACTIVE_SHOP_SPECIALPITCH)	// 밸런스페이지는 h버튼 없음
				SendMessage("OnClickedHelp");
			else if (rcBack.Contains(mousePos))
				OnClickedExit();
						
		} else if (Input.GetMouseButtonUp(0)) {
			// Releasing the mouse clears the pressed look.
			activeBt = ACTIVE_NONE;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
			OnClickedExit();
		
	}
	
	/// <summary>
	/// Hides every menu, waits 0.4 s for their slide-outs, then starts the fade, whose fn string
	/// comes back to OnFadeOutComplete.
	/// </summary>
	public IEnumerator ClickedShopTopMenu (string fn) {
		SendMessage("HideShopTopMenu");
		SendMessage("HideBottomMenu");
		SendMessage("HideShopSideInfoMenu");
		SendMessage("HideShopSideCharMenu");
		SendMessage("HideShopSideMoveMenu");
		yield return new WaitForSeconds(0.4f);
		SendMessage("StartFadeOut", fn);
	}	
	/// <summary>
	/// "Help" loads the help scene and "Back" loads con.preScene. Any other value only unloads and
	/// saves.
	/// </summary>
	public void OnFadeOutComplete (string fn) {
		SendMessage("UnloadResources");
		gi.SaveGameInfo();
		if (fn == "Help")
			Application.LoadLevel("help");
		else if (fn == "Back")
			Application.LoadLevel(con.preScene);
	}
		
	public void DrawGUI () {
		if (isShow == false)
			return;
			
		if (isSlideIn) {
			// Each frame lerps from the current slideY, so the bar eases in and reaches 0 no later
			// than 0.5 s (t = 1). The int cast lets the exact comparison end the slide.
			slideY = (int)Mathf.Lerp(slideY, 0,
				(Time.time - startTime) * 2);
			if (slideY == 0)
				isSlideIn = false;
				
		} else if (isSlideOut) {
			// A factor of 3 finishes the slide-out within 1/3 s, after which drawing stops.
			slideY = (int)Mathf.Lerp(slideY, -rcBG.height,
				(Time.time - startTime) * 3);
			if (slideY == (int)-rcBG.height) {
				isSlideOut = false;
				isShow = false;
			}
		} else {
			slideY = (int)rcBG.y;
		}
		
		int drawY = slideY;
		GUI.DrawTexture(new Rect(0, drawY, rcBG.width, rcBG.height), bg);
		// Buttons sit 5% of the bar height below the slide offset and move with the bar. The
		// titles use their fixed rect y.
		drawY = (int)(drawY + rcBG.height * 0.05f);
		GUI.DrawTexture(new Rect(rcMainTitle.x, rcMainTitle.y,
								 rcMainTitle.width, rcMainTitle.height), btTitle[0]);
		if (shop_controller.ACTIVE_STATE != shop_controller.ACTIVE_SHOP_NONE)
			GUI.DrawTexture(new Rect(rcSubTitle.x, rcSubTitle.y,
									 rcSubTitle.width, rcSubTitle.height), btTitle[shop_controller.ACTIVE_STATE+1]);
		
		// 밸런스페이지에선 h버튼 숨기기
		var btType = (activeBt == ACTIVE_HELP) ? 1 : 0;
		if (shop_controller.ACTIVE_STATE != shop_controller.ACTIVE_SHOP_SPECIALPITCH)
			GUI.DrawTexture(new Rect(rcHelp.x, drawY,
									 rcHelp.width, rcHelp.height), btHelp[btType]);
		btType = (activeBt == ACTIVE_BACK) ? 1 : 0;
		GUI.DrawTexture(new Rect(rcBack.x, drawY,
								 rcBack.width, rcBack.height), btBack[btType]);
		
		if (effectBt == ACTIVE_HELP) {
			// Over 1/8 s the effect grows from 1x to 3x and fades from alpha 1 to 0. At 0.0625 s
			// it is at size 2 and alpha 0.5. Lerp clamps t, so size lands exactly on 3.
			float size = Mathf.Lerp(1, 3, (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color color = GUI.color;
			color.a = alpha; GUI.color = color;
			// Subtracting half of the extra width and height keeps the enlarged image centered on
			// the button.
			GUI.DrawTexture(new Rect(rcHelp.x - (rcHelp.width*size - rcHelp.width)/2,
									 rcHelp.y - (rcHelp.height*size - rcHelp.height)/2,
										  rcHelp.width*size, rcHelp.height*size), btHelp[2]);
			color = GUI.color;
			// Restores full alpha so later GUI draws are not faded.
			color.a = 1; GUI.color = color;
			if (size == 3) {
				effectBt = ACTIVE_NONE;
				effectStartTime = -1;
			}
		} else if (effectBt == ACTIVE_BACK) {
			float size = Mathf.Lerp(1, 3, (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime) * 8);
			Color color = GUI.color;
			color.a = alpha; GUI.color = color;
			GUI.DrawTexture(new Rect(rcBack.x - (rcBack.width*size - rcBack.width)/2,
									 rcBack.y - (rcBack.height*size - rcBack.height)/2,
										  rcBack.width*size, rcBack.height*size), btBack[2]);
			color = GUI.color;
			color.a = 1; GUI.color = color;
			if (size == 3) {
				effectStartTime = -1;
			}
		}	
	}
}
