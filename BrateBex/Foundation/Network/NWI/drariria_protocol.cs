/*
 * Declares the codes and contracts shared by the networking layer and the game client: enums for
 * packets, errors, notifications, user states, channels, items and skills, plus delegates for
 * received packets, errors and server events. Most enums fix their values explicitly. Those that
 * rely on implicit numbering get their values from declaration order, so inserting or reordering
 * members changes every later value. Several enums restate values of another (ITEM_CODE from
 * SKILL_TYPE, COMMGAME2DRARIRIA_PACKETS from PACKET_CODE), and their underlying types differ.
 * Comparing values across them therefore needs explicit casts.
 */
using System;

namespace BrateBex.Foundation.Network.NWI
{	
	/// <summary>
	/// As an enum member the value needs a cast to int wherever an integer is expected.
	/// </summary>
	enum CONSTANT : int
	{
		MAGIC_NUMBER = 24,
	}

    /// <summary>
    /// The key comes back typed as Object, so a value-type key is boxed and two keys are compared
    /// by Equals, not by reference.
    /// </summary>
    internal interface IFactoryPacket
    {
        Object GetFactoryKey();
    }

    /// <summary>
    /// Both methods report success as a bool. Both parameters are the same SimpleStream type, since
    /// the short name resolves to this namespace. A type's DeSerialize has to read fields in the
    /// order its Serialize writes them for a round trip to restore the object.
    /// </summary>
    public interface INwiSerializable
    {
        bool Serialize(BrateBex.Foundation.Network.NWI.SimpleStream stream);
        bool DeSerialize(SimpleStream stream);
    }
}

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// Values rise with member order (1, 3, 1207, 1901), so a plain numeric comparison orders
	/// versions the same way as the names.
	/// </summary>
	internal enum VERSION
	{
		VER1	= 1,
		VER2    = 3,
        VER3    = 1207,
        VER4    = 1901
	}

	/// <summary>
	/// Length limits come in _MIN/_MAX pairs where both exist, for example a nickname of 2 to 12
	/// and a password of 4 to 18. Members with only _MAX give an upper limit alone. Each value
	/// needs an int cast before it is compared with a length.
	/// </summary>
	internal enum SIZE
	{
		DATETIME	= 14,
		USER_ID_MIN	= 4,
		USER_ID_MAX = 50,
		PASSWORD_MIN = 4,
		PASSWORD_MAX = 18,
		NICKNAME_MIN = 2,
		NICKNAME_MAX =	12,
		PHONE_NUM_MAX = 11,
		FRIEND_LIST_MAX = 100,
		CHAT_MSG_MAX = 100,
		LOG_MSG_MAX = 1000,
		EMAIL_MIN = 4,
		EMAIL_MAX = 50
    }		

	/// <summary>
	/// With no explicit values the members take 0, 1 and 2 in order, so TIMEOUT is 0 and OK is 2.
	/// </summary>
	public enum REQUEST_MATCHUP_CODE : byte
	{
		TIMEOUT,
		REJECT,
		OK
	}

    /// <summary>
    /// A byte enum with one member, 8. Any other byte can still be cast to it and yields an unnamed
    /// value.
    /// </summary>
    public enum MISSION_CODE : byte
    {
        STORY_ALL_DIA_PLAY = 8
    }

    /// <summary>
    /// NONE is 0 and the rest follow implicitly, so WHITE is 1, SILVER 2, GOLD 3 and DIAMOND 4.
    /// </summary>
    public enum STORY_MODE_RESULT : byte
    {
        NONE =0,
        WHITE,
        SILVER ,
        GOLD ,
        DIAMOND
    }

    /// <summary>
    /// Numbering starts at 1 and continues implicitly: CHRT_HELMET is 3, CHRT_PITCH_BALL 9,
    /// CHRT_MAGIC_BALL 10 and CHRT_TEMPLATE 11.
    /// </summary>
    public enum ITEM_TYPE : int
	{
		USER_ITEM = 1,
		CHRT_USE_ITEM,
		CHRT_HELMET,
		CHRT_GLOVE,
		CHRT_UNIFORM,
		CHRT_BAT,
		CHRT_SHOES,
		CHRT_STADIUM,
		CHRT_PITCH_BALL,
		CHRT_MAGIC_BALL,

		CHRT_TEMPLATE,		
	}

    
    /// <summary>
    /// HELMET is 1 here but CHRT_HELMET is 3 in ITEM_TYPE. A value cast from one of these enums to
    /// the other therefore lands on a different member.
    /// </summary>
    public enum ITEM_SLOT_ID : byte
    {
        HELMET = 1,
        GLOVE,
        UNIFORM,
        BAT,
        SHOES,
        STADIUM,
        MAGIC_BALL_1,
        MAGIC_BALL_2,
    }

    /// <summary>
    /// Every value is explicit, from DISCONNECT 0 to MATCHUP_PLAY 5.
    /// </summary>
    public enum USER_STATE_CODE : int
	{
		DISCONNECT = 0,
		LOGIN = 1,
		MATCHUP_WAIT = 2,
		MATCHUP_ROOM = 3,
		MATCHUP_READY = 4,
		MATCHUP_PLAY =5
	}

	/// <summary>
	/// The first member is 1, so default(USER_TYPE_CODE), which is 0, names no member.
	/// </summary>
	public enum USER_TYPE_CODE : byte
	{
		CIRCLEDOM = 1,
		FACEBOOK = 2,
        GOOGLE = 3
	}

    /// <summary>
    /// Values are explicit and contiguous from 0 to 4.
    /// </summary>
    public enum CHANNEL_TYPE : byte
	{
		SINGLE_A = 0,
		DOUBLE_A = 1,
		TRIPLE_A = 2,
		MAJOR	= 3,
		FREE	= 4
	}

	/// <summary>
	/// Two explicit values, 0 and 1, stored as int.
	/// </summary>
	public enum MATCHUP_USER_LIST_TYPE : int
	{
        RECOMMEND		= 0,
		RIVAL			= 1
	}

	 /// <summary>
	 /// ITEM_CODE is defined by casting these members, so changing a value here changes the
	 /// matching item code.
	 /// </summary>
	 public enum SKILL_TYPE : ushort
    {
        POWER_UP = 21,
        CONTACT_UP = 22,
        PREDICT = 23 // 예측력
    }

	/// <summary>
	/// The explicit values end at 32 and the members after it are numbered implicitly. These codes
	/// do not line up with PACKET_CODE, for example DRARIRIA_LOGIN against PACKET_CODE.LOGIN, which
	/// is 6.
	/// </summary>
	public enum NOTIFY_EVENT_CODE : int
	{
		DISCONNECT_FROM_SERVER = 0, // 서버와의 연결이 끊어졌음
		LOWER_CLIENT_VERSION = 1, // 더 낮은 버전의 클라이언트가 서버에 접속하려 했음

		USER_REQUESTED_MATCHUP = 2,
		USER_RESPONSED_MATCHUP = 3,
		USER_JOINED_ROOM = 4,
		USER_EXITED_ROOM = 5,
		USER_SELECTED_CHARACTER = 6,
		USER_SELECTED_STADIUM = 7,
		USER_SET_READY = 8,
		MATCHUP_GAME_STARTED = 9,
		USER_PLAYED_PITCHING = 10,
		USER_PLAYED_SWING = 11,
		USER_PLAYED_NOTICED_HR = 12,
		USER_PLAYED_RESULT = 13,
		USER_SIGNALED = 14,
		USER_CHATTED = 15,
		MATCHUP_GAME_CLOSED = 16,
		TITLE_CHANGED = 17,
		ITEM_EXPIRED = 18,
		MATCHUP_RESET = 19,
		MISSION_UPDATED = 20,
		RECORD_UPDATED = 21,
		CHARACTER_POINT_OBTAINED = 22,
		RANK_UPDATED = 23,
		LHOTSE_GET_RANKING = 24,
		LHOTSE_GET_CONTEST_LIST = 25,
		LHOTSE_GET_HOF_LIST = 26,

		DRARIRIA_GET_ITEM_LIST = 27,
		DRARIRIA_GET_ITEM_LIST_HASH = 28,
		DRARIRIA_GET_CHANNEL_INFO = 29,
		DRARIRIA_GET_CHANNEL_INFO_HASH = 30,
		DRARIRIA_GET_EXP_LV_INFO = 31,
		DRARIRIA_GET_EXP_LV_INFO_HASH = 32,
		/// <summary>
		/// Implicit numbering resumes after 32, so this member is 33 and DRARIRIA_CHECK_NICKNAME is
		/// 34. Adding a member anywhere below shifts every later value by one.
		/// </summary>
		DRARIRIA_CHECK_USER_ID,
		DRARIRIA_CHECK_NICKNAME,
		DRARIRIA_REGISTER_USER,
		DRARIRIA_LOGIN,
		DRARIRIA_READ_NOTICE,		
		DRARIRIA_GET_FRIEND_LIST,	
		DRARIRIA_ADD_FRIEND,
		DRARIRIA_ADD_RIVAL,
		DRARIRIA_DELETE_RIVAL,
		DRARIRIA_ENLINK_USER,		
		DRARIRIA_ADD_CHARACTER_SLOT,	
		DRARIRIA_CREATE_CHARACTER,	
		DRARIRIA_DELETE_CHARACTER,	
		DRARIRIA_BUY_USER_GOODS,	
		DRARIRIA_OBTAIN_USER_POINT,	
		DRARIRIA_BUY_GOODS,			
		DRARIRIA_USE_ITEM,			
		DRARIRIA_EQUIP_ITEM,
		DRARIRIA_BUY_SLOT_ITEM,		
		DRARIRIA_CHANGE_SKILL_VALUE,
		DRARIRIA_OBTAIN_CHARACTER_POINT,
		DRARIRIA_SET_USER_RECORD,
		DRARIRIA_SET_USER_STORY_RECORD,
		DRARIRIA_GET_USER_RECORD,
		DRARIRIA_GET_USER_STORY_RECORD,
		DRARIRIA_GET_AVAILABLE_CHANNEL,
		DRARIRIA_JOIN_MATCHUP_ROOM,	
		DRARIRIA_CANCEL_JOINING_MATCHUP_ROOM,
		DRARIRIA_ENTER_CHANNEL,		
		DRARIRIA_EXIT_CHANNEL,		
		DRARIRIA_GET_MATCHUP_USER_LIST,
		DRARIRIA_EXIT_MATCHUP_ROOM,	
		DRARIRIA_SET_READY,			
		DRARIRIA_REQUEST_MATCHUP,	
		DRARIRIA_RESPONSE_MATCHUP,
		DRARIRIA_SELECT_CHARACTER,	
		DRARIRIA_SELECT_STADIUM,		
		DRARIRIA_PLAY_PITCHING,		
		DRARIRIA_PLAY_SWING,			
		DRARIRIA_PLAY_NOTICED_HR,	
		DRARIRIA_PLAY_RESULT,		
		DRARIRIA_METHOD_TIMEOUT,
		DRARIRIA_GET_PURCHASE_ORDER_LIST,
		DRARIRIA_SIGNAL_OTHERS,		
		DRARIRIA_CHAT_MESSAGE,
		DRARIRIA_DO_ACTION,			
		DRARIRIA_LOG,
		DRARIRIA_SYNC,
		DRARIRIA_WATCH_PACKET_THREAD,
		DRARIRIA_SEND_PACKET_THREAD,
		DRARIRIA_IAP_BUY_GOODS,
		DRARIRIA_IAP_BUY_USER_GOODS,
		DRARIRIA_IAP_BUY_SLOT_ITEM,
		DRARIRIA_IAP_ADD_CHARACTER_SLOT,
		DRARIRIA_IAP_CREATE_CHARACTER,
		DRARIRIA_CONVERT_USER,
		DRARIRIA_NOTIFY_IAP_BUY_GOODS,
		DRARIRIA_NOTIFY_IAP_BUY_USER_GOODS,
		DRARIRIA_NOTIFY_IAP_BUY_SLOT_ITEM,
		DRARIRIA_NOTIFY_IAP_ADD_CHARACTER_SLOT,
		DRARIRIA_NOTIFY_IAP_CREATE_CHARACTER,
        DRARIRIA_SET_OPTION_DATA,
        DRARIRIA_GET_OPTION_DATA,

        DRARIRIA_GET_EVENT_CHANNEL
    }

	/// <summary>
	/// NONE is 0 and the others follow as 1, 2 and 3.
	/// </summary>
	internal enum SOCKET_STATE : int
    {
        NONE = 0,
        READY,
        LOGIN,
        CONNECT
    }

	/// <summary>
	/// The explicit values leave gaps, such as 0x1B and 0x3F. Casting an unlisted int still yields
	/// a PACKET_CODE, just an unnamed one. The last member's 0x000000071 is the same number as
	/// 0x71, which is 113.
	/// </summary>
	enum PACKET_CODE : int
    {
        HELLO = 1
        , CLOSE_CONNECTION = 0x00000002
        , KEEP_ALIVE = 0x00000003
        , CHECK_USER_ID = 0x00000004
        , REGISTER_USER = 0x00000005
        , LOGIN = 0x00000006
        , LOGOUT = 0x00000007
        , GET_FRIEND_LIST = 0x00000008
        , GET_FRIEND_LIST_REPLY = 0x00000009
        , ADD_FRIENDS = 0x0000000A
        , ENLINK_USER = 0x0000000B
        , ADD_CHARACTER_SLOT = 0x0000000C
        , CREATE_CHARACTER = 0x0000000D
        , DELETE_CHARACTER = 0x0000000E
        , ENTER_CHANNEL = 0x0000000F
        , JOIN_MATCHUP_ROOM = 0x00000010
        , SIGNAL_OTHERS = 0x00000011
        , NOTIFY_USER_SIGNALED = 0x00000012
        , NOTIFY_USER_JOINED_ROOM = 0x00000013
        , EXIT_MATCHUP_ROOM = 0x00000014
        , NOTIFY_USER_EXITED_ROOM = 0x00000015
        , EXIT_CHANNEL = 0x00000016
        , SET_READY = 0x00000017
        , NOTIFY_USER_SET_READY = 0x00000018
        , NOTIFY_MATCHUP_GAME_STARTED = 0x00000019
        , NOTIFY_RANK_UPDATED = 0x0000001A
        , NOTIFY_MATCHUP_GAME_CLOSED = 0x0000001C

        , CHANGE_SKILL_VALUE = 0x0000001D
        , GET_MATCHUP_USER_LIST = 0x0000001E
        , OBTAIN_CHARACTER_POINT = 0x0000001F
        , GET_ITEM_LIST = 0x00000020
        , GET_ITEM_LIST_REPLY = 0x00000021
        , GET_ITEM_LIST_HASH = 0x00000022
        , BUY_GOODS = 0x00000023

        , USE_ITEM = 0x00000024
        , EQUIP_ITEM = 0x00000025

        , SET_USER_RECORD = 0x00000026
        , BUY_USER_GOODS = 0x00000027
        , OBTAIN_USER_POINT = 0x00000028

        , NOTIFY_ITEM_EXPIRED = 0x00000029
        , SET_USER_STORY_RECORD = 0x0000002A

        , REQUEST_MATCHUP = 0x0000002d
        , NOTIFY_USER_REQUESTED_MATCHUP = 0x0000002e
        , RESPONSE_MATCHUP = 0x0000002f
        , NOTIFY_USER_RESPONSED_MATCHUP = 0x00000030
        , CANCEL_JOINING_ROOM = 0x00000031

        , SELECT_CHARACTER = 0x00000032
        , NOTIFY_USER_SELECTED_CHARACTER = 0x00000033

        , SELECT_STADIUM = 0x00000034
        , NOTIFY_USER_SELECTED_STADIUM = 0x00000035

        , PLAY_PITCHING = 0x00000036
        , NOTIFY_USER_PLAYED_PITCHING = 0x00000037

        , PLAY_SWING = 0x00000038
        , NOTIFY_USER_PLAYED_SWING = 0x00000039

        , PLAY_NOTICED_HR = 0x0000003A
        , NOTIFY_USER_PLAYED_NOTICED_HR = 0x0000003B

        , PLAY_RESULT = 0x0000003C
        , NOTIFY_USER_PLAYED_RESULT = 0x0000003D

        , CHECK_NICKNAME = 0x0000003E

        , NOTIFY_TITLE_CHANGED = 0x00000041

        , NOTIFY_MATHCUP_RESET = 0x00000046
        , NOTIFY_MISSION_UPDATED = 0x00000047
        , GET_MATCHUP_RANKING = 0x00000048

        , NOTIFY_RECORD_UPDATED = 0x00000049
        , GET_USER_RECORD = 0x0000004A
        , GET_AVAILABLE_CHANNEL = 0x0000004B
        , GET_PURCHASE_ORDER_LIST = 0x0000004E

        , GET_CHANNEL_INFO_HASH = 0x0000004F
        , GET_CHANNEL_INFO = 0x00000050
        , GET_EXP_LV_INFO_HASH = 0x00000051
        , GET_EXP_LV_INFO = 0x00000052
        , NOTIFY_CHARACTER_POINT_OBTAINED = 0x00000053

        , SYNC = 0x00000054
        , ADD_RIVAL = 0x00000055
        , DELETE_RIVAL = 0x00000056
        , BUY_SLOT_ITEM = 0x00000057

        , READ_NOTICE = 0x0000005A

        , GET_USER_STORY_RECORD = 0x0000005B
        , CHAT = 0x0000005C
        , NOTIFY_USER_CHATTED = 0x0000005D
        , DO_ACTION = 0x0000005E

        , GET_ARCADE_RANKING = 0x0000005F
        , LOG_TO_SERVER = 0x00000060

        , GET_CONTEST_LIST = 0x00000061
        , GET_HOF_LIST = 0x00000062

        , IAP_BUY_GOODS = 0x00000064
        , IAP_BUY_USER_GOODS = 0x00000065
        , IAP_BUY_SLOT_ITEM = 0x00000066
        , IAP_ADD_CHARACTER_SLOT = 0x00000067
        , IAP_CREATE_CHARACTER = 0x00000068
        , CONVERT_USER = 0x00000069

        , NOTIFY_IAP_BUY_GOODS = 0x0000006A
        , NOTIFY_IAP_BUY_USER_GOODS = 0x0000006B
        , NOTIFY_IAP_BUY_SLOT_ITEM = 0x0000006C
        , NOTIFY_IAP_ADD_CHARACTER_SLOT = 0x0000006D
        , NOTIFY_IAP_CREATE_CHARACTER = 0x0000006E
        , SET_OPTION_DATA = 0x0000006F
        , GET_OPTION_DATA = 0x00000070

        , GET_EVENT_CHANNEL = 0x000000071
	};


    internal delegate uint SendKAPacket();

    /// <summary>
    /// Apart from ERR_SUCCESS, values share the 1301 prefix and are grouped by the digits after it,
    /// such as 1301510xx for the network errors. The largest, 130153007, is below int.MaxValue, so
    /// a cast to int keeps every value.
    /// </summary>
    internal enum ERR_CODE : uint
    {
        ERR_SUCCESS = (uint)0

        , ERR_SERVER_PACKET_TRANS_NUM		= (uint)130120307
        , ERR_SERVER_LOWER_CLIENT_VERSION	= (uint)130121001
        , ERR_SERVER_DUPLICATED_LOGIN		= (uint)130121006

        , ERR_NOT_INITIALIZED = (uint)130150001
        , ERR_NO_DATA_IN_REQUEST_PARAMS = (uint)130150002
        , ERR_NO_IMPLEMENTATION = (uint)130150003
        , ERR_NULL_PARAMETER = (uint)130150004
        , ERR_INVALID_PARAMETER_VALUE = (uint)130150005
        , ERR_DATA_INCONSISTENT = (uint)130150006
        , ERR_NOT_SUPPORTED = (uint)130150007
        , ERR_INTERNAL_EXCEPTION = (uint)130150008

        , ERR_CONNECT_THREAD_TERMINATED = (uint)130150009
        , ERR_WATCH_PACKET_THREAD_TERMINATED = (uint)130150010
        , ERR_SEND_PACKET_THREAD_TERMINATED = (uint)130150011

        , ERR_NETWORK_CONNECTION = (uint)130151001
        , ERR_NETWORK_CANT_CONNECT = (uint)130151002
        , ERR_NETWORK_CANT_SEND = (uint)130151003
        , ERR_NETWORK_CANT_RECEIVE = (uint)130151004
        , ERR_NETWORK_CONNECTION_CLOSED = (uint)130151005
        , ERR_NETWORK_IO_READ = (uint)130151006
        , ERR_NETWORK_IO_WRITE = (uint)130151007
        , ERR_NETWORK_TIMEOUT = (uint)130151008

        , ERR_INVALID_PACKET_CODE = (uint)130152001
        , ERR_WRONG_PACKET_CODE = (uint)130152002
        , ERR_PACKET_DATA = (uint)130152003
        , ERR_PACKET_SIZE = (uint)130152004
        , ERR_DATA_NULL = (uint)130152005

        , ERR_TOO_MANY_DATA = (uint)130153001
        , ERR_USER_NOT_LOGIN_YET = (uint)130153002
        , ERR_RANKING_SERVER_NOT_INITIALIZED = (uint)130153003
        , ERR_NOT_SET_OPPONENT = (uint)130153004

        , ERR_ALREADY_LOGINED_BUT_USER_IS_NULL = (uint)130153005

        , ERR_RETRY_LOGIN = (uint)130153006
        , ERR_RETRY_REPLY = (uint)130153007
    };

    // Result code of a reply.
    internal static class DraririaErrCode
    {
        /// <summary>
        /// Numerically equal to ERR_CODE.ERR_SUCCESS, so a raw uint result can be checked against
        /// either.
        /// </summary>
        public const uint SUCCESS = 0;
    }

    // Codes of the packets in CommGame2DraririaCL.cs, equal to their PACKET_CODE.
    internal enum COMMGAME2DRARIRIA_PACKETS : uint
    {
        /// <summary>
        /// For example req_requestMatchUp, 0x2D, is PACKET_CODE.REQUEST_MATCHUP. The underlying
        /// type here is uint while PACKET_CODE is int, so comparing the two needs a cast on one
        /// side.
        /// </summary>
        req_registerUser = 0x05, req_signalOthers = 0x11, notifyUserSignaled = 0x12, req_setReady = 0x17, notifyUserSetReady = 0x18,
        req_obtainCharacterPoint = 0x1F, req_useItem = 0x24, req_setUserRecord = 0x26, req_obtainUserPoint = 0x28, req_setUserStoryRecord = 0x2A,
        req_requestMatchUp = 0x2D, req_responseMatchUp = 0x2F, notifyUserResponsedMatchUp = 0x30, req_selectCharacter = 0x32,
        notifyUserSelectedCharacter = 0x33, req_selectStadium = 0x34, notifyUserSelectedStadium = 0x35, req_playPitching = 0x36,
        req_playSwing = 0x38, req_playNoticedHR = 0x3A, req_playResult = 0x3C, sync = 0x54, req_readNotice = 0x5A, req_setOptionData = 0x6F
    }

    // Type code whose registration carries an e-mail (2, as ConvertUserPacket writes it).
    internal enum COMMGAME2DRARIRIA_USER_TYPECODES : byte
    {
        email = 2
    }

    // Header uids of serialized objects: two ASCII letters.
    internal enum SERIALIZABLE_UID : ushort
    {
        FRIENDS = 0x4647, EXP_LEVEL = 0x454C, CHARACTER = 0x4348, CHARACTER_SLOT = 0x4353, CHARACTER_TEMP = 0x4354
    }

    // Item codes of the skill items counted in Character: the codes the client sends for them (SKILL_TYPE).
    internal enum ITEM_CODE : ushort
    {
        /// <summary>
        /// Through the casts, ITEM_POWER_UP is 21, ITEM_CONTACT_UP 22 and ITEM_PREDICT 23.
        /// </summary>
        ITEM_POWER_UP = (ushort)SKILL_TYPE.POWER_UP, ITEM_CONTACT_UP = (ushort)SKILL_TYPE.CONTACT_UP, ITEM_PREDICT = (ushort)SKILL_TYPE.PREDICT
    }

	/// <summary>
	/// A handler returns an ERR_CODE for the packet it was given.
	/// </summary>
	internal delegate ERR_CODE RecvPacketHandler(BrateBex.Foundation.Network.NWI.SmartPacket packet);
	internal delegate void ErrorHandler(ERR_CODE errCode);
    /// <summary>
    /// The receiver casts data back to a concrete type, choosing it by code, and reads retCode as a
    /// result code.
    /// </summary>
    public delegate void NotifyServerEventHandler(NOTIFY_EVENT_CODE code, uint retCode, Object data);
}

namespace BrateBex.Game.Drariria.CommGame2Drariria.Premier
{
    // Header of the in-game data objects (PitchingData ...): uid "CD", version 1.1.
    internal enum COMMGAME2DRARIRIA_PROTOCOLS
    {
        /// <summary>
        /// MajorVersion and MinorVersion both being 1 is allowed because enum members may share a
        /// value. Each member is read by casting it to int.
        /// </summary>
        CommGame2DraririaProtoType = 0x4344, CommGame2DraririaMajorVersion = 1, CommGame2DraririaMinorVersion = 1
    }
}

namespace BrateBex.Game.Drariria.CommGame2Lhotse
{
    using BrateBex.Game.Drariria.CommGame2Drariria;

    /// <summary>
    /// These delegates have the same names and signatures as those in CommGame2Drariria but are
    /// distinct types, so an instance of one cannot be assigned to a variable of the other.
    /// </summary>
    internal delegate ERR_CODE RecvPacketHandler(BrateBex.Foundation.Network.NWI.SmartPacket packet);
    internal delegate void ErrorHandler(ERR_CODE errCode);    
}
