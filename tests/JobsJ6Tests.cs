using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Story mode (the story scene): a chapter's talk advancing on touch, its match, and a cleared chapter's record and reward.
public partial class HostTests
{
	[Fact]
	public void StoryFirstChapterTalksOnTouchAndLoadsItsMatch()
	{
		game_info gi = AtMain();
		StoryOpenEpisode(gi, 0);
		Click(GUI.draws.First(d => d.text == "Chapter-1"));
		Await(() => GUI.draws.Any(d => d.text == "He's late…"));
		GameHost.Command("click 640 400");
		Assert.True(GameHost.RunUntil(() => GUI.draws.Any(d => d.text != null && d.text.StartsWith("Let's give him a chance.")), 10));

		// The rest of the talk, then the tryout match with the chapter's own opening (its tips, then the goal).
		StoryTouchUntil(() => Application.loadedLevelName == "single" && GUI.draws.Any(d => d.text == "3 hits or homeruns"), 50);
		Assert.Equal(game_info.GAMEMODE_SINGLE, gi.gameMode);
		Assert.Equal("Anderson", gi.curChar.charName);

		Application.LoadLevel("main");
		Await(() => Application.loadedLevelName == "main");
	}

	[Fact]
	public void StoryChapterClearSendsItsRecordAndPaysItsReward()
	{
		game_info gi = AtMain();
		// A device on which episode 2 is open (its chapter 1 is all talk: at its end the chapter is cleared with a gold ball).
		gi.storyClearFlags[1] = Math.Max(gi.storyClearFlags[1], 0);
		gi.SaveStoryInfo();
		StoryOpenEpisode(gi, 1);
		int gold = gi.curUser.GetGold();
		Click(GUI.draws.First(d => d.text == "Chapter-1"));
		StoryTouchUntil(() => Drawn("Btn_Exit_no") != null, 40);
		Assert.Contains(GUI.draws, d => d.text == "Bonus for clearing the chapter +25 Tokens\n");
		// The record goes to the server, whose reply carries the money with the chapter's reward.
		Await(() => gi.curUser.GetGold() == gold + 25);
		Assert.Equal(3, gi.GetStoryArchive(1, 0));

		Click(Drawn("Btn_Exit_no"));
		Await(() => Drawn("Sub_Title_Story") != null && GUI.draws.Any(d => d.text == "Chapter-2"));
		Click(Drawn("Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
	}

	// The story scene on an episode's page. The game offers no way in from main (its story button stands off screen and leads
	// to the tutorial), so it is loaded as the login scene would.
	static void StoryOpenEpisode(game_info gi, int episode)
	{
		Application.LoadLevel("story");
		Await(() => Drawn("Sub_Title_Story") != null && GUI.draws.Any(d => d.text == "Chapter-1"));
		// main's guest notice, if it was still open
		if (Drawn("gui/Btn_No_no") != null)
			Click(Drawn("gui/Btn_No_no"));
		while (gi.selectedEpisode != episode)
		{
			Click(Drawn(gi.selectedEpisode < episode ? "gui/Btn_Page_Next02_Right_no" : "gui/Btn_Page_Next02_Left_no"));
			Settle();
		}
		Await(() => GUI.draws.Any(d => d.text == "Chapter-1" && d.rect.x >= 0));
	}

	// Touches the middle of the screen until done (talk lines, tips and captions wait for a touch).
	static void StoryTouchUntil(Func<bool> done, double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			Assert.True(DateTime.Now < end);
			GameHost.Command("click 640 400");
			GameHost.RunUntil(done, 0.3);
		}
		Settle();
	}
}
