/*
 * Draws and animates a right-hand side panel with Unity's immediate-mode GUI: the current
 * character's name, description, up to six pitch icons and three ability bars, plus a button that
 * opens a yes/no popup. LoadRes loads the textures and lays out the rectangles, and Start builds
 * the text styles. ShowShopSideInfoMenu and HideShopSideInfoMenu set slide flags and a start time,
 * which DrawGUI advances every frame. UpdateSub turns mouse presses into activeBt/effectBt choices
 * with timestamps; DrawGUI and Popup then play each button's expand-and-fade effect and act when
 * it ends. Shared state comes from the game_info object, mainly curChar and slots.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class creative_side_character : MonoBehaviour
{
	private game_info gi;
	play_sound sfx;
	creative_controller con;
	private GUIStyle numSt, nameSt, popupSt, nameLSt;
	private Texture2D bg;
	private Texture2D[] btBallIconBG, btBallIcon, btEmploy, btGauge, btYes, btNo, btPopCancel;
	private Texture2D btEmployed, btPopup;
	private Rect rcBG, rcBallIconBG, rcBallIcon, rcEmploy, rcGaugeBG, rcGaugeBGTail, rcPop, rcPopBuy, rcPopCancel;
	private Rect rcPopPlusPower, rcPopPlusContact, rcPopPlusHp;
	/// <summary>
	/// scaleW is always set equal to scaleH, so every texture keeps its aspect ratio. startTime is
	/// the common clock for all four slide animations.
	/// </summary>
	private float scaleH, scaleW, startTime;
	/// <summary>
	/// isShow stays false until LoadRes runs, and it turns false again after a slide-out; while it
	/// is false, DrawGUI and UpdateSub do nothing.
	/// </summary>
	private bool isShow, isKeyBlock, isSlideInX, isSlideOutX, isSlideInY, isSlideOutY;
	private int slideX, slideY;
	/// <summary>
	/// Menu states returned by ActiveState; setState starts at -1 until ShowShopSideInfoMenu or a
	/// draw sets it.
	/// </summary>
	private int STATE_INFO_MENU_NONE = 0, STATE_INFO_MENU_EMPLOY = 1;
	private int setState = -1;
	private bool isPop = false;
	/// <summary>
	/// activeBt selects the pressed texture and is cleared on mouse up. effectBt stays set so that
	/// the button's expand-and-fade effect can finish after release.
	/// </summary>
	public static int ACTIVE_NONE = -1, ACTIVE_EMPLOY = 0, ACTIVE_BUY = 1, ACTIVE_CANCEL = 2;
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime, popupStartTime;
	private float power, contact, hp;
	/// <summary>
	/// Ability value that fills a whole gauge; LoadRes sets it to 100.
	/// </summary>
	private int maxAbility;

	/// <summary>
	/// Must run before the first DrawGUI: it fills every texture, sfx, con and the layout
	/// rectangles, then sets isShow. It starts with slideX at the screen width, so the panel begins
	/// off-screen on the right.
	/// </summary>
	public virtual void LoadRes(AssetBundle dugout, AssetBundle shop)
	{
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		slideX = gi.width;
		con = (creative_controller) GetComponent(typeof(creative_controller));
		bg = (Texture2D) dugout.Load("Shop_Bg_Character", typeof(Texture2D));
		btBallIconBG = new Texture2D[2];
		btBallIconBG[0] = (Texture2D) dugout.Load("Sub_Picth_Slot02", typeof(Texture2D));
		btBallIconBG[1] = (Texture2D) dugout.Load("Sub_Picth_Slot01", typeof(Texture2D));
		btBallIcon = new Texture2D[gi.PITCH_MAX];
		btBallIcon[gi.PITCH_CHANGE_UP] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Changeup", typeof(Texture2D));
		btBallIcon[gi.PITCH_CURVE] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Curve", typeof(Texture2D));
		btBallIcon[gi.PITCH_FORK] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Fork", typeof(Texture2D));
		btBallIcon[gi.PITCH_TWO_SEAM] = (Texture2D) dugout.Load("Icon_Pitch_Ball_TwoSeam", typeof(Texture2D));
		btBallIcon[gi.PITCH_FOUR_SEAM] = (Texture2D) dugout.Load("Icon_Pitch_Ball_FourSeam", typeof(Texture2D));
		btBallIcon[gi.PITCH_KNUCKLE] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Knuckle", typeof(Texture2D));
		btBallIcon[gi.PITCH_SCREW] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Screw", typeof(Texture2D));
		btBallIcon[gi.PITCH_SINKER] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Sinker", typeof(Texture2D));
		btBallIcon[gi.PITCH_SLIDER] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Slider", typeof(Texture2D));
		
		Debug.Log(" gi.PITCH_MAX = " + gi.PITCH_MAX);
		Debug.Log(" gi.PITCH_SLIDER_II = " + gi.PITCH_SLIDER_II);
		
		// The _II pitch indices reuse the base pitch textures, so both variants show the same
		// icon.
		btBallIcon[gi.PITCH_SLIDER_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Slider", typeof(Texture2D));
		btBallIcon[gi.PITCH_CURVE_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Curve", typeof(Texture2D));
		btBallIcon[gi.PITCH_SINKER_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Sinker", typeof(Texture2D));
		btBallIcon[gi.PITCH_TWO_SEAM_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_TwoSeam", typeof(Texture2D));
		btBallIcon[gi.PITCH_FORK_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Fork", typeof(Texture2D));
		btBallIcon[gi.PITCH_KNUCKLE_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Knuckle", typeof(Texture2D));
		btBallIcon[gi.PITCH_SCREW_II] = (Texture2D) dugout.Load("Icon_Pitch_Ball_Screw", typeof(Texture2D));

		btEmploy = new Texture2D[3];
		btEmploy[0] = (Texture2D) shop.Load("Btn_Employ_no", typeof(Texture2D));
		btEmploy[1] = (Texture2D) shop.Load("Btn_Employ_pr", typeof(Texture2D));
		btEmploy[2] = (Texture2D) shop.Load("Btn_Employ_eff", typeof(Texture2D));

		btYes = new Texture2D[2];
		btYes[0] = (Texture2D) Resources.Load("gui/Btn_Yes_no", typeof(Texture2D));
		btYes[1] = (Texture2D) Resources.Load("gui/Btn_Yes_pr", typeof(Texture2D));
		btNo = new Texture2D[2];
		btNo[0] = (Texture2D) Resources.Load("gui/Btn_No_no", typeof(Texture2D));
		btNo[1] = (Texture2D) Resources.Load("gui/Btn_No_pr", typeof(Texture2D));

		btGauge = new Texture2D[7];
		btGauge[0] = (Texture2D) dugout.Load("Dogout_Info_Bg_back", typeof(Texture2D));
		btGauge[1] = (Texture2D) dugout.Load("gauge_red", typeof(Texture2D));
		btGauge[2] = (Texture2D) dugout.Load("gauge_yellow", typeof(Texture2D));
		btGauge[3] = (Texture2D) dugout.Load("gauge_green", typeof(Texture2D));
		btGauge[4] = (Texture2D) dugout.Load("gauge_red_tail", typeof(Texture2D));
		btGauge[5] = (Texture2D) dugout.Load("gauge_yellow_tail", typeof(Texture2D));
		btGauge[6] = (Texture2D) dugout.Load("gauge_green_tail", typeof(Texture2D));

		btPopup = (Texture2D) dugout.Load("Popup_Bg", typeof(Texture2D));
		btPopCancel = new Texture2D[3];
		btPopCancel[0] = (Texture2D) shop.Load("Btn_Cancel_no", typeof(Texture2D));
		btPopCancel[1] = (Texture2D) shop.Load("Btn_Cancel_pr", typeof(Texture2D));
		btPopCancel[2] = (Texture2D) Resources.Load("gui/button_effect", typeof(Texture2D));

		// One uniform scale from game_info is applied to every texture size below.
		scaleH = gi.GetScale();
		scaleW = scaleH;

		// The panel is anchored to the right edge, with a gap of 2% of its own width, and sits 17%
		// of the way down the screen.
		rcBG = new Rect(gi.width - bg.width*scaleW*1.02f, gi.height*0.17f, bg.width*scaleW, bg.height*scaleH);
		// The employ button is centred horizontally in the panel at 82% of its height. This is its
		// resting position, which UpdateSub hit-tests directly.
		rcEmploy = new Rect(rcBG.x+(rcBG.width-btEmploy[0].width*scaleH)/2, rcBG.y + rcBG.height*0.82f, btEmploy[0].width*scaleH, btEmploy[0].height*scaleH);
		rcGaugeBG = new Rect(rcBG.x+rcBG.width*0.03f, rcBG.y+btGauge[0].height*scaleH*2, btGauge[0].width*scaleW, btGauge[0].height*scaleH);
		rcGaugeBGTail = new Rect(0, 0, btGauge[4].width*scaleW, btGauge[4].height*scaleH);
		rcBallIconBG = new Rect(0, 0, btBallIconBG[0].width*scaleH, btBallIconBG[0].height*scaleH);
		// Every ball icon is drawn at the size of element 0 of btBallIcon.
		rcBallIcon = new Rect(0, 0, btBallIcon[0].width*scaleH, btBallIcon[0].height*scaleH);

		// The popup is centred on the screen; the yes and no buttons sit at 20% and 50% of its
		// width and 70% of its height.
		rcPop = new Rect((gi.width - btPopup.width*scaleH)/2, (gi.height - btPopup.height*scaleH)/2, btPopup.width*scaleW, btPopup.height*scaleH);
		rcPopBuy = new Rect(rcPop.x+rcPop.width*0.2f, rcPop.y+rcPop.height*0.7f, btPopCancel[0].width*scaleH, btPopCancel[0].height*scaleH);
		rcPopCancel = new Rect(rcPop.x+rcPop.width*0.5f, rcPop.y+rcPop.height*0.7f, btPopCancel[0].width*scaleH, btPopCancel[0].height*scaleH);

		maxAbility = 100;
		isShow = true;
	}

	public virtual void Start()
	{
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list list = (font_list) GameObject.Find("GameInfo").GetComponent(typeof(font_list));

		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(0.7f, 0.7f, 0.7f);
		// Screens taller than 480 pixels get the larger font size for every style here.
		numSt.font = (gi.height > 480) ? list.font24  : list.font16;

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		if (gi.IsLangKr())
			nameSt.font = (gi.height > 480) ? list.han19 : list.han12;
		else if (gi.IsLangEn())
			nameSt.font = (gi.height > 480) ? list.font16 : list.font12;
		else
			nameSt.font = (gi.height > 480) ? list.japan19 : list.japan12;

		nameSt.wordWrap = true;

		popupSt = new GUIStyle();
		popupSt.alignment = TextAnchor.MiddleCenter;
		popupSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		if (!gi.IsLangJp())
			popupSt.font = (gi.height > 480) ? list.font24  : list.font16;
		else
			popupSt.font = (gi.height > 480) ? list.japan19  : list.japan12;
		popupSt.wordWrap = true;

		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.LowerLeft;
		// nameLSt is the large name label at the top of the panel; nameSt wraps the multi-line
		// description.
		nameLSt.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
		if (!gi.IsLangJp())
			nameLSt.font = (gi.height > 480) ? list.font24 : list.font16;
		else
			nameLSt.font = (gi.height > 480) ? list.japan24 : list.japan19;
	}

	/// <summary>
	/// Restarts the slide-in from the right edge (slideX = gi.width toward rcBG.x) and clears the
	/// effect and popup timers.
	/// </summary>
	public virtual void ShowShopSideInfoMenu()
	{
		startTime = Time.time;
		isSlideInX = true;
		isSlideOutX = false;
		isSlideInY = false;
		isSlideOutY = false;

		setState = STATE_INFO_MENU_NONE;
		effectStartTime = 0;
		popupStartTime = 0;

		slideX = gi.width;
		slideY = 0;
	}

	/// <summary>
	/// Coroutine: it plays a tick, waits 0.2 s, sends hide messages for five menus on this
	/// GameObject, waits another 0.2 s, then zooms the field of view to 80 and starts a fade-out
	/// with fn. Plain SendMessage logs an error if nothing on the object handles a message.
	/// </summary>
	public virtual IEnumerator ClickedShopSideInfoMenu(String fn){
		sfx.Play(play_sound.SFX_TICK_02);
		yield return new WaitForSeconds(0.2f);
		
		SendMessage("HideShopTopMenu");
		SendMessage("HideShopBottomMenu");
		SendMessage("HideShopSideInfoMenu");
		SendMessage("HideShopSideCharMenu");
		SendMessage("HideShopSideMoveMenu");
		
		yield return new WaitForSeconds(0.2f);
		SendMessage("ZoomFov", 80f);
		SendMessage("StartFadeOut", fn);
	}

	/// <summary>
	/// Slides from the panel's resting x back to gi.width. DrawGUI tests isSlideInX first, so a
	/// hide during a slide-in completes the slide-in on the next frame (slideX already equals
	/// rcBG.x) and only then slides out.
	/// </summary>
	public virtual void HideShopSideInfoMenu()
	{
		startTime = Time.time;
		isSlideOutX = true;
		slideX = (int) (rcBG.x);
		slideY = 0;
	}

	public virtual int ActiveState()
	{
		return setState;
	}

	/// <summary>
	/// Reports whether the popup is open.
	/// </summary>
	public virtual bool setPop()
	{
		return isPop;
	}

	/// <summary>
	/// Ignores input while the panel is hidden, moving horizontally or key-blocked, or while
	/// game_info reports input unavailable. This keeps the hit rectangles, which are stored at the
	/// resting position, aligned with what is drawn.
	/// </summary>
	public virtual void UpdateSub()
	{
		if (!isShow || isSlideInX || isSlideOutX || isKeyBlock || !gi.isInputAvail)
			return;

		Vector2 mousePos = gi.GetMousePos();

		// mouse down
		if (Input.GetMouseButtonDown(0)){
			// The whole press handling applies only when the controller's selected slot is below
			// 2. The else-if below pairs with the inner if, so popup buttons are tested only while
			// the popup is open.
			if (con.SelectedSlot() < 2)
				if (setState == STATE_INFO_MENU_EMPLOY && !isPop){
					if (rcEmploy.Contains(mousePos)) {
						activeBt = ACTIVE_EMPLOY;
						effectBt = ACTIVE_EMPLOY;
						effectStartTime = Time.time;
						// popupStartTime starts the 1-second timer that Popup uses to close the
						// popup on its own when no slot is free.
						popupStartTime = Time.time;
						isSlideInY = true;
						isPop = true;
						sfx.Play(play_sound.SFX_BUTTON_02);
					}
					else{
						// The hit area spans the six icon slots, each spaced 1.1 slot widths
						// apart, so its width is 6.6 slot widths starting at 17% of the panel
						// width.
						Rect rcIcon = new Rect(rcBG.x+rcBG.width*0.17f, rcBG.y+rcBG.height*0.40f, rcBallIconBG.width*1.1f*6, rcBallIconBG.height);
						if (rcIcon.Contains(mousePos))
							SendMessage("ShowDlgPitchInfo", gi.curChar);
					}

				}
				else if (isPop) {
					if (rcPopBuy.Contains(mousePos)) {
						activeBt = ACTIVE_BUY;
						effectBt = ACTIVE_BUY;
						effectStartTime = Time.time;
						sfx.Play(play_sound.SFX_BUTTON_02);
					}
					else if (rcPopCancel.Contains(mousePos)) {
						activeBt = ACTIVE_CANCEL;
						effectBt = ACTIVE_CANCEL;
						effectStartTime = Time.time;
						sfx.Play(play_sound.SFX_BUZZER_02);
					}
				}
		}
		else if (Input.GetMouseButtonUp(0)){
			// Only the pressed look is cleared here; effectBt keeps the effect running.
			activeBt = ACTIVE_NONE;
		}

	}

	/// <summary>
	/// ad is added to every x coordinate of the sliding panel. Slides use Lerp from the current
	/// value, with t = elapsed time × speed, so they ease out. Mathf.Lerp clamps t at 1, which
	/// guarantees the exact target: 0.5 s for slide-in, about 0.33 s for slide-out and 0.2 s for
	/// the y slides.
	/// </summary>
	public virtual void DrawGUI(float ad)
	{
		if (!isShow)
			return;

		// in x
		if (isSlideInX){
			slideX = (int) (Mathf.Lerp(slideX, rcBG.x, (Time.time-startTime)*2));
			
			// The int cast truncates, so the match is against the truncated rcBG.x. When the
			// slide-in ends, PlayGuestMode is sent for users with idType 3; every other user gets
			// a notify dialog.
			if (slideX == UnityBuiltins.parseInt(rcBG.x)){
				isSlideInX = false;
				
				if (gi.curUser.idType == 3){
					SendMessage("PlayGuestMode");
				}
				else
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_FIRST_CHAR_SELECT));
				
			}
		}
		// out x
		else if (isSlideOutX){
			slideX = (int) (Mathf.Lerp(slideX, gi.width, (Time.time-startTime)*3));
			if (slideX == UnityBuiltins.parseInt(gi.width)){
				isSlideOutX = false;
				
				isShow = false;
			}			
		}

		// in y
		if (isSlideInY){
			// This also measures time from startTime, which is set at show or hide rather than at
			// the click, so t is usually already 1 and slideY reaches 70 in one frame.
			slideY = (int) (Mathf.Lerp(slideY, 70, (Time.time-startTime)*5));
			if (slideY == UnityBuiltins.parseInt(70))
				isSlideInY = false;
		}
		// out y
		else if (isSlideOutY){
			slideY = (int) (Mathf.Lerp(slideY, 0, (Time.time-startTime)*5));
			if (slideY == UnityBuiltins.parseInt(0))
				isSlideOutY = false;
		}

		// Bar length is the gauge width scaled by raw value / maxAbility. For example, a 200-pixel
		// gauge and a raw power of 50 give 200 / 100 × 50 = 100 pixels, and the tail cap is drawn
		// at that end.
		power = rcGaugeBG.width / maxAbility * gi.curChar.GetRawPower();
		contact = rcGaugeBG.width / maxAbility * gi.curChar.GetRawContact();
		hp = rcGaugeBG.width / maxAbility * gi.curChar.GetRawHP();

		float xx = slideX;
		// Gauge backgrounds and bars are drawn before bg, so the panel background is painted over
		// them.
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.37f, rcBG.y+rcBG.height*0.575f, rcGaugeBG.width, rcGaugeBG.height), btGauge[0]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.37f, rcBG.y+rcBG.height*0.66f, rcGaugeBG.width, rcGaugeBG.height), btGauge[0]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.37f, rcBG.y+rcBG.height*0.75f, rcGaugeBG.width, rcGaugeBG.height), btGauge[0]);

		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.363f, rcBG.y+rcBG.height*0.575f, power, rcGaugeBG.height), btGauge[1]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.363f+power, rcBG.y+rcBG.height*0.575f, rcGaugeBGTail.width, rcGaugeBGTail.height), btGauge[4]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.363f, rcBG.y+rcBG.height*0.66f, contact, rcGaugeBG.height), btGauge[2]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.363f+contact, rcBG.y+rcBG.height*0.66f, rcGaugeBGTail.width, rcGaugeBGTail.height), btGauge[5]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.363f, rcBG.y+rcBG.height*0.75f, hp, rcGaugeBG.height), btGauge[3]);
		GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.363f+hp, rcBG.y+rcBG.height*0.75f, rcGaugeBGTail.width, rcGaugeBGTail.height), btGauge[6]);

		GUI.DrawTexture(new Rect(ad+xx, rcBG.y, rcBG.width, rcBG.height), bg);
		GUI.Label(new Rect(ad+xx+rcBG.width*0.05f, rcBG.y+rcBG.height*0.05f, rcBG.width*0.3f, gi.height*0.05f), gi.curChar.charName, nameLSt);
		
		String st ="Free";
		GUI.Label(new Rect(ad+xx+rcBG.width*0.1f, rcBG.y+rcBG.height*0.15f, rcBG.width*0.3f, gi.height*0.05f), st, numSt);
		GUI.Label(new Rect(ad+xx+rcBG.width*0.05f, rcBG.y+rcBG.height*0.24f, rcBG.width*0.9f, gi.height*0.2f), gi.curChar.desc, nameSt);

		xx = slideX;
		// Always draws six slot frames; an icon is drawn only where the character has a non-null
		// pitch at that index, looked up by its idx.
		for (int i=0; i<6; i++){
			GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.17f+rcBallIconBG.width*1.1f*i, rcBG.y+rcBG.height*0.40f, rcBallIconBG.width, rcBallIconBG.height), btBallIconBG[0]);
			if (i < gi.curChar.pitchings.Length && gi.curChar.pitchings[i] != null)
				GUI.DrawTexture(new Rect(ad+xx+rcBG.width*0.178f+rcBallIconBG.width*1.1f*i, rcBG.y+rcBG.height*0.41f, rcBallIcon.width, rcBallIcon.height), btBallIcon[gi.curChar.pitchings[i].idx]);
		}

		
		power = rcGaugeBG.width / maxAbility * gi.curChar.GetRawPower();
		userCharAll();


		// employ button
		if (con.SelectedSlot() < 2)
			if (setState == STATE_INFO_MENU_EMPLOY || isPop){
				// Subtracting rcBG.x and adding slideX moves the button with the panel. At rest xx
				// equals rcBG.x, so it is drawn exactly at the rcEmploy rectangle that UpdateSub
				// hit-tests.
				int state = activeBt == ACTIVE_EMPLOY ? 1:0;
				GUI.DrawTexture(new Rect(ad+xx-rcBG.x+rcEmploy.x, rcEmploy.y, rcEmploy.width, rcEmploy.height), btEmploy[state]);
			}

		// pop up
		if (isPop)
			Popup(0, 0);

		// effect
		if (effectBt == ACTIVE_EMPLOY){
			// Over 0.125 s (t × 8 reaches 1) the effect doubles in size and fades to transparent.
			// Its rectangle is shifted by half the growth so it stays centred on the button.
			float effScale = Mathf.Lerp(1, 2, (Time.time - effectStartTime)*8);
			float effAlpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
			
			Color color = GUI.color;
			color.a = effAlpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(rcEmploy.x-(rcEmploy.width*effScale-rcEmploy.width)/2, rcEmploy.y-(rcEmploy.height*effScale-rcEmploy.height)/2, rcEmploy.width*effScale, rcEmploy.height*effScale), btEmploy[2]);
			color = GUI.color;
			color.a = 1;
			// Alpha is restored to 1 so the rest of the GUI is not drawn faded.
			GUI.color = color;
			
			if (effScale == 2){
				// With the start time at -1, the elapsed time stays above 0.125 s, so the scale
				// stays at 2 and the alpha at 0 on later frames.
				effectStartTime = -1;
			}
		}
	}

	/// <summary>
	/// Ends with setState at STATE_INFO_MENU_EMPLOY; DrawGUI calls it every frame, and that value
	/// enables the employ button and its hit test.
	/// </summary>
	public virtual void userCharAll()
	{
		setState = STATE_INFO_MENU_NONE;
		setState = STATE_INFO_MENU_EMPLOY;
	}

	/// <summary>
	/// The popup always draws at rcPop, centred on the screen. The layout depends on whether
	/// gi.slots has a free entry, meaning one that is null or has an empty charName.
	/// </summary>
	public virtual void Popup(float x, float y)
	{
		GUI.DrawTexture(new Rect(rcPop.x, rcPop.y, rcPop.width, rcPop.height), btPopup);
		
		bool isEmpty = false;
		for (int i=0; i<gi.slots.Length; i++){
			if (gi.slots[i] == null || string.IsNullOrEmpty(gi.slots[i].charName) || gi.slots[i].charName.Length <1){
				isEmpty = true;
				break;
			}
		}
		// With every slot filled, only the "not enough slot" text shows. The popup closes once
		// Lerp(0, 10, t) reaches 10, which is 1 s after popupStartTime was set by the employ
		// press.
		if (!isEmpty){
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.1f, rcPop.y+rcPop.width*0.2f, rcPop.width*0.8f, rcPop.height*0.3f), gi.GetText(gi.TXT_NOT_ENOUGH_SLOT), popupSt);

			float popupScale = Mathf.Lerp(0, 10, (Time.time - popupStartTime)*1);
			if (popupScale == 10){
				popupStartTime = -1;
				isPop = false;
			}
		}
		else{
			
			string st = "[" + gi.curChar.charName + "] ";
			// popupSt is shared, so the red colour for the bracketed name is put back to grey
			// before the next label uses the style.
			popupSt.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.1f, rcPop.y+rcPop.width*0.1f, rcPop.width*0.8f, rcPop.height*0.3f), st, popupSt);
			popupSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
			
			st = "" + gi.GetText(gi.TXT_CHAR_SELECT);
			GUI.Label(new Rect(rcPop.x+rcPop.width*0.1f, rcPop.y+rcPop.width*0.2f, rcPop.width*0.8f, rcPop.height*0.3f), st, popupSt);
			
			int state = activeBt == ACTIVE_BUY ? 1:0;
			GUI.DrawTexture(new Rect(rcPopBuy.x, rcPopBuy.y, rcPopBuy.width, rcPopBuy.height), btYes[state]);
			
			state = activeBt == ACTIVE_CANCEL ? 1:0;
			GUI.DrawTexture(new Rect(rcPopCancel.x, rcPopCancel.y, rcPopCancel.width, rcPopCancel.height), btNo[state]);
			
			// effect
			if (effectBt == ACTIVE_BUY){
				float effScale = Mathf.Lerp(1, 2, (Time.time - effectStartTime)*8);
				float effAlpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
				
				Color color = GUI.color;
				color.a = effAlpha;
				GUI.color = color;
				GUI.DrawTexture(new Rect(rcPopBuy.x-(rcPopBuy.width*effScale-rcPopBuy.width)/2, rcPopBuy.y-(rcPopBuy.height*effScale-rcPopBuy.height)/2, rcPopBuy.width*effScale, rcPopBuy.height*effScale), btYes[1]);
				color = GUI.color;
				color.a = 1;
				GUI.color = color;
				
				// The buy effect ends after 0.125 s: the popup closes and OnBuyCharClicked is sent
				// with this component as its argument.
				if (effScale == 2){
					effectStartTime = -1;
					isPop = false;
					setState = STATE_INFO_MENU_EMPLOY;
					SendMessage("OnBuyCharClicked", this);
				}
			}
			else if (effectBt == ACTIVE_CANCEL){
				float effScale = Mathf.Lerp(1, 2, (Time.time - effectStartTime)*8);
				float effAlpha = Mathf.Lerp(1, 0, (Time.time - effectStartTime)*8);
				
				Color color = GUI.color;
				color.a = effAlpha;
				GUI.color = color;
				GUI.DrawTexture(new Rect(rcPopCancel.x-(rcPopCancel.width*effScale-rcPopCancel.width)/2, rcPopCancel.y-(rcPopCancel.height*effScale-rcPopCancel.height)/2, rcPopCancel.width*effScale, rcPopCancel.height*effScale), btNo[1]);
				color = GUI.color;
				color.a = 1;
				GUI.color = color;
				
				// Cancel ends the same way but only closes the popup, sending nothing.
				if (effScale == 2){
					effectStartTime = -1;
					isPop = false;
					setState = STATE_INFO_MENU_EMPLOY;
				}
			}
		}
		
	}

	public virtual void Main()
	{

	}

}
