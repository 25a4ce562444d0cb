/*
 * Draws a main-menu overlay of two large and five small textured buttons with Unity's
 * immediate-mode GUI, fades it in and out, and turns clicks into scene changes or in-place panels.
 * LoadRes must run before anything is drawn or clicked, because isLoaded gates both DrawGUI and
 * UpdateInput. A click in UpdateInput records the selection and then calls a handler by name with
 * SendMessage. The handler hides the menus and sends StartFadeOut with a scene key, and
 * OnFadeOutComplete later loads that scene. The selBig, selSmall, effStartTime and fade flags are
 * shared by input, handlers and drawing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gui_top_menu : MonoBehaviour
{
    private game_info gi;
    private play_sound sfx;
    private play_bgm bgm;

    private Texture2D[] btBig = new Texture2D[2];
    private Texture2D[] btBigA = new Texture2D[2];
    private Texture2D[] btSmall = new Texture2D[5];
    private Texture2D[] btSmallA = new Texture2D[5];
    private Texture2D    effBig;
    private Texture2D    effSmall;

    /// <summary>
    /// UI scale read once from game_info in Start; every button rectangle is multiplied by it.
    /// </summary>
    private float sc;
    private bool isShow = false;
    private bool isFadeIn = false;
    private bool isFadeOut = false;
    private bool isLoaded=false;
    private float startTime = 0.0f;

    public static int BT_BIG_DUGOUT = 0;
    public static int BT_BIG_SHOP         = 1;
    public static int BT_SMALL_RANK     = 0;
    public static int BT_SMALL_HONOR   = 1;
    public static int BT_SMALL_RECORD = 2;
    public static int BT_SMALL_OPTION  = 3;
    public static int BT_SMALL_HELP      = 4;
    public static int BT_SMALL_QUIT     = 5;

    /// <summary>
    /// Index of the pressed button, or -1 when none is pressed; while either is set, UpdateInput
    /// ignores further clicks.
    /// </summary>
    private int selBig    =-1;
    private int selSmall =-1;

    /// <summary>
    /// Start time of the press burst effect; any value not above zero means no burst is running.
    /// </summary>
    private float  effStartTime=-1;

    public void Start()
    {
        // Looks up the sound, music and game-info objects by scene name, so those objects must
        // exist when Start runs.
        sfx     =(play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        bgm     =(play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
        gi      =(game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        sc      =gi.GetScale();
    }

    public void LoadRes(AssetBundle ab)
    {
        // Each button has a normal texture and a pressed texture, stored at the same index in the
        // plain and "A" arrays.
        effBig = (Texture2D)ab.Load("Btn_Effect04",typeof(Texture2D));
        effSmall = (Texture2D)ab.Load("Btn_Effect03",typeof(Texture2D));

        btBig[BT_BIG_DUGOUT] =(Texture2D)ab.Load("Main_Btn_Dugout_no",typeof(Texture2D));
        btBigA[BT_BIG_DUGOUT]=(Texture2D)ab.Load("Main_Btn_Dugout_pr",typeof(Texture2D));
        btBig[BT_BIG_SHOP]        =(Texture2D)ab.Load("Main_Btn_Shop_no",typeof(Texture2D));
        btBigA[BT_BIG_SHOP]       =(Texture2D)ab.Load("Main_Btn_Shop_pr",typeof(Texture2D));

        btSmall[BT_SMALL_RANK]   =(Texture2D)ab.Load("Main_Btn_Rank_no",typeof(Texture2D));
        btSmallA[BT_SMALL_RANK] =(Texture2D)ab.Load("Main_Btn_Rank_pr",typeof(Texture2D));
        btSmall[BT_SMALL_HONOR] =(Texture2D)ab.Load("Main_Btn_Honor_no",typeof(Texture2D));
        btSmallA[BT_SMALL_HONOR]=(Texture2D)ab.Load("Main_Btn_Honor_pr",typeof(Texture2D));
        btSmall[BT_SMALL_RECORD]=(Texture2D)ab.Load("Main_Btn_Record_no",typeof(Texture2D));
        btSmallA[BT_SMALL_RECORD]=(Texture2D)ab.Load("Main_Btn_Record_pr",typeof(Texture2D));
        btSmall[BT_SMALL_OPTION]=(Texture2D)ab.Load("Main_Btn_Option_no",typeof(Texture2D));
        btSmallA[BT_SMALL_OPTION]=(Texture2D)ab.Load("Main_Btn_Option_pr",typeof(Texture2D));
        btSmall[BT_SMALL_HELP]     =(Texture2D)ab.Load("Main_Btn_Help_no",typeof(Texture2D));
        btSmallA[BT_SMALL_HELP]  =(Texture2D)ab.Load("Main_Btn_Help_pr",typeof(Texture2D));
        isLoaded =true;
    }

    public void ShowTopMenu()
    {
        // Restarts the fade-in clock and clears any earlier selection and burst, so the menu comes
        // back ready for input.
        startTime   =Time.time;
        isFadeIn      =true;
        isFadeOut     =false;
        isShow        =true;
        effStartTime  =-1;
        selBig        =-1;
        selSmall      =-1;
    }

    public void HideTopMenu()
    {
        startTime    =Time.time;
        isFadeOut       =true;
    }

    public Rect GetBigRect(int i)
    {
        // Big buttons sit side by side from a margin of 3% of the screen height; for example, with
        // height 640, width 200 and sc 1, button 1 is at x = 19.2 + 200 = 219.2, y = 19.2. All
        // sizes come from texture 0, so until LoadRes runs this returns an empty rect.
        if ( btBig[0] ) return new Rect( gi.height*0.03f+i*btBig[0].width*sc,gi.height*0.03f, btBig[0].width*sc, btBig[0].height*sc );
        else             return new Rect(0,0,0,0);
    }

    public Rect GetSmallRect(int i)
    {
        // Small buttons are laid right to left from the right edge, each 91% of a button width
        // from the next, so they overlap slightly; for example, with width 960, height 640, button
        // width 100 and sc 1, button 0 is at x = 960 - 12.8 - 455 = 492.2 and button 4 is at x =
        // 856.2.
        if ( btSmall[0] ) return new Rect( gi.width-(gi.height*0.02f)-(btSmall.Length-i)*btSmall[0].width*sc*0.91f,gi.width*0.02f, btSmall[0].width*sc, btSmall[0].height*sc );
        else              return new Rect(0,0,0,0);
    }

    public void UpdateInput()
    {
        // Clicks count only while the menu is fully shown, no button is already held, game_info
        // allows input and the textures are loaded.
        if ( !isShow|| isFadeIn || isFadeOut || selBig>=0 || selSmall>=0 || !gi.isInputAvail || !isLoaded )
                    return;
            
        Vector3 m=(Vector3)gi.GetMousePos();
        if ( Input.GetMouseButtonDown(0) )
        {
            for ( int i=0; i<btBig.Length; ++i )
            {
                if ( GetBigRect(i).Contains(m) )
                {
                    selBig      =i;
                    effStartTime=Time.time;

                    // An offline player is routed to the login flow instead of straight to the
                    // scene change.
                    if ( gi.isOnline ) 
                        SendMessage("ClickedBig");
                    else
                        SendMessage("ClickedBigFirst");
                }
            }

            for ( int i=0; i<btSmall.Length; ++i )
                if ( GetSmallRect(i).Contains(m) )
                {
                    selSmall    =i;
                    effStartTime=Time.time;
                    SendMessage("ClickedSmall");
                    // Stops at the first small button hit, so overlapping rectangles select the
                    // lower index.
                    break;
                }
        }
    }
    
    /// <summary>
    /// Lets other code release a held selection so that UpdateInput accepts clicks again.
    /// </summary>
    public void ClearKeyHold()
    {
        selBig      =-1;
        selSmall    =-1;
    }
    
    public IEnumerator ClickedBig()
    {
        // The short waits let the click sound, the menu hide and the character zoom play in
        // sequence before the fade-out is started.
        sfx.Play(play_sound.SFX_BUTTON_03);
        yield return new WaitForSeconds(0.2f);
        SendMessage("HideTopMenu");
        SendMessage("HideBottomMenu");
        SendMessage("HideSideMenu");
        yield return new WaitForSeconds(0.2f);
        SendMessage("CharZoomOut");
        yield return new WaitForSeconds(0.2f);
        switch ( selBig )
        {
            case 0:
                SendMessage("StartFadeOut","dugout");
                break;
            case 1:
                SendMessage("StartFadeOut","shop");
                break;
        }
    }
    
    public void ClickedBigFirst()
    {
        switch ( selBig )
        {
            case 0:
                SendMessage("OnTryLogin","dugout");
                break;
            case 1:
                SendMessage("OnTryLogin","shop");
                break;
        }
    }

    public IEnumerator ClickedSmall()
    {
        // Rank and record need an online session; offline, they hand off to login with the
        // matching key and stop.
        if ( !gi.isOnline && selSmall == BT_SMALL_RANK )
        {
            SendMessage("OnTryLogin","rank");
            yield break;
        }
        else if ( !gi.isOnline && selSmall == BT_SMALL_RECORD )
        {
            SendMessage("OnTryLogin","record");
            yield break;
        }
            
        sfx.Play(play_sound.SFX_BUTTON_03);
        
        // Record, honor and help open panels in place and reset selSmall so the menu stays usable;
        // only rank and option reach the hide-and-fade branch.
        if ( selSmall == BT_SMALL_RECORD )
        {
            yield return new WaitForSeconds(0.1f);
            gi.mainMode = game_info.MAINMODE_RECORD;
            SendMessage("RecordSlide");
            selSmall    = -1;
            yield break;
        }
        else if ( selSmall == BT_SMALL_HONOR )
        {
            yield return new WaitForSeconds(0.1f);
            gi.mainMode = game_info.MAINMODE_HONOR;
            SendMessage("OnRecvHonor");
            SendMessage("HonorSlide");
            selSmall    =-1;
            yield break;
        }
        else if ( selSmall == BT_SMALL_HELP )
        {
            yield return new WaitForSeconds(0.1f);
            gi.mainMode = game_info.MAINMODE_HELP;
            SendMessage("HelpSlide");
            selSmall    =-1;
            yield break;
        }
        else
        {
            SendMessage("HideTopMenu");
            SendMessage("HideBottomMenu");
            SendMessage("HideSideMenu");
            yield return new WaitForSeconds(0.1f);
            SendMessage("CharZoomOut");
            yield return new WaitForSeconds(0.2f);
        }

        // Only indices 0 and 3 can arrive here, because the other small buttons returned earlier.
        switch ( selSmall )
        {
            case 0:
                SendMessage("StartFadeOut","rank");
                break;
            case 3:
                SendMessage("StartFadeOut","option");
                break;
        }
    }
    
    public void GoArcadeGyro()
    {
        gi.gameMode =game_info.GAMEMODE_SINGLE;
        // The integer Random.Range excludes its upper bound, so the slot and pitcher index are
        // each 0 to 3.
        gi.selectedSlot=Random.Range(0,4);
        gi.pitcherName=gi.originChars[Random.Range(0,4)].charName;
        gi.isGyro=true;
        Application.LoadLevel("single");
    }

    public void OnFadeOutComplete(string fn)
    {
        // Sends UnloadResources before the scene is chosen, for every key including unknown ones.
        SendMessage("UnloadResources");

        switch ( fn )
        {
            case "dugout":
                    // Releases the current character only when its costume is flagged for cleanup,
                    // and only before the dugout and shop scenes.
                    if ( gi.curChar.costume.isCleanUp ) gi.curChar.Release();
                    Application.LoadLevel("dugout");
                    break;
            case "shop":
                    if ( gi.curChar.costume.isCleanUp ) gi.curChar.Release();
                    Application.LoadLevel("shop");
                    break;
            case "rank":
                    Application.LoadLevel("rank");
                    break;
            case "option":
                    Application.LoadLevel("option");
                    break;
            case "help":
                    Application.LoadLevel("help");
                    break;
        }
    }

    public void DrawGUI()
    {
        if ( !isShow || !isLoaded ) return;

        // This local sc is the burst scale and hides the field; GetBigRect and GetSmallRect still
        // read the field.
        float sc   = 0.0f;
        Rect  rb   = new Rect();

        if ( isFadeIn )
        {
            // Alpha goes from 0 to 1 over half a second. Mathf.Lerp clamps t, so alpha reaches
            // exactly 1.0 and the equality check ends the fade.
            float a    = Mathf.Lerp(0.0f,1.0f,(Time.time-startTime)*2);
            Color c    = GUI.color;
            c.a        = a;
            GUI.color  = c;

            if ( GUI.color.a == 1.0f )
            {
                isFadeIn=false;
                startTime =-1;
            } 
        }
        else if( isFadeOut )
        {
            // Fade-out mirrors fade-in; when alpha reaches exactly 0 the menu hides itself and
            // stops drawing from the next call.
            float a    = Mathf.Lerp(1.0f,0.0f,(Time.time-startTime)*2);
            Color c    = GUI.color;
            c.a        = a;
            GUI.color  = c;

            if ( GUI.color.a == 0.0f )
            {
                isFadeOut   = false;
                startTime   =-1;
                isShow      = false;
            }
        }

        for ( int i=0; i<btBig.Length; ++i )
        {
            if ( selBig==i )
            {
                Rect r=GetBigRect(i);
                GUI.DrawTexture(r,btBigA[i]);

                if ( effStartTime>0 )
                {
                    // The burst grows from 1x to 2x over 1/8 second, and rb stays centred on the
                    // pressed button, with x = r.x - (r.width*sc - r.width)/2.
                    sc    =Mathf.Lerp(1.0f,2.0f,(Time.time-effStartTime)*8);
                    rb    =new Rect(r.x-(r.width*sc-r.width)/2,r.y-(r.height*sc-r.height)/2,r.width*sc,r.height*sc);
                }
            }
            else if ( btBig[i] )  GUI.DrawTexture(GetBigRect(i),btBig[i]);
        }

        for ( int i=0; i<btSmall.Length; ++i )
        {
            if ( selSmall==i )
            {
                Rect r=GetSmallRect(i);
                GUI.DrawTexture(r,btSmallA[i]);

                if ( effStartTime>0 )
                {
                    sc    =Mathf.Lerp(1.0f,2.0f,(Time.time-effStartTime)*8);
                    rb    =new Rect(r.x-(r.width*sc-r.width)/2,r.y-(r.height*sc-r.height)/2,r.width*sc,r.height*sc);
                }
            }
            else if ( btSmall[i] )  GUI.DrawTexture(GetSmallRect(i),btSmall[i]);
        }

        if ( effStartTime>0 )
        {
            // Burst alpha falls from 1 to 0 over the same 1/8 second. The current GUI alpha is
            // saved and restored around the draw so that any menu fade still applies.
            float a    =Mathf.Lerp(1.0f,0.0f,(Time.time-effStartTime)*8);
            float pa   =GUI.color.a;
            Color ec   =GUI.color;
            ec.a       =a;
            GUI.color  =ec;

            GUI.DrawTexture(rb,effBig);

            ec         =GUI.color;
            ec.a       =pa;
            GUI.color  =ec;
            // Lerp clamps the scale at exactly 2.0, which ends the burst.
            if ( sc==2.0f ) effStartTime=-1;
        }

        // Resets GUI alpha to 1 so that GUI drawn after this menu is not left faded.
        Color fc    =GUI.color;
        fc.a        =1.0f;
        GUI.color   =fc;
    }
}
