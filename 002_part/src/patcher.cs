/*
 * Runs the startup patch step as a Unity component. Start loads textures, lays out rectangles and
 * hands off to StartPatcher, which does the following in order: gates on a run check, reads the
 * server address from XML, reads an update URL, downloads the file list, compares it with local
 * files by name and size, downloads what differs, checks the client version, confirms a fixed set
 * of required files and loads the "intro" scene. The download coroutines share curDownSize,
 * fullDownSize, msg and state with OnGUI, which draws the progress bar and message each frame.
 * Every request goes through WaitRecv, which turns a stalled transfer into the AskSkipPatch dialog
 * flow.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using UnityEngine;

[Serializable]
public class patcher : MonoBehaviour
{
	/// <summary>
	/// State codes are assigned in the constructor, and STATE_NONE keeps its default of 0. Only
	/// STATE_FORCED_MSG is tested, in OnGUI, where it stops the percent text from replacing msg.
	/// </summary>
	private int STATE_NONE;
	private int STATE_FORCED_MSG;
	private int STATE_DOWNLOADING;
	private int state;
	
	/// <summary>
	/// Filled by SetupFileList from name,size pairs; check marks entries that need no download.
	/// </summary>
	public FileEntry[] files;
	private game_info gi;
	private string msg;
	private Texture2D btPatcherBG_a;
	private Texture2D btPatcherBar;
	private Texture2D btPatcherBG_b;
	private Texture2D banner;
	private Rect rcPatcherBG_a;
	private Rect rcPatcherBar;
	private Rect rcPatcherBG_b;
	private Rect rcBanner;
	private float scale;
	private int count;
	/// <summary>
	/// Grown by WaitRecv as bytes arrive; OnGUI divides it by fullDownSize, the summed size of
	/// unchecked entries.
	/// </summary>
	private int curDownSize;
	private int fullDownSize;
	/// <summary>
	/// Loaded in Start and used by TextWidth to measure msg for centering.
	/// </summary>
	public GUISkin scrollSkin = null;
	
	//patcher check basic scene files
	private string verifyBasicFiles = "stage_a.ab,stage_d.ab,stage_a_p.ab,stage_d_p.ab,cm_ani.ab,csa.ab,csb.ab,faces.ab,help_arcade.ab,help_arcade_0.txt,help_dugout.ab,help_dugout_0.txt,help_lobby.ab,help_lobby_0.txt,help_main.ab,help_main_0.txt,help_rank.ab,help_rank_0.txt,help_shop.ab,help_shop_0.txt,help_story.ab,help_story_0.txt,help_vsuser.ab,help_vsuser_0.txt,honor.ab,honor_0.txt,ui_arcade.ab,ui_create_char.ab,ui_dugout.ab,ui_game.ab,ui_lip.ab,ui_lobby.ab,ui_login.ab,ui_main.ab,ui_option.ab,ui_rank.ab,ui_shop.ab,ui_stadiums.ab,ui_stadiums_desc_kr.ab,ui_tip.ab,ui_vs.ab";

	/// <summary>
	/// Indexed by gi.GetContentsIDType() to build the url_&lt;id&gt;.txt name, so that index must
	/// stay within 0 to 5.
	/// </summary>
	private string[] storeID = {"apple","google","tstore2","olleh","oz","google"};
	

	// Use this for initialization
	public patcher(){
		
		STATE_FORCED_MSG = 1;
		STATE_DOWNLOADING = 2;
		
		state = STATE_NONE;
		msg = System.String.Empty;
	}
	
	public virtual void Start(){
		// Needs a GameObject named "GameInfo" with a game_info component, since every later step
		// reads gi.
		gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));
		
		scale = gi.GetResourcesScale();
		scrollSkin = (GUISkin)Resources.Load("blank_skin", typeof(GUISkin));
		
		btPatcherBG_a = (Texture2D)Resources.Load("gui/patcher/patcher_bg_a", typeof(Texture2D));
		btPatcherBar = (Texture2D)Resources.Load("gui/patcher/patcher_bar", typeof(Texture2D));
		btPatcherBG_b = (Texture2D)Resources.Load("gui/patcher/vs_icon", typeof(Texture2D));		
		
		rcPatcherBG_a = new Rect(0,0, btPatcherBG_a.width * scale, btPatcherBG_a.height * scale);
		rcPatcherBar = new Rect(0,0, btPatcherBar.width * scale, btPatcherBar.height * scale);
		
		// Centers the icon horizontally and puts its top 0.55 of its height above mid-screen; e.g.
		// height 800, icon 200 at scale 1 gives y = 400 - 110 = 290.
		rcPatcherBG_b = new Rect((gi.width - btPatcherBG_b.width * scale) / 2, gi.height * 0.5f - btPatcherBG_b.height * scale * 0.55f, btPatcherBG_b.width * scale, btPatcherBG_b.height * scale);
		
		float a = 1f;
		// With a = 1 the (1-a) offsets are zero, so rcBanner equals rcPatcherBG_b; a = 0.8 would
		// shrink it by 20% and keep it centered inside.
		rcBanner = new Rect( rcPatcherBG_b.x + rcPatcherBG_b.width * (1-a) * 0.5f , rcPatcherBG_b.y + rcPatcherBG_b.height * (1-a) * 0.5f, rcPatcherBG_b.width * a , rcPatcherBG_b.height * a);

		curDownSize = 0;
		fullDownSize = 0;
		
		// The counters are zeroed before this, so OnGUI draws no bar until downloads begin.
		SendMessage("StartPatcher");
			
	}
	
	public virtual IEnumerator StartBanner(){
		banner = null;
		
		WWW www = new WWW(gi.GetWWWBannerPath());
		yield return www;
		
		if(www.isDone)
			banner = www.texture;
		
		www.Dispose();
		www = null;
	}
	
	/// <summary>
	/// For each required name, looks for an exact, case-sensitive file name match in the asset
	/// folder (size is not checked). At the first missing name it shows a notice naming the file,
	/// waits for input and quits.
	/// </summary>
	public virtual IEnumerator VerifyForOffline(){
		UnityScript.Lang.Array lists = gi.StringParser(verifyBasicFiles,",");
		DirectoryInfo di = new DirectoryInfo(gi.GetAssetBundleRawPath());
		FileInfo[] lst = di.GetFiles();
		
		for(int i=0;i<lists.length; i++){
			bool bCheck = false;
			string n = (string)lists[i];
			foreach(FileInfo f in lst){
				if(f.Name == n){
					bCheck = true;
					break;
				}
			}
			
			if(!bCheck){
				gi.thisObj.SendMessage("ShowDlgNotifyLarge", gi.GetText(gi.TXT_DATA_FILE_NOT_FOUND_1) + n + gi.GetText(gi.TXT_DATA_FILE_NOT_FOUND_2));
				
				while(!gi.isInputAvail)
					yield return null;
				
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Adds only the change in progress times fullSize to curDownSize; e.g. fullSize 1000 with
	/// progress 0.25 then 0.6 adds 250 then 350. Each change resets the 10 second timer. If the
	/// timer runs out, it runs AskSkipPatch and returns with the request unfinished, which callers
	/// detect through isDone. A fullSize of 0 leaves the counter unchanged.
	/// </summary>
	public virtual IEnumerator WaitRecv(WWW _www, bool isProg, int fullSize){
		float NO_RESPONSE_TIME_OUT = 10f;
		float lastTime = Time.time;
		float lastProg = 0;
		int lastCalcSize = 0;
		while(!_www.isDone){
			yield return null;
			
			if(lastProg != _www.progress){
				curDownSize = (int)(curDownSize + (_www.progress * fullSize - lastCalcSize));
				lastCalcSize = (int)(_www.progress * fullSize);
				lastProg = _www.progress;
				lastTime = Time.time;
			}else{
				if(lastTime + NO_RESPONSE_TIME_OUT < Time.time){//회선이 끊긴경우.
					yield return StartCoroutine(AskSkipPatch());
					yield break;
				}
			}
		}
	}
	

	/// <summary>
	/// Forcing the state keeps the timeout text from being replaced by the percent. After two
	/// dialogs, each waiting for input, choice 0 quits; otherwise the required files are checked
	/// and the intro scene loads.
	/// </summary>
	public virtual IEnumerator AskSkipPatch(){
		msg = "TIME OUT. (Please check WIFI)\n";
		state = STATE_FORCED_MSG;
		gi.dlgNotify.ShowDlgNotifyLarge("TIME OUT", gi.GetText(gi.TXT_PATCH_TIMEOUT));
		
		while(!gi.isInputAvail)
			yield return null;
		
		gi.thisObj.SendMessage("ShowDlgChoice", gi.GetText(gi.TXT_ASK_SKIP_PATCH));
		
		while(!gi.isInputAvail)
			yield return null;
		
		if(gi.dlgChoiceNum==0){
			Application.Quit();
		}
		
		yield return StartCoroutine(VerifyForOffline());
		
		Application.LoadLevel("intro");
	}
	
	public virtual IEnumerator ExceptionFileAccess(){
		gi.dlgNotify.ShowDlgNotifyLarge(gi.GetText(gi.TXT_DISK_FULL));
		while(!gi.isInputAvail)
			yield return null;
		
		Application.Quit();
	}
	
	public virtual IEnumerator StartPatcher(){
		NetCore net = (NetCore)GameObject.Find("Network").GetComponent(typeof(NetCore));
		// If the run check fails, a notice is shown and the app quits before any network work.
		if(net.CheckAvailRun() == false){
			
			gi.thisObj.SendMessage("ShowDlgNotify", gi.GetText(gi.TXT_APP_EXPIRE));
			
			while(!gi.isInputAvail)
				yield return null;
			
			Application.Quit();			
		}		
		
		// Sets the server address first; the update URL and file list follow in that order.
		yield return StartCoroutine(XmlLoaddata(gi.GetPatchServerURL()));
		
		//webview에서 띄울 URL 요청
		yield return StartCoroutine(ReadUpdateWebUrl(gi.GetPatchURL()+"url_"+storeID[gi.GetContentsIDType()]+".txt"));
		
		msg = "Connecting to server ";
		yield return StartCoroutine(SetupFileList(gi.GetWWWAssetPath() + "filelist.txt"));
		
		Debug.Log(gi.GetWWWAssetPath() + "filelist.txt");
		
		int i;
		// Clears the check marks so that only this run's comparison decides what is downloaded.
		for(i=0;i<files.Length;i++)
			files[i].check = false;
		
		DirectoryInfo di;
		// If the asset folder cannot be opened, ExceptionFileAccess shows the disk notice and
		// quits.
		try{
			di = new DirectoryInfo(gi.GetAssetBundleRawPath());
		}catch(Exception e){
			msg = "exception=" + e;
			SendMessage("ExceptionFileAccess");
			yield break;
		}
		
		FileInfo[] lst = di.GetFiles();
		
		foreach(FileInfo f in lst){
			for(i = 0;i<files.Length;i++){
				// A local file counts only when both name and byte length match; e.g. listed 1000
				// but found 1200 means it is fetched again.
				if(files[i].name == f.Name && files[i].size == f.Length){
					files[i].check = true;
					break;
				}
			}
		}
		
		//entries that would land outside the data folder are not fetched
		for(i = 0;i<files.Length;i++){
			// Marking such entries as checked also keeps their size out of fullDownSize.
			if(!files[i].check && !IsInsideFolder(gi.GetAssetBundleRawPath(), files[i].name))
				files[i].check = true;
		}
		
		fullDownSize = 0;
		for(i = 0;i<files.Length;i++){
			if(!files[i].check)
				fullDownSize += files[i].size;
		}
		
		// With nothing to fetch, "Complete" is forced and OnGUI draws no bar because fullDownSize
		// is 0.
		if(fullDownSize == 0){
			msg = "Complete";
			state = STATE_FORCED_MSG;
		}
		
		for(i=0;i<files.Length;i++){
			
			if(files[i].check)
				continue;
			if(Debug.isDebugBuild)
				gi.AddConsoleMsg(files[i].name + "(" + files[i].size + ") Downloading..");
			
			count++;
			
			WWW _www = new WWW(gi.GetWWWAssetPath() + files[i].name);
			yield return StartCoroutine(WaitRecv(_www, true, files[i].size));
			
			// An unfinished request means WaitRecv timed out and has already run AskSkipPatch, so
			// this coroutine just stops.
			if(!_www.isDone){
				_www.Dispose();
				yield break;
			}
			// A short body, e.g. 998 bytes against a listed 1000, is never written. The file stays
			// absent or mismatched, so a later run tries it again.
			if(!string.IsNullOrEmpty(_www.error) || _www.bytes.Length != files[i].size){
				_www.Dispose();
				yield return StartCoroutine(AskSkipPatch());
				yield break;
			}
			
			try{
				// FileMode.Create replaces a stale file of the wrong size.
				FileStream fs = new FileStream(gi.GetAssetBundleRawPath()+"/"+files[i].name, FileMode.Create);
				fs.Write(_www.bytes, 0, _www.bytes.Length);
				fs.Close();
			}catch(Exception){
				SendMessage("ExceptionFileAccess");
				yield break;
			}
			
			_www.Dispose();
			_www = null;
		}
		
		//버전 체크
		yield return StartCoroutine(CheckClientVersion(gi.GetPatchURL()+"ver.txt"));
		
		// The version check runs first because it may quit; the required-file check then guards
		// the scene load.
		yield return StartCoroutine(VerifyForOffline());
		
		Application.LoadLevel("intro");
	}
	
	/// <summary>
	/// The list alternates name and size; an odd trailing item is dropped, e.g. 5 items give 2
	/// entries. It passes fullSize 0, so this fetch adds nothing to progress.
	/// </summary>
	public virtual IEnumerator SetupFileList(String url){
		WWW _www = new WWW(url);
		
		yield return StartCoroutine(WaitRecv(_www, false, 0));
		
		String readStr = System.Text.Encoding.UTF8.GetString(_www.bytes);
		
		_www.Dispose();
		_www = null;
		
		UnityScript.Lang.Array lists = gi.StringParser(readStr,",");
		if(lists.length < 1){
			msg = "Failed. (filelist.txt incorrect)\n";
			state = STATE_FORCED_MSG;
			
			yield return StartCoroutine(AskSkipPatch());
			yield break;
		}
		
		files = new FileEntry[ lists.length / 2 ];
		
		for(int i=0;i<files.Length;i++){
			files[i] = new FileEntry();
			files[i].name = (String)lists[i*2+0];
			files[i].size = gi.StrToInt((String)lists[i*2+1]);
		}
	}
	
	/// <summary>
	/// The first comma field is the server version; any parse exception skips the check.
	/// </summary>
	public virtual IEnumerator CheckClientVersion(String url){
		Debug.Log("CheckClientVer="+url);
		
		WWW _www = new WWW(url);
		
		yield return StartCoroutine(WaitRecv(_www, false, 0));
		
		String readStr = System.Text.Encoding.UTF8.GetString(_www.bytes);
		
		_www.Dispose();
		_www = null;
		
		UnityScript.Lang.Array lists = gi.StringParser(readStr,",");
		if(lists.length < 1){
			yield break;
		}
		
		Debug.Log("readStr="+readStr+","+lists.length);
		
		float ver;
		try{
			ver = gi.StrToFloat((String)lists[0]);
			String msg = (String)lists[1];
		}catch(Exception e){
			Debug.Log("e="+e);
			
			yield break;
		}
		
		// E.g. a local 1.2 against server 1.3 shows the dialog. Choice 1 opens the store page and
		// quits; any other choice continues patching.
		if(gi.StrToFloat(gi.GetDevVer()) < ver){
			gi.dlgChoice.ShowDlgChoice("NOTICE", gi.GetText(gi.TXT_NOTICE_NEW_CLIENT));
			
			while(!gi.isInputAvail)
				yield return null;
			
			if(gi.dlgChoiceNum == 1){
				yield return StartCoroutine(SendUpdateWebView(gi.GetPatchURL()+"url_"+storeID[gi.GetContentsIDType()]+".txt"));
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Stores the first comma field as gi.UpdateWebUrl; an empty list leaves it unchanged.
	/// </summary>
	public virtual IEnumerator ReadUpdateWebUrl(String url){
		Debug.Log("SendUpdateWebView="+url);
		
		WWW _www = new WWW(url);
		
		yield return StartCoroutine(WaitRecv(_www, false, 0));
		
		String readStr = System.Text.Encoding.UTF8.GetString(_www.bytes);
		
		_www.Dispose();
		_www = null;
		
		UnityScript.Lang.Array lists = gi.StringParser(readStr,",");
		if(lists.length < 1){
			yield break;
		}
		
		Debug.Log("ReadUpdateWebUrl lists[0]=" + lists[0]);
		
		this.gi.UpdateWebUrl = (String)lists[0];
	}
	
	/// <summary>
	/// Fetches the same url_&lt;id&gt;.txt again and opens its first field in the browser.
	/// </summary>
	public virtual IEnumerator SendUpdateWebView(String url){
		Debug.Log("SendUpdateWebView="+url);
		
		WWW _www = new WWW(url);
		
		yield return StartCoroutine(WaitRecv(_www, false, 0));
		
		String readStr = System.Text.Encoding.UTF8.GetString(_www.bytes);
		
		_www.Dispose();
		_www = null;
		
		UnityScript.Lang.Array lists = gi.StringParser(readStr,",");
		if(lists.length < 1){
			yield break;
		}
		
		Debug.Log("lists[0]="+lists[0]+","+lists.length);
		
		try{
			Application.OpenURL((String)lists[0]);
		}catch(Exception e){
			Debug.Log("e="+e);
			
			yield break;
		}
	}
	
	public virtual void OnGUI(){
		gi.SetGUIMatrix();
		GUI.DrawTexture(rcPatcherBG_b, btPatcherBG_b);
		
		// Bar width tops out at 0.87 of the icon width; e.g. icon 400 and 250 of 1000 bytes gives
		// w = 87 and "25 %". Shifting x by w/2 keeps the widened bar centered.
		if(fullDownSize>0 && curDownSize>0){
			float w;
			if(fullDownSize == curDownSize){
				if(state != this.STATE_FORCED_MSG)
					msg ="DOWNLOAD  100 %";
				w = rcPatcherBG_b.width * 0.87f;
			}else{
				if(state != this.STATE_FORCED_MSG)
					msg = "DOWNLOAD  " + (int)((float)curDownSize/(float)fullDownSize*100) + " %";
				w = rcPatcherBG_b.width * 0.87f * ((float)curDownSize/(float)fullDownSize);
			}
			
			GUI.DrawTexture(new Rect((gi.width-rcPatcherBar.width)/2 - w/2, gi.height * 0.9f, rcPatcherBar.width + w, rcPatcherBar.height), btPatcherBar);
		}
		
		// Centered by measuring msg with TextWidth.
		GUI.Label(new Rect( (gi.width - TextWidth(msg))/2,gi.height * 0.85f, gi.width, gi.height * 0.2f), msg);
		
		if(gi)
			gi.DrawGUI();
	}
	
	public virtual float TextWidth(string text){
		return scrollSkin.GetStyle("Box").CalcSize(new GUIContent(text)).x;
	}
	
	/// <summary>
	/// Resolves both paths and requires the entry to sit strictly below the folder root. E.g. base
	/// "/data" with "a.ab" gives "/data/a.ab" (true), while "../x" gives "/x" and "." gives the
	/// root itself (both false). Null, empty or unresolvable names also return false.
	/// </summary>
	private static bool IsInsideFolder(string baseDir, string name){
		if(string.IsNullOrEmpty(name))
			return false;
		try{
			string root = Path.GetFullPath(baseDir + "/");
			if(!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				root += Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(baseDir + "/" + name);
			return full.Length > root.Length && full.StartsWith(root, StringComparison.Ordinal);
		}catch(Exception){
			return false;
		}
	}

	/// <summary>
	/// Reads the first ip and port elements. Any failure, whether the download, the XML, a missing
	/// element or a non-numeric port, falls back to the fixed address in the catch.
	/// </summary>
	public virtual IEnumerator XmlLoaddata(String url)
	{
        Debug.Log("XmlLoaddata url : "+url);
		
		WWW _www = new WWW(url);
		yield return _www;
		try{
			XmlDocument xmlDoc = new XmlDocument();  // xmlDoc is the new xml document.
			// A null resolver stops LoadXml from fetching external resources referenced by the
			// document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(_www.data);
			xmlDoc.SelectNodes(game_info.version);
			string ip = xmlDoc.GetElementsByTagName("ip")[0].InnerText.ToString();
			string port = xmlDoc.GetElementsByTagName("port")[0].InnerText.ToString();
			Debug.Log("ip = "+ip+", port = "+port);
			
			NetCore net = (NetCore)GameObject.Find("Network").GetComponent(typeof(NetCore));
			net.SetServerIp(ip, int.Parse(port));
		
		}catch(Exception e){
		Debug.Log("XmlLoaddata error ="+e);
		    //offline mode ip
			NetCore net = (NetCore)GameObject.Find("Network").GetComponent(typeof(NetCore));
			net.SetServerIp("0.0.0.0", 50031);
		}
    }
}
