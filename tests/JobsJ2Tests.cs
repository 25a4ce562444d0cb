using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using BrateBex.Game.Drariria.CommGame2Drariria;
using Servers;
using UnityEngine;
using Xunit;

// Jobs 7 and 8: the dugout and the shop. Each test leaves the guest logged in, in main.
public partial class HostTests
{
	// Job 7: in the dugout the player browses to another character, equips a helmet, picks a stadium, spends a skill point and sees the items.
	[Fact]
	public void DugoutEquipsAHelmetPicksAStadiumAndSpendsASkillPoint()
	{
		game_info gi = J2AtMain();
		// As left by earlier play: a second character, and for each a second helmet, Power Swings and a level's skill points; a second stadium.
		J2Account(gi.curUser.name, (game, a) =>
		{
			IDictionary slots = (IDictionary)J2Field(a, "slots");
			object empty = slots.Keys.Cast<object>().FirstOrDefault(k => slots[k] == null);
			if (slots.Values.Cast<object>().Count(c => c != null) < 2 && empty != null)
			{
				object data = J2Field(game, "data");
				object johnson = data.GetType().GetMethod("Template").Invoke(data, new object[] { (byte)2 });
				slots[empty] = game.GetType().GetMethod("NewCharacter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new[] { johnson });
			}
			foreach (object c in slots.Values.Cast<object>().Where(c => c != null))
			{
				IDictionary inventory = (IDictionary)J2Field(c, "inventory");
				inventory[(ushort)1301] = 1u;
				inventory[(ushort)21] = 5u;
				c.GetType().GetField("sp").SetValue(c, (byte)3);
			}
			IList stadiums = (IList)J2Field(a, "stadiums");
			if (!stadiums.Contains((ushort)202))
				stadiums.Add((ushort)202);
			return true;
		});
		J2LogInAgain(gi);

		J2FromMain("Main_Btn_Dugout", "dugout");
		J2Await(() => Drawn("Dogout_Btn_Costume_no") != null && gi.isInputAvail);

		// Browse: the face of another character (the faces stand in slot order).
		GUIDrawRecord[] faces = GUI.draws.Where(d => d.kind == "texture" && d.texture.EndsWith("_s")).ToArray();
		int other = Enumerable.Range(0, gi.slots.Length).First(i => i != gi.selectedSlot && gi.IsValidSlot(gi.slots[i]));
		J2Tap(faces[other]);
		J2Await(() => gi.selectedSlot == other && gi.curChar.charName == gi.slots[other].charName && gi.curChar.obj && gi.isInputAvail);
		CharInfo ci = gi.slots[other];

		// Costumes, the helmet tab: the helmet not worn, worn.
		J2Tap(Drawn("Dogout_Btn_Costume_no"));
		J2Await(() => Drawn("Shop_Btn_Costume_Menu_Helmet") != null);
		J2Tap(Drawn("Shop_Btn_Costume_Menu_Helmet"));
		J2Await(() => GUI.draws.Count(d => d.texture == "List_di") == ci.helmet.length);
		int helmet = ci.selectedHelmet == 0 ? 1 : 0;
		ushort helmetCode = ((InvenItemInfo)ci.helmet[helmet]).itemCode;
		// near the row's left edge: the blank art of the tab buttons covers the rest of it
		Click(GUI.draws.Where(d => d.texture == "List_di").ElementAt(helmet));
		J2Until(() => ci.selectedHelmet == helmet && gi.curChar.selectedHelmet == helmet && J2ItemSlot(gi, other, 1) == helmetCode);
		J2Back();

		// Stadiums: the other one picked.
		J2Tap(Drawn("Dogout_Btn_Stadium_no"));
		int stadium = ci.selectedStadium == 0 ? 1 : 0;
		ushort stadiumCode = ((InvenItemInfo)ci.stadium[stadium]).itemCode;
		J2Await(() => Drawn(stadiumCode.ToString()) != null);
		J2Tap(Drawn(stadiumCode.ToString()));
		J2Until(() => ci.selectedStadium == stadium && J2ItemSlot(gi, other, 6) == stadiumCode);
		J2Back();

		// Skill points: one point on power, saved on the server.
		byte power = gi.curChar.GetRawPower();
		J2Tap(Drawn("Dogout_Btn_Status_no"));
		J2Await(() => Drawn("Dogout_statup_Bg") != null);
		J2Tap(Drawn("Btn_Plus_no"));
		Assert.Equal(2, gi.curChar.skillPts);
		J2Tap(Drawn("gui/Btn_Ok_no"));
		J2Until(() => Drawn("Dogout_statup_Bg") == null && gi.curChar.GetRawPower() == power + 1
			&& J2Account(gi.curUser.name, (game, a) => (byte)J2Field(J2Chr(a, other), "power") == power + 1 && (byte)J2Field(J2Chr(a, other), "sp") == 2));
		Assert.Equal(2, gi.curChar.skillPts);

		// Items: the Power Swings held (they are used in a match).
		J2Tap(Drawn("Dogout_Btn_Item_no"));
		J2Await(() => GUI.draws.Any(d => d.text == "Power Swing (5)"));
		J2BackToMain(gi);
	}

	// Job 8: a uniform (bought and worn), Power Swings, a stadium and a character bought with game money: the money goes down, the inventory up.
	[Fact]
	public void ShopSellsCostumesItemsStadiumsAndCharactersForGameMoney()
	{
		game_info gi = J2AtMain();
		string name = gi.curUser.name;
		// As left by earlier play: 10,000 tokens and a free slot.
		J2Account(name, (game, a) =>
		{
			a.GetType().GetField("money").SetValue(a, 10000u);
			IDictionary slots = (IDictionary)J2Field(a, "slots");
			if (!slots.Values.Cast<object>().Contains(null))
				slots[(byte)(slots.Keys.Cast<byte>().Max() + 1)] = null;
			return true;
		});
		J2LogInAgain(gi);
		J2EnterShop(gi);
		int slot = gi.selectedSlot;
		Assert.Equal(10000, gi.curUser.GetGold());

		// A uniform: the first tap shows it on the character, the second asks; bought and worn.
		J2Tap(Drawn("Shop_Btn_Costume_no"));
		J2Await(() => Drawn("1501") != null);
		J2Tap(Drawn("List_di"));
		J2Tap(Drawn("List_di"));
		J2Await(() => GUI.draws.Any(d => d.text == "Buy & Wear"));
		J2Tap(Drawn("gui/Btn_blank_no"));
		J2Until(() => gi.curUser.GetGold() == 8500 && J2ItemSlot(gi, slot, 3) == 1501);
		Assert.Equal((ushort)1501, ((InvenItemInfo)gi.slots[slot].uniform[gi.slots[slot].selectedUniform]).itemCode);
		J2Back();

		// Power Swings: five more.
		int swings = J2Account(name, (game, a) => { IDictionary inventory = (IDictionary)J2Field(J2Chr(a, slot), "inventory"); return inventory.Contains((ushort)21) ? (int)(uint)inventory[(ushort)21] : 0; });
		J2Tap(Drawn("Shop_Btn_Item_no"));
		J2Await(() => GUI.draws.Any(d => d.text == "Power Swing x5"));
		J2Tap(Drawn("List_no2"));
		J2BuyAndAwaitNotice(gi, "Btn_Buy_no", gi.TXT_ITEM_BUY_SUCCESS);
		Assert.Equal(8200, gi.curUser.GetGold());
		Assert.Equal(swings + 5, J2Account(name, (game, a) => (int)(uint)((IDictionary)J2Field(J2Chr(a, slot), "inventory"))[(ushort)21]));
		J2Back();

		// Stadium D: the first tap selects it, the second asks.
		J2Tap(Drawn("Shop_Btn_Stadium_no"));
		J2Await(() => Drawn("204") != null);
		J2Tap(Drawn("204"));
		J2Tap(Drawn("204"));
		J2Await(() => Drawn("Btn_Buy_no") != null);
		J2Tap(Drawn("Btn_Buy_no"));
		J2Until(() => gi.curUser.GetGold() == 5200 && J2Account(name, (game, a) => ((IList)J2Field(a, "stadiums")).Contains((ushort)204)));
		J2Back();

		// A character (Johnson, whose price is nothing; the faces further on are reached by dragging) into the free slot.
		int characters = gi.slots.Count(c => gi.IsValidSlot(c));
		J2Tap(Drawn("Shop_Btn_Character_no"));
		J2Await(() => Drawn("Johnson_s") != null && Drawn("Btn_Employ_no") != null);
		J2Tap(Drawn("Johnson_s"));
		J2Await(() => gi.curChar.charName == "Johnson");
		J2Tap(Drawn("Btn_Employ_no"));
		// A second one of a kind the player has is asked about first.
		Func<bool> again = () => GUI.draws.Any(d => d.text != null && d.text.Contains(gi.GetText(gi.TXT_BUY_CHAR_SAME_AGAIN)));
		J2Await(() => again() || Drawn("Btn_Buy_no") != null);
		if (again())
			J2Tap(Drawn("gui/Btn_Ok_no"));
		J2BuyAndAwaitNotice(gi, "Btn_Buy_no", gi.TXT_CHAR_BUY_SUCCESS);
		Assert.Equal(characters + 1, gi.slots.Count(c => gi.IsValidSlot(c)));
		Assert.Equal(characters + 1, J2Account(name, (game, a) => ((IDictionary)J2Field(a, "slots")).Values.Cast<object>().Count(c => c != null)));

		J2BackToMain(gi);
	}

	// Job 8: with too little money the purchase stops at the game's question whether to buy tokens; declined, nothing is bought.
	[Fact]
	public void ShopWithTooLittleMoneyAsksToBuyTokens()
	{
		game_info gi = J2AtMain();
		J2Account(gi.curUser.name, (game, a) => { a.GetType().GetField("money").SetValue(a, 100u); return true; });
		J2LogInAgain(gi);
		J2EnterShop(gi);

		J2Tap(Drawn("Shop_Btn_Item_no"));
		J2Await(() => GUI.draws.Any(d => d.text == "Power Swing x5"));
		J2Tap(Drawn("List_no2"));
		J2Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_BUY_GAME_MONEY)));
		J2Tap(Drawn("gui/Btn_Cancel_no"));
		J2Until(() => gi.isInputAvail);
		Assert.Equal(100, gi.curUser.GetGold());
		Assert.Equal(100u, J2Account(gi.curUser.name, (game, a) => (uint)J2Field(a, "money")));

		J2BackToMain(gi);
	}

	// Job 8: the server's goods with no stadium (under a new item hash): the shop loads without an error, its stadium list empty, its other tabs as ever.
	[Fact]
	public void ShopWithNoStadiumGoodsShowsAnEmptyStadiumList()
	{
		game_info gi = J2AtMain();
		JsonObject json = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
		JsonArray items = json["items"].AsArray(), goods = json["goods"].AsArray();
		foreach (JsonNode g in goods.Where(g => items.Any(i => (int)i["code"] == (int?)g["item"] && (int)i["type"] == game_info.ITEM_TYPE_STADIUM)).ToList())
			goods.Remove(g);
		json["itemHash"] = 1;
		string file = Path.GetTempFileName();
		File.WriteAllText(file, json.ToJsonString());
		object game = J2Field(m_run.servers, "m_game"), data = J2Field(game, "data"), noStadiums = data.GetType().GetMethod("Load").Invoke(null, new object[] { file });
		File.Delete(file);
		// The client asks for the item hash once a run and then answers it from memory: forgotten, as on the app's next start, it fetches the list again.
		Action<object> serve = d =>
		{
			game.GetType().GetField("data").SetValue(game, d);
			typeof(ItemShop).GetField("m_hashFromServer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ItemShop.Instance, 0u);
		};
		// Debug.LogError, where a script's exception is told, writes to the error stream.
		StringWriter errors = new StringWriter();
		TextWriter stderr = Console.Error;
		Console.SetError(errors);
		serve(noStadiums);
		try
		{
			J2EnterShop(gi);
			J2Tap(Drawn("Shop_Btn_Stadium_no"));
			J2Await(() => Drawn("Shop_Bg_Stadium") != null);
			Assert.Null(Drawn("201"));
			J2Back();
			J2Tap(Drawn("Shop_Btn_Costume_no"));
			J2Await(() => Drawn("1501") != null);
		}
		finally
		{
			Console.SetError(stderr);
			serve(data);
		}
		Assert.Equal("", errors.ToString());
		J2BackToMain(gi);
	}

	// Job 8: tokens bought in the app reach the billing store, which answers unpaid: the purchase is cancelled, nothing granted.
	[Fact]
	public void ShopTokensInAppPurchaseIsAnsweredUnpaid()
	{
		game_info gi = J2AtMain();
		J2EnterShop(gi);
		uint money = J2Account(gi.curUser.name, (game, a) => (uint)J2Field(a, "money"));
		string asked = null;
		Func<string, string> unpaid = BillingStore.answerFor;
		BillingStore.answerFor = product => { asked = product; return unpaid(product); };
		try
		{
			J2Tap(Drawn("Shop_Btn_SpecialPitch_no"));
			J2Await(() => GUI.draws.Any(d => d.text == "1,000 tokens"));
			J2Tap(Drawn("List_di"));
			J2BuyAndAwaitNotice(gi, "Btn_Buy_no", gi.TXT_CANCEL_PAY);
		}
		finally
		{
			BillingStore.answerFor = unpaid;
		}
		Assert.Equal("token_1000", asked);
		Assert.Equal((int)money, gi.curUser.GetGold());
		Assert.Equal(money, J2Account(gi.curUser.name, (game, a) => (uint)J2Field(a, "money")));

		J2BackToMain(gi);
	}

	// Job 7: a special pitch the character owns (item 401) comes back at login as its magic ball, with that ball's code, speed and effect.
	[Fact]
	public void OwnedSpecialPitchIsSetUpAsItsMagicBall()
	{
		game_info gi = J2AtMain();
		int slot = gi.selectedSlot;
		Func<bool, bool> own = has => J2Account(gi.curUser.name, (game, a) =>
		{
			IDictionary inventory = (IDictionary)J2Field(J2Chr(a, slot), "inventory");
			if (has)
				inventory[(ushort)401] = 1u;
			else
				inventory.Remove((ushort)401);
			return true;
		});
		own(true);
		try
		{
			J2LogInAgain(gi);
			Pitching ball = gi.slots[slot].magicBalls[0];
			Assert.Equal(401, ball.itemCode);
			Assert.Equal(0.5f, ball.speed);
			Assert.Equal("magicball_vvf", ball.particleName);
		}
		finally
		{
			own(false);
			J2LogInAgain(gi);
		}
	}

	static game_info J2AtMain()
	{
		bool opens = Application.loadedLevelName != "main";
		game_info gi = AtMain();
		J2MainIdle(gi, opens);
		return gi;
	}

	// Main's offers on entry declined: the tutorial (on each entry until it is played) and the guest's notice (once a day).
	// A main already open may have been opened just before (by the test before): its tutorial offer is awaited a little.
	static void J2MainIdle(game_info gi, bool opened)
	{
		MainNotice(gi);
		Func<GUIDrawRecord> tutorial = () => GUI.draws.LastOrDefault(d => d.text == "No, Thanks");
		if (gi.storyClearFlags[0] <= 0 && GameHost.RunUntil(() => tutorial() != null, opened ? 30 : 3))
			J2Decline(gi, tutorial);
		if (opened && gi.curUser.idType == game_info.ID_TYPE_GUEST && !gi.isTodayGuestNoticed)
			J2Decline(gi, () => Drawn("gui/Btn_No_no"));
		J2Until(() => gi.isInputAvail);
	}

	static void J2Decline(game_info gi, Func<GUIDrawRecord> button)
	{
		J2Until(() => button() != null);
		GameHost.RunUntil(() => false, 0.5);
		Click(button());
		J2Until(() => gi.isInputAvail && button() == null);
	}

	// From main: quit (which logs out), the login screen again and the saved guest logged in: a fresh login reads the server's state.
	static void J2LogInAgain(game_info gi)
	{
		GameHost.Command("key Escape");
		J2Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_QUIT)));
		Click(Drawn("gui/Btn_Ok_no"));
		J2Until(() => EngineHost.quitRequested && !gi.isOnline);
		EngineHost.quitRequested = false;
		Application.LoadLevel("login");
		J2Await(() => Drawn("Login_Btn_guest_no") != null && gi.isInputAvail);
		Click(Drawn("Login_Btn_guest_no"));
		J2Until(() => Application.loadedLevelName == "main" && gi.isOnline);
		J2MainIdle(gi, true);
	}

	// Frames until done (no pause after: for what needs no slide or fade to finish).
	static void J2Until(Func<bool> done)
	{
		Assert.True(GameHost.RunUntil(done, 30));
	}

	// Frames until done, then the panels' slides and the dialogs' fades (half a second or less) finish.
	static void J2Await(Func<bool> done)
	{
		J2Until(done);
		GameHost.RunUntil(() => false, 0.7);
	}

	// A main menu button, pressed again until it takes (after main's entry its menu fades in first), to its scene.
	static void J2FromMain(string button, string level)
	{
		for (int i = 0; i < 10 && Drawn(button + "_pr") == null && Application.loadedLevelName == "main"; i++)
		{
			J2Until(() => Drawn(button + "_no") != null);
			Click(Drawn(button + "_no"));
			GameHost.RunUntil(() => Drawn(button + "_pr") != null, 1);
		}
		J2Until(() => Application.loadedLevelName == level);
	}

	// From main to the shop, the guest's notice there declined.
	static void J2EnterShop(game_info gi)
	{
		J2FromMain("Main_Btn_Shop", "shop");
		J2Await(() => Drawn("Shop_Btn_Costume_no") != null && (gi.curUser.idType != game_info.ID_TYPE_GUEST || Drawn("gui/Btn_No_no") != null));
		if (gi.curUser.idType == game_info.ID_TYPE_GUEST)
			J2Tap(Drawn("gui/Btn_No_no"));
		J2Await(() => gi.isInputAvail);
	}

	// Back until main (a panel open takes one back to close it).
	static void J2BackToMain(game_info gi)
	{
		for (int i = 0; i < 3 && Application.loadedLevelName != "main"; i++)
		{
			J2Back();
			GameHost.RunUntil(() => Application.loadedLevelName == "main", 1.5);
		}
		J2Until(() => Application.loadedLevelName == "main");
		J2MainIdle(gi, true);
	}

	// The buy dialog's button, then the game's notice with its text, closed.
	static void J2BuyAndAwaitNotice(game_info gi, string button, int text)
	{
		J2Await(() => Drawn(button) != null);
		J2Tap(Drawn(button));
		J2Await(() => gi.dlgNotify.IsShow() && GUI.draws.Any(d => d.text == gi.GetText(text)));
		Click(Drawn("gui/Popup_Bg"));
		J2Until(() => gi.isInputAvail);
	}

	// The top menu's back button (drawn pressed while a press is still held by a panel's slide), and the panels' slides back.
	static void J2Back()
	{
		Click(Drawn("Btn_Back_no") ?? Drawn("Btn_Back_pr"));
		Settle();
	}

	// The middle of a drawn button: the blank art makes neighbouring buttons overlap at their edges.
	static void J2Tap(GUIDrawRecord d)
	{
		Assert.NotNull(d);
		Assert.True(GameHost.Command(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2)));
		GameHost.RunUntil(() => false, 0.3);
	}

	// Reads or changes the player's account on the stand-in server (game server, account), under the server's lock.
	T J2Account<T>(string nickname, Func<object, object, T> use)
	{
		object game = J2Field(m_run.servers, "m_game");
		lock (J2Field(game, "gate"))
			return use(game, ((IEnumerable)J2Field(game, "accounts")).Cast<object>().First(a => (string)J2Field(a, "nickname") == nickname));
	}

	// The item the server has in a slot's item slot (ITEM_SLOT_ID: helmet 1, uniform 3, stadium 6).
	ushort J2ItemSlot(game_info gi, int slot, byte itemSlot)
	{
		return J2Account(gi.curUser.name, (game, a) => (ushort)((IDictionary)J2Field(J2Chr(a, slot), "itemSlots"))[itemSlot]);
	}

	static object J2Chr(object account, int slot)
	{
		return ((IDictionary)J2Field(account, "slots"))[(byte)(slot + 1)];
	}

	static object J2Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}
}
