// Stand-in game server's accounts: what its replies need of a user, and the User/Character layouts the client reads.
using System;
using System.Collections.Generic;
using System.Linq;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;

namespace Servers
{
	class Chr
	{
		public uint sn, exp, expMax;
		public byte ct, level = 1, health, power, contact, sp, leftOrRight;
		public ulong lastPlayed;
		public Dictionary<ushort, uint> inventory = new Dictionary<ushort, uint>();
		// ITEM_SLOT_ID (helmet 1 ... stadium 6, magic balls 7 and 8) -> item code.
		public SortedDictionary<byte, ushort> itemSlots = new SortedDictionary<byte, ushort>();
	}

	class Account
	{
		public uint sn, money, dp;
		public byte typeCode;
		public string userID, pwd, nickname, option = "";
		public ushort countryCode;
		public List<Tuple<byte, string, string>> links = new List<Tuple<byte, string, string>>();
		public List<ushort> stadiums = new List<ushort>();
		public SortedDictionary<byte, Chr> slots = new SortedDictionary<byte, Chr>();
		// win, lose, hr total sum/max, noticed sum/max, cycling sum/max, crash sum/max, combo max, foul sum, best distance, best arcade, best match-up.
		public uint[] record = new uint[15];
		public byte arcadeCT;
		public ushort arcadeStadium;
		public SortedDictionary<byte, byte> story = new SortedDictionary<byte, byte>();
		public Dictionary<uint, uint[]> rivals = new Dictionary<uint, uint[]>();
		public List<string> friendIDs = new List<string>();

		// Online state of this login.
		public BasicSocket socket;
		public ushort transNum;
		public byte channel = 0xFF;
		public Account opponent, invitedBy;
		public bool quickMatch, selectsStadium, ready;
		public bool penalty;		// in a room whose match is not over yet (the game's isGamePenalty)
		public int hp;

		public const byte STADIUM_SLOT = 6;	// ITEM_SLOT_ID of the stadium
		public const uint WIN = 0, LOSE = 1, HR_TOTAL = 2, HR_NOTICED = 4, HR_CYCLING = 6, HR_CRASH = 8, HR_COMBO = 10, FOUL = 11, BEST_DIST = 12, BEST_ARCADE = 13, BEST_MATCHUP = 14;

		static readonly int[] USER = Obj.Head(new User().Serialize), SLOT = Obj.Head(new CharacterSlot().Serialize),
			CHARACTER = Obj.Head(new Character(0).Serialize), INVENTORY = Obj.Head(new Inventory().Serialize), ITEM_SLOT = Obj.Head(new ItemSlot().Serialize),
			FRIEND = Obj.Head(new FriendInfo().Serialize), FRIENDS = Obj.Head(new FriendGroup().Serialize), REQUESTS = Obj.Head(new FriendRequest().Serialize),
			STORY = Obj.Head(new UserStoryRecord().Serialize), RESULT = Obj.Head(new GameResultData().Serialize);

		public byte StateCode
		{
			get { return (byte)(socket == null ? USER_STATE_CODE.DISCONNECT : opponent != null ? USER_STATE_CODE.MATCHUP_ROOM : channel != 0xFF ? USER_STATE_CODE.MATCHUP_WAIT : USER_STATE_CODE.LOGIN); }
		}

		// The slot played last (the client picks the same one from the dates), 0 when there is no character.
		public byte LastSlot
		{
			get
			{
				byte slot = 0;
				ulong latest = 0;
				foreach (KeyValuePair<byte, Chr> kv in slots)
				{
					if (kv.Value != null && latest < kv.Value.lastPlayed)
					{
						latest = kv.Value.lastPlayed;
						slot = kv.Key;
					}
				}
				return slot;
			}
		}

		public Chr Playing { get { return slots.TryGetValue(LastSlot, out Chr c) ? c : null; } }

		public static ulong Now()
		{
			return Date(DateTime.Now);
		}

		// A date as the client's Converter.GetDateTime reads it.
		public static ulong Date(DateTime t)
		{
			return ((ulong)(ushort)t.Year << 48) | ((ulong)(byte)t.Month << 40) | ((ulong)(byte)t.Day << 32) | ((ulong)(ushort)t.Hour << 16) | ((ulong)(byte)t.Minute << 8) | (byte)t.Second;
		}

		public Obj UserObj(Data data)
		{
			return new Obj(USER, (e, s) =>
			{
				e.Encode4(sn);
				e.EncodeString(nickname);
				e.Encode2(countryCode);
				e.Encode1(0);			// is free
				e.Encode4(money);
				e.Encode1(0);			// title
				e.Encode4(dp);
				e.Encode1(StateCode);
				for (int i = 0; i < 6; i++)
					e.Encode1(0);		// user effects
				e.Encode4(0);			// honors
				e.Encode1(channel);
				e.Encode1(0);			// action
				e.Encode1((byte)stadiums.Count);
				foreach (ushort code in stadiums)
					e.Encode2(code);
				e.Encode1((byte)slots.Count);
				foreach (KeyValuePair<byte, Chr> kv in slots)
					SlotObj(kv.Key, kv.Value, data).Serialize(s);
			});
		}

		public static Obj SlotObj(byte slot, Chr c, Data data)
		{
			return new Obj(SLOT, (e, s) =>
			{
				e.Encode1(slot);
				e.Encode1(c == null ? (byte)0 : (byte)1);
				if (c != null)
					CharacterObj(c, data).Serialize(s);
			});
		}

		// The User a Login request carries (User.Serialize): type code, ID, password.
		public static void ReadLogin(byte[] buffer, out byte typeCode, out string userID, out string pwd)
		{
			byte t = 0;
			string id = null, p = null;
			SimpleStream stream = new SimpleStream();
			stream.SetBuffer(buffer, true);
			new Obj(USER, null, d => { t = d.Decode1(); id = d.DecodeString(); p = d.DecodeString(); }).DeSerialize(stream);
			typeCode = t;
			userID = id;
			pwd = p;
		}

		public static Obj CharacterObj(Chr c, Data data)
		{
			return new Obj(CHARACTER, (e, s) =>
			{
				e.Encode4(c.sn);
				foreach (byte b in new byte[] { c.ct, c.level })
					e.Encode1(b);
				e.Encode4(c.exp);
				e.Encode4(c.expMax);
				foreach (byte b in new byte[] { c.health, c.power, c.contact, c.sp, c.leftOrRight })
					e.Encode1(b);
				e.Encode8(c.lastPlayed);
				foreach (byte b in ItemEffects(c, data).Concat(StadiumEffects(c, data)))
					e.Encode1(b);
				e.Encode1((byte)c.inventory.Count);
				foreach (KeyValuePair<ushort, uint> kv in c.inventory)
					InventoryObj(kv.Key, kv.Value).Serialize(s);
				e.Encode1((byte)c.itemSlots.Count);
				foreach (KeyValuePair<byte, ushort> kv in c.itemSlots)
					new Obj(ITEM_SLOT, (e2, s2) => { e2.Encode1(kv.Key); e2.Encode2(kv.Value); }).Serialize(s);
			});
		}

		// One inventory entry without time limit.
		public static Obj InventoryObj(ushort itemCode, uint quantity)
		{
			return new Obj(INVENTORY, (e, s) =>
			{
				e.Encode2(itemCode);
				e.Encode2(1);
				e.Encode4(0);		// purchase order
				e.Encode4(quantity);
				e.Encode4(0);		// time amount
			});
		}

		// Sum of the equipped costumes and balls (every slot but the stadium).
		public static byte[] ItemEffects(Chr c, Data data)
		{
			byte[] sum = new byte[6];
			foreach (KeyValuePair<byte, ushort> kv in c.itemSlots)
			{
				if (kv.Key == STADIUM_SLOT)
					continue;
				byte[] eff = data.Effects(kv.Value, c.ct);
				for (int i = 0; i < 6; i++)
					sum[i] += eff[i];
			}
			return sum;
		}

		public static byte[] StadiumEffects(Chr c, Data data)
		{
			c.itemSlots.TryGetValue(STADIUM_SLOT, out ushort code);
			return data.Effects(code, c.ct);
		}

		// Friend state, read by the VS room's chat (gui_vs_chat.RivalState, one more): 1 a rival (typed chat), 0 the room's
		// opponent who is not one yet (the rival button and the macro lines).
		public Obj FriendObj(Account rival, Data data)
		{
			uint[] score = rivals.TryGetValue(rival.sn, out uint[] r) ? r : new uint[2];
			return new Obj(FRIEND, (e, s) =>
			{
				rival.UserObj(data).Serialize(s);
				e.Encode4(score[0]);
				e.Encode4(score[1]);
				e.Encode1(rivals.ContainsKey(rival.sn) ? (byte)1 : (byte)0);
			});
		}

		public byte[] FriendBytes(Func<uint, Account> find, Data data)
		{
			List<Account> friends = rivals.Keys.Select(find).ToList();
			if (opponent != null && !rivals.ContainsKey(opponent.sn))
				friends.Add(opponent);
			return Obj.Bytes(new Obj(FRIENDS, (e, s) =>
			{
				e.Encode2((ushort)friends.Count);
				foreach (Account f in friends)
					FriendObj(f, data).Serialize(s);
			}), new Obj(REQUESTS, (e, s) =>
			{
				e.Encode2((ushort)friendIDs.Count);
				foreach (string id in friendIDs)
					e.EncodeString(id);
			}));
		}

		public byte[] StoryBytes()
		{
			return Obj.Bytes(new Obj(STORY, (e, s) =>
			{
				e.Encode1((byte)story.Count);
				foreach (KeyValuePair<byte, byte> kv in story)
				{
					e.Encode1(kv.Key);
					e.Encode1(kv.Value);
				}
			}));
		}

		public byte[] RecordBytes()
		{
			uint[] r = record;
			return Obj.Bytes(new UserRecord(r[0], r[1], r[2], (ushort)r[3], r[4], (ushort)r[5], r[6], (ushort)r[7], r[8], (ushort)r[9], (ushort)r[10],
				r[11], (ushort)r[12], r[13], r[14], 0));
		}

		// The result of a match as the client's GameResultData reads it: win flag, then my and your DP, exp and money deltas.
		public static byte[] ResultBytes(bool win, sbyte myDP, ushort myExp, ushort myGM, sbyte yourDP, ushort yourExp, ushort yourGM)
		{
			return Obj.Bytes(new Obj(RESULT, (e, s) =>
			{
				e.Encode1(win ? (byte)1 : (byte)0);
				e.Encode1((byte)myDP);
				e.Encode2(myExp);
				e.Encode2(myGM);
				e.Encode1((byte)yourDP);
				e.Encode2(yourExp);
				e.Encode2(yourGM);
				e.Encode1(0);		// flags
			}));
		}

		// Adds exp and levels up by the exp table.
		public static void AddExp(Chr c, uint delta, Data data)
		{
			c.exp += delta;
			while (c.exp >= c.expMax && c.level < data.levels.Length)
			{
				c.level++;
				LevelRow row = data.Level(c.level);
				c.sp += row.sp;
				c.expMax = row.expMax;
			}
		}

		public static void Remove(Chr c, ushort itemCode, uint quantity)
		{
			if (!c.inventory.TryGetValue(itemCode, out uint have))
				return;
			if (have > quantity)
				c.inventory[itemCode] = have - quantity;
			else
				c.inventory.Remove(itemCode);
		}
	}
}
