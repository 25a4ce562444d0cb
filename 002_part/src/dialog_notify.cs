/*
 * Shows a modal notice panel in a small or large layout, with an optional title and a blinking
 * touch prompt, fading in and out. LoadRes must run first to cache components, textures, two sets
 * of rects and three styles. Each show method sets the text, blocks game input, plays a buzzer and
 * starts a fade-in. Once the fade-in ends, Update dismisses the panel on a mouse or touch release
 * by calling HideDlgNotify, which starts a fade-out. DrawGUI, called on each GUI pass, runs both
 * fades, and when the fade-out ends it clears isShow and restores input.
 */
using UnityEngine;

[System.Serializable]
public class dialog_notify : MonoBehaviour
{
	private Texture2D back;
	private Texture2D black;
	private float sc;
	private byte idx;
	private bool isShow;
	private bool isLarge;
	private string showTitle;
	private string showTxt;
	
	private Rect rcBack;
	private Rect rcMsg;
	private Rect rcBt;
	
	private Rect rcBackL;
	private Rect rcMsgL;
	private Rect rcBtL;
	
	private GUIStyle stLabel;
	private GUIStyle stBt;
	private GUIStyle stTitle;
	
	private game_info gi;
	private play_sound sfx;
	private font_list fl;
	
	/// <summary>
	/// 0 steady, 1 fading in, 2 fading out; fadeTime marks when the current fade began.
	/// </summary>
	private int fadeDir;
	private float fadeTime;

	public virtual void LoadRes()
	{
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		gi = (game_info)gameObject.GetComponent(typeof(game_info));
		fl = (font_list)gameObject.GetComponent(typeof(font_list));
		sc = gi.GetResourcesScale();
		
		back = (Texture2D)Resources.Load("gui/Popup_Bg", typeof(Texture2D));
		black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
		
		rcBack = new Rect(gi.width * 0.3f, gi.height * 0.35f, gi.width * 0.4f, gi.height * 0.3f);
		rcMsg = new Rect(rcBack.x + rcBack.width * 0.1f, rcBack.y, rcBack.width * 0.8f, rcBack.height * 0.8f);
		// The prompt row sits at 57% of screen height, inside the panel spanning 35% to 65%.
		rcBt = new Rect(rcBack.x, gi.height * 0.57f, rcBack.width, rcBack.height * 0.15f);
		
		rcBackL = new Rect(gi.width * 0.2f, gi.height * 0.25f, gi.width * 0.6f, gi.height * 0.4f);
		rcMsgL = new Rect(rcBackL.x + rcBackL.width * 0.1f, rcBackL.y, rcBackL.width * 0.85f, rcBackL.height * 0.8f);
		rcBtL = new Rect(rcBackL.x, gi.height * 0.6f, rcBackL.width, rcBackL.height * 0.14f);
		
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		stLabel.wordWrap = true;
		
		if (gi.IsLangKr()) stLabel.font = gi.height > 320 ? fl.han19 : fl.han12;
		else if (gi.IsLangEn()) stLabel.font = gi.height > 320 ? fl.font16 : fl.font10;
		else stLabel.font = gi.height > 320 ? fl.japan19 : fl.japan12;
		
		stBt = new GUIStyle();
		stBt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
		stBt.alignment = TextAnchor.MiddleCenter;
		stBt.font = gi.height > 320 ? fl.font16 : fl.font10;
		
		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
		stTitle.alignment = TextAnchor.UpperCenter;
		stTitle.font = gi.height > 320 ? fl.font24 : fl.font12;
	}

	public virtual void ShowDlgNotify(string txt)
	{
		// Calling again during a fade-in only replaces the text, while a call during fade-out
		// restarts the fade-in from transparent.
		if (fadeDir != 1)
		{
			fadeDir = 1;
			fadeTime = Time.time;
		}
		
		showTitle = null;
		showTxt = txt;
		isShow = true;
		isLarge = false;
		
		gi.isInputAvail = false;
		
		sfx.Play(play_sound.SFX_BUZZER_02);
		
		// Resetting input discards the current frame's button and axis state before the notice
		// takes over.
		Input.ResetInputAxes();
	}
	
	public virtual void ShowDlgNotifyLarge(string txt)
	{
		if (fadeDir != 1)
		{
			fadeDir = 1;
			fadeTime = Time.time;
		}
		
		showTitle = null;
		showTxt = txt;
		isShow = true;
		isLarge = true;
		
		gi.isInputAvail = false;
		
		sfx.Play(play_sound.SFX_BUZZER_02);
		
		Input.ResetInputAxes();
	}

	public virtual void ShowDlgNotifyLarge(string title, string txt)
	{
		if (fadeDir != 1)
		{
			fadeDir = 1;
			fadeTime = Time.time;
		}
		
		// The leading newline moves title and text down one line, since both are drawn into the
		// same rect.
		showTitle = "\n" + title;
		showTxt = "\n" + txt;
		isShow = true;
		isLarge = true;
		
		gi.isInputAvail = false;
		
		sfx.Play(play_sound.SFX_BUZZER_02);
		
		Input.ResetInputAxes();
	}

	public virtual void HideDlgNotify()
	{
		// Ignored when hidden or already fading out, so the fade is not restarted and the click
		// sound is not replayed.
		if (!isShow || fadeDir == 2)
			return;
		
		fadeDir = 2;
		fadeTime = Time.time;
		sfx.Play(play_sound.SFX_BUTTON_02);
	}
	
	public virtual void HideDlgNotifyLarge()
	{
		HideDlgNotify();
	}
	
	public virtual bool IsShow()
	{
		return isShow;
	}

	public virtual void Update()
	{
		// Dismissal waits until the fade-in has finished and gi.isDlgHold is false.
		if (!isShow || fadeDir != 0 || gi.isDlgHold)
			return;
		
		if (Input.GetMouseButtonUp(0))
			HideDlgNotify();
	}

	public virtual void DrawGUI()
	{
		if (!isShow)
			return;
		
		// The screen dimming is dropped as soon as the fade-out begins rather than fading with the
		// panel.
		if (fadeDir != 2)
		{
			float a = 0.5f;
			Color c = GUI.color;
			c.a = a;
			GUI.color = c;
			GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
			
			a = 1;
			c = GUI.color;
			c.a = a;
			GUI.color = c;
		}
		
		if (fadeDir == 1)
		{
			// The fade takes 0.2 s; the clamped Lerp yields exactly 1, which ends the fade-in
			// below.
			float a = Mathf.Lerp(0, 1, (Time.time - fadeTime) * 5);
			Color c = GUI.color;
			c.a = a;
			GUI.color = c;
			
			if (GUI.color.a == 1)
				fadeDir = 0;
		}
		else if (fadeDir == 2)
		{
			float a = Mathf.Lerp(1, 0, (Time.time - fadeTime) * 5);
			Color c = GUI.color;
			c.a = a;
			GUI.color = c;
			
			// Only at full transparency is the notice cleared and game input given back.
			if (GUI.color.a == 0)
			{
				fadeDir = 0;
				isShow = false;
				gi.isInputAvail = true;
			}
		}
		
		if (isLarge)
		{
			GUI.DrawTexture(rcBackL, back);
			
			if (!string.IsNullOrEmpty(showTitle))
			{
				GUIContent gc = new GUIContent(showTitle);
				Vector2 sz = stTitle.CalcSize(gc);
				
				// A title wider than the message area is drawn with a smaller font, and the large
				// font is restored afterwards so the next pass measures it again.
				if (sz.x > rcMsgL.width)
				{
					stTitle.font = gi.height > 320 ? fl.font16 : fl.font10;
					
					GUI.Label(rcMsgL, showTitle, stTitle);
					// Drawing the title a second time 1 px to the right thickens the glyphs.
					GUI.Label(new Rect(rcMsgL.x + 1, rcMsgL.y, rcMsgL.width, rcMsgL.height), showTitle, stTitle);
					
					stTitle.font = gi.height > 320 ? fl.font24 : fl.font12;
				}
				else
				{
					GUI.Label(rcMsgL, showTitle, stTitle);
					GUI.Label(new Rect(rcMsgL.x + 1, rcMsgL.y, rcMsgL.width, rcMsgL.height), showTitle, stTitle);
				}
			}
			
			GUI.Label(rcMsgL, showTxt, stLabel);
			
			// PingPong over 0.6 cycles every 1.2 s, and the value is at most 0.2 for 0.4 s of each
			// cycle, so the prompt shows 0.8 s and hides 0.4 s.
			if (Mathf.PingPong(Time.time, 0.6f) > 0.2f)
				GUI.Label(rcBtL, "TOUCH THE SCREEN", stBt);
		}
		else
		{
			GUI.DrawTexture(rcBack, back);
			
			if (!string.IsNullOrEmpty(showTitle))
			{
				GUI.Label(rcMsgL, showTitle, stTitle);
				GUI.Label(new Rect(rcMsgL.x + 1, rcMsgL.y, rcMsgL.width, rcMsgL.height), showTitle, stTitle);
			}
			
			GUI.Label(rcMsg, showTxt, stLabel);
			
			if (Mathf.PingPong(Time.time, 0.6f) > 0.2f)
				GUI.Label(rcBt, "TOUCH THE SCREEN", stBt);
		}
		
		// Restoring full alpha keeps GUI drawing after this dialog from inheriting the fade.
		float a2 = 1;
		Color c2 = GUI.color;
		c2.a = a2;
		GUI.color = c2;
	}
}
