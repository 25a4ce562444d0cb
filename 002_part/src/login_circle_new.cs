/*
 * Drives a sign-up panel drawn with Unity's immediate-mode GUI. LoadRes lays out the textures and
 * rectangles, DrawGUI and its popup helpers draw each frame, and UpdateSub reads clicks and starts
 * the registration flows. The email, password and nickname boxes write straight into gi.curUser,
 * and every later network step reads those fields. On the DOM path the chain runs from the agree
 * click through CircleRegisterCheck, CircleRegisterResult, CircleRegisterNicknameResult,
 * AskNation, CircleProvision and PopPage. The popup OK button then leads through CircleInRegister
 * to OnCircleNewAgree, which registers, logs in, loads items and fades to the next scene, with
 * each step handing off by SendMessage and waiting on con.isCircleRecv or a net coroutine.
 * isKeyBlock is raised when a flow starts and lowered by the failure branches and popup changes,
 * and startTime is one clock shared by the panel slide and both popup animations.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// isShow starts false, so DrawGUI and UpdateSub do nothing until LoadRes has filled the
/// references, textures and rectangles they read without further checks.
/// </summary>
[System.Serializable]
public class login_circle_new : MonoBehaviour{
    
    // 전역 변수 입력 
    #region GLOBAL VARIABLES

	string debugMsg = string.Empty;
	
    // 레벨 로딩이 완료된 후 SendMessage로 참조하도록 한다.
    bool isWaiting; // 네트워크 처리 대기 변수
    
    /// <summary>
    /// References filled by LoadRes: gi holds the shared user record (curUser), the layout size and
    /// the text lookup; con is the login_controller on this GameObject whose isCircleRecv,
    /// circleRetcode and ProvisionValue carry the circle replies.
    /// </summary>
    NetAdaptor net;
    game_info gi;
    play_sound sfx;
    play_bgm bgm;
    login_controller con;

    /// <summary>
    /// Button identifiers kept in activeBt (which button shows its pressed image) and effectBt
    /// (which button plays the expanding highlight); -1 means none. Each value is set by one click
    /// branch in UpdateSub and matched by one highlight block in DrawGUI, DrawPop or DrawPop_sub.
    /// </summary>
    public static int ACTIVE_NONE = -1;
    public static int ACTIVE_PASSWORD = 1;
    public static int ACTIVE_NICKNAME = 2;
    public static int ACTIVE_AGREE   = 3;
    public static int ACTIVE_CANCEL  = 4;
    public static int ACTIVE_POP_OK  = 5;
    public static int ACTIVE_POP_BACK  = 6;
    public static int ACTIVE_POP_CHECK_0 = 7;
    public static int ACTIVE_POP_CHECK_1 = 8;
    public static int ACTIVE_POP_CHECK_2 = 9;
    public static int ACTIVE_POP_VIEW_0 = 10;
    public static int ACTIVE_POP_VIEW_1 = 11;
    public static int ACTIVE_POP_VIEW_2 = 12;
    public static int ACTIVE_POP_VIEW_AGREE = 13;
    public static int ACTIVE_POP_VIEW_BACK = 14;

    public static int ACTIVE_EMAIL;
    bool isShow;
    bool isSlideIn;
    bool isSlideOut;
    /// <summary>
    /// While isKeyBlock is set, UpdateSub ignores all clicks. It is raised when a multi-step flow
    /// starts and lowered by the error branches, by CheckInputFields failures, and by IsNewPop,
    /// ClosePop, ClosePop_sub and PopPage.
    /// </summary>
    bool isKeyBlock;
    /// <summary>
    /// slideX is the horizontal offset added to the main panel's elements; slideX_end is the value
    /// DrawGUI eases it toward: 0 on screen, or minus or plus gi.width off screen.
    /// </summary>
    float slideX;
    float slideX_end;
    /// <summary>
    /// scale sizes the main panel from gi.GetScale(). scale_sub, set in LoadRes to gi.height / 801,
    /// sizes the popup buttons and the scroll length.
    /// </summary>
    float scale;
	float scale_sub;

    //GUI Texture
    Texture2D btBG;
    /// <summary>
    /// In the arrays loaded from _no/_pr image pairs, index 0 is the normal image and index 1 the
    /// pressed one. btPopCheck holds the check mark at 0 and the empty box at 1.
    /// </summary>
    Texture2D[] btCheck = new Texture2D[2];
    Texture2D[] btAgree = new Texture2D[2];
    Texture2D[] btCancel = new Texture2D[2];
    Texture2D[] btEffect = new Texture2D[2];

    Texture2D btPop;
    Texture2D[] btPopOk = new Texture2D[2];
    Texture2D[] btPopBack = new Texture2D[2];
    Texture2D[] btPopCheck = new Texture2D[2];
    Texture2D[] btPopView = new Texture2D[2];
    Texture2D[] btPopAgree = new Texture2D[2];
    Texture2D[] btPopsubOk = new Texture2D[2];

    //GUI Rect
    Rect rcBG;
    Rect rcEmail;
    Rect rcPassword;
    Rect rcNickname;
    Rect rcAgree;
    Rect rcCancel;

    Rect rcPop;
	Rect rcPop_sub;
    Rect rcPopOk;
    Rect rcPopBack;
    Rect rcPopCheck_0;
    Rect rcPopCheck_1;
    Rect rcPopCheck_2;
    /// <summary>
    /// Click areas for the three checkboxes start at the same corner as the drawn boxes but span
    /// 20% of the popup's width and height, so a tap beside a box still toggles it.
    /// </summary>
    Rect rcPopCheckClick_0;
    Rect rcPopCheckClick_1;
    Rect rcPopCheckClick_2;

    Rect rcPopView_0;
    Rect rcPopView_1;
    Rect rcPopView_2;
	Rect rcPopViewAgree;

    // GUIStyle
    GUIStyle nameSt;
    GUIStyle descSt;
    GUIStyle nameSSt;

    // 활성화 버튼 인덱스 변수
    int activeBt=ACTIVE_NONE;

    int effectBt=ACTIVE_NONE;

    /// <summary>
    /// effectStartTime times the button highlight. startTime is shared by the panel slide and both
    /// popup animations, so starting one restarts the timing of any other still running.
    /// </summary>
    float effectStartTime;
    float startTime;

    bool isCheck;
    /// <summary>
    /// isPop and isPop_sub show the terms popup and its full-text sub-popup. The pop_ and popsub_
    /// fields hold their open and close progress, which is a height even though the names say X.
    /// </summary>
    bool isPop;
    bool isPop_sub;
    float pop_slideX;
    bool pop_isSlideIn;
    bool pop_isSlideOut;
    float popsub_slideX;
    bool popsub_isSlideIn;
    bool popsub_isSlideOut;
    bool isEmail;
    bool isPassword;
    bool isNickname;
    string circleName = string.Empty; // DOM 약관 가져오기 용
    /// <summary>
    /// Selects which of the three provision texts the sub-popup shows (0, 1 or 2) and which popup
    /// label turns red.
    /// </summary>
    int idxProvision = 0;
    /// <summary>
    /// One flag per provision checkbox. The popup OK button proceeds only when all three are true,
    /// and PopPage clears them each time the popup opens.
    /// </summary>
    bool[] isProvision = new bool[3]; // DOM 약관 동의하기
    bool isProvisionAgree;
    /// <summary>
    /// Copies of the three provision texts, cut to 512 characters in CircleProvision, shown in the
    /// small preview boxes of the main popup.
    /// </summary>
    string[] provisionPreview = new string[3]; // DOM 약관 미리보기
    /// <summary>
    /// A copy of rcPop_sub (Rect is a struct), used as the slot unit for scrolling: one slot is
    /// rcPop_sub.height.
    /// </summary>
    Rect rcBackSlot;
    GUISkin scrollSkin; // 리스트형 스킨

    Vector2 scrollPosition = Vector2.zero;
    /// <summary>
    /// Screen rectangle of the scroll view. DrawScrollView writes it each time it draws, and
    /// UpdateSlide uses it to decide whether a drag starts on the text.
    /// </summary>
    Rect cursorPosition;
    Rect cursorPosition_info;

    Vector2 btEvent = Vector2.zero;
    bool faceClick;
    Vector2 ScrollPos = Vector2.zero;
    /// <summary>
    /// Despite the X in their names, DownPosX, DownScrollPosX, MoveScrollX and moveRangeX all track
    /// the vertical axis: the mouse Y at the press and scrollPosition.y at the start of the drag.
    /// </summary>
    float DownPosX;
    float DownScrollPosX;
    float moveRangeX;
    float moveTime;
    float MoveScrollX;
    /// <summary>
    /// isScrollDragFlag is true during a drag, isScrollMoveSlide runs the coast in slideCircle
    /// after release, and isScrollOutLine picks which coast formula slideCircle uses.
    /// </summary>
    bool isScrollDragFlag;
    bool isScrollClickButton;
    bool isScrollMoveSlide;
    bool isScrollhalfSlide;
    /// <summary>
    /// Both lengths are in slots (multiples of rcBackSlot.height): scrollView_Length is how many
    /// are visible, and ScrollTotal_Length, set by IsNewPop_sub, is how many the content spans.
    /// When the total is not larger than the visible count, UpdateSlide refuses to start a drag.
    /// </summary>
    int scrollView_Length = 1; //보이는 뷰
    int ScrollTotal_Length = 1; //총 버튼들
    bool isScrollOutLine;
    float cursorStartTime;
    float scrollStartTime;
    float scrollStartTime_1;
    float halfStartTime;
    float autoStartTime;

	/// <summary>
	/// Inclusive length limits checked by CheckInputFields: a nickname must have 4 to 12 characters
	/// and a password 4 to 18.
	/// </summary>
	int MaxCharNickname = 12;
	int MinCharNickname = 4;
	int MaxCharPasswd = 18;
	int MinCharPasswd = 4;

    // 입력 필드 관려 변수
    GUIStyle stTextField;
    iPhoneKeyboard emailKeyboard;
    iPhoneKeyboard nameKeyboard;
    string staticStr;
    #endregion

    /// <summary>
    /// Empty; setup happens in LoadRes, which receives the asset bundle holding the panel images.
    /// </summary>
    public virtual void Start () {   
         
    }
    
    //============================================
    // 레벨에서 불러오는 경우 실행
    //============================================
    public virtual void  LoadRes (AssetBundle ab){
        // 필요한 오브젝트 및 컴포넌트 불러오기
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
        // LoadRes must run before any drawing. It finds the shared objects by GameObject name
        // (GameInfo, SFX, BGM, Network) and this object's login_controller, then builds the
        // styles, loads the textures and computes every rectangle once. None of these are
        // recomputed later in this class.
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
        net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
        con = (login_controller)GetComponent(typeof(login_controller));
        
        font_list font_t = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
        // gi.GetScale() is read once, and every main-panel rectangle below multiplies image sizes
        // by it.
        scale = gi.GetScale();
        
        scrollSkin = (GUISkin)Resources.Load("skin_rank", typeof(GUISkin)); // 스킨 불러오기
        
        // GUIStyle 설정 
        nameSt = new GUIStyle();
        nameSt.alignment = TextAnchor.MiddleCenter;
        nameSt.normal.textColor = new Color(1,1,1);
        // The font is chosen by gi.height: above 320 nameSt uses han19 and descSt han12, otherwise
        // han12 and han9.
        nameSt.font = (gi.height>320)?font_t.han19:font_t.han12;

        descSt = new GUIStyle();
        descSt.alignment = TextAnchor.MiddleLeft;
        descSt.normal.textColor = new Color(0.55f, 0.55f, 0.55f);
        descSt.font = (gi.height > 320) ? font_t.han12:font_t.han9;
        descSt.wordWrap = true;

        // GUIStyle 설정 공통
        nameSSt = new GUIStyle();
        nameSSt.wordWrap = true;
        nameSSt.alignment = TextAnchor.UpperLeft;
        nameSSt.normal.textColor = new Color(0, 0, 0);
        nameSSt.font = font_t.han9;

        // 배경 이미르
        btBG = (Texture2D)ab.Load("Login_join_back", typeof(Texture2D));
        // 체크 이미지
        btCheck[0] = (Texture2D)ab.Load("Login_Btn_Check01_En_no", typeof(Texture2D));
        btCheck[1] = (Texture2D)ab.Load("Login_Btn_Check01_En_pr", typeof(Texture2D));
		btAgree[0] = (Texture2D)ab.Load("Login_Btn_Agree_En_no", typeof(Texture2D));
        btAgree[1] = (Texture2D)ab.Load("Login_Btn_Agree_En_pr", typeof(Texture2D));
        btCancel[0] = (Texture2D)ab.Load("Login_Btn_Cancel02_En_no", typeof(Texture2D));
        btCancel[1] = (Texture2D)ab.Load("Login_Btn_Cancel02_En_pr", typeof(Texture2D));

        // 팝업 체크 이미지
        btPopOk[0] = (Texture2D)Resources.Load("gui/Option_CheckBox_Bg", typeof(Texture2D));
        btPopOk[1] = (Texture2D)Resources.Load("gui/Option_Check", typeof(Texture2D));
        // 버튼 이펙트 이미지
        btEffect[0] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));
        btEffect[1] = (Texture2D)Resources.Load("gui/button_effect", typeof(Texture2D));

        // 뒤로 버튼
        btPopBack[0] = (Texture2D)Resources.Load("gui/Btn_Close_no", typeof(Texture2D));
        btPopBack[1] = (Texture2D)Resources.Load("gui/Btn_Close_pr", typeof(Texture2D));

        // 약관 동의 체크
        btPopCheck[0] = (Texture2D)Resources.Load("gui/Option_Check", typeof(Texture2D));
        btPopCheck[1] = (Texture2D)Resources.Load("gui/Option_CheckBox_Bg", typeof(Texture2D));
        

        // 약관 상세보기 버튼
        btPopView[0] = (Texture2D)Resources.Load("gui/Btn_View_no", typeof(Texture2D));
        btPopView[1] = (Texture2D)Resources.Load("gui/Btn_View_pr", typeof(Texture2D));

        // 약관 스크롤 하단 동의 버튼
        btPopsubOk[0] = (Texture2D)Resources.Load("gui/Btn_Ok_no", typeof(Texture2D));
        btPopsubOk[1] = (Texture2D)Resources.Load("gui/Btn_Ok_pr", typeof(Texture2D));

        // 팝업
        btPop = (Texture2D)Resources.Load("gui/Popup_Bg_Ingame", typeof(Texture2D));

        // 배경 Rect
        rcBG = new Rect((gi.width - btBG.width * scale)/2, (gi.height - btBG.height * scale)/2, btBG.width*scale, btBG.height*scale);
		// The email, password and nickname marker rectangles sit at 70% of the background width
		// and at 25%, 35% and 45% of its height, sized from the scaled btCheck[0].
		rcEmail = new Rect(rcBG.x + rcBG.width * 0.7f, rcBG.y+rcBG.height*0.25f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcPassword = new Rect(rcBG.x + rcBG.width * 0.7f, rcBG.y+rcBG.height*0.35f, btCheck[0].width*scale, btCheck[0].height*scale);
		rcNickname = new Rect(rcBG.x + rcBG.width * 0.7f, rcBG.y+rcBG.height*0.45f, btCheck[0].width*scale, btCheck[0].height*scale);
        // Agree and cancel are centred on 33% and 66% of the background width, and subtracting
        // half the scaled width turns that centre into the left edge. For example, with background
        // x 180, width 600 and a 120-wide button at scale 1, agree x = 180 + 198 - 60 = 318.
        rcAgree = new Rect(rcBG.x + rcBG.width * 0.33f-btAgree[0].width*scale*0.5f, rcBG.y+rcBG.height*0.75f, btAgree[0].width*scale, btAgree[0].height*scale);
        rcCancel = new Rect(rcBG.x + rcBG.width * 0.66f-btCancel[0].width*scale*0.5f, rcBG.y+rcBG.height*0.75f, btCancel[0].width*scale, btCancel[0].height*scale);
        // scale_sub ties popup button sizes to gi.height alone. For example, gi.height 480 gives
        // 480 / 801 ≈ 0.599, so a 100-pixel-wide check image is drawn about 100 × 0.599 × 0.6 ≈ 36
        // pixels wide.
        scale_sub = (float)gi.height / 801.0f;
        // The popup covers the middle 80% of the gi area with a 10% margin on each side. rcPop_sub
        // keeps the same x and width but spans 20% to 80% of the height.
        rcPop = new Rect(gi.width * 0.1f, gi.height*0.1f, gi.width*0.8f, gi.height*0.8f);
		rcPop_sub = new Rect(rcPop.x, gi.height*0.2f, gi.width*0.8f, gi.height*0.6f);
        rcPopOk = new Rect((gi.width - btAgree[0].width*scale*0.7f)/2, rcPop.y+rcPop.height*0.81f, btAgree[0].width*scale*0.7f, btAgree[0].height*scale*0.7f);
        // The close button sits near the popup's top-right corner, 88% across and 6.3% down, sized
        // with scale_sub rather than scale.
        rcPopBack = new Rect(rcPop.x + rcPop.width * 0.88f, rcPop.y + rcPop.height * 0.063f, btPopBack[0].width * scale_sub* 0.8f, btPopBack[0].height * scale_sub *0.8f);
        rcBackSlot = rcPop_sub;
        rcPopCheck_0 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.25f, btPopCheck[0].width*scale_sub*0.6f, btPopCheck[0].height*scale_sub*0.6f);
        rcPopCheck_1 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.45f, btPopCheck[0].width*scale_sub*0.6f, btPopCheck[0].height*scale_sub*0.6f);
        rcPopCheck_2 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.65f, btPopCheck[0].width*scale_sub*0.6f, btPopCheck[0].height*scale_sub*0.6f);
        rcPopCheckClick_0 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.25f, rcPop.width*0.2f, rcPop.height*0.2f);
        rcPopCheckClick_1 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.45f,  rcPop.width*0.2f, rcPop.height*0.2f);
        rcPopCheckClick_2 = new Rect(rcPop.x + rcPop.width * 0.75f, rcPop.y + rcPop.height * 0.65f, rcPop.width*0.2f, rcPop.height*0.2f);
        rcPopView_0 = new Rect(rcPop.x + rcPop.width * 0.58f, rcPop.y + rcPop.height * 0.25f, btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);
        rcPopView_1 = new Rect(rcPop.x + rcPop.width * 0.58f, rcPop.y + rcPop.height * 0.45f,  btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);
        rcPopView_2 = new Rect(rcPop.x + rcPop.width * 0.58f, rcPop.y + rcPop.height * 0.65f, btPopView[0].width*scale_sub*0.6f, btPopView[0].height*scale_sub*0.6f);
        // The sub-popup's OK button is centred horizontally in rcPop_sub and placed at 80% of its
        // height.
        rcPopViewAgree = new Rect(rcPop_sub.x + rcPop_sub.width / 2 - btAgree[0].width*scale*0.7f * 0.5f, rcPop_sub.y + rcPop_sub.height * 0.8f, btAgree[0].width*scale*0.7f, btAgree[0].height*scale*0.7f);

        // Each LoadRes starts with the main popup closed and all three checkboxes cleared; isShow
        // = true is what enables DrawGUI and UpdateSub.
        isPop = false;


        isShow = true;
		
		circleName = string.Empty;
		idxProvision = 0;
		isProvision[0] = false;
		isProvision[1] = false;
		isProvision[2] = false;
    }
    
    public virtual void  UnloadResources(){
        // Only hides the panel: DrawGUI and UpdateSub return at once while isShow is false, and
        // the textures and rectangles stay loaded.
        isShow = false;
    }
    
	// 슬라이드 실행 (팝업 슬라이드)
	public virtual IEnumerator OnNewSlide(){
		// 슬라이드 초기 좌표
		slideX = gi.width;
		// Places the panel one full gi.width to the right and lets DrawGUI ease it to 0 within one
		// second. Clearing the three curUser fields empties the text boxes, because DrawGUI reads
		// those fields every frame. The sound plays 0.2 s after the slide starts.
		slideX_end = 0;
		// 슬라이드 플래그 설정
		isSlideIn = true; 
		isSlideOut = false;
		isKeyBlock = false;
		startTime = Time.time;

		//회원 정보 초기화
		gi.curUser.email = string.Empty;
		gi.curUser.passwd = string.Empty;
		gi.curUser.name = string.Empty;

		yield return new WaitForSeconds(0.2f);
		sfx.Play(play_sound.SFX_SLIDE_02);
	}

	// 슬라이드 실행 (왼쪽으로)
	public virtual void  OutNewSlideLeft (){
		// 왼쪽 화면 끝 좌표 입력
		isSlideOut = true;
		// Only sets the target and restarts the clock. DrawGUI then moves slideX from wherever it
		// is to -gi.width within half a second. Once isSlideOut clears, DrawGUI pins slideX to
		// slideX_end, so the panel stays off screen.
		slideX_end = 0-gi.width;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}

	// 슬라이드 실행 (오른쪽으로)
	public virtual void  OutNewSlideRight (){
		// 오른쪽 화면 끝 좌표 입력
		isSlideOut = true;
		// Same as OutNewSlideLeft but exits to +gi.width; the cancel button and OnCircleNewAgree
		// use this direction.
		slideX_end = gi.width;
		startTime = Time.time;
		sfx.Play(play_sound.SFX_SLIDE_02);
	}

	/// <summary>
	/// When online, first waits for net.LogoutUser to finish, then reads gi.isOnline again to set
	/// isCheck. debugMsg only keeps a trace string of the branch taken.
	/// </summary>
	public virtual IEnumerator  CheckInfo (){
		// 기존 정보는 초기화!
		if(gi.isOnline) yield return net.StartCoroutine(net.LogoutUser());
		
		debugMsg = "RegisterNLogin()";
		if (gi.isOnline) {
			// 로그인 여부 체크
			isCheck = true;
			debugMsg = "isCheck true";
		}else{
			isCheck = false;
			debugMsg = "isCheck false";
		}
    }

	/// <summary>
	/// Shows the terms popup, or with false hides it at once with no animation. pop_slideX restarts
	/// at 0 and DrawPop grows it to rcPop.height. It also resets the shared startTime and lowers
	/// isKeyBlock so the popup buttons respond.
	/// </summary>
	public virtual void IsNewPop(bool popup){
		isPop = popup;
		startTime = Time.time;
		pop_slideX = 0;
		pop_isSlideIn = true;
		pop_isSlideOut = false;
		isKeyBlock = false;
        sfx.Play(play_sound.SFX_SLIDE_01);
    }

	/// <summary>
	/// Opens the full-text sub-popup for idxProvision, so idxProvision must be set before this
	/// runs; UpdateSub's view buttons set it before sending the message.
	/// </summary>
	public virtual void IsNewPop_sub(bool popup){
		isPop_sub = popup;
		startTime = Time.time;
		popsub_slideX = 0;
		popsub_isSlideIn = true;
		popsub_isSlideOut = false;
		isKeyBlock = false;
        sfx.Play(play_sound.SFX_SLIDE_01);

		// Lines are counted by splitting the text on newline. Every count below 120 gives 4 slots,
		// 120 to 139 gives 5, 140 to 149 gives 6 and 150 or more gives 7, each divided by
		// scale_sub and truncated. For example, at scale_sub ≈ 0.599 with 130 lines, 5 / 0.599 ≈
		// 8.34 gives 8 slots.
		string strProvision = con.ProvisionValue[idxProvision] as string;
		UnityScript.Lang.Array tempArray = gi.StringParser(strProvision, "\n");
		if(tempArray.Count < 60) ScrollTotal_Length = (int)(4 / scale_sub);
		else if (tempArray.Count >= 60 && tempArray.Count < 80) ScrollTotal_Length = (int)(4 / scale_sub);
		else if (tempArray.Count >= 80 && tempArray.Count < 100) ScrollTotal_Length = (int)(4 / scale_sub);
		else if (tempArray.Count >= 100 && tempArray.Count < 120) ScrollTotal_Length = (int)(4 / scale_sub);
		else if (tempArray.Count >= 120 && tempArray.Count < 140) ScrollTotal_Length = (int)(5 / scale_sub);
		else if (tempArray.Count >= 140 && tempArray.Count < 150) ScrollTotal_Length = (int)(6 / scale_sub);
		else if (tempArray.Count >= 150) ScrollTotal_Length = (int)(7 / scale_sub);
		
       // Resets the scroll to the top so a new text does not open at the previous text's offset.
       scrollPosition.y = 0;
    }

    public virtual void ClosePop()
    {
		// Starts the shrink animation only. isPop stays true, so clicks still go to the popup
		// buttons, until DrawPop sees pop_slideX reach 0 and clears it. Lowering isKeyBlock
		// re-enables input during the close.
		pop_isSlideIn = false;
        pop_isSlideOut = true;
		isKeyBlock = false;
        startTime = Time.time;
    }

	// 팝업에 뒤로가기 클릭시
	public virtual void  ClosePop_sub (){
		// Same pattern for the sub-popup: DrawPop_sub clears isPop_sub when popsub_slideX reaches
		// 0.
		popsub_isSlideIn = false;
		popsub_isSlideOut = true;
		isKeyBlock = false;
		startTime = Time.time;
	}

	// DOM인경우 약관정책 불러오기
	public virtual IEnumerator  CircleProvision (){
		// Fetches the three provision texts one after another. Each request first lowers
		// con.isCircleRecv, polls it once per frame until it turns true, and only then reads the
		// matching con.ProvisionValue entry. The requests must stay sequential because all three
		// share that one flag.
		gi.dlgLoading.ShowDlgLoading(gi.GetText(gi.TXT_LOADING_TERMS));
		// STATE를 약관 불러오기로 순환 변환
		SendMessage("SetCircleState",login_controller.CIRCLE_STATE_PROVISION);
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_PROVISION_GET("1");
		while(con.isCircleRecv==false){
			yield return null;
		}
		provisionPreview[0] = con.ProvisionValue[0] as string;
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_PROVISION_GET("2");
		while(con.isCircleRecv==false){
			yield return null;
		}
		provisionPreview[1] = con.ProvisionValue[1] as string;
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_PROVISION_GET("3");
		while(con.isCircleRecv==false){
			yield return null;
		}
		provisionPreview[2] = con.ProvisionValue[2] as string;
		
		// 약관보기 줄 수가 512가 넘어가면 여기서 줄임
		if(provisionPreview[0].Length > 512) provisionPreview[0] = provisionPreview[0].Substring(0, 512);
		// Only the preview copies are cut to 512 characters; the sub-popup later reads the full
		// text from con.ProvisionValue.
		if(provisionPreview[1].Length > 512) provisionPreview[1] = provisionPreview[1].Substring(0, 512);
		if(provisionPreview[2].Length > 512) provisionPreview[2] = provisionPreview[2].Substring(0, 512);
		gi.dlgLoading.HideDlgLoading();
		// Sent by name, so the loading dialog is already hidden when the popup starts opening.
		SendMessage("PopPage");
	}

	// DOM의 경우 회원 정보 입력 필드 체크
	public virtual IEnumerator  CircleRegisterCheck (){
		// Stops before any network call if CheckInputFields rejects the input; that method has
		// already shown the message and lowered isKeyBlock. Otherwise it sends the email and
		// password for the duplicate check and waits on con.isCircleRecv. CircleRegisterResult
		// then reads con.circleRetcode.
		if(!CheckInputFields()) yield break;
		Debug.Log(" \tCircleRegisterCheck email="+gi.curUser.email);
		// STATE를 회원 정보 입력 체크 순환 변환
		SendMessage("SetCircleState",login_controller.CIRCLE_STATE_REGISTER);
		con.isCircleRecv = false;
		TelviLin_Event.circle.CircleDom_request_DUP_CHK(gi.curUser.email, gi.curUser.passwd);
		while(con.isCircleRecv==false){
			yield return null;
		}
		SendMessage("CircleRegisterResult");
	}

	// 써클용 회원 가입 체크
	public virtual IEnumerator  CircleInRegister (){
		// STATE를 메일 체크 임시 ID 유저 아디 생성
    	SendMessage("SetCircleState",login_controller.CIRCLE_STATE_REGISTER);
    	// Sends the circle registration with the entered email, password and nickname plus three
    	// fixed "Y" flags, then waits on con.isCircleRecv. A return code of 0 continues to
    	// OnCircleNewAgree.
    	con.isCircleRecv = false;
    	TelviLin_Event.circle.CircleDom_request_ME_REG(gi.curUser.email, gi.curUser.passwd, "Y", "Y", "Y", "", "", "", gi.curUser.name);
   		while(con.isCircleRecv==false){
   			yield return null;
   		}
		// On any nonzero code the popup closes first (which also lowers isKeyBlock). After 0.2 s
		// ProvisionClear runs, and then the message chosen by the switch is shown.
		if(con.circleRetcode != 0)
		{
			ClosePop();
			yield return new WaitForSeconds(0.2f);
			SendMessage("ProvisionClear");
			// Each group of circle return codes maps to one notify text. Codes not listed, for
			// example -3, fall to the default message. The same mapping appears in
			// CircleRegisterResult and CircleRegisterNicknameResult.
			switch (con.circleRetcode){
	            // 값 : 네트워크가 불안정하거나 서버 작업중입니다. 잠시 후에 다시 이용해 주세요.
	            case -1:
	            case -2:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000006));
	                break;
	            // 값 : 사용할 수 없는 이메일입니다.
	            case -4:
	            case -5:
	            case -61:
	            case -62:
	            case -63:
	            case -64:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000005));
	                break;
	            // 값 : 사용할 수 없는 비밀번호입니다.
	            case -60:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_INVALID_NICKNAME));
	                break;
	            // 값 : 닉네임이 사용할 수 없는 길이입니다.
	            case -11:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000003));
	                break;
	            // 값 : 이메일이 이미 존재합니다. 다른 이메일을 이용해 주세요.
	            case -12:
	            case -82:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000004));
	                break;
	            // 값 : 게임관련 공지가 화면에 나타나면서 게임 접속이 막힘.
	            case -13:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000007));
	                break;
	            case -23:
	            case -24:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(130110004));
	                break;
	            default:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(130121035));
	                break;
	        }
		}
		else{
			SendMessage("OnCircleNewAgree");
		}
		
	}
	
	// 써클용 로그아웃
	public virtual IEnumerator  CircleInRegisterLogout (){
		// STATE를 메일 체크 임시 ID 유저 아디 생성
    	SendMessage("SetCircleState",login_controller.CIRCLE_STATE_REGISTER);
    	// Sends a circle logout for the current email and waits on con.isCircleRecv; nothing here
    	// reads the result.
    	con.isCircleRecv = false;
    	TelviLin_Event.circle.CircleDom_request_USER_LOGOUT(gi.curUser.email);
   		while(con.isCircleRecv==false){
   			yield return null;
   		}
	}
	
	// 써클용 약관 팝업 열기
	public virtual void  PopPage (){
		// Opens the terms popup with the scroll at the top and all three checkboxes cleared, so
		// the user must tick each box again every time the popup opens.
		scrollPosition.y = 0;
		isKeyBlock = false;
		for(int i=0; i<isProvision.Length; i++)
		{
			isProvision[i] = false;
		}
		IsNewPop(true);
	}

	// DOM 회원 정보 입력 필드 체크 네트워크 처리
	public virtual IEnumerator  CircleRegisterResult (){
		// Reads con.circleRetcode from the email and password duplicate check. On 0 it sends the
		// nickname for the circle's duplicate check and hands off to CircleRegisterNicknameResult
		// after the reply. On any other code it shows the mapped message and lowers isKeyBlock.
		Debug.Log(" con.circleRetcode = "+con.circleRetcode);
		// 핸드폰 번호이면 conn.circleRetcode가 0
		if(con.circleRetcode == 0){
			// 메일 확인
			con.isCircleRecv = false;
			TelviLin_Event.circle.CircleDom_request_DUP_CHK_NICKNAME(gi.curUser.name);
			while(con.isCircleRecv==false){
				yield return null;
			}
			SendMessage("CircleRegisterNicknameResult");
		}else{
			switch (con.circleRetcode){
	            case -1:
	            case -2:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000006));
	                break;
	            case -4:
	            case -5:
	            case -61:
	            case -62:
	            case -63:
	            case -64:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000005));
	                break;
	            case -60:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_INVALID_NICKNAME));
	                break;
	            case -11:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000003));
	                break;
	            case -12:
	            case -82:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000004));
	                break;
	            case -13:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000007));
	                break;
	            case -23:
	            case -24:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(130110004));
	                break;
	            default:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(130121035));
	                break;
	        }
			isKeyBlock = false;
		}
	}

    // DOM 회원정보 입력 필드 체크 최종(닉네임 체크) 후 닉네임 체크
    public virtual IEnumerator  CircleRegisterNicknameResult (){
		// With a circle code of 0, two game-server checks run in order: CheckUserID on the email,
		// then CheckNickname on the nickname. For each one, a nonzero net.errCode shows that error
		// and a nonzero net.param shows the in-use or invalid text; either result ends the flow
		// and lowers isKeyBlock. AskNation runs only when both checks pass.
		if(con.circleRetcode == 0){
			// 닉네임 확인
            yield return net.StartCoroutine(net.CheckUserID((byte)gi.curUser.idType, gi.curUser.email));
            // net.param and net.errCode are read right after each coroutine finishes, and
            // isExistID is reused for the second check.
            int isExistID = net.param;
            if (net.errCode != 0){
                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText((uint)net.errCode));
				isKeyBlock = false;
				yield break;
            }
            if (isExistID != 0){
                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_EMAIL_ALREADY_USED));
				isKeyBlock = false;
				yield break;
            }
			//형식 검사
            
            yield return net.StartCoroutine(net.CheckNickname(gi.curUser.name));
            isExistID = net.param;
            if (net.errCode != 0){
                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText((uint)net.errCode));
				isKeyBlock = false;
				yield break;
            }
            if (isExistID != 0){
                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_INVALID_NICKNAME));
				isKeyBlock = false;
				yield break;
            }	
			SendMessage("AskNation");
		}else{
			switch (con.circleRetcode){
	            case -1:
	            case -2:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000006));
	                break;
	            case -4:
	            case -5:
	            case -61:
	            case -62:
	            case -63:
	            case -64:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000005));
	                break;
	            case -60:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_INVALID_NICKNAME));
	                break;
	            case -11:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000003));
	                break;
	            case -12:
	            case -82:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000004));
	                break;
	            case -13:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(100000007));
	                break;
	            case -23:
	            case -24:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(130110004));
	                break;
	            default:
	                gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText(130121035));
	                break;
	        }
			isKeyBlock = false;
		}
	}

	// Register를 위한 회원 정보를 네트워크를 통해 실행
	public virtual IEnumerator  OnCircleNewAgree (){
		// Registers on the game server with the curUser fields, gi.curUser.idType and
		// gi.curUser.nation. A nonzero net.errCode shows the error, lowers isKeyBlock and ends the
		// flow.
		yield return net.StartCoroutine(net.RegisterUser((byte)gi.curUser.idType, gi.curUser.nation, gi.curUser.email, gi.curUser.passwd, gi.curUser.name));
        if (net.errCode != 0){
            gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText((uint)net.errCode));
			isKeyBlock = false;
			yield break;
        }
        gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_USER_REGISTER_SUCCESS));
		
		// DOM이 경우
		while(!gi.isInputAvail){
			yield return null;
		}
		// STATE를 회원 정보 입력 체크 순환 변환
        if(gi.IsCircleDom())
		{
			// When gi.IsCircleDom() is true, the circle login must reply (con.isCircleRecv) before
			// the game-server login starts; its return code is not inspected here.
			SendMessage("SetCircleState",login_controller.CIRCLE_STATE_LOGIN);
			con.isCircleRecv = false;
			TelviLin_Event.circle.CircleDom_request_USER_LOGIN(gi.curUser.email, gi.curUser.passwd, "0", "0");
			while(con.isCircleRecv==false){
				yield return null;
			}
		}

		// 로그인
		yield return net.StartCoroutine(net.Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
        // A failed game login stops the flow here, after registration has already succeeded, and
        // lowers isKeyBlock.
        if (net.errCode != 0){
            gi.thisObj.SendMessage("ShowDlgNotify",gi.GetErrText((uint)net.errCode));
			isKeyBlock = false;
			yield break;
        }
		
		// 아이템 정보 받기
        yield return net.StartCoroutine(net.LoadItemList());
		// After the item list is loaded and the info saved, the popup closes and the panel slides
		// out to the right. About 0.3 s later the scene fades to "main" when a character slot is
		// filled, or to "creative" otherwise.
		gi.SaveGameInfo();
		ClosePop();
		yield return new WaitForSeconds(0.1f);
		SendMessage("OutNewSlideRight");
        yield return new WaitForSeconds(0.2f);
        // 캐릭터가 있는지 없는지 체크 -> 있으면 메인, 없으면 캐릭터 생성화면
		if(gi.IsExistCharOnSlots()) SendMessage("StartFadeOut", "main");
        else SendMessage("StartFadeOut", "creative");
    }

    // 필드의 입력 값이 있는지 체크
    public virtual bool CheckInputFields(){
    	// Checks the email, then the password, then the nickname, and stops at the first failure
    	// by lowering isKeyBlock, showing that field's message and returning false. The email is
    	// only checked for being non-empty.
    	string email = gi.curUser.email;
        string passwd = gi.curUser.passwd;
        string nickname = gi.curUser.name;

        if (email.ToString().Length < 1)
        {
			isKeyBlock = false;
            gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_CIRCLE_EMAIL_ZERO));
            return false;
        }
        if (passwd.ToString().Length < MinCharPasswd || passwd.ToString().Length > MaxCharPasswd)
        {
			isKeyBlock = false;
            gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_CANT_USE_PASSWORD));
            return false;
        }
        // The ranges are inclusive: a 3-character nickname fails, 4 or 12 characters pass, and 13
        // fails.
        if (nickname.ToString().Length < MinCharNickname || nickname.ToString().Length > MaxCharNickname)
        {
			isKeyBlock = false;
			gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_CANT_USE_NICKNAME));
            return false;
        }
        return true;
    }

    // "체크 완료 후 국가 선택창 띄우기"
	public virtual IEnumerator  AskNation (){
        // Shows the country dialog, then polls gi.isInputAvail each frame until input is available
        // again. A gi.dlgChoiceNum of 0 cancels: isKeyBlock is lowered and nothing else runs. Any
        // other choice continues to CircleProvision when gi.IsCircleDom() is true.
        SendMessage("ShowDlgCountry");
        while (!gi.isInputAvail) yield return null;
        if (gi.dlgChoiceNum == 0) {
            isKeyBlock = false;
            yield break;
        }
		if(gi.IsCircleDom())SendMessage("CircleProvision");
    }

	public virtual IEnumerator UpdateSub()
    {  
		// Returns at once while the panel is hidden, sliding in or out, or blocked by isKeyBlock,
		// so no click is read during the panel slide or a running flow.
		if (!isShow) yield break;
		// 슬라이드 중 또는 입력 블럭 상태면 리턴
		if (isSlideIn || isSlideOut) yield break;
		if(isKeyBlock) yield break;
        
		// The pointer is tested against the rectangles from LoadRes in one else-if chain, so a
		// press triggers at most one button. The isPop and isPop_sub terms pick the layer:
		// main-panel buttons need both popups closed, terms-popup buttons need the popup open and
		// the sub-popup closed, and the sub-popup OK needs only isPop_sub.
		Vector3 mp = gi.GetMousePos();		
        
        // 마우스 왼쪽 버튼 클릭
		if(Input.GetMouseButtonDown(0)){
            // 확인 버튼 클릭
			if (rcAgree.Contains(mp) && gi.isInputAvail && isPop==false && isPop_sub == false){
				// isKeyBlock is raised before the 0.2 s wait, so later UpdateSub calls ignore
				// clicks while this flow runs.
				isKeyBlock = true;
                activeBt = ACTIVE_AGREE;
                effectBt = ACTIVE_AGREE;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				SendMessage("ProvisionClear");
				yield return new WaitForSeconds(0.2f);
				
				// Without gi.IsCircleDom(), the country dialog is shown directly. On a nonzero
				// choice a fixed password is written to curUser before OnCircleNewAgree registers.
				// The DOM branch instead starts the validation chain at CircleRegisterCheck.
				if(gi.IsCircleDom()==false)
				{
					// DOM 관련 제거
					SendMessage("ShowDlgCountry");
					while (!gi.isInputAvail) yield return null;
					if (gi.dlgChoiceNum == 0) {
						isKeyBlock = false;
						yield break;
					}
					gi.curUser.passwd = "111111";
					SendMessage("OnCircleNewAgree");
				}
				else		
				{
					// DOM 회원 체크
					SendMessage("CircleRegisterCheck");
				}
			}
            // 취소 버튼 클릭
			else if (rcCancel.Contains(mp) && gi.isInputAvail && isPop==false && isPop_sub == false){
				// Cancel clears only the password; the email and nickname stay in curUser until
				// OnNewSlide clears them. The panel slides right, and 0.5 s later OnLoginSlide
				// runs and the state switches to login_controller.ACTIVE_LOGIN_ACCOUNT.
				isKeyBlock = true;
                activeBt = ACTIVE_CANCEL;
                effectBt = ACTIVE_CANCEL;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// 입력 필드 초기화
                gi.curUser.passwd = string.Empty;
                yield return new WaitForSeconds(0.2f);
                SendMessage("OutNewSlideRight");
                yield return new WaitForSeconds(0.5f);
                SendMessage("OnLoginSlide");
				SendMessage("SetState", login_controller.ACTIVE_LOGIN_ACCOUNT);
			}
            // 팝업의 확인 버튼 클릭
			else if (rcPopOk.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				
				// Proceeds only when all three boxes are ticked: it raises isKeyBlock and starts
				// CircleInRegister after 1 s. With any box unticked it waits 1 s and shows the
				// reminder text, leaving input enabled.
				activeBt = ACTIVE_POP_OK;
                effectBt = ACTIVE_POP_OK;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				// 체크 여부에 따라
				if(isProvision[0]==true && isProvision[1]==true && isProvision[2]==true)
				{
					isKeyBlock = true;
					isProvisionAgree = true;
					yield return new WaitForSeconds(1.0f);
					SendMessage("CircleInRegister");
				}
				else{
					isProvisionAgree = false;
					yield return new WaitForSeconds(1.0f);
					gi.thisObj.SendMessage("ShowDlgNotify",gi.GetText(gi.TXT_CIRCLE_PROVISION_CHECK));
				}
			}
            // 팝업의 뒤로 버튼 클릭
			else if (rcPopBack.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_BACK;
                effectBt = ACTIVE_POP_BACK;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				
				// 확인해야할 약관 초기화
				idxProvision = 0;
				yield return new WaitForSeconds(0.2f);
				ClosePop();
				yield return new WaitForSeconds(0.4f);
				SendMessage("ProvisionClear");
			}
            // 팝업의 체크 버튼 클릭
			else if (rcPopCheckClick_0.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_CHECK_0;
                effectBt = ACTIVE_POP_CHECK_0;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// Each check click flips its flag, so two taps leave the box as it was.
				isProvision[0] = isProvision[0]==true? false:true;
			}
			else if (rcPopCheckClick_1.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_CHECK_1;
                effectBt = ACTIVE_POP_CHECK_1;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				isProvision[1] = isProvision[1]==true? false:true;
			}
			else if (rcPopCheckClick_2.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_CHECK_2;
                effectBt = ACTIVE_POP_CHECK_2;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				isProvision[2] = isProvision[2]==true? false:true;
			}
			else if (rcPopView_0.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_VIEW_0;
                effectBt = ACTIVE_POP_VIEW_0;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// idxProvision is set before IsNewPop_sub because that method reads the text at
				// idxProvision to size the scroll.
				idxProvision = 0;
				SendMessage("IsNewPop_sub", true);
			}
			else if (rcPopView_1.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_VIEW_1;
                effectBt = ACTIVE_POP_VIEW_1;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				idxProvision = 1;
				SendMessage("IsNewPop_sub", true);
			}
			else if (rcPopView_2.Contains(mp) && gi.isInputAvail && isPop==true && isPop_sub == false){
				activeBt = ACTIVE_POP_VIEW_2;
                effectBt = ACTIVE_POP_VIEW_2;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				idxProvision = 2;
				SendMessage("IsNewPop_sub", true);
			}
			else if (rcPopViewAgree.Contains(mp) && gi.isInputAvail && isPop_sub == true){
				activeBt = ACTIVE_POP_VIEW_AGREE;
                effectBt = ACTIVE_POP_VIEW_AGREE;
                effectStartTime = Time.time;
				sfx.Play(play_sound.SFX_TOUCH);
				// Closes only the sub-popup after its 0.2 s highlight; it does not tick the
				// matching checkbox.
				yield return new WaitForSeconds(0.2f);
				SendMessage("ClosePop_sub");
			}
		} else if(Input.GetMouseButtonUp(0)){
			// Release clears only the pressed image. effectBt is left alone so a running highlight
			// can finish.
			activeBt = ACTIVE_NONE;
		}
        // Drag scrolling is handled after the click checks. When a click branch waits, this line
        // runs only after that wait ends.
        UpdateSlide();
    }


	#region Drag Scroll 관련
	public virtual void UpdateSlide()
    {
        // Turns a vertical drag over the scroll view into scrolling. A press records the mouse Y,
        // and a drag starts only after the pointer has moved more than 10 pixels up or down while
        // inside cursorPosition. Releasing after a drag hands over to the coast, and slideCircle
        // runs on each call whether or not a drag is active.
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            DownPosX = Input.mousePosition.y;
            isScrollClickButton = true;
        }
        else if (UnityEngine.Input.GetMouseButton(0))
        {
            if (!isScrollDragFlag)
            {
                if (DownPosX - 10 > Input.mousePosition.y || DownPosX + 10 < Input.mousePosition.y)
                {
                    if (gi.GetMousePos().x >= cursorPosition.x && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width)
                    {
                        if (gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height)
                        {
                            // When the content is no longer than the view (for example
                            // ScrollTotal_Length 1 and scrollView_Length 1), a drag never starts,
                            // and this return also skips slideCircle for this call.
                            if (ScrollTotal_Length <= scrollView_Length) return;
                            isScrollDragFlag = true;
                            // The anchor moves to the current mouse Y so scrolling starts from
                            // where the 10-pixel threshold was crossed, not from the press point.
                            DownPosX = Input.mousePosition.y;
                            DownScrollPosX = scrollPosition.y;
                            scrollStartTime = Time.time;
                        }
                    }
                    else if (gi.GetMousePos().x >= cursorPosition_info.x && gi.GetMousePos().x < cursorPosition_info.x + cursorPosition_info.width)
                    {
                        if (gi.GetMousePos().y > cursorPosition_info.y && gi.GetMousePos().y <= cursorPosition_info.y + cursorPosition_info.height)
                        {
                            isScrollDragFlag = true;
                            DownPosX = Input.mousePosition.y;
                            DownScrollPosX = scrollPosition.y;
                            scrollStartTime = Time.time;
                        }
                    }

                }
            }
        }
        else if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            if (isScrollDragFlag)
            {
                isScrollDragFlag = false;
                isScrollClickButton = false;
                isScrollMoveSlide = true;
                isScrollhalfSlide = false;
                // cursorStartTime starts the easing clock that slideCircle uses for the coast.
                cursorStartTime = Time.time;
                halfStartTime = Time.time;
            }

        }
        slideCircle();
    }

	public virtual void  slideCircle (){
		// While dragging, the new offset is the offset at drag start plus the mouse's vertical
		// movement since then.
		if (isScrollDragFlag) {
			isScrollhalfSlide = false;
			isScrollClickButton = false;
            MoveScrollX = DownScrollPosX + (Input.mousePosition.y - DownPosX);
			// The clamp chain works in slots. With scrollView_Length 1, totalLength is 0: values
			// below 0 become 0, values above rcBackSlot.height × (ScrollTotal_Length - 1) become
			// that maximum, and the two middle tests cannot hold, so in-range values reach the
			// last branch and set isScrollOutLine. For example, with slot 288 and 6 slots, -40
			// becomes 0, 1500 becomes 1440, and 700 stays 700 with isScrollOutLine true.
			float totalLength = scrollView_Length - 1;

			if(MoveScrollX < ( - rcBackSlot.height * totalLength)){
				MoveScrollX = - rcBackSlot.height * totalLength;
				isScrollOutLine = false;
			}else if (MoveScrollX >= (- rcBackSlot.height * totalLength) &&  MoveScrollX < 0) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else if (MoveScrollX > rcBackSlot.height * (ScrollTotal_Length - 1)) {
				MoveScrollX = rcBackSlot.height * (ScrollTotal_Length - 1);
				isScrollOutLine = false;
			}else if (MoveScrollX <= rcBackSlot.height * (ScrollTotal_Length - 1) && MoveScrollX > (ScrollTotal_Length - scrollView_Length) * rcBackSlot.height) {
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			}else {
				isScrollOutLine = true;
			}

			scrollPosition = new Vector2(scrollPosition.x, MoveScrollX);
			scrollStartTime_1 = Time.time;
			// moveTime is how long the drag has lasted so far; the coast divides the drag distance
			// by it.
			moveTime = scrollStartTime_1 - scrollStartTime;
		}

		if (isScrollMoveSlide) {
			// If the drag ended where it started there is nothing to coast, so the method returns
			// and isScrollMoveSlide stays set.
			if (MoveScrollX == DownScrollPosX) return;
			// For an in-range drag, the coast speed is distance over duration: moveUp = distance /
			// (moveTime × 100), with moveTime set to 0.9 when it exceeds 1. For example, 200
			// pixels in 0.5 s gives 200 / 50 = 4 pixels added on the first frame. For a clamped
			// drag, moveUp is the clamped offset itself.
			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;
			else moveRangeX = MoveScrollX;

			if (moveTime > 1) moveTime = 0.9f;
			float moveUp = moveRangeX / ((!isScrollOutLine ? 1:moveTime) * (!isScrollOutLine ?1:100));

			// Past the lower limit rcBackSlot.height × (ScrollTotal_Length - scrollView_Length),
			// the position is first pinned to that limit, and for a clamped drag moveUp is reduced
			// by it before easing.
			if (scrollPosition.y > rcBackSlot.height * (ScrollTotal_Length - scrollView_Length)) {
				scrollPosition.y = rcBackSlot.height * (ScrollTotal_Length - scrollView_Length);
				if(!isScrollOutLine)moveUp -=  scrollPosition.y;

				// Lerp from moveUp to 0 with factor (now - cursorStartTime) × 2, so the per-frame
				// step shrinks to exactly 0 after 0.5 s, which ends the coast.
				float temp  = Mathf.Lerp(moveUp, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y += temp;

				if (temp == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			} else {
				float temp  = Mathf.Lerp(moveUp, 0, (Time.time - cursorStartTime) * 2);
				scrollPosition.y += temp;

				if (temp == 0) {
					cursorStartTime = -1;
					isScrollMoveSlide = false;
					isScrollhalfSlide = true;
				}
			}
		}
	}
	#endregion

	// 최초그림
    public virtual void  DrawGUI (){
		// Draws the main panel each frame, offsetting its images, labels and text boxes by slideX;
		// the button highlights and popups use fixed positions.
		if (!isShow) return;
		
		// 슬라이드 처리
		if (isSlideIn) {
			// Lerp from the current value with a factor that grows from 0, so the motion is fast
			// at first and then slows. The factor reaches 1 after 1 s here (0.5 s for the ×2
			// slide-out), which lands slideX exactly on the target and ends the slide.
			slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time-startTime)*1);
			if (slideX == (int)slideX_end) isSlideIn = false;
		} else if (isSlideOut) {
			slideX = Mathf.Lerp(slideX, (int)slideX_end, (Time.time-startTime)*2);
			if (slideX == (int)slideX_end) isSlideOut = false;
		}else slideX = slideX_end;
		float dx = slideX;

		// 배경 이미지
        GUI.DrawTexture(new Rect(dx+rcBG.x, rcBG.y, rcBG.width, rcBG.height), btBG);
	        
        // 타이틀
        nameSt.alignment = TextAnchor.UpperCenter;
		// nameSt is shared: its alignment changes before each group of labels and returns to
		// MiddleCenter afterwards, and DrawPop changes its colour and alignment as well.
		GUI.Label(new Rect(dx + rcBG.x, rcBG.y + rcBG.height * 0.1f, rcBG.width, rcBG.height), gi.GetText(gi.TXT_CIRCLE_DOM_REGISTER_TITLE), nameSt);
		// label 설명
		nameSt.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(dx + rcBG.x + rcBG.width*0.16f, rcBG.y + rcBG.height * 0.31f, rcBG.width, gi.height*0.08f), "E-mail", nameSt);
		GUI.Label(new Rect(dx + rcBG.x + rcBG.width*0.16f, rcBG.y + rcBG.height * 0.43f, rcBG.width, gi.height*0.08f), "Password", nameSt);
		GUI.Label(new Rect(dx + rcBG.x + rcBG.width*0.16f, rcBG.y + rcBG.height * 0.55f, rcBG.width, gi.height*0.08f), "Nickname", nameSt);

		// input field 설명
		GUI.Label(new Rect(dx + rcBG.x + rcBG.width*0.68f, rcBG.y + rcBG.height * 0.31f, rcBG.width*0.3f, gi.height*0.08f), gi.GetText(gi.TXT_EMAIL_FORMAT), descSt);
		GUI.Label(new Rect(dx + rcBG.x + rcBG.width*0.68f, rcBG.y + rcBG.height * 0.43f, rcBG.width*0.3f, gi.height*0.08f), gi.GetText(gi.TXT_PASSWD_FORMAT), descSt);
		GUI.Label(new Rect(dx + rcBG.x + rcBG.width*0.68f, rcBG.y + rcBG.height * 0.55f, rcBG.width*0.3f, gi.height*0.08f), gi.GetText(gi.TXT_NICKNAME_FORMAT), descSt);
		

		nameSt.alignment = TextAnchor.MiddleCenter;
        
		
		// 입력 선
		// 스킨 설정
		GUI.skin = scrollSkin;
		// The list skin is assigned to GUI.skin for the text fields and stays in effect for the
		// rest of this frame's drawing, including the popups.
		GUI.skin.textField.font = nameSt.font;
		GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
		
		// The email and nickname boxes are drawn only while the popup is closed, and each writes
		// the edited string straight back into gi.curUser. When gi.isInputAvail is false,
		// GUI.enabled is turned off around the field so it shows but cannot be edited, then turned
		// back on.
		if(!isPop){
			if(!gi.isInputAvail) GUI.enabled = false;
			// 이메일 텍스트박스
			Rect input = new Rect(dx + rcBG.x + rcBG.width*0.32f, rcBG.y + rcBG.height * 0.31f, rcBG.width*0.34f, gi.height*0.08f);
			gi.curUser.email = GUI.TextField(input, gi.curUser.email);
			if(!gi.isInputAvail) GUI.enabled = true;
		}

		// 비밀번호 텍스트 박스
		Color temp = GUI.contentColor;
        // While the on-screen keyboard is visible, the password box's text colour is made fully
        // transparent, then restored right after the box is drawn.
        if(iPhoneKeyboard.visible) GUI.contentColor = new Color(0,0,0,0);
		if(!gi.isInputAvail) GUI.enabled = false;
		// The masked box uses '*' and accepts at most 19 characters.
		if(!isPop) gi.curUser.passwd = GUI.PasswordField(new Rect(dx + rcBG.x + rcBG.width*0.32f, rcBG.y + rcBG.height * 0.43f, rcBG.width*0.34f, gi.height*0.08f), gi.curUser.passwd ,"*"[0] , 19);
		if(!gi.isInputAvail) GUI.enabled = true;
        if(iPhoneKeyboard.visible) GUI.contentColor = temp;
        
        
		// 닉네임 텍스트 박스
		if(!isPop){
			if(!gi.isInputAvail) GUI.enabled = false;
			Rect input = new Rect(dx + rcBG.x + rcBG.width*0.32f, rcBG.y + rcBG.height * 0.55f, rcBG.width*0.34f, gi.height*0.08f);
			gi.curUser.name = GUI.TextField(input, gi.curUser.name);
			if(!gi.isInputAvail) GUI.enabled = true;
		}

		// 입력 완료 이미지
        int id = (activeBt==ACTIVE_AGREE)? 1:0;
        // Index 1 (the pressed image) is used only while activeBt names that button; the highlight
        // code resets activeBt when the effect ends.
        GUI.DrawTexture(new Rect(dx + rcAgree.x, rcAgree.y, rcAgree.width, rcAgree.height), btAgree[id]);
        id = (activeBt==ACTIVE_CANCEL)? 1:0;
        GUI.DrawTexture(new Rect(dx + rcCancel.x, rcCancel.y, rcCancel.width, rcCancel.height), btCancel[id]);
		
        
        // 확인 버튼 이펙트
        if(effectBt == ACTIVE_AGREE)
        {
            // Over 1/8 s the glow grows from 1× to 2× the button size while its alpha falls from 1
            // to 0, and the rectangle shifts left and up by half the growth so it stays centred.
            // For example, 0.0625 s in, su = 1.5, alpha is 0.5 and x moves left by a quarter of
            // the width. Lerp clamps its factor at 1, so su reaches exactly 2 and the state
            // resets.
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcAgree.x-(rcAgree.width*su-rcAgree.width)/2, rcAgree.y-(rcAgree.height*su-rcAgree.height)/2, rcAgree.width*su, rcAgree.height*su), btEffect[1]);
            // GUI.color alpha is put back to 1 so later drawing is not faded.
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
        else if(effectBt == ACTIVE_CANCEL)
        {
            // Same 1/8 s grow-and-fade for the cancel button, centred on rcCancel.
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcCancel.x-(rcCancel.width*su-rcCancel.width)/2, rcCancel.y-(rcCancel.height*su-rcCancel.height)/2, rcCancel.width*su, rcCancel.height*su), btEffect[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
        
        // 팝업
        if(isPop) DrawPop();        
		
    }

	// DOM 체크인 경우 약관 팝업
	public virtual void  DrawPop (){
        // The popup opens by growing its height from 0 to rcPop.height, centred on rcPop's middle,
        // with factor ×2 to open and ×3 to close. When the open finishes, the shared startTime is
        // reset.
        if (pop_isSlideIn) {
			pop_slideX = Mathf.Lerp(pop_slideX, rcPop.height, (Time.time-startTime)*2);
			if (pop_slideX == rcPop.height){
				pop_isSlideIn = false;
				startTime = Time.time;
			}
		} else if (pop_isSlideOut) {
			pop_slideX = Mathf.Lerp(pop_slideX, 0, (Time.time-startTime)*3);
			// Closing clears isPop only when the height is exactly 0, which the clamped Lerp
			// reaches once its factor hits 1; the input flags are cleared at the same moment.
			if (pop_slideX == 0){
				pop_isSlideOut = false;
				isPop = false;
				isEmail = false;
				isPassword = false;
				isNickname = false;
			}
		}

		// For example, with rcPop.height 384 and pop_slideX 192, yUp = 96, so the background is
		// drawn 192 pixels tall starting 96 below rcPop.y.
		float popHeight = pop_slideX;
		float yUp = rcPop.height/2 - popHeight/2;

        GUI.DrawTexture(new Rect(rcPop.x, rcPop.y + yUp, rcPop.width, popHeight), btPop);
        // 슬라이드 초기에는 그리지 않음 
        if (pop_slideX < rcPop.height/2) return;
        
		// The text, boxes and buttons appear only once the background is at least half open;
		// before that, the early return above leaves only the background drawn.
		nameSt.normal.textColor = new Color(0.3f, 0.3f, 0.3f);
		nameSt.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(rcPop.x, rcPop.y + rcPop.height*0.1f + yUp, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION), nameSt);
		nameSt.alignment =  TextAnchor.UpperLeft;
		
        nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		// The label of the provision open in the sub-popup is drawn in red. The colour is set back
		// to grey before each label so only one label is red.
		if(idxProvision == 0 && isPop_sub == true) nameSt.normal.textColor = new Color(0.8f, 0.2f, 0.2f);
		GUI.Label(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y + rcPop.height * 0.2f, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_SERVICE), nameSt);
        nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		if(idxProvision == 1 && isPop_sub == true) nameSt.normal.textColor = new Color(0.8f, 0.2f, 0.2f);
		GUI.Label(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y + rcPop.height * 0.4f, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_PERSONAL), nameSt);
        nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		if(idxProvision == 2 && isPop_sub == true) nameSt.normal.textColor = new Color(0.8f, 0.2f, 0.2f);
		GUI.Label(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y + rcPop.height * 0.6f, rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_POSITION), nameSt);
		
		nameSt.normal.textColor = new Color(0.5f, 0.5f, 0.5f);
		// 체크 버튼
		GUI.DrawTexture(new Rect(rcPopCheck_0.x, rcPopCheck_0.y, rcPopCheck_0.width, rcPopCheck_0.height), btPopCheck[1]);
		// Empty boxes are drawn for all three rows first, and check marks are layered on top for
		// the ticked rows further down.
		GUI.DrawTexture(new Rect(rcPopCheck_1.x, rcPopCheck_1.y, rcPopCheck_1.width, rcPopCheck_1.height), btPopCheck[1]);
		GUI.DrawTexture(new Rect(rcPopCheck_2.x, rcPopCheck_2.y, rcPopCheck_2.width, rcPopCheck_2.height), btPopCheck[1]);
		
        //설명
        GUI.skin.box.alignment = TextAnchor.UpperLeft;
        // GUI.skin.box is changed in place, so the left alignment, font and word wrap also apply
        // to the boxes drawn in DrawScrollView.
        GUI.skin.box.font = nameSSt.font;
        GUI.skin.box.wordWrap = true;
        GUI.Box(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y+rcPop.height*0.25f, rcPop.width*0.5f, rcPop.height*0.13f), provisionPreview[0]);
		// The second and third preview boxes are skipped when con.ProvisionValue holds fewer
		// entries.
		if(con.ProvisionValue.Count >1) GUI.Box(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y+rcPop.height*0.45f, rcPop.width*0.5f, rcPop.height*0.13f), provisionPreview[1]);
		if(con.ProvisionValue.Count > 2) GUI.Box(new Rect(rcPop.x+rcPop.width*0.07f, rcPop.y+rcPop.height*0.65f, rcPop.width*0.5f, rcPop.height*0.13f), provisionPreview[2]);
		
		// 약관 체크버튼 체크 이미지
		if(isProvision[0]) GUI.DrawTexture(new Rect(rcPopCheck_0.x, rcPopCheck_0.y, rcPopCheck_0.width, rcPopCheck_0.height), btPopCheck[0]);
		if(isProvision[1]) GUI.DrawTexture(new Rect(rcPopCheck_1.x, rcPopCheck_1.y, rcPopCheck_1.width, rcPopCheck_1.height), btPopCheck[0]);
		if(isProvision[2]) GUI.DrawTexture(new Rect(rcPopCheck_2.x, rcPopCheck_2.y, rcPopCheck_2.width, rcPopCheck_2.height), btPopCheck[0]);
		
		// 약관 자세히보기
		GUI.DrawTexture(new Rect(rcPopView_0.x, rcPopView_0.y, rcPopView_0.width, rcPopView_0.height), btPopView[0]);
		GUI.DrawTexture(new Rect(rcPopView_1.x, rcPopView_1.y, rcPopView_1.width, rcPopView_1.height), btPopView[0]);
		GUI.DrawTexture(new Rect(rcPopView_2.x, rcPopView_2.y, rcPopView_2.width, rcPopView_2.height), btPopView[0]);
		
		for(int i=0; i<3; i++)
		{
			// The rows are 20% of the popup height apart, matching the checkbox spacing, so i = 1
			// and i = 2 put the agree label beside the second and third boxes, starting just right
			// of each box and a third of the way down it.
			GUI.Label(new Rect(rcPopCheck_0.x + rcPopCheck_0.width + rcPop.width*0.01f,rcPopCheck_0.y + rcPopCheck_0.height / 3 + rcPop.height*0.2f*i,rcPop.width, rcPop.height*0.2f), gi.GetText(gi.TXT_CIRCLE_PROVISION_AGREE), nameSSt);
		}
		
		
		// 하단 동의 팝업 버튼
		GUI.DrawTexture(new Rect(rcPopOk.x, rcPopOk.y, rcPopOk.width, rcPopOk.height), btAgree[0]);
		// 뒤로버튼
		GUI.DrawTexture(new Rect(rcPopBack.x, rcPopBack.y, rcPopBack.width, rcPopBack.height), btPopBack[0]);

        // 버튼 이펙트
        if(effectBt == ACTIVE_POP_OK)
        {
            // Popup button highlights use the same 1/8 s grow-and-fade as DrawGUI and reset
            // activeBt and effectBt when su reaches 2.
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopOk.x-(rcPopOk.width*su-rcPopOk.width)/2, rcPopOk.y-(rcPopOk.height*su-rcPopOk.height)/2, rcPopOk.width*su, rcPopOk.height*su), btAgree[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
        else if(effectBt == ACTIVE_POP_BACK)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopBack.x-(rcPopBack.width*su-rcPopBack.width)/2, rcPopBack.y-(rcPopBack.height*su-rcPopBack.height)/2, rcPopBack.width*su, rcPopBack.height*su), btAgree[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
        else if(effectBt == ACTIVE_POP_CHECK_0)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopCheck_0.x-(rcPopCheck_0.width*su-rcPopCheck_0.width)/2, rcPopCheck_0.y-(rcPopCheck_0.height*su-rcPopCheck_0.height)/2, rcPopCheck_0.width*su, rcPopCheck_0.height*su), btPopCheck[0]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
        else if(effectBt == ACTIVE_POP_CHECK_1)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopCheck_1.x-(rcPopCheck_1.width*su-rcPopCheck_1.width)/2, rcPopCheck_1.y-(rcPopCheck_1.height*su-rcPopCheck_1.height)/2, rcPopCheck_1.width*su, rcPopCheck_1.height*su), btPopCheck[0]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
		else if(effectBt == ACTIVE_POP_CHECK_2)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopCheck_2.x-(rcPopCheck_2.width*su-rcPopCheck_2.width)/2, rcPopCheck_2.y-(rcPopCheck_2.height*su-rcPopCheck_2.height)/2, rcPopCheck_2.width*su, rcPopCheck_2.height*su), btPopCheck[0]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
		else if(effectBt == ACTIVE_POP_VIEW_0)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopView_0.x-(rcPopView_0.width*su-rcPopView_0.width)/2, rcPopView_0.y-(rcPopView_0.height*su-rcPopView_0.height)/2, rcPopView_0.width*su, rcPopView_0.height*su), btPopView[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
		else if(effectBt == ACTIVE_POP_VIEW_1)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopView_1.x-(rcPopView_1.width*su-rcPopView_1.width)/2, rcPopView_1.y-(rcPopView_1.height*su-rcPopView_1.height)/2, rcPopView_1.width*su, rcPopView_1.height*su), btPopView[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }
		else if(effectBt == ACTIVE_POP_VIEW_2)
        {
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopView_2.x-(rcPopView_2.width*su-rcPopView_2.width)/2, rcPopView_2.y-(rcPopView_2.height*su-rcPopView_2.height)/2, rcPopView_2.width*su, rcPopView_2.height*su), btPopView[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
        }

		// DOM에서 체크시 약관보기 버튼을 눌렀을 경우 스트롤 목록 나오게
		if(isPop_sub) DrawPop_sub();
    }
	
	// DOM에서 체크 인 경우 체크 - 약관보기 팝업
	public virtual void  DrawPop_sub (){
		// 약관보기 팝업 슬라이드 인지 아웃인지
		 if (popsub_isSlideIn) {
			// popsub_slideX eases between 0 and rcPop_sub.height, but the background is always
			// drawn at full height. The value only decides when isPop_sub turns false on close.
			popsub_slideX = Mathf.Lerp(popsub_slideX, rcPop_sub.height, (Time.time-startTime)*2);
			if (popsub_slideX == rcPop_sub.height){
				popsub_isSlideIn = false;
				startTime = Time.time;
			}
		} else if (popsub_isSlideOut) {
			popsub_slideX = Mathf.Lerp(popsub_slideX, 0, (Time.time-startTime)*3);
			if (popsub_slideX == 0){
				popsub_isSlideOut = false;
				isPop_sub = false;
			}
		}

		float popHeight = rcPop_sub.height;

        GUI.DrawTexture(new Rect(rcPop_sub.x, rcPop_sub.y, rcPop_sub.width, popHeight), btPop);
		
        nameSt.normal.textColor = new Color(0.3f, 0.3f, 0.3f);

		GUI.skin = scrollSkin;
		// The view is 0.6 of a slot tall times scrollView_Length and starts 20% of a slot below
		// rcBackSlot's top. For example, a 288-pixel slot gives a 172.8-pixel view starting 57.6
		// pixels down.
		DrawScrollView(rcPop_sub.x , rcBackSlot.y + rcBackSlot.height*0.2f, rcBackSlot.width, (rcBackSlot.height - rcBackSlot.height*0.4f)*scrollView_Length);
		
		// The OK image is drawn after the scroll view, so it sits on top of the text.
		GUI.DrawTexture(new Rect(rcPopViewAgree.x, rcPopViewAgree.y, rcPopViewAgree.width, rcPopViewAgree.height), btPopsubOk[0]);
		
		if(effectBt == ACTIVE_POP_VIEW_AGREE)
		{
            float su = Mathf.Lerp(1, 2, (Time.time-effectStartTime)*8);
            float fn = Mathf.Lerp(1, 0, (Time.time-effectStartTime)*8);
            float af = fn;
            Color ac = GUI.color; ac.a = af; GUI.color = ac;
            GUI.DrawTexture(new Rect(rcPopViewAgree.x-(rcPopViewAgree.width*su-rcPopViewAgree.width)/2, rcPopViewAgree.y-(rcPopViewAgree.height*su-rcPopViewAgree.height)/2, rcPopViewAgree.width*su, rcPopViewAgree.height*su), btPopsubOk[1]);
            float rfn = 1;
            Color rfc = GUI.color; rfc.a = rfn; GUI.color = rfc;
            if(su == 2){
                effectStartTime = -1;
                effectBt = ACTIVE_NONE;
                activeBt = ACTIVE_NONE;
            }
		}
	}
	
	// 약관보기 스크롤 뷰 그리기
	public virtual void  DrawScrollView (float x , float y, float w , float h ){
		// cursorPosition is stored here and read by UpdateSlide on later calls, so a drag can
		// start only after the sub-popup has been drawn.
		cursorPosition = new Rect(x, y, w, h);
		float temp;
        temp = scrollPosition.y >= 0 ? 0 : scrollPosition.y;
        // The content rectangle is stretched to cover the current offset. A negative
        // scrollPosition.y moves its top up to that value, and an offset past rcBackSlot.height ×
        // (ScrollTotal_Length - scrollView_Length) adds the overshoot to the height. For example,
        // with slot 288, 6 slots and 1 visible, the limit is 1440, and at offset 1500 the height
        // is 1500 - 1440 + 1728 = 1788.
        float height = scrollPosition.y <= rcBackSlot.height * (ScrollTotal_Length - scrollView_Length) ? rcBackSlot.height * ScrollTotal_Length : (scrollPosition.y - rcBackSlot.height * (ScrollTotal_Length - scrollView_Length) + rcBackSlot.height * ScrollTotal_Length);
        scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition ,new Rect(0 ,temp , rcBackSlot.width, height) );
		for (int i = 0; i < ScrollTotal_Length; i++){
			// The text is read from con.ProvisionValue each frame, so the sub-popup shows the full
			// untruncated text; nothing is drawn when idxProvision is past the end of the list.
			if(con.ProvisionValue.Count > idxProvision)
			{
				staticStr = con.ProvisionValue[idxProvision] as string;
				// The box is as tall as the whole content rectangle, so the text scrolls inside
				// it.
				GUI.Box(new Rect(rcPop_sub.width * 0.1f,0, rcPop_sub.width-rcPop_sub.width * 0.2f, height), staticStr);
			}
		}
		GUI.EndScrollView();
	}
}
