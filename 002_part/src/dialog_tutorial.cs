/*
 * Shows a modal tutorial prompt, drawn with Unity's immediate-mode GUI, that has Yes, No and close
 * buttons and a checkbox. LoadRes must run first: it loads the textures, finds the sound, network
 * and game_info components, and lays out every rectangle from the screen size. ShowDlgTutorial
 * fades the dialog in and blocks game input. Update then takes a click, stores the choice in
 * gi.dlgChoiceNum and starts a button flash. When the flash ends, DrawGUI calls HideDlgTutorial,
 * which fades the dialog out and finally clears isShow. The checkbox state lives in the static
 * game_info.isTutorial.
 */
using UnityEngine;

[System.Serializable]
public class dialog_tutorial : MonoBehaviour
{
	Texture2D back;
	Texture2D black;
	Texture2D btEff;
	Texture2D btRe;
	Texture2D btReA;
	Texture2D btX;
	Texture2D btXA;
	Texture2D btCheckBack;
	Texture2D btCheck;
	float sc;
	byte idx;
	bool isShow;
	string showTitle, showTxt;
	Rect rcBack, rcTitle, rcMsg, rcRe, rcCancel, rcCheck, rcCheckTxt, rcX;
	GUIStyle stBt, stTitle, stCheck, stButton, stLabel;
	bool rePushed, cancelPushed, xPushed;
	/// <summary>
	/// A startTime above zero marks a running button-flash animation, and -1 means none is running.
	/// </summary>
	float startTime = -1;
	game_info gi;
	play_sound sfx;
	NetAdaptor net;
	
	public virtual void LoadRes()
	{
		back = Resources.Load("gui/Popup_Bg", typeof(Texture2D)) as Texture2D;
		black = Resources.Load("gui/black", typeof(Texture2D)) as Texture2D;
		btEff = Resources.Load("gui/Btn_Effect02", typeof(Texture2D)) as Texture2D;
		btRe = Resources.Load("gui/Btn_Ok_no", typeof(Texture2D)) as Texture2D;
		btReA = Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D)) as Texture2D;
		btX = Resources.Load("gui/Btn_Close_no", typeof(Texture2D)) as Texture2D;
		btXA = Resources.Load("gui/Btn_Close_pr", typeof(Texture2D)) as Texture2D;
		btCheckBack = Resources.Load("gui/Option_CheckBox_Bg", typeof(Texture2D)) as Texture2D;
		btCheck = Resources.Load("gui/Option_Check", typeof(Texture2D)) as Texture2D;
		btRe = Resources.Load("gui/Btn_blank_no", typeof(Texture2D)) as Texture2D;
		btReA = Resources.Load("gui/Btn_blank_pr", typeof(Texture2D)) as Texture2D;
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		gi = (game_info)gameObject.GetComponent(typeof(game_info));
		font_list fnt = (font_list)gameObject.GetComponent(typeof(font_list));
		
		sc = gi.GetResourcesScale();
		// The panel takes the middle 60% of the width and 70% of the height; on a 480×320 screen
		// that is x 96, y 48, 288 wide and 224 high.
		rcBack = new Rect(gi.width*0.2f, gi.height*0.15f, gi.width*0.6f, gi.height*0.7f);
		rcTitle = new Rect(rcBack.x+rcBack.width*0.1f, rcBack.y+rcBack.height*0.15f, rcBack.width*0.8f, rcBack.height*0.2f);
		rcMsg = new Rect(rcBack.x+rcBack.width*0.1f, rcBack.y, rcBack.width*0.8f, rcBack.height*0.75f);
		// Button rects take their size from the texture held in btRe at this point, scaled by sc.
		// Subtracting half that width centres them on one third and two thirds of the panel width.
		rcRe = new Rect(rcBack.x+rcBack.width*0.33f-btRe.width*sc*0.5f, rcBack.y+rcBack.height*0.74f, btRe.width*sc, btRe.height*sc);
		rcCancel = new Rect(rcBack.x+rcBack.width*0.66f-btRe.width*sc*0.5f, rcBack.y+rcBack.height*0.74f, btRe.width*sc, btRe.height*sc);
		rcCheck = new Rect(rcRe.x, rcBack.y+rcBack.height*0.59f, rcBack.height*0.1f, rcBack.height*0.1f);
		rcCheckTxt = new Rect(rcCheck.x + rcCheck.width*1.1f, rcBack.y+rcBack.height*0.58f, rcRe.width*2, rcBack.height*0.15f);
		rcX = new Rect(rcBack.x+rcBack.width-rcBack.height*0.15f, rcBack.y+rcBack.height*0.025f, rcBack.height*0.1f, rcBack.height*0.1f);
	
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.9f,0.9f,0.9f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		stLabel.wordWrap = true;
		// Font size steps with screen height: above 480 gives the largest, above 320 the middle
		// size, and otherwise the smallest; Korean and Japanese have only two steps.
		if(gi.IsLangEn()) stLabel.font = (gi.height > 320 ? (gi.height > 480 ? fnt.font24 : fnt.font16) : fnt.font10);
		else if(gi.IsLangKr()) stLabel.font = (gi.height > 320 ? fnt.han19 : fnt.han12);
		else stLabel.font = (gi.height > 320 ? fnt.japan19 : fnt.japan12);
		
		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.6f,0.1f,0.1f);
		stTitle.alignment = TextAnchor.UpperCenter;
		stTitle.wordWrap = true;
		stTitle.font = (gi.height > 320 ? (gi.height > 480 ? fnt.font24 : fnt.font16) : fnt.font12);
		
		stCheck = new GUIStyle();
		stCheck.normal.textColor = new Color(0.5f,0.5f,0.5f);
		stCheck.alignment = TextAnchor.MiddleLeft;
		stCheck.wordWrap = true;
		stCheck.font = (gi.height > 480 ? fnt.font16 : fnt.font12);
		
		stButton = new GUIStyle();
		stButton.normal.textColor = Color.yellow;
		stButton.alignment = TextAnchor.MiddleCenter;
		stButton.font = (gi.height > 320 ? fnt.font16 : fnt.font12);
	}
	
	public virtual void ShowDlgTutorial()
	{
		// The fade restarts only when the dialog is not already fading in, so a repeated call does
		// not reset it to transparent.
		if(fadeDir != 1) {
			fadeDir = 1;
			fadeTime = Time.time;
		}
		showTitle = "TUTORIAL";
		showTxt = "\nLearn the basics of the game by completing the tutorial.\n\n1,000 tokens will be rewarded, when you complete tutorial.";		
		isShow = true;
		// Game input stays blocked until HideDlgTutorial turns it back on.
		gi.isInputAvail = false;
		// The checkbox starts unticked each time the dialog opens.
		game_info.isTutorial = false;
		rePushed = false;
		cancelPushed = false;
		xPushed = false;
		startTime = -1;
		sfx.Play(play_sound.SFX_BUZZER_02);
		Input.ResetInputAxes();
	}

	public virtual void HideDlgTutorial()
	{
		// The call is ignored when the dialog is hidden or already fading out, so the fade-out
		// timer is not restarted.
		if(!isShow || fadeDir == 2) return;
		gi.isInputAvail = true;
		fadeDir = 2;
		fadeTime = Time.time;
	}
	
	public virtual void SendTutorialDialogOff()
	{
		if(gi.isOnline) {
			// The record is sent only while online, and the first story flag is raised to at least
			// 1, so a higher value is kept.
			this.net.StartCoroutine_Auto(this.net.SendStoryRecord(1, 1, 1));
			if(gi.storyClearFlags[0] < 1)
				gi.storyClearFlags[0] = 1;
		}
	}

	// use fadeTime to control fade amount
	int fadeDir;
	/// <summary>
	/// fadeDir is 0 when the dialog is settled, 1 while fading in and 2 while fading out; fadeTime
	/// is the Time.time when the current fade began.
	/// </summary>
	float fadeTime;

	///////////////////////////////////////////////////////////////////////////////
	public virtual void Update()
	{
		// Clicks are read only while the dialog is fully shown and not fading. After Yes or No has
		// been pressed, further clicks are ignored.
		if(!isShow || fadeDir != 0) return;
		if(rePushed || cancelPushed || gi.isDlgHold) return;

		Vector2 mousePos = gi.GetMousePos();
		if(Input.GetMouseButtonDown(0)) {
			if(rcRe.Contains(mousePos)) {
				rePushed = true;
				// dlgChoiceNum reports the choice: 1 for Yes, 0 for No and 2 for the close button.
				gi.dlgChoiceNum = 1;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);
				Input.ResetInputAxes();
				// When the checkbox is ticked, a press also sends SendTutorialDialogOff to this
				// object's components.
				if(game_info.isTutorial) SendMessage("SendTutorialDialogOff");
			} else if(rcCancel.Contains(mousePos)) {
				cancelPushed = true;
				gi.dlgChoiceNum = 0;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);
				Input.ResetInputAxes();
				if(game_info.isTutorial) SendMessage("SendTutorialDialogOff");
			} else if(rcX.Contains(mousePos)) {
				xPushed = true;
				gi.dlgChoiceNum = 2;
				startTime = Time.time;
				sfx.Play(play_sound.SFX_BUTTON_02);
				Input.ResetInputAxes();
				if(game_info.isTutorial) SendMessage("SendTutorialDialogOff");
			} else if(rcCheck.Contains(mousePos) || rcCheckTxt.Contains(mousePos)) {
				// Clicking the box or its caption toggles the shared flag that DrawGUI shows as
				// the tick.
				game_info.isTutorial = !game_info.isTutorial;
				sfx.Play(play_sound.SFX_BUTTON_01);
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////

	public virtual void DrawGUI()
	{
		if(!isShow) return;

		float r=0, r1;
		Rect btRect;
		Color col;
	
		// A half-transparent black layer dims the whole screen, except during fade-out. Alpha is
		// then set back to 1 for the panel.
		if(fadeDir != 2) {
			float backgroundDarkRatio = 0.5f;
			col = GUI.color; col.a = backgroundDarkRatio;
			GUI.color = col;
			GUI.DrawTexture(new Rect(0,0,gi.width,gi.height), black);

			int alpha1 = 1;
			col = GUI.color; col.a = alpha1;
			GUI.color = col;
		}

		if(fadeDir == 1) {
			// Mathf.Lerp clamps its factor, so alpha rises over 0.2 seconds and then stays at
			// exactly 1, which the equality test needs; at 0.1 seconds alpha is 0.5.
			float result = Mathf.Lerp (0, 1, (Time.time - fadeTime)*5);
			col = GUI.color; col.a = result;
			GUI.color = col;	
			if(GUI.color.a == 1.0f) fadeDir = 0;
		} else if(fadeDir == 2) {
			// Fading out uses the same 0.2-second ramp, and at alpha 0 the dialog stops drawing.
			float result = Mathf.Lerp (1, 0, (Time.time - fadeTime)*5);
			col = GUI.color; col.a = result;
			GUI.color = col;	
			if(GUI.color.a == 0) {
				fadeDir = 0;
				isShow = false;
			}
		}

		GUI.DrawTexture(rcBack, back);
		
		if(!string.IsNullOrEmpty(showTitle)) {
			GUI.Label(rcTitle, showTitle, stTitle);
			// Drawing the title a second time, one pixel to the right, thickens its strokes.
			GUI.Label(new Rect(rcTitle.x+1, rcTitle.y, rcTitle.width, rcTitle.height), showTitle, stTitle);
		}
		GUI.Label(rcMsg, showTxt, stLabel);

		GUI.Label(rcCheckTxt, "Do not display this message again.", stCheck);
		GUI.DrawTexture(rcCheck, btCheckBack);
		if(game_info.isTutorial) GUI.DrawTexture(rcCheck, btCheck);

		if(startTime > 0) {
			// The flash grows from 1 to 2 times the button size over 0.125 seconds while fading
			// out. At 0.0625 seconds a 100-wide button gets a 150-wide effect shifted 25 left, so
			// it stays centred.
			r = Mathf.Lerp (1, 2, (Time.time - startTime)*8);
			r1 = Mathf.Lerp (1, 0, (Time.time - startTime)*8);
			col = GUI.color; col.a = r1;
			GUI.color = col;
			// Yes takes priority over No, and the close button is the fallback.
			btRect = !rePushed ? (!cancelPushed ? rcX : rcCancel) : rcRe;
			GUI.DrawTexture(new Rect(btRect.x - (btRect.width*r-btRect.width)/2
						, btRect.y - (btRect.height*r-btRect.height)/2, btRect.width*r, btRect.height*r), btEff);
			col = GUI.color; col.a = 1;
			GUI.color = col;
			// Once the scale is clamped at 2, the dialog starts hiding and the flash stops.
			if(r == 2) {
				HideDlgTutorial();
				startTime = -1;
			}
		}

		if(rePushed) GUI.DrawTexture(rcRe, btReA);
		else GUI.DrawTexture(rcRe, btRe);
		GUI.Label(rcRe, "Yes, I Agree", stButton);
				
		if(cancelPushed) GUI.DrawTexture(rcCancel, btReA);
		else GUI.DrawTexture(rcCancel, btRe);
		GUI.Label(rcCancel, "No, Thanks", stButton);

		if(xPushed) GUI.DrawTexture(rcX, btXA);
		else GUI.DrawTexture(rcX, btX);

		// GUI.color affects all later GUI drawing, so alpha is set back to 1.
		int alpha = 1;
		col = GUI.color; col.a = alpha;
		GUI.color = col;
	}

	///////////////////////////////////////////////////////////////////////////////
	public virtual void Main(){}
}
