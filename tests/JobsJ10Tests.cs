using BrateBex.Game.Drariria.CommGame2Drariria;
using UnityEngine;
using Xunit;

// The lobby's rival list: a rival waiting in the channel asked for a match-up from its row; out of it, removed from the list.
public partial class HostTests
{
	// The other player, added as a rival with its recommend row's rival button, is listed waiting in the rival tab; its row asks to invite
	// (the other player is asked, and refuses); out of the channel, its row tells so, and the remove choice, asked and answered yes, takes it
	// off the list.
	[Fact]
	public void LobbyRivalListRowInvitesAndRemovesTheRival()
	{
		game_info gi = AtMain();
		using (J4Player other = new J4Player(m_run.servers, "J10Rival"))
		{
			J4EnterLobby(gi, "J10Rival");

			// the rival button right of the row's tap area (the left 80% of the row)
			GUIDrawRecord add = Drawn("gui/Rank_Btn_Rival_no");
			J4ClickAt(add.rect.x + add.rect.width * 0.9f, add.rect.y + add.rect.height / 2);
			Await(() => J4Label("[J10Rival]\n" + gi.GetRivalPopText(6)) != null);
			Click(Drawn("gui/Popup_Bg"));
			Await(() => gi.isInputAvail);

			J4ClickMiddle(Drawn("Sub_Lobby_Btn_RivalList"));
			Await(() => Drawn("Sub_Lobby_Btn_RivalList_se") != null && J4Label("J10Rival") != null && Drawn("gui/lobby_indicator_ready") != null);

			J4ClickRow("J10Rival");
			Await(() => J4Label("[J10Rival]\n" + gi.GetText(gi.TXT_REQUEST_MATCHUP)) != null && Drawn("gui/Btn_Delete_rival_no") != null);
			Click(Drawn("gui/Btn_Ok_no"));
			other.Await(NOTIFY_EVENT_CODE.USER_REQUESTED_MATCHUP);
			other.server.Me.ResponseMatchUp(false);
			Await(() => J4Label(gi.GetText(gi.TXT_INVITE_REJECT)) != null);
			Click(Drawn("gui/Popup_Bg"));
			Await(() => gi.isInputAvail);

			// out of the channel: listed logged in (state 1), its row tells so and offers the remove choice
			other.server.Me.ExitChannel();
			other.Await(NOTIFY_EVENT_CODE.DRARIRIA_EXIT_CHANNEL);
			Await(() => Drawn("gui/lobby_indicator_on") != null && gi.isInputAvail);
			J4ClickRow("J10Rival");
			Await(() => J4Label(gi.GetText(gi.TXT_RIVAL_CHANNEL_OFF)) != null);
			Click(Drawn("gui/Btn_Delete_rival_no"));
			Await(() => J4Label("[J10Rival]\n" + gi.GetRivalPopText(5)) != null);
			Click(Drawn("gui/Btn_Ok_no"));
			Await(() => gi.isInputAvail && Drawn("Sub_Lobby_Btn_RivalList_se") != null && J4Label("J10Rival") == null);

			J4LeaveLobby(gi);
		}
	}
}
