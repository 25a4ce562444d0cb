/*
 * Represents a player account: account fields, server-provided stats, character slots, stadiums,
 * missions, friend data and match-up state. Account fields set here are stored in the nested
 * UserImpl, and each successful setter records a bit in m_dataFlag that the Is…Valid getters
 * report and the Invalidate methods clear. Serialize sends only type code, ID and password through
 * UserImpl, while DeSerialize fills the server-side fields and character slots. Internal Set and
 * Update methods let the proxy server push new values, and the public request methods forward to
 * the DraririaProxyServer stored by SetServer, which must run before any of them. Several slot,
 * mission and stadium operations take m_lockData.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
public class User : ObjectInfo, INwiSerializable
{
	// Property access
	public byte TypeCode
	{
		get
		{
			return m_impl.m_typeCode;
		}

		// Stores the value and sets bit 0x01 in m_dataFlag; any byte is accepted.
		set
		{
			m_impl.m_typeCode = value;
			m_dataFlag |= 0x01;
		}
	}

	public bool IsTypeCodeValid
	{
		get
		{
			return (m_dataFlag & 0x01) > 0 ? true : false;
		}
	}

	public string UserID
	{
		get
		{
			return m_impl.m_userID;
		}

		// A null value is ignored and leaves both the stored ID and its 0x02 bit unchanged. A
		// length outside 4..50 throws NwiArgumentException before anything is stored, so "abc"
		// throws while "abcd" is kept and marks the bit.
		set
		{
			if(value == null)
			{
				return;
			}

			if((value.Length < 4) || (value.Length > 50))
			{
				throw new NwiArgumentException("Invalid size : ID");
			}

			m_impl.m_userID = value;
			m_dataFlag |= 0x02;
		}
	}

	public bool IsUserIDValid
	{
		get
		{
			return (m_dataFlag & 0x02) > 0 ? true : false;
		}
	}

	public string Pwd
	{
		get
		{
			return m_impl.m_pwd;
		}

		// Follows the UserID pattern with a 4..18 length range and bit 0x04; an 18-character value
		// is accepted and a 19-character one throws.
		set
		{
			if(value == null)
			{
				return;
			}

			if((value.Length < 4) || (value.Length > 18))
			{
				throw new NwiArgumentException("Invalid size : Pwd");
			}

			m_impl.m_pwd = value;
			m_dataFlag |= 0x04;
		}
	}

	public bool IsPwdValid
	{
		get
		{
			return (m_dataFlag & 0x04) > 0 ? true : false;
		}
	}

	public ushort CountryCode
	{
		get
		{
			return m_impl.m_countryCode;
		}

		set
		{
			m_impl.m_countryCode = value;
			m_dataFlag |= 0x08;
		}
	}

	public bool IsCountryCodeValid
	{
		get
		{
			return (m_dataFlag & 0x08) > 0 ? true : false;
		}
	}

	public string Nickname
	{
		get
		{
			return m_impl.m_nickname;
		}

		// Accepts 2..12 characters and marks bit 0x10; null is ignored without error.
		set
		{
			if(value == null)
			{
				return;
			}

			if((value.Length < 2) || (value.Length > 12))
			{
				throw new NwiArgumentException("Invalid size : Nickname");
			}

			m_impl.m_nickname = value;
			m_dataFlag |= 0x10;
		}
	}

	public bool IsNicknameValid
	{
		get
		{
			return (m_dataFlag & 0x10) > 0 ? true : false;
		}
	}

	public bool IsFreeUser
	{
		get
		{
			return m_impl.m_isFree;
		}
	}

	public string Email
	{
		get
		{
			return m_impl.m_email;
		}

		// Accepts 4..50 characters and marks bit 0x20. UserImpl neither writes nor reads the
		// email, so it exists only in memory.
		set
		{
			if(value == null)
			{
				return;
			}

			if((value.Length < 4) || (value.Length > 50))
			{
				throw new NwiArgumentException("Invalid size : Email");
			}

			m_impl.m_email = value;
			m_dataFlag |= 0x20;
		}
	}

	public bool IsEmailValid
	{
		get
		{
			return (m_dataFlag & 0x20) > 0 ? true : false;
		}
	}

	public uint UserSN
	{
		get
		{
			return m_impl.m_userSN;
		}
	}

	public uint GameMoney
	{
		get
		{
			return m_impl.m_gameMoney;
		}
	}

	public byte Title
	{
		get
		{
			return m_impl.m_title;
		}
	}

	public uint DuelPoint
	{
		get
		{
			return m_impl.m_duelPoint;
		}
	}

	public sbyte EffectHealth
	{
		get
		{
			return m_impl.m_effectHealth;
		}
	}

	public sbyte EffectPower
	{
		get
		{
			return m_impl.m_effectPower;
		}
	}

	public sbyte EffectContact
	{
		get
		{
			return m_impl.m_effectContact;
		}
	}

	public sbyte EffectPowerUp
	{
		get
		{
			return m_impl.m_effectPowerUp;
		}
	}

	public sbyte EffectContactUp
	{
		get
		{
			return m_impl.m_effectContactUp;
		}
	}

	public sbyte EffectPredict
	{
		get
		{
			return m_impl.m_effectPredict;
		}
	}

	/// <summary>
	/// Returns the m_missions dictionary itself, not a copy, so changes made through it change the
	/// user's missions.
	/// </summary>
	public Dictionary<byte,UserMission> Missions
	{
		get
		{
			Dictionary<byte,UserMission> missions = new Dictionary<byte,UserMission>();
			
			lock(m_lockData)
			{
				missions = m_missions;
			}
			
			return m_missions;
		}
	}

	public byte[] Honors
	{
		get
		{
			return DraririaProxyServer.ConvertHonorToArray(m_impl.m_honorNum);
		}
	}

	public uint HonorNum
	{
		get
		{
			return m_impl.m_honorNum;
		}
	}

	public CHANNEL_TYPE EnteredChannel
	{
		get
		{
			return (CHANNEL_TYPE)(m_impl.m_enteredChannel);
		}
	}

	public UserRecord Record
	{
		get
		{
			return m_userRecord;
		}
	}

	public UserStoryRecord StoryRecord
	{
		get
		{
			return m_userStoryRecord;
		}
	}


	/// <summary>
	/// Hands out the slot dictionary held by UserImpl itself; the lock covers only fetching the
	/// reference, not the caller's later use of it.
	/// </summary>
	public SortedDictionary<byte,CharacterSlot> CharacterSlots
	{
		get
		{
			SortedDictionary<byte,CharacterSlot> slots = new SortedDictionary<byte,CharacterSlot>();
			
			lock(m_lockData)
			{
				slots = m_impl.m_characterSlots;
			}
			
			return slots;
		}
	}

	public byte LastPlayedSlotID
	{
		get
		{
			return m_lastPlayedSlotID;
		}
	}

	public FriendGroup FriendGroup
	{
		get
		{
			return m_fg;
		}
	}

	public FriendRequest RequestedFriends
	{
		get
		{
			return m_fr;
		}
	}

	public Character PlayingCharacter
	{
		get
		{
			return m_playingCharacter;
		}
	}

	public uint MatchUpRank
	{
		get
		{
			return m_matchUpRank;
		}
	}

	public uint RivalRank
	{
		get
		{
			return m_rivalRank;
		}
	}

	public bool IsStadiumSelected
	{
		get
		{
			return m_isStadiumSelected;
		}
	}

	public User Opponent
	{
		get
		{
			return m_opponent;
		}
	}

	public bool IsReadyToPlay
	{
		get
		{
			return m_isReadyToPlay;
		}
	}

	public USER_STATE_CODE StateCode
	{
		get
		{
			return (USER_STATE_CODE)(m_impl.m_stateCodeSnapshot);
		}
	}

	/// <summary>
	/// Like CharacterSlots, this returns the very list that UpdateStadiums and decoding append to,
	/// so holders see later additions.
	/// </summary>
	public List<ushort> Stadiums
	{
		get
		{
			List<ushort> l = new List<ushort>();
			
			lock(m_lockData)
			{
				l = m_impl.m_stadiums;
			}
			
			return l;
		}
	}

	public byte ActionCode
	{
		get
		{
			return m_impl.m_actionCode;
		}
	}

	/// <summary>
	/// Each Invalidate method clears one m_dataFlag bit with ~mask and leaves the stored value and
	/// all other bits as they were. Example: after setting ID and password the bits are 0x06, and
	/// InvalidateUserID leaves 0x04.
	/// </summary>
	public void InvalidateTypeCode()
	{
		m_dataFlag &= ~(uint)(0x01);
	}

	public void InvalidateUserID()
	{
		m_dataFlag &= ~(uint)(0x02);
	}

	public void InvalidatePwd()
	{
		m_dataFlag &= ~(uint)(0x04);
	}

	public void InvalidateCountryCode()
	{
		m_dataFlag &= ~(uint)(0x08);
	}

	public void InvalidateNickname()
	{
		m_dataFlag &= ~(uint)(0x10);
	}

	public void InvalidateEmail()
	{
		m_dataFlag &= ~(uint)(0x20);
	}

	/// <summary>
	/// Stores the server that every public request method forwards to and passes it on to each
	/// character slot present at the time of the call.
	/// </summary>
	internal void SetServer(DraririaProxyServer server)
	{
		lock(m_lockData)
		{
			m_server = server;

			foreach(KeyValuePair<byte, CharacterSlot> kv in m_impl.m_characterSlots)
			{
				kv.Value.SetServer(server);
			}
		}
	}

	/// <summary>
	/// The slot must exist and hold a character, since the SortedDictionary indexer throws
	/// KeyNotFoundException for an unknown slotID. Records the play date on that character and
	/// makes it the playing character.
	/// </summary>
	internal void SelectCharacter(byte slotID, ulong lastPlayedDate)
	{
		lock(m_lockData)
		{
			m_impl.m_characterSlots[slotID].Character.SetLastPlayedDate(lastPlayedDate);
			m_lastPlayedSlotID = slotID;
			m_playingCharacter = m_impl.m_characterSlots[slotID].Character;
		}
	}

	internal void SetPlayingCharacter(byte slotID)
	{
		m_lastPlayedSlotID = slotID;
		m_playingCharacter = m_impl.m_characterSlots[slotID].Character;
	}

	/// <summary>
	/// Any nonzero byte counts as selected, and 0 clears the selection.
	/// </summary>
	internal void SetSelectingStadium(byte isStadiumSelected)
	{
		m_isStadiumSelected = isStadiumSelected > 0 ? true : false;

		if(m_playingCharacter != null)
		{
		}
	}

	internal void SetOpponent(User opponent)
	{
		m_opponent = opponent;
	}

	internal void SetReadyToPlay(bool isReady)
	{
		m_isReadyToPlay = isReady;
	}

	/// <summary>
	/// Scans every slot that holds a character and keeps the one with the largest last-played date.
	/// The strict comparison keeps the lower slot ID on a tie, because slots are visited in
	/// ascending key order. Example: slot 1 dated 5 and slot 3 dated 9 give slot 3. If no character
	/// has a date above 0, the ID stays 0 and no playing character is set, so slot ID 0 serves as
	/// none.
	/// </summary>
	internal void SetLastPlayedSlotID()
	{
		lock(m_lockData)
		{
			m_lastPlayedSlotID = 0;
			ulong latest = 0;

			foreach(KeyValuePair<byte, CharacterSlot> kv in m_impl.m_characterSlots)
			{
				if(kv.Value.Character != null)
				{
					if(latest < kv.Value.Character.LastPlayedDateAsUlong)
					{
						latest = kv.Value.Character.LastPlayedDateAsUlong;
						m_lastPlayedSlotID = kv.Value.SlotID;
					}
				}
			}

			if(m_lastPlayedSlotID > 0)
			{
				SetPlayingCharacter(m_lastPlayedSlotID);
			}
		}
	}

	internal void SetGameMoney(uint gm)
	{
		m_impl.m_gameMoney = gm;
	}

	internal void SetDuelPoint(uint dp)
	{
		m_impl.m_duelPoint = dp;
	}

	internal void SetTitle(byte title)
	{
		m_impl.m_title = title;
	}

	internal void SetUserRecord(UserRecord userRecord)
	{
		m_userRecord = userRecord;
	}

	internal void SetUserStoryRecord(UserStoryRecord record)
	{
		m_userStoryRecord = record;
	}

	/// <summary>
	/// A null argument empties the current dictionary instead of replacing it. After either branch,
	/// the presence of mission code 8 calls SetRecordAsGold on the story record.
	/// </summary>
	internal void SetMission(Dictionary<byte, UserMission> missions)
	{
		lock(m_lockData)
		{
			if(missions != null)
			{
				m_missions = missions;
			}
			else
			{
				m_missions.Clear();
			}

			if(m_missions.ContainsKey(8))
			{
				m_userStoryRecord.SetRecordAsGold();
			}
		}
	}

	internal void SetHonors(uint honorNum)
	{
		m_impl.m_honorNum = honorNum;
	}

	internal void SetEffectValues(
		sbyte effectHealth,
		sbyte effectPower,
		sbyte effectContact,
		sbyte effectPowerUp,
		sbyte effectContactUp,
		sbyte effectPredict)
	{
		m_impl.m_effectHealth = effectHealth;
		m_impl.m_effectPower = effectPower;
		m_impl.m_effectContact = effectContact;
		m_impl.m_effectPowerUp = effectPowerUp;
		m_impl.m_effectContactUp = effectContactUp;
		m_impl.m_effectPredict = effectPredict;
	}

	internal void UpdateEffectPC(
		sbyte effectPower,
		sbyte effectContact)
	{
		m_impl.m_effectPower = effectPower;
		m_impl.m_effectContact = effectContact;
	}

	/// <summary>
	/// An unknown slotID is skipped without error, while a known slot's character receives the new
	/// inventories.
	/// </summary>
	internal void UpdateInventory(byte slotID, Dictionary<ushort, Inventory> inventories)
	{
		lock(m_lockData)
		{
			CharacterSlot slot = null;
			m_impl.m_characterSlots.TryGetValue(slotID, out slot);

			if(slot != null)
			{
				slot.Character.UpdateInventory(inventories);
			}
		}
	}

	/// <summary>
	/// Appends to the existing list without removing duplicates.
	/// </summary>
	internal void UpdateStadiums(List<ushort> itemCodes)
	{
		lock(m_lockData)
		{
			m_impl.m_stadiums.AddRange(itemCodes);
		}
	}

	internal void SetMatchUpRank(uint rank)
	{
		m_matchUpRank = rank;
	}

	internal void SetRivalRank(uint rank)
	{
		m_rivalRank = rank;
	}

	internal void SetStateCode(USER_STATE_CODE stateCode)
	{
		m_impl.m_stateCodeSnapshot = (byte)stateCode;
	}

	/// <summary>
	/// Looks up the current opponent's UserSN among the friends and updates that friend's tally.
	/// Nothing happens when there is no opponent or the opponent is not a friend.
	/// </summary>
	internal void SetFriendWinLose(bool isWin)
	{
		if((m_opponent != null) && (this.FriendGroup != null))
		{
			Dictionary<uint,FriendInfo> fil = this.FriendGroup.Friends;
			FriendInfo fi = null;

			if(fil.TryGetValue(m_opponent.UserSN, out fi))
			{
				fi.IncrementWinLose(isWin);
			}
		}
	}

	//-------------------------------------------------------------
	// Functions as ISerializable

	public bool Serialize(SimpleStream stream)
	{
		return m_impl.Serialize(stream);
	}

	/// <summary>
	/// Delegates to UserImpl, which appends decoded stadiums and slots to the existing collections
	/// rather than replacing them.
	/// </summary>
	public bool DeSerialize(SimpleStream stream)
	{
		return m_impl.DeSerialize(stream);
	}

	//-------------------------------------------------------------
	// Functions as communication gate

	public void EnlinkUser(User userInfo)
	{
		// Each method in this section forwards its arguments to m_server unchanged, so it throws
		// NullReferenceException if SetServer has not stored a server yet.
		m_server.EnlinkUser(userInfo);
	}

	public void UnlinkUser()
	{
		m_server.UnlinkUser();
	}

	public void Logout()
	{
		m_server.Logout();
	}

	public void GetFriendList()
	{
		m_server.GetFriendList();
	}

	public void AddFriends(string[] friendIDs)
	{
		m_server.AddFriends(friendIDs);
	}

	public void AddCharacterSlot()
	{
		m_server.AddCharacterSlot();
	}

	public void AddCharacterSlotIap(string IapData)
	{
		m_server.AddCharacterSlotIap(IapData);
	}

	public void CreateCharacter(byte slotID, Character characterInfo)
	{
		m_server.CreateCharacter(slotID, characterInfo);
	}

	public void CreateCharacterIap(byte slotID, Character characterInfo, string IapData)
	{
		m_server.CreateCharacterIap(slotID, characterInfo, IapData);
	}

	public void DeleteCharacter(byte slotID)
	{
		m_server.DeleteCharacter(slotID);
	}

	public void BuyUserGoods(ushort goodsCode)
	{
		m_server.BuyUserGoods(goodsCode);
	}

	public void BuyUserGoodsIap(ushort goodsCode, string IapData)
	{
		m_server.BuyUserGoodsIap(goodsCode, IapData);
	}

	public void ObtainUserPoint(uint gameMoneyDelta)
	{
		m_server.ObtainUserPoint(gameMoneyDelta);
	}

	public void SetStoryRecord(StoryRecord current, StoryRecord next)
	{
		// The result passes through a byte cast and then an sbyte cast, so a result value of 200
		// arrives as -56.
		m_server.SetUserStoryRecord(current.EpisodeAndChapter, (sbyte)(byte)current.Result, next.EpisodeAndChapter);
	}

	public void GetRecord()
	{
		m_server.GetUserRecord();
	}

	public void GetStoryRecord()
	{
		m_server.GetUserStoryRecord();
	}

	public void SelectCharacterForArcadePlay(byte slotID)
	{
		m_server.SelectCharacter(slotID);
	}

	public void GetAvailableChannel()
	{
		m_server.GetAvailableChannel();
	}

	public void GetPurchaseOrderList(byte listCount)
	{
		m_server.GetPurchaseOrderList(listCount);
	}

	public void EnterChannel(CHANNEL_TYPE channelType)
	{
		m_server.EnterChannel(channelType);
	}

	public void ExitChannel()
	{
		m_server.ExitChannel();
	}

	public void GetMatchUpUserList(MATCHUP_USER_LIST_TYPE listKind, byte listCount)
	{
		m_server.GetMatchUpUserList(listKind, listCount);
	}

	public void RequestMatchUp(uint opponentSN)
	{
		m_server.RequestMatchUp(opponentSN);
	}

	public void ResponseMatchUp(bool isOK)
	{
		// Maps true to 1 and false to 0 for the server call.
		m_server.ResponseMatchUp((byte)(isOK ? 1 : 0));
	}

	public void JoinMatchUpRoom()
	{
		m_server.JoinMatchUpRoom();
	}
	
	public void CancelJoiningMatchUpRoom()
	{
		m_server.CancelJoiningMatchUpRoom();
	}
	
	public void ExitMatchUpRoom()
	{
		m_server.ExitMatchUpRoom();
	}

	public void SelectCharacterForMatchUpPlay(byte slotID)
	{
		// Uses the same server call as SelectCharacterForArcadePlay.
		m_server.SelectCharacter(slotID);
	}

	public void SelectStadiumForMatchUpPlay(ushort itemCode)
	{
		m_server.SelectStadiumForMatchUpPlay(itemCode);
	}

	public void AddRival(uint rivalSN)
	{
		m_server.AddRival(rivalSN);
	}

	public void AddRival(string nickname)
	{
		m_server.AddRival(nickname);
	}

	public void DeleteRival(uint rivalSN)
	{
		m_server.DeleteRival(rivalSN);
	}
	
	public void SignalOthers(uint signal)
	{
		m_server.SignalOthers(signal);
	}

	public void ChatMessage(string message)
	{
		m_server.ChatMessage(message);
	}

	public void DoAction(byte actionCode)
	{
		m_server.DoAction(actionCode);
	}
	
	public void ConvertUser(User userInfo)
	{
		m_server.ConvertUser(userInfo);
	}

	public void SetOptionData(string optionData)
	{
		m_server.SetOptionData(optionData);
	}

	public void GetOptionData()
	{
		m_server.GetOptionData();
	}

	public void GetEventChannel(uint input)
	{
		m_server.GetEventChannel(input);
	}

	//-------------------------------------------------------------
	// Member variables

	private UserImpl m_impl = new UserImpl();
	private UserRecord m_userRecord = new UserRecord();
	private UserStoryRecord m_userStoryRecord = new UserStoryRecord();
	private Dictionary<byte,UserMission> m_missions = new Dictionary<byte,UserMission>();
	private FriendGroup m_fg = new FriendGroup();
	private FriendRequest m_fr = new FriendRequest();

	private byte m_lastPlayedSlotID;

	private Character m_playingCharacter;
	private User m_opponent;

	private bool m_isReadyToPlay;

	private uint m_matchUpRank;
	private uint m_rivalRank;

	private bool m_isStadiumSelected;

	private DraririaProxyServer m_server;

	/// <summary>
	/// Lock object shared by the slot, mission and stadium operations above.
	/// </summary>
	private object m_lockData = new object();

	//-------------------------------------------------------------
	// Private Class

	private class UserImpl : SimpleStreamSerializable
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UserImpl() : base(21833, 1, 1)
		{
		}
		
		/// <summary>
		/// Writes type code, user ID and password in that order; OnDeSerialize below reads a
		/// different, server-side layout.
		/// </summary>
		protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
		{
			try
			{
				// NOTE : サーバへ送信するもののみシリアライズする
				encoder.Encode1(m_typeCode);
				encoder.EncodeString(m_userID);
				encoder.EncodeString(m_pwd);

				encoder.CheckFunction();
			}
			catch(System.Exception)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Reads the fixed fields first. Then it reads a one-byte stadium count followed by that
		/// many two-byte codes, and a one-byte slot count followed by that many CharacterSlot
		/// records, each decoded straight from the same stream. Both counts are single bytes, so
		/// each list holds at most 255 entries.
		/// </summary>
		protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
		{
			try
			{
				m_userSN = decoder.Decode4();
				m_nickname = decoder.DecodeString();
				m_countryCode = decoder.Decode2();
				m_isFree = decoder.Decode1() > 0 ? true : false;
				m_gameMoney = decoder.Decode4();
				m_title = decoder.Decode1();
				m_duelPoint = decoder.Decode4();
				m_stateCodeSnapshot = decoder.Decode1();
				m_effectHealth = (sbyte)(decoder.Decode1());
				m_effectPower = (sbyte)(decoder.Decode1());
				m_effectContact = (sbyte)(decoder.Decode1());
				m_effectPowerUp = (sbyte)(decoder.Decode1());
				m_effectContactUp = (sbyte)(decoder.Decode1());
				m_effectPredict = (sbyte)(decoder.Decode1());
				m_honorNum = decoder.Decode4();
				m_enteredChannel = decoder.Decode1();
				m_actionCode = decoder.Decode1();

				byte stadiumCounts = decoder.Decode1();

				// Appends without clearing, so decoding twice into the same object doubles the
				// list.
				for(byte i = 0; i < stadiumCounts; i++)
				{
					m_stadiums.Add(decoder.Decode2());
				}

				// The same variable now holds the number of character slots.
				stadiumCounts = decoder.Decode1();

				for(byte i = 0; i < stadiumCounts; i++)
				{
					CharacterSlot cs = new CharacterSlot();
					cs.DeSerialize(stream);
					// Add throws on a repeated slot ID, and the catch turns that into a false
					// return.
					m_characterSlots.Add(cs.SlotID, cs);
				}
			}
			catch(System.Exception)
			{
				return false;
			}
			
			return decoder.IsValid();
		}

		public uint m_userSN;

		public byte m_typeCode;
		public string m_userID;
		public string m_pwd;
		public string m_nickname;
		public ushort m_countryCode;

		public uint m_gameMoney;
		public byte m_title;
		public uint m_duelPoint;

		public byte m_stateCodeSnapshot;

		public sbyte m_effectHealth;
		public sbyte m_effectPower;
		public sbyte m_effectContact;
		public sbyte m_effectPowerUp;
		public sbyte m_effectContactUp;
		public sbyte m_effectPredict;
		public uint m_honorNum;

		public byte m_enteredChannel;
		public byte m_actionCode;

		/// <summary>
		/// Stays true until a decode overwrites it.
		/// </summary>
		public bool m_isFree = true;
		public string m_email = String.Empty;

		public List<ushort> m_stadiums = new List<ushort>();
		public SortedDictionary<byte,CharacterSlot> m_characterSlots = new SortedDictionary<byte,CharacterSlot>();
	}
}
}
