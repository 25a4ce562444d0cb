/*
 * Acts as the one persistent game-wide object: holds the shared constants for languages, items,
 * login types, honors, pitches, game modes and text IDs, plus the session state that scenes read
 * and write (users, character slots, opponent, stage, story progress, dialogs). Awake keeps only
 * the first instance. It marks that instance to survive scene loads, then sets up resolution, the
 * disconnect icon, nation icons and language in a fixed order. PlayBGM, PlaySE and StopAllBGM look
 * up the scene objects named "BGM" and "SFX" on every call. SaveGold pushes the gold held in
 * reloadInfo to the server through a NetAdaptor it finds on first use.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public partial class game_info : MonoBehaviour
{
	/*********************************	설정	************************************/
	// 구글 자료 > game_info.cs
	// 1. 언어
	//    LANG_KR, LANG_EN, LANG_JP
	// 2. 로그인 타입
	//    ID_TYPE_CIRCLE, ID_TYPE_FACEBOOK
	// 3. Resume Policy
	//   PAUSE_POLICY_RELOAD_ALL, PAUSE_POLICY_KEEP_ASSET, PAUSE_POLICY_RELOAD_GAME
	// 4. Devver : version
    
    public static int LANG_KR = 0;
    /// <summary>
    /// Language codes run 0 to 2; the lang field below starts at LANG_KR (0).
    /// </summary>
    public static int LANG_EN = 1;
  	public static int LANG_JP = 2;
	private int lang = LANG_KR;
	
	/// <summary>
	/// Static field initializers run in textual order, so version must stay declared above the URLs
	/// that concatenate it. Those URLs are built once at type initialization, so assigning version
	/// later does not change them.
	/// </summary>
	public static string version = "v1";
	private static string patchURL = "http://patch.example/going/" + version + "/";   // android, iphone
	private static string patchURL_Amazon = "http://dn2.example/going/" + version + "/";   // 아마존 패치(go kindle)
	private static string patchURL_ServerInfo = "http://dn2.example/server/ServerInfo.xml";  // serverinfo
	private static string cbtPatchURL = "http://patch.example/hs/"; // cbt patch
    /// <summary>
    /// Game version string, handed out unchanged by GetDevVer.
    /// </summary>
    private static string devVer = "1.34";  			// game
	/*********************************	끝	************************************/

	private static int awakeCount = 0;

    // 컨텐츠 유효기간 //
    public virtual bool IsArcadePhase() { return true; }
	
    // 컨텐츠 아이디 유형
    public virtual int GetContentsIDType() { return 1;}
    	
	/// <summary>
	/// True only when appPausePolicy is 0. With the default of 2 this is false, and a policy of 1
	/// makes both this and IsPauseReload false.
	/// </summary>
	public virtual bool IsKeepAsset() { return (appPausePolicy==0)?true:false; }			// 에셋번들에 대한 UnloadAsset(...) 호출
	/// <summary>
	/// True only when appPausePolicy is 2, which is the default value of that field.
	/// </summary>
	public virtual bool IsPauseReload() { return (appPausePolicy==2)?true:false; }			// 게임중 나갔다 다시 들어왔을떄 완전히 재시작
	public virtual string GetDevVer() { return devVer; }
	
    /// <summary>
    /// Item type codes run 1 to 10; no item type here uses 0.
    /// </summary>
    public static int ITEM_TYPE_USER_ITEM	    = 1;
    public static int ITEM_TYPE_CHAR_USE_ITEM 	= 2;
    public static int ITEM_TYPE_HELMET 	   		= 3;
    public static int ITEM_TYPE_GLOVE 	   		= 4;
    public static int ITEM_TYPE_UNIFORM			= 5;
    public static int ITEM_TYPE_BAT				= 6;
    public static int ITEM_TYPE_SHOES			= 7;
    public static int ITEM_TYPE_STADIUM			= 8;
    public static int ITEM_TYPE_PITCH_BALL		= 9;
    public static int ITEM_TYPE_MAGIC_BALL		= 10;
	
	/// <summary>
	/// contentsIDType starts at ID_TYPE_CIRCLE, so 1 is the login type until something assigns
	/// another.
	/// </summary>
	public static int ID_TYPE_CIRCLE			= 1;
	public static int ID_TYPE_FACEBOOK			= 2;
	public static int ID_TYPE_GUEST			    = 3;
	
	public static int SPECIAL_COSTUME_HIT_3000	 	= 0;
	public static int SPECIAL_COSTUME_HIT_FOUL_3000 	= 1;
	public static int SPECIAL_COSTUME_CYCLING_5000 	= 2;
	public static int SPECIAL_COSTUME_CYCLING_CALLED_5000 	= 3;
	public static int SPECIAL_COSTUME_DP_50 			= 4;
	
	/// <summary>
	/// HONOR_MAX equals the number of honor codes above it (0 to 6), so it can serve as a count or
	/// an exclusive loop bound.
	/// </summary>
	public static int HONOR_UNBEATEN       = 0;
	public static int HONOR_MR_PERFECT     = 1;
	public static int HONOR_DRUM           = 2;
	public static int HONOR_KILLER         = 3;
	public static int HONOR_DAVID_GOLIATH  = 4;
	public static int HONOR_ARMED 	       = 5;
	public static int HONOR_DIA		       = 6;
	public static int HONOR_MAX		       = 7;
    
    public Texture2D[] honorIcons;
	public bool isHonorLoaded = false;

    public int topScore = 0;
    public string storyHitterName;
    public string storyEnemyName;
    public string storyStageName;
    public int storyVSMode = 0;
    
    /// <summary>
    /// Unlike the static item and honor codes, these pitch codes are instance fields, so reading
    /// them needs a game_info reference. PITCH_MAX (16) equals the count of codes 0 to 15.
    /// </summary>
    public int PITCH_CHANGE_UP   = 0;
    public int PITCH_CURVE       = 1;
    public int PITCH_FOUR_SEAM   = 2;
    public int PITCH_TWO_SEAM    = 3;
    public int PITCH_FORK        = 4;
    public int PITCH_KNUCKLE     = 5;
    public int PITCH_SCREW       = 6;
    public int PITCH_SINKER      = 7;
    public int PITCH_SLIDER      = 8;    
    public int PITCH_SLIDER_II   = 9;
    public int PITCH_CURVE_II    = 10;
    public int PITCH_SINKER_II   = 11;
    public int PITCH_TWO_SEAM_II = 12;
    public int PITCH_FORK_II     = 13;
    public int PITCH_KNUCKLE_II  = 14;
    public int PITCH_SCREW_II    = 15;
    public int PITCH_MAX         = 16;
    
    /// <summary>
    /// Instance fields like the pitch codes; MAGIC_MAX (7) equals the count of codes 0 to 6.
    /// </summary>
    public int MAGIC_VVF         = 0;
    public int MAGIC_HURRICANE   = 1;
    public int MAGIC_SNAKE        = 2;
    public int MAGIC_GHOST        = 3;
    public int MAGIC_GOLDEN_HAWK    = 4;
    public int MAGIC_WILD_FAST      = 5;
    public int MAGIC_TORNADO        = 6;
    public int MAGIC_MAX            = 7;
	
	/// <summary>
	/// Starts true; in the shown code only Awake changes it, setting it to false when running in
	/// the editor.
	/// </summary>
	private bool isCircleDom = true;			// 로컬이냐 서버냐? (에디터는 강제로 false)
	
	public bool isFacebook = true;			// 페이스북 가능하냐?
	public string Facebook_AppId = "YOUR_FACEBOOK_APP_ID";			// 페이스북 app Id
	public string Facebook_MessageFriends = "친구에게 추천해주세요.";

	public bool isGamePenalty = false;
	public bool isBallFlying = false;		// 공이 날아가는 중
	public bool isSceneEnding = false;		// 스토리 장면 끝 처리 중
	private bool isWinOfPrevScene = false;	// 앞 장면의 경기를 이겼는지
	public virtual bool IsWinOfPrevScene() { return isWinOfPrevScene; }
	public virtual void WinOff() { isWinOfPrevScene = false; }
	/// <summary>
	/// SaveGold reads addGold from here and zeroes it only after a send. While offline, the amount
	/// stays here for a later call.
	/// </summary>
	public ReloadInfo reloadInfo = new ReloadInfo();	// 아직 서버에 보내지 않은 보상
	public int channelType = 0;
	public int reloadTutorial = 0;
	
	public int contentsIDType = ID_TYPE_CIRCLE;
	
    public Texture2D[] nationFlagIcons;
    public Texture2D unknownFlag;
	public Texture2D disconnectImg;
	public Rect rcDisconnect;
	public float resBaseHeight;
	public GameObject thisObj;
	public UnityScript.Lang.Array notices = new UnityScript.Lang.Array();
    public CharInfo[] originChars;
	
	public UserInfo curUser;
	
	public CharInfo[] slots;
	/// <summary>
	/// Starts at -1, which no array index can match, so no slot counts as selected until one is
	/// assigned.
	/// </summary>
	public int selectedSlot = -1;
	public CharInfo curChar;
	public int oldLv = 0;
	
	public string UpdateWebUrl;

	private bool isCBT;
	private Rect rcCBTVer;
	private GUIStyle stCBTVer;
	/// <summary>
	/// 0 keeps assets, 2 restarts fully on resume (see IsKeepAsset and IsPauseReload); the default
	/// here is 2.
	/// </summary>
	private int appPausePolicy = 2;
	public int width;
	public int height;
	public int widthRaw;
	public int heightRaw;
	private bool isLetterBox;
	public string[] callTitles;
	
	public UserInfo oppUser;
	public CharInfo[] oppSlots;
	public string pitcherName;
	public CharInfo pitcherInfo;
	/// <summary>
	/// Same -1 starting rule as selectedSlot, applied to the opponent's slots.
	/// </summary>
	public int oppSelSlot = -1;
	public VSResultInfo youResultInfo;
	public VSResultInfo oppResultInfo;

	private bool isSlotLoading = false;
	private bool cancelSlotLoading = false;

	private bool isForced384 = false;

	public string defaultStageName = "stage_a";
    public GameObject curStage;
    public GameObject curStageCol;
    public AssetBundle curStageAB;
	public Material curStageSky;

	public RankInfo[] listRanking;
	public RankInfo userHonor;
	
	public RankFameTime[] listFameTime;
	
	public RivalsInfo listRivals = new RivalsInfo();
	public RivalsInfo userRivalsHonor;
	
	// 신호
    public static int SIGNAL_VS_LOAD_COMPLETE = 0;

	public const int GAMEMODE_VS_USER     = 1;
	public const int GAMEMODE_VS_COM      = 2;
	/// <summary>
	/// GAMEMODE_STORY is static rather than const, unlike the other modes, so it cannot be used as
	/// a switch case label while the const ones can.
	/// </summary>
	public static int GAMEMODE_STORY       = 3;
	public const int GAMEMODE_DAILY	   = 4;
	public const int GAMEMODE_SINGLE 	   = 0;
	
	/// <summary>
	/// Defaults to GAMEMODE_SINGLE (0).
	/// </summary>
	public int gameMode = GAMEMODE_SINGLE;

	public bool pipAI = false;
	public bool isGyro = false;			// 자이로로 조종하는지	- 엔진 초기화일때만 사용
	public bool isPIP = true;
	public bool checkedPIP = false;

	public string lastLevelName = string.Empty;
	public int selectedPitcherIdx = 0;
	/// <summary>
	/// Starts at -1, so no winning slot is set before a VS result assigns one.
	/// </summary>
	public int vsWinSlot = -1;
	public int pauseAccount = 0;
    
    /// <summary>
    /// Main menu sub-modes 0 to 3; mainMode starts at MAINMODE_NONE.
    /// </summary>
    public static int   MAINMODE_NONE    = 0;
    public static int   MAINMODE_RECORD  = 1;
    public static int   MAINMODE_HONOR     = 2;
    public static int   MAINMODE_HELP    = 3;
	public int mainMode = MAINMODE_NONE;
	
	int STORY_EP_MAX = 4;							// 스토리 모드 에피소드 max 값
    /// <summary>
    /// Chapter clear grades run 0 (none) to 4 (diamond).
    /// </summary>
    public static int   CHAPTER_CLEAR_NONE       = 0;
    public static int   CHAPTER_CLEAR_WHITE      = 1;
    public static int   CHAPTER_CLEAR_SILVER     = 2;
    public static int   CHAPTER_CLEAR_GOLD       = 3;
    public static int   CHAPTER_CLEAR_DIAMOND    = 4;
	public int selectedEpisode = 0;
	public int selectedChapter = 0;
	public int[] storyChapterCounts;

	public int[] storyClearFlags;
	public UnityScript.Lang.Array storyArchive;
    public bool[] isDiamond;
	
    public bool isInputAvail = true;
    
	public bool isDlgHold = false;
	public bool isOnline = false;
    public bool isRequestWaitDlg = false;
	public int dlgChoiceNum = 0;
	
    /// <summary>
    /// Static, so the flag is shared by every game_info instance and is not cleared when a
    /// duplicate is destroyed in Awake.
    /// </summary>
    public static bool isTutorial = false;
	public bool isConsoleOn = false;
	public string consoleMsg = "Console Started.\n";
	private Vector2 scrollPos = new Vector2(0, 100);
	private Texture2D black;
	
	public bool isLoadGameInfoSuccess = false;
	public bool isTodayGuestNoticed = false;

	private assetbundle_manager abm;
	private AssetBundle nationAB;
	private obj_list ol;
	private uint criptSeed = 2390682u;
	/// <summary>
	/// Left unset until SaveGold first needs it; that method then fills it from the "Network"
	/// object.
	/// </summary>
	private NetAdaptor net;
	private Vector3 vec3Pos = Vector3.zero;
	private Quaternion q = Quaternion.identity;
	private Vector3 vec3Screen;
	private uint criptSeedR;
	
	public dialog_loading dlgLoading;
	public dialog_notify dlgNotify;
	public dialog_text dlgText;
	public dialog_choice dlgChoice;
	public dialog_guest_choice dlgGuestChoice;
	public dialog_resume dlgResume;
	public dialog_levelup dlgLevelup;
	public dialog_agree dlgAgree;
	public dialog_tutorial dlgTutorial;

    //☆ 파일명 검색(game_info)
    public int TXT_ITEM_NOT_FOUND = 1;
    public int TXT_NOT_ENOUGH_SLOT = 2;
    public int TXT_AGREE_BUY_CHAR = 3;
    public int TXT_CHAR_GENERATING = 4;
    public int TXT_NOT_FOUND_ITEM_INFO = 5;
    public int TXT_LOADING_ITEM_INFO = 6;
    public int TXT_CONNECTION_FAILED = 7;
    public int TXT_ASK_RETRY = 8;
    public int TXT_SAVING_TO_SERVER = 9;
    public int TXT_WAIT_QUICK_MATCH = 10;
    public int TXT_EXITED_ROOM = 11;
    public int TXT_UNKNOWN_ERR = 12;
    public int TXT_CHAR_CREATING_FAILED = 13;
    public int TXT_AGREE_DELETE_CHAR = 14;
    public int TXT_CHAR_DELETING = 15;
    public int TXT_CHAR_DELETING_FAILED = 16;
    public int TXT_PRICE_FREE = 17;
    public int TXT_NO_EFFECT = 18;
    public int TXT_AGREE_BUY_COSTUME = 19;
    public int TXT_LACK_OF_GAME_MONEY = 20;
    public int TXT_CANT_BUY_LEVEL_LIMIT = 21;
    public int TXT_AGREE_BUY_STADIUM = 22;
    public int TXT_CANT_BUY_MISSION_LIMIT = 23;
    public int TXT_AGREE_BUY_ITEM = 24;
    public int TXT_ITEM_BUY_SUCCESS = 25;
    public int TXT_BUY_AND_USE = 26;
    public int TXT_ASK_TRY_LOGIN = 27;
    public int TXT_CHAR_BUY_SUCCESS = 28;
    public int TXT_MISSION_LIMIT = 29;
    public int TXT_ALEADY_BUY = 30;
    public int TXT_CANT_USE_EMAIL = 31;
    public int TXT_CANT_USE_PASSWORD = 32;
    public int TXT_CANT_USE_NICKNAME = 33;
    public int TXT_PLEASE_INPUT_NICKNAME = 34;
    public int TXT_INPUT_CIRCLEDOM_EMAIL = 35;
    public int TXT_VERIFY_EMAIL_OR_PASSWD = 36;
    public int TXT_INPUT_YOUR_ACCOUNT = 37;
    public int TXT_INPUT_ACCOUNT = 38;
    public int TXT_DO_YOU_PLAY_OFFLINE = 39;
    public int TXT_INVALID_USER_ID = 40;
    public int TXT_CAN_USE_EMAIL = 41;
    public int TXT_CAN_USE_PASSWORD = 42;
    public int TXT_CAN_USE_NICKNAME = 43;
    public int TXT_EMAIL_ALREADY_USED = 44;
    public int TXT_USER_REGISTER_SUCCESS = 45;
    public int TXT_CIRCLE_DOM_REGISTER_TITLE = 46;
    public int TXT_INVALID_NICKNAME = 47;
    public int TXT_GET_RECORD_FAILED = 48;
    public int TXT_TOO_MANY_SLOT = 49;
    public int TXT_NO_MORE_DELETE_CHAR = 50;
    public int TXT_NOT_YET_RATED = 51;
    public int TXT_CHAR_SELECT = 52;
    public int TXT_FIRST_CHAR_SELECT = 53;
    public int TXT_FIRST_CHAR_MAKE = 54;
    public int TXT_ASK_EXIT = 55;
    public int TXT_ASK_QUIT = 56;
    public int TXT_REMAIN_TIME = 57;
    public int TXT_REQUEST_MATCHUP = 58;
    public int TXT_REQUEST_MATCHUP_WAIT = 59;
    public int TXT_CANT_INVITE = 60;
    public int TXT_CANT_USE_PIP = 61;
    public int TXT_ASK_RESPONSE_MATCHUP = 62;
    public int TXT_ASK_USE_LIP = 63;
    public int TXT_SLOT_SELECT_FIRST = 64;
    public int TXT_ASK_SLOT_NOT_EMPTY = 65;
    public int TXT_CANT_CONNECT_PATCHER = 66;
    public int TXT_INVITE_REJECT = 67;
    public int TXT_INVITE_TIMEOUT = 68;
    public int TXT_BAN_WORD = 69;
    public int TXT_CANCEL_REQUESTED = 70;
    public int TXT_CANCEL_MATCHUP = 71;
    public int TXT_CIRCLE_SAME_IDPASSWORD = 72;
    public int TXT_CIRCLE_PROVISION = 73;
    public int TXT_CIRCLE_PROVISION_SERVICE = 74;
    public int TXT_CIRCLE_PROVISION_PERSONAL = 75;
    public int TXT_CIRCLE_PROVISION_POSITION = 76;
    public int TXT_CIRCLE_PROVISION_CHECK = 77;
    public int TXT_CIRCLE_PROVISION_AGREE = 78;
    public int TXT_CIRCLE_START_PLAY_0 = 79;
    public int TXT_CIRCLE_START_PLAY_1 = 80;
    public int TXT_CIRCLE_JOIN_RENAME_0 = 81;
    public int TXT_CIRCLE_JOIN_RENAME_1 = 82;
    public int TXT_CIRCLE_JOIN_LONGNAME = 83;
    public int TXT_CIRCLE_PW_SEND = 84;
    public int TXT_CIRCLE_PW_EXPLAN = 85;
    public int TXT_CIRCLE_PW_NOEMAIL = 86;
    public int TXT_FACEBOOK_LOGIN = 87;
    public int TXT_FACEBOOK_LOGIN_CANCEL = 88;
    public int TXT_CIRCLE_EMAIL_NOEMAIL = 89;
    public int TXT_CIRCLE_EMAIL_ZERO = 90;
    public int TXT_CHOOSE_GOLD_BAR = 91;
    public int TXT_ASK_BUY_GAME_MONEY = 92;
    public int TXT_CANCEL_PAY = 93;
    public int TXT_NOT_SAVE_OFFLINE = 94;
    public int TXT_ASK_COUNTRY = 95;
    public int TXT_GET_CHANNEL_INFO = 96;
    public int TXT_ENTER_CHANNEL = 97;
    public int TXT_LEAVE_CHANNEL = 98;
    public int TXT_ADD_RIVAL = 99;
    public int TXT_DEL_RIVAL = 100;
    public int TXT_ADD_FRIEND = 101;
    public int TXT_WAIT_MATCH = 102;
    public int TXT_SYNC_SERVER = 103;
    public int TXT_WAIT_LOGIN = 104;
    public int TXT_WAIT_LOGOUT = 105;
    public int TXT_CREATE_ACCOUNT = 106;
    public int TXT_LOAD_RANKING = 107;
    public int TXT_LOADING_CHAR_SCENE = 108;
    public int TXT_CHAR_CREATED_ALREADY = 109;
    public int TXT_BUY_SPECIAL_BALL_IN_SHOP = 110;
    public int TXT_LOADING_DUGOUT = 111;
    public int TXT_MAX_PARAMETER = 112;
    public int TXT_RIVAL_LOG_OFF = 113;
    public int TXT_RIVAL_CHANNEL_OFF = 114;
    public int TXT_RIVAL_MATCHED_ALREADY = 115;
    public int TXT_UNDER_CONSTRUCTION = 116;
    public int TXT_LOADING_TERMS = 117;
    public int TXT_EMAIL_FORMAT = 118;
    public int TXT_PASSWD_FORMAT = 119;
    public int TXT_NICKNAME_FORMAT = 120;
    public int TXT_TERMS_TITLE = 121;
    public int TXT_NOTICE_NEW_CLIENT = 122;
    public int TXT_VERIFY_PASSWD = 123;
    public int TXT_TOOLTIP_VS_USER = 124;
    public int TXT_TOOLTIP_ARCADE = 125;
    public int TXT_TOOLTIP_STORY = 126;
    public int TXT_LOGIN_N_CONTINUE = 127;
    public int TXT_ASK_GOTO_LOGIN = 128;
    public int TXT_LOGIN_FROM = 129;
    public int TXT_ASK_LOGOUT = 130;
    public int TXT_DATA_FILE_NOT_FOUND_1 = 131;
    public int TXT_DATA_FILE_NOT_FOUND_2 = 132;
    public int TXT_PATCH_TIMEOUT = 133;
    public int TXT_ASK_SKIP_PATCH = 134;
    public int TXT_DISK_FULL = 135;
    public int TXT_APP_EXPIRE = 136;
    public int TXT_EMPTY_RANKING = 137;
    public int TXT_LOADING_SHOP = 138;
    public int TXT_BUY_CHAR_SAME_AGAIN = 139;
    public int TXT_PRICE = 140;
    /// <summary>
    /// No text ID here uses 141; the numbering jumps from TXT_PRICE (140) to 142.
    /// </summary>
    public int TXT_RESUME_GAME = 142;
    public int TXT_ASK_CONTINUE_PLAY = 143;
    public int TXT_LOADING_WAIT = 144;
    public int TXT_BREAK_GAME_PENALTY = 145;
    public int TXT_PITCHER_LEVEL_UP = 146;
    public int TXT_NOTIFY_CHEAT = 147;
    public int TXT_ASK_CHALLENGE = 148;
    public int TXT_REWARD_AFTER_ONLINE = 149;
    public int TXT_REWARD_ALREADY = 150;
    public int TXT_LOADING_EPISODE = 151;
    public int TXT_ASK_GOTO_CHAPTER = 152;
    public int TXT_VSUSER_GAME_PENALTY = 153;
    public int TXT_VSUSER_GAME_ADVANTAGE = 154;
    public int TXT_GUEST_STARTING_NOTICE = 155;
    public int TXT_GUEST_LOGOUT = 156;
    public int TXT_GUEST_DAILY_NOTICE = 157;
    public int TXT_CHANGE_NOW = 158;
    public int TXT_CHANGE_LATER = 159;
    public int TXT_CHOICE_REAL_ACCOUNT = 160;
    public int TXT_ASK_CANCEL_REAL_JOIN = 161;
    public int TXT_CHANGE_REAL_ACCOUNT = 162;
    public int TXT_GUEST_SHOP_NOTICE = 163;
    public int TXT_GUEST_LOGON = 164;
    public int TXT_GUEST_CANCEL_PURCHASE = 165;
    public int TXT_DATA_FILE_SIZE_WARNING = 166;
    public int TXT_ASK_BUY_GAME_GOLD = 167;
    public int TXT_START_VS_GAME = 168;
    public int TXT_CHAT_MECRO_MESSAGE_0 = 169;
    public int TXT_CHAT_MECRO_MESSAGE_1 = 170;
    public int TXT_CHAT_MECRO_MESSAGE_2 = 171;
    public int TXT_CHAT_MECRO_MESSAGE_3 = 172;
    public int TXT_CHAT_MECRO_MESSAGE_4 = 173;
    public int TXT_CHAT_MECRO_MESSAGE_5 = 174;
    public int TXT_CHAT_MECRO_MESSAGE_6 = 175;
    public int TXT_CHAT_MECRO_MESSAGE_7 = 176;
    public int TXT_CHAT_MECRO_MESSAGE_8 = 177;
    public int TXT_CHAT_MECRO_MESSAGE_9 = 178;
    public int TXT_BAD_LANGUAGE = 179;
    public int TXT_OPTION_PIP = 180;
    public int TXT_GUEST_CHANGE_OVERWRITE = 181;
    public int TXT_ITEM_STAT_BUY_SUCCESS = 182;
    public int TXT_BLOCK_WARN = 183;
    public int TXT_BLOCK_WARN2 = 184;
    public int TXT_DUE_TOMORROW = 185;
    public int TXT_DUE_TODAY = 186;
    public int TXT_LOOK_BLACK_PROBLEM = 187;

	// 스토리 연출용: 이름으로 음악과 효과음을 튼다 (bgm/, sfx/ 아래의 리소스).
	public virtual void PlayBGM(string n)
	{
		// GameObject.Find searches the scene on every call, so an object named "BGM" with an
		// AudioSource must exist. For example, PlayBGM("title") loads the clip at "bgm/title" from
		// a Resources folder. If no clip is found, Resources.Load returns null and nothing is
		// heard.
		AudioSource src = GameObject.Find("BGM").audio;
		// Background music repeats until StopAllBGM or another PlayBGM replaces the clip.
		src.loop = true;
		src.clip = (AudioClip)Resources.Load("bgm/" + n, typeof(AudioClip));
		src.Play();
	}

	public virtual void PlaySE(string n)
	{
		// PlayOneShot layers the effect over any sound already playing on "SFX" without replacing
		// that source's clip, so rapid calls overlap. The name maps to "sfx/" plus n under
		// Resources.
		GameObject.Find("SFX").audio.PlayOneShot((AudioClip)Resources.Load("sfx/" + n, typeof(AudioClip)));
	}

	public virtual void StopAllBGM()
	{
		// Stops only the "BGM" source; one-shot effects already started on "SFX" keep playing.
		GameObject.Find("BGM").audio.Stop();
	}

	// 쌓인 보상 골드를 서버에 보낸다. 오프라인이면 reloadInfo에 남겨 두었다가 다음에 보낸다.
	public virtual void SaveGold()
	{
		// Returns early when offline or when nothing is owed, so a zero or negative addGold is
		// never sent. The amount stays in reloadInfo for a later online call.
		if (!isOnline || reloadInfo.addGold <= 0)
			return;
		// The NetAdaptor is looked up once and cached in net. Later calls reuse it unless Unity
		// reports the component as destroyed, which makes the check find it again.
		if (!net) net = (NetAdaptor)GameObject.Find("Network").GetComponent(typeof(NetAdaptor));
		// The cast to uint cannot wrap here, because the guard above guarantees addGold is at
		// least 1.
		net.SendObtainUserPoint2((uint)reloadInfo.addGold);
		// Cleared right after the send call, so a second SaveGold does not send the same gold
		// again.
		reloadInfo.addGold = 0;
	}

	public virtual void Awake()
	{
		// awakeCount is static, so once one game_info has woken, any later one destroys its own
		// GameObject at once. The first instance stays the only one across scene loads.
		if (awakeCount > 0)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			// Keeps this object alive through scene changes. The count is raised only here and
			// never lowered in this code, so later copies keep being removed.
			DontDestroyOnLoad(this);
			awakeCount++;

			if (Application.isEditor)
				isCircleDom = false;

			// The steps from here run once, only for the surviving instance, in the order shown.
			topScore = 0;
			SetScreenResolution();
			CalcResBaseHeight();
			// The disconnect rectangle below is sized with this scale factor.
			float scale = GetResourcesScale();

			disconnectImg = (Texture2D)Resources.Load("gui/disconnect", typeof(Texture2D));
			// Anchors the icon to the bottom-left corner at its scaled size. For example, with
			// height 640, an icon 80 wide and 64 tall, and scale 1.5, the rectangle is x 0, y 544,
			// width 120, height 96.
			rcDisconnect = new Rect(0, height - disconnectImg.height * scale, disconnectImg.width * scale, disconnectImg.height * scale);

			// Reset to false before the loading steps that follow.
			isLoadGameInfoSuccess = false;
			LoadNationIcons();
			LanguageSetup();
		}
	}
}
