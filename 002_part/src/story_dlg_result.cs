/*
 * Shows a result popup with a medal icon, a caption, a reward message and Retry, Exit and Next
 * buttons, then reports the pressed button through gi.dlgChoiceNum. LoadRes must finish first: it
 * loads textures, lays out every rectangle for the screen size and sets isLoaded. ShowDlgResult
 * starts a fade-in, and Update accepts one click only once that fade ends. DrawGUI plays a press
 * effect whose end calls HideDlgResult, which starts a fade-out. When the fade-out reaches zero
 * alpha, the choice is written and isShow is cleared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class story_dlg_result : _dlg_base {
    /// <summary>
    /// These are the values written to gi.dlgChoiceNum when the dialog closes; EXIT equals the 0
    /// that ShowDlgResult writes as a reset.
    /// </summary>
    public static int EXIT = 0;
    public static int NEXT = 1;
    public static int RETRY = 2;

    // UI
    private Texture2D bg;
    private Texture2D black;	
    
    private Texture2D title;
    private Texture2D[] ball;
    private Texture2D[] ballTxt;
    private Texture2D[] btRetry;
    private Texture2D[] btExit;
    private Texture2D[] btNext;
    private Texture2D btEff;

    private Rect rcBg;    
    private Rect rcTitle;
    private Rect rcRetry;
    private Rect rcExit;
    private Rect rcNext;
    private Rect rcBall;
    private Rect rcDia;
    private Rect rcBallTxt;
    private Rect rcReward;
        
    private GUIStyle stM;
    private bool isLoaded = false;
    private bool isShow = false;    
    private float startTime = 0;
    /// <summary>
    /// 0 means idle, 1 fading in and 2 fading out; Update ignores clicks while this is nonzero.
    /// </summary>
    private int fadeDir = 0;
    /// <summary>
    /// Scales layout numbers written for an 800-pixel-high screen; a height of 480 gives 0.6, so
    /// the 780-wide background becomes 468 wide.
    /// </summary>
    private float sc800;
    private float sc;
    private game_info gi;
    private play_sound sfx;
    private string scene;
    private int winLevel;
    private string rewardMsg;
    private bool isActiveRetry = false;
    private bool isActiveExit = false;
    private bool isActiveNext = false;
    private Rect rcEff = new Rect();
    /// <summary>
    /// Stays 0 before any press, holds the press time while the effect runs and becomes -1 after
    /// it; only positive values draw the effect.
    /// </summary>
    private float effStartTime = 0f;
    
    private assetbundle_manager abm;
    private AssetBundle ab;
        
    public override IEnumerator LoadRes() {
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info)); 
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));		
        abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
        font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
                
        sc800 = ((float)gi.height / 800);
        sc = gi.GetScale();
                
        string path = gi.GetAssetBundlePath() + "story_dlg.ab";    
        // Waits for the manager's load coroutine so that GetAssetObj can return the bundle on the
        // next line.
        yield return abm.StartCoroutine(abm.LoadAsset(path));        
        ab = abm.GetAssetObj(path);
        
        // The index matches winLevel 0 to 3; index 3 is the diamond icon, which DrawGUI places in
        // rcDia instead of rcBall.
        ball = new Texture2D[4];       
        ball[0] = (Texture2D)ab.Load("Sub_Story_Icon_Ball01", typeof(Texture2D));
        ball[1] = (Texture2D)ab.Load("Sub_Story_Icon_Ball02", typeof(Texture2D));
        ball[2] = (Texture2D)ab.Load("Sub_Story_Icon_Ball03", typeof(Texture2D));
        ball[3] = (Texture2D)ab.Load("Sub_Story_Icon_dia01", typeof(Texture2D));
        
        ballTxt = new Texture2D[4];       
        ballTxt[0] = (Texture2D)ab.Load("story_result_white", typeof(Texture2D));
        ballTxt[1] = (Texture2D)ab.Load("story_result_silver", typeof(Texture2D));
        ballTxt[2] = (Texture2D)ab.Load("story_result_golden", typeof(Texture2D));
        ballTxt[3] = (Texture2D)ab.Load("story_result_diamond", typeof(Texture2D));
        
        bg = (Texture2D)Resources.Load("gui/Popup_Bg_Ingame", typeof(Texture2D));                
        title = (Texture2D)ab.Load("story_result_title", typeof(Texture2D)); 
        black = (Texture2D)Resources.Load("gui/black", typeof(Texture2D));
        
		btRetry = new Texture2D[2]; 
        btRetry[0] = (Texture2D)ab.Load("Btn_Rematch_no", typeof(Texture2D));
        btRetry[1] = (Texture2D)ab.Load("Btn_Rematch_pr", typeof(Texture2D));
        
		btExit = new Texture2D[2]; 
        btExit[0] = (Texture2D)ab.Load("Btn_Exit_no", typeof(Texture2D));
        btExit[1] = (Texture2D)ab.Load("Btn_Exit_pr", typeof(Texture2D));
        
		btNext = new Texture2D[2]; 
        btNext[0] = (Texture2D)ab.Load("Btn_Next_no", typeof(Texture2D));
        btNext[1] = (Texture2D)ab.Load("Btn_Next_pr", typeof(Texture2D));
        
        btEff = (Texture2D)Resources.Load("gui/Btn_Effect02", typeof(Texture2D));                
        
        // The textures are already held in fields at this point, so only the bundle reference is
        // dropped here.
        if (!gi.IsKeepAsset()) 
        {
            abm.UnloadAsset(ab, false);
            ab = null;
        }
        
        // Centres the popup: x = (width - 780*sc800)/2, so width 800 and height 480 give x =
        // (800-468)/2 = 166.
        rcBg = new Rect((gi.width - 780 * sc800) * 0.5f, (gi.height - 690 * sc800) * 0.5f, 780 * sc800, 690 * sc800);
        // Texture-sized parts use their pixel size times gi.GetScale(), while their offsets inside
        // the popup use sc800.
        rcTitle = new Rect(rcBg.x + (rcBg.width - title.width*sc) * 0.5f, rcBg.y + 58*sc800, title.width*sc, title.height*sc);
        rcBall = new Rect(rcBg.x + 329*sc800, rcBg.y + 164*sc800, 118*sc800, 118*sc800);
        rcDia = new Rect(rcBg.x + (rcBg.width - ball[3].width*sc) * 0.5f, rcBg.y + 164*sc800, ball[3].width*sc, ball[3].height*sc);
        rcBallTxt = new Rect(rcBg.x + (rcBg.width - ballTxt[0].width*sc) * 0.5f, rcBg.y + 299*sc800, ballTxt[0].width*sc, ballTxt[0].height*sc);
        rcReward = new Rect(rcBg.x, rcBg.y + 348*sc800, rcBg.width, 230*sc800);
        // The buttons share one row and size; Retry covers x 57 to 242, Exit 249 to 434 and Next
        // 543 to 728 in 800-scale units, so the button rectangles do not overlap.
        rcRetry = new Rect(rcBg.x + 57*sc800, rcBg.y + 568*sc800, 185*sc800, 70*sc800);
        rcExit = new Rect(rcBg.x + 249*sc800, rcBg.y + 568*sc800, 185*sc800, 70*sc800);
        rcNext = new Rect(rcBg.x + 543*sc800, rcBg.y + 568*sc800, 185*sc800, 70*sc800);
                
        stM = new GUIStyle();
        stM.alignment = TextAnchor.MiddleCenter;    
        stM.normal.textColor = new Color(0.08f, 0.24f, 0.39f);
        stM.wordWrap = true;
        
        // Selects the font by language and uses the larger size only when the screen height is
        // above 320.
        if(gi.IsLangKr())
            stM.font = gi.height > 320 ? fl.han19 :  fl.han12;
        else if(gi.IsLangEn() == true)
            stM.font = gi.height > 320 ? fl.font16 : fl.font10;
        else
            stM.font = gi.height > 320 ? fl.japan19 : fl.japan12;
        
        isLoaded = true;    
        yield break;
    }
    
    public override void UnloadResources() {        
        // ab is already null when LoadRes unloaded the bundle, so it is not unloaded a second
        // time.
        if(ab)
        {
            abm.UnloadAsset(ab, false);
            ab = null;
        }                    
    }
  
     public override void ShowDlgResult(int winLv, string reward) {
        isShow = true;
        startTime = Time.time;
        fadeDir = 1;
                
        winLevel = winLv;
        rewardMsg = reward;
                
        // Clears the previous choice and blocks other input through gi.isInputAvail until
        // HideDlgResult sets it back.
        gi.dlgChoiceNum = 0;
		gi.isInputAvail = false;
        
        isActiveRetry = false;
        isActiveExit = false;
        isActiveNext = false;	
     }   
     
     public override void HideDlgResult() {
        fadeDir = 2;
        startTime = Time.time;	
        gi.isInputAvail = true;
     }
    
     public override bool IsShow() {
         return this.isShow;
     }
	
	public override void Update () {
        // Only one press is accepted per showing: once any isActive flag is set, clicks are
        // ignored, as they are during fades and while gi.isDlgHold is set.
        if(!isLoaded || !isShow || fadeDir > 0 || isActiveExit || isActiveNext || isActiveRetry || gi.isDlgHold)
            return;    
            
        if(Input.GetMouseButtonDown(0)) {
            Vector2 p = gi.GetMousePos();
            
            // Each branch starts the same press effect on its button's rectangle and plays the
            // button sound.
            if(rcExit.Contains(p)) {
                rcEff = rcExit;
                effStartTime = Time.time;
                isActiveExit = true;
                sfx.Play(play_sound.SFX_BUTTON_02);									
            }
            else if(rcRetry.Contains(p)) {
                rcEff = rcRetry;
                effStartTime = Time.time;
                isActiveRetry = true;
                sfx.Play(play_sound.SFX_BUTTON_02);			
            }          
            else if(rcNext.Contains(p)) {
                rcEff = rcNext;
                effStartTime = Time.time;
                isActiveNext = true;
                sfx.Play(play_sound.SFX_BUTTON_02);			
            }                    
        }			
    }
                                                
    public override void DrawGUI() {
        if(!isLoaded || !isShow)
		    return;	 
						
        // Dims the whole screen with half-transparent black behind the popup, at every fade stage.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
        GUI.DrawTexture(new Rect(0, 0, gi.width, gi.height), black);
    
	    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);	    
	    
	    if(fadeDir == 1) {            
		    // Mathf.Lerp clamps t to [0,1], so alpha reaches exactly 1 after 1/3 second (0.2 s
		    // gives 0.6), which lets the equality test end the fade.
		    float a = Mathf.Lerp(0.0f, 1f, ((Time.time - startTime) * 3.0f));
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);           
	        if(GUI.color.a == 1) {
                fadeDir = 0;
                sfx.Play(play_sound.SFX_SPEC_WOW);			
            }
        }
        else if(fadeDir == 2) {
		    // The fade-out reaches exactly 0 after 0.25 second, by the same clamping.
		    float a = Mathf.Lerp(1.0f, 0.0f, ((Time.time - startTime) * 4.0f));
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a);        

            if (GUI.color.a == 0) {
	           fadeDir = 0;
	           isShow = false;
	           	               
	           // The choice becomes visible to gi only after the fade-out completes, never at the
	           // moment of the click.
	           if (isActiveRetry == true)
	               gi.dlgChoiceNum = story_dlg_result.RETRY;
	           else if (isActiveExit == true)
	               gi.dlgChoiceNum = story_dlg_result.EXIT;  
	           else if (isActiveNext == true)
	               gi.dlgChoiceNum = story_dlg_result.NEXT;    
	        }    
    	}  
	
       GUI.DrawTexture(rcBg, bg); 
        
        GUI.DrawTexture(rcTitle, title);
        // winLevel indexes both arrays, so it must be 0 to 3.
        GUI.DrawTexture(winLevel == 3 ? rcDia : rcBall, ball[winLevel]);
        GUI.DrawTexture(rcBallTxt, ballTxt[winLevel]);
        
        GUI.Label(rcReward, rewardMsg, stM);
        
        // Each button is drawn in its pressed texture only while its isActive flag is set.
        if(isActiveRetry)
            GUI.DrawTexture(rcRetry, btRetry[1]);
        else
	        GUI.DrawTexture(rcRetry, btRetry[0]);
        if(isActiveExit)
            GUI.DrawTexture(rcExit, btExit[1]);
        else
	        GUI.DrawTexture(rcExit, btExit[0]);
        if(isActiveNext)
            GUI.DrawTexture(rcNext, btNext[1]);
        else
	    GUI.DrawTexture(rcNext, btNext[0]);	    	    	    
    	
       // Restores full alpha after any fade so the alpha of the press effect is not multiplied by
       // the fade alpha.
       GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);	    
	    
        if(effStartTime > 0)
        {        
            // Over 0.125 second the effect scales from 1 to 2 and fades from 1 to 0, growing about
            // the button's centre. With sc800 at 1, eff 1.5 on a 185-wide button gives width 277.5
            // and shifts x left by 46.25.
            float eff = Mathf.Lerp(1.0f, 2.0f, ((Time.time - effStartTime) * 8.0f));
            float alpha = Mathf.Lerp(1.0f, 0.0f, ((Time.time - effStartTime) * 8.0f));                
            
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		    GUI.DrawTexture(new Rect(rcEff.x - (rcEff.width*eff-rcEff.width)/2, rcEff.y - (rcEff.height*eff-rcEff.height)/2, rcEff.width*eff, rcEff.height*eff), btEff);                         
            
		    float cAlpha = 1;		    
		    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, cAlpha);
                        
            // Clamped Lerp makes eff exactly 2 at the end. Setting -1 stops the effect from
            // redrawing, and HideDlgResult then starts the fade-out and gives input back to the
            // game.
            if(eff == 2) {                            
                effStartTime = -1;
                HideDlgResult();
            }                                                                                    
        }        
    }
    
    public override void Main() {}
}
