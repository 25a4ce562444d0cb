// Stand-in game server: answers the requests of the client's DraririaProxyServer (DraririaSocket) from accounts kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;

namespace Servers
{
	class GameServer
	{
		// Result codes the client's error texts know (game_info.GetErrText).
		const uint ERR_INVALID = 130150005, ERR_ID_USED = 130110004, ERR_NO_USER = 130110005, ERR_PASSWORD = 130110006,
			ERR_NICKNAME = 130110020, ERR_SLOTS = 130121011, ERR_INVITE = 130121015, ERR_MONEY = 130121020;
		const int PIECE = 32000;		// table pieces stay under the 32 KB receive buffer
		const int MAX_SLOTS = 9;
		const byte NEW_SLOTS = 3;
		// Replies that carry no number (everything else starts with the login's next number).
		static readonly int[] UNNUMBERED = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x20, 0x22, 0x3E, 0x4F, 0x50, 0x51, 0x52, 0x60, 0x69 };
		// Tokens a story chapter pays per chapter number, by episode and result (white, silver, gold, diamond).
		static readonly int[,] STORY_RATES = { { 5, 10, 20, 40 }, { 10, 15, 25, 50 }, { 15, 20, 30, 60 } };

		class Conn
		{
			public BasicSocket socket;
			public Account account;
		}

		public readonly object gate = new object();
		public readonly List<Account> accounts = new List<Account>();
		public readonly Data data;
		readonly TcpListener m_listener;
		readonly uint m_rankingIp;
		readonly ushort m_rankingPort;
		uint m_nextSN = 1;

		public GameServer(Data data, int port, int rankingPort)
		{
			this.data = data;
			// The client reads the address as IPAddress(uint): the octets in network order.
			m_rankingIp = BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0);
			m_rankingPort = (ushort)rankingPort;
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

		public void Stop()
		{
			m_listener.Stop();
		}

		public Account Find(uint sn)
		{
			return accounts.FirstOrDefault(a => a.sn == sn);
		}

		Account Find(byte typeCode, string userID)
		{
			return accounts.FirstOrDefault(a => (a.typeCode == typeCode && a.userID == userID) || a.links.Any(l => l.Item1 == typeCode && l.Item2 == userID));
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			client.NoDelay = true;
			Conn c = new Conn { socket = new BasicSocket(client) };
			try
			{
				bool open = true;
				while (open && Frame.Read(c.socket, out int code, out ISmartStream i))
				{
					lock (gate)
						open = Handle(c, code, i);
				}
			}
			catch (Exception)
			{
				// the connection broke
			}
			lock (gate)
			{
				Account a = c.account;
				if (a != null && a.socket == c.socket)
				{
					ExitRoom(a);
					a.socket = null;
					a.channel = 0xFF;
					a.quickMatch = false;
					a.invitedBy = null;
				}
			}
			c.socket.Close();
		}

		void Reply(Conn c, int code, Action<OSmartStream> body)
		{
			Frame.Send(c.socket, (uint)code, body);
		}

		// A numbered packet to an online account: replies and notifications share one counter per login.
		void Push(Account a, int code, Action<OSmartStream> body)
		{
			if (a.socket != null)
				Frame.Send(a.socket, (uint)code, o => { o.Encode2(++a.transNum); body(o); });
		}

		void SendPieces(Conn c, int code, byte[] bytes, bool numbered)
		{
			int at = 0;
			do
			{
				byte[] piece = bytes.Skip(at).Take(PIECE).ToArray();
				at += piece.Length;
				byte last = at >= bytes.Length ? (byte)1 : (byte)0;
				Action<OSmartStream> body = o => { o.Encode4(0); o.EncodeBuffer(piece); o.Encode1(last); };
				if (numbered)
					Push(c.account, code, body);
				else
					Reply(c, code, body);
			} while (at < bytes.Length);
		}

		byte[] UserBytes(IEnumerable<Account> users)
		{
			return Obj.Bytes(users.Select(u => u.UserObj(data)).ToArray());
		}

		// Returns false when the connection is to be closed.
		bool Handle(Conn c, int code, ISmartStream i)
		{
			Account a = c.account;
			if (Array.IndexOf(UNNUMBERED, code) < 0)
			{
				if (a == null)
					return true;		// numbered requests come after the login
				i.Decode2();		// the client's own request number
			}
			Account opp = a == null ? null : a.opponent;

			switch (code)
			{
				case 0x01:	// HELLO
					Reply(c, code, o => o.Encode4(0));
					break;
				case 0x02:	// CLOSE_CONNECTION
				case 0x07:	// LOGOUT
					return false;
				case 0x04:	// CHECK_USER_ID
					{
						byte typeCode = i.Decode1();
						bool taken = Find(typeCode, i.DecodeAnsiToString()) != null;
						Reply(c, code, o => { o.Encode4(0); o.Encode1(taken ? (byte)1 : (byte)0); });
					}
					break;
				case 0x3E:	// CHECK_NICKNAME
					{
						string nickname = i.DecodeUnicodeToString();
						bool taken = accounts.Any(x => x.nickname == nickname);
						Reply(c, code, o => { o.Encode4(0); o.Encode1(taken ? (byte)1 : (byte)0); });
					}
					break;
				case 0x05:	// REGISTER_USER
					{
						Account n = new Account { typeCode = i.Decode1(), userID = i.DecodeAnsiToString(), pwd = i.DecodeAnsiToString(),
							nickname = i.DecodeUnicodeToString(), countryCode = i.Decode2(), money = data.startMoney, dp = 1000 };
						uint err = Find(n.typeCode, n.userID) != null ? ERR_ID_USED : accounts.Any(x => x.nickname == n.nickname) ? ERR_NICKNAME : 0;
						if (err == 0)
						{
							n.sn = m_nextSN++;
							n.stadiums.Add(data.startStadium);
							for (byte s = 1; s <= NEW_SLOTS; s++)
								n.slots[s] = null;
							accounts.Add(n);
						}
						Reply(c, code, o => o.Encode4(err));
					}
					break;
				case 0x06:	// LOGIN
					Login(c, i);
					break;
				case 0x69:	// CONVERT_USER
					{
						byte typeCode = i.Decode1();
						string userID = i.DecodeAnsiToString(), pwd = i.DecodeAnsiToString();
						ushort country = i.Decode2();
						uint err = a == null ? ERR_INVALID : Find(typeCode, userID) != null ? ERR_ID_USED : 0;
						if (err == 0)
						{
							a.typeCode = typeCode;
							a.userID = userID;
							a.pwd = pwd;
							a.countryCode = country;
						}
						Reply(c, code, o => o.Encode4(err));
					}
					break;
				case 0x0B:	// ENLINK_USER
					{
						byte enlink = i.Decode1(), typeCode = i.Decode1();
						string userID = i.DecodeAnsiToString(), pwd = i.DecodeAnsiToString();
						uint err = 0;
						if (enlink == 0)
							a.links.Clear();
						else if (Find(typeCode, userID) != null)
							err = ERR_ID_USED;
						else
							a.links.Add(Tuple.Create(typeCode, userID, pwd));
						Push(a, code, o => { o.Encode4(err); o.Encode1(enlink); o.Encode1(typeCode); o.EncodeStringToAnsi(userID); o.EncodeStringToAnsi(pwd); });
					}
					break;

				case 0x20:	// GET_ITEM_LIST, answered as GET_ITEM_LIST_REPLY
					SendPieces(c, 0x21, data.shopBytes, false);
					break;
				case 0x22:	// GET_ITEM_LIST_HASH
					Reply(c, code, o => { o.Encode4(0); o.Encode4(data.itemHash); });
					break;
				case 0x4F:	// GET_CHANNEL_INFO_HASH
					Reply(c, code, o => { o.Encode4(0); o.Encode4(data.channelHash); });
					break;
				case 0x50:	// GET_CHANNEL_INFO
					SendPieces(c, code, data.channelBytes, false);
					break;
				case 0x51:	// GET_EXP_LV_INFO_HASH
					Reply(c, code, o => { o.Encode4(0); o.Encode4(data.expHash); });
					break;
				case 0x52:	// GET_EXP_LV_INFO
					SendPieces(c, code, data.expBytes, false);
					break;

				case 0x08:	// GET_FRIEND_LIST, answered as GET_FRIEND_LIST_REPLY
					SendPieces(c, 0x09, a.FriendBytes(Find, data), true);
					break;
				case 0x0A:	// ADD_FRIENDS
					{
						byte count = i.Decode1();
						for (byte k = 0; k < count; k++)
						{
							string id = i.DecodeAnsiToString();
							if (!a.friendIDs.Contains(id))
								a.friendIDs.Add(id);
						}
						Push(a, code, o => o.Encode4(0));
					}
					break;
				case 0x55:	// ADD_RIVAL
					{
						Account r;
						if (i.Decode1() > 0)
							r = Find(i.Decode4());
						else
						{
							string nickname = i.DecodeUnicodeToString();
							r = accounts.FirstOrDefault(x => x.nickname == nickname);
						}
						uint err = r == null || r == a ? ERR_NO_USER : a.rivals.ContainsKey(r.sn) ? ERR_INVALID : 0;
						if (err == 0)
							a.rivals[r.sn] = new uint[2];
						Push(a, code, o => { o.Encode4(err); if (err == 0) o.EncodeBuffer(Obj.Bytes(a.FriendObj(r, data))); });
					}
					break;
				case 0x56:	// DELETE_RIVAL
					{
						uint sn = i.Decode4();
						a.rivals.Remove(sn);
						Push(a, code, o => { o.Encode4(0); o.Encode4(sn); });
					}
					break;

				case 0x0C:	// ADD_CHARACTER_SLOT
					{
						byte slot = (byte)(a.slots.Keys.Max() + 1);
						// paid as the slot's goods (code 11 in shop_controller); the client then asks for its money (ObtainUserPoint 0)
						uint price = data.Goods(11).price;
						uint err = a.slots.Count >= MAX_SLOTS ? ERR_SLOTS : a.money < price ? ERR_MONEY : 0;
						if (err == 0)
						{
							a.slots[slot] = null;
							a.money -= price;
						}
						Push(a, code, o =>
						{
							o.Encode4(err);
							o.Encode1(err == 0 ? (byte)1 : (byte)0);
							if (err == 0)
								o.EncodeBuffer(Obj.Bytes(Account.SlotObj(slot, null, data)));
						});
					}
					break;
				case 0x0D:	// CREATE_CHARACTER
					{
						byte slot = i.Decode1();
						SimpleStream ss = new SimpleStream();
						ss.SetBuffer(i.DecodeBuffer(), true);
						Character asked = new Character(slot);
						asked.DeSerialize(ss);
						Template t = data.Template(asked.CTCode);
						// A character is bought as the goods of its type code (game_info.CTCode2GoodsCode).
						ShopGoods g = data.Goods(asked.CTCode);
						uint price = g == null ? 0 : g.price;
						uint err = t == null || !a.slots.ContainsKey(slot) || a.slots[slot] != null ? ERR_INVALID : a.money < price ? ERR_MONEY : 0;
						Chr made = new Chr();
						if (err == 0)
						{
							a.money -= price;
							made = NewCharacter(t);
							a.slots[slot] = made;
						}
						Push(a, code, o => { o.Encode4(err); o.Encode1(slot); o.EncodeBuffer(Obj.Bytes(Account.CharacterObj(made, data))); o.Encode4(a.money); });
					}
					break;
				case 0x0E:	// DELETE_CHARACTER
					{
						byte slot = i.Decode1();
						uint err = a.slots.ContainsKey(slot) && a.slots[slot] != null ? 0 : ERR_INVALID;
						if (err == 0)
							a.slots[slot] = null;
						Push(a, code, o => { o.Encode4(err); o.Encode1(slot); });
					}
					break;
				case 0x1D:	// CHANGE_SKILL_VALUE
					{
						byte slot = i.Decode1(), dh = i.Decode1(), dp = i.Decode1(), dc = i.Decode1();
						Chr ch = CharacterIn(a, slot);
						Template t = ch == null ? null : data.Template(ch.ct);
						uint err = t == null || dh * t.spHealth + dp * t.spPower + dc * t.spContact > ch.sp ? ERR_INVALID : 0;
						if (err == 0)
						{
							ch.sp -= (byte)(dh * t.spHealth + dp * t.spPower + dc * t.spContact);
							ch.health += dh;
							ch.power += dp;
							ch.contact += dc;
						}
						Push(a, code, o => { o.Encode4(err); o.Encode1(slot); o.Encode1(dh); o.Encode1(dp); o.Encode1(dc); o.Encode1(ch == null ? (byte)0 : ch.sp); });
					}
					break;
				case 0x1F:	// OBTAIN_CHARACTER_POINT
					{
						byte slot = i.Decode1();
						uint delta = i.Decode4();
						Chr ch = CharacterIn(a, slot) ?? new Chr();
						Account.AddExp(ch, delta, data);
						Push(a, code, o => { o.Encode4(0); o.Encode1(slot); o.Encode4(delta); o.Encode1(ch.level); o.Encode4(ch.expMax); o.Encode1(ch.sp); o.Encode1(0); });
					}
					break;
				case 0x28:	// OBTAIN_USER_POINT
					a.money += i.Decode4();
					Push(a, code, o => { o.Encode4(0); o.Encode4(a.money); });
					break;

				case 0x23:	// BUY_GOODS
					{
						byte slot = i.Decode1();
						ushort goods = i.Decode2();
						Chr ch = CharacterIn(a, slot);
						ShopGoods g = data.Goods(goods);
						uint err = Buy(a, g, ch == null);
						if (err == 0)
							AddItem(ch, g);
						ch = ch ?? new Chr();
						Push(a, code, o =>
						{
							o.Encode4(err); o.Encode1(slot); o.Encode2(goods); o.Encode4(a.money);
							foreach (byte b in new byte[] { ch.health, ch.power, ch.contact, ch.sp, ch.leftOrRight })
								o.Encode1(b);
							o.Encode1(err == 0 ? (byte)1 : (byte)0);
							if (err == 0)
								o.EncodeBuffer(Obj.Bytes(Account.InventoryObj(g.item, g.qty)));
						});
					}
					break;
				case 0x27:	// BUY_USER_GOODS (stadiums)
					{
						ushort goods = i.Decode2();
						ShopGoods g = data.Goods(goods);
						ShopItem it = g == null ? null : data.Item(g.item);
						uint err = Buy(a, g, it == null || it.type != (byte)ITEM_TYPE.CHRT_STADIUM);
						if (err == 0 && !a.stadiums.Contains(g.item))
							a.stadiums.Add(g.item);
						Push(a, code, o =>
						{
							o.Encode4(err); o.Encode2(goods); o.Encode4(a.money);
							o.Encode1(err == 0 ? (byte)1 : (byte)0);
							if (err == 0)
								o.Encode2(g.item);
						});
					}
					break;
				case 0x57:	// BUY_SLOT_ITEM (bought and equipped; the item it replaces leaves the inventory)
					{
						byte slot = i.Decode1();
						ushort goods = i.Decode2();
						byte itemSlot = i.Decode1();
						Chr ch = CharacterIn(a, slot);
						ShopGoods g = data.Goods(goods);
						uint err = Buy(a, g, ch == null);
						ushort used = 0;
						if (err == 0)
						{
							ch.itemSlots.TryGetValue(itemSlot, out used);
							if (used == g.item)
								used = 0;
							ch.inventory.Remove(used);
							AddItem(ch, g);
							ch.itemSlots[itemSlot] = g.item;
						}
						Push(a, code, o =>
						{
							o.Encode4(err); o.Encode1(slot); o.Encode2(goods); o.Encode1(itemSlot); o.Encode4(a.money); o.Encode2(used);
							o.Encode1(err == 0 ? (byte)1 : (byte)0);
							if (err == 0)
								o.EncodeBuffer(Obj.Bytes(Account.InventoryObj(g.item, g.qty)));
						});
					}
					break;
				case 0x25:	// EQUIP_ITEM
					{
						byte slot = i.Decode1(), itemSlot = i.Decode1();
						ushort item = i.Decode2();
						Chr ch = CharacterIn(a, slot);
						uint err = ch == null ? ERR_INVALID : 0;
						if (err == 0)
							ch.itemSlots[itemSlot] = item;
						ch = ch ?? new Chr();
						Push(a, code, o =>
						{
							o.Encode4(err); o.Encode1(slot); o.Encode1(itemSlot); o.Encode2(item);
							foreach (byte b in Account.ItemEffects(ch, data).Concat(Account.StadiumEffects(ch, data)))
								o.Encode1(b);
						});
					}
					break;
				case 0x24:	// USE_ITEM
					{
						byte slot = i.Decode1();
						ushort item = i.Decode2();
						uint quantity = i.Decode4();
						Chr ch = CharacterIn(a, slot);
						if (ch != null)
							Account.Remove(ch, item, quantity);
						Push(a, code, o => { o.Encode4(ch == null ? ERR_INVALID : 0); o.Encode1(slot); o.Encode2(item); o.Encode4(quantity); });
					}
					break;

				case 0x26:	// SET_USER_RECORD (arcade result)
					SetRecord(a, i);
					break;
				case 0x2A:	// SET_USER_STORY_RECORD
					{
						byte progress = i.Decode1(), result = i.Decode1(), next = i.Decode1();
						if (!a.story.TryGetValue(progress, out byte old) || old < result)
						{
							a.story[progress] = result;
							// the chapter's clear bonus, paid when its result gets better (story_ep_0N.RewardChapterClear)
							if (result > 0)
								a.money += (uint)((progress & 0x0F) * STORY_RATES[(progress >> 4) - 1, result - 1]);
						}
						if (!a.story.ContainsKey(next))
							a.story[next] = 0;
						Push(a, code, o =>
						{
							o.Encode4(0); o.Encode1(progress); o.Encode1(result); o.Encode1(next); o.Encode4(a.money);
							o.Encode1(0);	// added slot
							o.Encode1(0);	// stadiums won
							o.Encode1(0);	// skill points given
						});
					}
					break;
				case 0x4A:	// GET_USER_RECORD
					Push(a, code, o => { o.Encode4(0); o.EncodeBuffer(a.RecordBytes()); });
					break;
				case 0x5B:	// GET_USER_STORY_RECORD
					Push(a, code, o => { o.Encode4(0); o.EncodeBuffer(a.StoryBytes()); });
					break;
				case 0x6F:	// SET_OPTION_DATA
					a.option = i.DecodeUnicodeToString();
					Push(a, code, o => o.Encode4(0));
					break;
				case 0x70:	// GET_OPTION_DATA
					Push(a, code, o => { o.Encode4(0); o.EncodeStringToUnicode(a.option); });
					break;
				case 0x4E:	// GET_PURCHASE_ORDER_LIST: none
					Push(a, code, o => { o.Encode4(0); o.Encode1(0); });
					break;
				case 0x5A:	// READ_NOTICE
				case 0x5E:	// DO_ACTION
				case 0x71:	// GET_EVENT_CHANNEL
					Push(a, code, o => o.Encode4(0));
					break;

				case 0x4B:	// GET_AVAILABLE_CHANNEL
					Push(a, code, o =>
					{
						o.Encode4(0);
						o.Encode1((byte)data.channels.Length);
						foreach (ChannelRow ch in data.channels)
							o.Encode1(ch.type);
					});
					break;
				case 0x0F:	// ENTER_CHANNEL
					{
						byte type = i.Decode1();
						a.channel = type;
						Push(a, code, o => { o.Encode4(0); o.Encode1(type); });
					}
					break;
				case 0x16:	// EXIT_CHANNEL
					a.channel = 0xFF;
					a.quickMatch = false;
					Push(a, code, o => o.Encode4(0));
					break;
				case 0x1E:	// GET_MATCHUP_USER_LIST
					{
						byte kind = i.Decode1(), count = i.Decode1();
						// The rival list gives every rival in its state (off, logged in, in a channel, in a room): the lobby shows it and asks
						// for a match only in a channel.
						List<Account> users = ((MATCHUP_USER_LIST_TYPE)kind == MATCHUP_USER_LIST_TYPE.RIVAL ? a.rivals.Keys.Select(sn => Find(sn))
							: accounts.Where(x => x != a && x.socket != null && x.channel == a.channel && x.opponent == null)).Take(count).ToList();
						Push(a, code, o => { o.Encode4(0); o.Encode1(kind); o.Encode1(count); o.Encode1((byte)users.Count); o.EncodeBuffer(UserBytes(users)); });
					}
					break;
				case 0x2D:	// REQUEST_MATCHUP
					{
						Account t = Find(i.Decode4());
						uint err = t == null || t == a || t.socket == null || t.opponent != null || t.channel != a.channel ? ERR_INVITE : 0;
						Push(a, code, o => { o.Encode4(err); o.Encode1(1); });
						if (err == 0)
						{
							t.invitedBy = a;
							Push(t, 0x2E, o => { o.Encode4(0); o.Encode4(0); o.EncodeBuffer(UserBytes(new[] { a })); });
						}
					}
					break;
				case 0x2F:	// RESPONSE_MATCHUP
					{
						byte ok = i.Decode1();
						Account r = a.invitedBy;
						a.invitedBy = null;
						uint err = r == null || r.socket == null || r.opponent != null ? ERR_INVITE : 0;
						Push(a, code, o => { o.Encode4(err); o.Encode1(ok); o.Encode1(0); });
						if (err == 0)
						{
							if (ok > 0)
								Pair(r, a);
							// REQUEST_MATCHUP_CODE: 1 rejected, 2 accepted (then the responder's User follows).
							Push(r, 0x30, o => { o.Encode1(ok > 0 ? (byte)2 : (byte)1); o.Encode4(0); o.Encode4(0); if (ok > 0) o.EncodeBuffer(UserBytes(new[] { a })); });
						}
					}
					break;
				case 0x10:	// JOIN_MATCHUP_ROOM (quick match): the first to wait picks the stadium
					{
						Account w = accounts.FirstOrDefault(x => x != a && x.quickMatch && x.socket != null && x.channel == a.channel && x.opponent == null);
						a.quickMatch = w == null;
						Push(a, code, o => { o.Encode4(0); o.Encode1(w == null ? (byte)1 : (byte)0); });
						if (w != null)
						{
							Pair(w, a);
							Push(w, 0x13, o => { o.Encode4(0); o.Encode4(0); o.EncodeBuffer(UserBytes(new[] { a })); });
							Push(a, 0x13, o => { o.Encode4(0); o.Encode4(0); o.EncodeBuffer(UserBytes(new[] { w })); });
						}
					}
					break;
				case 0x31:	// CANCEL_JOINING_ROOM
					a.quickMatch = false;
					Push(a, code, o => o.Encode4(0));
					break;
				case 0x14:	// EXIT_MATCHUP_ROOM
					ExitRoom(a);
					Push(a, code, o => { o.Encode4(0); o.Encode4(a.dp); });
					break;
				case 0x32:	// SELECT_CHARACTER
					{
						byte slot = i.Decode1();
						Chr ch = CharacterIn(a, slot);
						if (ch != null)
							ch.lastPlayed = Account.Now();
						Push(a, code, o => { o.Encode4(ch == null ? ERR_INVALID : 0); o.Encode1(slot); o.Encode8(ch == null ? 0 : ch.lastPlayed); });
						if (ch != null && opp != null)
							Push(opp, 0x33, o => o.Encode1(slot));
					}
					break;
				case 0x34:	// SELECT_STADIUM, for the character played last
					{
						ushort item = i.Decode2();
						byte slot = a.LastSlot;
						Chr ch = a.Playing;
						uint err = ch == null ? ERR_INVALID : 0;
						if (ch != null)
							ch.itemSlots[Account.STADIUM_SLOT] = item;
						ch = ch ?? new Chr();
						Action<OSmartStream> fields = o =>
						{
							o.Encode1(slot); o.Encode1(Account.STADIUM_SLOT); o.Encode2(item);
							foreach (byte b in Account.StadiumEffects(ch, data))
								o.Encode1(b);
						};
						Push(a, code, o => { o.Encode4(err); fields(o); });
						if (err == 0 && opp != null)
							Push(opp, 0x35, fields);
					}
					break;
				case 0x17:	// SET_READY (toggles; both ready starts the match)
					{
						a.ready = !a.ready;
						a.hp = HitPoints(a);
						byte ready = a.ready ? (byte)1 : (byte)0;
						Push(a, code, o => { o.Encode4(0); o.Encode1(ready); });
						if (opp != null)
						{
							Push(opp, 0x18, o => { o.Encode1(ready); o.Encode4((uint)a.hp); });
							if (a.ready && opp.ready)
							{
								Started(a, opp);
								Started(opp, a);
							}
						}
					}
					break;
				case 0x11:	// SIGNAL_OTHERS
					{
						uint signal = i.Decode4();
						Push(a, code, o => { o.Encode4(0); o.Encode4(signal); });
						if (opp != null)
							Push(opp, 0x12, o => o.Encode4(signal));
					}
					break;
				case 0x36:	// PLAY_PITCHING
				case 0x38:	// PLAY_SWING
				case 0x3A:	// PLAY_NOTICED_HR
					{
						byte[] play = i.DecodeBuffer();
						Push(a, code, o => o.Encode4(0));
						if (opp != null)
							Push(opp, code + 1, o => o.EncodeBuffer(play));		// NOTIFY_USER_PLAYED_...
					}
					break;
				case 0x3C:	// PLAY_RESULT: the batter's score is the pitcher's damage
					{
						byte[] play = i.DecodeBuffer();
						SimpleStream ss = new SimpleStream();
						ss.SetBuffer(play, true);
						ResultData result = new ResultData();
						result.DeSerialize(ss);
						if (opp != null)
							opp.hp = Math.Max(0, opp.hp - (int)result.Score);
						Push(a, code, o => { o.Encode4(0); o.Encode4(opp == null ? 0 : (uint)opp.hp); });
						if (opp != null)
						{
							Push(opp, 0x3D, o => { o.Encode4((uint)opp.hp); o.EncodeBuffer(play); });
							if (opp.hp == 0 && opp.ready)
								Closed(a, opp);
						}
					}
					break;
				case 0x5C:	// CHAT: to the opponent in a room, else to the others in the channel
					{
						string message = i.DecodeUnicodeToString();
						Push(a, code, o => o.Encode4(0));
						IEnumerable<Account> to = opp != null ? new[] { opp } : accounts.Where(x => x != a && x.socket != null && a.channel != 0xFF && x.channel == a.channel && x.opponent == null);
						foreach (Account x in to.ToList())
							Push(x, 0x5D, o => o.EncodeStringToUnicode(message));
					}
					break;
			}
			return true;
		}

		void Login(Conn c, ISmartStream i)
		{
			byte again = i.Decode1();
			ushort recvTransNum = i.Decode2();
			Account.ReadLogin(i.DecodeBuffer(), out byte typeCode, out string userID, out string pwd);
			Account a = Find(typeCode, userID);
			uint err = 0;
			if (a == null)
				err = ERR_NO_USER;
			else if (pwd != (a.typeCode == typeCode && a.userID == userID ? a.pwd : a.links.First(l => l.Item1 == typeCode && l.Item2 == userID).Item3))
				err = ERR_PASSWORD;
			Action<OSmartStream> head = o => { o.Encode4(err); o.Encode1(again); o.Encode4(m_rankingIp); o.Encode2(m_rankingPort); };
			if (err != 0)
			{
				Reply(c, 0x06, head);
				return;
			}
			c.account = a;
			a.socket = c.socket;
			if (again > 0)
			{
				// Relogin after a lost connection: numbering goes on, and SYNC lets the client resend what is unanswered.
				a.transNum = Math.Max(a.transNum, recvTransNum);
				Reply(c, 0x06, head);
				Reply(c, 0x54, o => { });
				return;
			}
			ExitRoom(a);
			a.transNum = 0;
			a.channel = 0xFF;
			a.quickMatch = false;
			Reply(c, 0x06, o =>
			{
				head(o);
				o.Encode1((byte)data.notices.Length);
				foreach (string notice in data.notices)
					o.EncodeStringToUnicode(notice);
				o.Encode1(0);		// missions
				o.EncodeBuffer(Obj.Bytes(a.UserObj(data)));
				o.Encode4(a.record[Account.WIN]);
				o.Encode4(a.record[Account.LOSE]);
			});
		}

		void SetRecord(Account a, ISmartStream i)
		{
			byte slot = i.Decode1();
			for (int k = 0; k < 9; k++)
				i.Decode1();		// character, item and user abilities
			uint[] r = a.record;
			ushort n = 0;		// left holding the crash homeruns, read last
			foreach (uint at in new[] { Account.HR_TOTAL, Account.HR_NOTICED, Account.HR_CYCLING, Account.HR_CRASH })
			{
				n = i.Decode2();
				r[at] += n;
				r[at + 1] = Math.Max(r[at + 1], n);
			}
			r[Account.HR_COMBO] = Math.Max(r[Account.HR_COMBO], i.Decode2());
			r[Account.FOUL] += i.Decode2();
			r[Account.BEST_DIST] = Math.Max(r[Account.BEST_DIST], i.Decode2());
			uint score = i.Decode4();
			byte count = i.Decode1();
			ushort[] items = new ushort[count];
			byte[] quantities = new byte[count];
			for (byte k = 0; k < count; k++)
			{
				items[k] = i.Decode2();
				quantities[k] = i.Decode1();
			}
			ushort stadium = i.Decode2();
			Chr ch = CharacterIn(a, slot);
			if (ch == null)
			{
				Push(a, 0x26, o => o.Encode4(ERR_INVALID));
				return;
			}
			if (score > r[Account.BEST_ARCADE])
			{
				r[Account.BEST_ARCADE] = score;
				a.arcadeCT = ch.ct;
				a.arcadeStadium = stadium;
			}
			// the reward the client's result screen shows (gui_result.ShowResult), each doubled by an item 22 / 23 held
			uint exp = score / 10000, gold = score / 30000 + n * 6u;
			if (ch.inventory.ContainsKey(22))
				exp *= 2;
			if (ch.inventory.ContainsKey(23))
				gold *= 2;
			a.money += gold;
			for (byte k = 0; k < count; k++)
				Account.Remove(ch, items[k], quantities[k]);
			Account.AddExp(ch, exp, data);
			Push(a, 0x26, o =>
			{
				o.Encode4(0); o.Encode1(slot); o.Encode4(a.money); o.Encode4(exp); o.Encode1(ch.level); o.Encode4(ch.expMax); o.Encode1(ch.sp);
				o.Encode1(0);		// inventories
				o.Encode1(count);
				for (byte k = 0; k < count; k++)
				{
					o.Encode2(items[k]);
					o.Encode1(quantities[k]);
				}
			});
		}

		Chr CharacterIn(Account a, byte slot)
		{
			return a.slots.TryGetValue(slot, out Chr ch) ? ch : null;
		}

		Chr NewCharacter(Template t)
		{
			Chr c = new Chr { sn = m_nextSN++, ct = t.ct, health = t.health, power = t.power, contact = t.contact, leftOrRight = t.leftOrRight,
				expMax = data.Level(1).expMax, lastPlayed = Account.Now() };
			for (byte s = 1; s <= 8; s++)
				c.itemSlots[s] = 0;
			c.itemSlots[Account.STADIUM_SLOT] = data.startStadium;
			// a new character wears its type's basic costume (ITEM_SLOT_ID = item type - 2)
			foreach (ushort code in data.startCostume)
			{
				c.inventory[code] = 1;
				c.itemSlots[(byte)(data.Item(code).type - 2)] = code;
			}
			return c;
		}

		// Price from the table, paid in game money; cash goods go through the store, not here.
		uint Buy(Account a, ShopGoods g, bool invalid)
		{
			if (invalid || g == null || g.item == 0 || g.cash)
				return ERR_INVALID;
			if (a.money < g.price)
				return ERR_MONEY;
			a.money -= g.price;
			return 0;
		}

		void AddItem(Chr ch, ShopGoods g)
		{
			ch.inventory.TryGetValue(g.item, out uint have);
			ch.inventory[g.item] = have + g.qty;
		}

		void Pair(Account first, Account second)
		{
			foreach (Account x in new[] { first, second })
			{
				x.opponent = x == first ? second : first;
				x.selectsStadium = x == first;
				x.ready = false;
				x.penalty = true;
				x.quickMatch = false;
				x.invitedBy = null;
			}
		}

		// Leaves the room; the opponent hears of it. Leaving before a match of the room is over is a forfeit, as the game warns
		// (TXT_VSUSER_GAME_PENALTY) and tells the opponent (TXT_VSUSER_GAME_ADVANTAGE): the channel's DP from the leaver to the opponent.
		// A player still asked for a match by the leaver hears of it too (the game's TXT_CANCEL_REQUESTED).
		void ExitRoom(Account a)
		{
			foreach (Account x in accounts.Where(x => x.invitedBy == a).ToList())
			{
				x.invitedBy = null;
				Push(x, 0x15, o => o.Encode4(x.dp));
			}
			Account opp = a.opponent;
			a.opponent = null;
			a.ready = false;
			if (opp != null)
			{
				if (a.penalty)
				{
					ChannelRow row = data.Channel(a.channel);
					a.dp = (uint)Math.Max(0, (int)a.dp - row.dpPenalty);
					opp.dp += row.dpAdvantage;
				}
				opp.opponent = null;
				opp.ready = false;
				Push(opp, 0x15, o => o.Encode4(opp.dp));
			}
		}

		int HitPoints(Account a)
		{
			Chr ch = a.Playing;
			return ch == null ? 0 : 100 * (ch.health + Account.ItemEffects(ch, data)[0] + Account.StadiumEffects(ch, data)[0]);
		}

		void Started(Account a, Account opp)
		{
			Chr ch = a.Playing ?? new Chr();
			byte[] eff = Account.ItemEffects(ch, data);
			Push(a, 0x19, o =>
			{
				o.Encode4((uint)a.hp); o.Encode4((uint)opp.hp);
				o.Encode1(ch.power); o.Encode1(ch.contact); o.Encode1(eff[1]); o.Encode1(eff[2]);
				o.Encode1(0); o.Encode1(0);		// user effects
			});
		}

		// The match is over: rewards from the channel table, then NOTIFY_MATCHUP_GAME_CLOSED to both.
		void Closed(Account winner, Account loser)
		{
			ChannelRow row = data.Channel(winner.channel);
			foreach (Account x in new[] { winner, loser })
			{
				bool win = x == winner;
				Account y = x.opponent;
				x.dp = (uint)Math.Max(0, (int)x.dp + (win ? row.dpWin : row.dpLose));
				x.money += win ? row.gmWin : row.gmLose;
				x.record[win ? Account.WIN : Account.LOSE]++;
				if (x.rivals.TryGetValue(y.sn, out uint[] score))
					score[win ? 0 : 1]++;
				if (x.Playing != null)
					Account.AddExp(x.Playing, win ? row.expWin : row.expLose, data);
				x.ready = false;
				x.penalty = false;
			}
			foreach (Account x in new[] { winner, loser })
			{
				bool win = x == winner;
				Chr ch = x.Playing ?? new Chr();
				byte[] result = Account.ResultBytes(win, win ? row.dpWin : row.dpLose, win ? row.expWin : row.expLose, win ? row.gmWin : row.gmLose,
					win ? row.dpLose : row.dpWin, win ? row.expLose : row.expWin, win ? row.gmLose : row.gmWin);
				Push(x, 0x1C, o =>
				{
					o.Encode1(x.selectsStadium ? (byte)1 : (byte)0); o.Encode1(ch.level); o.Encode4(ch.expMax); o.Encode1(ch.sp);
					o.Encode1(0);		// inventories
					o.EncodeBuffer(result);
				});
			}
		}
	}
}
