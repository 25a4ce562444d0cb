/*
 * A modal confirm dialog drawn with Unity's immediate-mode GUI, with a title, a scrollable message
 * and OK/Cancel buttons. LoadRes must run first: it loads textures, finds the SFX and GameInfo
 * objects, and builds the rects and fonts from screen size. ShowDlgAgree then starts a fade-in and
 * blocks gi.isInputAvail. Update reads button presses and drag scrolling only after the fade ends.
 * DrawGUI draws each frame, plays the press effect and then calls HideDlgAgree, which restores
 * input and fades out until isShow clears. The chosen button is left in gi.dlgChoiceNum: 1 for OK,
 * 0 for Cancel.
 */
using UnityEngine;

[System.Serializable]

public class dialog_agree : MonoBehaviour {
	/// <summary>
	/// Fraction of the pending scroll distance applied each frame in UpdateTouchScroll.
	/// </summary>
	static public float	FOLLOW_RATE	= 0.12f;
	static public float	BREAK_RATE	= 0.1f;
	
	Texture2D back;
	Texture2D black;
	Texture2D btEff;
	Texture2D btRe;
	Texture2D btReA;
	Texture2D btCancel;
	Texture2D btCancelA;
	float sc;

	byte idx;
	bool isShow;
	string showTitle;
	string showTxt;
	Rect rcBack;
	Rect rcMsg;
	Rect rcRe, rcCancel;
	GUIStyle stBt;
	GUIStyle stTitle;

	game_info gi;
	play_sound sfx;

	GUIStyle stLabel;
	bool rePushed, cancelPushed;
	float startTime;

	int fadeDir;		// 0 : none, 1 : in, 2 : out
	float fadeTime;

	// CountryList
    int selElemIdx;
    int wCount, hCount;
    bool touched;
    Vector2 touchPos, touchBeginPos;
    Vector2 scrPos =Vector2.zero;
    /// <summary>
    /// Scroll distance dragged but not yet applied to scrPos; UpdateTouchScroll eases it in over
    /// several frames.
    /// </summary>
    float scrPosWaitY;

    GUISkin scrSkin;
    Rect rcScrView;
    Rect rcInsideView;
    Rect rcSelFlag;
    Rect rcSelName;
    GUIStyle stCountryBig;
    GUIStyle stCountrySmall;

    Vector2 mp;
    CountryInfo elem;
    float bakA;

    public virtual void LoadRes() {
		back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
		black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));
		btRe = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
		btReA = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));
		btCancel = (Texture2D)Resources.Load("gui/Btn_Cancel_no", typeof(Texture2D));
		btCancelA = (Texture2D)Resources.Load("gui/Btn_Cancel_pr", typeof(Texture2D));
		
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		sc = gi.GetResourcesScale();
	// Rect	
		if(gi.height <= 800)
		{
			rcBack = new Rect(gi.width * 0.05f, gi.height * 0.03f, gi.width * 0.9f, gi.height * 0.94f );
			rcScrView = new Rect(gi.width*0.12f, gi.height*0.26f, gi.width*0.78f, gi.height*0.5f);			
			
			// The title area runs from just below the top of the background down to the top of the
			// scroll view.
			rcMsg = new Rect(rcBack.x, rcBack.y + rcBack.height*0.02f, rcBack.width, rcScrView.y - rcBack.y);
			
			// Buttons are centred at one third and two thirds of the background width; e.g.
			// rcBack.x 40, width 900, button 200 wide at sc 1 gives x = 40 + 297 - 100 = 237.
			rcRe = new Rect(rcBack.x + rcBack.width*0.33f - ((float)btRe.width * sc/2), gi.height*0.78f, btRe.width * sc, btRe.height * sc);
			rcCancel = new Rect(rcBack.x + rcBack.width*0.66f - ((float)btCancel.width * sc/2), gi.height*0.78f, btCancel.width * sc, btCancel.height * sc);
		}
		else
		{
			rcBack = new Rect(gi.width * 0.05f, gi.height * 0.03f, gi.width * 0.9f, gi.height * 0.94f );
			rcScrView = new Rect(gi.width*0.12f, gi.height*0.26f, gi.width*0.78f, gi.height*0.5f);		
			rcMsg = new Rect(rcBack.x, rcBack.y + rcBack.height*0.02f, rcBack.width, rcScrView.y - rcBack.y);
			
			rcRe = new Rect(rcBack.x + rcBack.width*0.33f - ((float)btRe.width * sc/2), gi.height*0.78f, btRe.width * sc, btRe.height * sc);
			rcCancel = new Rect(rcBack.x + rcBack.width*0.66f - ((float)btCancel.width * sc/2), gi.height*0.78f, btCancel.width * sc, btCancel.height * sc);
		}		
	//Font
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		stLabel.wordWrap = true;
		// Font is picked by language, with the larger size only when the screen is taller than
		// 320.
		if(gi.IsLangKr())			stLabel.font = (gi.height>320) ? fl.han19 : fl.han12;
		else if(gi.IsLangJp())		stLabel.font = (gi.height>320) ? fl.japan19 : fl.japan12;				
		else						stLabel.font = (gi.height>320) ? fl.font24 : fl.font16;
		
		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
		stTitle.alignment = TextAnchor.MiddleCenter;
		stTitle.wordWrap = true;
		if(gi.IsLangKr())		stTitle.font = (gi.height>320) ? ((gi.height>480) ? fl.han24 : fl.han19) : fl.han12;
		else if(gi.IsLangJp())	stTitle.font = (gi.height>320) ? ((gi.height>480) ? fl.japan24 : fl.japan19) : fl.japan12;				
		else					stTitle.font = (gi.height>320) ? ((gi.height>480) ? fl.font24 : fl.font16) : fl.font12;
				
		stCountryBig = new GUIStyle();
		stCountryBig.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		stCountryBig.alignment = TextAnchor.MiddleLeft;
		stCountryBig.wordWrap = true;
		if(gi.IsLangKr())		stCountryBig.font = (gi.height>320) ? fl.han19 : fl.han12;
		else if(gi.IsLangJp())	stCountryBig.font = (gi.height>320) ? fl.japan19 : fl.japan12;				
		else					stCountryBig.font = (gi.height>320) ? fl.font24 : fl.font16;
		
		stCountrySmall = new GUIStyle();
		stCountrySmall.normal.textColor = new Color(0.2f, 0.2f, 0.2f);
		stCountrySmall.alignment = TextAnchor.MiddleLeft;
		stCountrySmall.wordWrap = true;
		stCountrySmall.font = (gi.height>320) ? fl.font16 : fl.font10;
		if(gi.IsLangKr())		stCountrySmall.font = (gi.height>320) ? fl.han19 : fl.han9;
		else if(gi.IsLangJp())	stCountrySmall.font = (gi.height>320) ? fl.japan19 : fl.japan9;				
		else					stCountrySmall.font = (gi.height>320) ? fl.font16 : fl.font10;		
		
		scrSkin = (GUISkin)Resources.Load("skin_rank", typeof(GUISkin));	
	}
	
	public virtual void ShowDlgAgree(string title, string msg)
	{
		// The fade clock restarts only when not already fading in, so repeated calls do not
		// restart it; a call during fade-out turns it back into a fade-in.
		if(fadeDir!=1)
		{
			fadeDir = 1;
			fadeTime = Time.time;
		}
		
		showTitle = title;
		showTxt = msg;
		isShow = true;
		gi.isInputAvail = false;
		rePushed = false;
		cancelPushed = false;
		// A negative startTime turns off the button press effect in DrawGUI.
		startTime = -1;
		
		scrPos = Vector2.zero;
		scrPosWaitY = 0;
		// The inner view is as tall as the message measured in stCountrySmall at the view's width,
		// so the scroll range matches the text.
		rcInsideView = new Rect(0, 0, rcScrView.width, stCountrySmall.CalcHeight(new GUIContent(msg), rcScrView.width));
		
		sfx.Play(play_sound.SFX_BUZZER_02);
		Input.ResetInputAxes();
	}
	
	public virtual void HideDlgAgree()
	{
		if(isShow == false)
			return;
		
		// A fade-out already in progress is not restarted.
		if(fadeDir == 2)
			return;
			
		gi.isInputAvail = true;
		fadeDir = 2;
		fadeTime = Time.time;
	}
	
	public virtual void UpdateTouchScroll()
	{
		mp = gi.GetMousePos();
		
		// A drag can only begin inside the scroll view; moves and releases are then tracked
		// wherever the pointer goes.
		if (Input.GetMouseButtonDown(0) && rcScrView.Contains(mp)) {
			touched = true;
			touchPos = mp;
			touchBeginPos = mp;
			
			sfx.Play(play_sound.SFX_TICK_02);
		}
		else if (touched==true && Input.GetMouseButton(0)) {
			// Each frame adds the pointer's movement since the last frame to the pending scroll
			// rather than moving scrPos directly.
			scrPosWaitY += (touchPos.y-mp.y);			
			touchPos = mp;			
		}
		else if (touched==true && Input.GetMouseButtonUp(0)) {
			touched = false;
			
			// A release within height/40 of the start point counts as a tap; e.g. height 800
			// allows 20 units.
			if(Vector2.Distance(mp, touchBeginPos) < (gi.height/40))
				sfx.Play(play_sound.SFX_BUTTON_01);		
		}
			
		if(scrPosWaitY != 0)
		{			
			// Easing moves 12% of what remains each frame; 100 pending gives +12, then +10.56 of
			// the 88 left, and so on. Below 1 unit, a final step of one full unit in the same
			// direction ends the scroll.
			scrPos.y += (scrPosWaitY)*FOLLOW_RATE;				
			scrPosWaitY -= (scrPosWaitY)*FOLLOW_RATE;
			
			if(Mathf.Abs(scrPosWaitY) < 1.0f)
			{
				scrPos.y += (scrPosWaitY>=0.0f) ? 1 : -1;
				scrPosWaitY = 0;
			}
		}
	}

	public virtual void DrawCountryList()
	{
		GUI.skin = scrSkin;
		
		// The current alpha is saved, a 20% black panel is drawn behind the list, and then the
		// alpha is restored.
		bakA = GUI.color.a;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.2f);
        GUI.DrawTexture(rcScrView, black);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, bakA);
		scrPos = GUI.BeginScrollView(rcScrView, scrPos, rcInsideView);
			
		GUI.Label(rcInsideView, showTxt, stCountrySmall);
				
		GUI.EndScrollView();				
	
	}
		
	public virtual void Update() {
		if(isShow == false)
			return;
			

		// Input is ignored while fading, after a button was pressed, or while gi.isDlgHold is set.
		if(fadeDir != 0)
			return;
		
		if (rePushed == true || cancelPushed == true || gi.isDlgHold == true)
			return;
			
		Vector2 mp = gi.GetMousePos();
		
	    if (Input.GetMouseButtonDown(0)) {
	   		if(rcRe.Contains(mp) == true) {
	   				rePushed = true;
	   				gi.dlgChoiceNum = 1;
	   				startTime = Time.time;
	   				
	    			sfx.Play(play_sound.SFX_BUTTON_02);
	    			Input.ResetInputAxes();
	   		}
	   		else if(rcCancel.Contains(mp) == true) {
	   			cancelPushed = true;
	   			gi.dlgChoiceNum = 0;
	   			startTime = Time.time;
	   			sfx.Play(play_sound.SFX_BUTTON_02);
	   			Input.ResetInputAxes();
	   		}
   		}       
        
        
		UpdateTouchScroll();

		
	}

	public virtual void DrawGUI() {
		if(isShow == false)
			return;
		
		// The 50% black dim over the whole screen is skipped during fade-out.
		if(fadeDir!=2)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
	        GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);			
		}
		
		if(fadeDir==1)
		{
			// Lerp clamps its t, so the fade takes 0.2 s and alpha reaches exactly 1. Clearing
			// fadeDir then lets Update accept input.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(0.0f, 1.0f, (Time.time-fadeTime)*5));
			
			if(GUI.color.a==1.0f)	fadeDir = 0;
		}
		else if(fadeDir==2)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(1.0f, 0.0f, (Time.time-fadeTime)*5));
			
			// Only when the fade-out reaches zero alpha is the dialog hidden.
			if(GUI.color.a==0)
			{
				fadeDir = 0;
				isShow = false;
			}
		}
	
        GUI.DrawTexture(rcBack, back);
        

        if(string.IsNullOrEmpty(showTitle)==false)
        {
	        GUI.Label(rcMsg, showTitle, stTitle);
	        // Drawing the title a second time, one unit to the right, gives it a bolder look.
	        GUI.Label(new Rect(rcMsg.x+1, rcMsg.y, rcMsg.width, rcMsg.height), showTitle, stTitle);
        }
        
		DrawCountryList();

		if(startTime>0)
		{
	        // The press effect lasts 0.125 s. At 0.0625 s it is 1.5 times the button size at half
	        // alpha, kept centred by shifting it left and up by half the growth.
	        float fx = Mathf.Lerp(1.0f, 2.0f, (Time.time-startTime)*8f);
			float alpha = Mathf.Lerp(1.0f, 0.0f, (Time.time-startTime)*8f);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			Rect rc = rePushed ? rcRe : rcCancel;
	        GUI.DrawTexture(new Rect(rc.x-(rc.width*fx-rc.width)/2, rc.y-(rc.height*fx-rc.height)/2, rc.width*fx, rc.height*fx), btEff);
	        
	        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
	        
	        // fx becomes exactly 2 once the effect time ends. HideDlgAgree then starts the
	        // fade-out, and the effect stops.
	        if(fx==2.0f)     
	        {
				HideDlgAgree();	        
	        	startTime = -1;
	        }
	    }
		
        if (rePushed == true)	GUI.DrawTexture(rcRe, btReA);
        else 					GUI.DrawTexture(rcRe, btRe);
        
        if (cancelPushed == true) 	GUI.DrawTexture(rcCancel, btCancelA);
        else 						GUI.DrawTexture(rcCancel, btCancel);

		// Alpha is reset so that later GUI drawing is not left faded.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);

	} 
	

	public virtual void Main() {
	}	
}
