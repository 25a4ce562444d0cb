/*
 * Runs the screen that turns the current guest account into a joined one, with five sub-screens
 * added at start-up that share one loaded asset bundle. Start saves the guest's email, password
 * and nickname, and LoadResMain then loads the bundle, hands it to each sub-screen and fades in.
 * Each frame, Update and OnGUI pass control to the sub-screen picked by the static ACTIVE_STATE.
 * Leaving asks for confirmation, puts the saved guest details back and fades out. Once the
 * fade-out ends, the bundle is unloaded and the named scene is loaded.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class guest2join_controller : MonoBehaviour
{
    public virtual void Start () {
        // Objects named "GameInfo", "SFX" and "Network" must already exist in the scene, or these
        // lookups throw.
        gi	= (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        abm	= (assetbundle_manager) GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
        sfx = (play_sound) 		GameObject.Find("SFX").GetComponent(typeof(play_sound));
        net   = (NetAdaptor)           GameObject.Find("Network").GetComponent(typeof(NetAdaptor));

        gi.lastLevelName = Application.loadedLevelName;
        gameObject.AddComponent(typeof(FacebookEventListener));
        gameObject.AddComponent(typeof(FacebookManager));
        gameObject.AddComponent(typeof(TelviLin_Event));
        gameObject.AddComponent(typeof(FacebookUIManager));
        gameObject.AddComponent(typeof(IAP));

        // These sub-screens are not driven until LoadResMain has given each of them the bundle and
        // set isLoaded.
        scAccount	= (guest2join_account)  gameObject.AddComponent(typeof(guest2join_account));
        scJoin	    = (guest2join_join)     gameObject.AddComponent(typeof(guest2join_join));
        scFacebook	= (guest2join_facebook) gameObject.AddComponent(typeof(guest2join_facebook));
        scNew		= (guest2join_circle_new)    gameObject.AddComponent(typeof(guest2join_circle_new));
        scInfo	    = (guest2join_info)     gameObject.AddComponent(typeof(guest2join_info));
        // The fader is looked up, not added, so it must already be on this object.
        scFader     = (fader)               GetComponent(typeof(fader));

        // Kept so that OnClickedExit can restore the guest if the user backs out after the
        // sub-screens have changed curUser.
        guestEmail = gi.curUser.email;
        guestPasswd = gi.curUser.passwd;
        guestNick = gi.curUser.name;

        SendMessage ("LoadResMain");
    }

    public virtual IEnumerator LoadResMain() {
        string path = gi.GetAssetBundlePath() + "ui_login.ab";
        // Waits for the asset bundle manager to finish loading before the bundle object is read.
        yield return abm.StartCoroutine(abm.LoadAsset(path));
        abObj = abm.GetAssetObj(path);

        scAccount.LoadRes(abObj);
        scJoin.LoadRes(abObj);
        scFacebook.LoadRes(abObj);
        scNew.LoadRes(abObj);
        scInfo.LoadRes(abObj);
        
        btBack			= (Texture2D)Resources.Load("gui/Btn_Close_no", typeof(Texture2D));
        btBackPr		= (Texture2D)Resources.Load("gui/Btn_Close_pr", typeof(Texture2D));
        btBackEff		= (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
        
        // The square close button's side is 8% of the screen height, and it sits 2% of the height
        // from the top and right edges. For example, at 1280x720: x = 1280 - 72 = 1208, y = 14.4,
        // and the side is 57.6.
        rcBack		= new Rect( gi.width - gi.height * 0.1f, 
								gi.height * 0.02f,
								gi.height * 0.08f,
								gi.height * 0.08f);

        // SetState also records the previous value of the static ACTIVE_STATE, which may still
        // hold a value from an earlier visit to this scene.
        SetState(ACTIVE_LOGIN_ACCOUNT);
        // Set last, so that Update and OnGUI never use sub-screens or textures that are not ready.
        isLoaded = true;
        SendMessage("StartFadeIn", "Start");
    }

    public virtual void UnloadResources() {
        // The check makes a second call do nothing, because abObj is cleared.
        if(abObj){
            abm.UnloadAsset(abObj);
            abObj = null;
            abm = null;
        }		
    }
    
    public virtual void SetCircleDomRetCode(string str){
        // int.Parse throws on text that is not a number, and then the flag below stays unset.
        circleRetcode = int.Parse(str);
        isCircleRecv = true;
    }

    public virtual void SetCircleDomProvision(ArrayList array){
        ProvisionValue = array;
        isCircleRecv = true;
    }

    public virtual void SetCircleDomNickName(string str) {
        // Unlike the two setters above, this one does not set isCircleRecv.
        circleNickname = str;
    }

    /// <summary>
    /// Only one level of history is kept, so two calls in a row lose the older state.
    /// </summary>
    public virtual void SetState(int state) {
        ACTIVE_BEFORE_STATE = ACTIVE_STATE;
        ACTIVE_STATE = state;
    }

    public virtual void GetBeforeState() {
        // ACTIVE_BEFORE_STATE is left as it is, so calling this twice gives the same state both
        // times.
        ACTIVE_STATE = ACTIVE_BEFORE_STATE;
    }

    public virtual void OnFadeInComplete(string fn) {}
    public virtual void OnFadeOutComplete(string fn) {
        SendMessage("UnloadResources");
        // For a name not listed here, the bundle is still unloaded but no scene is loaded.
        switch(fn){
			case "main"	    : Application.LoadLevel("main");	break;        
			case "login"	: Application.LoadLevel("login");	break;    
            case "creative" : Application.LoadLevel("creative");break;
            case "story"    : Application.LoadLevel("story");   break;
        }
    }

    public virtual IEnumerator OnClickedExit() {
        gi.thisObj.SendMessage("ShowDlgChoice",gi.GetText(gi.TXT_ASK_CANCEL_REAL_JOIN));
        while(!gi.isInputAvail) yield return null;
        // Only choice 1 leaves the screen. Any other answer keeps the current state.
        if(gi.dlgChoiceNum == 1){             
            // Ends the Facebook sign-in and its retry after a cancel, which would change curUser again,
            // and closes the retry's "cancelled" notice if one came during the question.
            scAccount.StopAllCoroutines();
            scFacebook.StopAllCoroutines();
            gi.dlgNotify.HideDlgNotify();
            // The guest details are written after LoadGameInfo, so curUser ends up with the saved
            // guest values.
            gi.LoadGameInfo();
            gi.curUser.email = guestEmail;
            gi.curUser.passwd = guestPasswd;
            gi.curUser.name = guestNick;
            gi.curUser.idType = game_info.ID_TYPE_GUEST;
            SendMessage("StartFadeOut","main");
        }
    }

    public virtual void Update () {
        if(!isLoaded)return;
        // Escape or a click on the close button is checked only while gi accepts input. Returning
        // here skips sub-screen dispatch for this frame.
        if(gi.isInputAvail) {
            if(Input.GetKeyDown(KeyCode.Escape) ||
               (Input.GetMouseButtonDown(0) && rcBack.Contains(gi.GetMousePos()))){
                sfx.Play(play_sound.SFX_BUTTON_03);
                effStartTime = Time.time;
                SendMessage("OnClickedExit");
                return;
            }
        }

        int state = ACTIVE_STATE;
        if(state == ACTIVE_LOGIN_ACCOUNT){
                // A new UpdateSub coroutine is started every frame for as long as this state
                // holds.
                scAccount.StartCoroutine(scAccount.UpdateSub());
                // The Facebook sub-screen runs alongside the account screen only when Facebook is
                // enabled and the current user is a Facebook user.
                if(gi.isFacebook && gi.curUser.idType == game_info.ID_TYPE_FACEBOOK) scFacebook.StartCoroutine(scFacebook.UpdateSub());
        }
        else if(state == ACTIVE_LOGIN_NEW)      scNew.StartCoroutine(scNew.UpdateSub());
        else if(state == ACTIVE_LOGIN_JOIN)     scJoin.StartCoroutine(scJoin.UpdateSub());
    }

    public virtual void OnGUI () {
        if(!isLoaded)return;
        gi.SetGUIMatrix();
        int state = ACTIVE_STATE;
        if(state == ACTIVE_LOGIN_ACCOUNT){
                if(gi.isFacebook && gi.curUser.idType == game_info.ID_TYPE_FACEBOOK) {
                    scAccount.DrawGUI();
                    scFacebook.DrawGUI();
                } else  scAccount.DrawGUI();
        }
        else if(state == ACTIVE_LOGIN_NEW)      scNew.DrawGUI();
        else if(state == ACTIVE_LOGIN_JOIN)     scJoin.DrawGUI();

        // An effStartTime of -1 means no press effect is running. Mathf.Lerp clamps its t, so
        // ratio reaches 2.0 after 1/8 s. The pressed texture therefore shows for about 0.125 s
        // before the normal one returns.
        if(effStartTime >= 0){
            GUI.DrawTexture(rcBack,btBackPr);
            float alpha     = Mathf.Lerp(1.0f, 0, (Time.time - effStartTime) * 8);
            float ratio     = Mathf.Lerp(1.0f, 2.0f, (Time.time - effStartTime) * 8);
            if(ratio == 2.0f) effStartTime = -1;
        }
        else{
            GUI.DrawTexture(rcBack,btBack);
        }

        // Drawn after the sub-screens, so the fade and gi's own GUI appear on top.
        scFader.DrawGUI();
        gi.DrawGUI();
    }

    public virtual void Main () {}

	private game_info 		gi;
	private play_sound 		sfx;
    private assetbundle_manager abm = null;
    private NetAdaptor		net;
    private AssetBundle	    abObj = null;
    private guest2join_account  scAccount;
    private guest2join_join     scJoin;
    private guest2join_facebook scFacebook;
    private guest2join_circle_new    scNew;
    private guest2join_info     scInfo;
    private fader               scFader;
    private IAP                 scIap;

    private bool                isLoaded = false;

    private Texture2D btBack;
    private Texture2D btBackPr;
    private Texture2D btBackEff;
    private Rect rcBack;
    private float effStartTime = -1;

	/// <summary>
	/// These statics are shared by every instance and keep their values across scene loads.
	/// </summary>
	public static int   ACTIVE_BEFORE_STATE = 0;
	public static int   ACTIVE_STATE        = 0;
		public static int   ACTIVE_LOGIN_NONE		= -1;
		public static int   ACTIVE_LOGIN_ACCOUNT	= 0;
		public static int   ACTIVE_LOGIN_JOIN		= 1;
		public static int   ACTIVE_LOGIN_NEW		= 2;
		public static int   ACTIVE_LOGIN_INFO		= 3;
        public static int   ACTIVE_LOGIN_FACEBOOK   = 5;

    public int circleRetcode = -1;
    public ArrayList ProvisionValue = new ArrayList();
    public string circleNickname;
    public static int CIRCLE_STATE = 0;
        public static int CIRCLE_STATE_LOGIN      = 1;
        public static int CIRCLE_STATE_REGISTER   = 2;
        public static int CIRCLE_STATE_PROVISION  = 3;
        public static int CIRCLE_STATE_PW  = 4;

    public bool isCircleRecv     = false;
    public bool isFacebookRecv   = false;

    /// <summary>
    /// These stay empty until Start copies the current user's details into them.
    /// </summary>
    public string guestEmail = string.Empty;
    public string guestPasswd = string.Empty;
    public string guestNick = string.Empty;
}
