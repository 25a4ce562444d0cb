/*
 * Runs the login scene. Start gathers shared components from scene objects, adds the intro
 * component and sends LoadResMain, which loads the login asset bundle and the exit-button
 * textures, switches to the intro state, sets isLoaded and starts the fade-in. Update and OnGUI do
 * nothing until isLoaded is set; in the intro state they hand work to the intro component. Escape,
 * or a click inside the exit rectangle while input is available, opens a quit confirmation. When a
 * fade-out completes, resources are unloaded and a scene is loaded by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class web_login_controller : MonoBehaviour
{
	//startup
	private game_info gi;
	private play_sound sfx;
	private assetbundle_manager abm;

	// network
	private NetAdaptor net;

	// assetbundle loader
	private AssetBundle abObj;

	// scripts
	private web_login_intro scIntro;

	// fader
	private fader scFader;

	private bool isLoaded = false;

	// 로그인 모드
	public static int ACTIVE_BEFORE_STATE;
	/// <summary>
	/// These are static, so they are shared by every instance and keep their values when the scene
	/// reloads; both start at 0 until SetState is called.
	/// </summary>
	public static int ACTIVE_STATE;
	public static int ACTIVE_LOGIN_NONE = -1;
	public static int ACTIVE_LOGIN_JOIN = 1;
	public static int ACTIVE_LOGIN_NEW = 2;
	public static int ACTIVE_LOGIN_INFO = 3;
	public static int ACTIVE_LOGIN_ACCOUNT;
	public static int ACTIVE_LOGIN_FACEBOOK = 5;
	public static int ACTIVE_LOGIN_INTRO = 6;

	// 계정서버 로그인 관련
	public int circleRetcode = -1;
	public static int CIRCLE_STATE;
	public static int CIRCLE_STATE_LOGIN = 1;
	public static int CIRCLE_STATE_REGISTER = 2;
	public static int CIRCLE_STATE_PROVISION = 3;
	public static int CIRCLE_STATE_PW = 4;
	public System.Collections.ArrayList ProvisionValue = new System.Collections.ArrayList();
	public string circleNickname;
	public bool isCircleRecv; // 웹에 로그인 요청을 마침 || 저장했던 웹 정보 적용 완료.
	public bool isFacebookRecv; // 저장했던 웹 정보 적용 완료.

	// 네트워크 초기화가 끝났을 때.
	public void Start()
	{
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		gi.lastLevelName = Application.loadedLevelName;
		scFader = (fader)GetComponent(typeof(fader));

		// 인트로 론칭
		scIntro = (web_login_intro)gameObject.AddComponent(typeof(web_login_intro));
		// scIntro must exist before LoadResMain runs, because the loaded bundle is handed to
		// scIntro.LoadRes.
		SendMessage("LoadResMain");
	}

	// 에셋번들 로드
	public IEnumerator LoadResMain()
	{
		// 에셋번들 로드
		var path = gi.GetAssetBundlePath() + "ui_login.ab";
		// Waiting here means GetAssetObj runs only after abm has finished loading the bundle.
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abObj = abm.GetAssetObj(path);
		scIntro.LoadRes(abObj);

		// 로딩 작업이 끝났음.
		btBack = (Texture2D)Resources.Load("gui/Btn_Close_no", typeof(Texture2D));
		btBackPr = (Texture2D)Resources.Load("gui/Btn_Close_pr", typeof(Texture2D));
		btBackEff = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
		// This is a square of 8% of the screen height at the top-right corner; with width 1280 and
		// height 720 it is x 1208, y 14.4, size 57.6.
		rcBack = new Rect(gi.width - gi.height * 0.1f, gi.height * 0.02f, gi.height * 0.08f, gi.height * 0.08f);
		SetState(ACTIVE_LOGIN_INTRO);
		// This is set last, so Update and OnGUI never use the bundle or textures before they are
		// assigned.
		isLoaded = true;
		SendMessage("StartFadeIn", "Start");
	}

	// 게임오브젝트 삭제 직전에 호출됨.
	public void UnloadResources()
	{
		// abObj is set to null after unloading, so a second call does nothing.
		if (abObj)
		{
			abm.UnloadAsset(abObj);
			abObj = null;
			abm = null;
		}
	}

	// 상태 변경
	public void SetState(int state)
	{
		// Only one earlier state is kept, and GetBeforeState restores it without changing
		// ACTIVE_BEFORE_STATE.
		ACTIVE_BEFORE_STATE = ACTIVE_STATE;
		ACTIVE_STATE = state;
	}

	// 상태 변경
	public void GetBeforeState()
	{
		ACTIVE_STATE = ACTIVE_BEFORE_STATE;
	}

	public void OnFadeInComplete(string fn)
	{
		Debug.Log("OnFadeInComplete");
	}

	// 서킷이 완전히 사라지고 나면 딱맞춰 로드함.
	public void OnFadeOutComplete(string fn)
	{
		// Resources are unloaded even when fn matches no scene name; in that case no scene is
		// loaded.
		SendMessage("UnloadResources");
		if (fn == "main")
			Application.LoadLevel("main");
		else if (fn == "login")
			Application.LoadLevel("login");
		else if (fn == "creative")
			Application.LoadLevel("creative");
		else if (fn == "story")
			Application.LoadLevel("story");
	}

	// 종료버튼
	public IEnumerator OnClickedExit()
	{
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_QUIT));
		// Waits for the choice dialog to close; dlgChoiceNum 1 confirms the quit.
		while (!gi.isInputAvail)
			yield return null;

		// 종료
		if (gi.dlgChoiceNum == 1)
		{
			if (gi.isOnline)
				net.StartCoroutine(net.LogoutUser());
			Application.Quit();
		}
	}

	// 갱신
	public void Update()
	{
		if (!isLoaded)
			return;

		// 내부콜 처리
		if (gi.isInputAvail)
			if (Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonDown(0) && rcBack.Contains(gi.GetMousePos())))
			{
				sfx.Play(play_sound.SFX_BUTTON_03);
				// A non-negative effStartTime makes OnGUI draw the pressed button.
				effStartTime = Time.time;
				SendMessage("OnClickedExit");
				return;
			}

		if (ACTIVE_STATE == ACTIVE_LOGIN_INTRO)
			scIntro.UpdateSub();
	}

	// _GUI
	private Texture2D btBack, btBackPr, btBackEff;
	private Rect rcBack;
	private float effStartTime = -1;
	public void OnGUI()
	{
		if (!isLoaded)
			return;

		gi.SetGUIMatrix();

		if (ACTIVE_STATE == ACTIVE_LOGIN_INTRO)
			scIntro.DrawGUI();

		// 유저버튼
		if (ACTIVE_STATE != ACTIVE_LOGIN_INTRO)
		{
			// 나가기 버튼
			if (effStartTime < 0)
			{
				GUI.DrawTexture(rcBack, btBack);
			}
			else
			{
				GUI.DrawTexture(rcBack, btBackPr);
				// The factor reaches 1 after 0.125 s; Lerp clamps it, so effScale becomes exactly
				// 2 and the press effect is reset.
				var effA = Mathf.Lerp(1, 0, (Time.time - effStartTime) * 8);
				var effScale = Mathf.Lerp(1, 2, (Time.time - effStartTime) * 8);
				if (effScale == 2)
					effStartTime = -1;
			}
		}

		// 페이딩 효과 GUI
		scFader.DrawGUI();

		// GUI 알림 창		
		gi.DrawGUI();
	}
}
