using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 9, 10 and 17: the ranking lists, the rival list, the options. Each test leaves the guest logged in, in main.
public partial class HostTests
{
	// Job 9: the rank scene's world list from the ranking server ranks the players by their DP, each row showing it; an arcade
	// result sent (as an arcade game's end sends it) puts the player on the arcade list, with the stadium it was played in.
	[Fact]
	public void RankingListsThePlayersByDpAndByArcadeScore()
	{
		game_info gi = J2AtMain();
		string me = gi.curUser.name;
		NetAdaptor net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		GameState gs = new GameState();
		gs.Reset();
		gs.SetScore(99);
		// played in stadium D: the stage the arcade sets when its slider's stadium 204 is picked
		string stage = gi.defaultStageName;
		gi.defaultStageName = gi.ItemCode2StageName(204);
		J3Run(net, net.SendArcadeResult(gs));
		gi.defaultStageName = stage;

		J2FromMain("Main_Btn_Rank", "rank");
		Await(() => rank_controller.rankState == rank_controller.RANK_STATE_WORLD && GUI.draws.Any(d => d.text == me));
		// the player's row (or the top one's head) shows the DP beside the name
		string dp = "DP " + game_info.Num2Comma3(gi.curUser.dp);
		Assert.Contains(GUI.draws, n => n.text == me && GUI.draws.Any(d => d.text == dp && Math.Abs(d.rect.y - n.rect.y) < 10));
		Assert.Equal(gi.listRanking.Select(r => r.dp).OrderByDescending(p => p), gi.listRanking.Select(r => r.dp));

		Click(Drawn("Rank_Menu_Arcade_no"));
		Await(() => rank_controller.rankState == rank_controller.RANK_STATE_ARCADE && gi.listRanking.Any(r => r.name == me && r.dp >= 99)
			&& GUI.draws.Any(d => d.text == me));
		Assert.Equal(204, gi.listRanking.First(r => r.name == me).stadium);
		Click(Drawn("Rank_Btn_Back_no"));
		J2Until(() => Application.loadedLevelName == "main");
		J2MainIdle(gi, true);
	}

	// Job 10: a rival added by nickname (the request the VS match's rival button sends) is listed in the rival scene and deleted there.
	[Fact]
	public void RivalAddedByNicknameIsListedAndDeleted()
	{
		game_info gi = AtMain();
		NetAdaptor net = GameObject.Find("Network").GetComponent<NetAdaptor>();
		// another player, registered on the game's connection as the sign-up does it (the login stays)
		J3Run(net, net.RegisterUser((byte)game_info.ID_TYPE_GUEST, 4, "J3RivalID", "111111", "J3Rival"));
		J3Run(net, net.SendAddRivalName("J3Rival"));
		Assert.Equal(0, net.errCode);

		// The game loads the rival scene only after a daily match, which nothing starts.
		J3MainMenu(gi);
		Application.LoadLevel("rival");
		Await(() => GUI.draws.Any(d => d.text == "J3Rival") && gi.isInputAvail);
		// A row's delete button lies beyond the list's view with the blank art (the view is as wide as its 64-pixel
		// background), so this sends what the delete popup's OK sends for the first row.
		GameObject.FindWithTag("MainCamera").SendMessage("SetFriendsDelete");
		Await(() => gi.listRivals.name.Count == 0 && gi.isInputAvail);
		Assert.DoesNotContain(GUI.draws, d => d.text == "J3Rival");

		Click(Drawn("Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
	}

	// Job 17: the sound volume and the opponent view (PIP) set in the options are kept: saved on leaving, shown again.
	[Fact]
	public void OptionsKeepTheSoundVolumeAndThePipSetting()
	{
		game_info gi = AtMain();
		play_sound sfx = GameObject.Find("SFX").GetComponent<play_sound>();
		string saved = Path.Combine(Application.persistentDataPath, "gameinfo.sav");
		J3MainMenu(gi);
		J3Click(Drawn("Main_Btn_Option_no"));
		Await(() => Application.loadedLevelName == "option" && Drawn("gui/Btn_Back_no") != null && gi.isInputAvail);

		// The page's buttons in order: PIP on and off, then the ten steps of the sound gauge. A step's top edge:
		// the blank art's music gauge below overlaps the rest of it.
		GUIDrawRecord[] buttons = GUI.draws.Where(d => d.kind == "button").ToArray();
		J3Click(buttons[1]);
		J3Click(buttons[2 + 6].rect.x + buttons[2 + 6].rect.width / 2, buttons[2 + 6].rect.y + 4);
		Assert.False(gi.isPIP);
		Assert.Equal(0.7f, sfx.GetSFXVolume(), 3);

		DateTime before = File.GetLastWriteTimeUtc(saved);
		Click(Drawn("gui/Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		Assert.True(File.GetLastWriteTimeUtc(saved) > before);

		// Shown again as set: seven steps of the sound gauge, the check on "PIP off"; PIP back on.
		J3MainMenu(gi);
		J3Click(Drawn("Main_Btn_Option_no"));
		Await(() => Application.loadedLevelName == "option" && Drawn("gui/Btn_Back_no") != null && gi.isInputAvail);
		buttons = GUI.draws.Where(d => d.kind == "button").ToArray();
		Assert.Equal(7, GUI.draws.Count(d => d.texture == "Option_Sound_Gauge" && d.rect.y == buttons[2].rect.y));
		Assert.Contains(GUI.draws, d => d.texture == "Option_Check" && d.rect.x == buttons[1].rect.x);
		J3Click(buttons[0]);
		Click(Drawn("gui/Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		Assert.True(gi.isPIP);
	}

	// The main menu, with the tutorial offer closed: main makes it on each visit until the tutorial is played.
	static void J3MainMenu(game_info gi)
	{
		GameHost.RunUntil(() => Drawn("gui/Btn_Close_no") != null, 5);
		if (Drawn("gui/Btn_Close_no") != null)
			Click(Drawn("gui/Btn_Close_no"));
		Await(() => gi.isInputAvail);
	}

	// The middle of a drawn button (the blank art makes the main menu's small buttons overlap at their edges).
	static void J3Click(GUIDrawRecord d)
	{
		Assert.NotNull(d);
		J3Click(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
	}

	static void J3Click(float x, float y)
	{
		Assert.True(GameHost.Command(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", x, y)));
		GameHost.RunUntil(() => false, 0.2);
	}

	// A request of the game's network adaptor, to its reply.
	static void J3Run(MonoBehaviour on, IEnumerator request)
	{
		bool done = false;
		on.StartCoroutine(J3Then(on, request, () => done = true));
		Assert.True(GameHost.RunUntil(() => done, 30));
	}

	static IEnumerator J3Then(MonoBehaviour on, IEnumerator request, Action then)
	{
		yield return on.StartCoroutine(request);
		then();
	}
}
