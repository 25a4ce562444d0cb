/*
 * Connects Unity scenes to the network layer. A single persistent NetAdaptor sends requests
 * through the NetCore on its own GameObject, then waits as a coroutine until a Ret* method sets
 * the shared isRecved flag or timeOut passes. Replies come back through the public errCode, param
 * and strOption fields, and callers read these right after the wait. WaitRecv resets isRecved and
 * errCode before it polls. Login and sign-up chain several such request/wait pairs, and a
 * successful RetLogin copies the server's user, characters and notices into game_info and
 * reconciles the story record. Item shop and channel data are cached in files under the
 * asset-bundle path and reloaded at start-up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using Boo.Lang.Runtime;
using BrateBex;
using BrateBex.Game;
using BrateBex.Game.Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Foundation;
using BrateBex.Foundation.Network;
using BrateBex.Foundation.Network.NWI;

[System.Serializable]
public partial class NetAdaptor : MonoBehaviour
{
	/// <summary>
	/// Static so it counts across every instance: the first Awake raises it to 1, and any later
	/// instance sees it above 0 and destroys itself.
	/// </summary>
	private static int awakeCount;
	private game_info gi;
	private GameObject mainCam;
	private NetCore netCore;
	private play_sound sfx;
	/// <summary>
	/// Set true by the Ret* handlers and polled by WaitRecv; WaitRecv clears it first, so it only
	/// reports a reply that arrives during the current wait.
	/// </summary>
	private bool isRecved;
	/// <summary>
	/// Separate flag polled only by WaitRecvIAP, so an IAP wait does not end on an ordinary reply.
	/// </summary>
	private bool isRecvedIAP;
	/// <summary>
	/// Milliseconds, default 10000; it is passed to NetCore on init and also bounds WaitRecv.
	/// </summary>
	public int timeOut;
	public int errCode;
	/// <summary>
	/// Holds the value a Ret* handler returns, e.g. 1 or 0 from RetCheckUserID, or the new slot ID
	/// from RetAddCharacterSlot.
	/// </summary>
	public int param;
	public uint uparam;
	public string strOption;
	/// <summary>
	/// Left at the default 0 and sent when a loaded scene has no mapping in OnLevelWasLoaded.
	/// </summary>
	public static byte SCENE_UNKNOWN;
	public static byte SCENE_MAIN = 1;
	public static byte SCENE_OPTION = 2;
	public static byte SCENE_DUGOUT = 3;
	public static byte SCENE_SHOP = 4;
	public static byte SCENE_RANKING = 5;
	public static byte SCENE_LOBBY = 6;
	public static byte SCENE_STORY = 7;
	public static byte SCENE_ARCADE = 8;
	public static byte SCENE_VS_USER = 9;
	public static byte SCENE_DAILY = 10;
	private GameObject cm;
	private bool isResponseMatchUp = false;
	private bool isJoinedRoom = false;
	private bool isUserExitRoom = false;
	private bool lastRoomIsJoinedNotResponse = false;
	/// <summary>
	/// Left at the default 0; the constructor puts userExitRoomFilter in this state.
	/// </summary>
	public static int USER_EXIT_FILETER_IGNORE;
	public static int USER_EXIT_FILETER_EXIT_ROOM = 1;
	public static int USER_EXIT_FILETER_REFUSE_INVITE = 2;
	public static int USER_EXIT_FILETER_REQUEST_CANCEL = 3;
	private int userExitRoomFilter;
	private GameObject pipCam;
	public NetAdaptor()
	{
		timeOut = 10000;
		userExitRoomFilter = USER_EXIT_FILETER_IGNORE;
	}
	public virtual void Awake()
	{
		if (awakeCount > 0)
		{
			// A second adaptor created by a later scene load removes itself at once, so the one
			// that survives across scenes keeps its net core and fields.
			UnityEngine.Object.DestroyImmediate(gameObject);
		}
		else
		{
			awakeCount = awakeCount + 1;
			// Unity applies this to the component's whole GameObject, so the adaptor and its
			// NetCore stay loaded across scene changes.
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}
	// Called per script instance after Awake is called on all script instances:
	public virtual void Start()
	{
		// The GameInfo and SFX objects must exist in the first scene, or GetComponent runs on null
		// and Start throws.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		netCore = (NetCore)gameObject.GetComponent(typeof(NetCore));
		sfx = (play_sound)GameObject.Find("SFX").GetComponent(typeof(play_sound));

		// Invokes InitServer by name on this GameObject's components.
		SendMessage("InitServer");

	}
	public virtual IEnumerator InitServer()
	{
		// Waits for XmlLoaddata with the patch-server URL from game_info before the net core is
		// set up in outside mode.
		yield return StartCoroutine_Auto(XmlLoaddata(gi.GetPatchServerURL()));
		netCore.InitNetCoreOutside(gameObject, timeOut);
		// Both file loads deserialize into netCore.server. CheckUserID and CheckNickname also
		// expect InitNetCoreOutside to provide that server, so these loads must come after the
		// init.
		LoadItemShopFromFile();
		LoadChannelInfoFromFile();				
		
		
	}
	public virtual void OnLevelWasLoaded( int level )
	{
		// Scene reports are sent only while game_info exists and the user is online.
		if( !gi || !gi.isOnline )
			return;
		string curScene = Application.loadedLevelName;
		if( curScene == "main" )
		{
			SendDoAction(SCENE_MAIN);
		}
		else if( curScene == "option" )
		{
			SendDoAction(SCENE_OPTION);
		}
		else if( curScene == "dugout" )
		{
			SendDoAction(SCENE_DUGOUT);
		}
		else if( curScene == "shop" )
		{
			SendDoAction(SCENE_SHOP);
		}
		else if( curScene == "rank" )
		{
			SendDoAction(SCENE_RANKING);
		}
		else if( curScene == "lobby" )
		{
			SendDoAction(SCENE_LOBBY);
		}
		else if( curScene == "story" )
		{
			SendDoAction(SCENE_STORY);
		}
		else if( curScene == "single" )
		{
			// In the "single" scene, a Story object takes priority over gameMode. Otherwise the
			// mode picks VS_USER, ARCADE or DAILY, and any other mode reports UNKNOWN.
			if( RuntimeServices.ToBool(GameObject.Find("Story")) )
				SendDoAction(SCENE_STORY);
			else if( gi.gameMode == game_info.GAMEMODE_VS_USER )
				SendDoAction(SCENE_VS_USER);
			else if( gi.gameMode == game_info.GAMEMODE_SINGLE )
				SendDoAction(SCENE_ARCADE);
			else if( gi.gameMode == game_info.GAMEMODE_DAILY )
				SendDoAction(SCENE_DAILY);
			else
				SendDoAction(SCENE_UNKNOWN);
		}
		else
		{
			SendDoAction(SCENE_UNKNOWN);
		}
	}
	public virtual IEnumerator SetOptionData( string op)
	{
		netCore.server.Me.SetOptionData(op);
		yield return StartCoroutine_Auto(WaitRecv());
	}
	public virtual IEnumerator GetOptionData()
	{
		netCore.server.Me.GetOptionData();
		yield return StartCoroutine_Auto(WaitRecv());
	}
	/// <summary>
	/// Reply handler for both option requests: it stores the string and releases the pending
	/// WaitRecv.
	/// </summary>
	public virtual void RetOptionData( string str)
	{
		isRecved = true;
		strOption = str;
	}
	public virtual void InitInside( int timeout)
	{
		// Releases before re-initializing, so switching between the inside and outside modes never
		// leaves two cores active.
		netCore.ReleaseNetCore();
		netCore.InitNetCoreInside(gameObject, timeout);
	}
	public virtual void InitOutside( int timeout)
	{
		netCore.ReleaseNetCore();
		netCore.InitNetCoreOutside(gameObject, timeout);
	}
	public virtual void ReleaseNetCore()
	{
		netCore.ReleaseNetCore();
	}
	public virtual void LoadItemShopFromFile()
	{
		try
		{
			// Reads at most 100000 bytes, so a larger file is cut off before Shop.DeSerialize sees
			// it. A missing file throws, and the exception is only logged.
			BinaryReader br = new BinaryReader((Stream)File.Open(gi.GetAssetBundleRawPath() + "itemshop.dat", FileMode.Open));
			byte[] ga = br.ReadBytes(100000);
			br.Close();
			SimpleStream ss = new SimpleStream();
			ss.SetBuffer(ga, false);
			if( !netCore.server.Shop.DeSerialize(ss) )
				return ;
		}
		catch( Exception ex )
		{
			Debug.Log(RuntimeServices.Coerce("Exception ex = " + ex, typeof(string)));
		}
	}
	public virtual void SaveItemShopToFile()
	{
		try
		{
			SimpleStream ss = new SimpleStream();
			netCore.server.Shop.Serialize(ss);
			// File.Create replaces any earlier itemshop.dat with the freshly serialized shop
			// buffer.
			BinaryWriter bw = new BinaryWriter((Stream)File.Create(gi.GetAssetBundleRawPath() + "itemshop.dat"));
			bw.Write(ss.GetBufferPtr());
			bw.Close();
		}
		catch( Exception ex )
		{
			Debug.Log(RuntimeServices.Coerce("Exception ex = " + ex, typeof(string)));
		}
	}
	public virtual void LoadChannelInfoFromFile()
	{
		try
		{
			BinaryReader br = new BinaryReader((Stream)File.Open(gi.GetAssetBundleRawPath() + "channelinfo.dat", FileMode.Open));
			// Uses the same 100000-byte ceiling and log-only error handling as the item shop load.
			byte[] ga = br.ReadBytes(100000);
			br.Close();
			SimpleStream ss = new SimpleStream();
			ss.SetBuffer(ga, false);
			if( !netCore.server.Channel.DeSerialize(ss) )
				return ;
		}
		catch( Exception ex )
		{
			Debug.Log(RuntimeServices.Coerce("Exception ex = " + ex, typeof(string)));
		}
	}
	public virtual void SaveChannelInfoToFile()
	{
		try
		{
			SimpleStream ss = new SimpleStream();
			netCore.server.Channel.Serialize(ss);
			BinaryWriter bw = new BinaryWriter((Stream)File.Create(gi.GetAssetBundleRawPath() + "channelinfo.dat"));
			bw.Write(ss.GetBufferPtr());
			bw.Close();
		}
		catch( Exception ex )
		{
			Debug.Log(RuntimeServices.Coerce("Exception ex = " + ex, typeof(string)));
		}
	}
    public virtual IEnumerator Login( int loc,  string id,  string pw)
    {
        
        // Under IsCircleDom the password is replaced by gi.PasswordStr(id), so the pw argument is
        // ignored.
        if (gi.IsCircleDom())
        {
            pw = gi.PasswordStr(id);						
        }
		yield return StartCoroutine_Auto(XmlLoaddata(gi.GetPatchServerURL()));
			
        
        UnityEngine.Debug.Log(" net login ");

        // Every login re-creates the outside net core with the current timeOut.
        netCore.InitNetCoreOutside(gameObject, timeOut);
        try
        {
            // If sending throws, the core is released and errCode is set to 998 with isRecved
            // true. The method then returns without waiting or showing a dialog.
            netCore.Login((byte)loc, id, pw);
        }
        catch (Exception ex)
        {
            Debug.Log(RuntimeServices.Coerce("Login33" + ex, typeof(string)));
            netCore.ReleaseNetCore();
            isRecved = true;
            errCode = 998;
            yield break;
        }
        yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_WAIT_LOGIN )));
        // For this one server code the same login is sent once more and waited on again; any other
        // code goes straight to the check below.
        if( errCode == 130121006 )
        {
            netCore.Login((byte)loc, id, pw);
            yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_WAIT_LOGIN )));
        }
        if( errCode != 0 )
        {
            // A non-zero code, including the 999 a timeout gives, is shown to the user as the text
            // from gi.GetErrText.
            gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
            yield break;
        }
    }
	public virtual IEnumerator AddCharSlot()
	{
		netCore.AddCharacterSlot();
		yield return StartCoroutine_Auto(WaitRecv());
		if( errCode != 0 )
		{
			// The error is cast to byte before SendDoAction, so large codes wrap, e.g. 999 becomes
			// 231.
			SendDoAction((byte)errCode);
			yield break;
		}
	}
	public virtual IEnumerator AddCharSlotIAP( string iapData)
	{
		netCore.AddCharacterSlotIap(iapData);
		// Waits on isRecvedIAP rather than isRecved.
		yield return StartCoroutine_Auto(WaitRecvIAP());
		if( errCode != 0 )
		{
			SendDoAction((byte)errCode);
			yield break;
		}
	}
	public virtual IEnumerator CheckUserID( byte idType,  string email)
	{
		// Creates the outside core on demand, so the ID check works before any login.
		if (netCore.server == null)
		{
			netCore.InitNetCoreOutside(gameObject, timeOut);
		}
		// RetCheckUserID puts 1 in param if the ID exists and 0 if not.
		netCore.CheckUserID(idType, email);
		yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_WAIT_LOGIN )) );
	}
	public virtual IEnumerator CheckNickname( string name)
	{
		if (netCore.server == null)
		{
			netCore.InitNetCoreOutside(gameObject, timeOut);
		}
		netCore.CheckNickname(name);
		yield return StartCoroutine_Auto(WaitRecv());
	}
	public virtual IEnumerator EnlinkUser( byte idType,  string email,  string pw)
	{
		if (gi.IsCircleDom())
		{
			pw = gi.PasswordStr(email);						
		}
		netCore.EnlinkUser(idType, email, pw);
		yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_CREATE_ACCOUNT )) );
	}
	public virtual IEnumerator ConvertUser( byte idType,  string email,  string pwd,  int nation,  string fbEmail)
	{
		UnityEngine.Debug.Log("ConvertUser : idType=" + idType + ", email=" + email + ", nation=" + nation + ", fbEmail=" + fbEmail);
		// Country codes are sent as nation + 1, e.g. nation 0 goes out as 1; CopyUserToUserInfo
		// subtracts the 1 again. The cast is unchecked here, so a nation of -1 is sent as 0.
		netCore.ConvertUser(idType, email, pwd, (ushort)(nation + 1), fbEmail);
		yield return StartCoroutine_Auto( WaitRecv() );
	}
    public virtual IEnumerator RegisterUser( byte idType,  int nation,  string email,  string pw,  string name)
    {
        if (gi.IsCircleDom())
        {
            pw = gi.PasswordStr(email);						
        }
        UnityEngine.Debug.Log("========RegisterUser 00  nation= [" + nation + "]");
        // Same +1 shift, unchecked: nation 81 becomes country 82.
        ushort country = (ushort)(nation + 1);
        UnityEngine.Debug.Log("========RegisterUser 0000 country= [" + country + "]");
        netCore.RegisterUser(idType, country, email, pw, name);
        yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_CREATE_ACCOUNT )));
        if( errCode != 0 )
        {
            yield break;
        }
    }
    public virtual IEnumerator RegisterUser( byte idType,  int nation,  string email,  string pw,  string name,  string facebookEmail)
    {
        if (gi.IsCircleDom())
        {
            pw = gi.PasswordStr(email);						
        }
        UnityEngine.Debug.Log("RegisterUser 11nation= [" + nation + "]");
        ushort country = (ushort)((nation) + 1);
        netCore.RegisterUser(idType, country, email, pw, name, facebookEmail);
        yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_CREATE_ACCOUNT ) ));
        if( errCode != 0 )
        {
            yield break;
        }
    }
	public virtual IEnumerator RegisterNLogin()
	{
		// Reuses the stored idType and email of gi.curUser; the existence result comes back in
		// param.
		netCore.CheckUserID((byte)gi.curUser.idType, gi.curUser.email);
		yield return StartCoroutine_Auto(WaitRecv());
		if( errCode != 0 )
		{
			SendErrInfo("CheckUserID", (uint)errCode);
			yield break;
		}
		int isExistID = param;
		if( isExistID == 0 )
		{
			// create account
			string pass = gi.PasswordStr(gi.curUser.email);
			checked
			{
				// As in the other sign-up paths, nation is sent with the +1 shift.
				// The checked block throws OverflowException if it falls outside 0 to 65535.
				netCore.RegisterUser((byte)gi.curUser.idType, (ushort)(gi.curUser.nation + 1), gi.curUser.email, pass, gi.curUser.name);
			}
			yield return StartCoroutine_Auto(WaitRecv("유저 정보 기록 중"));
			if( errCode != 0 )
			{
				SendErrInfo("RegisterUser", (uint)errCode);
				yield break;
			}
			// login
			yield return StartCoroutine_Auto(Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
			// add character slot
			netCore.AddCharacterSlot();
			// Each of the four slot requests and six character creations waits for its reply in
			// turn. Their errCode values are not checked, so a failed step does not stop the later
			// ones.
			yield return StartCoroutine_Auto(WaitRecv("AddCharacterSlot 1"));
			netCore.AddCharacterSlot();
			yield return StartCoroutine_Auto(WaitRecv("AddCharacterSlot 2"));
			netCore.AddCharacterSlot();
			yield return StartCoroutine_Auto(WaitRecv("AddCharacterSlot 3"));
			netCore.AddCharacterSlot();
			yield return StartCoroutine_Auto(WaitRecv("AddCharacterSlot 4"));
			// create characters
			netCore.CreateCharacter((byte)7, (byte)1);
			yield return StartCoroutine_Auto(WaitRecv("CreateCharacter(1, 1)"));
			netCore.CreateCharacter((byte)5, (byte)3);
			yield return StartCoroutine_Auto(WaitRecv("CreateCharacter(3, 3)"));
			netCore.CreateCharacter((byte)4, (byte)4);
			yield return StartCoroutine_Auto(WaitRecv("CreateCharacter(4, 4)"));
			netCore.CreateCharacter((byte)3, (byte)5);
			yield return StartCoroutine_Auto(WaitRecv("CreateCharacter(5, 5)"));
			netCore.CreateCharacter((byte)2, (byte)6);
			yield return StartCoroutine_Auto(WaitRecv("CreateCharacter(6, 6)"));
			netCore.CreateCharacter((byte)1, (byte)7);
			yield return StartCoroutine_Auto(WaitRecv("CreateCharacter(7, 7)"));
		}
		else
		{
			yield return StartCoroutine_Auto(Login(gi.curUser.idType, gi.curUser.email, gi.curUser.passwd));
		}
	}
	public virtual void SendDoAction( byte loc)
	{
		// Unity's null check also covers a destroyed NetCore, so a scene report before Start or
		// after teardown is dropped.
		if( !netCore )
		{
			return;
		}
		netCore.DoAction(loc);
	}
	public virtual IEnumerator EnterChannelNQuickMatch()
	{
		// Always the FREE channel; the quick match is requested only after the channel entry
		// succeeds.
		netCore.EnterChannel(CHANNEL_TYPE.FREE);
		yield return StartCoroutine_Auto(WaitRecv("채널에 접속 중"));
		if( errCode != 0 )
		{
			SendErrInfo("EnterChannel", (uint)errCode);
			yield break;
		}
		netCore.QuickMatch();
		yield return StartCoroutine_Auto(WaitRecv("퀵매치 요청 중"));
		if( errCode != 0 )
		{
			// Failures go to the main camera's OnNetErrInfo with the step name instead of a
			// dialog.
			SendErrInfo("QuickMatch", (uint)errCode);
			yield break;
		}
	}
	public virtual IEnumerator ExitChannel()
	{
		User myInfo = netCore.server.Me;
		// With no logged-in user there is nothing to leave, so neither request is sent.
		if( RuntimeServices.EqualityOperator(myInfo, null) )
		{
			yield break;
		}
		// Cancel and exit are sent together, and only one reply is waited for.
		netCore.CancelQuickMatch();
		netCore.ExitChannel();
		yield return StartCoroutine_Auto(WaitRecv("채널에서 나가는 중 입니다."));
		if( errCode != 0 )
		{
			SendErrInfo("ExitChannel", (uint)errCode);
			yield break;
		}
	}
	public virtual bool IsRecved()
	{
		return isRecved;
	}
	public virtual IEnumerator WaitRecv( string txt)
	{
		// Shows the loading dialog with the given text while it waits, then hides it.
		gi.thisObj.SendMessage("ShowDlgLoading", txt);
		yield return StartCoroutine_Auto(WaitRecv());
		gi.thisObj.SendMessage("HideDlgLoading");
	}
	public virtual IEnumerator WaitRecv()
	{
		isRecved = false;
		// errCode is cleared here, so a Ret* handler that sets no error (like RetCheckUserID)
		// leaves it 0.
		errCode = 0;
		float st = Time.time;
		// timeOut / 1000 is integer division: 10000 gives a 10-second limit and 2500 gives 2.
		// Time.time is scaled game time, checked once per frame.
		while (!isRecved && Time.time - st < timeOut / 1000)
		{
			yield return null;
		}
		// Reaching the limit sets 999, even if a reply came in on that same frame.
		if( Time.time - st >= timeOut / 1000 )
			errCode = 999;
	}
	public virtual IEnumerator WaitRecvIAP()
	{
		isRecvedIAP = false;
		errCode = 0;
		float st = Time.time;
		while (!isRecvedIAP && Time.time - st < timeOut / 1000)
		{
			yield return null;
		}
		if( Time.time - st >= timeOut / 1000 )
			errCode = 999;
	}
	public virtual void SetErrCode( uint err )
	{
		// Values above int.MaxValue wrap to negative, but any non-zero code still counts as an
		// error for callers.
		errCode = (int)err;
	}
	public virtual void SendToMain( string fn,  object obj)
	{
		// Tries the MainCamera tag, then the object names "Main Camera" and "MainCamera"; if all
		// three fail, the message is logged instead of sent.
		cm = GameObject.FindWithTag("MainCamera");
		if( !cm )
		{
			cm = GameObject.Find("Main Camera");
		}
		if( !cm )
		{
			cm = GameObject.Find("MainCamera");
		}
		if( cm )
			cm.SendMessage(fn, obj);
		else
			Debug.Log("SendToMain is null : " + fn );
	}
	public virtual void SendToMain( string fn)
	{
		// Looks up by tag only, without the fallbacks of the other overload.
		GameObject.FindWithTag("MainCamera").SendMessage(fn);
	}
	public virtual void SendErrInfo( string funcName, uint err)
	{
		// Packs the step name and code for OnNetErrInfo on the main camera.
		NetErrInfo ni = new NetErrInfo();
		ni.funcName = funcName;
		ni.errCode = err;
		SendToMain("OnNetErrInfo", ni);
	}
	public virtual void CopyUserToUserInfo( User src,  UserInfo dst)
	{
		// The email is copied only when the server's user ID is valid; otherwise dst keeps its
		// previous email.
		if( src.IsUserIDValid )
		{
			dst.email = src.UserID;
		}
		dst.SetGold((int)src.GameMoney);
		dst.name = src.Nickname;
		// Undoes the +1 shift applied when registering, e.g. CountryCode 1 gives nation 0.
		dst.nation = src.CountryCode - 1;
		// Title is used directly as an index into gi.callTitles.
		dst.callTitle = gi.callTitles[(int)src.Title];
		int i;
		// Fills every dst honor slot: if dst has 5 and the server sends 3, the last two become 0,
		// and server entries past dst's length are dropped.
		for (i = 0; i < dst.honors.Length; i = i + 1)
		{
			if( (src.Honors != null) && i < ((Array)src.Honors).Length )
			{
				dst.honors[i] = src.Honors[i];
			}
			else
			{
				dst.honors[i] = 0;
			}
		}
		dst.dp = (int)src.DuelPoint;
		dst.worldRank = (int)src.MatchUpRank;
		dst.rivalRank = (int)src.RivalRank;
		dst.win = (int)src.Record.Win;
		dst.lose = (int)src.Record.Lose;
		dst.plusSkPow = src.EffectPowerUp;
		dst.plusSkCon = src.EffectContactUp;
		dst.plusSkPre = src.EffectPredict;
		dst.SetPlusPow((int)src.EffectPower);
		dst.SetPlusCon((int)src.EffectContact);
		dst.SetPlusHP((int)src.EffectHealth);
		// dst.missions is cleared first, so calling this again for the same user replaces the
		// entries.
		dst.missions.Clear();
		ArrayList missions = netCore.GetUserMissions(src);
		UserMission um;
		MissionInfo mi;
		IEnumerator enumerator = Boo.Lang.Runtime.RuntimeServices.GetEnumerator(missions);
		while (enumerator.MoveNext())
		{
			um = (UserMission)RuntimeServices.Coerce(enumerator.Current, typeof(UserMission));
			mi = new MissionInfo();
			mi.missionCode = um.MissionCode;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, um);
			mi.grade = um.Grade;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, um);
			// Every mission the server lists is marked done with its code and grade.
			mi.isDone = true;
			dst.missions.Add(mi);
		}
	}
	public virtual void CopyCurUserInfo()
	{
		CopyUserToUserInfo(netCore.server.Me, gi.curUser);
	}
	public virtual CharInfo[] CreateMyCharSlots()
	{
		return CreateCharacterSlots(netCore.server.Me);
	}
	public virtual CharInfo[] CreateCharacterSlots( User src)
	{
		CharInfo[] hcharSlots;
		// No slots gives null, not an empty array.
		if( src.CharacterSlots.Count <= 0 )
		{
			hcharSlots = null;
		}
		else
		{
			CharInfo[] charSlots = new CharInfo[src.CharacterSlots.Count];
			int i;
			for (i = 0; i < src.CharacterSlots.Count; i = i + 1)
			{
				// Server slot IDs are 1-based, so array index i reads slot i + 1.
				Character ch = src.CharacterSlots[(byte)(i + 1)].Character;
				// An empty slot is a CharInfo without a name (IsValidSlot false): the dugout's panels read every slot.
				if( ch == null )
				{
					charSlots[i] = new CharInfo();
					continue;
				}
				// The base character is a clone of the gi.originChars template at CTCode - 1, e.g.
				// CTCode 3 uses originChars[2]; the server's per-character values then overwrite
				// the dynamic fields.
				charSlots[i] = gi.originChars[ch.CTCode - 1].Clone();
				// magicBalls is cleared so the slot does not carry the template's.
				charSlots[i].magicBalls = null;
				charSlots[i].sn = ch.CharacterSN;
				charSlots[i].originCharIdx = (byte)(ch.CTCode - 1);
				charSlots[i].slotIdx = (byte)i;
				CopyCharDynamicAttrTo(ch, charSlots[i]);
			}
			hcharSlots = charSlots;
		}
		return hcharSlots;
	}
	public virtual void CopyCharDynamicAttrTo( Character ch,  CharInfo dst)
	{
		dst.lv = ch.Level;
		dst.exp = ch.Exp;
		dst.expMax = ch.ExpMax;
		dst.skillPts = ch.SkillPoint;
		dst.leftPitcher = ch.LeftPitcher;
		dst.leftHitter = ch.LeftHitter;
		dst.SetHP(ch.Health);
		dst.SetPower(ch.Power);
		dst.SetContact(ch.Contact);
		dst.SetHPEff(ch.ItemEffectHealth);
		dst.SetPowerEff(ch.ItemEffectPower);
		dst.SetContactEff(ch.ItemEffectContact);
		dst.SetHPHomeEff(ch.StadiumEffectHealth);
		dst.SetPowerHomeEff(ch.StadiumEffectPower);
		dst.SetContactHomeEff(ch.StadiumEffectContact);
		dst.skPowerEff = (int)ch.ItemEffectPowerUp;
		dst.skContactEff = (int)ch.ItemEffectContactUp;
		dst.skPredictEff = (int)ch.ItemEffectPredict;
		dst.skPowerHomeEff = ch.StadiumEffectPowerUp;
		dst.skContactHomeEff = ch.StadiumEffectContactUp;
		dst.skPredictHomeEff = ch.StadiumEffectPredict;
	}
	public virtual void CopyCurCharDynamicAttr()
	{
		// gi.selectedSlot is 0-based and the server slot ID is 1-based.
		int slot = gi.selectedSlot + 1;
		Character ch = netCore.server.Me.CharacterSlots[(byte)slot].Character;
		if( ch == null )
		{
			return;
		}
		// Both the slot entry and the live curChar are refreshed, each only if it is a valid slot.
		if( gi.IsValidSlot(gi.slots[gi.selectedSlot]) )
		{
			CopyCharDynamicAttrTo(ch, gi.slots[gi.selectedSlot]);
		}
		if( gi.IsValidSlot(gi.curChar) )
		{
			CopyCharDynamicAttrTo(ch, gi.curChar);
		}
	}
	public virtual void UpdateDynamicAttrs()
	{
		int i;
		for (i = 0; i < gi.slots.Length; i = i + 1)
		{
			Character ch = netCore.server.Me.CharacterSlots[(byte)(i + 1)].Character;
			// Empty server slots and invalid local slots are skipped; curChar is refreshed only
			// for the selected index.
			if( ch == null || !gi.IsValidSlot(gi.slots[i]) )
			{
				continue;
			}
			CopyCharDynamicAttrTo(ch, gi.slots[i]);
			if( gi.selectedSlot == i && gi.IsValidSlot(gi.curChar) )
			{
				CopyCharDynamicAttrTo(ch, gi.curChar);
			}
		}
		// The user's own stats are refreshed after the characters.
		CopyCurUserInfo();
	}
	public virtual IEnumerator SendReadNotice()
	{
		netCore.server.ReadNotice();
		yield return StartCoroutine_Auto(WaitRecv());
	}
	public virtual bool IsValidOpponent()
	{
		return netCore.server.Me.Opponent != null;
	}
	public virtual bool IsValidMatchup()
	{
		return !isUserExitRoom;
	}
	public virtual void ClearUserExitRoomFlag()
	{
		isUserExitRoom = false;
	}
	public virtual IEnumerator RetLogin(uint err)
	{
		// Setting isRecved and errCode first releases the pending Login wait before the coroutine
		// work below.
		isRecved = true;
		errCode = (int)err;
		Debug.Log("RetLogin : " + err);
		if( err == 0 )
		{
			gi.isOnline = true;
			// Notices are rebuilt from scratch, so a repeated login leaves no earlier entries.
			gi.notices.Clear();
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(netCore.server.Notices);
			while (enumerator.MoveNext())
			{
				string notice = (string)RuntimeServices.Coerce(enumerator.Current, typeof(string));
				string val = notice;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, notice);
				gi.notices.Add(val);
			}
			// copy my info to UserInfo
			CopyUserToUserInfo(netCore.server.Me, gi.curUser);
			// each notice of the login is shown once when main opens (main_controller.ReadNotices)
			gi.curUser.notices = new ArrayList();
			foreach (string notice in netCore.server.Notices)
				gi.curUser.notices.Add(new NetNotice { content = notice, day = 1 });

			// create characters & copy my char's dynamic attrs to CharInfo
			gi.slots = CreateCharacterSlots(netCore.server.Me);

			// load story record
			// compare story record and extra reward
			gi.LoadStoryInfo();
			yield return StartCoroutine_Auto(CheckStoryReward());
			gi.SaveStoryInfo();

			// find selected slot
			string curScene = Application.loadedLevelName;
			if( curScene == "channel" || curScene == "main" || curScene == "patcher" || curScene == "login" || curScene == "guest2join" )
			{
				// Server slot IDs are 1-based; a LastPlayedSlotID of 0 gives -1, which is clamped
				// to slot 0.
				gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
				if( gi.selectedSlot < 0 )
				{
					gi.selectedSlot = 0;
				}
				yield return gi.StartCoroutine_Auto(gi.LoadCurChar());
				gi.HideCurCharObj();
			}
			else if( curScene == "single" )
			{
				// In the "single" scene the current selection is kept: it is re-sent without
				// waiting, and its stored values are copied into curChar.
				StartCoroutine_Auto(SendSelectCharacter((byte)gi.selectedSlot));
				gi.slots[gi.selectedSlot].CopyDynamicAttrTo(gi.curChar);
			}
			else
			{
				gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
				if( gi.selectedSlot < 0 )
				{
					gi.selectedSlot = 0;
				}
			}
		}
	}
	/// <summary>
	/// Episode and chapter are 1-based. The chapter after it (the first of the next episode after
	/// the last chapter) is sent as the next story; the server opens it and gives the reward.
	/// </summary>
	public virtual IEnumerator SendStoryRecord( int episode,  int chapter,  int winLv)
	{
		StoryRecord current = new StoryRecord();
		current.Episode = (byte)episode;
		current.Chapter = (byte)chapter;
		current.Result = (STORY_MODE_RESULT)winLv;
		// Example: with storyChapterCounts[0] = 5, episode 1 chapter 5 is the last, so the next is
		// episode 2 chapter 1, while chapter 3 gives episode 1 chapter 4.
		bool isLastChapter = chapter >= gi.storyChapterCounts[episode - 1];
		StoryRecord next = new StoryRecord();
		next.Episode = (byte)(isLastChapter ? episode + 1 : episode);
		next.Chapter = (byte)(isLastChapter ? 1 : chapter + 1);
		netCore.server.Me.SetStoryRecord(current, next);
		yield return StartCoroutine_Auto(WaitRecv());
		// Only the user's money: in story mode the slots hold the story's characters and curChar is null.
		if( errCode == 0 )
			CopyCurUserInfo();
	}
	/// <summary>
	/// Compares the server's story record with the local one: a better server result (or an opened
	/// chapter) is taken into the local record, and a better local result, played offline, is sent
	/// so that its reward is given now.
	/// </summary>
	public virtual IEnumerator CheckStoryReward()
	{
		netCore.GetStoryRecord();
		yield return StartCoroutine_Auto(WaitRecv());
		if( errCode != 0 )
			yield break;
		UserStoryRecord record = netCore.server.Me.StoryRecord;
		for (int ep = 0; ep < gi.storyChapterCounts.Length; ep++)
		{
			for (int ch = 0; ch < gi.storyChapterCounts[ep]; ch++)
			{
				StoryRecord sr = record.GetStoryRecord((byte)(ep + 1), (byte)(ch + 1));
				// A chapter with no server record counts as -1, below any stored local level.
				int serverLv = (sr == null) ? -1 : (int)sr.Result;
				int localLv = gi.GetStoryArchive(ep, ch);
				// storyClearFlags[ep] rises to the highest 0-based chapter index that has a server
				// record; it is never lowered here.
				if( serverLv >= 0 && gi.storyClearFlags[ep] < ch )
					gi.storyClearFlags[ep] = ch;
				if( serverLv > localLv )
					gi.SetStoryArchive(ep, ch, serverLv);
				else if( localLv > serverLv && localLv > game_info.CHAPTER_CLEAR_NONE )
					yield return StartCoroutine_Auto(SendStoryRecord(ep + 1, ch + 1, localLv));
			}
		}
	}
	public virtual IEnumerator LogoutUser()
	{
		netCore.Logout();
		yield return StartCoroutine_Auto( WaitRecv( gi.GetText( gi.TXT_WAIT_LOGOUT )));
	}
	public virtual IEnumerator SendSelectCharacter( byte slotID)
	{
		// The caller's slot is 0-based; the server gets it + 1.
		netCore.SelectCharacter((byte)(slotID + 1));
		yield return StartCoroutine_Auto(WaitRecv());
		// The selection is read back from the server even when the request failed or timed out.
		gi.selectedSlot = netCore.server.Me.LastPlayedSlotID - 1;
	}
	public virtual void RetAddCharacterSlot( byte slotID)
	{
		// errCode is set to 0 explicitly, so a new slot always reports success.
		isRecved = true;
		errCode = 0;
		param = slotID;
	}
	public virtual void RetCheckUserID( bool exists)
	{
		bool val = true;
		isRecved = true;
		// param becomes 1 when the ID exists and 0 when it does not.
		if( exists != val )
		{
			param = 0;
		}
		else
		{
			param = 1;
		}
	}
	public virtual void RetCheckNickname( bool exists)
	{
		bool val = true;
		isRecved = true;
		if( exists != val )
		{
			// Same encoding as RetCheckUserID: 1 means the nickname is taken.
			param = 0;
		}
		else
		{
			param = 1;
		}
	}
	public virtual void SendObtainUserPoint2( uint gp )
	{
		// Sends the points without waiting, so errCode and user info stay as they are.
		netCore.ObtainUserPoint(gp);
	}
	public virtual IEnumerator SendObtainUserPoint( uint gp )
	{
		netCore.ObtainUserPoint(gp);
		yield return StartCoroutine_Auto( WaitRecv() );
		// An error is shown as a dialog; on success the new totals are copied into gi.curUser.
		if( errCode != 0 )
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
		else
			CopyCurUserInfo();
	}
}
