using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;
using UnityEngine;
using Xunit;

// Jobs 2, 3, 4 and 19: sign-up messages, log in and out, guest to member, lost connections. Each test leaves the guest logged in, in main.
public partial class HostTests
{
	// Job 3: quitting from main logs out; on the next start the Facebook button answers cancelled and the saved guest logs in again.
	[Fact]
	public void QuitLogsOutAndTheSavedGuestLogsInAgain()
	{
		game_info gi = J7AtMain();
		string name = gi.curUser.name;
		J7QuitAndStartAgain(gi);

		Click(Drawn("Login_Btn_Facebook_no"));
		Await(() => gi.dlgNotify.IsShow());
		Assert.Contains(GUI.draws, d => d.text == gi.GetText(gi.TXT_FACEBOOK_LOGIN_CANCEL));
		Click(Drawn("gui/Popup_Bg"));
		Await(() => gi.isInputAvail);

		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "main" && gi.isOnline);
		Assert.Equal(name, gi.curUser.name);
		Assert.True(gi.IsExistCharOnSlots());
		// main shows the login's notice from the server when it opens
		J7AwaitMessage(gi, (string)gi.notices[0]);
		J7MainIdle(gi, true);
	}

	// Job 2: the guest sign-up checks the nickname: an empty one and one already taken give the game's messages.
	[Fact]
	public void GuestSignUpRefusesAnEmptyOrTakenNickname()
	{
		game_info gi = J7AtMain();
		string taken = gi.curUser.name;
		J7QuitAndStartAgain(gi);
		// a device without the saved guest, so the guest button signs up
		string saved = Path.Combine(Application.persistentDataPath, "gameinfo.sav");
		File.Move(saved, saved + ".j7", true);
		try
		{
			Click(Drawn("Login_Btn_guest_no"));
			Await(() => Application.loadedLevelName == "creative" && gi.dlgNotify.IsShow());
			Click(Drawn("gui/Popup_Bg"));
			Await(() => GUI.draws.Any(d => d.kind == "textfield"));

			Click(Drawn("gui/Btn_Ok_no"));
			J7AwaitMessage(gi, gi.GetText(gi.TXT_CANT_USE_NICKNAME));

			Await(() => GUI.draws.Any(d => d.kind == "textfield"));
			Click(GUI.draws.First(d => d.kind == "textfield"));
			GameHost.Command("type " + taken);
			GameHost.RunUntil(() => false, 0.2);
			Click(Drawn("gui/Btn_Ok_no"));
			J7AwaitMessage(gi, gi.GetText(gi.TXT_INVALID_NICKNAME));

			// cancel, and back to the login screen
			Await(() => Drawn("gui/Btn_Cancel_no") != null);
			Click(Drawn("gui/Btn_Cancel_no"));
			Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_GOTO_LOGIN)));
			Click(Drawn("gui/Btn_Ok_no"));
			Await(() => Drawn("Login_Btn_guest_no") != null);
		}
		finally
		{
			File.Move(saved + ".j7", saved, true);
		}
		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "main" && gi.isOnline);
		Assert.Equal(taken, gi.curUser.name);
		J7MainIdle(gi, true);
	}

	// Job 4: the options lead a guest to the guest-to-member scene, whose Facebook sign-in answers cancelled; leaving it keeps the guest.
	[Fact]
	public void GuestToMemberKeepsTheGuestWhenFacebookIsCancelled()
	{
		game_info gi = J7AtMain();
		string name = gi.curUser.name, id = gi.curUser.email;
		J7Click(Drawn("Main_Btn_Option_no"));
		Await(() => Application.loadedLevelName == "option" && Drawn("Btn_Login_facebook_no") != null);
		Click(Drawn("Btn_Login_facebook_no"));
		Await(() => Drawn("gui/Btn_Yes_no") != null);
		Click(Drawn("gui/Btn_Yes_no"));

		// The scene signs in through Facebook at once and again after each cancel; the close key works between two answers.
		Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == "guest2join" && gi.dlgNotify.IsShow(), 30));
		Assert.Contains(GUI.draws, d => d.text == gi.GetText(gi.TXT_FACEBOOK_LOGIN_CANCEL));
		GameHost.RunUntil(() => false, 0.3);
		Click(Drawn("gui/Popup_Bg"));
		Assert.True(GameHost.RunUntil(() => gi.isInputAvail, 2));
		GameHost.Command("key Escape");
		Assert.True(GameHost.RunUntil(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_CANCEL_REAL_JOIN)), 2));
		GameHost.RunUntil(() => false, 0.3);
		Click(Drawn("gui/Btn_Ok_no"));

		// Leaving ends the scene's sign-in: no later answer reaches main or changes the guest, whom the options show and save.
		Await(() => Application.loadedLevelName == "main");
		J7MainIdle(gi, true);
		Assert.DoesNotContain(GUI.draws, d => d.text == gi.GetText(gi.TXT_FACEBOOK_LOGIN_CANCEL));
		Assert.True(gi.isOnline);
		Assert.Equal(name, gi.curUser.name);
		Assert.Equal(id, gi.curUser.email);
		J7Click(Drawn("Main_Btn_Option_no"));
		Await(() => Application.loadedLevelName == "option" && GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_GUEST_LOGON)));
		Click(Drawn("gui/Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		J7MainIdle(gi, true);

		// the next start logs the saved guest in
		J7QuitAndStartAgain(gi);
		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "main" && gi.isOnline);
		Assert.Equal(game_info.ID_TYPE_GUEST, gi.curUser.idType);
		Assert.Equal(name, gi.curUser.name);
		J7MainIdle(gi, true);
	}

	// Job 19: a connection that breaks under the game is made again by the library, which logs in again; the next request is answered.
	[Fact]
	public void BrokenConnectionIsLoggedInAgainUnseen()
	{
		game_info gi = J7AtMain();
		// the game's socket reports a failed read, as it does when the network drops under it
		object socket = typeof(DraririaProxyServer).GetField("m_socket", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DraririaProxyServer.Instance);
		((Delegate)socket.GetType().GetField("m_errHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(socket)).DynamicInvoke(ERR_CODE.ERR_NETWORK_IO_READ);

		J7Record(gi, true);
		Assert.True(gi.isOnline);
		Assert.False(gi.dlgNotify.IsShow());
	}

	// Job 19: when the server closes the connection the game says so and goes offline; the next online menu asks to log in again.
	[Fact]
	public void ClosedConnectionIsReportedAndLoggedInAgainOnRequest()
	{
		game_info gi = J7AtMain();
		DraririaProxyServer.Instance.CloseConnection();
		Await(() => !gi.isOnline && gi.dlgNotify.IsShow());
		Assert.Contains(GUI.draws, d => d.text == gi.GetText(gi.TXT_CONNECTION_FAILED));
		Click(Drawn("gui/Popup_Bg"));
		Await(() => gi.isInputAvail);

		J7Click(Drawn("Main_Btn_Record_no"));
		Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_TRY_LOGIN)));
		Click(Drawn("gui/Btn_Yes_no"));
		J7Record(gi, false);
		Assert.True(gi.isOnline);
		// the login's notice, shown when main opens again
		Application.LoadLevel("main");
		J7MainIdle(gi, true);
	}

	// Main's record panel, filled from the server's answer (its request must be answered), then closed.
	static void J7Record(game_info gi, bool open)
	{
		if (open)
			J7Click(Drawn("Main_Btn_Record_no"));
		Await(() => gi.mainMode == game_info.MAINMODE_RECORD && GUI.draws.Any(d => d.text == "Total number of matches") && Drawn("gui/Btn_Close_no") != null);
		Click(Drawn("gui/Btn_Close_no"));
		Await(() => gi.mainMode == game_info.MAINMODE_NONE);
	}

	// Job 19: the other player in the VS room leaves it: the game hears of it, goes back to the lobby and says so.
	// (The game's own hearing of a player joining and chatting is in JobsJ4Tests' lobby and match.)
	[Fact]
	public void OpponentLeavingTheRoomIsReportedInTheLobby()
	{
		game_info gi = J7AtMain();
		using (J4Player other = new J4Player(m_run.servers, "J7Leaver"))
		{
			J4EnterLobby(gi, "J7Leaver");
			other.server.Me.JoinMatchUpRoom();
			other.Await(NOTIFY_EVENT_CODE.DRARIRIA_JOIN_MATCHUP_ROOM);
			J4ClickMiddle(Drawn("Btn_QuickStart_no"));
			Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null);

			other.server.Me.ExitMatchUpRoom();
			other.Await(NOTIFY_EVENT_CODE.DRARIRIA_EXIT_MATCHUP_ROOM);
			// before their duel, so the game wins the channel's DP
			string advantage = string.Format(gi.GetText(gi.TXT_VSUSER_GAME_ADVANTAGE), gi.DpsAdd(gi.channelType));
			Await(() => Application.loadedLevelName == "lobby" && GUI.draws.Any(d => d.text == advantage));
			J7CloseNotice();
			Await(() => gi.isInputAvail && Drawn("Sub_Title_Lobby") != null);
			J4LeaveLobby(gi);
		}
		J7MainIdle(gi, true);
	}

	// AtMain, with main's offer of the tutorial (made each time main opens until the tutorial is played or turned off) declined.
	static game_info J7AtMain()
	{
		bool opens = Application.loadedLevelName != "main";
		game_info gi = AtMain();
		J7MainIdle(gi, opens);
		return gi;
	}

	static void J7MainIdle(game_info gi, bool opened)
	{
		MainNotice(gi);
		if (gi.storyClearFlags[0] > 0 || !GameHost.RunUntil(() => GUI.draws.Any(d => d.text == "No, Thanks"), opened ? 10 : 0))
			return;
		// (one already answered may be fading out)
		Settle();
		GUIDrawRecord no = GUI.draws.FirstOrDefault(d => d.text == "No, Thanks");
		if (no != null)
			Click(no);
		Await(() => gi.isInputAvail);
	}

	// From main: Escape, quit (which logs out), then the next start's login screen.
	static void J7QuitAndStartAgain(game_info gi)
	{
		GameHost.Command("key Escape");
		Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_QUIT)));
		Click(Drawn("gui/Btn_Ok_no"));
		Await(() => EngineHost.quitRequested && !gi.isOnline);
		EngineHost.quitRequested = false;
		Application.LoadLevel("login");
		Await(() => Drawn("Login_Btn_guest_no") != null && gi.isInputAvail);
		// the login screen signs a Facebook user in at once: the stand-in answers cancelled
		if (gi.curUser.idType == game_info.ID_TYPE_FACEBOOK)
			J7AwaitMessage(gi, gi.GetText(gi.TXT_FACEBOOK_LOGIN_CANCEL));
	}

	static void J7AwaitMessage(game_info gi, string text)
	{
		Await(() => gi.dlgNotify.IsShow());
		Assert.Contains(GUI.draws, d => d.text == text);
		Click(Drawn("gui/Popup_Bg"));
		Await(() => gi.isInputAvail);
	}

	// A notice takes a tap once it has faded in.
	static void J7CloseNotice()
	{
		GUIDrawRecord d = Drawn("gui/Popup_Bg");
		GameHost.RunUntil(() => false, 0.3);
		Click(d);
	}

	// The middle of a button whose blank art overlaps its neighbours' edges.
	static void J7Click(GUIDrawRecord d)
	{
		Assert.NotNull(d);
		Assert.True(GameHost.Command(string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2)));
		GameHost.RunUntil(() => false, 0.2);
	}
}
