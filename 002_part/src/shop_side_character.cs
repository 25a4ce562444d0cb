/*
 * Draws and runs a side panel in the shop for gi.curChar: its name, price, description,
 * power/contact/HP gauges, up to six pitch icons and an employ button, plus a buy-confirmation
 * popup. LoadRes must run before any drawing or input handling, because it loads the textures and
 * computes every screen rect from gi.GetScale(). Start builds the text styles. Show and Hide only
 * set flags and a start time. DrawGUI moves the panel each frame, and UpdateSub turns mouse
 * presses into button states. The popup's buy and cancel actions take effect in Popup after a
 * short grow-and-fade effect, and results reach sibling components through SendMessage.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class shop_side_character : MonoBehaviour
{
	private game_info gi;
	private play_sound sfx;
	private shop_controller con;

	private GUIStyle numSt;
	private GUIStyle nameSt;
	private GUIStyle popupSt;
	private GUIStyle nameLSt;
	private GUIStyle levelSt;

	private Texture2D bg;
	private Texture2D[] btBallIconBG;
	private Texture2D[] btBallIcon;
	private Texture2D[] btEmploy;
	private Texture2D[] btGauge;
	private Texture2D btPopup;
	private Texture2D[] btPopCancel;
	private Texture2D[] btPopBuy;

	private Rect rcBG;
	private Rect rcBallIconBG;
	private Rect rcBallIcon;
	private Rect rcEmploy;
	private Rect rcGaugeBG;
	private Rect rcGaugeBGTail;
	private Rect rcPop;
	private Rect rcPopBuy;
	private Rect rcPopCancel;
	private Rect rcPopPlusPower;
	private Rect rcPopPlusContact;
	private Rect rcPopPlusHp;

	private float scaleH;
	private float scaleW;

	private float startTime;
	private bool isShow;
	private bool isKeyBlock;
	private bool isSlideInX;
	private bool isSlideOutX;
	private bool isSlideInY;
	private bool isSlideOutY;
	private int slideX;
	private int slideY;
	/// <summary>
	/// Starts at -1 and is read back through ActiveState. Show sets it to STATE_INFO_MENU_NONE (0),
	/// and the popup sets STATE_INFO_MENU_EMPLOY (1) when a buy or cancel effect ends.
	/// </summary>
	private int setState = -1;
	private int STATE_INFO_MENU_NONE;
	private int STATE_INFO_MENU_EMPLOY = 1;
	private bool isPop;

	static public int ACTIVE_NONE = -1;
	static public int ACTIVE_BUY = 1;
	static public int ACTIVE_CANCEL = 2;
	/// <summary>
	/// Has no initializer, so it is 0, which is distinct from ACTIVE_NONE (-1), ACTIVE_BUY and
	/// ACTIVE_CANCEL.
	/// </summary>
	static public int ACTIVE_EMPLOY;
	/// <summary>
	/// activeBt picks the pressed texture and is cleared on mouse-up. effectBt picks which button's
	/// expanding effect is drawn and outlives the press, so the effect runs to completion after
	/// release.
	/// </summary>
	private int activeBt = ACTIVE_NONE;
	private int effectBt = ACTIVE_NONE;
	private float effectStartTime;
	private float popupStartTime;

	private float power;
	private float contact;
	private float hp;
	/// <summary>
	/// Raw ability value that fills a gauge to rcGaugeBG.width; set to 100 in LoadRes.
	/// </summary>
	private int maxAbility;

	// LOAD RESOURCE
	public virtual void LoadRes( AssetBundle dugout, AssetBundle shop )
	{
		// Both objects are looked up by name, so a scene without "SFX" or "GameInfo" makes these
		// lines throw.
		sfx = (play_sound)GameObject.Find("SFX").GetComponent( typeof(play_sound) );
		gi = (game_info)GameObject.Find("GameInfo").GetComponent( typeof(game_info) );
		con = (shop_controller)GetComponent( typeof(shop_controller) );

		// bg texture
		bg = (Texture2D)dugout.Load( "Shop_Bg_Character", typeof(Texture2D) );
		btBallIconBG = new Texture2D[ 2 ];
		btBallIconBG[ 0 ] = (Texture2D)dugout.Load( "Sub_Picth_Slot02", typeof(Texture2D) );	// 선택
		btBallIconBG[ 1 ] = (Texture2D)dugout.Load( "Sub_Picth_Slot01", typeof(Texture2D) );
		// Indexed by the pitch constants on gi, so the array must hold gi.PITCH_MAX entries. The
		// _II variants reuse the same textures as their base pitches.
		btBallIcon = new Texture2D[ gi.PITCH_MAX ];
		btBallIcon[ gi.PITCH_CHANGE_UP ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Changeup", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_CURVE ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Curve", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_FORK ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Fork", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_TWO_SEAM ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_TwoSeam", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_FOUR_SEAM ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_FourSeam", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_KNUCKLE ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Knuckle", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_SCREW ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Screw", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_SINKER ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Sinker", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_SLIDER ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Slider", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_SLIDER_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Slider", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_CURVE_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Curve", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_SINKER_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Sinker", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_TWO_SEAM_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_TwoSeam", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_FORK_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Fork", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_KNUCKLE_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Knuckle", typeof(Texture2D) );
		btBallIcon[ gi.PITCH_SCREW_II ] = (Texture2D)dugout.Load( "Icon_Pitch_Ball_Screw", typeof(Texture2D) );
		btEmploy = new Texture2D[ 3 ];
		btEmploy[ 0 ] = (Texture2D)shop.Load( "Btn_Employ_no", typeof(Texture2D) );
		btEmploy[ 1 ] = (Texture2D)shop.Load( "Btn_Employ_pr", typeof(Texture2D) );
		btEmploy[ 2 ] = (Texture2D)shop.Load( "Btn_Employ_eff", typeof(Texture2D) );
		btGauge = new Texture2D[ 7 ];
		btGauge[ 0 ] = (Texture2D)dugout.Load( "Dogout_Info_Bg_back", typeof(Texture2D) );
		btGauge[ 1 ] = (Texture2D)dugout.Load( "gauge_red", typeof(Texture2D) );
		btGauge[ 2 ] = (Texture2D)dugout.Load( "gauge_yellow", typeof(Texture2D) );
		btGauge[ 3 ] = (Texture2D)dugout.Load( "gauge_green", typeof(Texture2D) );
		btGauge[ 4 ] = (Texture2D)dugout.Load( "gauge_red_tail", typeof(Texture2D) );
		btGauge[ 5 ] = (Texture2D)dugout.Load( "gauge_yellow_tail", typeof(Texture2D) );
		btGauge[ 6 ] = (Texture2D)dugout.Load( "gauge_green_tail", typeof(Texture2D) );
		btPopup = (Texture2D)dugout.Load( "Popup_Bg", typeof(Texture2D) );
		btPopCancel = new Texture2D[ 3 ];
		btPopCancel[ 0 ] = (Texture2D)shop.Load( "Btn_Cancel_no", typeof(Texture2D) );
		btPopCancel[ 1 ] = (Texture2D)shop.Load( "Btn_Cancel_pr", typeof(Texture2D) );
		// Buy and cancel share this one effect texture from Resources rather than from the shop
		// bundle.
		btPopCancel[ 2 ] = (Texture2D)Resources.Load( "gui/button_effect", typeof(Texture2D) );
		btPopBuy = new Texture2D[ 3 ];
		btPopBuy[ 0 ] = (Texture2D)shop.Load( "Btn_Buy_no", typeof(Texture2D) );
		btPopBuy[ 1 ] = (Texture2D)shop.Load( "Btn_Buy_pr", typeof(Texture2D) );
		btPopBuy[ 2 ] = (Texture2D)Resources.Load( "gui/button_effect", typeof(Texture2D) );

		// Width and height use the same factor, so every texture keeps its aspect ratio.
		scaleH = gi.GetScale();
		scaleW = scaleH;

		// Pins the panel to the right screen edge with a margin of 2% of its own width. For
		// example, a screen 800 wide and a scaled panel 300 wide give x = 800 - 306 = 494. The top
		// sits 17% of the way down the screen.
		rcBG = new Rect( gi.width - (bg.width * scaleW * 1.02f), gi.height * 0.17f, bg.width * scaleW, bg.height * scaleH );
		// Centres the employ button horizontally in the panel, 82% of the way down it.
		rcEmploy = new Rect( rcBG.x + ((rcBG.width - (btEmploy[0].width * scaleH))/2), rcBG.y + (rcBG.height * 0.82f), btEmploy[0].width * scaleH, btEmploy[0].height * scaleH );
		rcGaugeBG = new Rect( rcBG.x + (rcBG.width * 0.03f), rcBG.y + ((btGauge[0].height*scaleH) * 2), btGauge[0].width * scaleW, btGauge[0].height * scaleH );
		// Only the size is used. DrawGUI places the tail at the end of each filled gauge.
		rcGaugeBGTail = new Rect( 0, 0, btGauge[4].width * scaleW, btGauge[4].height * scaleH );
		rcBallIconBG = new Rect( 0, 0, btBallIconBG[0].width * scaleH, btBallIconBG[0].height * scaleH );
		rcBallIcon = new Rect( 0, 0, btBallIcon[0].width * scaleH, btBallIcon[0].height * scaleH );
		// Centres the popup on the screen. The buy and cancel buttons below sit 20% and 50% across
		// it, both 70% down, and both take their size from the cancel texture.
		rcPop = new Rect( (gi.width - (btPopup.width * scaleH))/2, (gi.height - (btPopup.height * scaleH))/2, btPopup.width * scaleW, btPopup.height * scaleH );
		rcPopBuy = new Rect( rcPop.x + (rcPop.width * 0.2f), rcPop.y + (rcPop.height * 0.7f), btPopCancel[0].width * scaleH, btPopCancel[0].height * scaleH );
		rcPopCancel = new Rect( rcPop.x + (rcPop.width * 0.5f), rcPop.y + (rcPop.height * 0.7f), btPopCancel[0].width * scaleH, btPopCancel[0].height * scaleH );

		maxAbility = 100;
	}

	public virtual void Start()
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent( typeof(game_info) );
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent( typeof(font_list) );
		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color( 1, 1, 1 );
		// Screens taller than 480 get the larger font. Korean text uses the han fonts for the
		// price style.
		if( gi.IsLangKr() )		numSt.font = gi.height > 480 ? fl.han19 : fl.han9;
		else					numSt.font = gi.height > 480 ? fl.font30 : fl.font24;

		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color( 1, 1, 1 );
		nameSt.font = gi.height > 480 ? fl.font16 : fl.font12;
		nameSt.wordWrap = true;

		popupSt = new GUIStyle();
		popupSt.alignment = TextAnchor.MiddleCenter;
		popupSt.normal.textColor = new Color( 0.5f, 0.5f, 0.5f );
		popupSt.font = gi.height > 480 ? fl.font24 : fl.font16;
		popupSt.wordWrap = true;

		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.LowerLeft;
		nameLSt.normal.textColor = new Color( 0.8f, 0.66f, 0.275f );
		nameLSt.font = gi.height > 480 ? fl.font30 : fl.font24;

		levelSt = new GUIStyle();
		levelSt.alignment = TextAnchor.UpperCenter;
		levelSt.normal.textColor = new Color( 0.9f, 0.1f, 0.1f );
		levelSt.font = gi.height > 480 ? fl.font16 : fl.font10;
	}

	/// <summary>
	/// Opens the panel from off-screen right: slideX starts at gi.width and DrawGUI eases it to
	/// rcBG.x. Input is ignored until the slide ends.
	/// </summary>
	public virtual void ShowShopSideInfoMenu()
	{
		startTime = Time.time;
		isSlideInX = true;
		isSlideOutX = false;
		isSlideInY = false;
		isSlideOutY = false;
		isShow = true;

		setState = STATE_INFO_MENU_NONE;

		effectStartTime = 0;
		popupStartTime = 0;

		slideX = gi.width;
		slideY = 0;
	}

	/// <summary>
	/// A coroutine, so it must be started with StartCoroutine. It waits 0.2 s after the tick sound,
	/// hides the five menus, and waits another 0.2 s before zooming and fading out to fn.
	/// </summary>
	public virtual IEnumerator ClickedShopSideInfoMenu( String fn )
	{
		sfx.Play( play_sound.SFX_TICK_02 );

		yield return new WaitForSeconds(0.2f);

		// SendMessage reaches only components on this GameObject. With the default options, Unity
		// logs an error if no component handles the name.
		SendMessage( "HideShopTopMenu" );
		SendMessage( "HideShopBottomMenu" );
		SendMessage( "HideShopSideInfoMenu" );
		SendMessage( "HideShopSideCharMenu" );
		SendMessage( "HideShopSideMoveMenu" );

		yield return new WaitForSeconds(0.2f);

		SendMessage( "ZoomFov", 80f );
		SendMessage( "StartFadeOut", fn );
	}

	/// <summary>
	/// Starts the slide-out from the resting x. DrawGUI clears isShow when the panel reaches
	/// gi.width.
	/// </summary>
	public virtual void HideShopSideInfoMenu()
	{
		startTime = Time.time;
		isSlideOutX = true;

		slideX = (int)rcBG.x;
		slideY = 0;
	}

	public virtual int ActiveState()
	{
		return setState;
	}

	public virtual bool setPop()
	{
		return isPop;
	}

	public virtual void UpdateSub()
	{
		// Ignores clicks while the panel is hidden or sliding horizontally, while isKeyBlock is
		// set, and while gi.isInputAvail is false. The hit rects are fixed at the resting
		// position, so they only match the panel once it has stopped moving.
		if( !isShow || isSlideInX || isSlideOutX || isKeyBlock || !gi.isInputAvail )
			return;

		Vector3 ms = gi.GetMousePos();
		if( Input.GetMouseButtonDown(0) ) {
			if( !isPop ) {
				if( rcEmploy.Contains(ms) ) {
					activeBt = ACTIVE_EMPLOY;	effectBt = ACTIVE_EMPLOY; effectStartTime = Time.time;
					// The employ button sends its message on the press itself; the effect is only
					// visual. The popup buttons instead act when their effect finishes in Popup.
					SendMessage( "OnBuyCharClicked", gi.curChar.goodsInfo );
					sfx.Play(play_sound.SFX_BUTTON_02);
				}
				else {
					// Covers the whole row of six pitch slots, which are laid out in DrawGUI at a
					// spacing of 1.1 slot widths. Any click in the row opens the pitch info dialog
					// for the current character.
					Rect r = new Rect( rcBG.x + (rcBG.width * 0.17f), rcBG.y + (rcBG.height * 0.4f), rcBallIconBG.width * 1.1f * 6, rcBallIconBG.height );
					if( r.Contains(ms) ) {
						SendMessage( "ShowDlgPitchInfo", gi.curChar );
						sfx.Play(play_sound.SFX_BUTTON_02);
					}
				}
			}
			else if( isPop ) {
				if( rcPopBuy.Contains(ms) ) {
					activeBt = ACTIVE_BUY;		effectBt = ACTIVE_BUY; effectStartTime = Time.time;
					sfx.Play(play_sound.SFX_BUTTON_02);
				}
				else if( rcPopCancel.Contains(ms) ) {
					activeBt = ACTIVE_CANCEL;	effectBt = ACTIVE_CANCEL; effectStartTime = Time.time;
					sfx.Play(play_sound.SFX_BUZZER_02);
				}
			}
		}
		else if( Input.GetMouseButtonUp(0) ) {
			// Releasing the mouse restores the normal button texture but leaves effectBt alone, so
			// a running effect keeps playing.
			activeBt = ACTIVE_NONE;
		}
	}

	/// <summary>
	/// ad is a horizontal offset added on top of the slide position for the panel's contents. The
	/// popup and the employ effect are drawn without it.
	/// </summary>
	public virtual void DrawGUI( float ad )
	{
		if( !isShow )
			return;

		if( isSlideInX ) {
			// Feeding slideX back into Lerp each frame gives an ease-out. Lerp clamps its factor
			// at 1, so the panel reaches rcBG.x after at most 0.5 s; slide-out uses a factor of 3,
			// so it takes at most about 0.33 s.
			slideX = (int)Mathf.Lerp( slideX, rcBG.x, (Time.time - startTime) * 2 );
			if( slideX == (int)rcBG.x )					isSlideInX = false;
		}
		else if( isSlideOutX ) {
			slideX = (int)Mathf.Lerp( slideX, gi.width, (Time.time - startTime) * 3 );
			if( slideX == (int)gi.width )	{	isSlideOutX = false;	isShow = false;	}
		}
		else
			slideX = (int)rcBG.x;

		int n;
		if( isSlideInY ) {
			n = (int)rcPop.height;
			// slideY eases toward 70 while sliding in and toward 0 while sliding out, and clears
			// its flag on arrival.
			slideY = (int)Mathf.Lerp( slideY, 70, (Time.time - startTime) * 5 );
			if( slideY == 70 ) {
				isSlideInY = false;
			}
		}
		else if( isSlideOutY ) {
			slideY = (int)Mathf.Lerp( slideY, 0, (Time.time - startTime) * 5 );
			if( slideY == 0 ) {
				isSlideOutY = false;
			}
		}

		// Converts a raw ability into pixels. For example, a gauge 200 wide with a raw power of 45
		// gives 200 / 100 * 45 = 90 px.
		power = (rcGaugeBG.width / maxAbility) * gi.curChar.GetRawPower();
		contact = (rcGaugeBG.width / maxAbility) * gi.curChar.GetRawContact();
		hp = (rcGaugeBG.width / maxAbility) * gi.curChar.GetRawHP();

		int px = slideX;
		// The gauges are drawn before the background texture, so bg is painted over them. Each bar
		// is followed by its tail texture at bar start plus bar length; the tail sits 3 slots
		// later in btGauge.
		GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.39f), rcBG.y + (rcBG.height * 0.575f), power, rcGaugeBG.height ), btGauge[1] );
		GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.39f) +power, rcBG.y + (rcBG.height * 0.575f), rcGaugeBGTail.width, rcGaugeBGTail.height ), btGauge[1 +3] );
		GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.39f), rcBG.y + (rcBG.height * 0.66f), contact, rcGaugeBG.height ), btGauge[2] );
		GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.39f) + contact, rcBG.y + (rcBG.height * 0.66f), rcGaugeBGTail.width, rcGaugeBGTail.height ), btGauge[2 +3] );
		GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.39f), rcBG.y + (rcBG.height * 0.75f), hp, rcGaugeBG.height ), btGauge[3] );
		GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.39f) + hp, rcBG.y + (rcBG.height * 0.75f), rcGaugeBGTail.width, rcGaugeBGTail.height ), btGauge[3 +3] );

		GUI.DrawTexture( new Rect( ad + px, rcBG.y, rcBG.width, rcBG.height ), bg );
		GUI.Label( new Rect( ad + px + (rcBG.width * 0.05f), rcBG.y + (rcBG.height * 0.05f), rcBG.width * 0.3f, gi.height * 0.05f), gi.curChar.charName, nameLSt );

		// Shows the price only for non-cash goods. A price of 0 or below shows the free text, and
		// cash goods show a blank.
		String price = !gi.curChar.goodsInfo.isCash ? ( (int)gi.curChar.goodsInfo.price <= 0 ? gi.GetText( gi.TXT_PRICE_FREE ) : ""+gi.curChar.goodsInfo.priceStr ) : " ";
		GUIContent gc = new GUIContent( price );
		Vector2 gSize = numSt.CalcSize( gc );
		GUI.Label( new Rect( ad + px + (rcBG.width * 0.11f), rcBG.y + (rcBG.height * 0.15f), gSize.x, gi.height * 0.05f), price, numSt );

		price = gi.curChar.goodsInfo.isCash ? ( (int)gi.curChar.goodsInfo.price <= 0 ? gi.GetText( gi.TXT_PRICE_FREE ) : ""+gi.curChar.goodsInfo.priceStr ) : " ";
		gc = new GUIContent( price );
		gSize = numSt.CalcSize( gc );
		GUI.Label( new Rect( ad + px + (rcBG.width * 0.05f), rcBG.y + (rcBG.height * 0.24f), rcBG.width *0.9f, gi.height * 0.2f), gi.curChar.desc, nameSt );

		px = slideX;
		for( int i=0;i<6;i++ ) {
			GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.17f) + (rcBallIconBG.width * 1.1f * i), rcBG.y + (rcBG.height * 0.4f), rcBallIconBG.width, rcBallIconBG.height ), btBallIconBG[0] );
			// Empty slots still get their frame. An icon is drawn only when the character has a
			// non-null pitch at that index, and the pitch's idx selects the texture.
			if( i < gi.curChar.pitchings.Length && gi.curChar.pitchings[i] != null )
				GUI.DrawTexture( new Rect( ad + px + (rcBG.width * 0.178f) + (rcBallIconBG.width * 1.1f * i), rcBG.y + (rcBG.height * 0.41f), rcBallIcon.width, rcBallIcon.height ), btBallIcon[ gi.curChar.pitchings[i].idx ] );
		}

		// Not-buyable goods draw the employ button with GUI disabled. The next statements
		// re-enable GUI so the popup and effects draw normally.
		if( !gi.curChar.goodsInfo.isBuyPossible )
			GUI.enabled = false;

		int b = activeBt != ACTIVE_EMPLOY ? 0 : 1;
		// Shifts the button by how far the panel is from its resting x, so it slides with the
		// panel. For example, with rcBG.x 500 and slideX 600, the button moves 100 px right.
		GUI.DrawTexture( new Rect( ad + px -rcBG.x + rcEmploy.x, rcEmploy.y, rcEmploy.width, rcEmploy.height ), btEmploy[b] );
		GUI.enabled = true;
		if( isPop )
			Popup( 0, 0 );

		if( effectBt == ACTIVE_EMPLOY ) {
			// Over 1/8 s the effect grows from 1x to 2x around the button's centre while fading to
			// transparent. For example, a button 100 wide at ss 1.5 is drawn 150 wide, starting 25
			// px left of the button.
			float ss = Mathf.Lerp( 1, 2, (Time.time - effectStartTime)*8 );
			float tt = Mathf.Lerp( 1, 0, (Time.time - effectStartTime)*8 );
			Color c = GUI.color;
			c.a = tt;
			GUI.color = c;
			GUI.DrawTexture( new Rect( rcEmploy.x - ((rcEmploy.width*ss) - rcEmploy.width)/2, rcEmploy.y - ((rcEmploy.height*ss) - rcEmploy.height)/2, rcEmploy.width * ss, rcEmploy.height * ss), btEmploy[2] );
			c = GUI.color;
			// Restores full alpha so nothing drawn after the effect is faded.
			c.a = 1;
			GUI.color = c;

			// Lerp clamps at 2, so this equality is reached once 1/8 s has passed.
			if( ss == 2 ) {
				effectStartTime = -1;
				activeBt = ACTIVE_NONE;
			}
		}
	}

	public virtual void Popup( float x, float y )
	{
		GUI.DrawTexture( new Rect( rcPop.x, rcPop.y, rcPop.width, rcPop.height ), btPopup );

		bool isNull = false;
		// The confirmation is offered only if at least one slot is null or has an empty character
		// name. When every slot is filled, the not-enough-slot message is shown instead.
		for( int i=0;i<gi.slots.Length;i++ ) {
			if( gi.slots[i] == null || String.IsNullOrEmpty(gi.slots[i].charName) || gi.slots[i].charName.Length < 1 ) {
				isNull = true;
				break;
			}
		}

		if( !isNull ) {
			GUI.Label( new Rect(rcPop.x + (rcPop.width*0.1f), rcPop.y + (rcPop.width*0.2f), rcPop.width * 0.8f, rcPop.height * 0.3f), gi.GetText(gi.TXT_NOT_ENOUGH_SLOT), popupSt );

			// Because Lerp clamps its factor at 1, t1 reaches 10 one second after popupStartTime,
			// and the popup then closes itself.
			float t1 = Mathf.Lerp( 0, 10, (Time.time - popupStartTime)*1 );
			if( t1 == 10 ) {
				popupStartTime = -1;
				isPop = false;
			}
		}
		else {
			String p = gi.curChar.goodsInfo.priceStr;
			String n = "[" + gi.curChar.charName + "] " + p + "\n\n" + gi.GetText( gi.TXT_AGREE_BUY_CHAR );
			GUI.Label( new Rect(rcPop.x + (rcPop.width*0.1f), rcPop.y + (rcPop.width*0.2f), rcPop.width * 0.8f, rcPop.height * 0.3f), n, popupSt );

			int b = activeBt != ACTIVE_BUY ? 0 : 1;
			GUI.DrawTexture( new Rect( rcPopBuy.x, rcPopBuy.y, rcPopBuy.width, rcPopBuy.height ), btPopBuy[b] );
			b = activeBt != ACTIVE_CANCEL ? 0 : 1;
			GUI.DrawTexture( new Rect( rcPopCancel.x, rcPopCancel.y, rcPopCancel.width, rcPopCancel.height ), btPopCancel[b] );

			if( effectBt == ACTIVE_BUY ) {
				float ss = Mathf.Lerp( 1, 2, (Time.time - effectStartTime)*8 );
				float tt = Mathf.Lerp( 1, 0, (Time.time - effectStartTime)*8 );
				Color c = GUI.color;
				c.a = tt;
				GUI.color = c;
				GUI.DrawTexture( new Rect( rcPopBuy.x - ((rcPopBuy.width*ss) - rcPopBuy.width)/2, rcPopBuy.y - ((rcPopBuy.height*ss) - rcPopBuy.height)/2, rcPopBuy.width * ss, rcPopBuy.height * ss), btPopBuy[2] );
				c = GUI.color;
				c.a = 1;
				GUI.color = c;

				// The purchase goes ahead only after the buy effect finishes. The popup closes,
				// the state becomes STATE_INFO_MENU_EMPLOY, and this component is passed to
				// OnBuyCharClicked.
				if( ss == 2 ) {
					effectStartTime = -1;
					effectBt = -1;
					isPop = false;
					setState = STATE_INFO_MENU_EMPLOY;
					SendMessage( "OnBuyCharClicked", this );
				}
			}
			else if( effectBt == ACTIVE_CANCEL ) {
				float ss = Mathf.Lerp( 1, 2, (Time.time - effectStartTime)*8 );
				float tt = Mathf.Lerp( 1, 0, (Time.time - effectStartTime)*8 );
				Color c = GUI.color;
				c.a = tt;
				GUI.color = c;
				GUI.DrawTexture( new Rect( rcPopCancel.x - ((rcPopCancel.width*ss) - rcPopCancel.width)/2, rcPopCancel.y - ((rcPopCancel.height*ss) - rcPopCancel.height)/2, rcPopCancel.width * ss, rcPopCancel.height * ss), btPopCancel[2] );
				c = GUI.color;
				c.a = 1;
				GUI.color = c;

				// Cancel closes the popup and sets the same state as buy, but sends no message.
				if( ss == 2 ) {
					effectStartTime = -1;
					effectBt = -1;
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
