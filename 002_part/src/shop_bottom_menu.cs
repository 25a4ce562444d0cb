/*
 * Draws a player-info bar along the bottom of the shop screen that slides up when shown and back
 * down when hidden. Start must run before ShowShopBottomMenu: it resolves game_info, builds the
 * text styles and fills the flag, title, name, level, experience and gold with fixed strings and
 * random values. DrawGUI, called from an OnGUI pass, advances the slide and lays out each element
 * relative to the moving bar.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class shop_bottom_menu : MonoBehaviour
{
	/// Variables
	game_info gi;
	play_sound sfx;
	play_bgm bgm;
	Texture2D bg;
	Rect rcBG;
	float scaleH;
	float scaleW;
	float startTime;
	bool isShow;
	bool isSlideIn;
	bool isSlideOut;
	int slideY;
	GUIStyle numSt;
	GUIStyle nameSt;
	GUIStyle sbSt;
	Texture2D nationFlag;
	string callTitle;
	string myname;
	int lv;
	int exp;
	int gold;
	public static int ACTIVE_CASH = 0;
	public static int ACTIVE_NONE = -1;
	/// <summary>
	/// Button ids, reset to ACTIVE_NONE each time the bar is shown.
	/// </summary>
	int activeBt = ACTIVE_NONE;
	int effectBt = ACTIVE_NONE;
	float effectStartTime = 0;

	////////////////////////////////////////////////////////////////////////

	/// LoadRes()
	  
	public virtual void LoadRes(AssetBundle ab){ bg = (Texture2D)ab.Load("Main_Myinfo_Bg", typeof(Texture2D)); }

	////////////////////////////////////////////////////////////////////////

	/// Start()

	public virtual void Start()
	{ 
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		
		scaleH = gi.GetScale();
		scaleW = UnityBuiltins.parseFloat(gi.height)/(scaleH*1280);
		
		// The bar rests 84 percent of the way down the screen and spans 97 percent of the width.
		rcBG = new Rect(gi.width * 0.015f, gi.height*0.84f, gi.width * 0.97f, gi.height * 0.15f);
		
		font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		numSt = new GUIStyle();
		numSt.alignment = TextAnchor.LowerCenter;
		numSt.normal.textColor = new Color(1,1,1);
		// Screens taller than 320 pixels get the larger fonts.
		numSt.font = ((gi.height > 320) ? fl.font24 : fl.font16);
		nameSt = new GUIStyle();
		nameSt.alignment = TextAnchor.LowerLeft;
		nameSt.normal.textColor = new Color(1,1,1);
		nameSt.font = ((gi.height > 320) ? fl.font24: fl.font16);
		sbSt = new GUIStyle();
		sbSt.alignment = TextAnchor.LowerLeft;
		sbSt.normal.textColor = new Color(0.8f, 0.66f, 0.275f);
		sbSt.font = ((gi.height > 320) ? fl.font16 : fl.font10);
		nationFlag = gi.GetNationFlagIcon(Random.Range(0,4));
		callTitle = " Special One";
		myname = " RED BULL";
		lv = Random.Range(0,100);
		exp = Random.Range(0,1000000);
		gold = Random.Range(0,1000000);
	}

	public virtual void ShowShopBottomMenu()
	{
		startTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;
		isShow = true;
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0;
		// The bar starts at the bottom edge, just off screen.
		slideY = gi.height;
	}

	public virtual void HideShopBottomMenu()
	{
		startTime = Time.time;
		isSlideOut = true;
		// Slide-out starts from the resting position, wherever slide-in had reached.
		slideY = (int)rcBG.y;
	}

	////////////////////////////////////////////////////////////////////////

	/// Update()

	public virtual void Update(){ if(isShow && !isSlideIn && !isSlideOut){} }

	////////////////////////////////////////////////////////////////////////

	/// DrawGUI()
	  
	public virtual void DrawGUI()
	{ 
		if(!isShow) return;
		if(isSlideIn){
		  // slideY feeds back into Lerp and is truncated to int. With height 640 the bar heads to
		  // 537.6 and truncation lands on 537, which matches parseInt of rcBG.y and ends the slide
		  // half a second in at the latest.
		  slideY = (int) Mathf.Lerp((float)slideY, rcBG.y, (Time.time - startTime)*2);
		  if(slideY == UnityBuiltins.parseInt(rcBG.y)) isSlideIn = false;
		}else if(isSlideOut){
		  slideY = (int)Mathf.Lerp((float)slideY, (float)gi.height, (Time.time - startTime)*3); 
		  // The bar reaches the screen height at most a third of a second after hiding starts, and
		  // then it is hidden.
		  if(slideY == gi.height){ isSlideOut = false; isShow = false; }
		}else slideY = (int) rcBG.y;
		
		int y = slideY;
		GUI.DrawTexture(new Rect(rcBG.x, y, rcBG.width, rcBG.height), bg);
		    
		GUI.Label(new Rect(rcBG.x + gi.width*0.02f, y + gi.height*0.012f, gi.width*0.1f, gi.height*0.1f), new GUIContent(string.Empty, nationFlag), sbSt);
		GUI.Label(new Rect(rcBG.x + gi.width*0.12f, y + gi.height*0.03f, gi.width*0.18f, gi.height*0.05f), callTitle, nameSt);
		GUI.Label(new Rect(rcBG.x + gi.width*0.12f, y + gi.height*0.07f, gi.width*0.18f, gi.height*0.05f), myname, nameSt);
		    
		// The row of numbers sits 7.2 percent of the screen height below the top of the bar.
		y += (int)(gi.height*0.072f);
		GUI.Label(new Rect(rcBG.x + gi.width*0.41f, y + gi.height*0.01f, rcBG.width*0.2f, gi.height*0.05f), ""+gold, numSt);
		GUI.Label(new Rect(rcBG.x + gi.width*0.64f, y + gi.height*0.01f, rcBG.width*0.1f, gi.height*0.05f), ""+lv, numSt);
		// GUI.color tints the experience label's white text, then is restored to white so later
		// GUI calls are unaffected.
		GUI.color = new Color(0.8f, 0.66f, 0.275f);
		GUI.Label(new Rect(rcBG.x + gi.width*0.78f, y + gi.height*0.01f, rcBG.width*0.2f, gi.height*0.05f), ""+exp, numSt);            
		GUI.color = new Color(1,1,1);
	}
		  
	////////////////////////////////////////////////////////////////////////

	public virtual void Main(){}
}
