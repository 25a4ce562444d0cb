/*
 * Shows a two-panel account login screen with Unity's immediate-mode GUI and routes button presses
 * to the different sign-in flows. LoadRes must run first: it finds the shared game objects, loads
 * textures from the given asset bundle, lays out panels and buttons from the screen size, and
 * starts the slide-in. UpdateSub reads a mouse press, marks the touched button and hands control
 * on by SendMessage to other handlers on this object. DrawGUI animates the panel offsets and the
 * press effect on each call. The flags isShow, isSlideIn, isSlideOut, isKeyBlock and
 * isFacebookBlock are shared by these methods and block input while panels move or a flow is
 * running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class login_account : MonoBehaviour 
{
    //constant
    public static int ACTIVE_NONE = -1;
    public static int ACTIVE_FACE = 1;
    public static int ACTIVE_GOOGLE = 2;
    public static int ACTIVE_CIRCLE = 0;
    public static int ACTIVE_SIGN = 3;

    //var
    private string debugMsg  = "";
    /// <summary>
    /// Assigned here but not read by any method in this class.
    /// </summary>
    private bool   isWaiting = false;

    //var
    private NetAdaptor            net;
    private game_info             gi;
    private play_sound            sfx;
    private login_controller      con;

    private bool  isShow;
    private bool  isSlideIn;
    private bool  isSlideOut;
    private bool  isKeyBlock;
    /// <summary>
    /// Set by the Facebook branch of UpdateSub and cleared only through IsKeyBlockAccount, so input
    /// stays blocked until that is called with false.
    /// </summary>
    private bool  isFacebookBlock = false;

    //slide var
    private float slideX_0;
    /// <summary>
    /// Horizontal offsets added to every x in DrawGUI: slideX_0 for the upper panel, slideX_1 for
    /// the lower one; slideX_end is the target both move toward.
    /// </summary>
    private float slideX_1;
    private float slideX_end;

    //time var
    private float startTime;

    //res var
    private float       scale;

    private Texture2D btBG;
    private Texture2D[] btIconCircle;
    private Texture2D[] btIconFace;
    private Texture2D[] btIconGoogle;
    private Texture2D[] btIconJoin;
    private Texture2D[] btSign;
    private Texture2D   btIconEff;
    private Texture2D   btSignEff;

    //position var
    private Rect  rcBG_H;
    private Rect  rcBG_L;
    private Rect  rcIconCircle;
    private Rect  rcIconFace;
    private Rect  rcIconGoogle;
    private Rect  rcJoin;
    private Rect  rcSign;
    private Rect  rcSignCircle;

    //set
    private GUIStyle nameSt;
    /// <summary>
    /// activeBt picks the pressed texture (index 1) while the mouse is held; effectBt picks which
    /// button gets the expanding flash, started at effectStartTime.
    /// </summary>
    private int activeBt     = ACTIVE_NONE;
    private int effectBt     = ACTIVE_NONE;
    private float effectStartTime;

    //---load res---------------------------------
    public void LoadRes(AssetBundle ab)
    {
        // Each lookup is by object name, so the named objects and components must exist when
        // LoadRes runs; scale and the font choice depend on gi.
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
        font_list fl = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        con = (login_controller)GetComponent(typeof(login_controller));
 
        scale = gi.GetScale();

        nameSt = new GUIStyle();
        nameSt.wordWrap = true;
        nameSt.alignment = TextAnchor.UpperCenter;
        nameSt.normal.textColor = new Color(1f, 1f, 1f);
        // Screens taller than 320 pixels get the 24-point font, all others the 16-point one.
        nameSt.font = gi.height > 320? fl.font24 : fl.font16;
        nameSt.wordWrap = true;

        btBG           = (Texture2D)ab.Load("Login_Panel", typeof(Texture2D));
        btIconCircle    = new Texture2D[3];
        btIconCircle[0] = (Texture2D)ab.Load("Login_Btn_Bravomex_no", typeof(Texture2D));
        btIconCircle[1] = (Texture2D)ab.Load("Login_Btn_Bravomex_pr", typeof(Texture2D));
        // Index 2 is not a button state; DrawGUI draws it as a logo inside the lower panel.
        btIconCircle[2] = (Texture2D)ab.Load("Login_bravomex", typeof(Texture2D));

        btIconFace    = new Texture2D[2];
        btIconFace[0] = (Texture2D)ab.Load("Login_Btn_Facebook_no", typeof(Texture2D));
        btIconFace[1] = (Texture2D)ab.Load("Login_Btn_Facebook_pr", typeof(Texture2D));

        btIconGoogle    = new Texture2D[2];
        btIconGoogle[0] = (Texture2D)ab.Load("Login_Btn_guest_no", typeof(Texture2D));
        btIconGoogle[1] = (Texture2D)ab.Load("Login_Btn_guest_pr", typeof(Texture2D));
        Debug.Log ("btIconGoogle=" + btIconGoogle [0] + "," + btIconGoogle [1]);
        
        btIconJoin     = new Texture2D[2];
        btIconJoin[0] = (Texture2D)ab.Load("Login_Btn_Join_no", typeof(Texture2D));
        btIconJoin[1] = (Texture2D)ab.Load("Login_Btn_Join_pr", typeof(Texture2D));

        // The sign-up button art follows the game language: Korean textures when gi.IsLangKr() is
        // true, English ones otherwise.
        btSign = new Texture2D[2];
        if (gi.IsLangKr())
        {
            btSign[0] = (Texture2D)ab.Load("Login_Btn_Signup_Ko_no", typeof(Texture2D));
            btSign[1] = (Texture2D)ab.Load("Login_Btn_Signup_Ko_pr", typeof(Texture2D));
        }
        else
        {
            btSign[0] = (Texture2D)ab.Load("Login_Btn_Signup_En_no", typeof(Texture2D));
            btSign[1] = (Texture2D)ab.Load("Login_Btn_Signup_En_pr", typeof(Texture2D));
        }

        // Both effect fields load the same texture, so the sign-up flash looks the same as the
        // others.
        btIconEff = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
        btSignEff = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));


        // Upper panel is centred and sits 10% of the screen height from the top; the lower one
        // sits 10% from the bottom. Example: height 320, panel height 100 at scale 1 gives
        // rcBG_L.y = 320 - (32 + 100) = 188.
        rcBG_H        = new Rect((gi.width - btBG.width * scale)/2, gi.height * 0.1f , btBG.width * scale, btBG.height * scale);
        rcBG_L        = new Rect((gi.width - btBG.width * scale)/2, gi.height - (gi.height * 0.1f + btBG.height * scale), btBG.width * scale, btBG.height * scale);
        // The circle and sign-up rects are 1x1 boxes outside the screen, so they are neither
        // visible nor hit by a touch on screen.
        rcIconCircle   = new Rect(-100, -100, 1, 1);
        // Face and guest buttons both take their size from the circle icon; face starts at 30% of
        // the panel width, and guest is centred on 62.5% by subtracting half its width.
        rcIconFace    = new Rect(rcBG_H.x + rcBG_H.width * 0.3f   , rcBG_H.y + rcBG_H.height * 0.43f, btIconCircle[0].width * scale, btIconCircle[0].height * scale);
        rcIconGoogle  = new Rect(rcBG_H.x + rcBG_H.width * 0.625f - btIconCircle[0].width * scale / 2, rcBG_H.y + rcBG_H.height * 0.43f, btIconCircle[0].width * scale, btIconCircle[0].height * scale);
        rcSign        = new Rect(-200, -200, 1, 1);

        isShow = true;
        // Starts the slide-in after all layout rects are set, since OnLoginSlide and DrawGUI read
        // them.
        SendMessage("OnLoginSlide");
    }
    

    public IEnumerator OnLoginSlide()
    {
        // Upper panel starts one screen width to the left and the lower one a width to the right;
        // both move to x = 0, the upper first.
        slideX_0 = 0 - gi.width;
        slideX_1 = gi.width;
        slideX_end = 0;
        isSlideIn  = true;
        isSlideOut = false;
        isKeyBlock = false;
        startTime  = Time.time;

        // The slide sound plays 0.2 s after the slide starts.
        yield return new WaitForSeconds(0.2f);
        sfx.Play(play_sound.SFX_SLIDE_02);
    }

    /// <summary>
    /// Reuses the slide-in phases with the target moved to one width left, so the upper panel
    /// leaves first and then the lower one follows it off to the left.
    /// </summary>
    public void OutLoginSlide()
    {
        isSlideIn  = true;
        isKeyBlock = false;
        slideX_end = 0 - gi.width;
        startTime  = Time.time;

        sfx.Play(play_sound.SFX_SLIDE_02);
    }

    public void IsKeyBlockAccount(bool b)
    {
        isFacebookBlock = b;
    }
    
    public IEnumerator UpdateSub()
    {
        // Touches are ignored while hidden, during either slide phase, while a flow has blocked
        // keys, during Facebook login, or when gi reports input unavailable.
        if (!isShow || isSlideIn || isSlideOut || isKeyBlock || isFacebookBlock || !gi.isInputAvail) yield break;
        Vector3 mp = gi.GetMousePos();
        if ( Input.GetMouseButtonDown(0) ) 
        {
            if (rcIconCircle.Contains(mp))  //1.bravomex
            {     
                // Blocks further touches and marks the press and its flash, then after 0.2 s
                // slides this screen out and 0.5 s later opens the join screen and switches the
                // controller state.
                isKeyBlock = true;
                activeBt = ACTIVE_CIRCLE;
                effectBt = ACTIVE_CIRCLE;
                sfx.Play(play_sound.SFX_TOUCH);
                effectStartTime = Time.time;
                gi.curUser.idType = 1;

                yield return new WaitForSeconds(0.2f);
                SendMessage("OutLoginSlide");
                yield return new WaitForSeconds(0.5f);
                SendMessage("OnJoinSlide");
                SendMessage("SetState", login_controller.ACTIVE_LOGIN_JOIN);
            }
            else if (rcIconFace.Contains(mp))  //2.facebook
            {
                activeBt = ACTIVE_FACE;
                effectBt = ACTIVE_FACE;
                effectStartTime = Time.time;
                sfx.Play(play_sound.SFX_TOUCH);
                gi.curUser.idType = 2;

                // Facebook login blocks input through its own flag, so a later IsKeyBlockAccount
                // call decides when touches resume.
                isFacebookBlock = true;
                gi.isFacebook = true;

                yield return new WaitForSeconds(0.2f);
                SendMessage("LoginFacebook");
            }
            else if (rcIconGoogle.Contains(mp))  //3.guest
            {
                isKeyBlock = true;
                activeBt = ACTIVE_GOOGLE;
                effectBt = ACTIVE_GOOGLE;
                effectStartTime = Time.time;
                sfx.Play(play_sound.SFX_TOUCH);

                // A saved guest is reused only when loading succeeds, the saved id type is 3 and
                // the saved email holds no "@"; an email address or another id type means a real
                // account was saved, so a fresh guest is made instead.
                bool loadSuccess = gi.LoadGameInfo();

                if (loadSuccess)
                {
                    if (gi.curUser.email.IndexOf("@") >= 0 || gi.curUser.idType != 3)
                    {
                        loadSuccess = false;
                    }
                }

                if (loadSuccess)
                {
                    // Unblocks input and continues with the saved guest through JoinCheckMove,
                    // using a fixed password.
                    isKeyBlock = false;
                    gi.curUser.passwd = "111111";
                    SendMessage("JoinCheckMove");
                }
                else 
                {
                    gi.curUser.idType = 3;
                    // New guest id is device id + current time + random number in [1, 100000), cut
                    // to its first 50 characters, and also kept as guestID.
                    gi.curUser.email  = SystemInfo.deviceUniqueIdentifier + Time.time + Random.Range(1, 100000);
                    if (gi.curUser.email.Length > 50) {
                        gi.curUser.email = gi.curUser.email.Substring(0, 50);
                    }
                    gi.curUser.guestID = gi.curUser.email;
                    
                    yield return new WaitForSeconds(0.2f);
                    SendMessage("StartFadeOut", "creative");   //작업전환
                }
            }
            else if (rcSign.Contains(mp))  //4.new signup
            {
                // Same timing pattern as the circle branch, but the new-account screen opens 0.3 s
                // after the slide-out starts.
                isKeyBlock = true;
                activeBt = ACTIVE_SIGN;
                effectBt = ACTIVE_SIGN;
                effectStartTime = Time.time;
                sfx.Play(play_sound.SFX_TOUCH);
                gi.curUser.idType = 1;
                
                yield return new WaitForSeconds(0.2f);
                SendMessage("OutLoginSlide");
                yield return new WaitForSeconds(0.3f);
                SendMessage("OnNewSlide");
                SendMessage("SetState", login_controller.ACTIVE_LOGIN_NEW);
            }
        }
        else if (Input.GetMouseButtonUp(0)) 
        {
            // Releasing the mouse only clears the pressed look; any running flash continues until
            // its own end.
            activeBt = ACTIVE_NONE;
        }
    }

    public void DrawGUI()
    {
        if (isSlideIn) 
        {
            // Lerp clamps its factor to 1, so slideX_0 reaches the target exactly after 0.5 s and
            // the exact equality test then holds; the lower panel phase then starts with a fresh
            // startTime.
            slideX_0 = Mathf.Lerp(slideX_0, (int)slideX_end, (Time.time-startTime) * 2);
            if (slideX_0 == (int)slideX_end) 
            {
                isSlideIn  = false;
                isSlideOut = true;
                startTime  = Time.time;

                sfx.Play(play_sound.SFX_SLIDE_01);
            }
        }
        else if (isSlideOut) 
        {
            // Factor 3 makes the lower panel arrive after about 0.33 s; once equal, both phases
            // are off and UpdateSub accepts touches again.
            slideX_1 = Mathf.Lerp(slideX_1, (int)slideX_end, (Time.time-startTime) * 3);
            if (slideX_1 == (int)slideX_end) 
            {
                isSlideOut = false;
            }
        }

        float slideX = slideX_0;
        // Nothing is drawn before LoadRes has loaded the panel texture.
        if (!btBG) return;
        GUI.DrawTexture( new Rect(slideX + rcBG_H.x  , rcBG_H.y , rcBG_H.width, rcBG_H.height), btBG);
        GUI.Label(new Rect(slideX + rcBG_H.x  , rcBG_H.y + rcBG_H.height * 0.2f , rcBG_H.width, rcBG_H.height),  gi.GetText(gi.TXT_INPUT_ACCOUNT), nameSt);

        int nIdxCircle = (activeBt == ACTIVE_CIRCLE)? 1 : 0;
        GUI.DrawTexture( new Rect(slideX + rcIconCircle.x, rcIconCircle.y, rcIconCircle.width, rcIconCircle.height), btIconCircle[nIdxCircle]);
        int nIdxFace = (activeBt == ACTIVE_FACE)? 1 : 0;
        GUI.DrawTexture( new Rect(slideX + rcIconFace.x, rcIconFace.y, rcIconFace.width, rcIconFace.height), btIconFace[nIdxFace]);   
        int nIdxGoogle = (activeBt == ACTIVE_GOOGLE)? 1 : 0;
        GUI.DrawTexture( new Rect(slideX + rcIconGoogle.x, rcIconGoogle.y, rcIconGoogle.width, rcIconGoogle.height), btIconGoogle[nIdxGoogle]);


        slideX = slideX_1;
        GUI.DrawTexture( new Rect(slideX + rcBG_L.x  , rcBG_L.y , rcBG_L.width, rcBG_L.height), btBG);
        GUI.Label(new Rect(slideX + rcBG_L.x , rcBG_L.y + rcBG_L.height*0.3f , rcBG_L.width, rcBG_L.height),  gi.GetText(gi.TXT_CIRCLE_START_PLAY_1), nameSt);
        // Logo size is half of rcIconCircle, which LoadRes sets to 1x1.
        GUI.Label(new Rect(slideX + rcBG_L.x + rcBG_L.width*0.2f , rcBG_L.y + rcBG_L.height*0.1f, rcIconCircle.width *0.5f, rcIconCircle.height *0.5f),  btIconCircle[2]);

        int nIdxSign = (activeBt == ACTIVE_SIGN)? 1 : 0;
        GUI.DrawTexture( new Rect(slideX + rcSign.x, rcSign.y, rcSign.width, rcSign.height), btSign[nIdxSign]);

        if (effectBt == ACTIVE_CIRCLE)
        {
            // Flash grows from 1x to 2x while fading from opaque to clear over 1/8 s; the local
            // scale hides the field scale in this block.
            float scale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)* 8);
            float alpha0 = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime) * 8);

            float alpha = alpha0;
            Color col = GUI.color;
            col.a = alpha;
            GUI.color = col;
            // Rect stays centred on the button: for width 100 at scale 1.5, x moves left by 25 and
            // width becomes 150. No slide offset is added here.
            GUI.DrawTexture(new Rect(rcIconCircle.x - (rcIconCircle.width * scale - rcIconCircle.width)/ 2, rcIconCircle.y - (rcIconCircle.height * scale - rcIconCircle.height)/ 2, rcIconCircle.width * scale, rcIconCircle.height * scale), btIconEff);

            // Opacity is set back to full so later GUI drawing is not faded.
            float alpha1 = 1f;
            Color col1 = GUI.color;
            col1.a = alpha1;
            GUI.color = col1;
            
            // Exact equality works because Lerp returns exactly 2 once 1/8 s has passed; this ends
            // the flash and clears both button ids.
            if (scale == 2)
            {
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
        
        else if (effectBt == ACTIVE_FACE)
        {
            // Same 1/8 s grow-and-fade flash as the circle case, centred on the Facebook button.
            float scale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)* 8);
            float alpha0 = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime) * 8);

            float alpha = alpha0;
            Color col = GUI.color;
            col.a = alpha;
            GUI.color = col;
            GUI.DrawTexture(new Rect(rcIconFace.x - (rcIconFace.width * scale - rcIconFace.width)/ 2, rcIconFace.y - (rcIconFace.height * scale - rcIconFace.height)/ 2, rcIconFace.width * scale, rcIconFace.height * scale), btIconEff);

            float alpha1 = 1f;
            Color col1 = GUI.color;
            col1.a = alpha1;
            GUI.color = col1;

            if (scale == 2)
            {
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }

        else if (effectBt == ACTIVE_GOOGLE)
        {
            // Same flash centred on the guest button.
            float scale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)* 8);
            float alpha0 = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime) * 8);

            float alpha = alpha0;
            Color col = GUI.color;
            col.a = alpha;
            GUI.color = col;
            GUI.DrawTexture(new Rect(rcIconGoogle.x - (rcIconGoogle.width * scale - rcIconGoogle.width)/ 2, rcIconGoogle.y - (rcIconGoogle.height * scale - rcIconGoogle.height)/ 2, rcIconGoogle.width * scale, rcIconGoogle.height * scale), btIconEff);

            float alpha1 = 1f;
            Color col1 = GUI.color;
            col1.a = alpha1;
            GUI.color = col1;

            if (scale == 2)
            {
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }

        else if (effectBt == ACTIVE_SIGN)
        {
            // Same flash centred on the sign-up rect, using btSignEff.
            float scale = Mathf.Lerp(1f, 2f, (Time.time-effectStartTime)* 8);
            float alpha0 = Mathf.Lerp(1f, 0f, (Time.time-effectStartTime) * 8);

            float alpha = alpha0;
            Color col = GUI.color;
            col.a = alpha;
            GUI.color = col;
            GUI.DrawTexture(new Rect(rcSign.x - (rcSign.width * scale - rcSign.width)/ 2, rcSign.y - (rcSign.height * scale - rcSign.height)/ 2, rcSign.width * scale, rcSign.height * scale), btSignEff);

            float alpha1 = 1f;
            Color col1 = GUI.color;
            col1.a = alpha1;
            GUI.color = col1;

            if (scale == 2)
            {
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
    }

    public void Main()
    {
    }
}
