/*
 * Runs the intro screen before login: it loads the intro textures and text style, starts the
 * opening music, and then picks an automatic login path from the stored user's account type. Most
 * steps are chained through SendMessage, so each named method must exist on a component of this
 * GameObject. LoadRes leads to LoadStage and then OnIntroStart, and the first UpdateSub after that
 * starts CheckLoginProcess. The login coroutines read results from net.param and net.errCode and
 * dialog answers from game_info. They end by showing login_controller's account state or by
 * loading the "main" or "creative" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class login_intro : MonoBehaviour
{
	private string debugMsg = string.Empty;
	private bool isWaiting			;
	/// <summary>
	/// Account type codes that AutoLogin compares with gi.curUser.idType; the same value is later
	/// cast to byte for CheckUserID.
	/// </summary>
	public static int TYPE_CIRCLEDOM =1;
	public static int TYPE_FACEBOOK		=2;
	public  static int TYPE_GOOGLE	= 3;
	private  NetAdaptor net;
	
	private  game_info	gi;
	private play_sound 	sfx;
	private  play_bgm	bgm;
	private login_controller con;
	
	//====================
	//	Resources
	//====================
	Texture2D[]		btBG;
	Texture2D		btIntro;
	Texture2D		gradeAll;
	Rect			rcBG;
	Rect			rcIntro;
	Rect			rcMove;
	Rect			rcGrade;
	
	bool			isShow;
	/// <summary>
	/// While true, UpdateSub returns at once. The login paths set it before handing over to account
	/// login, and it is cleared after a successful login or when the store page is opened.
	/// </summary>
	bool isKeyBlock;
	bool isShowStage;
	GUIStyle nameSt;

	public float a;
	float		scale;
	
	float		startTime;
	float		effectStartTime;
	float		whiteStartTime;
	
	
	bool		isBack;
	bool		isBackGray;
	bool		isClear;
	bool		isClearEff;
	
	
	//====================
	//	Intro	
	//====================
	bool isLogin;
	float imgResize;
	bool isMove;
	float MoveTime;

	/// <summary>
	/// Makes the first running UpdateSub start CheckLoginProcess once only.
	/// </summary>
	bool isCheckLogin;

	bool isEffect;
	bool isShowGrade;

	public void Start() {
		// gi must be set here before LoadRes runs, because LoadRes reads scale and screen size
		// from it.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		if (gi.IsCircleDom()) {
		}
	}
	
	
	public IEnumerator CheckLoginProcess()
	{
		Debug.Log("CheckLoginProcess");
		yield return StartCoroutine(AutoLogin());
	}
	
	public void LoadRes(AssetBundle ab) {
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		font_list font_list = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		if (gi.IsCircleDom()) {

		}
		con = (login_controller) GetComponent(typeof(login_controller));

		scale = gi.GetScale();		
		nameSt = new GUIStyle();
        nameSt.wordWrap = true;
        nameSt.alignment = TextAnchor.MiddleCenter;
        nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
        // Screens 690 pixels high or more get font16; shorter ones get font12.
        nameSt.font = (gi.height >= 690) ? font_list.font16 : font_list.font12;//Galaxy S4 mini : 540

		btIntro	= (Texture2D)	ab.Load("Homerun_superstar", typeof(Texture2D));
		gradeAll	= (Texture2D)	ab.Load("grade_all", typeof(Texture2D));
		

		btBG	=	new Texture2D[2];
		btBG[0]	= 	(Texture2D)Resources.Load	(  "gui/white", typeof(Texture2D));
		btBG[1]	= 	(Texture2D)Resources.Load	(  "gui/gray", typeof(Texture2D));
		rcBG	=	new Rect(0, 0, gi.width, gi.height);
		rcIntro	 = new Rect(0, 0, btIntro.width  * scale, btIntro.height * scale);
		rcMove	 = new Rect(0, 0, btIntro.width  * scale, btIntro.height * scale);
		// Sits at the top right with a margin of 10% of the image size. For example, a
		// 100-pixel-wide image at scale 1 on a 1280-wide screen gives x = 1280 - 110 = 1170.
		rcGrade =  new Rect(gi.width - (gradeAll.width * scale * 1.1f), (gradeAll.height * scale * 0.1f), gradeAll.width * scale, gradeAll.height * scale);

		isClear		=	false;
		isClearEff	=	false;
		
		// LoadStage starts the music and then sends OnIntroStart.
		SendMessage("LoadStage");
	}
	
	public void LoadStage() {
		bgm.PlayBGM("openning");
		SendMessage("OnIntroStart");
	}
	
	public void ShowStage() {
		// UpdateSub sends ShowStage on every call, so this guard keeps the move to y = 1000 and
		// the skybox change to a single run.
		if(isShowGrade)return;
		isShowGrade = true;
		int stageZ = 1000;
		Vector3 pos = transform.position;
		pos.y = stageZ;
		transform.position = pos;

		RenderSettings.skybox = gi.curStageSky;
	}

	public void HideStage() {
		RenderSettings.skybox = null;
		gi.ReleaseStage();
	}
	
	public void OnIntroStart() {
		isMove = false;
		isLogin = false;
		// Zero point for the 2.6 s effect delay measured in UpdateSub.
		startTime	= Time.time;
		isShow	=	true;
	}
	
	
	public void LateUpdate () {
	}
	
	public IEnumerator  AutoLogin() {
		// Outside CircleDom builds, or in the editor, there is no automatic login. After 1.2 s the
		// account login state is shown with keys blocked.
		if (gi.IsCircleDom() == false || Application.isEditor) {
			yield return new WaitForSeconds(1.2f);
			
			isKeyBlock = true;
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			yield break;
		}
		
		if (gi.curUser.idType == login_intro.TYPE_CIRCLEDOM)		 {
			SendMessage("IntroCircleLoginCheck");
		} 
		else if  (gi.curUser.idType == login_intro.TYPE_FACEBOOK) {
			Debug.Log("  gi.isFacebook =" + gi.isFacebook + "< gi.curUser.email ="+ gi.curUser.email);
			// && binds tighter than ||, so this passes when isFacebook is true or when both email
			// and password are non-empty.
			if (gi.isFacebook == true ||gi.curUser.email != string.Empty && gi.curUser.passwd != string.Empty) {
				SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
				SendMessage("AutoLoginFacebook");
			} else {
			isKeyBlock = true;
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			}
		} 
		else if (gi.curUser.idType == login_intro.TYPE_GOOGLE) {	
			yield return new WaitForSeconds(1.2f);
			
			isKeyBlock = true;
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
		}
		else {	
			yield return new WaitForSeconds(1.2f);
			
			isKeyBlock = true;
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
		}
	}

	public void IntroCircleLoginCheck() {
		SendMessage("SetCircleState", login_controller.CIRCLE_STATE_LOGIN);
		// Reads con.circleRetcode right after SetCircleState; a value of 0 moves on to the
		// register check.
		if (con.circleRetcode == 0) {
			SendMessage("OnIntroRegisterCheck");
		} else {
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
		}
	}
	
	public IEnumerator  OnIntroRegisterCheck()	{
		Debug.Log("gi.curUser.idType =" + gi.curUser.idType+",  gi.curUser.email = "+ gi.curUser.email);
		// The result comes back in net.param, where nonzero means the ID exists, and in
		// net.errCode. The checked cast throws OverflowException if idType is above 255.
		yield return net.StartCoroutine( net.CheckUserID(checked((byte)gi.curUser.idType), gi.curUser.email) );

		int isExistID	=	net.param;
		if (net.errCode != 0)		{
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			yield break;
		}
			
		if(isExistID != 0)	{
			SendMessage("IntroJoinCheckMove");
		}else{	
		isKeyBlock = true;
		SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
		}
		yield break;
	}

	public IEnumerator  IntroJoinCheckMove()	{
		Debug.Log(" gi.curUser.idType=[" + gi.curUser.idType + "], gi.curUser.email =[" + gi.curUser.email + "]");
		yield return net.StartCoroutine( net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd) );
		
		if(net.errCode != 0)		{
			// These two codes bring up a choice dialog. Choice 1 opens the store URL and ends with
			// keys unblocked; any other choice falls through to the offline question.
			if (net.errCode == 130220101 || net.errCode == 130121001) {
				gi.dlgNotify.HideDlgNotify();
				
				gi.dlgChoice.ShowDlgChoice("NOTICE", gi.GetText(gi.TXT_NOTICE_NEW_CLIENT));
				while (!gi.isInputAvail) yield return null;
				if(gi.dlgChoiceNum == 1) {
					Application.OpenURL(gi.GetStoreURL());
					isKeyBlock = false;
					yield break;
				}
			}			
			else {					
					Debug.Log("==OnRegisterCheck== net.errCode    ====" +net.errCode);
					
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText(checked((uint)net.errCode)) );

					while (!gi.isInputAvail) yield return null;
			}
				
			gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_DO_YOU_PLAY_OFFLINE));
			while (!gi.isInputAvail) yield return null;
			// Choice 1 loads "main" for offline play. The lines after it still run, so the account
			// state is set in either case.
			if(gi.dlgChoiceNum == 1) Application.LoadLevel("main");
			isKeyBlock = true;
			SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
		}else{
				// Items are loaded and game info saved only when a character slot is filled. The
				// same check then picks "main" over "creative".
				if(gi.IsExistCharOnSlots())		{
					Debug.Log("==111=====");
				yield return net.StartCoroutine( net.LoadItemList() );
					
					
										Debug.Log("==2222=====");
				gi.SaveGameInfo();
									Debug.Log("==3333=====");
				}

				isKeyBlock = false;

				SendMessage("OutJoinSlideLeft");
				
				if(gi.IsExistCharOnSlots())
					{
					SendMessage("UnloadResources");
					Application.LoadLevel("main");
					}
				else
					Application.LoadLevel("creative");
		}
	}
	
	public void UpdateSub () {
		// Nothing happens until OnIntroStart sets isShow, or while keys are blocked.
		if(isShow == false || isKeyBlock == true) return;
	
		float	time	=	Time.time - startTime;
		
		if(gi && gi.dlgNotify.IsShow()) gi.dlgNotify.HideDlgNotify();

		
		// Clearing isClear on each call makes BackGround draw the plain white texture.
		isClear	=	false;
		
		if(isCheckLogin == false) {
			isCheckLogin = true;
			SendMessage("CheckLoginProcess");
		}
		
		if(time >= 2.6f && isEffect == false) {
			isEffect = true;
			effectStartTime = Time.time;
		}
		PlayEffect(true);
		SendMessage("ShowStage");	
	}
	
	public void DrawGUI() {
	}

	public void BackGround()	{
		if(isClear == false)	{
			GUI.DrawTexture(	new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG[0] );
		}
		else	{
			
			// The fade runs from 0.5 to 0 over 0.5 s after effectStartTime; at 0.25 s alpha is
			// 0.25. Alpha is then reset to 1 so that later GUI drawing is opaque.
			float	alpha	=	Mathf.Lerp(0.5f, 0.0f, (Time.time - effectStartTime) * 2);
			
			Color nowColor = GUI.color;
			nowColor.a = alpha;
			GUI.color = nowColor;
			
			GUI.DrawTexture(	new Rect(rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG[0] );
		
			alpha	=	1.0f;
			nowColor = GUI.color;
			nowColor.a = alpha;
			GUI.color = nowColor;			
		}
	}
	
	public void PlayEffect(bool	boo) {
		isBack	=	boo;
	}
	
	public void BackEffGray(bool boo) {
		isBackGray	=	boo;	
	}
	
	public void ReSize(float size) {
		// size is in thousandths: ReSize(1000) gives 1 and ReSize(500) gives 0.5.
		float	a	=	size * 0.001f;
		imgResize = a * 1f;
	}
	
	public void RectIntro(float x, float y)
	{
				
		rcIntro.x	=	x;
		rcIntro.y	=	y;
		
		// rcMove follows rcIntro's position, scaled by imgResize. Until ReSize is called,
		// imgResize is 0 and the size is zero.
		rcMove.width	=	rcIntro.width	*	imgResize;
		rcMove.height	=	rcIntro.height	*	imgResize;
		rcMove.x		=	rcIntro.x;
		rcMove.y		=	rcIntro.y;

	}
		

	public void Main () {}
}
