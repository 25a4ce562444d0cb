using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Lhotse;
using Servers;
using UnityEngine;
using Xunit;

// Jobs 11 and 12: the lobby and the VS user match. The opponent is a second player made from the game's own network library.
public partial class HostTests
{
	// Job 11: the channel list, a channel's lobby listing the other player, a match-up the other player refuses,
	// a quick match with the other player into the VS room, back to the lobby and out of the channel.
	[Fact]
	public void LobbyListsTheOtherPlayerAndQuickMatchesIntoTheRoom()
	{
		game_info gi = AtMain();
		using (J4Player other = new J4Player(m_run.servers, "J4Lobby"))
		{
			J4EnterLobby(gi, "J4Lobby");

			// A match-up asked of the other player, who refuses: the game's message.
			J4ClickRow("J4Lobby");
			Await(() => J4Label("[J4Lobby]") != null && Drawn("gui/Btn_Ok_no") != null);
			Click(Drawn("gui/Btn_Ok_no"));
			other.Await(NOTIFY_EVENT_CODE.USER_REQUESTED_MATCHUP);
			other.server.Me.ResponseMatchUp(false);
			Await(() => J4Label(gi.GetText(gi.TXT_INVITE_REJECT)) != null);
			Click(Drawn("gui/Popup_Bg"));
			Await(() => gi.isInputAvail);

			// Quick match: the other player waits, the game's quick start joins it.
			other.server.Me.JoinMatchUpRoom();
			other.Await(NOTIFY_EVENT_CODE.DRARIRIA_JOIN_MATCHUP_ROOM);
			J4ClickMiddle(Drawn("Btn_QuickStart_no"));
			Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null && Drawn("gui/Btn_Back_no") != null);
			Assert.Equal("J4Lobby", gi.oppUser.name);
			Assert.Equal(game_info.GAMEMODE_VS_USER, gi.gameMode);

			J4LeaveRoomAndChannel(gi);
			other.Await(NOTIFY_EVENT_CODE.USER_EXITED_ROOM);
		}
	}

	// Job 12: a match-up the other player asks for, answered yes; chat both ways in the room; both ready; the game's pitch and
	// swing reach the other player; the other player's hit takes all the game's HP: the game's result, the record lost and the DP.
	[Fact]
	public void VsUserMatchPlaysThroughTheServerToTheResultAndRecord()
	{
		game_info gi = AtMain();
		using (J4Player other = new J4Player(m_run.servers, "J4Match"))
		{
			J4EnterLobby(gi, "J4Match");

			other.server.Me.RequestMatchUp(GameObject.Find("Network").GetComponent<NetCore>().server.Me.UserSN);
			Await(() => J4Label("[J4Match]") != null && Drawn("gui/Btn_Ok_no") != null);
			Click(Drawn("gui/Btn_Ok_no"));
			Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null && Drawn("gui/Btn_Back_no") != null);
			// the game's record and DP as the room read them (a forfeit in an earlier room moved the DP)
			int lose = gi.curUser.lose, dp = gi.curUser.dp;
			// the opponent's pitcher is the other player's character (type 2)
			Assert.Equal("Johnson", gi.pitcherName);

			// Chat: the other player's line reaches the room's chat, the room's line reaches the other player.
			GameObject room = GameObject.FindWithTag("MainCamera");
			other.server.Me.ChatMessage("J4 hello");
			FieldInfo heard = typeof(gui_vs_chat).GetField("chatOppMessage", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.True(GameHost.RunUntil(() => (string)heard.GetValue(room.GetComponent<gui_vs_chat>()) == "J4 hello", 10));
			room.SendMessage("SendChatMessage", "J4 hi");
			Assert.Equal("J4 hi", other.Await(NOTIFY_EVENT_CODE.USER_CHATTED));

			// Both ready: the match starts; the other player has loaded.
			other.server.Me.CharacterSlots[1].Character.SetReady();
			J4ClickMiddle(Drawn("Btn_DuelStart_no"));
			other.Await(NOTIFY_EVENT_CODE.MATCHUP_GAME_STARTED);
			other.server.Me.SignalOthers((uint)game_info.SIGNAL_VS_LOAD_COMPLETE);

			// The game's pitcher throws, its batter swings: both reach the other player, then the result.
			other.Await(NOTIFY_EVENT_CODE.USER_PLAYED_PITCHING);
			Assert.True(GameHost.RunUntil(() => GameObject.FindWithTag("Ball") != null && GameObject.FindWithTag("Ball").GetComponent<pitch_movement>().isMoving, 10));
			J4ClickMiddle(Drawn("swing"));
			other.Await(NOTIFY_EVENT_CODE.USER_PLAYED_SWING);
			other.Await(NOTIFY_EVENT_CODE.USER_PLAYED_RESULT);

			// The other player's hit scores the game's whole HP: the server closes the match, the game shows its result.
			other.server.Me.CharacterSlots[1].Character.PlayResult(new ResultData { Result = 1, Score = (uint)gi.curChar.vsHP });
			other.Await(NOTIFY_EVENT_CODE.MATCHUP_GAME_CLOSED);
			Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null && Drawn("gui/Btn_Back_no") != null);
			Assert.Equal(1, gi.vsWinSlot);
			Assert.Equal(lose + 1, gi.curUser.lose);
			// the first channel's DP for a loss (stubs/Servers/data.json)
			Assert.Equal(-5, gi.youResultInfo.dpPlus);
			Assert.Equal(dp - 5, gi.curUser.dp);

			J4LeaveRoomAndChannel(gi);
		}
	}

	// The main scene's side menu VS button, the channel list (the five channels, the last open to all titles), the first channel's lobby.
	static void J4EnterLobby(game_info gi, string other)
	{
		GameHost.RunUntil(() => Drawn("gui/Btn_Close_no") != null, 5);
		if (Drawn("gui/Btn_Close_no") != null)
			Click(Drawn("gui/Btn_Close_no"));
		// the side menu's button (it blinks, pressed look, while the menu points the player to it)
		Func<GUIDrawRecord> vs = () => GUI.draws.FirstOrDefault(d => d.texture == "Btn_VSuser_no" || d.texture == "Btn_VSuser_pr");
		Await(() => gi.isInputAvail && vs() != null);
		Assert.True(GameHost.RunUntil(() => vs() != null, 5));
		J4ClickMiddle(vs());
		Await(() => Application.loadedLevelName == "lobby" && GUI.draws.Count(d => d.texture == "Sub_Channel_btn_no") == 5 && J4Label("All") != null);
		J4ClickMiddle(Drawn("Sub_Channel_btn_a_no"));
		Await(() => Drawn("Sub_Title_Lobby") != null && J4Label(other) != null && gi.isInputAvail);
		Assert.Equal(0, gi.channelType);
	}

	// The VS room's back button (asked and answered yes) to the lobby, then out of the channel to main.
	static void J4LeaveRoomAndChannel(game_info gi)
	{
		Click(Drawn("gui/Btn_Back_no"));
		Await(() => Drawn("gui/Btn_Ok_no") != null);
		Click(Drawn("gui/Btn_Ok_no"));
		Await(() => Application.loadedLevelName == "lobby" && Drawn("Sub_Title_Lobby") != null && gi.isInputAvail);
		J4LeaveLobby(gi);
	}

	// The lobby's back button out of the channel to the channel list, then the channel list's back button to main.
	static void J4LeaveLobby(game_info gi)
	{
		J4ClickMiddle(Drawn("Btn_Back_no"));
		Await(() => Drawn("Sub_Title_Channel") != null && GUI.draws.Count(d => d.texture == "Sub_Channel_btn_no") == 5 && gi.isInputAvail);
		GameHost.RunUntil(() => false, 0.5);
		J4ClickMiddle(Drawn("Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
	}

	// A user list row, left of its rival button (the blank art makes that button overlap the row).
	static void J4ClickRow(string name)
	{
		GUIDrawRecord row = Drawn("Sub_Lobby_List_01");
		Assert.NotNull(J4Label(name));
		J4ClickAt(row.rect.x + row.rect.width * 0.7f, row.rect.y + row.rect.height / 2);
	}

	static void J4ClickMiddle(GUIDrawRecord d)
	{
		Assert.NotNull(d);
		J4ClickAt(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
	}

	static void J4ClickAt(float x, float y)
	{
		Assert.True(GameHost.Command(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", x, y)));
		GameHost.RunUntil(() => false, 0.2);
	}

	static GUIDrawRecord J4Label(string text)
	{
		return GUI.draws.FirstOrDefault(d => d.kind == "label" && d.text != null && d.text.Contains(text));
	}

	// The other player: registered, logged in, with a character, in the first channel. Its events are collected as the library
	// reports them; waiting for one runs the game's frames meanwhile.
	sealed class J4Player : IDisposable
	{
		public readonly DraririaProxyServer server = (DraririaProxyServer)Activator.CreateInstance(typeof(DraririaProxyServer), true);
		readonly List<KeyValuePair<NOTIFY_EVENT_CODE, object>> m_events = new List<KeyValuePair<NOTIFY_EVENT_CODE, object>>();
		readonly int m_rankingPort;

		public J4Player(StandIn servers, string nickname)
		{
			m_rankingPort = servers.RankingPort;
			server.Initialize("127.0.0.1", servers.GamePort, 5000, 60 * 1000, 4);
			server.NotifyHandler = (code, err, data) =>
			{
				lock (m_events)
					m_events.Add(new KeyValuePair<NOTIFY_EVENT_CODE, object>(err == 0 ? code : NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER, data));
			};
			User user = new User { TypeCode = 1, UserID = nickname + "@j4", Pwd = "pass1234", Nickname = nickname, CountryCode = 82 };
			server.RegisterUser(user);
			server.Login(user);
			Await(NOTIFY_EVENT_CODE.DRARIRIA_LOGIN);
			server.Me.CreateCharacter(1, new Character(0) { CTCode = 2 });
			Await(NOTIFY_EVENT_CODE.DRARIRIA_CREATE_CHARACTER);
			server.Me.EnterChannel(CHANNEL_TYPE.SINGLE_A);
			Await(NOTIFY_EVENT_CODE.DRARIRIA_ENTER_CHANNEL);
		}

		// The event's data, once it has come (within 30 s); an error or a lost connection fails.
		public object Await(NOTIFY_EVENT_CODE code)
		{
			object data = null;
			bool got = GameHost.RunUntil(() =>
			{
				lock (m_events)
				{
					int at = m_events.FindIndex(e => e.Key == code || e.Key == NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER);
					if (at < 0)
						return false;
					Assert.Equal(code, m_events[at].Key);
					data = m_events[at].Value;
					m_events.RemoveRange(0, at + 1);
					return true;
				}
			}, 30);
			Assert.True(got, "no " + code);
			return data;
		}

		// The ranking connection is one a process (LhotseProxyServer.Instance): this player's login took its handler and Uninitialize
		// closes it, so it is opened again for the game, as the game's login opens it. The item shop is one a process too: this
		// player's Initialize took it, so it is given back to the game's server.
		public void Dispose()
		{
			server.Uninitialize();
			ItemShop.Instance.SetServer(DraririaProxyServer.Instance);
			GameObject net = GameObject.Find("Network");
			LhotseProxyServer.Instance.Initialize(BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0), m_rankingPort, net.GetComponent<NetAdaptor>().timeOut, 60 * 1000);
			LhotseProxyServer.Instance.NotifyHandler = net.GetComponent<NetCore>().NotifyEvent;
		}
	}
}
