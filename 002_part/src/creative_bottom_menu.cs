/*
 * Draws a player info strip (background, nation flag, title, name, gold, level, experience) along
 * the bottom of the screen with the immediate-mode GUI, sliding it up from below on show and back
 * down on hide. Start builds the layout rectangle, text styles and values and must run before the
 * show and hide calls, which read gi and rcBG; LoadRes supplies the background texture. The show
 * and hide methods only set flags, a start time and a start y. DrawGUI, called on each GUI pass,
 * advances the slide from those values and clears isShow once the strip has left the screen.
 */
using UnityEngine;

[System.Serializable]
public class creative_bottom_menu : MonoBehaviour {
	private game_info		gi;
	private play_sound		sfx;
	private play_bgm		bgm;
	
	private Texture2D		bg;
	private Rect			rcBG;
	private float			scaleW;
	
	private float			startTime;
	private bool			isShow	= false;
	private bool			isSlideIn	= false;
	private bool			isSlideOut	= false;
	private int				slideY;
	
	private GUIStyle		numSt;
	private GUIStyle		nameSt;
	private GUIStyle		sbSt;
	private Texture2D		nationFlag;
	
	private string			callTitle;
	private string			myname;
	private int				lv;
	private int				exp;
	private int				gold;
	
	public static int		ACTIVE_NONE		= -1;
	public static int		ACTIVE_CASH		= 0;
	
	private int				activeBt		= ACTIVE_NONE;
	private int				effectBt		= ACTIVE_NONE;
	private float			effectStartTime;
	
	public virtual void LoadRes() {
		bg		= (Texture2D)Resources.Load("gui/main/Main_Myinfo_Bg", typeof(Texture2D));
	}
	
	public virtual void Start () {
		sfx		= (play_sound)				GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm		= (play_bgm)				GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		
		gi		= (game_info)				GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		var fl	= (font_list)				GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		scaleW	= (float)gi.height/1280;
		// Layout is in fractions of the screen: on a 1280x720 screen the strip rests at x 19.2, y
		// 604.8, is 1241.6 wide and 108 tall, just above the bottom edge.
		rcBG	= new Rect(gi.width*0.015f,gi.height*0.84f,gi.width*0.97f,gi.height*0.15f);

		numSt	= new GUIStyle();
		numSt.alignment			= TextAnchor.LowerRight;
		numSt.normal.textColor	= new Color(1,1,1);
		// Screens taller than 320 pixels get the larger font of each pair; the other styles use
		// the same test.
		numSt.font				= gi.height > 320 ? fl.font24 : fl.font16;

		nameSt	= new GUIStyle();
		nameSt.alignment		= TextAnchor.MiddleLeft;
		nameSt.normal.textColor	= new Color(1,1,1);
		nameSt.font				= gi.height > 320 ? fl.han19 : fl.han12;

		sbSt	= new GUIStyle();
		sbSt.alignment			= TextAnchor.MiddleLeft;
		sbSt.normal.textColor	= new Color(0.8f,0.66f,0.275f);
		sbSt.font				= gi.height > 320 ? fl.font16 : fl.font10;
		
		// Random.Range with int bounds excludes the upper bound, so the flag index is 0 to 3 and
		// lv is 0 to 99.
		nationFlag				= gi.GetNationFlagIcon(Random.Range(0,4));
		callTitle				= " Special One";
		myname					= " RED BULL";
		
		lv						= Random.Range(0,100);
		exp						= Random.Range(0,1000000);
		gold					= Random.Range(0,1000000);
	}

	public virtual void ShowShopBottomMenu() {
		startTime	= Time.time;
		isSlideIn	= true;
		isSlideOut	= false;
		isShow		= true;
		activeBt	= ACTIVE_NONE;
		effectBt	= ACTIVE_NONE;
		effectStartTime = 0;
		// Starting at gi.height puts the strip's top at the bottom edge, fully hidden, so the
		// slide-in rises from there.
		slideY		= gi.height;
	}
	
	public virtual void HideShopBottomMenu() {
		startTime	= Time.time;
		isSlideOut	= true;
		// Slide-out starts from the resting y; isShow stays true until DrawGUI sees the strip
		// reach gi.height.
		slideY	= (int)rcBG.y;
	}

	public virtual void Update() {
		if (!isShow || isSlideIn || isSlideOut)	return;
	}

	public virtual void DrawGUI () {
		if (!isShow)	return;
		
		if (isSlideIn) {
			// Lerp restarts each frame from the current slideY while its factor grows with time,
			// so the motion eases out and lands exactly on the target once the factor reaches 1,
			// 0.5 s after the show call; the int comparison then ends the slide.
			slideY	= (int)Mathf.Lerp(slideY,rcBG.y,(Time.time-startTime)*2);
			if (slideY == (int)rcBG.y)	isSlideIn	= false;
		}
		else if (isSlideOut) {
			// Same easing at three times the rate, so the strip is gone within a third of a
			// second.
			slideY	= (int)Mathf.Lerp(slideY,gi.height,(Time.time-startTime)*3);
			if (slideY == gi.height) {
				isSlideOut	= false;
				isShow		= false;
			}
		}
		else slideY = (int)rcBG.y;
		
		var yPos	= slideY;
		GUI.DrawTexture(new Rect(rcBG.x,yPos,rcBG.width,rcBG.height),bg);
		
		GUI.Label(new Rect(rcBG.x+gi.width*0.02f,yPos+gi.height*0.012f,gi.width*0.1f,gi.height*0.1f),new GUIContent(string.Empty,nationFlag),sbSt);

		GUI.Label(new Rect(rcBG.x+gi.width*0.12f,yPos+gi.height*0.03f,gi.width*0.18f,gi.height*0.05f),callTitle,nameSt);
		GUI.Label(new Rect(rcBG.x+gi.width*0.12f,yPos+gi.height*0.07f,gi.width*0.18f,gi.height*0.05f),myname,nameSt);
		
		// The numbers sit on a second row 7.2% of the screen height below the top of the strip.
		yPos = (int)(yPos+gi.height*0.072f);
		
		GUI.Label(new Rect(rcBG.x+gi.width*0.41f,yPos+gi.height*0.01f,rcBG.width*0.2f,gi.height*0.05f),string.Empty+gold,numSt);

		GUI.Label(new Rect(rcBG.x+gi.width*0.64f,yPos+gi.height*0.01f,rcBG.width*0.1f,gi.height*0.05f),string.Empty+lv,numSt);

		// The gold tint applies to the experience label only and is reset to white so later GUI
		// drawing is not tinted.
		GUI.color	= new Color(0.8f,0.66f,0.275f);
		GUI.Label(new Rect(rcBG.x+gi.width*0.78f,yPos+gi.height*0.01f,rcBG.width*0.2f,gi.height*0.05f),string.Empty+exp,numSt);
		GUI.color	= new Color(1,1,1);
	}
}
