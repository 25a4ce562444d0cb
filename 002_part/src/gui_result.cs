/*
 * Shows the end-of-game result panel, which slides in from the batter's side, reveals its rows one
 * by one, and leaves through the Rematch or Exit button. LoadRes needs gi, which Start sets, so
 * Start must run before LoadRes. ShowResult builds the display strings, starts the slide and runs
 * ShowStepProgress, which raises showStep; DrawContents draws only the rows that showStep has
 * reached. DrawGUI moves the panel each frame and, once it lands, sends the record to the server.
 * The button coroutines wait for the exit slide in DrawGUI to clear isShow before they hand
 * control on.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class gui_result : MonoBehaviour
{
	private Texture2D bgImg;
	private Texture2D bgImgBack;
	private Texture2D titleImg;
	private Texture2D effectImg;
	private Texture2D btRe;
	private Texture2D btReActive;
	private Texture2D btExit;
	private Texture2D btExitActive;
	private Texture2D txtScore;
	private Texture2D txtHomerun;
	private Texture2D txtCombo;
	private Texture2D txtCalled;
	private Texture2D txtCycling;
	/// <summary>
	/// One texture per glyph, cut from a 12-cell horizontal strip; index 0 is the '0' glyph, as
	/// DrawFontR expects.
	/// </summary>
	private Texture2D[] fontR;
	private Texture2D[] fontW;
	private Texture2D[] fontY;
	
	/// <summary>
	/// Result gui rect
	/// </summary>
	private Rect reRc;
	private Rect rcBgTitle;
	private Rect exitRc;
	private Rect effectRc;
	/// <summary>
	/// Rematch btn action
	/// </summary>
	private bool reActive;
	/// <summary>
	/// Exit btn action
	/// </summary>
	private bool exitActive;
	/// <summary>
	/// Set once a result button has been taken
	/// </summary>
	private bool btnTaken;
	
	/// <summary>
	/// adventGUI is true while the panel slides in and exitGUI while it slides out; guiTime is the
	/// time that slide began.
	/// </summary>
	private bool adventGUI;
	private float guiTime;
	private bool exitGUI;
	/// <summary>
	/// Start time of the button press effect; it is 0 until the first press and -1 once the effect
	/// has ended, and DrawContents only draws the effect while it is above 0.
	/// </summary>
	private float startTime;
	
	private bool isShow;
	private GameState gameState;
	
	private game_info gi;
	private play_sound sfx;
	private play_bgm bgm;
	
	/// <summary>
	/// X position and View size
	/// </summary>
	private int x;
	/// <summary>
	/// Panel width (53.125% of gi.width) and height (full gi.height), set once in LoadRes.
	/// </summary>
	private int bw;
	private int bh;
	private int subTitleW;
	
	/// <summary>
	/// Copied from the character's leftHitter flag; picks the side the panel slides from, mirrors
	/// the background and shifts the contents.
	/// </summary>
	private bool left;
	/// <summary>
	/// Position drawn on the previous frame, and the start point of the next Lerp in DrawGUI.
	/// </summary>
	private int lastX;
	private float sc;
	
	private GUIStyle txtSt;
	private GUIStyle numSt;
	private GUIStyle nameSt;
	private GUIStyle sbSt;
	private GUIStyle lvSt;
	
	private Texture2D nationFlag;
	private string callTitle;
	private string txtExp;
	private string txtGold;
	private string lvStr;
	private string scoreStr;
	private string homerunStr;
	private string maxComboStr;
	private string calledStr;
	private string cyclingStr;
	
	private Rect tempRc;
	private Rect rc;
	private float guiSlideSpeed;
	/// <summary>
	/// Panel x for the current frame, worked out by DrawGUI.
	/// </summary>
	private int xx;
	
	/// <summary>
	/// Loads the panel textures from the bundle and the effect image from Resources. On a repeat
	/// call it reloads the textures but keeps the layout.
	/// </summary>
	public void  LoadRes (AssetBundle ab)
	{
		
		// True when textures are already loaded, so the one-time layout setup below is skipped on
		// a reload.
		var processInit = ((bgImg != null));
		
		bgImg = (Texture2D)(ab.Load ("Result_BG", typeof(Texture2D)));
		bgImgBack = (Texture2D)(ab.Load ("Result_BG_back", typeof(Texture2D)));
		titleImg = (Texture2D)(ab.Load ("title", typeof(Texture2D)));
		effectImg = (Texture2D)(Resources.Load ("gui/button_effect", typeof(Texture2D)));
		
		txtScore = (Texture2D)(ab.Load ("score", typeof(Texture2D)));
		txtHomerun = (Texture2D)(ab.Load ("homerun", typeof(Texture2D)));
		txtCombo = (Texture2D)(ab.Load ("combo", typeof(Texture2D)));
		txtCalled = (Texture2D)(ab.Load ("called", typeof(Texture2D)));
		txtCycling = (Texture2D)(ab.Load ("cycling", typeof(Texture2D)));
		
		
		btRe = (Texture2D)(ab.Load ("Btn_Rematch_no", typeof(Texture2D)));
		btReActive = (Texture2D)(ab.Load ("Btn_Rematch_pr", typeof(Texture2D)));
		
		btExit = (Texture2D)(ab.Load ("Btn_Exit_no", typeof(Texture2D)));
		btExitActive = (Texture2D)(ab.Load ("Btn_Exit_pr", typeof(Texture2D)));
		
		// Cuts each font strip into 12 equal cells. For example, a 240-pixel-wide strip gives
		// 20-pixel glyphs, and cell i starts at x = 20*i.
		var img = (Texture2D)(ab.Load ("font_yellow", typeof(Texture2D)));
		var tw = img.width / 12;
		var th = img.height;
		fontY = new Texture2D[12];
		for(var i = 0; i < fontY.Length; i++) {
			var pixels = img.GetPixels( i*tw, 0, tw, th);
			fontY[i] = new Texture2D (tw, th, TextureFormat.RGBA32, false);
			fontY[i].SetPixels(0, 0, tw, th, pixels);
			fontY[i].Apply();
		}
		img = (Texture2D)(ab.Load ("font_white", typeof(Texture2D)));
		tw = img.width / 12;
		th = img.height;
		fontW = new Texture2D[12];
		for(var i = 0; i < fontW.Length; i++) {
			var pixels = img.GetPixels( i*tw, 0, tw, th);
			fontW[i] = new Texture2D (tw, th, TextureFormat.RGBA32, false);
			fontW[i].SetPixels(0, 0, tw, th, pixels);
			fontW[i].Apply();
		}
		img = (Texture2D)(ab.Load ("font_red", typeof(Texture2D)));
		tw = img.width / 12;
		th = img.height;
		fontR = new Texture2D[12];
		for(var i = 0; i < fontR.Length; i++) {
			var pixels = img.GetPixels( i*tw, 0, tw, th);
			fontR[i] = new Texture2D (tw, th, TextureFormat.RGBA32, false);
			fontR[i].SetPixels(0, 0, tw, th, pixels);
			fontR[i].Apply();
		}
		
		// gi comes from Start, so LoadRes called before Start would fail here.
		if(!processInit) {
			sc = gi.GetScale();
			
			bw = (int)(gi.width * 0.53125f);
			bh = gi.height;
			
			rcBgTitle = new Rect (0, 0, bgImg.width*sc, bgImg.height*sc);
			
			// The buttons start at x = -1000, off screen; DrawContents sets their x once the
			// button step is reached.
			reRc = new Rect (-1000, gi.height*0.86f, gi.width*0.175f, gi.height*0.125f);
			exitRc = new Rect (-1000, gi.height*0.86f, gi.width*0.175f, gi.height*0.125f);			
		}
		
	}
	
	/// <summary>
	/// Finds the sound, music and game-info objects, then builds the text styles. Font size goes by
	/// screen height: above 480 uses font30, above 320 uses font24, otherwise font16. nameSt, sbSt
	/// and lvSt never go above font24.
	/// </summary>
	public void  Start ()
	{
		sfx = (play_sound)(GameObject.Find ("SFX").GetComponent (typeof(play_sound)));
		bgm = (play_bgm)(GameObject.Find ("BGM").GetComponent (typeof(play_bgm)));
		
		gi = (game_info)(GameObject.FindWithTag ("GameInfo").GetComponent (typeof(game_info)));
		var fl = (font_list)(GameObject.FindWithTag ("GameInfo").GetComponent (typeof(font_list)));
		
		txtSt = new GUIStyle ();
		txtSt.alignment = TextAnchor.LowerLeft;
		txtSt.normal.textColor = new Color (1, 1, 1);
		txtSt.font = gi.height > 320 ? (gi.height > 480 ? fl.font30 : fl.font24) : fl.font16;
		
		numSt = new GUIStyle ();
		numSt.alignment = TextAnchor.LowerRight;
		numSt.normal.textColor = new Color (1, 1, 1);
		numSt.font = gi.height > 320 ? (gi.height > 480 ? fl.font30 : fl.font24) : fl.font16;
		
		nameSt = new GUIStyle ();
		nameSt.alignment = TextAnchor.LowerRight;
		nameSt.normal.textColor = new Color (1, 1, 1);
		nameSt.font = gi.height > 320 ? fl.font24 : fl.font16;
		
		sbSt = new GUIStyle ();
		sbSt.alignment = TextAnchor.LowerCenter;
		sbSt.normal.textColor = new Color (0.8f, 0.66f, 0.275f);
		sbSt.font = gi.height > 320 ? fl.font24 : fl.font16;
		
		lvSt = new GUIStyle ();
		lvSt.alignment = TextAnchor.LowerRight;
		lvSt.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
		lvSt.font = gi.height > 320 ? fl.font24 : fl.font16;
		
	}
	
	
	public void  Update ()
	{
		if (!isShow) {return;}
		// Clicks are ignored until ShowStepProgress has revealed the buttons.
		if(showStep < SHOWSTEP_BUTTON) { return; }
		
		var mPos = (Vector3)(gi.GetMousePos ());
		
		if (Input.GetMouseButtonDown (0) && gi.isInputAvail && !btnTaken ) {
			
			if( reRc.Contains(mPos) ) {
				// In daily mode the Rematch button is not drawn, so a click inside its old rect
				// returns at once, before the input reset below.
				if(gi.gameMode == game_info.GAMEMODE_DAILY) return;
				sfx.PlayDouble( play_sound.SFX_CRASH_02 );
				btnTaken = true;
				SendMessage("ChangeRematch");
			}
			if(  exitRc.Contains(mPos)) {
				sfx.PlayDouble( play_sound.SFX_TOUCH );
				btnTaken = true;
				SendMessage("ChangeExit");
			}
			// Clears the input axes so the same press is not seen again by other scripts this
			// frame.
			Input.ResetInputAxes();
		}
		else if ( Input.GetMouseButtonUp( 0 ) ) {
			// Releasing the mouse clears the pressed look, checking Rematch first and then Exit.
			if(reActive) reActive = false;
			else if(exitActive) exitActive = false;
		}
	}
	
	
	/// <summary>
	/// Resets the panel for a fresh showing, fixes every display string at this moment, sets the
	/// slide's start and end x, then starts the staged reveal.
	/// </summary>
	public void  ShowResult (GameState gs)
	{
		adventGUI = true;
		exitGUI = false;
		isShow = true;
		
		gameState = gs;
		
		reActive = false;
		exitActive = false;
		btnTaken = false;
		
		guiTime = Time.time;
		
		left = gi.curChar.leftHitter;
		
		nationFlag = gi.GetNationFlagIcon( gi.curUser.nation );
		callTitle = " " + gi.curUser.callTitle;
		
		lvStr = "lv."+gi.curChar.lv;
		
		scoreStr = ""+gameState.GetScore();
		homerunStr = ""+gameState.homeruns;
		maxComboStr = ""+gameState.maxCombo;
		calledStr = ""+gameState.calledCount;
		cyclingStr = ""+gameState.cyclingCount;
		
		
		// Earned amounts are only shown online. For example, score 75000 with 2 crashes gives exp
		// 75000/10000 = 7 and gold (int)(2.5 + 12) = 14.
		if(gi.isOnline) {
			var earnedExp = gs.GetScore () / 10000 ;
			var earnedGold = (int)( (float)gs.GetScore () / 30000f + (gs.GetCrash ()*6) );
			
			// Each owned item with code 22 doubles exp and each with code 23 doubles gold, so two
			// matching items give four times as much.
			foreach(InvenItemInfo item in gi.curChar.item) {
				if(item.itemCode == 22) {
					earnedExp *= 2;
				}
				if(item.itemCode == 23) {
					earnedGold *= 2;
				}
			}
			
			txtExp = gi.curChar.exp + " (+"+earnedExp+")";
			txtGold = gi.curUser.GetGold ()+ "(+"+earnedGold+")";
			
		}
		else {
			txtExp = ""+gi.curChar.exp;
			txtGold = ""+gi.curUser.GetGold();
		}
		
		// 1.2 times the wider of the exp and gold strings.
		subTitleW = (int)(Mathf.Max( numSt.CalcSize(new GUIContent(txtExp)).x, numSt.CalcSize(new GUIContent(txtGold)).x )*1.2f);
		
		
		// A left hitter's panel enters from x = -bw and stops 1% of the width past the left edge.
		// Otherwise it enters from gi.width and stops with 1% hanging past the right edge.
		if (left) {
			lastX = 0 - bw;
			x = (int)(-(gi.width*0.01f));
		} else {
			lastX = gi.width;
			x = (int)(gi.width - bw + (gi.width*0.01f));
		}
		
		// Restarts the reveal, because ShowStepProgress only raises showStep from here.
		showStep = SHOWSTEP_NONE;
		showStepTime = Time.time;
		
		sfx.PlayDouble( play_sound.SFX_SLIDE_02 );
		
		SendMessage("ShowStepProgress");
		
	}
	
	/// <summary>
	/// Waits 0.15 s, then moves through steps 0 to 8 at 0.03 s each, then waits 0.1 s more before
	/// reaching SHOWSTEP_BUTTON. That is about 0.52 s in all, after which the result music starts.
	/// </summary>
	public IEnumerator ShowStepProgress()
	{
		yield return new WaitForSeconds(0.15f);
		
		var step = 0;
		while(step < SHOWSTEP_BUTTON) {
			showStep = step;
			
			yield return new WaitForSeconds(0.03f);
			step += 1;
		}
		yield return new WaitForSeconds(0.1f);
		showStep = SHOWSTEP_BUTTON;
		
		bgm.PlayBGM ("result");
	}
	
	/// <summary>
	/// Begins the slide-out: the current x becomes the start and a fully off-screen x becomes the
	/// target. DrawGUI clears isShow when the panel gets there.
	/// </summary>
	public void  HideResult ()
	{
		exitGUI = true;
		guiTime = Time.time;
		 
		bgm.audio.Stop ();
		if (left) {
			lastX = x;
			x = -bw;
		} else {
			lastX = x;
			x = gi.width;
		}
		
	}
	
	/// <summary>
	/// Shows the button as pressed and starts the effect, waits 0.15 s, then slides the panel out.
	/// It only sends GoRematch once DrawGUI has cleared isShow.
	/// </summary>
	public IEnumerator ChangeRematch()
	{
		reActive = true;
		startTime = Time.time;
		effectRc = reRc;
		yield return new WaitForSeconds(0.15f);
		HideResult();
		// Waits frame by frame until the exit slide ends.
		while(isShow) { yield return null; }
		SendMessage("GoRematch");
	}
	
	/// <summary>
	/// Follows the same order as ChangeRematch but ends with OnArcadeGameOver.
	/// </summary>
	public IEnumerator ChangeExit()
	{
		exitActive = true;
		startTime = Time.time;
		effectRc = exitRc;
		yield return new WaitForSeconds(0.15f);
		HideResult();
		while(isShow) { yield return null; }
		SendMessage("OnArcadeGameOver");
	}
	
	/// <summary>
	/// Draws digits right-aligned at pos.x, stepping 0.75 of a glyph width so the glyphs overlap.
	/// For example, "120" starts at pos.x - 2.25*tw. Sizes come from fontY[0].
	/// </summary>
	public void DrawFontR(Vector2 pos, string str)
	{
		var tw = fontY[0].width * sc;
		var th = fontY[0].height * sc;
		var xx = pos.x - tw*0.75f * str.Length;
		for(var i = 0; i < str.Length; i++) {
			// Subtracting 48 ('0') turns a digit character into its glyph index.
			int cc = (int)str[i] - 48;
			GUI.DrawTexture (new Rect(xx, pos.y, tw, th), fontR[cc]);
			xx += tw*0.75f;
		}
	}
	
	/// <summary>
	/// Runs once after the slide-in lands. Offline it only shows a notice. Online it waits for the
	/// mode's upload, then updates attributes and, outside daily mode, shows the level-up dialog if
	/// the level rose above gi.oldLv.
	/// </summary>
	public IEnumerator SendRecordToServer()
	{
		yield return new WaitForSeconds(0.5f);
		
		if (!gi.isOnline) {
			gi.dlgNotify.ShowDlgNotify (gi.GetText (gi.TXT_NOT_SAVE_OFFLINE));
			yield break;
		}
		
		NetAdaptor scNet = (NetAdaptor)(GameObject.Find ("Network").GetComponent (typeof(NetAdaptor)));
		
		if(gi.gameMode != game_info.GAMEMODE_DAILY)
			yield return scNet.StartCoroutine_Auto ( scNet.SendArcadeResult(gameState) );
		else
			yield return scNet.StartCoroutine_Auto ( scNet.SendDailyResult(gameState) );
		
		scNet.UpdateDynamicAttrs ();
		if(gi.gameMode != game_info.GAMEMODE_DAILY && gi.curChar.lv > gi.oldLv) gi.dlgLevelup.ShowDlgLevelup();
		
	}
	
	public void OnNetVSUser( int err )
	{
	}
	
	/// <summary>
	/// Each early return hides the rows that showStep has not reached yet, so rows appear top to
	/// bottom as ShowStepProgress advances.
	/// </summary>
	public void DrawContents(int xx )
	{
		if( showStep < SHOWSTEP_NAME ) return;
		GUI.Label (new Rect (xx + gi.width*0.205f, gi.height*0.25f, gi.width*0.13f, gi.height*0.05f), lvStr, lvSt);		
		GUI.Label (new Rect (xx, gi.height*0.3f, gi.width*0.165f, gi.height*0.05f), new GUIContent(callTitle, nationFlag), sbSt);		
		GUI.Label (new Rect (xx + gi.width*0.205f, gi.height*0.3f, gi.width*0.13f, gi.height*0.05f), gi.curChar.charName, nameSt);
		
		if( showStep < SHOWSTEP_EXP ) return;		
		
		tempRc = new Rect (xx + gi.width*0.15f, gi.height*0.355f, gi.width*0.18f, gi.height*0.08f);
		GUI.Label (tempRc, txtExp, numSt);
		tempRc.x = tempRc.x + tempRc.width - subTitleW - gi.width*0.16f;
		GUI.Label (new Rect (xx + gi.width*0.05f, gi.height*0.385f, gi.width*0.16f, gi.height*0.05f), "EXP", txtSt);
		
		if( showStep < SHOWSTEP_GOLD ) return;
		GUI.color = new Color (0.8f, 0.66f, 0.275f);
		tempRc = new Rect (xx + gi.width*0.15f, gi.height*0.405f, gi.width*0.18f, gi.height*0.08f);
		GUI.Label (tempRc, txtGold, numSt);
		tempRc.x = tempRc.x + tempRc.width - subTitleW - gi.width*0.16f;
		GUI.Label (new Rect (xx + gi.width*0.05f, gi.height*0.435f, gi.width*0.16f, gi.height*0.05f), "TOKENS", txtSt);
		
		GUI.color = new Color (1, 1, 1);
		
		// Stat rows start at 52% of the height and sit 6.2% of the height apart.
		var yy = gi.height * 0.52f;
		var gap = gi.height * 0.062f;
		
		if( showStep < SHOWSTEP_SCORE ) return;
		GUI.DrawTexture (new Rect (xx, yy, txtScore.width*sc, txtScore.height*sc), txtScore);
		DrawFontR( new Vector2(xx + gi.width * 0.325f, yy), scoreStr );
		
		if( showStep < SHOWSTEP_HOMERUN ) return;
		yy += gap;
		GUI.DrawTexture (new Rect (xx, yy, txtHomerun.width*sc, txtHomerun.height*sc), txtHomerun);
		DrawFontR( new Vector2(xx + gi.width*0.325f, yy), homerunStr );		
		
		if( showStep < SHOWSTEP_COMBO ) return;
		yy += gap; 
		GUI.DrawTexture (new Rect (xx, yy, txtCombo.width*sc, txtCombo.height*sc), txtCombo);
		DrawFontR( new Vector2(xx + gi.width*0.325f, yy), maxComboStr );
		
		if( showStep < SHOWSTEP_CALLED ) return;
		yy += gap;
		GUI.DrawTexture (new Rect (xx, yy, txtCalled.width*sc, txtCalled.height*sc), txtCalled);
		DrawFontR( new Vector2(xx + gi.width*0.325f, yy), calledStr );
		// The gap for the cycling row is added before its step check, so it is always in place
		// when that row appears.
		yy += gap;
		
		if( showStep < SHOWSTEP_CYCLING ) return;
		GUI.DrawTexture (new Rect (xx, yy, txtCycling.width*sc, txtCycling.height*sc), txtCycling);
		DrawFontR( new Vector2(xx + gi.width*0.325f, yy), cyclingStr );
		
		
		if( showStep < SHOWSTEP_BUTTON ) return;
		
		// Buttons follow the sliding panel by changing their rect x each frame, and Update
		// hit-tests those same rects.
		if(gi.gameMode != game_info.GAMEMODE_DAILY) {
			reRc.x = xx;
			if( !reActive) GUI.DrawTexture (reRc, btRe);
			else GUI.DrawTexture (reRc, btReActive);
		}
		
		exitRc.x = xx + gi.width*0.185f;
		if( !exitActive) GUI.DrawTexture (exitRc, btExit);
		else GUI.DrawTexture (exitRc, btExitActive);
		
		
		// The effect grows from 1 to 3 times the button size while it fades out over 1/8 s,
		// centred on the button and shifted by lastX - x.
		if( startTime > 0 ) {	// button click action
			var btnSc = Mathf.Lerp(1, 3, ( Time.time - startTime ) * 8 );
			var perc = Mathf.Lerp(1, 0, ( Time.time - startTime ) * 8 );
			var alp = perc;
			var col = GUI.color;
			col.a = alp;
			GUI.color = col;
			GUI.DrawTexture( new Rect(effectRc.x - (effectRc.width * btnSc - effectRc.width) /2 + (lastX - x), effectRc.y - (effectRc.height * btnSc - effectRc.height)/2, effectRc.width*btnSc, effectRc.height *btnSc), effectImg);
			col = GUI.color;
			col.a = 1;
			GUI.color = col;
			// Lerp clamps at 1, so btnSc reaches exactly 3 once 0.125 s have passed, which ends
			// the effect.
			if( btnSc == 3 ) startTime = -1;
			 
		}
	}
	
	/// <summary>
	/// Must be called from an OnGUI pass. It works out the panel x for this frame, handles the end
	/// of each slide, draws the background and title, then calls DrawContents.
	/// </summary>
	public void DrawGUI ()
	{
		if (!isShow) {return;}
		
		GUI.depth = -1;
		
		guiSlideSpeed = 7;
		xx = x;
		if (adventGUI) {
			
			// lastX is overwritten every frame, so each frame moves from the previous position,
			// which slows the slide as it nears x. It still lands once (Time.time - guiTime)*7
			// reaches 1, after about 0.14 s.
			xx = (int)Mathf.Lerp (lastX, x, (Time.time - guiTime) * guiSlideSpeed);
			if (xx == x) {
			
				sfx.PlayDouble( play_sound.SFX_CRASH_02 );
				Camera.main.SendMessage ("ShakeCamera", 2);
				adventGUI = false;
				// Landing happens on one frame only, because adventGUI is cleared here.
				SendMessage("SendRecordToServer");
			}
		}
		else if (exitGUI) {
			
			xx = (int)Mathf.Lerp (lastX, x, (Time.time - guiTime) * guiSlideSpeed);
			if (xx == x) {
				// Clearing isShow stops drawing and releases the wait in ChangeRematch or
				// ChangeExit.
				isShow = false;
			}
		}
		lastX = xx;
		// For a left hitter the rect has a negative width, so it still covers xx to xx+bw but
		// flips the background horizontally.
		if(left) rc = new Rect (xx + bw, 0, 0 - bw, bh);
		else rc = new Rect (xx, 0, bw, bh);
		
		GUI.DrawTexture (new Rect (rc.x, rc.y, rc.width, rcBgTitle.height), bgImg);
		GUI.DrawTexture (new Rect (rc.x, rc.y + rcBgTitle.height, rc.width, rc.height), bgImgBack);
		
		GUI.DrawTexture (new Rect (rc.x + rc.height*0.1f, rc.y + gi.height*0.002f, titleImg.width*sc, titleImg.height*sc), titleImg);
		 
		// The contents are inset 5% of the width on the left side and 11% on the right side.
		if(left)
			DrawContents ((int)(xx + gi.width*0.05f));
		else
			DrawContents ((int)(xx + gi.width*0.11f));
	}
	
	/// <summary>
	/// Reveal order for DrawContents and ShowStepProgress. The values must stay ascending and
	/// consecutive, since the coroutine counts through them.
	/// </summary>
	public static int SHOWSTEP_NONE = 0;
	public static int SHOWSTEP_NAME = 1;
	public static int SHOWSTEP_EXP = 2;
	public static int SHOWSTEP_GOLD = 3;
	public static int SHOWSTEP_SCORE = 4;
	public static int SHOWSTEP_HOMERUN = 5;
	public static int SHOWSTEP_COMBO = 6;
	public static int SHOWSTEP_CALLED = 7;
	public static int SHOWSTEP_CYCLING = 8;
	public static int SHOWSTEP_BUTTON = 9;
	
	private int showStep = SHOWSTEP_NONE;
	/// <summary>
	/// Set in ShowResult and not read in this class.
	/// </summary>
	private float showStepTime;
}
