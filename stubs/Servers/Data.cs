// Stand-in servers' tables: the item shop, channel and exp-level tables of data.json, in the layout the client's ItemShop, Channel and ExpLevel read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using BrateBex.Game.Drariria.CommGame2Drariria;

namespace Servers
{
	class Template { public byte ct, health, power, contact, healthMax, powerMax, contactMax, spHealth, spPower, spContact, mbs1, mbs2, leftOrRight; public string name; }
	class ShopItem { public ushort code; public byte type, health, power, contact, powerUp, contactUp, predict, levelLimit; public List<byte> cts; public string name, mesh, tex; }
	class ShopGoods { public ushort code, item, sort; public string name, product; public uint price, qty; public float price2; public bool cash, user; }
	class ChannelRow { public byte type, titleMin, titleMax, gmWin, gmLose, dpPenalty, dpAdvantage; public sbyte dpWin, dpLose; public ushort expWin, expLose; }
	class LevelRow { public byte level, sp; public uint expMax; }

	class Data
	{
		public uint itemHash, channelHash, expHash, startMoney;
		public ushort startStadium;
		public ushort[] startCostume;
		public string[] notices;
		public Template[] templates;
		public ShopItem[] items;
		public ShopGoods[] goods;
		public ChannelRow[] channels;
		public LevelRow[] levels;

		public byte[] shopBytes, channelBytes, expBytes;

		static readonly int[] SHOP = Obj.Head(ItemShop.Instance.Serialize), TEMPLATE = Obj.Head(new CharacterTemplate().Serialize),
			ITEM = Obj.Head(new Item().Serialize), ITEM_CT = Obj.Head(new ItemCT().Serialize), GOODS = Obj.Head(new Goods().Serialize),
			ITEM_GOODS = Obj.Head(new ItemGoods().Serialize), CHANNEL = Obj.Head(new Channel().Serialize), EXP_LEVEL = Obj.Head(new ExpLevel().Serialize);

		public static Data Load(string path)
		{
			Data d = JsonSerializer.Deserialize<Data>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
			d.shopBytes = Obj.Bytes(new Obj(SHOP, (e, s) =>
			{
				e.Encode4(d.itemHash);
				e.Encode2((ushort)d.templates.Length);
				foreach (Template t in d.templates)
				{
					new Obj(TEMPLATE, (e2, s2) =>
					{
						e2.Encode1(t.ct);
						e2.EncodeString(t.name ?? "");
						foreach (byte b in new byte[] { t.health, t.power, t.contact, t.healthMax, t.powerMax, t.contactMax, t.spHealth, t.spPower, t.spContact, t.mbs1, t.mbs2, t.leftOrRight })
							e2.Encode1(b);
					}).Serialize(s);
				}
				e.Encode2((ushort)d.items.Length);
				foreach (ShopItem it in d.items)
				{
					new Obj(ITEM, (e2, s2) =>
					{
						e2.Encode2(it.code);
						e2.Encode1(it.type);
						e2.Encode2((ushort)it.cts.Count);
						foreach (byte ct in it.cts)
						{
							new Obj(ITEM_CT, (e3, s3) =>
							{
								e3.Encode1(ct);
								foreach (byte b in d.Effects(it.code, ct).Concat(new byte[] { it.levelLimit }))
									e3.Encode1(b);
								e3.EncodeString(it.name ?? "");
								// a mesh or texture name with {0} names each character type's own
								e3.EncodeString(string.Format(it.mesh ?? "", ct));
								e3.EncodeString(string.Format(it.tex ?? "", ct));
							}).Serialize(s2);
						}
					}).Serialize(s);
				}
				e.Encode2((ushort)d.goods.Length);
				foreach (ShopGoods g in d.goods)
				{
					new Obj(GOODS, (e2, s2) =>
					{
						e2.Encode2(g.code);
						e2.EncodeString(g.name ?? "");
						e2.Encode4(0);		// time amount
						e2.Encode8(0);		// start date
						e2.Encode8(0);		// end date
						e2.Encode1(g.cash ? (byte)1 : (byte)0);
						e2.Encode4(g.price);
						e2.Encode4(g.price2);
						e2.Encode1(g.user ? (byte)1 : (byte)0);
						e2.Encode1(1);		// is inventory
						for (int i = 0; i < 5; i++)
							e2.EncodeString(g.product ?? "");
						e2.Encode2(g.sort);
						e2.Encode2(g.item == 0 ? (ushort)0 : (ushort)1);
						if (g.item != 0)
							new Obj(ITEM_GOODS, (e3, s3) => { e3.Encode2(g.item); e3.Encode4(g.qty); }).Serialize(s2);
						e2.Encode2(0);		// limit missions
					}).Serialize(s);
				}
			}));
			d.channelBytes = Obj.Bytes(new Obj(CHANNEL, (e, s) =>
			{
				e.Encode4(d.channelHash);
				e.Encode1((byte)d.channels.Length);
				foreach (ChannelRow c in d.channels)
				{
					foreach (byte b in new byte[] { c.type, c.titleMin, c.titleMax, (byte)c.dpWin, (byte)c.dpLose })
						e.Encode1(b);
					e.Encode2(c.expWin);
					e.Encode2(c.expLose);
					e.Encode1(c.gmWin);
					e.Encode1(c.gmLose);
				}
			}));
			d.expBytes = Obj.Bytes(new Obj(EXP_LEVEL, (e, s) =>
			{
				e.Encode4(d.expHash);
				e.Encode1((byte)d.levels.Length);
				foreach (LevelRow l in d.levels)
				{
					e.Encode4(l.expMax);
					e.Encode1(l.level);
					e.Encode1(l.sp);
				}
			}));
			return d;
		}

		public ShopItem Item(ushort code) { return items.FirstOrDefault(i => i.code == code); }
		public ShopGoods Goods(ushort code) { return goods.FirstOrDefault(g => g.code == code); }
		public Template Template(byte ct) { return templates.FirstOrDefault(t => t.ct == ct); }
		public LevelRow Level(byte level) { return levels.FirstOrDefault(l => l.level == level) ?? levels[levels.Length - 1]; }
		public ChannelRow Channel(byte type) { return channels.FirstOrDefault(c => c.type == type) ?? channels[0]; }

		// health, power, contact, power-up, contact-up, predict of an item for one character type (none if it has no entry for it).
		public byte[] Effects(ushort code, byte ct)
		{
			ShopItem it = Item(code);
			if (it == null || !it.cts.Contains(ct))
				return new byte[6];
			return new byte[] { it.health, it.power, it.contact, it.powerUp, it.contactUp, it.predict };
		}
	}
}
