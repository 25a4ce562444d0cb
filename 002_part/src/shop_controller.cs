/*
 * Runs the Unity shop scene. Start and the LoadAsset coroutine wait for game data, load the shop
 * and dugout asset bundles, and attach every sub-menu and dialog component to this GameObject;
 * isLoaded then lets Update and OnGUI send work to the sub-menu picked by the static ACTIVE_STATE.
 * Each purchase coroutine guards itself with isBuying and polls gi.isInputAvail and
 * gi.dlgChoiceNum to read dialog answers. For cash goods it also waits on the isPID/isCancel
 * handshake set by PurchaseComplete or PurchaseCancel. OnGUI runs the slide transitions, where
 * each slide-out finishing starts the opposite panel's slide-in.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class shop_controller : MonoBehaviour
{
	/// 인스턴스 변수들
	private play_sound sfx;
	private play_bgm bgm;
	private NetAdaptor net;
	private game_info gi;
	private CharInfo ci;
	/// <summary>
	/// isBuying is set at the start of each OnBuy* coroutine and cleared on every exit shown, so a
	/// second click while a purchase is running returns at once.
	/// </summary>
	private bool isLoaded = false, isLoading = false, isBuying = false;
	
	/// <summary>
	/// Only one main flag and one sub flag is acted on per frame, because OnGUI checks them with
	/// if/else if and slide-in is checked first.
	/// </summary>
	public bool isSlideIn_main = false, isSlideIn_sub = false;
	public bool isSlideOut_main = false, isSlideOut_sub = false;
	/// <summary>
	/// slideX_main is the horizontal offset of the side move menu, from 0 (shown) to gi.width (off
	/// screen). slideX_sub is the left edge of the sub panel, from its resting x to gi.width + 20.
	/// </summary>
	private float slideX_main = 0.0f, slideX_sub = 0.0f; 
	private float startTime = 0.0f;
	private Texture2D[] bodys;
	private Rect rcCharL;
	
	// 어셋번들 참조들
	AssetBundle abIllust;
	AssetBundle abGUI;
	AssetBundle abText;
		
	// 주변 UI참조들
	private fader scFader;
	private fader2 scFader2;
	private Vector2 adjustPos;
	
	public string preScene = "main";

	// UI 메뉴 참조
	private shop_top_menu scTopMenu;
	private shop_side_scroll_char scSideScrollChar;
	private shop_side_character scSideCharacter;
	private shop_side_move_menu scSideMoveMenu;
	private gui_bottom_menu scBottomMenu;
	private shop_help scHelp;	

	// 아이템 캐릭터 상세 메뉴
	private shop_side_stadium scStadium;
	byte selectedSlot = 0;
	bool isCharacter = false;
	
	// 캐릭터 선택/ 의상선택 메뉴
	private gui_shop_char_render scCharRender;
	
	// 구매 다이얼로그
	private dialog_buy scDlgBuy;
	private dialog_gold scDlgGold;
	private dialog_pitch_info scDlgPitchInfo;
	
	/// <summary>
	/// Per-slot menus: index i serves gi.slots[i]. Update and OnGUI index them with
	/// gi.selectedSlot, so that value must stay below the array lengths set in InitSlotRefMenus.
	/// </summary>
	private shop_side_costume[] scCharCostume;
	private shop_side_item[] scCharItem;
	private shop_side_specialpitch[] scSpecialPitch;

	// 인앱결제 레퍼런스
	private IAP scIap;

		
	/// 상수값 정의
	// 현재 상점 활성 상태를 식별할 상수값들
	public static int ACTIVE_SHOP_NONE = -1;
	public static int ACTIVE_SHOP_COSTUME = 1;
	public static int ACTIVE_SHOP_ITEM = 2;
	public static int ACTIVE_SHOP_STADIUM = 3;
	public static int ACTIVE_SHOP_SPECIALPITCH = 4;
	public static int ACTIVE_SHOP_INFO = 5;
	public static int ACTIVE_SHOP_HELP = 6;
	/// <summary>
	/// The fields are static, so the state is shared by every instance and kept across scene loads
	/// until LoadAsset resets ACTIVE_STATE. ACTIVE_BEFORE_STATE holds only the one state before the
	/// last SetStateShop call.
	/// </summary>
	public static int ACTIVE_BEFORE_STATE;
	public static int ACTIVE_STATE;
	/// <summary>
	/// Character has value 0, and NONE (-1) matches none of the named states, so Update sends it to
	/// the move-menu branch and OnGUI draws no per-state panel for it.
	/// </summary>
	public static int ACTIVE_SHOP_CHARACTER = 0;
		
	private assetbundle_manager abm;
	private AssetBundle abDugout;
	private AssetBundle abShop;
	
	// InApp결제 객체 사용시 필요한 변수들
	String IapData;
	/// <summary>
	/// Handshake for the external store dialog. A buyer clears isPID and sends popPurchaseDlg, then
	/// spins until PurchaseComplete or PurchaseCancel sets isPID. isCancel tells which of the two
	/// ran.
	/// </summary>
	bool isPID = false;
	bool isCancel = false;
	bool isPop = false;

	// 로딩이 겹쳐서 발생하는 오류 문제를 해결하기 위한 변수
	private bool isWaitLoading = false;
	/// <summary>
	/// waitCharIdx is -1 when no character load is queued. Otherwise it holds the latest slot
	/// requested while LoadCostumeChar waits on isWaitLoading.
	/// </summary>
	private int waitCharIdx = -1;

	public void Awake () {
		isLoaded = false;
	}

	/// <summary>
	/// Gets the shared scene objects by name; the GameInfo, SFX, BGM and Network objects must exist
	/// before this scene starts.
	/// </summary>
	public void Start () {
		gi = GameObject.Find("GameInfo").GetComponent<game_info>();
        sfx = GameObject.Find("SFX").GetComponent<play_sound>();
        bgm = GameObject.Find("BGM").GetComponent<play_bgm>();
		abm = GameObject.Find("GameInfo").GetComponent<assetbundle_manager>();
		net = GameObject.Find("Network").GetComponent<NetAdaptor>();

		// Saves the scene we came from before overwriting gi.lastLevelName with this scene, so the
		// next scene sees the shop as its predecessor.
		preScene = gi.lastLevelName;
		gi.lastLevelName = Application.loadedLevelName;
		
		scFader = GetComponent<fader>();
		scFader2 = GetComponent<fader2>();
		
		// Loading goes through a message so that LoadAsset can run over several frames. Update and
		// OnGUI do nothing until it sets isLoaded.
		SendMessage("LoadAsset");
	} // Start;

	/** 
	- 화면 로딩 중간에 페이드인 호출
	**/
	
	public IEnumerator LoadAsset()
	{
		// The item list request waits for the honor data. The current character load that follows
		// is started without waiting, so it can overlap the bundle loads.
		while(!gi.isHonorLoaded)
			yield return null;
		
		yield return net.StartCoroutine(net.LoadItemList());

		/** 캐릭터 로딩함수 호출 : gi.cs **/
		gi.StartCoroutine(gi.LoadCurChar());

		// 로딩자막 출력
		gi.thisObj.SendMessage("ShowDlgLoading", gi.GetText(gi.TXT_LOADING_SHOP));

		// 어셋번들(최대한 UI 관련만 로딩처리)
		var path="";
		// Both bundles must be loaded before the components below are created, because each
		// LoadRes call takes abShop or abDugout.
		path = gi.GetAssetBundlePath() + "ui_shop.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abShop = abm.GetAssetObj(path);
		path = gi.GetAssetBundlePath() + "ui_dugout.ab";
		yield return abm.StartCoroutine(abm.LoadAsset(path));
		abDugout = abm.GetAssetObj(path);
				
		//// 메뉴 리소스 리로딩
		scTopMenu = gameObject.AddComponent<shop_top_menu>();
		// The components are created once per scene load; OnGUI and Update reach them only through
		// these fields.
		scSideScrollChar = gameObject.AddComponent<shop_side_scroll_char>();
		scSideCharacter = gameObject.AddComponent<shop_side_character>();
		scSideMoveMenu = gameObject.AddComponent<shop_side_move_menu>();
		scBottomMenu = gameObject.AddComponent<gui_bottom_menu>();
		scStadium = gameObject.AddComponent<shop_side_stadium>();
       	scHelp = gameObject.AddComponent<shop_help>();

		// 캐릭터 상세 메뉴 
		scCharRender = gameObject.AddComponent<gui_shop_char_render>();
		
		// 구매 다이얼로그
		scDlgBuy = gameObject.AddComponent<dialog_buy>();
		scDlgGold = gameObject.AddComponent<dialog_gold>();
		scDlgPitchInfo = gameObject.AddComponent<dialog_pitch_info>();
				
		// 인앱결제 프로그램 생성 : 인앱결제 처리 객체 생성
		scIap = gameObject.AddComponent<IAP>();
		
		// InitIAP goes to whichever component on this GameObject handles it, so the IAP component
		// is added just before.
		SendMessage("InitIAP");
			
		// The per-slot menus need the bundles loaded above and the slot count in gi.slots at this
		// moment.
		InitSlotRefMenus();
		// 리소스 로딩
		scTopMenu.LoadRes(abDugout);
		// The scroll list and stadium load as coroutines and are awaited, so their resources are
		// ready before isLoaded turns true.
		yield return scSideScrollChar.StartCoroutine(scSideScrollChar.LoadRes(abShop));
		
		scSideCharacter.LoadRes(abDugout, abShop);
		scSideMoveMenu.LoadRes(abShop);
		scBottomMenu.LoadRes(abDugout);
		
		yield return scStadium.StartCoroutine(scStadium.LoadRes(abDugout, abShop));
		
		//// 캐릭터 상세 메뉴
		scCharRender.LoadRes(abDugout);
		scDlgBuy.LoadRes(abDugout, abShop);
		scDlgGold.LoadRes(abDugout, abShop);
		scDlgPitchInfo.LoadRes(abDugout);

		// 확인하기 페이지 리로딩
		LoadTextHelp();
	
		adjustPos = new Vector2(0, 0);
		// The scene opens on the move menu with no shop panel; OnFadeInComplete then brings in the
		// menus.
		ACTIVE_STATE = ACTIVE_SHOP_NONE;
		isLoaded = true;
		
		// 슬라이드 변수 초기화
		isSlideIn_main = false; isSlideOut_main = false; isSlideIn_sub = false; isSlideOut_sub = false;
		// The sub panel starts off screen at gi.width, and the main menu starts fully shown at 0.
		slideX_main = 0; slideX_sub = gi.width;
		
		gi.thisObj.SendMessage("HideDlgLoading");
		
		// The fade-in starts only after the loading dialog is hidden; when it finishes,
		// OnFadeInComplete runs.
		SendMessage("StartFadeIn", "Start");
	}
	
	/// <summary>
	/// Null checks on abDugout alone, so a second call does nothing. abm is cleared as well, so
	/// this object cannot load bundles again afterwards.
	/// </summary>
	public void UnloadResources()
	{
		if(abDugout != null)
		{
			abm.UnloadAsset(abDugout);
			abm.UnloadAsset(abShop);
			abDugout = null;
			abShop = null;
			abm = null;
		}
	
	}
	
	/// <summary>
	/// Destroys the costume, item and special-pitch component of every slot. The loop uses the
	/// costume array's length, so all three arrays must have the same length.
	/// </summary>
	public void ReleaseSlotRefMenus()
	{
		for(var i=0; i<scCharCostume.Length; i++)
		{
			Destroy(scCharCostume[i]);
			Destroy(scCharItem[i]);
			Destroy(scSpecialPitch[i]);
		}
		scCharCostume = null;
		scCharItem = null;
		scSpecialPitch = null;
	}
	
	/// <summary>
	/// Rebuilds the per-slot menus whenever the slot count may have changed, for example after a
	/// character is bought. Old components are destroyed first so no extra components stay on the
	/// GameObject.
	/// </summary>
	public void InitSlotRefMenus()
	{
		if(scCharCostume != null && scCharCostume.Length > 0)
			ReleaseSlotRefMenus();
		
		// Array size follows gi.slots.Length at call time. With zero slots the arrays are empty
		// and the show messages below still go out.
		scCharCostume = new shop_side_costume[gi.slots.Length];
		scCharItem = new shop_side_item[gi.slots.Length];
		scSpecialPitch = new shop_side_specialpitch[gi.slots.Length];

		for(var i=0; i<gi.slots.Length; i++)
		{
			scCharCostume[i] = gameObject.AddComponent<shop_side_costume>();
			scCharItem[i] = gameObject.AddComponent<shop_side_item>();
			scSpecialPitch[i] = gameObject.AddComponent<shop_side_specialpitch>();
				
			scCharCostume[i].LoadRes(i, abDugout, abShop);
			scCharItem[i].LoadRes(i, abDugout, abShop);
			scSpecialPitch[i].LoadRes((byte)i, abDugout, abShop);
		}
		
		// The costume and item side panels are told to refresh after being rebuilt.
		SendMessage("ShowShopSideCostume");
		SendMessage("ShowShopSideItem");
	}
	
	// 확인하기 TXT파일로부터 문자열 로딩
	public void LoadTextHelp()
	{
		// Reads the whole help file as UTF-8. A missing file makes FileStream throw, which stops
		// LoadAsset before isLoaded is set.
		var path = gi.GetAssetBundleRawPath() + "help_shop_0.txt";
		var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		byte[] data = new byte[fs.Length];
		fs.Read(data, 0, data.Length);
		fs.Close();
		var source = Encoding.UTF8.GetString(data, 0, data.Length);
		
		// The text is split on '^' into one entry per help page.
		UnityScript.Lang.Array array = gi.StringParser(source, "^");
		scHelp.helpTextList(array);
	}
			
	/// <summary>
	/// Keeps one level of history: SetBeforeStateShop can return to the state before the last
	/// change.
	/// </summary>
	public void SetStateShop(int state)
	{
		ACTIVE_BEFORE_STATE = ACTIVE_STATE;
		ACTIVE_STATE = state;
	}
	
	/// <summary>
	/// Does not swap the two values, so calling it twice in a row leaves the same state.
	/// </summary>
	public void SetBeforeStateShop()
	{
		ACTIVE_STATE = ACTIVE_BEFORE_STATE;
	}

	/// <summary>
	/// Parses an "index|...|pid" string. The index is the text before the first '|' and the pid is
	/// everything after the second '|'. For "3|x|abc", purchaseIdx is 3 and "abc" goes to
	/// PurchaseComplete.
	/// </summary>
	public void AddCashItem(string empty)
	{
		// With no '|' in the string, IndexOf returns -1 and Remove throws. A non-numeric index
		// makes int.Parse throw.
		string strIdx = empty.Remove(empty.IndexOf("|"));
		int purchaseCnt = 22;
		int purchaseIdx = int.Parse(strIdx);
				
		// An index outside 0 to 21 cancels the purchase and releases any buyer waiting on isPID.
		if(purchaseIdx < 0 || purchaseIdx >= purchaseCnt)
		{
			SendMessage("PurchaseCancel", String.Empty + purchaseIdx);
			Debug.Log("empty =" + purchaseIdx);
			return;
		}
						
		string strRest = empty.Substring(empty.IndexOf("|")+1);
		string strPid = strRest.Substring(strRest.IndexOf("|")+1);
	
		SendMessage("PurchaseComplete", String.Empty + strPid);
	} //AddCashItem
	
	public void Update ()
	{
		// Nothing is dispatched until LoadAsset has finished building the sub-menus.
		if(!isLoaded)
			return;
		
		// While the character side panel reports a popup, the face scroll list gets no input
		// updates in character mode.
		var popCharListUpdate = scSideCharacter.setPop();

		// 상점 상단 메뉴 호출
		if(ACTIVE_STATE != ACTIVE_SHOP_HELP)
			scTopMenu.UpdateSub();		

		// Each shop state updates its own panel plus the shared face scroll list. Help updates
		// only itself, and the top menu was skipped above for help.
		if(ACTIVE_STATE == ACTIVE_SHOP_CHARACTER)
		{
			scSideCharacter.UpdateSub();
			if(popCharListUpdate == false)
				scSideScrollChar.UpdateSub();
		}
		else if(ACTIVE_STATE == ACTIVE_SHOP_COSTUME)
		{
			scCharCostume[gi.selectedSlot].UpdateSub();
			scSideScrollChar.UpdateSub();
		}
		else if(ACTIVE_STATE == ACTIVE_SHOP_ITEM)
		{
			scCharItem[gi.selectedSlot].UpdateSub();
			scSideScrollChar.UpdateSub();
		}
		else if(ACTIVE_STATE == ACTIVE_SHOP_SPECIALPITCH)
		{
			scSpecialPitch[gi.selectedSlot].UpdateSub();
			scSideScrollChar.UpdateSub();
		}
		else if(ACTIVE_STATE == ACTIVE_SHOP_STADIUM)
		{
			scStadium.UpdateSub();
			scSideScrollChar.UpdateSub();
		}
		else if(ACTIVE_STATE == ACTIVE_SHOP_HELP)
			scHelp.UpdateSub();
		else
			scSideMoveMenu.UpdateSub();

      // Editor-only shortcut: F2 opens the gold dialog for 1000.
      if(Application.isEditor)
       {
        if(Input.GetKeyDown(KeyCode.F2))
         scDlgGold.ShowDlgGold(1000);
        }
	}

	/// <summary>
	/// Returns the preformatted price string as is; GetPriceText adds the localized label before
	/// it.
	/// </summary>
	public string GetPriceTextRaw(GoodsInfo pi) {
		
		return pi.priceStr;
	} //GetPriceTextRaw
	
	public string GetPriceText(GoodsInfo pi) {
		return gi.GetText(gi.TXT_PRICE) + " : " + GetPriceTextRaw(pi);
	} //GetPriceText
	
	// gi.selectedSlot 값 변경이 때가 반드시 새로운 캐릭터가 로딩되어야 할 때이다.
	public IEnumerator LoadCostumeChar()
	{
		// Loading 중에 중복로딩이 일어나는 문제가 있어 이 부분에서 관련 처리
		if(waitCharIdx >= 0)
		{
			// A load is already queued: record the newest selection and exit. The queued call will
			// pick up this index when isWaitLoading frees.
			waitCharIdx = scSideScrollChar.GetSelectedSlot();
			yield break;
		}
		// Marks a load as queued before the wait, so calls arriving during the wait only update
		// the index.
		waitCharIdx = scSideScrollChar.GetSelectedSlot();
	
		while(isWaitLoading)
			yield return null;	
		isWaitLoading = true;
		// The selection is copied into gi.selectedSlot and the queue is cleared before the network
		// and load steps. A request arriving after this point queues a new load behind
		// isWaitLoading.
		gi.selectedSlot = waitCharIdx;
		waitCharIdx = -1;
		
		// The select request starts without being awaited, while the character model loads
		// locally.
		net.StartCoroutine(net.SendSelectCharacter((byte)gi.selectedSlot));
	
		scBottomMenu.ShowBottomMenu();
		
		// Equipping needs the loaded model, so EquipAllBySelected runs after LoadCurChar.
		yield return gi.StartCoroutine(gi.LoadCurChar());
		 gi.curChar.EquipAllBySelected();
	
		scCharCostume[gi.selectedSlot].ClearShowCostume();
		
		SendMessage("FocusDefault");
		isWaitLoading = false;
		
		SendMessage("itemScrollPosition");
		SendMessage("constumeScrollPosition");
		SendMessage("pitchScrollPosition");	
		
		// If the user picked another face during the load, the load runs again for the newest
		// selection.
		if(gi.selectedSlot != scSideScrollChar.GetSelectedSlot())
			SendMessage("LoadCostumeChar");
	}
	
	// scSideScrollChar 딴거 호출하면 여기로 오게됨
	public IEnumerator OnFaceSelected(System.Object obj)
	{
		// scSideScrollChar로부터 핸들 이벤트
		if(obj == (System.Object)scSideScrollChar)
		{	
			// Only events whose sender is the face scroll list are handled. In character mode the
			// preview becomes a clone of the chosen catalogue slot; in other modes the owned
			// character in that slot is loaded.
			if(ACTIVE_STATE == ACTIVE_SHOP_CHARACTER)
			{
				gi.curChar.Release();
				// The old preview is released before the field is replaced, then the clone is
				// loaded.
				gi.curChar = scSideScrollChar.GetCustomSlot(scSideScrollChar.GetSelectedSlot()).Clone();
				yield return gi.StartCoroutine(gi.LoadChar(gi.curChar));
				
				SendMessage("itemScrollPosition");
				SendMessage("constumeScrollPosition");
				SendMessage("pitchScrollPosition");		
			}
			else	
				SendMessage("LoadCostumeChar");
		}
	}
	
	/// <summary>
	/// Checks and buys the character now shown in gi.curChar. The parameter is only passed on when
	/// the purchase is retried.
	/// </summary>
	public IEnumerator OnBuyCharClicked(GoodsInfo i)
	{
		if(isBuying) yield break;
		isBuying = true;
		Debug.Log("gi.curUser.idType ====== " + gi.curUser.idType);
		// 일단 구매 가능한지 체크
		if(!gi.curChar.goodsInfo.isBuyPossible)
		{
			gi.thisObj.SendMessage("ShowDlgNotifyLarge", gi.curChar.goodsInfo.missionDesc);
			isBuying = false; yield break;
		}
		// 구매하려는 상품의 가격이 자신이 보유한 게임머니보다 높을 경우
		if(!gi.curChar.goodsInfo.isCash && gi.curUser.GetGold() < (int)gi.curChar.goodsInfo.price)
		{
			// Not enough gold for a non-cash item: first ask whether to buy game money, then show
			// the gold dialog for the item price.
			gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_ASK_BUY_GAME_MONEY));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				scDlgGold.ShowDlgGold((int)gi.curChar.goodsInfo.price);
				while(!gi.isInputAvail) yield return null;
				// isBuying is cleared before the retry message; otherwise the resent
				// OnBuyCharClicked would hit the guard and return at once.
				isBuying = false;
				if(gi.dlgChoiceNum == 1)
					SendMessage("OnBuyCharClicked", i);
			}
			else
			{
				isBuying = false;
			}
						
			yield break;
		}
		
		// Warns when a valid slot already holds a character of the same name. Choice 0 aborts; any
		// other answer goes on to the final confirmation.
		var idx = 0;	
		// 구매하려는 캐릭터가 현재 자신이 가지고 있는 캐릭터와 동일한 종류의 캐릭터일 경우 확인 메시지 출력
		for(idx = 0; idx < gi.slots.Length; idx++)
		{
			if(gi.IsValidSlot(gi.slots[idx]) && gi.slots[idx].charName == gi.curChar.charName)
			{
				gi.dlgChoice.ShowDlgChoice(gi.curChar.charName, gi.GetText(gi.TXT_BUY_CHAR_SAME_AGAIN));
				while(!gi.isInputAvail) yield return null;
				if(gi.dlgChoiceNum == 0)
				{
					isBuying = false;
					yield break;
				}
				break;
			}
		}
		
		// 최종 확인 구매
		scDlgBuy.ShowDlgBuy(gi.curChar.charName, GetPriceText(gi.curChar.goodsInfo)+ "\n" + gi.GetText(gi.TXT_AGREE_BUY_CHAR));

		while(!gi.isInputAvail) yield return null;
		
		// Choice 0 on the confirmation aborts; any other value goes ahead.
		if(gi.dlgChoiceNum == 0)
		{
			isBuying = false;
			yield break;
		}
		
		// 여유공간 있는지 체크
		var freeSlotIdx = -1;
		// The first slot that is null or has an empty name is used for the new character. With
		// none, the purchase stops with a not-enough-slot notice.
		for(idx = 0; idx < gi.slots.Length; idx++)
		{
			if(gi.slots[idx] == null || String.IsNullOrEmpty(gi.slots[idx].charName)
				|| gi.slots[idx].charName.Length == 0)
			{
				freeSlotIdx = idx;
				break;
			}
		}
		
		if(freeSlotIdx == -1)
		{
			gi.thisObj.SendMessage("HideDlgLoading");
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_NOT_ENOUGH_SLOT));
			while(!gi.isInputAvail) yield return null;
			isBuying = false;
			yield break;
		}
		
		// Store payment runs only in non-debug builds for cash goods with a contents ID. In every
		// other case the server request is sent directly.
		if(!Debug.isDebugBuild && gi.curChar.goodsInfo.isCash && !String.IsNullOrEmpty(gi.curChar.goodsInfo.contentsID))
		{
			isPID = false;
			SendMessage("popPurchaseDlg", gi.curChar.goodsInfo.contentsID);
			
			while(isPID != true)
				yield return null;
			    
			if(isCancel)
			{
				isBuying = false;
				yield break;
			}
		}
		
		// 여기에서 NETWORK SEND_CMD 함수 호출
		yield return net.StartCoroutine(net.SendCreateChar(freeSlotIdx, (int)gi.curChar.originCharIdx));
		
		// errCode is read after the awaited request; zero means success. On success the per-slot
		// menus are rebuilt because the slot contents changed.
		if(net.errCode != 0)
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
		else
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CHAR_BUY_SUCCESS));
			InitSlotRefMenus();		
			scBottomMenu.ShowBottomMenu();
		} 

		// Runs on success and on failure once the request has been sent.
		net.UpdateDynamicAttrs();
		isBuying = false;
	}
	
	public IEnumerator OnBuyCostumeClicked(InvenItemInfo i3)
	{
		Debug.Log(" OnBuyCostumeClicked ");
		// Same early checks as the stadium and item purchases: sold out, not buyable (shows the
		// mission text), or character level below the item's level.
		if(isBuying) yield break;
		isBuying = true;
		// 이미 구매한 아이템인지 확인
		if(i3.goodsInfo.isSoldOut)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_ALEADY_BUY));
			isBuying = false;
			yield break;
		}
		if(!i3.goodsInfo.isBuyPossible)
		{
			gi.thisObj.SendMessage("ShowDlgNotifyLarge", i3.goodsInfo.missionDesc);
			isBuying = false;
			yield break;
		}		
		if(gi.curChar.lv < i3.availLevel)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_BUY_LEVEL_LIMIT));
			isBuying = false;
			yield break;
		}
	
		// 보유 게임머니보다 높을 경우 처리
		if(gi.curUser.GetGold() < (int)i3.goodsInfo.price && !i3.goodsInfo.isCash)
		{
			gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_ASK_BUY_GAME_MONEY));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				scDlgGold.ShowDlgGold((int)i3.goodsInfo.price);
				while(!gi.isInputAvail) yield return null;
				isBuying = false;
				if(gi.dlgChoiceNum == 1)
					SendMessage("OnBuyCostumeClicked", i3);
			}
			else
			{
				isBuying = false;
			}
			yield break;
		}		
		
		// The buy-and-wear dialog answers 0 to cancel, 1 to buy, or 2 to buy and equip on the
		// selected slot.
		scDlgBuy.ShowDlgBuyAndWear(i3.name,
			GetPriceText(i3.goodsInfo)+ "\n" + gi.GetText(gi.TXT_AGREE_BUY_COSTUME));

		while(!gi.isInputAvail) yield return null;
	
		switch(gi.dlgChoiceNum) {
			case 0: // 취소
				break;
			case 1: // 구매
				if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
				{
					isPID = false;
					// gi.isInputAvail is held false while the store dialog is open and set back to
					// true once it completes without cancelling.
					gi.isInputAvail = false;
					SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
					
					while(isPID != true)
						yield return null;
					    
					if(isCancel)
					{
						isBuying = false;
						yield break;
					}
					gi.isInputAvail = true;
				}
				yield return net.StartCoroutine(net.SendBuyGoods((byte)gi.selectedSlot, i3.goodsInfo.goodsCode));		
				if(net.errCode != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
					while(!gi.isInputAvail) yield return null;
				}
				else
				{
					// 네트워크에서 정확하게 갱신되기 전까진 SOLDOUT 상품으로 표시하기 위한 과정
					i3.goodsInfo.isSoldOut = true;
					// Refreshes local item data after a successful buy, while the item stays
					// marked sold out locally.
					net.SetupMyItemInfo();
					scBottomMenu.ShowBottomMenu();
				}
				break;
			case 2: // 구매하고 착용
				if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
				{
					isPID = false;
					gi.isInputAvail = false;
					SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
					
					while(isPID != true)
						yield return null;
					    
					if(isCancel)
					{
						isBuying = false;
						yield break;
					}
					gi.isInputAvail = true;
				}
				yield return net.StartCoroutine(net.SendBuyGoods((byte)gi.selectedSlot, i3.goodsInfo.goodsCode));
				if(net.errCode != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
					while(!gi.isInputAvail) yield return null;
				}
				else
				{
					// 네트워크에서 정확하게 갱신되기 전까진 SOLDOUT 상품처로 표시하기 위한 과정
					i3.goodsInfo.isSoldOut = true;
					
					// The equip request that follows is picked by the costume panel's open tab
					// (uniform, bat, glove, shoes or helmet). No equip request is sent for any
					// other tab value.
					var curCostumeTap = scCharCostume[gi.selectedSlot].CurrentTap;		
					if(curCostumeTap == shop_side_costume.SCROLLITEM_UNIFORM)
						yield return net.StartCoroutine(net.SendEquipItemUniform((byte)gi.selectedSlot, i3.itemCode));
					else if(curCostumeTap == shop_side_costume.SCROLLITEM_BAT)
						yield return net.StartCoroutine(net.SendEquipItemBat((byte)gi.selectedSlot, i3.itemCode));
					else if(curCostumeTap == shop_side_costume.SCROLLITEM_GLOVE)
						yield return net.StartCoroutine(net.SendEquipItemGlove((byte)gi.selectedSlot, i3.itemCode));
					else if(curCostumeTap == shop_side_costume.SCROLLITEM_SHOES)
						yield return net.StartCoroutine(net.SendEquipItemShoes((byte)gi.selectedSlot, i3.itemCode));
					else if(curCostumeTap == shop_side_costume.SCROLLITEM_HELMET)
						yield return net.StartCoroutine(net.SendEquipItemHelmet((byte)gi.selectedSlot, i3.itemCode));			
					
					net.SetupMyItemInfo();
					scBottomMenu.ShowBottomMenu();
				}
				break;
		}
		
		net.UpdateDynamicAttrs();
		isBuying = false;
	}
	
	/// <summary>
	/// Stadiums are bought once for the user and added to every valid slot's stadium list. Choice 2
	/// also equips the stadium on the selected slot.
	/// </summary>
	public IEnumerator OnBuyStadiumClicked(InvenItemInfo i3)
	{
		if(isBuying) yield break;
		isBuying = true;
		// 이미 구매한 아이템인지 확인
		if(i3.goodsInfo.isSoldOut)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_ALEADY_BUY));
			isBuying = false;
			yield break;
		}
		if(!i3.goodsInfo.isBuyPossible)
		{
			gi.thisObj.SendMessage("ShowDlgNotifyLarge", i3.goodsInfo.missionDesc);
			isBuying = false;
			yield break;
		}		
		if(gi.curChar.lv < i3.availLevel)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_BUY_LEVEL_LIMIT));
			isBuying = false;
			yield break;
		}

		// 보유 게임머니보다 높을 경우 처리
		if(gi.curUser.GetGold() < (int)i3.goodsInfo.price && !i3.goodsInfo.isCash)
		{
			gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_ASK_BUY_GAME_MONEY));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				scDlgGold.ShowDlgGold((int)i3.goodsInfo.price);
				while(!gi.isInputAvail) yield return null;
				isBuying = false;
				if(gi.dlgChoiceNum == 1)
					SendMessage("OnBuyStadiumClicked", i3);
			}
			else
			{
				isBuying = false;
			}
			yield break;
		}		
		
		scDlgBuy.ShowDlgBuyAndUse(i3.goodsInfo.goodsName,
			GetPriceText(i3.goodsInfo)+ "\n" + gi.GetText(gi.TXT_AGREE_BUY_STADIUM));
		
		while(!gi.isInputAvail) yield return null;
	
		switch(gi.dlgChoiceNum) {
			case 0: // 취소
				break;
			case 1: // 구매후 소모품에 수처
				if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
				{
					isPID = false;
					SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
					
					while(isPID != true)
						yield return null;
					    
					if(isCancel)
					{
						isBuying = false;
						yield break;
					}
				}
				// Stadiums use the user-level buy request with no slot index.
				yield return net.StartCoroutine(net.SendBuyUserGoods(i3.goodsInfo.goodsCode));

				if(net.errCode != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
					while(!gi.isInputAvail) yield return null;
				}
				else
				{
					i3.goodsInfo.isSoldOut = true;	
					// After a successful buy the stadium is added locally to each valid slot and
					// to the current character, so lists match without a reload.
					for(var k = 0; k < gi.slots.Length; k++)
					{
						if(gi.IsValidSlot(gi.slots[k])) 
							gi.slots[k].stadium.Add(i3);
					}
					gi.curChar.stadium.Add(i3);
					scBottomMenu.ShowBottomMenu();
				}
				break;
			case 2: // 구매후 현재 착용한 캐릭터부터 착용
				if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
				{
					isPID = false;
					SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
					
					while(isPID != true)
						yield return null;
					    
					if(isCancel)
					{
						isBuying = false;
						yield break;
					}
				}
				yield return net.StartCoroutine(net.SendBuyUserGoods(i3.goodsInfo.goodsCode));

				if(net.errCode != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
					while(!gi.isInputAvail) yield return null;
				}
				else
				{
					// The equip request starts without being awaited; the local selection below is
					// updated at once.
					i3.goodsInfo.isSoldOut = true;
					net.StartCoroutine(net.SendEquipItemStadium((byte)gi.selectedSlot, i3.itemCode));
					for(var k = 0; k < gi.slots.Length; k++)
					{
						if(gi.IsValidSlot(gi.slots[k]))
							gi.slots[k].stadium.Add(i3);
					}
					
					// The stadium was just added at the end of the list, so its index is length -
					// 1. For example, a list of three after the add gives index 2.
					gi.slots[gi.selectedSlot].selectedStadium = gi.slots[gi.selectedSlot].stadium.length - 1;
				
					gi.curChar.stadium.Add(i3);
					gi.curChar.selectedStadium = gi.slots[gi.selectedSlot].selectedStadium ;

					scBottomMenu.ShowBottomMenu();
				}
				break;
		}
		net.UpdateDynamicAttrs();
		isBuying = false;
	}	
	
	/// <summary>
	/// Refreshes the bottom menu, which is redrawn after every successful purchase.
	/// </summary>
	public void SendUsersInfo(){
		scBottomMenu.ShowBottomMenu();
	}
	
	/// <summary>
	/// Item purchases follow the same guard, checks and gold flow as costumes. goodsCode 11 takes
	/// its own path that adds a character slot, and other items go through the buy dialog below.
	/// </summary>
	public IEnumerator OnBuyItemClicked(InvenItemInfo i3)
	{
		Debug.Log("OnBuyItemClicked : " + isBuying);
		if(isBuying) yield break;
		isBuying = true;
		// 이미 구매한 아이템인지 확인
		if(i3.goodsInfo.isSoldOut)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_ALEADY_BUY));
			isBuying = false;
			yield break;
		}
		if(!i3.goodsInfo.isBuyPossible)
		{
			gi.thisObj.SendMessage("ShowDlgNotifyLarge", i3.goodsInfo.missionDesc);
			isBuying = false;
			yield break;
		}		
		if(gi.curChar.lv < i3.availLevel)
		{
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANT_BUY_LEVEL_LIMIT));
			isBuying = false;
			yield break;
		}		
		if(gi.curUser.GetGold() < (int)i3.goodsInfo.price && !i3.goodsInfo.isCash)
		{
			// 보유 게임머니보다 높을 경우 처리
			gi.dlgChoice.ShowDlgChoice(gi.GetText(gi.TXT_ASK_BUY_GAME_MONEY));
			while(!gi.isInputAvail) yield return null;
			if(gi.dlgChoiceNum == 1)
			{
				scDlgGold.ShowDlgGold((int)i3.goodsInfo.price);
				
				while(!gi.isInputAvail) yield return null;
				isBuying = false;
				if(gi.dlgChoiceNum == 1)
					SendMessage("OnBuyItemClicked", i3);
			}
			else
			{
				isBuying = false;
			}

			yield break;
		}		
					
		// Any answer other than 1 cancels this path, and the bottom menu and attributes are still
		// refreshed.
		if(i3.goodsInfo.goodsCode == 11)
		{
			scDlgBuy.ShowDlgBuy(i3.goodsInfo.goodsName,
				GetPriceText(i3.goodsInfo)+ "\n" + gi.GetText(gi.TXT_AGREE_BUY_ITEM));
			
			while(!gi.isInputAvail) yield return null;
		
			if(gi.dlgChoiceNum == 0 || gi.dlgChoiceNum != 1)
			{
				net.UpdateDynamicAttrs();
				scBottomMenu.ShowBottomMenu();
				isBuying = false;
				yield break;
			}

			if(i3.goodsInfo.goodsCode == 11)
			{
				Debug.Log(" item gi.slots.length = " + gi.slots.Length);
				
				// For this goods code the store dialog is shown only when fewer than 9 slots
				// exist, along with the usual non-debug, cash and contents-ID conditions.
				if(gi.slots.Length < 9 && !Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
				{
					isPID = false;
					SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
				
					while(isPID != true)
						yield return null;
					    
					if(isCancel)
					{
						isBuying = false;
						yield break;
					}
				}
				// On success the face scroll list is rebuilt from gi.slots so the new slot shows.
				yield return net.StartCoroutine(net.AddCharSlot());
				net.SendObtainUserPoint2(0);
				
				if(net.errCode == 0)
				{
					scSideScrollChar.ShowFaceSlider(0, (int)(gi.height*0.68f), 3, gi.slots, gi.selectedSlot);
					scBottomMenu.ShowBottomMenu();
				}
			} // 캐릭터 슬록 추가
			
			// Reads errCode after AddCharSlot and the SendObtainUserPoint2 call, so the notice
			// shows whatever error code is current at this point.
			if(net.errCode != 0)
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
			else
			{
				scBottomMenu.ShowBottomMenu();
				gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_BUY_AND_USE));
			}
						
			net.UpdateDynamicAttrs();
			scBottomMenu.ShowBottomMenu();
			isBuying = false;
			yield break;
		}
		
		scDlgBuy.ShowDlgBuy(i3.goodsInfo.goodsName,
			GetPriceText(i3.goodsInfo)+ "\n" + gi.GetText(gi.TXT_AGREE_BUY_ITEM));

		while(!gi.isInputAvail) yield return null;

		// Choice 1 buys only. User goods use the user-level request; other items are bought for
		// the selected slot. Choice 2 buys for the slot and then sends a use request for one unit.
		switch(gi.dlgChoiceNum) {
			case 0: // 취소
				break;
			case 1: // 소모품=구매, 일반아이템은 착용
				if(i3.goodsInfo.isUserGoods)
				{
					if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
					{
						isPID = false;
						gi.isInputAvail = false;
						SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
						
						while(isPID != true)
							yield return null;
						    
						if(isCancel)
						{
							isBuying = false;
							yield break;
						}
						gi.isInputAvail = true;
					}
					yield return net.StartCoroutine(net.SendBuyUserGoods(i3.goodsInfo.goodsCode));

					if(net.errCode != 0)
					{
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
						isBuying = false; yield break;
					}
					else
					{
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_BUY_AND_USE));
					}
				}
				else
				{
					if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
					{
						isPID = false;
						gi.isInputAvail = false;
						SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
							
						while(isPID != true)
							yield return null;
						    
						if(isCancel)
						{
							isBuying = false;
							yield break;
						}
						gi.isInputAvail = true;
					}
					yield return net.StartCoroutine(net.SendBuyGoods((byte)gi.selectedSlot, i3.goodsInfo.goodsCode));

					if(net.errCode != 0) 
					{
						
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
						isBuying = false; yield break;
					}
				
					// Goods code 29 gets its own success text; every other item gets the generic
					// one.
					if(i3.goodsInfo.goodsCode == 29)
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_ITEM_STAT_BUY_SUCCESS));
					else
						gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_ITEM_BUY_SUCCESS));
					
					net.SetupMyItemInfo();
				}
				break;
			case 2: // 소모품=구매및 사용, 일반아이템은 구매 및 착용
				if(!Debug.isDebugBuild && i3.goodsInfo.isCash && !String.IsNullOrEmpty(i3.goodsInfo.contentsID))
				{
					isPID = false;
					gi.isInputAvail = false;
					SendMessage("popPurchaseDlg", i3.goodsInfo.contentsID);
								
					while(isPID != true)
						yield return null;
							    
					if(isCancel)
					{
						isBuying = false;
						yield break;
					}
					gi.isInputAvail = true;
				}
				yield return net.StartCoroutine(net.SendBuyGoods((byte)gi.selectedSlot, i3.goodsInfo.goodsCode));

				if(net.errCode != 0)
				{
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)net.errCode));
					isBuying = false; yield break;
				}
				else
				{
					// The use request starts without being awaited, so the success notice and item
					// refresh do not wait for it.
					net.StartCoroutine(net.SendUseItem((byte)gi.selectedSlot, i3.itemCode, 1));
					gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_BUY_AND_USE));
					net.SetupMyItemInfo();
				}
				break;
		}
		net.UpdateDynamicAttrs();
		scBottomMenu.ShowBottomMenu();
		isBuying = false;
	} //OnBuyItemClicked
	
	/// <summary>
	/// Called when the store finishes. It releases the buyer's wait loop with isCancel false, so
	/// the server request goes ahead.
	/// </summary>
	public void PurchaseComplete(string data){
		IapData = data;
		isPID = true;
		isCancel = false;
	}

	/// <summary>
	/// Shows the cancel notice and waits for it to close before releasing the buyer with isCancel
	/// true.
	/// </summary>
	public IEnumerator PurchaseCancel(string pid){
		gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CANCEL_PAY));
		while(!gi.isInputAvail) yield return null;
		IapData = pid;
		isPID = true;
		isCancel = true;
	}
		
	/// <summary>
	/// Brings the menus in two steps 0.1 s apart, then help and the guest check.
	/// </summary>
	public IEnumerator OnFadeInComplete(string fn)
	{	
		SendMessage("ShowShopTopMenu");
		scBottomMenu.ShowBottomMenu();
		yield return new WaitForSeconds(0.1f);
		sfx.Play(play_sound.SFX_SLIDE_03);
		SendMessage("ShowShopSideInfoMenu");
		SendMessage("ShowShopSideCharMenu");
		yield return new WaitForSeconds(0.1f);
		SendMessage("ShowShopSideMoveMenu");
		SendMessage("ShowHelp");
		SendMessage("GuestModeGuide");
		
	}
	
	public IEnumerator GuestModeGuide()
	{
		// Runs only for users whose idType is 3. Choice 1 saves, releases the current character
		// and fades out to the guest2join scene.
		if(gi.curUser.idType != 3)
			yield break;
			
		gi.dlgGuestChoice.ShowDlgGuestChoice(gi.GetText(gi.TXT_GUEST_SHOP_NOTICE));
		while(!gi.isInputAvail) yield return null;

		if(gi.dlgChoiceNum == 1)
		{
			gi.SaveGameInfo();
			gi.curChar.Release();
			gi.curChar = null;
			SendMessage("StartFadeOut", "guest2join");
		}		
	}
	
	/// <summary>
	/// Tears down the per-slot menus and bundles after any fade-out. Only the "guest2join" tag
	/// loads a new scene here.
	/// </summary>
	public void OnFadeOutComplete(string fn)
	{
		// Loops over gi.slots.Length, so the per-slot arrays must still match the slot count when
		// this runs.
		for(var i=0; i<gi.slots.Length; i++)
		{
			Destroy(scCharCostume[i]);
			Destroy(scCharItem[i]);
			Destroy(scSpecialPitch[i]);
		}
		scSideScrollChar.ReleaseRes();
		SendMessage("UnloadResources");
		gi.HideCurCharObj();
		
		if(fn=="guest2join")
			Application.LoadLevel("guest2join");

	}
	
	/// <summary>
	/// Tilts by -offset, then +2·offset, then -offset, so the net rotation is zero. For example,
	/// offset 2 goes to -2°, +2°, then 0° over about 0.06 s.
	/// </summary>
	public IEnumerator ShakeCamera(float offset)
	{
		transform.Rotate(Vector3.right * -offset);
		yield return new WaitForSeconds(0.03f);

		transform.Rotate(Vector3.right * (offset * 2));
		yield return new WaitForSeconds(0.03f);
		transform.Rotate(Vector3.right * -offset);
	}
	
	
	public void OnBeginLoading()
	{
		isLoading = true;
	}
	
	public void OnEndLoading()
	{
		isLoading = false;
	}

	/*** GUI 관련 함수들 (슬라이드 애니메이션, 스타트 아웃 연출화면) ***/
	public void OnShopIsSlideIn_main()
	{
		// Starts the main menu sliding back. OnGUI sets ACTIVE_STATE to NONE when slideX_main
		// reaches 0.
		isSlideIn_main = true;
		startTime = Time.time;

		SendMessage("FocusDefault");
		
		// When leaving the character shop, the previewed catalogue character is replaced with a
		// clone of the owned selected slot.
		if(ACTIVE_STATE == ACTIVE_SHOP_CHARACTER)
		{
			gi.curChar.Release();
			gi.curChar = gi.slots[gi.selectedSlot].Clone();
		}
	} //OnShopIsSlideIn_main

	/// <summary>
	/// Starts the main menu sliding out and prepares the panel for the state that was just entered.
	/// When slideX_main reaches gi.width, OnGUI calls OnShopIsSlideIn_sub.
	/// </summary>
	public IEnumerator OnShopIsSlideOut_main()
	{
		isSlideOut_main = true;
		slideX_main = 0;
		startTime = Time.time;
				
		// 슬라이드 인 대상이 캐릭터 선택 페이지일 경우
		if(ACTIVE_STATE == ACTIVE_SHOP_CHARACTER)
		{
			isCharacter = true;
			
			selectedSlot = (byte)scSideScrollChar.GetSelectedSlot();
			// The character shop lists catalogue characters (gi.originChars) and previews the
			// first one with its default costume instead of an owned slot.
			scSideScrollChar.ShowFaceSlider(0, (int)(gi.height*0.68f), 3, gi.originChars, 0);
			
			if(gi.curUser.nation == 0)
			{
				scSideScrollChar.CreateCustomSlots(new int[]{0,1,2,3,4}); 
			}
			else
				scSideScrollChar.CreateCustomSlots(new int[]{0,1,2,3,4}); 
	

			// 참조변수를 바꾸는 시점에서 ShowChar() 호출
			gi.curChar.Release();
			gi.curChar = gi.originChars[0].Clone();
			yield return gi.StartCoroutine(gi.LoadChar(gi.curChar));
			gi.EquipDefaultCostume(gi.curChar);
			
			scCharRender.ShowChar();
		}
		else
		{
			isCharacter = false;
			
			selectedSlot = (byte)scSideScrollChar.GetSelectedSlot();
			// The other shops list owned slots and load the currently selected character with its
			// own equipment.
			scSideScrollChar.ShowFaceSlider(0, (int)(gi.height*0.68f), 3, gi.slots, gi.selectedSlot);
		
			/** 캐릭터 로딩함수 호출 : gi.cs **/
			yield return gi.StartCoroutine(gi.LoadCurChar());
			gi.curChar.EquipAllBySelected();
			
			scCharRender.ShowChar();
		}
	
		SendMessage("FocusDefault");
	} //OnShopIsSlideOut_main
	
	public void OnShopIsSlideIn_sub()
	{
		// The sub panel always starts its slide-in from the right edge.
		slideX_sub = gi.width;
		isSlideIn_sub = true;
		startTime = Time.time;
		
		SendMessage("FocusDefault");
	} //OnShopIsSlideIn_sub

	/// <summary>
	/// Ends with the character hidden. When slideX_sub reaches gi.width + 20, OnGUI calls
	/// OnShopIsSlideIn_main.
	/// </summary>
	public void OnShopIsSlideOut_sub()
	{
		isSlideOut_sub = true;
		startTime = Time.time;
	
		SendMessage("FocusDefault");
		
		scCharRender.HideChar();
	}//OnShopIsSlideOut_sub
	
	public void OnGUI(){
		// The fader draws before the GUI matrix is set and again at the end of the loaded branch.
		scFader.DrawGUI();
		gi.SetGUIMatrix();
		
		// Until loading finishes, only gi's own GUI is drawn, which covers the loading dialog.
		if(!isLoaded)
			gi.DrawGUI();
		else
		{
			if(isSlideIn_main)
			{
				// Lerp clamps t to [0,1], and t grows with time since startTime. With a factor of
				// 2, t reaches 1 after 0.5 s, so the result equals the target exactly and the
				// equality check below can pass.
				slideX_main = Mathf.Lerp(slideX_main, 0, (Time.time - startTime) * 2);
			
				if(slideX_main == (float)0)
				{
					isSlideIn_main = false;
					ACTIVE_STATE = ACTIVE_SHOP_NONE;
				}
			}
			else if(isSlideOut_main)
			{
				// With a factor of 5, the main menu reaches gi.width after 0.2 s, and the sub
				// panel then starts sliding in.
				slideX_main = Mathf.Lerp(slideX_main, gi.width, (Time.time - startTime) * 5 );
			
				if(slideX_main == (float)gi.width)
				{
					isSlideOut_main = false; isSlideIn_main = false;
					OnShopIsSlideIn_sub();
				}
			}

			if(isSlideIn_sub)
			{	
				// Rest position is 0.48·width on screens taller than 320 and 0.35·width otherwise.
				// Starting each step 20 to the left moves the panel even while t is small, and t =
				// 1 after 0.5 s puts it exactly on the rest position.
				slideX_sub = Mathf.Lerp(slideX_sub-20, gi.height > 320?gi.width*0.48f:gi.width*0.35f, (Time.time - startTime) * 2);
			
				if(slideX_sub == (float)(gi.height > 320?gi.width*0.48f:gi.width*0.35f))	
				isSlideIn_sub = false;
			}
			else if(isSlideOut_sub)
			{
				// Slides to 20 past the right edge (1/3 s at factor 3), then chains into the main
				// menu slide-in.
				slideX_sub = Mathf.Lerp(slideX_sub, gi.width + 20, (Time.time - startTime) * 3 );
			
				if(slideX_sub == (float)(gi.width + 20))
				{
					isSlideOut_sub = false;
					OnShopIsSlideIn_main();
				}
			}
			
			
			// Offset of the sub panel from its rest position minus 20. For width 1000, height
			// above 320, slideX_sub 480 gives -20; the character panel adds 20 back to draw at 0.
			var charListToCostumePos = slideX_sub - 20 - (gi.height > 320?gi.width*0.48f:gi.width*0.35f);
			// Simplifies to 0.48·width - slideX_sub. For width 1000 this is 0 at rest (480) and
			// -540 when fully out (1020), so the face list slides together with the panel.
			var scSideScrollCharPos =  0-gi.width + gi.width*0.48f + (gi.width - slideX_sub);
			// On screens 320 high or less, the face list stays fixed at 0.
			if(gi.height <= 320)
				scSideScrollCharPos = 0;
			
			// 상점 활성화 상태에 따른 GUI
			if(ACTIVE_STATE == ACTIVE_SHOP_CHARACTER)
			{
				scCharRender.DrawGUI();
				
				scSideScrollChar.DrawGUI(scSideScrollCharPos);
				scSideCharacter.DrawGUI(charListToCostumePos+20);
			}
			else if(ACTIVE_STATE == ACTIVE_SHOP_COSTUME)
			{
				scCharRender.DrawGUI();
				
				scSideScrollChar.DrawGUI(scSideScrollCharPos);
				scCharCostume[gi.selectedSlot].DrawGUI(charListToCostumePos);
			}
			else if(ACTIVE_STATE == ACTIVE_SHOP_ITEM)
			{
				scCharRender.DrawGUI();
				
				scSideScrollChar.DrawGUI(scSideScrollCharPos);
				scCharItem[gi.selectedSlot].DrawGUI(charListToCostumePos);
			}
			else if(ACTIVE_STATE == ACTIVE_SHOP_SPECIALPITCH)
			{
				scCharRender.DrawGUI();
				
				scSideScrollChar.DrawGUI(scSideScrollCharPos);
				scSpecialPitch[gi.selectedSlot].DrawGUI(charListToCostumePos);
			}
			else if(ACTIVE_STATE == ACTIVE_SHOP_STADIUM)
			{
				scCharRender.DrawGUI();
				
				scSideScrollChar.DrawGUI(scSideScrollCharPos);
				scStadium.DrawGUI(charListToCostumePos);
			}
			else if(ACTIVE_STATE == ACTIVE_SHOP_HELP)
			{
				scHelp.DrawGUI();
			}
			
			
			// 슬라이븐 된 메뉴
			var scShopMoveX = slideX_main;
			// The top menu and move menu are hidden in help mode; the move menu is drawn at
			// slideX_main.
			if(ACTIVE_STATE != ACTIVE_SHOP_HELP)
			{
				scTopMenu.DrawGUI();
				
				scSideMoveMenu.DrawGUI(scShopMoveX);
			}
			
			scBottomMenu.DrawGUI();

			// 다이얼로그
			scDlgBuy.DrawGUI();
			// Dialogs, faders and gi's overlay are drawn after the panels so they appear on top.
			scDlgGold.DrawGUI();
			scDlgPitchInfo.DrawGUI();
			scFader.DrawGUI();
			scFader2.DrawGUI();
			gi.DrawGUI();
		}
	} //OnGUI
	
		    	
}
