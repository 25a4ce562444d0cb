/*
 * Runs the login scene. Start collects shared components from the named GameInfo, SFX and Network
 * objects and the sibling login screens, then LoadResMain loads one asset bundle, hands it to each
 * screen and switches to the intro state. Each frame, Update and OnGUI send input and drawing to
 * whichever screen matches the static ACTIVE_STATE, and Escape or the close button opens a quit
 * dialog. The circle and push-registration callbacks store their results and raise isCircleRecv.
 * When a fade-out finishes, the bundle is unloaded and the scene named by the fade argument is
 * loaded.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class login_controller : MonoBehaviour 
{
	private game_info gi;
	private play_sound sfx;
	private assetbundle_manager abm;
	private NetAdaptor net;
	private AssetBundle abObj;
	private login_account scAccount;
	private login_join scJoin;
	private login_facebook scFacebook;
	private login_circle_new scNew;
	private login_info scInfo;
	private login_intro scIntro;
	private dialog_country scDlgCountry;
	private fader scFader;
	private IAP scIap;
	private c2dm scC2dm;
	private bool isLoaded;
	private Texture2D btBack;
	private Texture2D btBackPr;
	private Texture2D btBackEff;
	private Rect rcBack;
	/// <summary>
	/// Starts at -1 and is set to Time.time when Escape or the close button fires.
	/// </summary>
	private float effStartTime = -1;

	/// <summary>
	/// These fields are static, so every instance shares them. ACTIVE_LOGIN_ACCOUNT is never
	/// assigned, so it keeps the default 0. The screen codes and the CIRCLE_STATE codes overlap,
	/// with 1 meaning both JOIN and LOGIN, so they must not be mixed.
	/// </summary>
	public static int ACTIVE_BEFORE_STATE;
	public static int ACTIVE_STATE;
	public static int ACTIVE_LOGIN_ACCOUNT;
	public static int ACTIVE_LOGIN_NONE = -1;
	public static int ACTIVE_LOGIN_JOIN = 1;
	public static int ACTIVE_LOGIN_NEW = 2;
	public static int ACTIVE_LOGIN_INFO = 3;
	public static int CIRCLE_STATE_PW = 4;
	public static int ACTIVE_LOGIN_FACEBOOK = 5;
	public static int ACTIVE_LOGIN_INTRO = 6;
	public static int CIRCLE_STATE_LOGIN = 1;
	public static int CIRCLE_STATE_REGISTER = 2;
	public static int CIRCLE_STATE_PROVISION = 3;

	public int circleRetcode = -1;
	public ArrayList ProvisionValue = new ArrayList();
	public string circleNickname;
	public static int CIRCLE_STATE;
	public bool isCircleRecv;
	public bool isFacebookRecv;
	private int c2dmLoop;

	#region mono

	public virtual void Start()
	{
		scC2dm = (c2dm) gameObject.AddComponent(typeof(c2dm));
		
		gi = (game_info) GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager) GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		sfx = (play_sound) GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net = (NetAdaptor) GameObject.Find("Network").GetComponent(typeof(NetAdaptor));

		gi.lastLevelName = Application.loadedLevelName ; 

		scAccount = (login_account) GetComponent(typeof(login_account));
		scJoin = (login_join) GetComponent(typeof(login_join));
		scFacebook = (login_facebook) GetComponent(typeof(login_facebook));
		scNew = (login_circle_new) GetComponent(typeof(login_circle_new));
		scInfo = (login_info) GetComponent(typeof(login_info));
		scFader = (fader) GetComponent(typeof(fader));
		scIntro = (login_intro) GetComponent(typeof(login_intro));
        scDlgCountry = (dialog_country)gameObject.AddComponent(typeof(dialog_country));

		// Runs only after every reference above is set, because LoadResMain uses gi, abm and all
		// the screen components.
		SendMessage("LoadResMain");
	}

	public virtual IEnumerator LoadResMain()
	{
		var path = gi.GetAssetBundlePath() + "ui_login.ab";

		Debug.Log ("i.GetAssetBundlePath() = " + gi.GetAssetBundlePath ());
		// Waits for the bundle to finish loading before GetAssetObj fetches it.
		yield return abm.StartCoroutine(abm.LoadAsset( path ));
		abObj = abm.GetAssetObj(path);

		scAccount.LoadRes( abObj );
		scJoin.LoadRes( abObj );
		scFacebook.LoadRes( abObj );
		scNew.LoadRes( abObj );
		scInfo.LoadRes( abObj );
		scIntro.LoadRes( abObj );
		scDlgCountry.LoadRes();

		btBack = (Texture2D) Resources.Load("gui/Btn_Close_no",typeof(Texture2D));
		btBackPr = (Texture2D) Resources.Load("gui/Btn_Close_pr",typeof(Texture2D));
		btBackEff = (Texture2D) Resources.Load("gui/button_effect",typeof(Texture2D));
		// Makes a square in the top-right corner. For example, at 1280x720 it is x=1208, y=14.4
		// with a side of 57.6.
		rcBack = new Rect(gi.width-gi.height*0.1f,gi.height*0.02f, gi.height*0.08f, gi.height*0.08f);

		// Sets the state before isLoaded becomes true, so Update and OnGUI never run with the old
		// state.
		SetState(ACTIVE_LOGIN_INTRO);

		isLoaded = true;

		SendMessage("StartFadeIn", "Start");
	}

	public virtual void UnloadResources()
	{
		// Also nulls abm, so a second call does nothing.
		if(abObj)
		{
			abm.UnloadAsset(abObj);
			abObj = null;
			abm = null;
		}
	}

	public virtual void SetCircleDomRetCode(string str)
	{
		// int.Parse throws if the reply is not numeric, and then isCircleRecv stays false.
		circleRetcode = int.Parse(str);
		isCircleRecv = true;
	}

	public virtual void SetCircleDomProvision(ArrayList array)
	{
		ProvisionValue = array;
		isCircleRecv = true;
	}

	public virtual void SetCircleDomNickName(string str)
	{
		circleNickname = str;
	}

	/// <summary>
	/// Keeps a history of one step only. GetBeforeState does not update ACTIVE_BEFORE_STATE, so
	/// calling it twice returns to the same state both times.
	/// </summary>
	public virtual void SetState(int state)
	{
		ACTIVE_BEFORE_STATE = ACTIVE_STATE;
		ACTIVE_STATE = state;
	}

	public virtual void GetBeforeState()
	{
		ACTIVE_STATE = ACTIVE_BEFORE_STATE;
	}

	public virtual void OnFadeInComplete(string fn)
	{
		Debug.Log("OnFadeInComplete");
	}

	public virtual void OnFadeOutComplete(string fn)
	{
		SendMessage("UnloadResources");
		
		// Resources are already unloaded, so any other name leaves the scene without its bundle.
		if(fn == "main")
			Application.LoadLevel("main");
		else if(fn == "login")
			Application.LoadLevel("login");
		else if(fn == "creative")
			Application.LoadLevel("creative");
		else if(fn == "story")
			Application.LoadLevel("story");
	}

	public virtual IEnumerator OnClickedExit()
	{
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_QUIT));
		
		// Waits until the choice dialog gives input back before reading the answer.
		while(!gi.isInputAvail)
			yield return null;
		
		//Yes
		if(gi.dlgChoiceNum == 1)
		{
			// The logout coroutine is started, but Application.Quit is called straight away
			// without waiting for it.
			if( gi.isOnline ) net.StartCoroutine(net.LogoutUser());
			Application.Quit();
		}
	}

	public virtual void OnC2DMResult(string fn)
	{
		var nRetCode = int.Parse(fn);
		// Any nonzero code resends the registration. The counter goes 1, 2, 3, and on the fourth
		// failure it resets to 0 and isCircleRecv is raised anyway.
		if( nRetCode == 0 )
		{
			isCircleRecv = true;
		}
		else
		{
			if(c2dmLoop < 3)
			{
				++c2dmLoop;
				SendMessage("OnC2dmAddNick", gi.curUser.name);
			}
			else
			{
				c2dmLoop = 0;
				isCircleRecv = true;
			}
		}
	}

	public virtual void OnC2dmAddNick( string nickname ) {
		scC2dm.sendRegistC2DM( nickname );
	}

	public virtual void Update()
	{
		if(isLoaded==false)
			return;
		if(gi.isInputAvail==true)
		{
			// The return skips this frame's screen update after the exit request.
			if(Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonDown(0) && rcBack.Contains(gi.GetMousePos())) )
			{
				sfx.Play(play_sound.SFX_BUTTON_03);
				effStartTime = Time.time;

				SendMessage("OnClickedExit");
				return;
			}
		}
		
		if( ACTIVE_STATE == ACTIVE_LOGIN_INTRO )
		{
			scIntro.UpdateSub();
		}
		else if( ACTIVE_STATE == ACTIVE_LOGIN_ACCOUNT )
		{
			scAccount.StartCoroutine(scAccount.UpdateSub());

			// When the user is logged in through Facebook with idType 2, the Facebook screen also
			// updates on top of the account screen.
			if( gi.isFacebook && gi.curUser.idType == 2  )
				scFacebook.StartCoroutine(scFacebook.UpdateSub());
		}
		else if( ACTIVE_STATE == ACTIVE_LOGIN_NEW )
		{
			scNew.StartCoroutine(scNew.UpdateSub());
		}
		else if( ACTIVE_STATE == ACTIVE_LOGIN_JOIN )
		{
			scJoin.StartCoroutine(scJoin.UpdateSub());
		}
	}
	
	public virtual void OnGUI()
	{		
		if(isLoaded==false)
			return;
		
		// The GUI matrix is set before any drawing, so all screens share the same scaling.
		gi.SetGUIMatrix();

		if( ACTIVE_STATE == ACTIVE_LOGIN_INTRO )
		{
			scIntro.DrawGUI();
		}
		else if( ACTIVE_STATE == ACTIVE_LOGIN_ACCOUNT )
		{
			if( gi.isFacebook && gi.curUser.idType == 2 )
			{
				scAccount.DrawGUI();
				scFacebook.DrawGUI();
			}
			else
				scAccount.DrawGUI();
		}
		else if( ACTIVE_STATE == ACTIVE_LOGIN_NEW )
		{
			scNew.DrawGUI();
		}
		else if( ACTIVE_STATE == ACTIVE_LOGIN_JOIN )
		{
			scJoin.DrawGUI();
		}

		// These are drawn after the active screen, so the fader, the country dialog and gi's
		// overlays appear above it.
		scFader.DrawGUI();
        scDlgCountry.DrawGUI();
		
		gi.DrawGUI();
	}
	
	public virtual void Main()
	{
	}
	#endregion
}
