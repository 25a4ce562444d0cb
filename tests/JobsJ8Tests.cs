using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Host's drag: screens that move only when the player drags. The test leaves the guest logged in, in main.
public partial class HostTests
{
	// Jobs 18 and 5: the rank scene's help reaches its last page by a drag; in a new guest's creative scene a drag brings Willis into
	// view, and choosing him shows his name and price.
	[Fact]
	public void DragsBringTheLastHelpPageAndLaterCharactersIntoView()
	{
		game_info gi = J1AtMain();
		J1ClickRight(Drawn("Main_Btn_Rank_no"));
		Await(() => Application.loadedLevelName == "rank" && Drawn("Rank_Btn_Help_no") != null);
		Click(Drawn("Rank_Btn_Help_no"));
		Await(() => GUI.draws.Any(d => d.text == "(1/3)"));
		Rect first = GUI.draws.First(d => d.text == "(1/3)").rect;
		J8Drag(Drawn("Sub_Help_Bg").rect, 300, -300);
		Await(() => GUI.draws.Any(d => d.text == "(3/3)" && Math.Abs(d.rect.x - first.x) < 1));
		Click(Drawn("Btn_Back_no"));
		Await(() => Drawn("Sub_Help_Bg") == null);
		Click(Drawn("Rank_Btn_Back_no"));
		Await(() => Application.loadedLevelName == "main");
		J1MainIdle(gi, true);

		// a device without the saved guest, so the guest button signs up a new one
		string saved = Path.Combine(Application.persistentDataPath, "gameinfo.sav");
		J1QuitAndStartAgain(gi);
		File.Move(saved, saved + ".j8", true);
		try
		{
			SignUpToCreative(gi, "J8Dragger");

			// three faces in view; from beside the third, two faces' width to the left
			Await(() => Drawn("Willis_s") != null && gi.isInputAvail);
			Rect third = Drawn("Alvarez_s").rect;
			J8Drag(Drawn("Yang_s").rect, 0, -3 * third.width);
			Await(() => Drawn("Willis_s").rect.x == third.x);
			Click(Drawn("Willis_s"));
			Await(() => gi.curChar.charName == "Willis" && GUI.draws.Any(d => d.text == "Willis") && GUI.draws.Any(d => d.text == "Free"));

			// leaving the game from the creative scene
			GameHost.Command("key Escape");
			Await(() => GUI.draws.Any(d => d.text == gi.GetText(gi.TXT_ASK_EXIT)));
			Click(Drawn("gui/Btn_Ok_no"));
			Await(() => EngineHost.quitRequested);
		}
		finally
		{
			File.Move(saved + ".j8", saved, true);
		}
		EngineHost.quitRequested = false;
		Application.LoadLevel("login");
		Await(() => Drawn("Login_Btn_guest_no") != null && gi.isInputAvail);
		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "main" && gi.isOnline);
		J1MainIdle(gi, true);
	}

	// From the middle of r moved by dx1, to there moved by dx2.
	static void J8Drag(Rect r, float dx1, float dx2)
	{
		float x = r.x + r.width / 2, y = r.y + r.height / 2;
		Assert.True(GameHost.Command(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {1}", x + dx1, y, x + dx2)));
	}
}
