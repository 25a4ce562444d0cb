/*
 * Runs a dugout management screen made of sibling GUI components. Start looks up shared scene
 * objects and sub-panels, then hands loading to LoadAsset, which loads the item list, the current
 * character and an asset bundle, creates one costume panel and one item panel per slot, and sets
 * isLoaded. Update passes input and OnGUI passes drawing to the panel that matches ACTIVE_STATE,
 * and OnGUI also moves the main and sub slide offsets. ACTIVE_STATE and ACTIVE_BEFORE_STATE are
 * public statics, so every instance and any other class share them. When the fade-out completes,
 * the per-slot panels are destroyed and the bundle is unloaded.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;
using Boo.Lang;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class dugout_controller : MonoBehaviour {
	/// <summary>
	/// State codes compared with ACTIVE_STATE in Update and OnGUI, where each picks which sub-panel
	/// gets input and drawing.
	/// </summary>
	public static int ACTIVE_DUGOUT_NONE = -1;  		//  비활성
	public static int ACTIVE_DUGOUT_ITEM = 1;			//	아이템창
	public static int ACTIVE_DUGOUT_STADIUM = 2;			//	스타디움창
	public static int ACTIVE_DUGOUT_INFO = 3;			//	선수정보창
	public static int ACTIVE_DUGOUT_HELP = 4;			//	도움말
	/// <summary>
	/// Has no initializer, so it holds 0, which keeps it apart from -1 through 4.
	/// </summary>
	public static int ACTIVE_DUGOUT_COSTUME;			//	옷 장착창
	/// <summary>
	/// Holds a single step only, so calling SetBeforeStateDugout twice in a row does not go back
	/// two states.
	/// </summary>
	public static int ACTIVE_BEFORE_STATE;				//	뒤로 돌아가기 기능을 지원하기 위한 변수
    public static int ACTIVE_STATE;						// 선수관리 창의 상태

	private play_sound sfx;
	private play_bgm bgm;
	private NetAdaptor net;
	private game_info gi;
	/// <summary>
	/// Gates Update, OnGUI and OnFadeInComplete; Awake resets it, and only the end of LoadAsset
	/// sets it.
	/// </summary>
	private bool isLoaded = false;		    // 로딩이 완료 되었는가?
	private bool isLoading;
	private bool isSlideIn_main = false;	    // 메인창 슬라이딩 상태
    private bool isSlideIn_sub = false;	    	// 서브창 슬라이딩 상태
    private bool isSlideOut_main = false;		// 메인창 슬라이딩 상태
    private bool isSlideOut_sub = false;		// 서브창 슬라이딩 상태
    /// <summary>
    /// Offset handed to the side menus when drawing; 0 is the resting position.
    /// </summary>
    private float slideX_main = 0;		    // 슬라이딩되는 위치
    private float slideX_sub = 0.0f;		    // 슬라이딩되는 위치
	/// <summary>
	/// All four slide animations share this one start time, so starting one slide restarts the
	/// timing of any other slide still running.
	/// </summary>
	private float startTime;				// 시작 시간
	private Rect  rcCharL;				    // 왼쪽 선수얼굴(리스트)
	private float scale;					// 스크린 비율
	private Vector2 adjustPos = new Vector2 (0,0); 		// 상단 바액션후 조정해주는 값
	private fader scFader;					// 페이드인 아웃을 위함
	private fader2 scFader2;					// 페이드인 아웃을 위함
	private dugout_top_menu scTopMenu;	    	// 상단 메뉴
    private dugout_side_scroll_char scSideCharMenu;	// 왼쪽 캐릭터 스크롤 메뉴
    private dugout_side_info_menu scSideInfoMenu;	// 좌측 정보 HP, SP, 랭킹 메뉴
    private dugout_skill scDlgSkill;				// 스킬 다이얼로그
    private dugout_side_move_menu scSideMoveMenu;	// 좌측 조각 돌아가는거
    private gui_bottom_menu scBottomMenu;		// 하단 메뉴
    private dugout_help scHelp;					// 도움말 창
    private gui_dugout_char_render scCharRender;	// 캐릭터 렌더 씬
    private dialog_pitch_info scDlgPitchInfo;		// 투수 능력치 다이얼로그
    private dugout_side_stadium scStadium;	    	// 스타디움
    /// <summary>
    /// One entry per slot, indexed by gi.selectedSlot; LoadAsset allocates both arrays.
    /// </summary>
    private dugout_side_costume[] scCharCostume;    // 옷 장착창        
    private dugout_side_item[] scCharItem;         // 아이템 장착창 

	private Array listsUniform = new Array();
	private Array listsBat = new Array();			// 배트 리스트
	private Array listsGlove = new Array();			// 글러브 리스트
	private Array listsShoes = new Array();			// 신발 리스트
	private Array listsHelmet = new Array();			// 헬멧 리스트
   	private assetbundle_manager abm;
   	private AssetBundle abObj;

	public virtual void Awake() {    
		isLoaded = false;
	}

	public virtual void Start() {
        // These lookups go by object name, so the scene needs GameInfo, SFX, BGM and Network
        // objects, or GetComponent is called on null and throws.
        gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));           
        sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));
        bgm = (play_bgm)GameObject.Find("BGM").GetComponent(typeof(play_bgm));
        abm = (assetbundle_manager)GameObject.Find("GameInfo").GetComponent(typeof(assetbundle_manager));        
        net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));          
        gi.lastLevelName = Application.loadedLevelName;

  		// get comp
		scFader    = (fader)GetComponent(typeof(fader));	
		scFader2   = (fader2)GetComponent(typeof(fader2));	
		scTopMenu  = (dugout_top_menu)GetComponent(typeof(dugout_top_menu));	
        scSideCharMenu = (dugout_side_scroll_char)GetComponent(typeof(dugout_side_scroll_char));	
        scSideInfoMenu = (dugout_side_info_menu)GetComponent(typeof(dugout_side_info_menu));	
        scSideMoveMenu = (dugout_side_move_menu)GetComponent(typeof(dugout_side_move_menu));    
        scBottomMenu     = (gui_bottom_menu)GetComponent(typeof(gui_bottom_menu));	  
        scStadium = (dugout_side_stadium)GetComponent(typeof(dugout_side_stadium));	          
        scDlgSkill = (dugout_skill)GetComponent(typeof(dugout_skill));	
        scHelp = (dugout_help)GetComponent(typeof(dugout_help));	

		// These two are added at run time rather than found, so each Start adds a new pair to this
		// GameObject.
		scCharRender = (gui_dugout_char_render)gameObject.AddComponent(typeof(gui_dugout_char_render));
		scDlgPitchInfo = (dialog_pitch_info)gameObject.AddComponent(typeof(dialog_pitch_info));
		// Until LoadAsset sets isLoaded, Update returns at once and OnGUI draws only the fader and
		// gi.
		SendMessage("LoadAsset");	// Asset Bundle
	}

    public virtual IEnumerator LoadAsset()
    {        
		while(!gi.isHonorLoaded) yield return null;
		// The item list has to finish loading before the dynamic attributes are updated from it.
		yield return net.StartCoroutine_Auto(net.LoadItemList());
		net.UpdateDynamicAttrs();
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_LOADING_DUGOUT));
		
		// update ingame dynamic attrs
		if (!gi.IsValidSlot (gi.curChar) || !gi.curChar.obj)
			yield return gi.StartCoroutine_Auto(gi.LoadCurChar());
		else 
			gi.slots[gi.selectedSlot].CopyDynamicAttrTo (gi.curChar);
		
		gi.curChar.EquipAllBySelected();      
			      
		string lang = "kr";
        string bundleName = gi.GetAssetBundlePath()+"ui_dugout.ab";
        // Waits for the bundle; every LoadRes call below reuses abObj until UnloadResouces
        // releases it.
        yield return abm.StartCoroutine_Auto(abm.LoadAsset(bundleName));       
        abObj = abm.GetAssetObj(bundleName);      
        
        // Both arrays are sized by slot count; for example, 3 slots add 3 costume and 3 item
        // components, and gi.selectedSlot must stay below that count for Update and OnGUI.
        scCharCostume = new dugout_side_costume[gi.slots.Length];
        scCharItem = new dugout_side_item[gi.slots.Length];       
        for (int i=0; i<gi.slots.Length; i++)
        {
        	scCharCostume[i] = (dugout_side_costume)gameObject.AddComponent(typeof(dugout_side_costume));   
        	scCharCostume[i].LoadRes(i, abObj);           
            scCharItem[i] = (dugout_side_item)gameObject.AddComponent(typeof(dugout_side_item));   
            scCharItem[i].LoadRes((byte)i, abObj);        
            scCharItem[i].GetCharNum(i);                
        }   
             

		( scTopMenu as dugout_top_menu).LoadRes(abObj);	
        // The side character menu and the stadium load as coroutines and may finish after the
        // lines below; the other panels load in place.
        scSideCharMenu.StartCoroutine_Auto( (scSideCharMenu as dugout_side_scroll_char).LoadRes());	
        scSideInfoMenu.LoadRes(abObj);
        scDlgSkill.LoadRes(abObj);	        
        scSideMoveMenu.LoadRes(abObj);	        
        scBottomMenu.LoadRes(abObj);	        
        scStadium.StartCoroutine_Auto(scStadium.LoadRes(abObj));	        
		scCharRender.LoadRes(abObj);
		scDlgPitchInfo.LoadRes(abObj);    
        // A missing help file throws here, which ends this coroutine before isLoaded is set.
        LoadTextHelp();              
		scale = gi.GetScale();
		adjustPos = new Vector2(0,0);
		// Starts with no sub-panel, so the first frames draw only the main menus.
		ACTIVE_STATE = ACTIVE_DUGOUT_NONE;
		isLoaded = true;
		isSlideIn_main = false;
		isSlideOut_main = false;
		isSlideIn_sub = false;
		isSlideOut_sub = false;
		slideX_main = 0.0f;
		// Puts the sub-panel at the right screen edge, off view.
		slideX_sub = gi.width;	
		scSideCharMenu.ShowFaceSlider(0, (int)(gi.height*0.68f), 3);		
		scCharRender.ShowChar();
		gi.thisObj.SendMessage("HideDlgLoading");
		// The fade-in ends in OnFadeInComplete, which reveals the menus.
		SendMessage("StartFadeIn", "Start");
    }
    
    public virtual void UnloadResouces()
    {
    	// Guarded by abObj, so a second call does nothing.
    	if (abObj)
    	{
			abm.UnloadAsset (abObj);   
    		abObj = null;
    		abm = null;
    	}    		    		    	
    }
    
	/// <summary>
	/// Reads the raw help file as UTF-8, splits it on '^', and hands the pieces to the help panel.
	/// </summary>
	public virtual void LoadTextHelp()
	{		
		string fullpath = gi.GetAssetBundleRawPath()+"help_dugout_0.txt";
		FileStream fs = new FileStream(fullpath, FileMode.Open, FileAccess.Read);
		byte [] data = new byte[fs.Length];
		fs.Read(data, 0, data.Length);
		fs.Close();
		string load = Encoding.UTF8.GetString(data, 0, data.Length);
		Array arr = gi.StringParser(load, "^");
		scHelp.helpTextList(arr);		
	}
 
	/// <summary>
	/// For example: from NONE, SetStateDugout(ITEM) stores before=-1, then SetStateDugout(STADIUM)
	/// stores before=ITEM; SetBeforeStateDugout returns to ITEM, and calling it again stays on
	/// ITEM.
	/// </summary>
	public virtual void SetStateDugout (int state) {
		ACTIVE_BEFORE_STATE = ACTIVE_STATE;		//	한단계전의 값을 보관해둔다.
		ACTIVE_STATE = state;					//  상태값 변경
	}
	public virtual void SetBeforeStateDugout () {
		ACTIVE_STATE = ACTIVE_BEFORE_STATE;		//	한단계전의 값으로 돌아감
	}

	public virtual void Update () 
	{
		// No panel gets input while loading or while gi reports input unavailable.
		if (!isLoaded || !gi.isInputAvail) {
			return;
		}		
		
		// While the skill dialog is shown, none of the panels below are updated.
		if (scDlgSkill.IsShow()) {
			return;  // 스킬창
		}
		//좌측 선수 칸에 대한 업뎃
        scSideCharMenu.UpdateSub();

        // 상단 메뉴
        if (ACTIVE_STATE!=ACTIVE_DUGOUT_HELP)
        	scTopMenu.UpdateSub();   			
		// 옷창이 떴을 경우 처리
		if (ACTIVE_STATE == ACTIVE_DUGOUT_COSTUME) {	
			scCharCostume[gi.selectedSlot].UpdateSub();
		}
		// 아이템창이 떴을 경우 처리
		else if (ACTIVE_STATE == ACTIVE_DUGOUT_ITEM) {
			scCharItem[gi.selectedSlot].UpdateSub();
		}
		// 스타디움 아이템 창
		else if (ACTIVE_STATE == ACTIVE_DUGOUT_STADIUM) {			
			scStadium.UpdateSub();
		}
		else if (ACTIVE_STATE == ACTIVE_DUGOUT_HELP) { 
			// A new help coroutine is started every frame while in the help state.
			scHelp.StartCoroutine_Auto( scHelp.UpdateSub());
		}		
		else {		
	        // 좌측 정보창
	        scSideInfoMenu.UpdateSub();
	        int state = scSideInfoMenu.ActiveState();
	         
	        // The move menu is updated only when the info menu's ActiveState is not 1.
	        if (state != 1) {
	    	    scSideMoveMenu.UpdateSub();
	        }			
		}		
	}

	public virtual IEnumerator OnFaceSelected (object obj) {	// callback from (single)dugout_side_scroll_char.SelectChar()  내부에서 char_selected을 보낸다.
		// Acts only when the sender is the side character menu; the slot is set first because
		// LoadCurChar and the server call both read gi.selectedSlot.
		if (obj==scSideCharMenu) {
			gi.selectedSlot = scSideCharMenu.GetSelectedSlot();
			scBottomMenu.ShowBottomMenu();
			yield return gi.StartCoroutine_Auto(gi.LoadCurChar());
			gi.curChar.EquipAllBySelected();	
			scStadium.UpdateStadiumInven();
			// Started without waiting, so FocusUniform runs before the server reply.
			net.StartCoroutine_Auto (net.SendSelectCharacter((byte)gi.selectedSlot));
			SendMessage("FocusUniform");
		}
	}

	public virtual void OnClickedDlgSkill()
	{
		scDlgSkill.ShowDlgSkill();
	}
	
	
	public virtual IEnumerator OnDeleteChar()
	{
		// Counts valid slots and refuses to delete when fewer than 2 remain, so at least one
		// character is always kept.
		int numChars = 0;
		for (int i=0; i<gi.slots.Length; i++)
			if (gi.IsValidSlot(gi.slots[i])) numChars ++;
		if (numChars < 2) 
			gi.thisObj.SendMessage ("ShowDlgNotify", gi.GetText(gi.TXT_NO_MORE_DELETE_CHAR));		
		else {
			int slot = gi.selectedSlot;
			gi.dlgChoice.ShowDlgChoice(gi.slots[slot].charName, gi.GetText(gi.TXT_AGREE_DELETE_CHAR));		
			while (!gi.isInputAvail) yield return null;
			if (gi.dlgChoiceNum == 1) {
	           	yield return net.StartCoroutine_Auto(net.SendDeleteChar ((byte)slot));
	           	
                // Refreshes the bottom menu and face slider after the server call returns.
                scBottomMenu.ShowBottomMenu();
                scSideCharMenu.ShowFaceSlider(0, (int)(gi.height * 0.68f), 3);
                
	           	
			}
		}			
	}	

	/// <summary>
	/// Shows the menus in three waves 0.1 s apart: top and bottom, then the sound with the side
	/// info and character menus, then the rest.
	/// </summary>
	public virtual IEnumerator OnFadeInComplete (String fn) {
		if (!isLoaded) yield break;	
        SendMessage("ShowDugoutTopMenu");
        SendMessage("ShowBottomMenu");
		yield return new WaitForSeconds(0.1f);
		sfx.Play(play_sound.SFX_SLIDE_03);
        SendMessage("ShowDugoutSideInfoMenu");
        SendMessage("ShowDugoutSideCharMenu");	
		yield return new WaitForSeconds(0.1f);
        SendMessage("ShowDugoutSideMoveMenu");
        SendMessage("ShowDugoutSideCostume");
        SendMessage("ShowDugoutSideItem");        
        SendMessage("ShowHelp");		    			
	}

	public virtual void OnFadeOutComplete (String fn) {
		// Uses the costume array's length for both arrays, which LoadAsset sized alike.
		for (int i=0; i<scCharCostume.Length; i++)
		{
			Destroy(scCharCostume[i]);
			Destroy(scCharItem[i]);			
		}			
		
       	SendMessage("UnloadResouces");
		gi.HideCurCharObj();
	}

	/// <summary>
	/// Tilts about the local x axis by -offset, +2·offset, then -offset, for a net of zero; with
	/// offset 2 that is -2, +4, -2 degrees, 0.03 s apart.
	/// </summary>
	public virtual IEnumerator ShakeCamera (float offset) {
		transform.Rotate(Vector3.right * (-offset));
		yield return new WaitForSeconds(0.03f);
		transform.Rotate(Vector3.right * (offset*2));
		yield return new WaitForSeconds(0.03f);
		transform.Rotate(Vector3.right * (-offset));
	}
	
	public virtual void OnBeginLoading () {
		isLoading = true;
	}
	public virtual void OnEndLoading () {
		isLoading = false;	
	}
	/// <summary>
	/// The slides chain: main out ends by calling slide-in sub, and sub out ends by calling
	/// slide-in main.
	/// </summary>
	public virtual void OnDugoutIsSlideIn_main () {
		isSlideIn_main = true;
		startTime = Time.time;
		SendMessage("FocusUniform");
	}
	public virtual void OnDugoutIsSlideOut_main () 
	{		
		isSlideOut_main = true;
		slideX_main = 0;
		startTime = Time.time;
		SendMessage("FocusUniform");
	}

	public virtual void OnDugoutIsSlideIn_sub () 
	{
		slideX_sub=gi.width;
		isSlideIn_sub= true;
		startTime = Time.time;
		SendMessage("FocusUniform");
	}

	public virtual void OnDugoutIsSlideOut_sub () {		
		isSlideOut_sub = true;
		startTime = Time.time;
		SendMessage("FocusUniform");
	}
	
	public virtual void OnGUI () {
		scFader.DrawGUI();
		gi.SetGUIMatrix();
			
		if (!isLoaded) { gi.DrawGUI (); return; }
		
		if (isSlideIn_main) {					// 상단에서 내려오는 슬라이딩 애니메이션(main)		
			// t grows by 2 per second from startTime; the slide ends, and the state returns to
			// NONE, only when the value equals 0.
			slideX_main = Mathf.Lerp( slideX_main ,0 , (Time.time - startTime)*2);
			if (slideX_main == 0.0f) {
				isSlideIn_main = false;
				ACTIVE_STATE = ACTIVE_DUGOUT_NONE;
			}		
		} else if (isSlideOut_main) {			// main은 좌측으로 나가는 애니메이션
			// Heads toward 70% of the width with t growing 3 per second; on arrival it starts the
			// sub-panel slide-in.
			slideX_main = Mathf.Lerp( slideX_main , gi.width*0.7f , (Time.time - startTime)*3);
			if (slideX_main == gi.width*0.7f) {
				isSlideOut_main = false;
				isSlideIn_main = false;
				OnDugoutIsSlideIn_sub();
			}
		}
			
		if (isSlideIn_sub) {						// 옷 장착인 경우 슬라이딩 애니메이션
			// The target depends on screen height: above 320 it is 0.48·width, else 0.35·width;
			// with width 480 and height 320 that is 168. Each frame also lerps from 20 left of the
			// current value.
			slideX_sub = Mathf.Lerp( slideX_sub-20, gi.height>320? gi.width*0.48f : gi.width*0.35f, (Time.time - startTime)*2);
			if (slideX_sub == (gi.height>320? gi.width*0.48f : gi.width*0.35f)) {
                isSlideIn_sub= false;
			}
		} else if (isSlideOut_sub) { 
			// Slides 20 past the right edge, then starts the main slide-in back.
			slideX_sub = Mathf.Lerp( slideX_sub , gi.width+20 , (Time.time - startTime)*3);
			if (slideX_sub == gi.width+20) {
				isSlideOut_sub = false;
				OnDugoutIsSlideIn_main();
			}
		}
		scCharRender.DrawGUI(new Vector2(0,0));					// 캐릭터 렌더용 씬을 그린다	
		scBottomMenu.DrawGUI();						// 하단 메뉴 그림
			
		float mainTemp = slideX_main;				// 메인 좌상단 그림	
		if (ACTIVE_STATE!=ACTIVE_DUGOUT_HELP)
		{
			// With the skill dialog shown, the dialog is drawn after the move menu and before the
			// info menu, so the info menu draws over it.
			if (scDlgSkill.IsShow()) {
				scTopMenu.DrawGUI();				     	// 상단 메뉴		
				scSideCharMenu.DrawGUI();						// 좌측 캐릭터 선택				
		        scSideMoveMenu.DrawGUI (mainTemp);       // 로딩시에는 가운데 정렬해 주어야 한다.      
	
				scDlgSkill.DrawGUI();	// 스킬장착 다이얼로그
				scSideInfoMenu.DrawGUI (mainTemp);
			}
			else {
				scTopMenu.DrawGUI();				     	// 상단 메뉴		
				scSideCharMenu.DrawGUI();						// 좌측 캐릭터 선택
				scSideInfoMenu.DrawGUI (mainTemp);
		        scSideMoveMenu.DrawGUI (mainTemp);       // 로딩시에는 가운데 정렬해 주어야 한다.      
			}
		}
		// Offset from the sub-panel's resting position, less 20; with width 960 and height 640 the
		// rest value is 460.8, giving -20, and the start value 960 gives 479.2.
		float subTemp = slideX_sub-20 - (gi.height>320? gi.width*0.48f : gi.width*0.35f);
		if (ACTIVE_STATE == ACTIVE_DUGOUT_COSTUME) {		// 의상 장착			 
			scCharCostume[gi.selectedSlot].DrawGUI(subTemp);
		}	
		else if (ACTIVE_STATE == ACTIVE_DUGOUT_ITEM) {	// 암구 장착
			scCharItem[gi.selectedSlot].DrawGUI(subTemp);
		}	
		else if (ACTIVE_STATE == ACTIVE_DUGOUT_STADIUM) {	// 스타디움			
			scStadium.DrawGUI(subTemp);
		}		
		else if (ACTIVE_STATE == ACTIVE_DUGOUT_HELP) {
			scHelp.DrawGUI();
		}		
			
		scDlgPitchInfo.DrawGUI();	// 투수 능력
		// The fader is drawn both first and near last, so it covers the panels.
		scFader.DrawGUI();			// 페이드 인
		scFader2.DrawGUI();
		gi.DrawGUI();				// 선수 로딩 중...
        
	}

	public virtual void Main ()
	{
		
	}
}
