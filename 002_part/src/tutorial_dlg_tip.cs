/*
 * Shows a fading tip dialog over the tutorial. LoadRes must run before anything is drawn. It loads
 * icons from the tip bundle and, on its first call only, caches game_info, adds a
 * tutorial_goal_trip and builds text styles sized by screen height. It then loads the tip images
 * and lays out three stacked rects. ShowDlgTip stores the scene key, blocks input and starts a
 * fade-in. DrawGUI animates the alpha and draws the dim panel, the tip image, the localized goal
 * text and a blinking prompt. A click after the fade-in calls HideDlgTip, which fades out and
 * frees input; isShow clears once alpha reaches 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class tutorial_dlg_tip : MonoBehaviour {

	private Texture2D[]	tips;
	
	private Texture2D	black;
	private Texture2D[]	ball;
	
	private Rect		rcTip;
	private Rect		rcDesc;
	private Rect		rcBt;
	
	private GUIStyle	stL;
	private GUIStyle	stM;
	private GUIStyle	stS;
	private GUIStyle	stDia;
	private GUIStyle	stBt;
	
	private bool		isLoaded=false;
	private bool		isShow=false;
	private float		startTime;
	/// <summary>
	/// 0 means idle or fully shown, 1 fading in, 2 fading out.
	/// </summary>
	private int			fadeDir;
	
	private float		sc;
	
	private game_info gi;
	private tutorial_goal_trip scGoalTrip;
	private String scene;
	
	public tutorial_dlg_tip()  {
	}
	
	public void LoadRes(AssetBundle ab, AssetBundle tip) {
		if (tip) {
			black	= (Texture2D)tip.Load("black_80per", typeof(Texture2D));
        		ball    = new Texture2D[4];
			ball[0] = (Texture2D)tip.Load("Sub_Story_Icon_Ball01", typeof(Texture2D));
			ball[1] = (Texture2D)tip.Load("Sub_Story_Icon_Ball02", typeof(Texture2D));
			ball[2] = (Texture2D)tip.Load("Sub_Story_Icon_Ball03", typeof(Texture2D));
			ball[3] = (Texture2D)tip.Load("Sub_Story_Icon_dia01", typeof(Texture2D));
		}
		
		// Runs only while gi is unset, so later calls reuse the styles and do not add another
		// tutorial_goal_trip.
		if (!gi) {
			gi		= (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
			font_list fl    = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
			
			scGoalTrip = (tutorial_goal_trip)gameObject.AddComponent(typeof(tutorial_goal_trip));
			
			sc = gi.GetScale();
			
			stS	= new GUIStyle();
			stS.alignment    = TextAnchor.MiddleLeft;
			stS.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
			stS.wordWrap  = true;
            		// Height 720 or more uses font24, 321 to 719 uses font16, and 320 or less uses
            		// font12. For example, 640 gives font16.
            		stS.font         = ((gi.height > 320)?((gi.height >= 720)?fl.font24:fl.font16):fl.font12);		
			
			
			stDia	= new GUIStyle();
			stDia.alignment    = TextAnchor.MiddleCenter;
			stDia.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
			stDia.wordWrap  = true;
            		stDia.font         = ((gi.height >= 640)?fl.font24:fl.font16);		
			
			stBt	= new GUIStyle();
			stBt.alignment    = TextAnchor.MiddleCenter;
			stBt.normal.textColor = new Color(0.6f, 0.6f, 0.6f);
			stBt.wordWrap  = true;
            stBt.font         = ((gi.height > 320)?fl.font16:fl.font12);		
			
			stM	= new GUIStyle();
			stM.alignment    = TextAnchor.MiddleCenter;
			stM.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
			stM.wordWrap  = true;
            stM.font         = ((gi.height > 320)?fl.font24:fl.font12);		
			
			
			stL	= new GUIStyle();
			stL.alignment    = TextAnchor.MiddleCenter;
			stL.normal.textColor = new Color(0.8f, 0.8f, 0.8f);
			stL.wordWrap  = true;
            		stL.font         = ((gi.height > 320)?fl.font24:fl.font16);		
		}
		
		if (tips != null && tips.Length != 0) tips = null;
		// Slots 0 to 28 are named story_tip_00 to story_tip_28; an image the bundle lacks leaves
		// its slot null.
		tips = new Texture2D[29];
		float	width = 0;
		float	height = 0;
		for( var i=0; i < tips.Length; i++) {
			String imgName	= String.Format("story_tip_{0:00}", i);
			tips[i] = (Texture2D) ab.Load(imgName, typeof(Texture2D));
			// The width and height are overwritten by each image found, so the layout uses the
			// last loaded tip. If none load, both stay 0.
			if (tips[i]) {
				Debug.Log( "Loaded tip img : " + tips[i]);
				width	= tips[i].width * sc;
				height	= tips[i].height * sc;
			}
		}
		
		
		if (ab) {
			// The three rects span 1.8 image heights, centred. For example, with screen height 640
			// and image height 200: desc y=140, h=160; tip y=300, h=200; button y=476, h=26.
			rcDesc	= new Rect((gi.width-width)*0.5f, gi.height*0.5f - height*1.8f*0.5f, width, height*0.8f);
			rcTip	= new Rect(rcDesc.x, rcDesc.y + rcDesc.height, rcDesc.width, height);			
			rcBt	= new Rect(rcTip.x, rcTip.y + rcTip.height*0.88f, rcTip.width, rcTip.height*0.13f);
		}
		Debug.Log("scGoalTrip.IsShow() : " + scGoalTrip.IsShow());
		isLoaded= true;
	}
	
	public void	ShowDlgTip(String s) {
		isShow = true;
		startTime = Time.time;
		fadeDir   = 1;
		scene	  = s;
		// Input stays blocked while the dialog is shown; HideDlgTip turns it back on.
		gi.isInputAvail = false;
	}
	public void HideDlgTip() {
		fadeDir = 2;
		startTime = Time.time;	
		gi.isInputAvail = true;	
	}
	
	public bool	IsShow() {
		return isShow;
	}
	
	public void	Update() {
		// Clicks are ignored until the fade-in ends (fadeDir 0) and while gi.isDlgHold is set.
		if (!isLoaded || !isShow || fadeDir != 0 || gi.isDlgHold) return;
		
		if ( Input.GetMouseButtonDown(0)) {
			HideDlgTip();
		}
	}
	
	public void	DrawDesc( String msg) {
		GUI.Label(rcDesc, msg, stL);
	}

	public void	DrawDescWithBall( String msg, String dia, String gold, String sil, String wht) {
		GUI.Label(new Rect(rcDesc.x, rcDesc.y, rcDesc.width, rcDesc.height*0.4f), msg, stM);
		// If the selected episode has the diamond flag, one centred line with the diamond icon
		// replaces the three ball rows.
		if (gi.isDiamond[gi.selectedEpisode])	GUI.Label(new Rect(rcDesc.x, rcDesc.y + rcDesc.height*0.4f, rcDesc.width, rcDesc.height*0.6f), new GUIContent(dia, ball[3]), stDia);
		else {
			int overflow = 0;
			
			// Applies only to non-Korean text at height 320 or less. If any of the three strings
			// reaches 60% of the width, icons and labels shift left by 15% of the width; a width
			// of 400 gives -60.
			if ((!gi.IsLangKr() && gi.height <= 320))
			{				
				if (stS.CalcSize(new GUIContent(gold)).x >= rcDesc.width*0.6f ||
					 stS.CalcSize(new GUIContent(sil)).x >= rcDesc.width*0.6f ||
					!(stS.CalcSize(new GUIContent(wht)).x < rcDesc.width*0.6f))
					overflow = (int)(-rcDesc.width*0.15f);
			}
			else {
					overflow = 0;
			}
		
			// The rows sit at 40%, 60% and 80% of the desc height, pairing ball[2], ball[1] and
			// ball[0] with gold, sil and wht.
			GUI.DrawTexture( new Rect(rcDesc.x+rcDesc.width*0.25f+overflow, rcDesc.y+rcDesc.height*0.4f, rcDesc.width*0.05f, rcDesc.width*0.05f), ball[2]);
			GUI.DrawTexture( new Rect(rcDesc.x+rcDesc.width*0.25f+overflow, rcDesc.y+rcDesc.height*0.6f, rcDesc.width*0.05f, rcDesc.width*0.05f), ball[1]);
			GUI.DrawTexture( new Rect(rcDesc.x+rcDesc.width*0.25f+overflow, rcDesc.y+rcDesc.height*0.8f, rcDesc.width*0.05f, rcDesc.width*0.05f), ball[0]);

			GUI.Label(new Rect(rcDesc.x+rcDesc.width*0.35f+overflow, rcDesc.y+rcDesc.height*0.4f, rcDesc.width*0.7f, rcDesc.width*0.05f), gold, 	stS);
			GUI.Label(new Rect(rcDesc.x+rcDesc.width*0.35f+overflow, rcDesc.y+rcDesc.height*0.6f, rcDesc.width*0.7f, rcDesc.width*0.05f), sil, 	stS);
			GUI.Label(new Rect(rcDesc.x+rcDesc.width*0.35f+overflow, rcDesc.y+rcDesc.height*0.8f, rcDesc.width*0.7f, rcDesc.width*0.05f), wht, 	stS);
		}	
	}
	
	public void	DrawGUI() {
		if (!isLoaded || !isShow) return;
		
		if (fadeDir == 1) {
			// Lerp clamps t, so alpha hits exactly 1 after 1/3 s here and exactly 0 after 0.25 s
			// below. The equality checks depend on that clamping.
			var v = Mathf.Lerp(0, 1.0f, (Time.time - startTime)*3);
			var c = GUI.color;
			c.a = v;
			GUI.color = c;
			if (GUI.color.a == 1.0f) fadeDir = 0;
        }
		else if (fadeDir == 2) {
			var v = Mathf.Lerp(1.0f, 0, (Time.time - startTime)*4);
			var c = GUI.color;
			c.a = v;
			GUI.color = c;
			if (GUI.color.a == 0) {
				fadeDir  = 0;
				isShow = false;
			}
        }
		
		GUI.DrawTexture(rcDesc, black);
		
		
		String a = scene;
		if(a == ("TUTORIAL_HIT3")) {
			// Each scene key maps to tip 21, 2 or 28; any other key draws only the panel and the
			// prompt. The first two fall back to Japanese, the third to English.
			GUI.DrawTexture(rcTip, tips[21]);
			DrawDesc((gi.IsLangKr()?"10개의 투구 중 3개 이상의 히트나 홈런":((gi.IsLangEn())?"Achieve more than 3 hits or homeruns out of 10 pitches":"10投中、3本以上ヒットかホームラン")));
		}	
		else if(a == ("TUTORIAL_COMBO3")) {
			GUI.DrawTexture(rcTip, tips[2]);
			DrawDesc((gi.IsLangKr()?"9개의 투구 중 3연속 홈런 콤보 달성하기":((gi.IsLangEn())?"Achieve 3 consecutive homeruns out of 9 pitches":"9投中、3連続ホームランコンボ達成")));
		}	
		else if(a == ("TUTORIAL_CRASH")) {
			GUI.DrawTexture(rcTip, tips[28]);
			DrawDesc((gi.IsLangKr()?"9개의 투구 중 최소 1개 이상의 크래쉬 홈런":((gi.IsLangJp())?"9投中、最低1本以上のクラッシュホームラン":"Hit at least 1 crash homerun out of 9 pitches")));
		}
		
		
		// PingPong over 0.6 gives a 1.2 s cycle, and the prompt shows while the value exceeds 0.2,
		// about two thirds of the time.
		if (Mathf.PingPong(Time.time, 0.6f) > 0.2f) GUI.Label(rcBt, "TOUCH THE SCREEN", stBt);
		var aValue = 1f;
		// Resets alpha to 1 so the fade does not dim other GUI drawn afterwards.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, aValue);
	}
}
