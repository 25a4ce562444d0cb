/*
 * Turns server callbacks for versus matches into the game's own VS handlers, and runs login and
 * account requests as coroutines. The match callbacks do nothing while the "channel" level is
 * loaded. Otherwise they shift the server's values to zero-based indices and pass them to the
 * OnRecvVS* methods. The error and disconnect callbacks store the server code in errCode and set
 * isRecved. Each request coroutine sends through netCore, yields on a wait coroutine, then reads
 * errCode. XmlLoaddata has to finish before InitNetCoreOutside so that netCore gets the server
 * address first.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;

using BrateBex.Game.Drariria.CommGame2Drariria;

public partial class NetAdaptor : MonoBehaviour
{
	//----------------------------------------------------------------
	public virtual void OnMatchUpSwing(SwingData sd)
	{
		if (Application.loadedLevelName == "channel"){ return; }
		// Result is shifted down by two and Event down by one, so Result 3 with Event 1 arrives as
		// 1 and 0.
		OnRecvVSSwing(sd.Result-2, new Vector3(sd.PosX, sd.PosY, sd.PosZ), new Vector3(sd.ForceX, sd.ForceY, sd.ForceZ), ((int)sd.Event)-1);
	}

	public virtual void OnMatchUpCalled(NoticedHRData nd)
	{
		if (Application.loadedLevelName == "channel"){ return; }
		OnRecvVSCalled((int)nd.Direction);
	}
	
	public virtual void OnMatchUpHitResult(ResultData rd)
	{
		if (Application.loadedLevelName == "channel"){ return; }
		VSHitResultInfo hr = new VSHitResultInfo();
		hr.timeStamp     = rd.Time;
		hr.result        = rd.Result;
		hr.totalScore    = rd.Score;
		hr.distance      = rd.Distance;
		
		hr.cycleLeft     = rd.CyclingLeft;
		hr.cycleCenter   = rd.CyclingCenter;
		hr.cycleRight    = rd.CyclingRight;
		// The server's special ball id is one-based, so id 1 becomes index 0; an id of 0 would
		// give -1.
		hr.specialBallIdx =(int) rd.SpecialBallId-1; 
		hr.combo         = rd.ComboNum;
		hr.crashed       = rd.Crash;
		hr.outside       = rd.OOPHR;
		hr.pole          = rd.HitPoll;
		hr.called        = rd.NoticedHR;
		hr.magicBall     = rd.MagicBall;
		OnRecvVSHitResult(hr);
	}

	/// <summary>
	/// Only records the error; a coroutine waiting on the reply reads errCode afterwards.
	/// </summary>
	public virtual void OnIncorrectGamePlayPacket(uint err)
	{
		isRecved = true;
		errCode = (int)err;
	}

	public virtual void OnNetworkNotifyDefault(uint err)
	{
		isRecved = true;
		errCode = (int)err;
	}

	public virtual void OnDisconnect(uint err)
	{
		gi.AddConsoleMsg("OnDisconnect : err=" + err);
		// An offline client only logs, so a repeated disconnect does no second teardown.
		if (!gi.isOnline) gi.AddConsoleMsg("OnDisconnect : !gi.isOnline");
		else{
			isRecved = true;
			errCode = (int)err;
			gi.isOnline = false;
			if (netCore.server != null){
				netCore.server.Uninitialize();
				netCore.server = null;
			}
			// Where the game goes depends on the current level. Single or daily play in "single"
			// returns without the dialog, and so does "guest2join". Versus play in "single", plus
			// lobby, shop, dugout and any unlisted level, load "main". Main, rank, option and
			// login stay put but still show the dialog.
			switch (Application.loadedLevelName) 
			{
				case "single":
				{
					if (gi.gameMode == game_info.GAMEMODE_SINGLE || gi.gameMode == game_info.GAMEMODE_DAILY)
						return;
					if (gi.gameMode == game_info.GAMEMODE_VS_USER)
					{
						SendToMain("ReleaseScene");
						Application.LoadLevel("main");
					}
				}
				break;
				
				case "lobby":
				{
					gi.AddConsoleMsg("OnDisconnect : SendToMain(UnloadResources)");
					SendToMain("UnloadResources");
					gi.AddConsoleMsg("OnDisconnect : Application.LoadLevel(main)");
					Application.LoadLevel("main");
				}
				break;
				
				case "shop":
				case "dugout":
				{
					SendToMain("UnloadResources");
					Application.LoadLevel("main");
				}
				break;
				
				case "main":
				case "rank":
				case "option":
				case "login":				
				break;
				
				case "guest2join": return;
				
				default:
				{
					// Unlisted levels are taken to be match scenes, so the character, stage and
					// opponent are hidden or released before "main" loads.
					gi.HideCurCharObj();
					gi.HideCurStage();
					gi.ReleaseOpponent();
					Application.LoadLevel("main");
				}
				break;
			}
			
			gi.AddConsoleMsg("OnDisconnect : ShowDlgNotify");
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_CONNECTION_FAILED));
		}
	}

	public virtual void PrintMySlots()
	{
		for(var i=0; i<netCore.server.Me.CharacterSlots.Count; i++){
			var tmpChar = netCore.server.Me.CharacterSlots[(byte)(i+1)].Character;
		}
	}
	
	//----------------------------------------------------------------
	// func
	public virtual IEnumerator XmlLoaddata(string url) {
		Debug.Log("XmlLoaddata url : "+url);
		
		WWW www = new WWW(url);
		
		yield return www;
		var ip = "";
		var port = "";
		
		try { 
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while parsing.
			xmlDoc.XmlResolver = null;
	        xmlDoc.LoadXml(www.data);
	        XmlNodeList xnList = xmlDoc.SelectNodes(game_info.version);
	  		// Only the first ip and port elements are read. If either is missing, or the port is
	  		// not an integer, an exception is thrown and the catch sets the fixed fallback
	  		// address.
	  		ip = xmlDoc.GetElementsByTagName("ip")[0].InnerText.ToString();
			port = xmlDoc.GetElementsByTagName("port")[0].InnerText.ToString();
			
			Debug.Log("ip = " + ip + ", port = " + port);
			netCore.SetServerIp(ip, int.Parse(port) );
 		}
 		catch(Exception e) {
			Debug.Log("XmlLoaddata error =" + e);
			
			netCore.SetServerIp("0.0.0.0", 50031);
 		}
	}
	
	public virtual void Main () 
	{
	}
	
	//----------------------------------------------------------------
	public virtual IEnumerator AwakeProcess()
	{
		yield return StartCoroutine(XmlLoaddata( gi.GetPatchServerURL() ) );
		// Runs after the XML load so that netCore starts with the address that load set.
		netCore.InitNetCoreOutside(gameObject, timeOut);
		
		LoadItemShopFromFile();
		LoadChannelInfoFromFile();
		yield return null;
	}

	public virtual IEnumerator UpdateOptionData(string op)
	{
		netCore.server.Me.SetOptionData(op);
		yield return StartCoroutine(WaitRecv());
		yield return null;
	}

	public virtual IEnumerator UpdateOptionDataUI()
	{
		netCore.server.Me.GetOptionData();
		yield return StartCoroutine(WaitRecv());
		yield return null;
	}

	//----------------------------------------------------------------
	public virtual IEnumerator GameStart(int loc, string id, string pw)
	{
		// In this mode the typed password is ignored and replaced with a value derived from the
		// id.
		if(gi.IsCircleDom()) pw = gi.PasswordStr(id);
		
		yield return StartCoroutine( XmlLoaddata(gi.GetPatchServerURL() ) );
		
		Debug.Log(" net login ");
		netCore.InitNetCoreOutside(gameObject, timeOut);
		
		try {
			netCore.Login( (byte)loc, id, pw );
		}catch( Exception e )
		{
			// A throwing login is reported the same way as a server error: errCode is set to 998
			// and isRecved to true, so callers check errCode without a wait.
			Debug.Log("Login33"+e);
			netCore.ReleaseNetCore();
			isRecved = true;
			errCode  = 998;
			yield break;
		}
		
		// The wait sits outside the try because C# forbids yield return inside a try that has a
		// catch.
		yield return StartCoroutine( WaitRecv(gi.GetText(gi.TXT_WAIT_LOGIN)) );

		// This one code triggers a single retry; a second failure goes on to the dialog below.
		if( errCode == 130121006 )
		{
			netCore.Login( (byte)loc, id, pw );
			yield return StartCoroutine( WaitRecv(gi.GetText(gi.TXT_WAIT_LOGIN)));
		}
		
		if( errCode != 0 ) {
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetErrText((uint)errCode));
		}
		else
		yield return null;
	}

	public virtual IEnumerator AddCharacterToMySlot()
	{
		netCore.AddCharacterSlot();
		yield return StartCoroutine( WaitRecv() );
		
		if( errCode == 0 )
		{
			// On success the slot array grows by one and the old entries are copied, so 3 slots
			// become 4, with index 3 left at its default value.
			var orgSlots = gi.slots;
			gi.slots = new CharInfo[orgSlots.Length+1];
			for(var i=0; i<orgSlots.Length; i++) gi.slots[i] = orgSlots[i];
			orgSlots = null;
		}

		yield return null;
	}
	
	public virtual IEnumerator AddCharacterToMySlotIap(String iapData)
	{
		netCore.AddCharacterSlotIap(iapData);

		// Purchases need two replies: the purchase check first, then the slot result. A failed
		// check stops here and the array does not grow.
		yield return StartCoroutine( WaitRecvIAP() );
		if(errCode != 0){
			yield break;
		}
		yield return StartCoroutine( WaitRecv() );
		
		if( errCode == 0 )
		{
			var orgSlots = gi.slots;
			gi.slots = new CharInfo[orgSlots.Length+1];
			for(var i=0; i<orgSlots.Length; i++) gi.slots[i] = orgSlots[i];
			orgSlots = null;
		}

		yield return null;
	}
	
	public virtual IEnumerator checkNickname(String name)
	{
		// Starts netCore when no server object exists, so a nickname can be checked before any
		// login.
		if(netCore.server == null)
			netCore.InitNetCoreOutside(gameObject, timeOut);

		netCore.CheckNickname(name);	
		yield return StartCoroutine(WaitRecv());
		
		 yield return null;
	}
	
	public virtual IEnumerator enlinkUser(byte idType,String email,String pw)
	{		
		if(gi.IsCircleDom()) pw = gi.PasswordStr(email);
	
		netCore.EnlinkUser(idType, email, pw);	
		
		yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_CREATE_ACCOUNT)));
		
		 yield return null;
	}
	
	public virtual IEnumerator convertUser(byte idType,String email,String pwd, int nation, String fbEmail)
	{		
		Debug.Log("ConvertUser : idType="+idType+", email="+email+", nation="+nation+", fbEmail="+fbEmail);

		// The zero-based nation index is sent one-based, so nation 0 goes out as 1.
		netCore.ConvertUser(idType, email, pwd, (ushort)(nation+1), fbEmail);	
		yield return StartCoroutine(WaitRecv());
		
		 yield return null;
	}
	
	public virtual IEnumerator registerUser(byte idType, int nation, String email,String pw,String name)
	{	
		if (gi.IsCircleDom()) pw = gi.PasswordStr(email);
		
		Debug.Log("========RegisterUser 00  nation= ["+nation+"]");    
		var country = (ushort)(nation+1); 
		
		Debug.Log("========RegisterUser 0000 country= ["+country+"]");    
		
		netCore.RegisterUser(idType, country, email, pw, name);	
		
		yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_CREATE_ACCOUNT)));
		if(errCode != 0){
			yield break;
		}
		
		yield return null;
	}
		
	/// <summary>
	/// Same as registerUser, but also sends the Facebook email to the server.
	/// </summary>
	public virtual IEnumerator registerUserWithEmail(byte idType, int nation, String email,String pw,String name, String facebookEmail)
	{	
		if (gi.IsCircleDom()) pw = gi.PasswordStr(email);
		   
		Debug.Log("RegisterUser 11nation= ["+nation+"]");    
		var country = (ushort)(nation+1); 
		
		netCore.RegisterUser(idType, country, email, pw, name, facebookEmail);	
		yield return StartCoroutine(WaitRecv(gi.GetText(gi.TXT_CREATE_ACCOUNT)));
		if(errCode != 0){
			yield break;
		}
		
		yield return null;
	}

} //End of Class
