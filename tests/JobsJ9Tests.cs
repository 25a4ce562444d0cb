using BrateBex.Game.Drariria.CommGame2Drariria;
using UnityEngine;
using Xunit;

// The VS room's chat screen (the other player's line, the rival button) and a forfeit settled on the server.
public partial class HostTests
{
	// Quick matched into the room with the other player: its chat line drawn on the room's chat screen; the room's rival button adds it
	// as a rival; leaving before a match, as the game warns, moves both players' DP by the amounts the game announces.
	[Fact]
	public void VsRoomChatScreenRivalButtonAndForfeit()
	{
		game_info gi = AtMain();
		NetAdaptor net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		using (J4Player other = new J4Player(m_run.servers, "J9Rival"))
		{
			J4EnterLobby(gi, "J9Rival");
			other.server.Me.JoinMatchUpRoom();
			other.Await(NOTIFY_EVENT_CODE.DRARIRIA_JOIN_MATCHUP_ROOM);
			J4ClickMiddle(Drawn("Btn_QuickStart_no"));
			Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null && Drawn("gui/Rank_Btn_rival_no") != null);
			int mine = gi.curUser.dp, theirs = gi.oppUser.dp;

			other.server.Me.ChatMessage("J9 hello");
			Assert.True(GameHost.RunUntil(() => J4Label("J9 hello") != null, 10));

			Click(Drawn("gui/Rank_Btn_rival_no"));
			Await(() => J4Label("[J9Rival]\n" + gi.GetRivalPopText(6)) != null);
			Click(Drawn("gui/Popup_Bg"));
			Await(() => gi.isInputAvail);

			Click(Drawn("gui/Btn_Back_no"));
			Await(() => J4Label(string.Format(gi.GetText(gi.TXT_VSUSER_GAME_PENALTY), gi.DpsLose(gi.channelType))) != null);
			Click(Drawn("gui/Btn_Ok_no"));
			other.Await(NOTIFY_EVENT_CODE.USER_EXITED_ROOM);
			Assert.Equal(theirs + int.Parse(gi.DpsAdd(gi.channelType)), (int)other.server.Me.DuelPoint);
			Await(() => Application.loadedLevelName == "lobby" && Drawn("Sub_Title_Lobby") != null && gi.isInputAvail);
			Assert.NotNull(J4Label("DP  " + game_info.Num2Comma3(mine - int.Parse(gi.DpsLose(gi.channelType)))));
			J3Run(net, net.SendDeleteRival(other.server.Me.UserSN));
			J4LeaveLobby(gi);
		}
	}
}
