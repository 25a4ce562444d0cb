/*
 * Shows a modal popup over a dimmed screen that lists a character's regular pitches or special
 * pitches, fading in and out. LoadRes must run first: it caches the game_info and sound
 * components, builds layout rectangles from the screen size, picks fonts by language and height,
 * and fills icon arrays indexed by game_info's pitch and magic constants. ShowDlgPitchInfo or
 * ShowDlgPitchInfoSpecial stores the character, starts the fade-in and blocks game input through
 * gi.isInputAvail. Update closes the popup on a mouse release once the fade has settled, and
 * DrawGUI advances the fade and draws the content, with fadeDir as the shared state.
 */
using UnityEngine;

[System.Serializable]
public class dialog_pitch_info : MonoBehaviour
{
	Texture2D back, black;

	/// <summary>
	/// Two slot backgrounds; DrawGUI only draws entry 1.
	/// </summary>
	Texture2D[] btBallIconBG;
	/// <summary>
	/// Indexed by the gi.PITCH_* constants, which each pitch's idx field selects; the size of entry
	/// 0 sets the icon size for every regular slot.
	/// </summary>
	Texture2D[] btBallIcon;
	/// <summary>
	/// Indexed by the gi.MAGIC_* constants, which each magic ball's idx field selects.
	/// </summary>
	Texture2D[] btBallIconSp;
	
	CharInfo ci;
	/// <summary>
	/// sc2 scales the slot icon sizes in DrawGUI.
	/// </summary>
	float sc, sc2;
	byte idx;
	
	/// <summary>
	/// isShow keeps DrawGUI and Update active until a fade-out reaches zero alpha; isSpecialPitch
	/// picks which list DrawGUI draws.
	/// </summary>
	bool isShow;
	bool isSpecialPitch;
	string showTitle = "Pitching Style";
	string showTxt;
	
	Rect rcBack, rcMsg, rcBt;
	/// <summary>
	/// The L rectangles are the ones DrawGUI uses.
	/// </summary>
	Rect rcBackL, rcMsgL, rcBtL;
	
	GUIStyle stLabel, stBt, stTitle;
	game_info gi;
	play_sound sfx;
	/// <summary>
	/// 0 means settled, 1 means fading in and 2 means fading out.
	/// </summary>
	int fadeDir;
	/// <summary>
	/// Time.time at the start of the current fade, read by DrawGUI's alpha ramp.
	/// </summary>
	float fadeTime;
	/// <summary>
	/// Rectangle of the slot icon being drawn, reused to place that slot's labels and, in the
	/// special view, the shop hint below the second slot.
	/// </summary>
	Rect staticRc;
	/// <summary>
	/// Slot cursor, reset to 0 at the start of each branch of DrawGUI.
	/// </summary>
	int pitchIdx;
	
	public virtual void LoadRes(AssetBundle ab)
	{
		// Needs objects named GameInfo and SFX in the scene; both are looked up by name.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		font_list f = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		sc = gi.GetResourcesScale();
		sc2 = gi.GetScale();
		
		back = Resources.Load("gui/Popup_Bg", typeof(Texture2D)) as Texture2D;
		black = Resources.Load("gui/black", typeof(Texture2D)) as Texture2D;
		
		// On a 1280x720 screen the large layout gives rcBackL = (256, 144, 768, 432), rcMsgL =
		// (332.8, 144, 614.4, 345.6) and rcBtL at y 486 with height 60.48.
		rcBack = new Rect(gi.width*0.3f, gi.height*0.35f, gi.width*0.4f, gi.height*0.3f);
		rcMsg = new Rect(rcBack.x+rcBack.width*0.1f, rcBack.y, rcBack.width*0.8f, rcBack.height*0.8f);
		rcBt = new Rect(rcBack.x, gi.height*0.57f, rcBack.width, rcBack.height*0.15f);
		
		rcBackL = new Rect(gi.width*0.2f, gi.height*0.2f, gi.width*0.6f, gi.height*0.6f);
		rcMsgL = new Rect(rcBackL.x+rcBackL.width*0.1f, rcBackL.y, rcBackL.width*0.8f, rcBackL.height*0.8f);
		rcBtL = new Rect(rcBackL.x, gi.height*0.675f, rcBackL.width, rcBackL.height*0.14f);
		
		stLabel = new GUIStyle();
		stLabel.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		stLabel.alignment = TextAnchor.MiddleCenter;
		stLabel.wordWrap = true;
		
		// Korean, English, or else Japanese fonts; a height of 720 or more takes the largest size,
		// above 320 the middle one, otherwise the smallest, so a 480-high screen gets the middle
		// font.
		if(gi.IsLangKr())
			stLabel.font = (gi.height>320) ? ((gi.height>=720) ? f.han19 : f.han12) : f.han9;
		else if(gi.IsLangEn())
			stLabel.font = (gi.height>320) ? ((gi.height>=720) ? f.font16 : f.font12) : f.font10;
		else
			stLabel.font = (gi.height>320) ? ((gi.height>=720) ? f.japan19 : f.japan12) : f.japan9;
		
		
		stBt = new GUIStyle();
		stBt.normal.textColor = new Color(0.4f, 0.4f, 0.4f);
		stBt.alignment = TextAnchor.MiddleCenter;
		stBt.font = (gi.height>320) ? f.font16 : f.font10;
		
		stTitle = new GUIStyle();
		stTitle.normal.textColor = new Color(0.6f, 0.1f, 0.1f);
		stTitle.alignment = TextAnchor.UpperCenter;
		stTitle.font = (gi.height>320) ? f.font24 : f.font16;
		
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		
		// Index 0 holds Slot02 and index 1 holds Slot01.
		btBallIconBG = new Texture2D[2];
		btBallIconBG[0] = ab.Load("Sub_Picth_Slot02", typeof(Texture2D)) as Texture2D;
		btBallIconBG[1] = ab.Load("Sub_Picth_Slot01", typeof(Texture2D)) as Texture2D;
		
		// Sized by PITCH_MAX; each II variant loads the same texture as its base pitch, and any
		// index without a line here stays null.
		btBallIcon = new Texture2D[gi.PITCH_MAX];
		btBallIcon[gi.PITCH_CHANGE_UP] = ab.Load("Icon_Pitch_Ball_Changeup", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_CURVE] = ab.Load("Icon_Pitch_Ball_Curve", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_FORK] = ab.Load("Icon_Pitch_Ball_Fork", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_TWO_SEAM] = ab.Load("Icon_Pitch_Ball_TwoSeam", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_FOUR_SEAM] = ab.Load("Icon_Pitch_Ball_FourSeam", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_KNUCKLE] = ab.Load("Icon_Pitch_Ball_Knuckle", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_SCREW] = ab.Load("Icon_Pitch_Ball_Screw", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_SINKER] = ab.Load("Icon_Pitch_Ball_Sinker", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_SLIDER] = ab.Load("Icon_Pitch_Ball_Slider", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_SLIDER_II] = ab.Load("Icon_Pitch_Ball_Slider", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_CURVE_II] = ab.Load("Icon_Pitch_Ball_Curve", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_SINKER_II] = ab.Load("Icon_Pitch_Ball_Sinker", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_TWO_SEAM_II] = ab.Load("Icon_Pitch_Ball_TwoSeam", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_FORK_II] = ab.Load("Icon_Pitch_Ball_Fork", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_KNUCKLE_II] = ab.Load("Icon_Pitch_Ball_Knuckle", typeof(Texture2D)) as Texture2D;
		btBallIcon[gi.PITCH_SCREW_II] = ab.Load("Icon_Pitch_Ball_Screw", typeof(Texture2D)) as Texture2D;
		
		btBallIconSp = new Texture2D[gi.MAGIC_MAX];
		btBallIconSp[gi.MAGIC_VVF] = ab.Load("401", typeof(Texture2D)) as Texture2D;
		btBallIconSp[gi.MAGIC_HURRICANE] = ab.Load("402", typeof(Texture2D)) as Texture2D;
		btBallIconSp[gi.MAGIC_SNAKE] = ab.Load("403", typeof(Texture2D)) as Texture2D;
		btBallIconSp[gi.MAGIC_GHOST] = ab.Load("404", typeof(Texture2D)) as Texture2D;
		btBallIconSp[gi.MAGIC_GOLDEN_HAWK] = ab.Load("405", typeof(Texture2D)) as Texture2D;
		btBallIconSp[gi.MAGIC_WILD_FAST] = ab.Load("406", typeof(Texture2D)) as Texture2D;
		btBallIconSp[gi.MAGIC_TORNADO] = ab.Load("407", typeof(Texture2D)) as Texture2D;
	}
	
	public virtual void ShowDlgPitchInfo(CharInfo showCI)
	{
		// The fade-in restarts only if one is not already running, so a repeated call does not
		// snap the alpha back to zero; a call during a fade-out turns it into a new fade-in.
		if(fadeDir!=1)
		{
			fadeDir = 1;
			fadeTime = Time.time;
		}
		
		showTitle = "Pitching Style";
		isSpecialPitch = false;
		ci = showCI;
		isShow = true;
		// Game input stays blocked until HideDlgPitchInfo, and ResetInputAxes clears the press
		// that opened the popup.
		gi.isInputAvail = false;
		sfx.Play(play_sound.SFX_BUZZER_02);
		Input.ResetInputAxes();
	}
	
	public virtual void ShowDlgPitchInfoSpecial(CharInfo showCI)
	{
		// Same as ShowDlgPitchInfo except for the title and the special-pitch flag.
		if(fadeDir!=1)
		{
			fadeDir = 1;
			fadeTime = Time.time;
		}
		
		showTitle = "Special Pitch";
		isSpecialPitch = true;
		ci = showCI;
		isShow = true;
		gi.isInputAvail = false;
		sfx.Play(play_sound.SFX_BUZZER_02);
		Input.ResetInputAxes();
	}
	
	public virtual void HideDlgPitchInfo()
	{
		// Ignored when hidden or already fading out, so fadeTime is not restarted and the sound
		// does not play twice.
		if(isShow==false || fadeDir==2) return;
		
		fadeDir = 2;
		fadeTime = Time.time;
		
		// Input is re-enabled at the start of the fade-out, not when it ends.
		gi.isInputAvail = true;		
		sfx.Play(play_sound.SFX_BUTTON_02);
	}
	
	public virtual void Update()
	{
		// Taps count only when the popup is fully shown (fadeDir 0), so a tap during the fade-in
		// is ignored.
		if(isShow==false || fadeDir!=0) return;
		
		if(Input.GetMouseButtonUp(0))
		{
			HideDlgPitchInfo();
			Input.ResetInputAxes();
		}
	}
	
	public virtual void DrawGUI()
	{
		if(isShow==false) return;
		
		// The black backdrop is drawn at half alpha except during a fade-out, where it drops at
		// once; alpha then returns to 1 before the fade is applied.
		if(fadeDir!=2)
		{
			float backFade = 0.5f;
			Color backColor = GUI.color;
			backColor.a = backFade;
			GUI.color = backColor;
			
			GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
			
			int bgFade = 1;
			Color bgColor = GUI.color;
			bgColor.a = bgFade;
			GUI.color = bgColor;
		}
		
		if(fadeDir==1)
		{
			// Lerp clamps its factor to 0..1, so the fade lasts 0.2 seconds; 0.1 s after the start
			// the alpha is 0.5, and once clamped it is exactly 1 and the fade ends.
			float f = Mathf.Lerp(0.0f, 1.0f, (Time.time-fadeTime)*5);
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			if(GUI.color.a==1)
				fadeDir = 0;
		}
		else if(fadeDir==2)
		{
			// Mirror of the fade-in; when alpha reaches 0 the popup is hidden, although this call
			// still draws at zero alpha.
			float f = Mathf.Lerp(1.0f, 0.0f, (Time.time-fadeTime)*5);
			Color c = GUI.color;
			c.a = f;
			GUI.color = c;
			
			if(GUI.color.a==0)
			{
				fadeDir = 0;
				isShow = false;
			}
		}
		
		// Panel and title take the current fade alpha.
		GUI.DrawTexture(rcBackL, back);
		
		GUI.Label(new Rect(rcMsgL.x, rcMsgL.y+rcMsgL.height*0.2f, rcMsgL.width, rcMsgL.height), showTitle, stTitle);
		
		float fade;
		Color color;
		
		// Up to four pitches in a 2x2 grid, columns at 10% and 52% of the panel width and rows at
		// 35% and 50% of its height; entries past the fourth are not drawn. A pitch whose required
		// level is above the character's level is drawn at half alpha.
		if(isSpecialPitch==false && ci.pitchings!=null)
		{
			pitchIdx = 0;
			if(ci.pitchings.Length>pitchIdx)
			{
				if(ci.lv < ci.pitchings[pitchIdx].lv)
				{
					fade = 0.5f;
					color = GUI.color;
					color.a = fade;
					GUI.color = color;
				}
				
				// For a 64-pixel icon with sc2 at 1.5 the slot is 76.8 pixels; the level label
				// fills the next 10% of panel width and the name the following 20%.
				staticRc = new Rect(rcBackL.x+rcBackL.width*0.1f, rcBackL.y+rcBackL.height*0.35f, btBallIcon[0].width*sc2*0.8f, btBallIcon[0].height*sc2*0.8f);
				GUI.DrawTexture(staticRc, btBallIcon[ci.pitchings[pitchIdx].idx]);
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.pitchings[pitchIdx].lv, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), ci.pitchings[pitchIdx].name, stLabel);
				
				fade = 1;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			}
			
			pitchIdx += 1;
			if(ci.pitchings.Length>pitchIdx)
			{
				if(ci.lv < ci.pitchings[pitchIdx].lv)
				{
					fade = 0.5f;
					color = GUI.color;
					color.a = fade;
					GUI.color = color;
				}
				
				staticRc = new Rect(rcBackL.x+rcBackL.width*0.52f, rcBackL.y+rcBackL.height*0.35f, btBallIcon[0].width*sc2*0.8f, btBallIcon[0].height*sc2*0.8f);
				GUI.DrawTexture(staticRc, btBallIcon[ci.pitchings[pitchIdx].idx]);
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.pitchings[pitchIdx].lv, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), ci.pitchings[pitchIdx].name, stLabel);
				
				fade = 1;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			}
			
			pitchIdx += 1;
			if(ci.pitchings.Length>pitchIdx)
			{
				if(ci.lv < ci.pitchings[pitchIdx].lv)
				{
					fade = 0.5f;
					color = GUI.color;
					color.a = fade;
					GUI.color = color;
				}
				
				staticRc = new Rect(rcBackL.x+rcBackL.width*0.1f, rcBackL.y+rcBackL.height*0.5f, btBallIcon[0].width*sc2*0.8f, btBallIcon[0].height*sc2*0.8f);
				GUI.DrawTexture(staticRc, btBallIcon[ci.pitchings[pitchIdx].idx]);
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.pitchings[pitchIdx].lv, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), ci.pitchings[pitchIdx].name, stLabel);
				
				fade = 1;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			}
			
			pitchIdx += 1;
			if(ci.pitchings.Length>pitchIdx)
			{
				if(ci.lv < ci.pitchings[pitchIdx].lv)
				{
					fade = 0.5f;
					color = GUI.color;
					color.a = fade;
					GUI.color = color;
				}
				
				staticRc = new Rect(rcBackL.x+rcBackL.width*0.52f, rcBackL.y+rcBackL.height*0.5f, btBallIcon[0].width*sc2*0.8f, btBallIcon[0].height*sc2*0.8f);
				GUI.DrawTexture(staticRc, btBallIcon[ci.pitchings[pitchIdx].idx]);
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.pitchings[pitchIdx].lv, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), ci.pitchings[pitchIdx].name, stLabel);
				
				fade = 1;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			}
		}
		
		// Always two slots in the top row; the slot background is drawn either way, and a missing
		// or too-short magicBalls list dims the slot and labels it Empty.
		if(isSpecialPitch)
		{
			pitchIdx = 0;
			
			if(ci.magicBalls==null || ci.magicBalls.Length<=pitchIdx)
			{
				fade = 0.5f;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			}
			
			staticRc = new Rect(rcBackL.x+rcBackL.width*0.1f, rcBackL.y+rcBackL.height*0.35f, btBallIconBG[1].width*sc2*0.8f, btBallIconBG[1].height*sc2*0.8f);
			GUI.DrawTexture(staticRc, btBallIconBG[1]);
			
			if(ci.magicBalls==null || ci.magicBalls.Length<=pitchIdx)
			{
				fade = 0.5f;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			
				// Slot levels come from magicLv1 and magicLv2 on the character, not from the ball.
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.magicLv1, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), "Empty", stLabel);
			}
			else
			{
				GUI.DrawTexture(staticRc, btBallIconSp[ci.magicBalls[pitchIdx].idx]);
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.magicLv1, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), ci.magicBalls[pitchIdx].name, stLabel);
			}
			
			pitchIdx += 1;
			
			if(ci.magicBalls==null || ci.magicBalls.Length<=pitchIdx)
			{
				fade = 0.5f;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			}
			
			staticRc = new Rect(rcBackL.x+rcBackL.width*0.52f, rcBackL.y+rcBackL.height*0.35f, btBallIconBG[1].width*sc2*0.8f, btBallIconBG[1].height*sc2*0.8f);
			GUI.DrawTexture(staticRc, btBallIconBG[1]);

			if(ci.magicBalls==null || ci.magicBalls.Length<=pitchIdx)
			{
				fade = 0.5f;
				color = GUI.color;
				color.a = fade;
				GUI.color = color;
			
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.magicLv2, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), "Empty", stLabel);
			}
			else
			{
				GUI.DrawTexture(staticRc, btBallIconSp[ci.magicBalls[pitchIdx].idx]);
				GUI.Label(new Rect(staticRc.x+staticRc.width, staticRc.y, rcBackL.width*0.1f, staticRc.height), "Lv."+ci.magicLv2, stLabel);
				GUI.Label(new Rect(staticRc.x+staticRc.width+rcBackL.width*0.1f, staticRc.y, rcBackL.width*0.2f, staticRc.height), ci.magicBalls[pitchIdx].name, stLabel);
			}
		
			// The shop hint sits at half alpha just below the second slot, then alpha goes back to
			// 1.
			fade = 0.5f;
			color = GUI.color;
			color.a = fade;
			GUI.color = color;
				
			GUI.Label(new Rect(rcBackL.x, staticRc.y+staticRc.height, rcBackL.width, rcBackL.height*0.2f), gi.GetText(gi.TXT_BUY_SPECIAL_BALL_IN_SHOP), stLabel);
			
			fade = 1;
			color = GUI.color;
			color.a = fade;
			GUI.color = color;
		}
		
		// PingPong runs 0 to 0.6 and back every 1.2 seconds, so the prompt is visible two thirds
		// of the time and blinks.
		if(Mathf.PingPong(Time.time, 0.6f) > 0.2f)
			GUI.Label(rcBtL, "TOUCH THE SCREEN", stBt);
		
		// Alpha goes back to 1 so GUI drawing after this method is not left faded.
		int fadeF = 1;
		Color fadeC = GUI.color;
		fadeC.a = fadeF;
		GUI.color = fadeC;
	}
	
}
