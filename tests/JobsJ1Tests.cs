using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 5, 6 and 18: creating a character, the main menu, the help screens. Each test leaves the guest logged in, in main.
public partial class HostTests
{
	// Job 5: a new guest picks a type in the creative scene and creates it in the first slot; it wears its type's basic costume and is saved.
	[Fact]
	public void CreativeSceneCreatesTheChosenTypeWearingItsCostume()
	{
		game_info gi = J1AtMain();
		string name = gi.curUser.name;
		// a device without the saved guest, so the guest button signs up a new one
		string saved = Path.Combine(Application.persistentDataPath, "gameinfo.sav");
		J1QuitAndStartAgain(gi);
		File.Move(saved, saved + ".j1", true);
		try
		{
			SignUpToCreative(gi, "J1Maker");

			Await(() => Drawn("Johnson_s") != null && gi.isInputAvail);
			Click(Drawn("Johnson_s"));
			Await(() => gi.curChar.charName == "Johnson" && Drawn("Btn_Employ_no") != null);
			DateTime before = File.GetLastWriteTimeUtc(saved);
			Click(Drawn("Btn_Employ_no"));
			Await(() => Drawn("gui/Btn_Yes_no") != null);
			Click(Drawn("gui/Btn_Yes_no"));
			Await(() => Application.loadedLevelName == "main");
			J1MainIdle(gi, true);

			CharInfo made = gi.slots[0];
			Assert.Equal("Johnson", made.charName);
			Assert.Equal("e2_1_u", ((InvenItemInfo)made.uniform[made.selectedUniform]).meshName);
			Assert.Equal("e2_1_h", ((InvenItemInfo)made.helmet[made.selectedHelmet]).meshName);
			Assert.True(File.GetLastWriteTimeUtc(saved) > before);
			J1QuitAndStartAgain(gi);
		}
		finally
		{
			File.Move(saved + ".j1", saved, true);
		}
		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "main" && gi.isOnline);
		J1MainIdle(gi, true);
		Assert.Equal(name, gi.curUser.name);
	}

	// Job 5: a character slot bought in the shop's item list costs its price; the server adds it to the player's slots.
	[Fact]
	public void ShopAddsACharacterSlotForItsPrice()
	{
		game_info gi = J1AtMain();
		int slots = J1Server(gi.curUser.name, (game, a) => { a.GetType().GetField("money").SetValue(a, 5000u); return ((IDictionary)J1Field(a, "slots")).Count; });
		J1LogInAgain(gi);

		J1EnterShop(gi);
		J1ClickAt(Drawn("Shop_Btn_Item_no"), 0.5f, 0.5f);
		Await(() => GUI.draws.Any(d => d.text == "Character slot"));
		GUIDrawRecord label = GUI.draws.First(d => d.text == "Character slot");
		J1ClickAt(GUI.draws.Last(d => d.texture == "List_no2" && d.rect.y <= label.rect.y), 0.5f, 0.5f);
		Await(() => Drawn("Btn_Buy_no") != null);
		J1ClickAt(Drawn("Btn_Buy_no"), 0.5f, 0.5f);
		Await(() => gi.dlgNotify.IsShow() && GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_BUY_AND_USE)));
		Click(Drawn("gui/Popup_Bg"));
		Await(() => gi.isInputAvail && gi.curUser.GetGold() == 3000);
		Assert.Equal(slots + 1, J1Server(gi.curUser.name, (game, a) => ((IDictionary)J1Field(a, "slots")).Count));

		// back from the item list, back from the shop
		for (int i = 0; i < 3 && Application.loadedLevelName == "shop"; i++)
		{
			Click(Drawn("Btn_Back_no") ?? Drawn("Btn_Back_pr"));
			GameHost.RunUntil(() => Application.loadedLevelName == "main", 4);
		}
		Await(() => Application.loadedLevelName == "main");
		J1MainIdle(gi, true);
	}

	// Job 5: in the dugout a second character is deleted after the game asks; its slot stays, empty.
	[Fact]
	public void DugoutDeletesACharacterAfterAsking()
	{
		game_info gi = J1AtMain();
		// as left by earlier play: a second character (a Yang)
		J1Server(gi.curUser.name, (game, a) =>
		{
			IDictionary slots = (IDictionary)J1Field(a, "slots");
			object empty = slots.Keys.Cast<object>().FirstOrDefault(k => slots[k] == null);
			if (empty == null)
				slots[empty = (byte)(slots.Keys.Cast<byte>().Max() + 1)] = null;
			object data = J1Field(game, "data");
			object yang = data.GetType().GetMethod("Template").Invoke(data, new object[] { (byte)4 });
			slots[empty] = game.GetType().GetMethod("NewCharacter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new[] { yang });
			return 0;
		});
		J1LogInAgain(gi);
		int characters = gi.slots.Count(c => gi.IsValidSlot(c));

		Click(Drawn("Main_Btn_Dugout_no"));
		Await(() => Application.loadedLevelName == "dugout" && Drawn("Btn_Dogout_Delete_no") != null && gi.isInputAvail);
		int yang = Array.FindLastIndex(gi.slots, c => c.charName == "Yang");
		J1ClickAt(GUI.draws.Where(d => d.kind == "texture" && d.texture.EndsWith("_s")).ElementAt(yang), 0.5f, 0.5f);
		Await(() => gi.selectedSlot == yang && gi.curChar.charName == "Yang" && gi.isInputAvail);
		// low on the button: the blank art of the status button above overlaps its top
		J1ClickAt(Drawn("Btn_Dogout_Delete_no"), 0.1f, 0.95f);
		Await(() => GUI.draws.Any(d => d.text == "\n" + gi.GetText(gi.TXT_AGREE_DELETE_CHAR)));
		Click(Drawn("gui/Btn_Ok_no"));
		Await(() => gi.isInputAvail && gi.slots.Count(c => gi.IsValidSlot(c)) == characters - 1);
		Assert.False(gi.IsValidSlot(gi.slots[yang]));
		Assert.Equal(characters - 1, J1Server(gi.curUser.name, (game, a) => ((IDictionary)J1Field(a, "slots")).Values.Cast<object>().Count(c => c != null)));

		Click(Drawn("Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		J1MainIdle(gi, true);
	}

	// Job 6: the record panel shows the server's record, the honor panel opens and closes, the top menu leads to a scene and back.
	[Fact]
	public void MainMenuShowsRecordsAndHonorsAndLeadsToTheOptionsAndBack()
	{
		game_info gi = J1AtMain();
		// as if 27 more matches had been played, 20 won (put back afterwards: other tests count from the server's record)
		int total = J1Server(gi.curUser.name, (game, a) => { uint[] record = (uint[])J1Field(a, "record"); record[0] += 20; record[1] += 7; return (int)(record[0] + record[1]); });
		try
		{
			// The options and back: main fetches the record again.
			J1ClickRight(Drawn("Main_Btn_Option_no"));
			Await(() => Application.loadedLevelName == "option" && Drawn("gui/Btn_Back_no") != null);
			Click(Drawn("gui/Btn_Back_no"));
			Await(() => Application.loadedLevelName == "main");
			J1MainIdle(gi, true);
			Await(() => gi.curUser.record.total == total);

			J1ClickRight(Drawn("Main_Btn_Record_no"));
			Await(() => gi.mainMode == game_info.MAINMODE_RECORD && GUI.draws.Any(d => d.text == "Total number of matches"));
			Assert.Contains(GUI.draws, d => d.text == game_info.Num2Comma3(total));
			Click(Drawn("gui/Btn_Close_no"));
			Await(() => gi.mainMode == game_info.MAINMODE_NONE);
		}
		finally
		{
			J1Server(gi.curUser.name, (game, a) => { uint[] record = (uint[])J1Field(a, "record"); record[0] -= 20; record[1] -= 7; return 0; });
		}

		J1ClickRight(Drawn("Main_Btn_Honor_no"));
		Await(() => gi.mainMode == game_info.MAINMODE_HONOR && Drawn("Icon_Honor_Unbeaten_01") != null);
		Click(Drawn("gui/Btn_Close_no"));
		Await(() => gi.mainMode == game_info.MAINMODE_NONE);
	}

	// Job 18: the help button of main, the rank scene, the lobby's channel list and the shop each show their help pages, whose back button
	// closes them.
	[Fact]
	public void HelpButtonsShowTheHelpOfMainRankLobbyAndShop()
	{
		game_info gi = J1AtMain();
		J1ClickRight(Drawn("Main_Btn_Help_no"));
		Await(() => gi.mainMode == game_info.MAINMODE_HELP && Drawn("Sub_Help_Bg") != null);
		Click(Drawn("Btn_Back_no"));
		Await(() => gi.mainMode == game_info.MAINMODE_NONE && Drawn("Sub_Help_Bg") == null);

		J1ClickRight(Drawn("Main_Btn_Rank_no"));
		Await(() => Application.loadedLevelName == "rank" && Drawn("Rank_Btn_Help_no") != null);
		Click(Drawn("Rank_Btn_Help_no"));
		Await(() => Drawn("Sub_Help_Bg") != null);
		Click(Drawn("Btn_Back_no"));
		Await(() => Drawn("Sub_Help_Bg") == null);
		Click(Drawn("Rank_Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		J1MainIdle(gi, true);

		J1ClickRight(Drawn("Btn_VSuser_no"));
		J1SceneHelp(gi, "lobby");

		J1EnterShop(gi);
		J1SceneHelp(gi, "shop");
	}

	// The scene's help button shows its help pages, their back button closes them, the scene's back button returns to main.
	static void J1SceneHelp(game_info gi, string scene)
	{
		Await(() => Application.loadedLevelName == scene && Drawn("Main_Btn_Help_no") != null && gi.isInputAvail);
		Click(Drawn("Main_Btn_Help_no"));
		Await(() => Drawn("Sub_Help_Bg") != null || Drawn("gui/Sub_Help_Bg") != null);
		Click(Drawn("Btn_Back_no") ?? Drawn("gui/Btn_Back_no"));
		Await(() => Drawn("Sub_Help_Bg") == null && Drawn("gui/Sub_Help_Bg") == null && Drawn("Main_Btn_Help_no") != null);
		Click(Drawn("Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		J1MainIdle(gi, true);
	}

	static game_info J1AtMain()
	{
		bool opens = Application.loadedLevelName != "main";
		game_info gi = AtMain();
		J1MainIdle(gi, opens);
		return gi;
	}

	// Main's tutorial offer, shown on each entry until the tutorial is done, declined.
	static void J1MainIdle(game_info gi, bool opened)
	{
		MainNotice(gi);
		if (gi.storyClearFlags[0] <= 0 && GameHost.RunUntil(() => GUI.draws.Any(d => d.text == "No, Thanks"), opened ? 10 : 0))
		{
			Settle();
			Click(GUI.draws.First(d => d.text == "No, Thanks"));
			Await(() => gi.isInputAvail);
		}
	}

	// From main: Escape, quit (which logs out), then the next start's login screen.
	static void J1QuitAndStartAgain(game_info gi)
	{
		GameHost.Command("key Escape");
		Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_QUIT)));
		Click(Drawn("gui/Btn_Ok_no"));
		Await(() => EngineHost.quitRequested && !gi.isOnline);
		EngineHost.quitRequested = false;
		Application.LoadLevel("login");
		Await(() => Drawn("Login_Btn_guest_no") != null && gi.isInputAvail);
	}

	// From main to the shop; a guest's notice there (log in with Facebook?) declined.
	static void J1EnterShop(game_info gi)
	{
		Click(Drawn("Main_Btn_Shop_no"));
		Await(() => Application.loadedLevelName == "shop" && Drawn("Shop_Btn_Item_no") != null && (gi.curUser.idType != game_info.ID_TYPE_GUEST || Drawn("gui/Btn_No_no") != null));
		if (gi.curUser.idType == game_info.ID_TYPE_GUEST)
			J1ClickAt(Drawn("gui/Btn_No_no"), 0.5f, 0.5f);
		Await(() => gi.isInputAvail);
	}

	// From main: quit, start again and log in as the saved guest, so the game reads the server's state afresh.
	static void J1LogInAgain(game_info gi)
	{
		J1QuitAndStartAgain(gi);
		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "main" && gi.isOnline);
		J1MainIdle(gi, true);
	}

	// Near the right edge: the blank art of the button on the left overlaps this one's left edge.
	static void J1ClickRight(GUIDrawRecord d)
	{
		J1ClickAt(d, 1 - 3 / d.rect.width, 0.5f);
	}

	// A click at a fraction of the drawn rect (the blank art makes neighbouring buttons overlap).
	static void J1ClickAt(GUIDrawRecord d, float fx, float fy)
	{
		Assert.NotNull(d);
		Assert.True(GameHost.Command(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + d.rect.width * fx, d.rect.y + d.rect.height * fy)));
		GameHost.RunUntil(() => false, 0.3);
	}

	// Reads or changes an account on the stand-in server (game server, account), under the server's lock.
	T J1Server<T>(string nickname, Func<object, object, T> use)
	{
		object game = J1Field(m_run.servers, "m_game");
		lock (J1Field(game, "gate"))
			return use(game, ((IEnumerable)J1Field(game, "accounts")).Cast<object>().First(a => (string)J1Field(a, "nickname") == nickname));
	}

	static object J1Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}
}
