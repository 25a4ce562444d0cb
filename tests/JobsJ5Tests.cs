using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 13 and 16: the arcade match against the AI, and the tutorial. Each test leaves the guest in main.
// In the stand-in no batted ball lands anywhere (no physics, blank stadium), so the player lets every pitch go.
public partial class HostTests
{
	// Job 13: main's arcade button, the arcade screen, the duel against the AI pitcher; five strikes end it, the result screen shows
	// the reward and the result is saved on the server; exit leads back to the arcade screen and its back button to main.
	[Fact]
	public void ArcadeMatchAgainstTheAiEndsWithItsRewardAndTheResultSaved()
	{
		game_info gi = AtMain();
		J5MainIdle(gi);
		Click(J5Arcade());
		Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null && gi.isInputAvail);
		Assert.Equal(game_info.GAMEMODE_SINGLE, gi.gameMode);
		NetAdaptor net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		string exp = gi.curChar.exp + " (+0)", tokens = gi.curUser.GetGold() + "(+0)";

		Click(Drawn("Btn_DuelStart_no"));
		Assert.True(GameHost.RunUntil(() => Drawn("Btn_Exit_no") != null, 50));
		GameState state = GameObject.FindWithTag("MainCamera").GetComponent<game_controller>().gameState;
		Assert.Equal(5, state.GetOuts());
		Assert.Equal(0, state.GetScore());
		Assert.NotNull(J5Label("EXP"));
		Assert.NotNull(J5Label(exp));
		Assert.NotNull(J5Label(tokens));

		// The result goes to the server under the game's "saving" notice, which the reply closes (no reply: the time-out code).
		string saving = gi.GetText(gi.TXT_SAVING_TO_SERVER);
		Assert.True(GameHost.RunUntil(() => J5Label(saving) != null, 5));
		Await(() => J5Label(saving) == null && gi.isInputAvail);
		Assert.Equal(0, net.errCode);

		Click(Drawn("Btn_Exit_no"));
		Await(() => Application.loadedLevelName == "single" && Drawn("Btn_DuelStart_no") != null && gi.isInputAvail);
		Click(Drawn("Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
	}

	// Job 16: main offers the tutorial; it opens on its explanation, its goal and the AI's pitches, and the game's pause leaves it
	// for main. Turning the offer off ("do not display again") is kept on the server: main offers it no more.
	[Fact]
	public void TutorialOfferedInMainRunsItsFirstStageAndCanBeTurnedOff()
	{
		game_info gi = AtMain();
		// A device on which the tutorial is not played yet (the story tests open later episodes on it).
		gi.storyClearFlags[0] = Math.Min(gi.storyClearFlags[0], 0);
		gi.SaveStoryInfo();
		J5AwaitTutorialOffer(gi);
		Click(J5Label("Yes, I Agree"));
		Await(() => Application.loadedLevelName == "single" && J5Label("Learn how to play by viewing the following tips.") != null);
		Assert.NotNull(GameObject.Find("Story"));
		Click(J5Label("Learn how to play by viewing the following tips."));
		Await(() => J5Label("Achieve more than 3 hits or homeruns out of 10 pitches") != null);
		Click(J5Label("Achieve more than 3 hits or homeruns out of 10 pitches"));
		Await(() => J5Label("3 hits or homeruns") != null && gi.isInputAvail);
		Assert.True(GameHost.RunUntil(() => Drawn("strike") != null, 15));

		GameHost.Command("key Escape");
		Await(() => J5Label("\n" + gi.GetText(gi.TXT_ASK_EXIT)) != null);
		Click(Drawn("gui/Btn_Yes_no"));
		Await(() => Application.loadedLevelName == "main");
		Assert.Null(GameObject.Find("Story"));

		// Offered again; ticked off and declined, which records it on the server.
		J5AwaitTutorialOffer(gi);
		Click(Drawn("gui/Option_CheckBox_Bg"));
		Click(J5Label("No, Thanks"));
		Await(() => gi.isInputAvail && gi.storyClearFlags[0] == 1);
		J5MainIdle(gi);

		// Next visit: the flag read back from the server keeps the offer away.
		gi.storyClearFlags[0] = 0;
		Application.LoadLevel("main");
		Await(() => Application.loadedLevelName == "main");
		Assert.False(GameHost.RunUntil(() => J5Label("Yes, I Agree") != null, 8));
		Assert.Equal(1, gi.storyClearFlags[0]);
	}

	// Main's offers on opening (the tutorial until it is played or turned off, the guest's once a session) declined, the menu idle.
	static void J5MainIdle(game_info gi)
	{
		MainNotice(gi);
		while (GameHost.RunUntil(() => J5Label("No, Thanks") != null || Drawn("gui/Btn_No_no") != null, 5))
		{
			Settle();
			GUIDrawRecord no = J5Label("No, Thanks") ?? Drawn("gui/Btn_No_no");
			if (no != null)
				Click(no);
			Await(() => gi.isInputAvail);
		}
		Await(() => J5Arcade() != null && gi.isInputAvail);
	}

	// Main makes its tutorial offer each time it opens (a main already open is opened again, as AtMain does).
	static void J5AwaitTutorialOffer(game_info gi)
	{
		if (!GameHost.RunUntil(() => J5Label("Yes, I Agree") != null, 8))
		{
			Application.LoadLevel("main");
			Assert.True(GameHost.RunUntil(() => J5Label("Yes, I Agree") != null, 30));
		}
		Settle();
	}

	// The side menu's arcade button, which blinks (its pressed look) while the menu points the player to it.
	static GUIDrawRecord J5Arcade()
	{
		return GUI.draws.FirstOrDefault(d => d.texture == "Btn_Arcade_no" || d.texture == "Btn_Arcade_pr");
	}

	static GUIDrawRecord J5Label(string text)
	{
		return GUI.draws.LastOrDefault(d => d.kind == "label" && d.text == text);
	}
}
