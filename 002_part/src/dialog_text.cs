/*
 * Shows a popup with an editable text line and OK and Cancel buttons, then reports the choice
 * through the shared game_info. LoadRes must run first and expects game_info and font_list on this
 * same object. ShowDlgText starts a fade-in, and Update accepts one press once the fade-in is done
 * and stores the choice in gi.dlgChoiceNum. DrawGUI, called from a GUI pass, keeps showTxt in step
 * with the text field, plays the press effect and then hides the box. Callers read the edited text
 * with GetText.
 */
using UnityEngine;

[System.Serializable]

public class dialog_text : MonoBehaviour 
{
	Texture2D back;
	Texture2D black;
	Texture2D btEff;
    Texture2D btRe;
    Texture2D btReA;
    Texture2D btCancel;
    Texture2D btCancelA;
	
	float sc;
	byte idx = 0;
	bool isShow = false;
	string showTitle;
	string showTxt;
	Rect rcBack;
	Rect rcTitle;
    Rect rcMsg;
    Rect rcRe;
    Rect rcCancel;
	GUIStyle stBt;
	GUIStyle stTitle;

	game_info gi;
	play_sound sfx;
	GUIStyle stLabel;
	
	bool rePushed = false;
    bool cancelPushed = false;
	/// <summary>
	/// Time of the button press; DrawGUI runs the press effect only while this is above zero.
	/// </summary>
	float startTime = 0f;
	/// <summary>
	/// 0 is steady, 1 is fading in and 2 is fading out.
	/// </summary>
	int fadeDir = 0;
	float fadeTime = 0f;
    GUIStyle stText;
	
	public virtual void LoadRes()
	{
		back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
		black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
        btRe = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
        btReA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
        btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
        btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));
		
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)this.gameObject.GetComponent(typeof(game_info));
		font_list fl = (font_list)this.gameObject.GetComponent(typeof(font_list));
		
		sc = gi.GetResourcesScale();
		rcBack = new Rect(gi.width * 0.25f, gi.height * 0.25f, gi.width*0.5f, gi.height * 0.5f);
        // On an 800x480 screen the panel is at x 200, y 120, 400 by 240. The title area is x 240,
        // y 144, 320 by 180, the text field is x 280, y 228, 240 wide and about 31 tall, and both
        // buttons sit 58% down the screen.
        rcTitle = new Rect(rcBack.x + rcBack.width * 0.1f, rcBack.y + rcBack.height * 0.1f, rcBack.width * 0.8f, rcBack.height * 0.75f);
        rcMsg = new Rect(rcBack.x + rcBack.width * 0.2f, rcBack.y + rcBack.height * 0.45f, rcBack.width * 0.6f, rcBack.height * 0.13f);
        rcRe = new Rect(rcBack.x + rcBack.width * 0.33f - btRe.width * sc * 0.5f, gi.height*0.58f, btRe.width * sc, btRe.height * sc);
        rcCancel = new Rect(rcBack.x + rcBack.width * 0.66f - btCancel.width * sc * 0.5f, gi.height * 0.58f, btCancel.width * sc, btCancel.height * sc);
		
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.90f, 0.90f, 0.90f);
		stLabel.alignment = TextAnchor.MiddleCenter;
        stLabel.wordWrap = true;

        // English uses three font sizes by screen height and Korean two; for other languages
        // stLabel.font stays unset.
        if (gi.IsLangEn())
            stLabel.font = gi.height > 320 ? gi.height > 480 ? fl.font24 : fl.font16 : fl.font10;
        else if (gi.IsLangKr())
            stLabel.font = gi.height > 320 ? fl.han19 : fl.han12;

		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.60f, 0.10f, 0.10f);
		stTitle.alignment = TextAnchor.UpperCenter;
        stTitle.wordWrap = true;
		
        stTitle.font = gi.height > 320 ? fl.font16 : fl.font12;


        stText = new GUIStyle();
        stText.alignment = TextAnchor.MiddleLeft;
        stText.normal.textColor = new Color(1.0f, 1.0f, 1.0f);

        stText.font = gi.height > 320 ? fl.font16 : fl.font12;
	}
	
	public virtual void ShowDlgText(string title, string defaultTxt)
	{
		// There is no isShow check: a call while open replaces the title and text. The fade
		// restarts unless a fade-in is already running, so a fade-out turns back into a fade-in.
		if (fadeDir != 1) 
        {
			fadeDir = 1;
			fadeTime = Time.time;
		}
        
		showTitle = "\n\n" + title;
		showTxt = defaultTxt;
		isShow = true;
		gi.isInputAvail = false;
		rePushed = false;
        cancelPushed = false;
		startTime = -1;
		
		sfx.Play(play_sound.SFX_BUZZER_02);
		Input.ResetInputAxes();
	}
	
	public virtual string GetText()
	{
		return showTxt;
	}

	public virtual void HideDlgText()
	{
		// Calls while hidden or already fading out are ignored, so the fade is not restarted.
		if (!isShow || fadeDir == 2) return;
		gi.isInputAvail = true;
		fadeDir = 2;
		fadeTime = Time.time;
	}
	
	public virtual void Update()
	{
		// Presses are ignored until the fade-in completes, and after one button has been taken.
		if (!isShow || fadeDir != 0) return;
        if (rePushed || cancelPushed || gi.isDlgHold) return;

		Vector2 touchPos = gi.GetMousePos();

        if (Input.GetMouseButtonDown(0))
        {
            if (rcRe.Contains(touchPos)) 
            {
                rePushed = true;
                // 1 for OK, 0 for Cancel.
                gi.dlgChoiceNum = 1;
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
            else if (rcCancel.Contains(touchPos))
            {
                cancelPushed = true;
                gi.dlgChoiceNum = 0;
                startTime = Time.time;
                sfx.Play(play_sound.SFX_BUTTON_02);
                Input.ResetInputAxes();
            }
        }
	}
	
	public virtual void DrawGUI()
	{
        if (!isShow) return;

		if (fadeDir != 2)
        {
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
			GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		}
		
		if (fadeDir == 1) 
        {
			// Alpha reaches 1 after 0.2 seconds; Mathf.Lerp clamps, so the exact comparison is met
			// and Update starts taking input.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(0f, 1f, (Time.time - fadeTime) * 5));
			if (GUI.color.a == 1f) 
				fadeDir = 0;
		} 
        else if (fadeDir == 2) 
        {
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(1f, 0f, (Time.time - fadeTime) * 5));
			if (GUI.color.a == 0) 
            {
				fadeDir = 0;
				isShow = false;
			}
		}
		
		GUI.DrawTexture(rcBack, back);
        if (!System.String.IsNullOrEmpty(showTitle))
            GUI.Label(rcTitle, showTitle, stTitle);

        // This sets the font on the shared GUI skin, so later text fields drawn with that skin
        // also use it.
        GUI.skin.textField.font = stLabel.font;
        // GUI.TextField returns the edited string, so storing it back on each GUI pass is what
        // lets typing change showTxt and what GetText returns.
        showTxt = GUI.TextField(rcMsg, showTxt);
        
        if (startTime > 0) {
            float sc = Mathf.Lerp(1f, 2f, (Time.time - startTime) * 8);
		    float alpha = Mathf.Lerp(1f, 0f, (Time.time - startTime) * 8);
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            Rect rt = rePushed ? rcRe : rcCancel;
		    GUI.DrawTexture(new Rect(rt.x - (rt.width * sc - rt.width) / 2, rt.y - (rt.height * sc - rt.height) / 2, rt.width * sc, rt.height * sc), btEff);
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		
		    // Reached 0.125 seconds after the press, when the clamped Lerp hits 2; the fade-out
		    // then starts and the effect stops.
		    if (sc == 2) 
            {
                HideDlgText();
			    startTime = -1;
		    }
	    }

        if (rePushed) GUI.DrawTexture(rcRe, btReA);
        else          GUI.DrawTexture(rcRe, btRe);
        
        if (cancelPushed) GUI.DrawTexture(rcCancel, btCancelA);
        else              GUI.DrawTexture(rcCancel, btCancel);
        
        {
			// Alpha is set back to 1 so GUI drawn afterwards is not left faded.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		}
	}
	
	public virtual void Main() 
    {
	}
}
