/*
 * Wraps a shared network proxy for a Unity game and exposes its calls to scenes, then returns the
 * results to them on the main thread. Game code first calls SetServerIp if it uses the outside
 * path, then one of the two InitNetCore methods, which store the receiver object and register
 * NotifyEvent as the proxy's callback. The action methods mostly log to the GameInfo console in
 * debug builds and forward to the proxy or its Me, Shop and Channel members. Proxy notifications
 * are queued by NotifyEvent under lockTmp. Update removes one per frame and passes it to handleObj
 * through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Lhotse;
using BrateBex.Foundation.Network.NWI;

/// <summary>
/// Persistent component that owns the proxy connection, the queue of server events and the few
/// pieces of session state other scripts read: isOnline, isReady and the last login credentials.
/// </summary>
public class NetCore : MonoBehaviour {
	/// <summary>
	/// When true, both init paths pass 0x80 as the last Initialize argument in place of their usual
	/// value.
	/// </summary>
	static bool isCBT = false;
	System.Threading.Thread m_thread;

	/// <summary>
	/// Set by either InitNetCore method and cleared by ReleaseNetCore. Login, RegisterUser and
	/// ConvertUser re-create it through InitNetCoreOutside when it is null; the other methods use
	/// it as is.
	/// </summary>
	public DraririaProxyServer server;
	
	/// <summary>
	/// Receiver of every result message that Update sends. Each init call replaces it, and
	/// re-initialising from inside Login or RegisterUser passes the current value back in.
	/// </summary>
	public GameObject handleObj;
	
	/// <summary>
	/// Set to true only by a successful DRARIRIA_LOGIN notification and to false only by
	/// DISCONNECT_FROM_SERVER, both in Update.
	/// </summary>
	public bool isOnline = false;
	/// <summary>
	/// Flipped by SetReady on each call, whatever the server answers.
	/// </summary>
	public bool isReady = false;
	
	/// <summary>
	/// Together with userID and pwd, holds the arguments of the last Login call so that AutoLogin
	/// can send them again.
	/// </summary>
	byte typeCode;
	string userID;
	string pwd;
    string nickName;

	/// <summary>
	/// Host and port used by InitNetCoreOutside. Both come only from SetServerIp, so that call must
	/// come first or the proxy is given an empty host and port 0.
	/// </summary>
	string ip_live = "";
	string ip_test = "";
	int port_0;
	int port_1;
	
	/// <summary>
	/// Object found by name in Start. It receives the AddConsoleMsg debug lines that almost every
	/// method sends in debug builds.
	/// </summary>
	GameObject giObj;
	//---custom----
	int contentsIDType = 1;
	
	/// <summary>
	/// Last Initialize argument on the outside path when isCBT is false.
	/// </summary>
	int serviceNationVer=4;
 
	//-------------
	
	private class ArrData
	{
		/// <summary>
		/// One queued notification: the event code, the proxy's error code (0 is treated as success
		/// throughout Update), the payload object and a prebuilt console line.
		/// </summary>
		public NOTIFY_EVENT_CODE	code;
		public uint errCode;
		public object data;
		public string debugMsg;
	};
	/// <summary>
	/// Shared lock object: NotifyEvent takes it with lock and Update takes it with Monitor.Enter,
	/// so adding to and removing from arr never overlap.
	/// </summary>
	TimedLock lockTmp = new TimedLock();
	/// <summary>
	/// FIFO queue of ArrData. NotifyEvent adds to the end and Update removes index 0.
	/// </summary>
	ArrayList arr = new ArrayList();

    /// <summary>
    /// Static count that makes the first NetCore the only survivor; it is never decremented here,
    /// so every later instance is destroyed, even after the first one is gone.
    /// </summary>
    static int awakeCount = 0;
	/// <summary>
	/// Destroys any extra instance at once, before its Start or Update run, and keeps the first
	/// alive across scene loads.
	/// </summary>
	void Awake()
	{
        if (awakeCount > 0)
        {
            DestroyImmediate(gameObject);
            return;
        }
        awakeCount++;

		DontDestroyOnLoad(gameObject);	
	}
	
	void Start()
	{
		// GameObject.Find returns null when no object named GameInfo exists; the debug-console
		// calls elsewhere all go through this reference.
		giObj = GameObject.Find("GameInfo");
	}
	
	public bool CheckAvailRun()
	{
		return true;
	}
	
	
	/// <summary>
	/// Connects to a host taken from the GAME_INSIDE_SERVER environment variable, or to a built-in
	/// fallback when it is unset, on fixed port 50031. The last argument is 0 here rather than
	/// serviceNationVer. The timeout is passed through as the third argument.
	/// </summary>
	public void InitNetCoreInside(GameObject ho, int timeout)
	{
		server = DraririaProxyServer.Instance;
					
		byte smem = (byte)(isCBT ? 0x80 : 0);
		// The ?? picks the built-in host only when the environment variable is null.
		server.Initialize( System.Environment.GetEnvironmentVariable("GAME_INSIDE_SERVER") ?? "192.168.30.204", 50031, timeout, 60 * 1000, smem);  // ip주소, port, (get), (put), memo
		// From here on the proxy reports its results through NotifyEvent, which only queues them;
		// handlers see them later in Update.
		server.NotifyHandler = new NotifyServerEventHandler(NotifyEvent);
		
		handleObj = ho;
	}
	
	/// <summary>
	/// Must be called before InitNetCoreOutside, and before any Login or RegisterUser that may
	/// initialise on demand.
	/// </summary>
	public void SetServerIp(string ip,int port)
	{
		ip_live = ip;
		port_0 = port;
	}
	
	/// <summary>
	/// Same setup as the inside path, but the host and port come from SetServerIp, and
	/// serviceNationVer (4) is the last argument unless isCBT is set. Login, RegisterUser and
	/// ConvertUser also call it with a 10 000 ms timeout when server is null.
	/// </summary>
	public void InitNetCoreOutside(GameObject ho, int timeout)
	{
		server = DraririaProxyServer.Instance;
		
		//live
		string ip = ip_live;
		int port = port_0;
		
		byte smem = (byte)(isCBT ? 0x80 : serviceNationVer);
		server.Initialize(ip, port, timeout, 60 * 1000, smem);  // ip주소, port, (get), (put), memo
		
		server.NotifyHandler = new NotifyServerEventHandler(NotifyEvent);
		
		handleObj = ho;
	}
	
	/// <summary>
	/// Order matters: Logout needs server and server.Me, so it runs before Uninitialize. Clearing
	/// server lets the next Login or RegisterUser initialise again through InitNetCoreOutside.
	/// </summary>
	public void ReleaseNetCore()
	{
		Logout();
		if(server != null)
		{
			server.Uninitialize();
			server = null;
		}
	}

	public void LogToServer(string msg)
	{
		// Prefixes the message with the current user's serial number and a pipe, so "ready" from
		// user 42 is sent as "42|ready".
		server.LogToServer(server.Me.UserSN + "|" + msg);
	}	
		
	///////////////////////////////////////////////////////////////
	//액션
	
	//ID중복 확인. (주의! "CheckUserIDByAsync"가 아님)
	public void CheckUserID(byte idType, string id)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "CheckUserID : " + id);
		
		server.CheckUserID(idType, id);
	}
	
	//닉네임 중복 확인. (주의! "CheckNicknameByAsync"가 아님)
	public void CheckNickname(string nick)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "CheckNickname : " + nick);
		
		server.CheckNickname(nick);
	}
	
	public void EnlinkUser(byte idType, string email,string pw)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "EnlinkUser : " + idType + "," + email + "," + "****");
		
		// Only the type code, ID and password are filled in; the proxy's own EnlinkUser receives
		// the whole User object.
		User _user = new User();
		_user.TypeCode = idType;
		_user.UserID = email;
		_user.Pwd = pw;
		
		server.EnlinkUser(_user);
		}
		
		/// <summary>
		/// Unlike EnlinkUser, this creates the proxy if needed and sends the request through
		/// server.Me, so a user session object must already exist after initialisation.
		/// </summary>
		public void ConvertUser(byte idType, string email, string pwd, ushort countryCode, string fbEmail)
        {
            if (Debug.isDebugBuild)
                giObj.SendMessage("AddConsoleMsg", "ConvertUser : " + idType + "," + email + "," + "****" + "," + countryCode + "," + fbEmail);

            User _user = new User();
			_user.TypeCode = idType;
			_user.UserID = email;
			_user.Pwd = pwd;
			_user.CountryCode = countryCode;
			_user.Email = fbEmail;
				
			if (server == null)
				InitNetCoreOutside(handleObj,10 * 1000);
			
			server.Me.ConvertUser(_user);
		}
	
	#region 유저설정, 로그인, 로그아웃
	//계정 등록. (주의! "InsertUserByAsync"가 아님)
	public void RegisterUser(byte idType, ushort countryCode, string id, string pw, string nick)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "RegisterUser : " + idType + "," + countryCode + "," + id + "," + "****" +"," + nick);
		
		User _user = new User();
		_user.TypeCode = idType;
		_user.UserID = id;
		_user.Pwd = pw;
		_user.Nickname = nick;
        
        _user.CountryCode = countryCode;
		
		// On-demand init reuses the current handleObj and a 10 second timeout.
		if (server == null)
			InitNetCoreOutside(handleObj,10 * 1000);
		
		server.RegisterUser(_user);
	}
	/// <summary>
	/// Same as the overload above, except that it also sets Email on the User it sends.
	/// </summary>
	public void RegisterUser(byte idType, ushort countryCode, string id, string pw, string nick , string email)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "RegisterUser : " + idType + "," + countryCode + "," + id + "," + "****" +"," + nick);
		
		User _user = new User();
		_user.TypeCode = idType;
		_user.UserID = id;
		_user.Pwd = pw;
		_user.Nickname = nick;
        
        _user.CountryCode = countryCode;
        _user.Email = email;
		
		if (server == null)
			InitNetCoreOutside(handleObj,10 * 1000);
		
		server.RegisterUser(_user);
	}
	
	//캐릭터 추가
	public void CreateCharacter(byte slotID, byte CTCode)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "CreateCharacter : " + slotID + "," + CTCode);
		
		// The Character is built with 0 and only its CTCode set; the slot is chosen by slotID.
		Character _chara = new Character(0);
		_chara.CTCode = CTCode;
		server.Me.CreateCharacter(slotID, _chara);
	}

	public void CreateCharacterIap(byte slotID, byte CTCode, string iapData)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "CreateCharacterIap : " + slotID + "," + CTCode + "," + iapData);
		
		Character _chara = new Character(0);
		_chara.CTCode = CTCode;
		server.Me.CreateCharacterIap(slotID, _chara, iapData);
	}
	
	//케릭터 슬롯 추가
	public void AddCharacterSlot()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "AddCharacterSlot");
		
		server.Me.AddCharacterSlot();
	}
	
	public void AddCharacterSlotIap(string iapData)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "AddCharacterSlotIap" + iapData);
		
		server.Me.AddCharacterSlotIap(iapData);
	}	
	
	//케릭터 삭제
	public void DeleteCharacter(byte slotID)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "DeleteCharacter : slotid=" + slotID);
		
		server.Me.DeleteCharacter(slotID);
	}
	
	//유저 로그인
	public void Login(byte tc, string id, string pw)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "Login : " + tc + ", " + id + ", " + "****");
		
		User _user = new User();
		_user.TypeCode = tc;
		_user.UserID = id;
		_user.Pwd = pw;
		
		if (server == null)
			InitNetCoreOutside(handleObj,10 * 1000);
		
		// The credentials are stored after the request is handed to the proxy, whatever the later
		// DRARIRIA_LOGIN result turns out to be.
		server.Login(_user);
		
		typeCode = tc;
		userID = id;
		pwd = pw;
	}
	
	//유저 로그아웃
	public void Logout()
	{
		// The only action that checks server and server.Me first; ReleaseNetCore depends on this
		// so that it can run before any init.
		if (server != null && server.Me != null)
		{
			if (Debug.isDebugBuild)
				giObj.SendMessage("AddConsoleMsg", "Logout");
			
			server.Me.Logout();
		}
		else
		{
			if (Debug.isDebugBuild)
				giObj.SendMessage("AddConsoleMsg", "Logout : server or server.Me is null");
		}
	}
	
	//자동 로그인 - 주의! 로그인에 성공하면 GP, inventory, hot1, hotX-1증가치 초기화됨.
	public void AutoLogin()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "AutoLogin : " + typeCode + ", " + userID + ", " + "****");
		
		// Before any Login call this sends type code 0 and null ID and password.
		Login(typeCode, userID, pwd);
	}
	
	//유저 보유금액 가져오기.
	public void ObtainUserPoint(uint gameMoneyDelta)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "SendObtainUserPoint : gp=" + gameMoneyDelta);
		
		server.Me.ObtainUserPoint(gameMoneyDelta);
	}
	
	//액션
	public void DoAction(byte loc)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "DoAction : loc=" + loc);
		
		server.Me.DoAction(loc);
	}
	
	//채팅
	public void ChatMessage(string message)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "ChatMessage : message=" + message);
		
		server.Me.ChatMessage(message);
	}
	
	//스토리 기록
	public void GetStoryRecord()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetStoryRecord");
		
		server.Me.GetStoryRecord();
	}
	
	//전적 조회
	public void GetRecord()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetRecord");
		
		server.Me.GetRecord();
	}
	#endregion
	
	#region 아이템
	
	//서버로 부터 아이템 해쉬값 가져옴.
	public void GetItemListHashFromServer()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetItemListHashFromServer");
		
		server.Shop.GetItemListHashFromServer();
	}
	
	//아이템 리스트를 서버와 동기화 했는지 여부 확인
	public bool IsItemShopDataSynchronized(uint serverHash)
	{
		// Starts false, and the same value is returned if the proxy call leaves the ref argument
		// unchanged.
		bool isSync = false;
		
		server.Shop.IsDataSynchronizedByAsync(serverHash, ref isSync);
		
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "erver.Shop.IsDataSynchronized() : serverHash=" + serverHash + ", isSync=" + isSync);
		
		return isSync;
	}
	
	//서버로 부터 아이템 리스트를 가져옴.
	public void GetItemListFromServer()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetItemListFromServer");
		
		//서버로 부터 "아이템 리스트 확인 & 갱신(통신)(비동기)"
		server.Shop.GetItemListFromServer();
	}
	
	public void ChangeSkillValue(byte charSlotID, byte dHp, byte dPow, byte dCon)
		{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "ChangeSkillValue : slot=" + charSlotID + ", hp=" + dHp + ", pow=" + dPow + ", con=" + dCon);
		
		// charSlotID indexes CharacterSlots directly; the same pattern is used by EquipItem,
		// UseItem, the Buy* methods and UseSkill.
		server.Me.CharacterSlots[charSlotID].Character.ChangeSkillValue(dHp, dPow, dCon);
		}
	
	public void EquipItem(byte charSlotID, ITEM_SLOT_ID itemSlotID, ushort itemCode)
		{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "EquipItem : charSlotID=" + charSlotID + ", slotID=" + itemSlotID + ", itemCode=" + itemCode);
		
		server.Me.CharacterSlots[charSlotID].Character.EquipItem(itemSlotID, itemCode);
		}
		
	public void UseItem(byte charSlotID, ushort itemCode, uint qty)
		{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "UseItem : charSlotID=" + charSlotID + ", itemCode=" + itemCode + ", quantity=" + qty);
		
		server.Me.CharacterSlots[charSlotID].Character.UseItem(itemCode, qty);
		}
	
	/// <summary>
	/// Copies the shop's goods for a character type and item type into GoodsTempInfo records and
	/// returns them ordered by SortNum, as an ArrayList of GoodsTempInfo.
	/// </summary>
	public ArrayList GetGoodsInfo(byte CTCode, ITEM_TYPE itemType)
	{
		List<Goods> goodsList = new List<Goods>();
		// The proxy fills goodsList, which is passed in empty.
		server.Shop.GetGoodsInfo(CTCode, itemType, goodsList);
		List<GoodsTempInfo> goodsTempIList = new List<GoodsTempInfo>();
			
		for(int i = 0; i < goodsList.Count;++i)
		{
			GoodsTempInfo _info = new GoodsTempInfo();
			_info.GoodsCode		= goodsList[i].GoodsCode;
			_info.GoodsName		= goodsList[i].GoodsName;
			_info.IsCash		= goodsList[i].IsCash;
			
			_info.IsUserGoods	= goodsList[i].IsUserGoods;
			
			_info.Value			= goodsList[i].Value;
			_info.Value2		= goodsList[i].Value2;
			
			_info.SortNum		= goodsList[i].SortNum;

			// contentsIDType is fixed at 1 in this class, so ContentsID2 is copied; values outside
			// 0 to 4 would leave ContentsID unset.
			if(contentsIDType == 0)
                _info.ContentsID    = goodsList[i].ContentsID1;
            else if(contentsIDType == 1)
                _info.ContentsID    = goodsList[i].ContentsID2; // Google Play상품 식별
            else if(contentsIDType == 2)
                _info.ContentsID    = goodsList[i].ContentsID3;
            else if(contentsIDType == 3)
                _info.ContentsID    = goodsList[i].ContentsID4;
            else if(contentsIDType == 4)
                _info.ContentsID    = goodsList[i].ContentsID5;
						
			// Takes only the key of the first entry the enumeration yields; goods with no
			// ItemGoods keep the default ItemCode.
			foreach(KeyValuePair<ushort, ItemGoods> pair in goodsList[i].ItemGoods)
			{
				_info.ItemCode = pair.Key;
				break;
			}
			
			_info.missions = new ArrayList();
			foreach(KeyValuePair<ushort, GoodsLimitMission> pair in goodsList[i].GLMs)
				_info.missions.Add(pair.Value);
			
			goodsTempIList.Add(_info);
		}
		
		List<GoodsTempInfo> resourceList = new List<GoodsTempInfo>();
		// Insertion sort by SortNum. An item is inserted only before a strictly larger SortNum, so
		// equal values keep their input order. Input 5, 3, 5 gives [5], then [3, 5], then the
		// second 5 reaches the last position and is appended: [3, 5, 5].
		for(int i = 0; i < goodsTempIList.Count;++i)
		{
			GoodsTempInfo info = goodsTempIList[i];
			
			if(resourceList.Count < 1)
			{
				resourceList.Add(info);
			}
			else
			{
				for(int j = 0;j<resourceList.Count;++j)
				{
					GoodsTempInfo listInfo = resourceList[j];
					
					if(info.SortNum < listInfo.SortNum)
					{
						resourceList.Insert(j,info);
						break;
					}
					else if(j == resourceList.Count - 1)
					{
						resourceList.Add(info);
						break;
					}
				}
			}
			
		}
		goodsTempIList.Clear();
		goodsTempIList = null;

		// Copied into an ArrayList because the callers take the non-generic type.
		ArrayList retList = new ArrayList();
		for(int i = 0;i< resourceList.Count;++i)
		{
			retList.Add(resourceList[i]);
		}
		
		return retList;
		}
	

	/// <summary>
	/// Returns only the FriendInfo values of the friend dictionary, in the order the dictionary
	/// enumerates them.
	/// </summary>
	public ArrayList GetMyFriendsList()
		{
		ArrayList er = new ArrayList();
		foreach(KeyValuePair<uint, FriendInfo> pair in server.Me.FriendGroup.Friends)
		{
		FriendInfo uu = pair.Value;
		er.Add(uu);
		}
		return er;
		}
	
	public ArrayList GetUserMissions(User us)
		{
		// This local arr hides the event-queue field of the same name; it is a fresh list of the
		// user's UserMission values.
		ArrayList arr = new ArrayList();
		foreach(KeyValuePair<byte, UserMission> pair in us.Missions)
		{
		arr.Add(pair.Value);
		}
		return arr;
		}
	
	public ArrayList GetGoodsGLMs(ushort goodsCode)
	{
		// Looked up by goods code in the shop's Goods collection; the returned list holds that
		// entry's GoodsLimitMission values.
		Goods _goods = server.Shop.Goods[goodsCode];
		
		ArrayList _gls = new ArrayList();
		foreach(KeyValuePair<ushort, GoodsLimitMission> pair in _goods.GLMs)
		_gls.Add(pair.Value);
		
		return _gls;
	}
	
	//서버에 아이템 구매 요청.
	public void BuyGoods(byte charSlotID, ushort goodsCode)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "BuyGoods : charSlotID=" + charSlotID + ", goodsCode=" + goodsCode);
		
		//서버에 아이템 구매 요청 (비동기)
		server.Me.CharacterSlots[charSlotID].Character.BuyGoods(goodsCode);
	}
	
	//서버에 유저 속성(보유골드 증가 혹은 감소) 구매 요청.
	public void BuyUserGoods(ushort goodsCode)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "BuyUserGoods : goodsCode=" + goodsCode);
		
		//서버에 아이템 구매 요청 (비동기)
		server.Me.BuyUserGoods(goodsCode);
	}
	
	//캐릭터 슬롯에 아이템 추가 구매(장착) 요청.
	public void BuySlotItem(byte charSlotID, ITEM_SLOT_ID itemSlotID, ushort goodsCode)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "BuySlotItem : goodsCode=" + goodsCode + ", itemSlotID=" + itemSlotID + ", charSlotID=" + charSlotID);
		
		server.Me.CharacterSlots[charSlotID].Character.BuySlotItem(goodsCode, itemSlotID);
	}
	
	public void BuyGoodsIap(byte charSlotID, ushort goodsCode, string iapData)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "BuyGoodsIap : charSlotID=" + charSlotID + ", goodsCode=" + goodsCode + ", iapData=" + iapData);
	
		server.Me.CharacterSlots[charSlotID].Character.BuyGoodsIap(goodsCode, iapData);
	}
	
	public void BuyUserGoodsIap(ushort goodsCode, string iapData)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "BuyUserGoods : goodsCode=" + goodsCode + ", iapData=" + iapData);
	
		server.Me.BuyUserGoodsIap(goodsCode, iapData);
	}
	
	public void BuySlotItemIap(byte charSlotID, ITEM_SLOT_ID itemSlotID, ushort goodsCode, string iapData)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "BuySlotItem : goodsCode=" + goodsCode + ", itemSlotID=" + itemSlotID + ", charSlotID=" + charSlotID + ", iapData=" + iapData);
	
		server.Me.CharacterSlots[charSlotID].Character.BuySlotItemIap(goodsCode, itemSlotID, iapData);
	}
	
	#endregion
	
	#region 채널
	
	//서버로 부터 채널 해쉬값 가져옴.
	public void GetChannelInfoHashFromServer()
		{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetChannelInfoHashFromServer");
		
		server.Channel.GetChannelInfoHashFromServer();
	}
	
	//채널 정보를 서버와 동기화 했는지 여부 확인
	public bool IsChannelDataSynchronized(uint serverHash)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "IsChannelDataSynchronized");
		
		bool isSync = false;
		
		server.Channel.IsDataSynchronizedByAsync(serverHash, ref isSync);
		
		return isSync;
	}
	
	//서버로 부터 채널 정보를 가져옴.
	public void GetChannelInfoFromServer()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetChannelInfoFromServer");
		
		server.Channel.GetChannelInfoFromServer();
	}
	
	public void GetAvailChannel()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetAvailChannel");
		
		server.Me.GetAvailableChannel(); 
	}
	
	public void EnterChannel(CHANNEL_TYPE t)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "EnterChannel : " + t);
		
		server.Me.EnterChannel(t); 
	}
	
	public void ExitChannel()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "ExitChannel");
		
		server.Me.ExitChannel(); 
	}

	public void GetMatchUpUserList(MATCHUP_USER_LIST_TYPE t)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetMatchUpUserList : " + t);
		
		// Fixed value 20 passed as the second argument of every matchup user list request.
		byte CURRENT_PAGE_ON = 20;
		server.Me.GetMatchUpUserList(t, CURRENT_PAGE_ON); 
	}
	
	public void RequestMatchUp(uint sn)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "RequestMatchUp : " + sn);
		
		server.Me.RequestMatchUp(sn); 
	}
	
	public void ResponseMatchUp(bool ok)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "ResponseMatchUp : " + ok);
		
		server.Me.ResponseMatchUp(ok); 
	}
	
	public void QuickMatch()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "QuickMatch : JoinMatchUpRoom");
		
		server.Me.JoinMatchUpRoom(); 
	}
	
	public void CancelQuickMatch()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "CancelQuickMatch : CancelJoiningMatchUpRoom");
		
		server.Me.CancelJoiningMatchUpRoom(); 
	}
	
	public void ExitMatchUpRoom()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "ExitMatchUpRoom");
		
		server.Me.ExitMatchUpRoom(); 
	}
	
	public void SelectCharacter(byte slotID)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "SelectCharacter : " + slotID);
		
		server.Me.SelectCharacterForMatchUpPlay(slotID); 
	}
	
	public void SelectStadium(ushort itemCode)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "SelectStadium : " + itemCode);
		
		server.Me.SelectStadiumForMatchUpPlay(itemCode); 
	}
	
	public void SetReady()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "SetReady : slotID : " + server.Me.LastPlayedSlotID);
		
		// Uses the last played slot as the character being readied; PlayPitching, PlaySwing,
		// PlayNoticedHR, PlayResult and GetMyHP read the same slot.
		server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character.SetReady();
            // Inverts the local flag on each call, so two calls in a row bring it back to its
            // first value.
            isReady = isReady ? false : true;
	}
	
	public int GetMyHP()
	{
		return server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character.HP;
	}
	
	public int GetOppHP()
	{
		// Reads the opponent's last played slot from the copy of the opponent held in
		// server.Me.Opponent.
		return server.Me.Opponent.CharacterSlots[server.Me.Opponent.LastPlayedSlotID].Character.HP;
	}
	
	public void SignalOthers(uint signalID)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "SignalOthers : " + signalID);
		
		server.Me.SignalOthers(signalID); 
	}
	
	public void PlayPitching(float time, byte ballType, float speed, float x, float y)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "PlayPitching : " + time + "," + ballType + "," + speed + "," + x + "," + y);
		
		// Packs the pitch into the PitchingData object the proxy sends; the opponent's copy
		// arrives later as USER_PLAYED_PITCHING.
		PitchingData _pd = new PitchingData();
		_pd.Time = time;
		_pd.Ball = ballType;
		_pd.Velocity = speed;
		_pd.LocusX = x;
		_pd.LocusY = y;
		
		server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character.PlayPitching(_pd);
	}
	
	public void PlaySwing(float time, byte result, float posX, float posY, float posZ, float forceX, float forceY, float forceZ, uint eventID)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "PlaySwing : " + time + "," + result + "," + posX + "," + posY + "," + posZ + "," + forceX + "," + forceY + "," + forceZ + "," + eventID);
		
		SwingData _sd = new SwingData();
		_sd.Time = time;
		_sd.Result = result;
		_sd.PosX = posX;
		_sd.PosY = posY;
		_sd.PosZ = posZ;
		_sd.ForceX = forceX;
		_sd.ForceY = forceY;
		_sd.ForceZ = forceZ;
		_sd.Event = eventID;
		
		server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character.PlaySwing(_sd);
	}
	
	public void PlayNoticedHR(float time, byte dir)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "PlayNoticedHR : " + time + "," + dir + "," + server.Me.LastPlayedSlotID + "," + server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character);
		
		NoticedHRData _nhd = new NoticedHRData();
		_nhd.Time = time;
		_nhd.Direction = dir;
		
		server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character.PlayNoticedHR(_nhd);
	}
	
	public void PlayResult(float time, byte result, uint score, ushort dist, byte specialID, ushort combo, byte crowdState, uint gp, bool left, bool center, bool right, bool outHr, bool crash, bool pole, bool calledHr, bool magicBall)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "PlayResult : " + time + "," + result + "," + score + "," + dist + "," + specialID + "," + combo + "," + crowdState + "," + gp + "," + left + "," + center + "," + right + "," + outHr + "," + crash + "," + pole + "," + calledHr + "," + magicBall);
		
		// Each parameter maps to one ResultData field; the opponent's result comes back through
		// USER_PLAYED_RESULT as a ResultData.
		ResultData _rd = new ResultData();
		_rd.Time = time;
		_rd.Result = result;
		_rd.Score = score;
		_rd.Distance = dist;
		_rd.SpecialBallId = specialID;
		_rd.ComboNum = combo;
		_rd.CrowdState = crowdState;
		_rd.GameMoney = gp;
		_rd.CyclingLeft = left;
		_rd.CyclingCenter = center;
		_rd.CyclingRight = right;
		_rd.OOPHR = outHr;
		_rd.Crash = crash;
		_rd.HitPoll = pole;
		_rd.NoticedHR = calledHr;
		_rd.MagicBall = magicBall;
		
		server.Me.CharacterSlots[server.Me.LastPlayedSlotID].Character.PlayResult(_rd);
	}

	public void UseSkill(byte slotID, SKILL_TYPE skt, uint qty)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "UseSkill : slotID=" + slotID + ", skill type=" + skt + ", qty=" + qty);
		
		server.Me.CharacterSlots[slotID].Character.UseSkill(skt, qty);
	}
	
	public void SetRecord(byte hp, byte pow, byte con, byte hpEff, byte powEff, byte conEff, sbyte hpUserEff, sbyte powUserEff, sbyte conUserEff, byte slotID, ushort hrTotalSum, ushort hrNoticedSum, ushort hrCyclingSum, ushort hrCrashSum, ushort hrComboMax, ushort foulSum, ushort bestDist, uint bestScore, uint usedSkPow, uint usedSkCon, uint usedSkAuto, ushort stadiumItemCode)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "SendArcadeResult : " + slotID + "," + hrTotalSum + "," + hrNoticedSum + "," + hrCyclingSum + "," + hrCrashSum + "," + hrComboMax + "," + foulSum + "," + bestDist + "," + bestScore + "," + usedSkPow + "," + usedSkCon + "," + usedSkAuto + "," + stadiumItemCode);
		
		//사용한 아이템 리스트
		Dictionary<ushort, uint> arLists = new Dictionary<ushort, uint>();
		// Only counts above zero are added, keyed 21, 22 and 23 for the pow, con and auto counts.
		// For usedSkPow=2, usedSkCon=0, usedSkAuto=1 the map is {21:2, 23:1}.
		if (usedSkPow > 0)
			arLists.Add(21, usedSkPow);
		if (usedSkCon > 0)
			arLists.Add(22, usedSkCon);
		if(usedSkAuto > 0)
			arLists.Add(23, usedSkAuto);
		
		server.Me.CharacterSlots[slotID].Character.SetRecord(hp, pow, con, hpEff, powEff, conEff, hpUserEff, powUserEff, conUserEff, hrTotalSum, hrNoticedSum, hrCyclingSum, hrCrashSum, hrComboMax, foulSum, bestDist, bestScore, arLists, stadiumItemCode);
	}
	
	public void GetRanking(bool isArcade)
	{
        if (Debug.isDebugBuild)
		        giObj.SendMessage("AddConsoleMsg", "GetRanking : " + ((isArcade) ? "Arcade" : "World"));
		
		// true requests the arcade ranking; Update sorts the answer by the runtime type of the
		// returned array.
		server.GetRanking(isArcade);
	}
	
	public void GetContestList()
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetContestList");
		
		server.GetContestList();
	}
	
	public void GetHOFList(ushort contestNum)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetContestList");
		
		server.GetHOFList(contestNum);
	}
	
	public void AddRival(uint userSN)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "AddRival : " + userSN);
		
		server.AddRival(userSN);
	}
	
	public void AddRivalName (string userSt){
	
			if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "AddRivalSt : " + userSt);
		
		// Calls the string overload of the proxy's AddRival instead of the serial-number one.
		server.AddRival(userSt);
		
		}
	
	public void DeleteRival(uint userSN)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "DeleteRival : " + userSN);
		
		server.DeleteRival(userSN);
	}
	#endregion
	
	public void AddFriends(string[] friendsID)
	{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "AddFriends : " + friendsID);
		
		server.AddFriends(friendsID);
		}
		
		public void GetFriendList()
		{
		if (Debug.isDebugBuild)
			giObj.SendMessage("AddConsoleMsg", "GetFriendList");
		
		server.Me.GetFriendList();
	}
	
	/////////////////////////////////////////////////////////////
	
	void Update()
	{
		TimedLock lockObj = lockTmp;
		// Monitor.Enter with the finally below works like a lock block; the early return for a
		// null entry still releases the lock.
		Monitor.Enter(lockObj);
		try
		{
			if(arr.Count > 0)
			{
				ArrData arrData = (ArrData)(arr[0]);
				arr.RemoveAt(0);
				if(arrData == null)
					return;
				
				if (Debug.isDebugBuild)
					if (giObj != null && arrData != null && arrData.debugMsg != null)
						giObj.SendMessage("AddConsoleMsg", arrData.debugMsg);
				
				bool _resultCheck;
				
			// Maps each event code to a named method on handleObj. The payload casts unbox, so the
			// proxy must box the exact types used here, e.g. a byte for USER_RESPONSED_MATCHUP and
			// a ushort for USER_SELECTED_STADIUM.
			switch (arrData.code)
				{
					#region realtime play process
					case NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER:
						// Cleared before the handler runs, so OnDisconnect already sees isOnline
						// as false.
						isOnline = false;
						handleObj.SendMessage("OnDisconnect", arrData.errCode);
						break;
					
					case NOTIFY_EVENT_CODE.USER_REQUESTED_MATCHUP:
						handleObj.SendMessage("OnRequestedMatchup");
					break;

					case NOTIFY_EVENT_CODE.USER_RESPONSED_MATCHUP:
						handleObj.SendMessage("OnResponsedMatchup", (REQUEST_MATCHUP_CODE)(byte)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.USER_JOINED_ROOM:
						handleObj.SendMessage("OnJoinedRoom", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.USER_EXITED_ROOM:
						handleObj.SendMessage("OnUserExitRoom", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.USER_SELECTED_CHARACTER:
						// Sends the opponent's slot read from server.Me.Opponent, not the event
						// payload.
						handleObj.SendMessage("OnOppSelectCharacter", server.Me.Opponent.LastPlayedSlotID);
					break;
					
					case NOTIFY_EVENT_CODE.USER_SELECTED_STADIUM:
						handleObj.SendMessage("OnOppSelectStadium", (ushort)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.USER_SET_READY:
						handleObj.SendMessage("OnOppReady", (bool)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.MATCHUP_GAME_STARTED:
						handleObj.SendMessage("OnMatchUpStart");
					break;
					
					case NOTIFY_EVENT_CODE.USER_PLAYED_PITCHING:
						handleObj.SendMessage("OnMatchUpPitching", (PitchingData)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.USER_PLAYED_SWING:
						handleObj.SendMessage("OnMatchUpSwing", (SwingData)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.USER_PLAYED_NOTICED_HR:
						handleObj.SendMessage("OnMatchUpCalled", (NoticedHRData)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.USER_PLAYED_RESULT:
						handleObj.SendMessage("OnMatchUpHitResult", (ResultData)arrData.data);
					break;

					case NOTIFY_EVENT_CODE.USER_SIGNALED:
						handleObj.SendMessage("OnRecvSignalOthers", (uint)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.USER_CHATTED:
                        Debug.Log("USER_CHATTED  =="+(string)arrData.data);
						handleObj.SendMessage("OnRecChatMessage", (string)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.MATCHUP_GAME_CLOSED:
						handleObj.SendMessage("OnMatchUpGameClosed", (GameResultData)arrData.data);
					break;
					#endregion
					case NOTIFY_EVENT_CODE.MISSION_UPDATED:
						handleObj.SendMessage("OnRecvMissionUpdated");
					break;
		
					case NOTIFY_EVENT_CODE.RANK_UPDATED:
					// These codes are consumed with no message to handleObj.
					case NOTIFY_EVENT_CODE.DRARIRIA_RESPONSE_MATCHUP:
					case NOTIFY_EVENT_CODE.DRARIRIA_DO_ACTION:
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_JOIN_MATCHUP_ROOM:
						handleObj.SendMessage("RetQuickMatch", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_PLAY_PITCHING:
					case NOTIFY_EVENT_CODE.DRARIRIA_PLAY_SWING:
					case NOTIFY_EVENT_CODE.DRARIRIA_PLAY_NOTICED_HR:
					case NOTIFY_EVENT_CODE.DRARIRIA_PLAY_RESULT:
						// A nonzero error goes to OnIncorrectGamePlayPacket, and success goes to
						// OnNetworkNotifyDefault with 0.
						if (arrData.errCode != 0)
						{
							handleObj.SendMessage("OnIncorrectGamePlayPacket", arrData.errCode);
							break;
						}
						handleObj.SendMessage("OnNetworkNotifyDefault", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.LHOTSE_GET_RANKING:
						{		                      				
						// SetErrCode is always sent. The ranking message follows only when errCode
						// is 0 and the payload is one of the two array types; any other payload
						// sends nothing further.
						handleObj.SendMessage("SetErrCode", arrData.errCode);
						if (arrData.errCode == 0)
						{
							if (arrData.data is UserArcadeRankingInfo[])
							{
								handleObj.SendMessage("RetGetArcadeRanking", (UserArcadeRankingInfo[])arrData.data);
							}
							else if (arrData.data is UserMatchUpRankingInfo[])
							{
								handleObj.SendMessage("RetGetMatchUpRanking", (UserMatchUpRankingInfo[])arrData.data);
							}
						}
					}
					break;
					
					case NOTIFY_EVENT_CODE.LHOTSE_GET_CONTEST_LIST:
						{		                      				
						// A null list still produces a RetGetFameContest call with an empty
						// ArrayList (capacity 1, count 0), so receivers always get a list.
						List<ContestInfo> li = (List<ContestInfo>)(arrData.data);
                        if (li != null)
                        {
                            ArrayList li2 = new ArrayList(li.Count);

                            for (int i = 0; i < li.Count; i++)
                            {
                                li2.Add(li[i]);
                            }

                            handleObj.SendMessage("RetGetFameContest", li2);
                        }
                        else
                        {
                              ArrayList li3 = new ArrayList(1);
                            handleObj.SendMessage("RetGetFameContest", li3);
                        }
						}
					break;
					
					case NOTIFY_EVENT_CODE.LHOTSE_GET_HOF_LIST:
						{
						// On error no message at all is sent, not even SetErrCode, unlike the
						// contest list case.
						if (arrData.errCode > 0)
							break;
						
						List<HOFInfo> li = (List<HOFInfo>)(arrData.data);
                         if (li != null)
                        {
                            ArrayList li2 = new ArrayList(li.Count);

                            for (int i = 0; i < li.Count; i++)
                            {
                                li2.Add(li[i]);
                            }

                            handleObj.SendMessage("RetGetFameRanking", li2);
                        }
                        else
                        {
                              ArrayList li3 = new ArrayList(1);
                            handleObj.SendMessage("RetGetFameRanking", li3);
                        }
					}
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_GET_ITEM_LIST_HASH:
                    handleObj.SendMessage("SetErrCode", arrData.errCode);       //Dialog 에서 요청한 정보 아님
						handleObj.SendMessage("RetGetItemListHashFromServer", (uint)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_GET_CHANNEL_INFO_HASH:
						handleObj.SendMessage("SetErrCode", arrData.errCode);       //Dialog 에서 요청한 정보 아님
						handleObj.SendMessage("RetGetChannelListHashFromServer", (uint)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_CHECK_USER_ID:
					// A null payload is read as false rather than unboxed.
					_resultCheck = (arrData.data == null) ? false : (bool)arrData.data;
						handleObj.SendMessage("SetErrCode", arrData.errCode);
						handleObj.SendMessage("RetCheckUserID", _resultCheck);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_CHECK_NICKNAME:
						handleObj.SendMessage("SetErrCode", arrData.errCode);
						handleObj.SendMessage("RetCheckNickname", (bool)arrData.data);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_REGISTER_USER:
						handleObj.SendMessage("OnNetworkNotifyDefault", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_LOGIN:
						// Only an error code of 0 marks the session online; RetLogin receives the
						// code in both cases.
						if (arrData.errCode == 0)
							isOnline = true;
						
						handleObj.SendMessage("RetLogin", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_ADD_CHARACTER_SLOT:
						// Any nonzero code takes the generic error path; on success the payload is
						// unboxed as a byte.
						if (arrData.errCode > 0)
						{
							handleObj.SendMessage("OnNetworkNotifyDefault", arrData.errCode);
						}
						else
						{
							handleObj.SendMessage("RetAddCharacterSlot", (byte)arrData.data);
						}
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_OBTAIN_USER_POINT:
						handleObj.SendMessage("RefUserPoint", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_GET_AVAILABLE_CHANNEL:
						{
						handleObj.SendMessage("SetErrCode", arrData.errCode);
						
						List<CHANNEL_TYPE> li = (List<CHANNEL_TYPE>)(arrData.data);
						 if (li != null)
                        {
                            ArrayList li2 = new ArrayList(li.Count);

                            for (int i = 0; i < li.Count; i++)
                            {
                                li2.Add(li[i]);
                            }

                            handleObj.SendMessage("RetGetAvailChannel", li2);
                        }
                        else
                        {
                              ArrayList li3 = new ArrayList(1);
                            handleObj.SendMessage("RetGetAvailChannel", li3);
                        }
						}
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_GET_MATCHUP_USER_LIST:
						{
						// On error nothing is sent, as in the hall-of-fame case.
						if (arrData.errCode > 0)
							break;
						
						List<User> li2 = (List<User>)(arrData.data);
						 if (li2 != null)
                        {
                            ArrayList li3 = new ArrayList(li2.Count);

                            for (int i = 0; i < li2.Count; i++)
                            {
                                li3.Add(li2[i]);
                            }

                            handleObj.SendMessage("RetGetMatchUpUserList", li3);
                        }
                        else
                        {
                              ArrayList li4 = new ArrayList(1);
                            handleObj.SendMessage("RetGetMatchUpUserList", li4);
                        }
						}
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_GOODS:
					case NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_USER_GOODS:
					case NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_SLOT_ITEM:
					case NOTIFY_EVENT_CODE.DRARIRIA_IAP_ADD_CHARACTER_SLOT:
					case NOTIFY_EVENT_CODE.DRARIRIA_IAP_CREATE_CHARACTER:
						// All five purchase confirmations share one receiver that gets only the
						// error code.
						handleObj.SendMessage("RetConfirmedIAP", arrData.errCode);
					break;
					
					case NOTIFY_EVENT_CODE.DRARIRIA_GET_OPTION_DATA:
					handleObj.SendMessage("SetErrCode", arrData.errCode);
					handleObj.SendMessage("RetOptionData", (string)arrData.data);
					break;
		
					case NOTIFY_EVENT_CODE.DRARIRIA_LOG:
						break;
					
					default:
						// Any code not listed above reaches the generic handler with its error
						// code.
						handleObj.SendMessage("OnNetworkNotifyDefault", arrData.errCode);
						break;
				}
			}
		}
		finally
		{
			Monitor.Exit(lockObj);
		}
	}

	/// <summary>
	/// Registered as the proxy's NotifyHandler. It only queues the event, so it can safely run off
	/// the main thread; handlers see the event on a later Update.
	/// </summary>
	public void NotifyEvent(NOTIFY_EVENT_CODE code, uint errCode, object data)
	{
		// Log events go straight to the console and never enter the queue, so the DRARIRIA_LOG case
		// in Update is not reached from here.
		if (code == NOTIFY_EVENT_CODE.DRARIRIA_LOG)
		{
			Debug.Log(string.Format("{0}", data));
			return;
		}
		
		Debug.Log(string.Format("NotifyEvent START : {0}, {1}, {2}", code, errCode, data));
		ArrData arrData = new ArrData();
		arrData.code = code;
		arrData.errCode = errCode;
		arrData.data = data;
		// The console line is built now with the payload's ToString, so it shows the payload as it
		// was when queued.
		arrData.debugMsg = ("NotifyEvent : " + code + ", " + errCode + ", " + data);
		
		Debug.Log("NotifyEvent() : Before lock(locktmp)");
		// Same lock object that Update takes, so adding here cannot overlap the RemoveAt in
		// Update.
		lock (lockTmp)
		{
            Debug.Log("NotifyEvent() Before arr.Add()");
            arr.Add(arrData);
            Debug.Log("NotifyEvent() After arr.Add()");
        }
		Debug.Log("NotifyEvent() END");
	}


	
}
