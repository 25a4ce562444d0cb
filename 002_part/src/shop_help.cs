using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class shop_help : MonoBehaviour {

	/*--------------------------------------------------
			선언 부분
	----------------------------------------------------*/

	// 게임 정보
	game_info gi;
	play_sound sfx;		// 효과음 조사.
	play_bgm bgm;		// 배경음 조사.
	
	// BackGround texture
	Texture2D btBG;
	Texture2D btBG_top;
	Texture2D btTitle;
	Texture2D[] btBack;
	Texture2D[] btPage;
	Texture2D btPage_3;
	Texture2D btPage_4;
	
	// 영역지정
	Rect rcBG;
	Rect rcBG_top;
	Rect rcTitle;
	Rect rcBack;
	Rect rcPage0, rcPage1, rcPage2, rcPage3, rcPage4, rcPage5, rcPage4_0;
	
	// 기타
	float scale;			// 화면 비율 값
	float startTextTime;	//텍스트 애니메이션시간 : 시삭시간
	bool isShow;
	bool isLoaded;			// 리소스 로딩 완료 되었는가?
	bool isKeyBlock;		// 버튼 활성화 불가
	bool isSlideIn;			// 슬라이드인 중?
	bool isSlideOut;		// 슬라이드아웃 중?
	int slideX;				// 슬라이드시 x좌표
	
	// 활성화 버튼 지정용 변수
	public static int ACTIVE_HELP;
	public static int ACTIVE_NONE = -1;
	public static int ACTIVE_BACK = 1;
	int activeBt = ACTIVE_NONE;			// 현재 클릭된 버튼
	int effectBt = ACTIVE_NONE;			// 현재 이펙트 중인 버튼
	float effectStartTime =0;			// 버튼 이펙트 시간
	
	/*--------------------------------------------------
			도움말 펑션 라이브러리 시작
	----------------------------------------------------*/
	
	// 변수 선언
	GUIStyle nameSt;		// 내용글자 검정.
	GUIStyle nameSt_y;		// 내용글자 갈색.
	GUIStyle nameLSt;		// 타이틀 글자 red.
	// 도움말 슬라이드 관련 변수 선언

	int ACTIVE_SHOP_NONE = -1;		// 슬라이드 관련

	Rect rcBackSlot;							// BG 슬라이드 안에 Slot 사이즈

	Vector2 scrollPosition = Vector2.zero;		// 가로 슬라이드 움직임 zone 적용

	Rect cursorPosition;						// 슬라이드 터치 커서
	float DownPosX, DownScrollPosX;				// 선택 좌표.
	
	// 드래그 & 마우스 Down without motion 체크
	float moveRangeX;
	float moveTime;
	float MoveScrollX;
	// Flag
	bool isScrollDragFlag = false;		// zone 을 드래그 중 일때
	bool isScrollClickButton = false;	// zone 을 클릭할 때
	bool isScrollMoveSlide = false;		// zone 을 움직일 때
	bool isScrollhalfSlide = false;		// zone 을 슬라이드 시 BG 절반위치까지 움직이도록
	bool isScrollSelectCharSlide = false;	// zone 을 움직이다 클릭할 때
	bool isScrollOutLine = false;		// zone 라인 이상으로 움직일 때, 순간 이동시
	
	int scrollTotal_Length = 7;			// 슬라이드 전체 길이
	int scrollView_Length = 3;			// 슬라이드 한번에 보여지는 최대 길이
	int scrollPage = 0;					// 슬라이드 현 page
	
	// Flag timer
	float cursorStartTime;				// Drag flag timer
	float scrollStartTime;
	float halfStartTime;				// full page에서 half page로 돌아가기 전 timer
	float moveStartTime;				// 움직이기 시작할 때 체크하는 timer

	// 파일로드 버튼 관련
	// load from ab
	public GUISkin scrollSkin;
	

	// 도움말 텍스트
	Array TextLists = new Array();
	
	// 에셋번들 매니져
	assetbundle_manager abm = null;			// 메메저 오브젝트
	AssetBundle ab = null;					// 리소스를 담는 에셋번들 변수

	// 페이지 그리기용
	float x;
	int startText;

	/*--------------------------------------------------
			함수 부분
	----------------------------------------------------*/
	// 리소스 로딩
	public virtual IEnumerator LoadRes() {

		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		
		// 에셋번들을 로딩되어 있지 않을때만
		if (!ab) 
		{
			// 에셋번들 매니져 객체 찾기
			abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));
			
			// 에셋번들이 있는 path값
			string path = gi.GetAssetBundlePath() + "help_shop.ab";
			// 비동기 함수를 에셋번들을 가진 곳을 넘겨준다.
			// 비동기 로딩함수를 순차적으로 실행한다.
			yield return abm.StartCoroutine(abm.LoadAsset(path));
			// 에셋번들 로딩이 모두 끝남을 뜻한다.
			// 에셋번들을 넘겨줘 변수에 넣는다.
			ab = abm.GetAssetObj(path);
		}
		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		btBG = (Texture2D)ab.Load("Sub_Help_Bg", typeof(Texture2D));
		btBG_top = (Texture2D)ab.Load("Main_Menu_Bg", typeof(Texture2D));
		btTitle = (Texture2D)ab.Load("Sub_Title_Help", typeof(Texture2D));
		
		btBack = new Texture2D[3];
		btBack[0] = (Texture2D)ab.Load("Btn_Back_no", typeof(Texture2D));
		btBack[1] = (Texture2D)ab.Load("Btn_Back_pr", typeof(Texture2D));
		btBack[2] = (Texture2D)ab.Load("Btn_Back_eff", typeof(Texture2D));
		
		btPage = new Texture2D[5];
		btPage[0] = (Texture2D)ab.Load("help_05", typeof(Texture2D));
		btPage[1] = (Texture2D)ab.Load("help_06", typeof(Texture2D));
		btPage[2] = (Texture2D)ab.Load("help_08", typeof(Texture2D));
		btPage[3] = (Texture2D)ab.Load("help_09", typeof(Texture2D));
		btPage[4] = (Texture2D)ab.Load("help_10", typeof(Texture2D));
		btPage_3 = (Texture2D)ab.Load("help_07", typeof(Texture2D));
		btPage_4 = (Texture2D)ab.Load("Mark_Soldout", typeof(Texture2D));
		
		scale = gi.GetScale();
		// 원하는 위치잡고 개체 크기를 조절할 수 있는 Rect
		rcBG = new Rect(gi.width*0, gi.height*0.18f, btBG.width*scale, btBG.height*scale);
		// The top bar height is the scaled back button height plus 10% of its unscaled height.
		rcBG_top = new Rect(0, 0, gi.width, btBack[0].height*scale +  btBack[0].height*0.1f);
		rcTitle = new Rect(rcBG_top.x + rcBG_top.width*0.01f, rcBG_top.y + rcBG_top.height*0.1f, btTitle.width*scale, btTitle.height*scale);
		rcBack = new Rect(gi.width*0.9f, rcBG_top.height*0.05f, btBack[0].width*scale, btBack[0].height*scale);
		rcPage0 = new Rect(0, 0, btPage[0].width*scale*1.1f, btPage[0].height*scale*1.1f);
		rcPage1 = new Rect(0, 0, btPage[1].width*scale*1.1f, btPage[1].height*scale*1.1f);
		rcPage2 = new Rect(0, 0, btPage_3.width*scale*0.9f, btPage_3.height*scale*0.9f);
		rcPage3 = new Rect(0, 0, btPage[2].width*scale*1.1f, btPage[2].height*scale*1.1f);
		rcPage4 = new Rect(0, 0, btPage[3].width*scale*1.25f, btPage[3].height*scale*1.25f);
		rcPage5 = new Rect(0, 0, btPage[4].width*scale*1.25f, btPage[4].height*scale*1.25f);
		rcPage4_0 = new Rect(0, 0, btPage_4.width*scale*0.8f, btPage_4.height*scale*0.8f);
		
		scrollTotal_Length = 4;
		scrollPage = 1 ;
		// The arguments give 4 pages in total, a view count of 1 (scrollPage was just set to 1)
		// and a start page of 0. With a view count of 1, a drag is held between 0 and 3 slot
		// widths. Only pages 0 to 3 are drawn, so TextLists needs at least 15 entries.
		ShowHelpSlider(20,40,scrollTotal_Length,scrollPage, 0);

		// Set last: DrawGUI and UpdateSub do nothing until every texture and Rect above exists.
		isLoaded = true;
	}
	
	// 리소스 언로드
	public virtual void UnloadResources() {
		if(ab)
		{
			abm.UnloadAsset(ab);
			ab = null;
			abm = null;
		}
	}
	
	public virtual void ShowHelpSlider(int sx, int sy, int total, int viewCount, int page) {		// 슬라이드 호출과 동시에 setting.
		scrollTotal_Length = total;
		scrollView_Length = viewCount;
		scrollPage = page;
		rcBackSlot = new Rect(sx, sy, btBG.width*scale, btBG.height*scale);
		// The strip offset is one slot width per page. For example, a 400-wide slot on page 2
		// gives x = 800.
		scrollPosition.x = rcBackSlot.width * scrollPage;
	
	}

	// 화면 표시
	public virtual void ShowHelp() {			// 창 열릴 때 함수

		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
		bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));		// GME 정보 불러오기.

		font_list fList = (font_list)GameObject.Find("GameInfo").GetComponent(typeof(font_list));
		
		nameSt = new GUIStyle();										// 도움말 슬라이드 text box style
		nameSt.wordWrap = true;
		nameSt.alignment = TextAnchor.UpperLeft;
		nameSt.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		// Screens taller than 320 use the larger fonts.
		if(gi.height>320)
			nameSt.font = fList.han12;
		else
			nameSt.font = fList.han9;
		
		nameSt_y = new GUIStyle();
		nameSt_y.wordWrap = true;
		nameSt_y.alignment = TextAnchor.UpperLeft;
		nameSt_y.normal.textColor = new Color(0.80f, 0.66f, 0.275f);
		if(gi.height>320)
			nameSt_y.font = fList.han12;
		else
			nameSt_y.font = fList.han9;
		
		nameLSt = new GUIStyle();
		nameLSt.alignment = TextAnchor.UpperLeft;
		nameLSt.normal.textColor = new Color(1.0f, 0, 0);
		if(gi.height>320)
			nameLSt.font = fList.han19;
		else
			nameLSt.font = fList.han12;

		// The slide-in timing in DrawGUI is measured from here.
		startTextTime = Time.time;		// 텍스트 애니 타이머 시작
		isSlideIn = true;				// 슬라이드 인
		isSlideOut = false;				// 슬라이드 종료

		isShow = true;
		
		// 버튼 활성화 초기화
		activeBt = ACTIVE_NONE;
		effectBt = ACTIVE_NONE;
		effectStartTime = 0;
		slideX = gi.width;
	}
	
	public virtual IEnumerator ShopHelpSlide(int page) 
	{
		// 리소스 로딩
		yield return StartCoroutine(LoadRes());
		
		// 슬라이드 옵션
		startTextTime = Time.time;
		isSlideIn = true;
		isSlideOut = false;

		// This runs after LoadRes, so it replaces the page 0 set there. Slide-in in DrawGUI then
		// eases the strip from 0 to this page.
		scrollPage = page;
	}

	public virtual void helpTextList(Array list) 
	{
		TextLists = list;
	}
	// 뒤로가기 버튼 눌렸을때
	public virtual IEnumerator OnClickedBack() {
		activeBt = ACTIVE_BACK;	// 이벤트 설정
		effectBt = ACTIVE_BACK;	// 이펙트 버튼 설정
		effectStartTime = Time.time;

		// 슬라이드 아웃 설정
		isSlideOut = true;
		startTextTime = Time.time;

		sfx.Play(play_sound.SFX_TOUCH);

		// The parent state is restored 0.3 s after the press, while the slide-out in DrawGUI is
		// still running (it ends at about 0.5 s). The unload happens later, in DrawGUI.
		yield return new WaitForSeconds(.3f);
		
		// 뒤로 보내버리기. 부모에게 돌아간다.
		
		SendMessage("SetBeforeStateShop");
	}
	
	/*---- for update ----*/
	// 업데이트가 구분되있는건 클라이언트로 업데이트 시 가능한 기능들만 넣을 생각임.

	public virtual void UpdateSub()
	{
		// Input is ignored while sliding in or out. This stops a second back press, or a drag,
		// from starting during the transition.
		if(!isShow || isSlideIn || isSlideOut || !isLoaded) 
			return;

		// 키보드 esc 키가 눌렸을때 처리 [뒤로가기]
		if(Input.GetKeyDown(KeyCode.Escape))
		{		
			// Escape and the back button both go through SendMessage, so the same coroutine
			// handles both paths.
			SendMessage("OnClickedBack");
		}
		else
		{
			Vector3 vMousePos1 = gi.GetMousePos();
			// 만약 마우스가 clicking, 그리고 Point가 rcBack 내에 존재하면 OnClickedBack 함수 호출
			if(Input.GetMouseButtonDown(0) && rcBack.Contains(vMousePos1))	// 버튼 눌렸을 때
				SendMessage("OnClickedBack");//	rcBack.Contains(vMousePos) -> 뒤로가기 버튼 터치
		
		
			UpdateSlide();
		}
	}

	// 도움말 슬라이드 update
	public virtual void UpdateSlide()	//==============================도움말 슬라이드
	{
		// Drag flag control
		if(Input.GetMouseButtonDown(0)) 
		{
			DownPosX = gi.GetMousePos().x;	// 다운포지션 잡을때 X값 적용
			isScrollClickButton = true;		// 단순 클릭 상태일때
		} 
		else if (Input.GetMouseButton(0)) 
		{
			// A press becomes a drag only after the pointer moves more than 10 pixels horizontally
			// from the down point, and only inside the strip area recorded by DrawScroll.
			if (!isScrollDragFlag && (DownPosX-10 > Input.mousePosition.x || DownPosX+10 < Input.mousePosition.x) && gi.GetMousePos().x >= cursorPosition.x
			        && gi.GetMousePos().x < cursorPosition.x + cursorPosition.width 
					&& gi.GetMousePos().y > cursorPosition.y && gi.GetMousePos().y <= cursorPosition.y + cursorPosition.height) 
			{
				// When every page fits in the view, no drag is allowed.
				if (scrollTotal_Length <= scrollView_Length) return;	// 표시 전체 길이와 보여지는 길이가 동일하거나 작으면 return
				
				isScrollDragFlag = true;		// 드래그 일때 flag
				
				// The down point and scroll offset are re-based here, so the drag starts without a
				// jump past the 10-pixel dead zone.
				DownPosX = gi.GetMousePos().x;	// 드래그 시작 시 X값 체크
				DownScrollPosX = scrollPosition.x;

				scrollStartTime = Time.time;	// 스크롤 체크 시작 시간
			}
		}
		else if (Input.GetMouseButtonUp(0) && isScrollDragFlag) 
		{
			isScrollDragFlag = false;		// 마우스 up 시 flag 들을 초기화 시킨다.
			isScrollClickButton = false;
			isScrollMoveSlide = true;

			isScrollhalfSlide = false;		// BG full 슬라이드이기 때문에. half shot 방지
			
			cursorStartTime = Time.time;	// up 후 slide 속도 조절하기위한 타이머
			halfStartTime = Time.time;		// up 시 half slide timer
		}
		
		// Drag and Action
		if(isScrollDragFlag) 
		{
			isScrollhalfSlide = false;					// BG full 슬라이드이기 때문에. half shot 방지
			
			isScrollClickButton = false;
			// The strip follows the finger in the opposite direction. Dragging right by 100 from
			// offset 400 gives 300.
			MoveScrollX = DownScrollPosX - (gi.GetMousePos().x - DownPosX);	// MoveScrollX 로 슬라이드 움직임을 최종적으로 제어한다.
			
			if (gi.GetMousePos().x - DownPosX>-10 && gi.GetMousePos().x - DownPosX < 10) isScrollClickButton = true;
			// 보정 값
			float ShowItemWidth = scrollView_Length - 1;
			float minValue = 0;
			// 보정 값에 따라 Slide 의 라인을 벗어나는 걸 체크해서 동작시킴
			if(MoveScrollX < - (rcBackSlot.width * ShowItemWidth)) 
			{	// 최소 아이템 개수
				MoveScrollX = - (rcBackSlot.width * ShowItemWidth);
				isScrollOutLine = false;
			} 
			else if ( MoveScrollX >= -(rcBackSlot.width * ShowItemWidth)
					&& MoveScrollX < minValue)	// 기본 움직임
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} 
			else if(MoveScrollX > rcBackSlot.width * (scrollTotal_Length - 1)) 
			{	// 최대치까지 움직일 때
				MoveScrollX = rcBackSlot.width * (scrollTotal_Length - 1);
				isScrollOutLine = false;
			} 
			else if(MoveScrollX <= rcBackSlot.width * (scrollTotal_Length - 1) 
				   && MoveScrollX > (scrollTotal_Length - scrollView_Length) * rcBackSlot.width)
			{
				MoveScrollX = MoveScrollX;
				isScrollOutLine = false;
			} 
			else 
			{	// 그 외.(마지막 케이스만 남는다.)
				// Only a value between 0 and (total - view) slot widths reaches here. Only this
				// case feeds a fling in the move-after-drag step.
				isScrollOutLine = true;
			}		
			
			// 슬라이드 움직이기
			scrollPosition = new Vector2(MoveScrollX,scrollPosition.y);	// 슬라이드 포지션 이동시켜주는 unity script
			
			moveStartTime = Time.time;		// 스크롤 체크 끝난 시간
			// This is the time from drag start to the latest drag frame. It later sets the fling
			// speed.
			moveTime = moveStartTime-scrollStartTime;	// 이동 시간
		}
		
		// Move After Drag
		if(isScrollMoveSlide) 
		{
			// If the drag ended where it started, nothing below runs. The move flag stays set
			// until the next drag changes MoveScrollX.
			if(MoveScrollX == DownScrollPosX) return;	// 캐릭터 지정용 조건문이었목.
			
			if (isScrollOutLine) moveRangeX = MoveScrollX - DownScrollPosX;	// 움직일 범위
			else moveRangeX = 0;
			
			// Any drag longer than 1 s is treated as 0.9 s, which keeps the divisor below 90.
			if(moveTime > 1.0f) moveTime = 0.9f;										// 움직임시간 보정값.
			
			// Without a fling the step is 0. With one, step = range / (moveTime * 100). For
			// example, 300 px in 0.5 s gives a first step of 6.
			float smooth_moveX = moveRangeX / ((isScrollOutLine? moveTime:1)* (!isScrollOutLine? 1:100));		// 밀린 만큼에 속도를 조절
			
			// Past the last page start, the offset is clamped back before easing.
			if(scrollPosition.x > rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) 
			{		// max value
				scrollPosition.x = rcBackSlot.width * (scrollTotal_Length - scrollView_Length);
				if(!isScrollOutLine) smooth_moveX -= scrollPosition.x;
				
				
				// Lerp clamps t to 1, so the step shrinks to exactly 0 after 0.5 s. That ends the
				// fling and starts snapping.
				float temp = Mathf.Lerp(smooth_moveX, 0, (Time.time-cursorStartTime) * 2);	// value, 0 , 시간을 조절해서 moveRange 의 속도를 컨트롤
				scrollPosition.x += temp;	// ease in ease out 속도 컨트롤
				
				if (temp == 0) 
				{		// 슬라이드 움직임의 끝
					cursorStartTime = -1;
					isScrollMoveSlide = false;						// 이동 종료 flag

					isScrollhalfSlide = true;						// BG half move flag
				}
			} 
			else 
			{																				// normal value
				float temp = Mathf.Lerp(smooth_moveX, 0, (Time.time-cursorStartTime) * 2); // value, 0 , 시간을 조절해서 moveRange 의 속도를 컨트롤
				scrollPosition.x += temp;		// ease in ease out 속도 컨트롤 - 실질적인 이동
				
				if (temp == 0) 	// 슬라이드 움직임의 끝
				{						
					cursorStartTime = -1;
					isScrollMoveSlide = false;						// 이동 종료 flag
				
					isScrollhalfSlide = true;						// BG half move flag
				}
			}
		}

		if(isScrollhalfSlide){			// 드래그후 슬라이드 half 처리

			// The remainder is how far the offset sits past the last page start. With width 400
			// and x 950, the remainder is 150.
			float scroll_half_check = scrollPosition.x % rcBackSlot.width;			// 드래그 string 후 해당하는 인덱스 속에서 half 처리를 위한 계산값

			// At half a slot or more, the strip moves forward to the next page start. Below half,
			// it moves back. So x 950 returns to 800.
			if(scroll_half_check >= rcBackSlot.width/2){		// BG half 가 있고 좌우 이동 처리
				// The step is recomputed from the new remainder every frame and is added each
				// time, so the snap finishes well before t reaches 1 (20 s).
				float temp = Mathf.Lerp(0, rcBackSlot.width - scroll_half_check, (Time.time-halfStartTime) * 0.05f);
				scrollPosition.x += temp;
				// An exact float match ends the snap. Until then the flag keeps the snap running
				// every frame.
				if ( temp == rcBackSlot.width - scroll_half_check) {	// 슬라이드 움직임의 끝(half) 
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
			else if(scroll_half_check < rcBackSlot.width/2){			// BG half 가 있고 좌우 이동 처리
				float temp = Mathf.Lerp(0, scroll_half_check, (Time.time-halfStartTime) * 0.05f);
				scrollPosition.x -= temp;
				if ( temp == scroll_half_check) {		// 슬라이드 움직임의 끝(half) 
					halfStartTime = -1;
					isScrollhalfSlide = false;
				}
			}
		}
	}
	
	
	/*---- for draw ----*/
	public virtual void DrawGUI() {
		if(!isShow || !isLoaded) return;
		
		if(isSlideIn) 
		{
			// The screen eases in from the right, starting at gi.width in ShowHelp. Lerp reaches
			// the target exactly after 0.5 s, and the strip has already reached its page by then
			// (after 1/3 s), so the equality checks end the slide-in.
			slideX = (int)Mathf.Lerp(slideX, rcBG.x, (Time.time - startTextTime) * 2);
			scrollPosition.x = Mathf.Lerp(0, (int)(rcBackSlot.width * scrollPage), (Time.time - startTextTime) * 3);
			if(slideX == (int)rcBG.x && scrollPosition.x == (int)(rcBackSlot.width * scrollPage)) // 슬라이드 인 완료시점인가?
				isSlideIn= false;
		}
		else if(isSlideOut)
		{
			slideX = (int)Mathf.Lerp(slideX, gi.width + 10, (Time.time - startTextTime) * 2);
			// The slide-out ends at 0.5 s. Textures are released only then, because they are drawn
			// until the screen is off-screen.
			if(slideX == (int)(gi.width + 10))	// 슬라이드 완료시 언로드 호출
			{
				isSlideOut = false;
				UnloadResources();
			}
		}
		else
			slideX = (int)rcBG.x;
		
		int y = 0;
		GUI.DrawTexture(new Rect(0, y, rcBG_top.width, rcBG_top.height), btBG_top);

		// The blank skin must be active before DrawScroll, because TextWidth measures with
		// scrollSkin's Box style.
		GUI.skin = scrollSkin;
		DrawScroll(slideX + 0, rcBG_top.height * 1.2f, gi.width, rcBG.height);

		// 탑 영역 그리기
		GUI.DrawTexture(new Rect(slideX + rcTitle.x, rcTitle.y, rcTitle.width, rcTitle.height), btTitle);
		
		// 버튼
		int idx;
		
		// --- 후퇴(뒤로가기) 버튼 draw
		idx = (activeBt == ACTIVE_BACK) ?  1 : 0;
		GUI.DrawTexture(
			new Rect( slideX + rcBack.x, rcBack.y, rcBack.width, rcBack.height),		// x좌표는 슬라이드 과정 중에 이동되는 값을 넣어준다.
			btBack[idx]);
		
		// ---- back Btn active
		if(effectBt == ACTIVE_BACK)
		{
			// This local scale hides the field. The effect grows the button to 3x while fading it
			// out over 1/8 s.
			float scale = Mathf.Lerp(1.0f, 3.0f, (Time.time - effectStartTime) * 8);
			float alpha = Mathf.Lerp(1.0f, 0.0f, (Time.time - effectStartTime) * 8);
			
			float tempA = alpha;
			Color tempC = GUI.color;
			tempC.a = tempA;
			GUI.color = tempC;
			
			GUI.DrawTexture(
				new Rect(rcBack.x - (rcBack.width*scale-rcBack.width) / 2,
					rcBack.y - (rcBack.height*scale-rcBack.height) / 2,
					rcBack.width*scale, rcBack.height*scale),
				btBack[2]);
			
			// Alpha is restored so later GUI draws are not faded.
			float tempA1 = 1;
			Color tempC1 = GUI.color;
			tempC1.a = tempA1;
			GUI.color = tempC1;
			
			// Lerp clamps at 1, so 3.0 is reached exactly and the effect clears.
			if(scale == 3.0f) {
				effectBt = ACTIVE_NONE;				// 버튼 이펙트 초기화
				activeBt = ACTIVE_NONE;				// 버튼 상태 초기화
				effectStartTime = -1;
			}
		}
	}
	
	public virtual void DrawScroll(float x, float y, float w, float h) 
	{
		cursorPosition = new Rect(x, y, w, h);	// 슬라이드 마우스 커서
		
		float min_left = 0;		// 왼쪽에서 움직임
		// The content rect starts at a negative offset when the view has been pushed left, so
		// BeginScrollView keeps that position instead of clamping it.
		if(scrollPosition.x >= 0) 
			min_left = 0;	// 0이상일시
		else 					
			min_left = scrollPosition.x;	// 0이하(하이퍼 링크 시 -로 됨)일시
		
		float max_right = 0;
		// Past the last page start, the content is widened by the overshoot so the view can sit
		// there.
		if(scrollPosition.x <= rcBackSlot.width * (scrollTotal_Length - scrollView_Length)) 
			max_right = rcBackSlot.width * scrollTotal_Length;	// 전체 길이가 보이는곳(오른쪽 끝)까지보인 후 값 넣어줌
		else 
			max_right = scrollPosition.x - rcBackSlot.width * (scrollTotal_Length - scrollView_Length) + rcBackSlot.width * scrollTotal_Length;	// 마지막 케이스 값 넣어줌

		// The content is padded on both sides by the gap between the screen and the background
		// width.
		scrollPosition = GUI.BeginScrollView(cursorPosition, scrollPosition, new Rect(min_left-(gi.width-rcBG.width)/2, 0, max_right+(gi.width-rcBG.width), rcBackSlot.height), false, false);
		
		// A page is drawn only when it lies within the view plus a 0.2-slot margin. With view 1,
		// that means a page whose start is under 1.2 slots to the right of the offset and under
		// 1.2 slots to the left.
		for(int i=0 ; i<scrollTotal_Length; i++) 
			if (scrollPosition.x - rcBackSlot.width * i >= -rcBackSlot.width * (scrollView_Length + 0.2f) && 	// 슬라이드 그래픽을 그려줄 최소&최대 범위를 지정
		        	scrollPosition.x - rcBackSlot.width * i < rcBackSlot.width * 1.2f) 	// -----------------------------------
			{
				// 슬라이드 해당 영역
				GUI.DrawTexture(
					new Rect(rcBackSlot.width * i, 0, rcBackSlot.width, rcBackSlot.height),
					btBG);
				GUI.Label(new Rect(
					rcBackSlot.width * i + rcBackSlot.width * 0.91f, rcBackSlot.height * 0.05f, 40, 30), "(" + (i + 1) + "/" + scrollTotal_Length + ")", nameSt);

				// Pages beyond index 5 draw only the background and page counter.
				switch (i) {
				case 0:
					DrawHelpPage_0();
					break;
				case 1:
					DrawHelpPage_1();
					break;
				case 2:
					DrawHelpPage_2();
					break;
				case 3:
					DrawHelpPage_3();
					break;
				case 4:
					DrawHelpPage_4();
					break;
				case 5:
					DrawHelpPage_5();
					break;
			}
		}		

		GUI.EndScrollView();
	}

	/// <summary>
	/// Uses TextLists[0..2]: a title, then two lines under the picture.
	/// </summary>
	public virtual void DrawHelpPage_0() 	// 상점 0 page
	{
		// 상점 설명 영역
		x = rcBackSlot.width * 0;
		startText = 0;
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.05f,	rcBackSlot.height * 0.05f,	// 타이틀 < 아군 상점 >
				rcBackSlot.width, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.DrawTexture(		// < 1page 하단 그림 >
				new Rect(
					rcBackSlot.width * 0 + rcBackSlot.width * 0.2f,
					rcBackSlot.height * 0.2f,
					rcPage0.width, rcPage0.height),
				btPage[0]);

		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.85f,		// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.9f,		// 텍스트 -우상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 2], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
	}
	
	/// <summary>
	/// Uses TextLists[3..6].
	/// </summary>
	public virtual void DrawHelpPage_1() 	// 상점 1page
	{
		// 상점 설명 영역
		float x = rcBackSlot.width * 1;
		startText = 3;
		GUI.Label(new Rect(x + rcBackSlot.width *0.05f, rcBackSlot.height * 0.05f,		// 타이틀 < 적군 상점 >
					rcBackSlot.width, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.2f,		// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x + rcBackSlot.width *0.1f,	rcBackSlot.height * 0.27f,		// 텍스트 -우상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 2], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.34f,		// 텍스트 -좌하
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 3], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.DrawTexture(		// < 1page 하단 그림 >
				new Rect(
						rcBackSlot.width * 1+ rcBackSlot.width * 0.1f,
						rcBackSlot.height * 0.42f,
						rcPage1.width, rcPage1.height),
				btPage[1]);
	}

	/// <summary>
	/// Uses TextLists[7..8]. Entries 9 to 11 are not read by any page.
	/// </summary>
	public virtual void DrawHelpPage_2() 	// 상점 2 page
	{
		// 상점 설명 영역
		x = rcBackSlot.width * 2 ;
		startText = 7;
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.05f,	rcBackSlot.height * 0.05f,	// 타이틀 < 사들인 물건 >
				rcBackSlot.width, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.2f,	// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.DrawTexture(		// < 2page 상단 그림 >
				new Rect( 
				         	x + rcBackSlot.width * 0.1f,
							rcBackSlot.height * 0.3f,
							btPage_3.width*scale, btPage_3.height*scale),
				btPage_3);
	}

	/// <summary>
	/// Uses TextLists[12..14]. The second picture is drawn at 0.8 of its size.
	/// </summary>
	public virtual void DrawHelpPage_3() 	// 상점 3 page
	{
		// 상점 설명 영역
		float x = rcBackSlot.width * 3;
		startText = 12;
		GUI.Label(new Rect(	x +	rcBackSlot.width * 0.05f,	rcBackSlot.height * 0.05f,	// 타이틀 < 버린 물건 >
				rcBackSlot.width, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.DrawTexture(		// < 3page 상단 그림 >
			new Rect(
				rcBackSlot.width * 3 + rcBackSlot.width * 0.25f,
				rcBackSlot.height * 0.15f,
				rcPage3.width, rcPage3.height),
			btPage[2]);

		GUI.Label(new Rect(	x +	rcBackSlot.width * 0.2f,		rcBackSlot.height * 0.85f,			// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x +	rcBackSlot.width * 0.2f,	rcBackSlot.height * 0.9f,		// 텍스트 -우상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 2], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.DrawTexture(		// < 3page 상단 그림 >
			new Rect(
				rcBackSlot.width * 3 + rcBackSlot.width * 0.05f,
				rcBackSlot.height * 0.8f,
				rcPage4_0.width, rcPage4_0.height),
			btPage_4);
	}

	/// <summary>
	/// Uses TextLists[15..21]. The brown text and the white text share a row.
	/// </summary>
	public virtual void DrawHelpPage_4() 	// 상점 4 page
	{
		// 상점 설명 영역
		x = rcBackSlot.width * 4 ;
		startText = 15;
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.05f,	rcBackSlot.height * 0.05f,	// 타이틀 < 흥정하기 >
				rcBackSlot.width, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameLSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.2f,		// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt_y);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		
		// The white label starts right after the width of the brown label, so the two colours read
		// as one line.
		float textLength = TextWidth("" +TextLists[startText + 1], nameSt_y.font );

		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f + textLength ,	rcBackSlot.height * 0.2f,		// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 2], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.25f,		// 텍스트 -우상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 3], nameSt_y);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		textLength = textLength = TextWidth("" +TextLists[startText + 3], nameSt_y.font );
		
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f + textLength,	rcBackSlot.height * 0.25f,		// 텍스트 -우상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 4], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.4f,		// 텍스트 -좌하
			                   rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 5], nameSt_y);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.45f,		// 텍스트 -좌하
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 6], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌

		GUI.DrawTexture(		// < 4page 상단 그림 >
				new Rect(
			                 rcBackSlot.width * 4 +  rcBackSlot.width * 0.1f,
							rcBackSlot.height * 0.5f,
							rcPage4.width, rcPage4.height),
				btPage[3]);
	}
	
	/// <summary>
	/// Uses TextLists[22..23] and has no title.
	/// </summary>
	public virtual void DrawHelpPage_5() 	// 상점 5 page
	{
		// 상점 설명 영역
		x = rcBackSlot.width * 5;
		startText = 22;
		
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f,	rcBackSlot.height * 0.2f,		// 텍스트 -좌상
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		GUI.Label(new Rect(	x + rcBackSlot.width * 0.1f, rcBackSlot.height * 0.3f,		// 텍스트 -좌하
				rcBackSlot.width * 0.8f, rcBackSlot.height * 0.5f), "" + TextLists[startText + 1], nameSt);	// 텍스트 하나씩 무조건 정렬해서 넣어줌
		
		GUI.DrawTexture(		// < 5page 상단 그림 >
				new Rect( rcBackSlot.width * 5 +  rcBackSlot.width * 0.1f, rcBackSlot.height * 0.45f,
							rcPage5.width, rcPage5.height),
				btPage[4]);
	}

	// GUIStyle을 사용했을 때 .Length를 지원하지 않기 때문에 사용가능한 GUIContent로 style 크기확인 후 전달
	public virtual float TextWidth(string text, Font font) {
		// The font is set on GUI.skin's Box but measured with scrollSkin's Box. The two match only
		// while GUI.skin is scrollSkin, as DrawGUI sets it.
		GUI.skin.GetStyle("Box").font = font;
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
	}
	
	/*---- for main ----*/
	public virtual void Main() 
	{
		
	}
}
