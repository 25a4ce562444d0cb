/*
 * Runs a dugout dialog where the player spends skill points to raise the current character's
 * power, contact and health by one per click, each raise costing that stat's per-point price.
 * LoadRes must run first to fetch shared components and textures and to lay out the button
 * rectangles; ShowDlgSkill then opens the dialog with a fade-in and zeroed spending counters.
 * Update handles clicks only once a fade has finished, applying raises locally and recording
 * points spent in the put fields; OK asks for SaveToServer, Cancel refunds. DrawGUI renders the
 * dialog and advances the fade, and it is what finally clears isShow after a fade-out.
 */
using System;
using System.Collections;
using UnityEngine;

//Context
[System.Serializable]
public class dugout_skill : MonoBehaviour {
	private bool isLoaded;
	private bool isShow;
	private game_info gi;
	private play_sound sfx;
	private NetAdaptor net;
	
	private float sc;
	private float sc2;
	
	private int fadeDir = 0; //0=idle 1=fadein 2=fadeout
	private float fadeTime;
	
	//Image
	private Texture2D btPlusNo;
	private Texture2D btPlusPr;
	private Texture2D btPlusEff;
	private Texture2D btOkNo;
	private Texture2D btOkPr;
	private Texture2D btCancelNo;
	private Texture2D btCancelPr;
	
	private Texture2D bgImg;
	private Texture2D blackImg;
	
	//Coordinate & Size
	private Rect rcBg;
	
	private Rect rcPower;
	private Rect rcContact;
	private Rect rcHealth;
	private Rect rcReqPower;
	private Rect rcReqContact;
	private Rect rcReqHealth;
	private Rect rcOk;
	private Rect rcCancel;
	private GUIStyle stRP;
	
	private bool isActivePower;
	private bool isActiveContact;
	private bool isActiveHealth;
	private bool isActiveOk;
	private bool isActiveCancel;
	
	private Rect rcEff;
	private float effStartTime;
	
	/// <summary>
	/// Raw stat value at or above which a plus click is refused with a notice instead of raising
	/// the stat.
	/// </summary>
	public static int PARAM_LIMIT = 60;
	//Logic
	private int fuelPower = 3;
	private int fuelContact = 2;
	private int fuelHealth = 1;
	
	/// <summary>
	/// Skill points spent on each stat since the dialog opened, not stat increments; dividing by
	/// the matching spPer value gives the number of raises, e.g. spPerPower 3 and two clicks leave
	/// putPower at 6 and power raised by 2.
	/// </summary>
	private int putPower = 0;
	private int putContact = 0;
	private int putHealth = 0;
	
	//Method
	public virtual void LoadRes(AssetBundle ab) {
		gi = GameObject.Find("GameInfo").GetComponent(typeof(game_info)) as game_info;
		sfx = GameObject.Find("SFX").GetComponent(typeof(play_sound)) as play_sound;
		net = GameObject.Find("Network").GetComponent(typeof(NetAdaptor)) as NetAdaptor;
		font_list ui_font = (GameObject.Find("GameInfo").GetComponent(typeof(font_list)) as font_list);
		
		sc = gi.GetScale();
		sc2 = gi.GetResourcesScale();
		// Offsets below are laid out for an 800-pixel-high screen and scaled by sc3, so at height
		// 480 sc3 is 0.6 and the Power button sits 39 pixels right of the background's left edge.
		float sc3 = ((float)gi.height) / 800.0f;
		
		bgImg = ab.Load("Dogout_statup_Bg", typeof(Texture2D)) as Texture2D;
		blackImg = (Resources.Load("gui/black", typeof(Texture2D)) as Texture2D);
		
		btPlusNo = ab.Load("Btn_Plus_no", typeof(Texture2D)) as Texture2D;
		btPlusPr = ab.Load("Btn_Plus_pr", typeof(Texture2D)) as Texture2D;
		btPlusEff = ab.Load("Dogout_Btn_Status_eff", typeof(Texture2D)) as Texture2D;
		btOkNo = (Resources.Load("gui/Btn_Ok_no", typeof(Texture2D)) as Texture2D);
		btOkPr = (Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D)) as Texture2D);
		btCancelNo = (Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D)) as Texture2D);
		btCancelPr = (Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D)) as Texture2D);
		
		// Background is right-aligned with a margin of 2% of its scaled width, and its bottom edge
		// sits at 57% of screen height.
		rcBg = new Rect(gi.width - bgImg.width * sc * 1.02f, gi.height * 0.57f - bgImg.height * sc, bgImg.width * sc, bgImg.height * sc);
		rcPower = new Rect(rcBg.x + 65.0f * sc3, rcBg.y + 22.0f * sc3, btPlusNo.width * sc, btPlusNo.height * sc);
		rcContact = new Rect(rcBg.x + 235.0f * sc3, rcBg.y + 22.0f * sc3, btPlusNo.width * sc, btPlusNo.height * sc);
		rcHealth = new Rect(rcBg.x + 405.0f * sc3, rcBg.y + 22.0f * sc3, btPlusNo.width * sc, btPlusNo.height * sc);
		// These rectangles sit below the plus buttons and hold each stat's per-point price as a
		// label.
		rcReqPower = new Rect(rcBg.x + 65.0f * sc3, rcBg.y + 110.0f * sc3, btPlusNo.width * sc, btPlusNo.height * sc);
		rcReqContact = new Rect(rcBg.x + 235.0f * sc3, rcBg.y + 110.0f * sc3, btPlusNo.width * sc, btPlusNo.height * sc);
		rcReqHealth = new Rect(rcBg.x + 405.0f * sc3, rcBg.y + 110.0f * sc3, btPlusNo.width * sc, btPlusNo.height * sc);
		rcOk = new Rect(rcBg.x + 513.0f * sc3, rcBg.y + 17.0f * sc3, 188.0f * sc3, 75.0f * sc3);
		rcCancel = new Rect(rcBg.x + 513.0f * sc3, rcBg.y + 100.0f * sc3, 188.0f * sc3, 75.0f * sc3);
		stRP = new GUIStyle();
		stRP.alignment = TextAnchor.MiddleCenter;
		stRP.normal.textColor = new Color(1.0f, 0.8f, 0.0f);
		// Screens taller than 320 pixels get the larger font.
		stRP.font = (gi.height > 320) ? ui_font.font24 : ui_font.font16;
		
		isLoaded = true;
	}
	
	public virtual void ShowDlgSkill() {
		isShow = true;
		fadeDir = 1;
		// fadeTime anchors the fade-in that DrawGUI runs; Update ignores clicks until that fade
		// ends.
		fadeTime = Time.time;
		
		// RP 초기화
		putHealth = putContact = putPower = 0;
		
		// Clears any pressed-button look left from a previous opening.
		isActivePower = false;
		isActiveContact = false;
		isActiveHealth = false;
		isActiveOk = false;
		isActiveCancel = false;
	}

	/// <summary>
	/// Only starts the fade-out; isShow stays true until DrawGUI sees the alpha reach zero.
	/// </summary>
	public virtual void HideDlgSkill() {
		fadeDir = 2;
		fadeTime = Time.time;
	}

	public virtual bool IsShow() {
		return isShow;
	}
	
	public virtual IEnumerator SaveToServer() { //서버에 저장함.
		
		// Sends raise counts, not points: each put total divided by its price, in the order slot,
		// health, power, contact. Yielding on StartCoroutine waits for that call to finish before
		// the rollback below runs.
		yield return net.StartCoroutine(net.ChangeSkillValue(checked((byte)gi.selectedSlot),   putHealth/gi.curChar.spPerHealth,   putPower/gi.curChar.spPerPower , putContact/gi.curChar.spPerContact ));
		
		// Whatever the server answers, the local raises are undone and their points handed
		// back; on success CopyCurCharDynamicAttr then runs. The put fields are cleared here so a later
		// cancel or save does not apply them twice.
		int add = checked(putPower+putContact+putHealth);
		if( add>0)
		{
			// The checked casts throw OverflowException if a refund would push skillPts past 255
			// or a stat below zero.
			gi.curChar.skillPts = checked((byte)(gi.curChar.skillPts+add));
			gi.curChar.SetHP(checked((byte)(gi.curChar.GetRawHP()-putHealth/gi.curChar.spPerHealth))); // dirty rollback
			gi.curChar.SetPower(checked((byte)(gi.curChar.GetRawPower()-putPower/gi.curChar.spPerPower)));
			gi.curChar.SetContact(checked((byte)(gi.curChar.GetRawContact()-putContact/gi.curChar.spPerContact)));
		}
		putHealth = putContact = putPower = 0;
		if(net.errCode==0) net.CopyCurCharDynamicAttr();
	}

	public virtual void Update() {
		// No input is taken before LoadRes, while hidden, or during either fade.
		if (!isLoaded || !isShow || fadeDir != 0) return;
		
		if (Input.GetMouseButtonDown(0) && gi.isInputAvail) {
			Vector2 pos = gi.GetMousePos();
			
			// The button tests are chained, so one press hits at most one button, checked in the
			// order power, contact, health, OK, Cancel.
			if (rcPower.Contains(pos)) {
				// With too few points the click does nothing, not even the pressed look; with
				// enough points the button shows pressed even when the limit then refuses the
				// raise.
				if (gi.curChar.spPerPower <= gi.curChar.skillPts) {
					rcEff = rcPower;
					effStartTime = Time.time;
					isActivePower = true;
					
					if (gi.curChar.GetRawPower() >= PARAM_LIMIT)
						gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_MAX_PARAMETER) + PARAM_LIMIT + ")");
					else {
						// The price moves from skillPts into putPower while the stat rises by one;
						// the guard above keeps skillPts from going below zero.
						putPower = checked(putPower + gi.curChar.spPerPower);
						gi.curChar.skillPts = checked((byte)(gi.curChar.skillPts - gi.curChar.spPerPower));
						gi.curChar.SetPower(checked((byte)(gi.curChar.GetRawPower()+1)));
						sfx.Play(play_sound.SFX_BUTTON_01);
					}
				}
			}
			else if (rcContact.Contains(pos)) {
				if (gi.curChar.spPerContact <= gi.curChar.skillPts) {
					rcEff = rcContact;
					effStartTime = Time.time;
					isActiveContact = true;
					
					if (gi.curChar.GetRawContact() >= PARAM_LIMIT)
						gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_MAX_PARAMETER) + PARAM_LIMIT + ")");
					else {
						putContact = checked(putContact + gi.curChar.spPerContact);
						gi.curChar.skillPts = checked((byte)(gi.curChar.skillPts - gi.curChar.spPerContact));
						gi.curChar.SetContact(checked((byte)(gi.curChar.GetRawContact()+1)));
						sfx.Play(play_sound.SFX_BUTTON_01);
					}
				}
			}
			else if (rcHealth.Contains(pos)) {
				if (gi.curChar.spPerHealth <= gi.curChar.skillPts) {
					rcEff = rcHealth;
					effStartTime = Time.time;
					isActiveHealth = true;
					
					if (gi.curChar.GetRawHP() >= PARAM_LIMIT)
						gi.dlgNotify.ShowDlgNotify(gi.GetText(gi.TXT_MAX_PARAMETER) + PARAM_LIMIT + ")");
					else {
						putHealth = checked(putHealth + gi.curChar.spPerHealth);
						gi.curChar.skillPts = checked((byte)(gi.curChar.skillPts - gi.curChar.spPerHealth));
						gi.curChar.SetHP(checked((byte)(gi.curChar.GetRawHP()+1)));
						sfx.Play(play_sound.SFX_BUTTON_01);
					}
				}
			}
			else if (rcOk.Contains(pos)) {
				rcEff = rcOk;
				effStartTime = Time.time;
				isActiveOk = true;
				 
				// Hiding starts first, so further clicks are ignored during the fade-out.
				HideDlgSkill();
				sfx.Play(play_sound.SFX_BUTTON_02);
				
				//서버에 저장한다.
				if( checked(putPower+putContact+putHealth) > 0 )	SendMessage("SaveToServer");
			}
			else if (rcCancel.Contains(pos)) {
				rcEff = rcCancel;
				effStartTime = Time.time;
				isActiveCancel = true;
				
				sfx.Play(play_sound.SFX_BUTTON_02);
				
				//넣은 값을 다시 원복한다.
				if( checked(putPower+putContact+putHealth) > 0 )
				{
					// Mirrors the rollback in SaveToServer: points go back and each stat drops by
					// its put total over its price. The put fields are left as they are here;
					// ShowDlgSkill zeroes them on the next opening.
					gi.curChar.skillPts = checked((byte)(gi.curChar.skillPts+(putPower+putContact+putHealth)));
					gi.curChar.SetHP(checked((byte)(gi.curChar.GetRawHP()-putHealth/gi.curChar.spPerHealth)));
					gi.curChar.SetPower(checked((byte)(gi.curChar.GetRawPower()-putPower/gi.curChar.spPerPower)));
					gi.curChar.SetContact(checked((byte)(gi.curChar.GetRawContact()-putContact/gi.curChar.spPerContact)));
				}
				
				HideDlgSkill();
			}
		}
		else if (Input.GetMouseButtonUp(0)) {
			// Releasing the button clears every pressed look; if press and release land in the
			// same frame, only the press branch runs.
			isActivePower = false;
			isActiveContact = false;
			isActiveHealth = false;
			isActiveOk = false;
			isActiveCancel = false;
		}
	}
	
	public virtual void DrawGUI() {
		if (!isLoaded || !isShow)	return;
		
		Color color_tmp = GUI.color;
		
		color_tmp.a = 0.5f;
		GUI.color = color_tmp;
		// The backdrop is drawn at half alpha before the fade alpha is applied, so the dimming
		// appears at once and does not fade.
		GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), blackImg);
		
		color_tmp = GUI.color;
		color_tmp.a = 1.0f;
		GUI.color = color_tmp;
		
		if (fadeDir == 1) {
			color_tmp = GUI.color;
			// Mathf.Lerp clamps its factor to 0..1, so the fade-in takes a third of a second and
			// alpha lands exactly on 1, which ends the fade.
			color_tmp.a = Mathf.Lerp(0.0f, 1.0f, (Time.time - fadeTime) * 3.0f);
			GUI.color = color_tmp;
			if (GUI.color.a == 1.0f)	fadeDir = 0;
		}
		else if (fadeDir == 2) {
			color_tmp = GUI.color;
			// The fade-out takes a quarter second; once alpha is clamped at 0 the fade ends and
			// the dialog is hidden.
			color_tmp.a = Mathf.Lerp(1.0f, 0.0f, (Time.time - fadeTime) * 4.0f);
			GUI.color = color_tmp;
			if (GUI.color.a == 0.0f) {
				fadeDir = 0;
				isShow = false;
			}
		}
		
		GUI.DrawTexture(rcBg, bgImg);
		
		// Labels show the spPer values, the points one click costs.
		GUI.Label(rcReqPower, String.Empty + gi.curChar.spPerPower, stRP);
		GUI.Label(rcReqContact, String.Empty + gi.curChar.spPerContact, stRP);
		GUI.Label(rcReqHealth, String.Empty + gi.curChar.spPerHealth, stRP);
		
		if (isActivePower) GUI.DrawTexture(rcPower, btPlusPr);
		else GUI.DrawTexture(rcPower, btPlusNo);
		
		if (isActiveContact) GUI.DrawTexture(rcContact, btPlusPr);
		else GUI.DrawTexture(rcContact, btPlusNo);
		
		if (isActiveHealth) GUI.DrawTexture(rcHealth, btPlusPr);
		else GUI.DrawTexture(rcHealth, btPlusNo);
		
		if (isActiveOk) GUI.DrawTexture(rcOk, btOkPr);
		else GUI.DrawTexture(rcOk, btOkNo);
		
		if (isActiveCancel) GUI.DrawTexture(rcCancel, btCancelPr);
		else GUI.DrawTexture(rcCancel, btCancelNo);
		
		// Alpha is reset so GUI drawn after this method is not left faded.
		color_tmp = GUI.color;
		color_tmp.a = 1.0f;
		GUI.color = color_tmp;
	}
	
	public virtual void Main() {
	}
}
