using System;
using System.IO;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

// The start, through Host's scene table and frame loop: from the first scene to the login screen, and from there to the main scene.
// The jobs' tests (partial parts of this class in the other files) share this one game; each begins with AtMain().
[Collection("DraririaProxyServer")]
public partial class HostTests : IClassFixture<HostTests.Run>
{
	// The scripts keep static state (one game a process), so both tests share one start from the first scene.
	public class Run : IDisposable
	{
		public readonly StandIn servers = new StandIn(0, 0);
		public readonly bool reachedLogin;
		readonly string www = Directory.CreateTempSubdirectory("host-www").FullName, data = Directory.CreateTempSubdirectory("host-data").FullName;

		public Run()
		{
			// The patch web stand-in, its server list naming the game server started here.
			string from = Path.Combine(Repo(), "stubs", "www");
			foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(www, Path.GetRelativePath(from, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			string info = Path.Combine(www, "dn2.example", "server", "ServerInfo.xml");
			File.WriteAllText(info, File.ReadAllText(info).Replace("50031", servers.GamePort.ToString()));
			Environment.SetEnvironmentVariable("GAME_WWW_ROOT", www);
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);

			GameHost.Start();
			reachedLogin = GameHost.RunUntil(() => Drawn("Login_Btn_guest_no") != null, 60) && Application.loadedLevelName == "login";
			Settle();
		}

		public void Dispose()
		{
			servers.Dispose();
			Directory.Delete(www, true);
			Directory.Delete(data, true);
		}

		static string Repo()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "www")))
				dir = dir.Parent;
			return dir.FullName;
		}
	}

	readonly Run m_run;

	public HostTests(Run run)
	{
		m_run = run;
	}

	// Logged in (through the guest sign-up, the first time) and in the main scene.
	static game_info AtMain()
	{
		game_info gi = GameObject.Find("GameInfo").GetComponent<game_info>();
		if (!gi.isOnline)
			SignUpAsGuest(gi, "HostTester");
		if (Application.loadedLevelName != "main")
		{
			Application.LoadLevel("main");
			Await(() => Application.loadedLevelName == "main");
		}
		MainNotice(gi);
		return gi;
	}

	// Main shows the login's notices (from the server) when it opens after a login; closed.
	static void MainNotice(game_info gi)
	{
		if (gi.curUser.notices == null || gi.curUser.notices.Count == 0 || !GameHost.RunUntil(() => gi.dlgNotify.IsShow(), 10))
			return;
		GameHost.RunUntil(() => false, 0.3);
		Click(Drawn("gui/Popup_Bg"));
		Await(() => gi.isInputAvail);
	}

	static GUIDrawRecord Drawn(string texture)
	{
		return GUI.draws.FirstOrDefault(d => d.texture == texture);
	}

	// Lets slides and fades finish.
	static void Settle()
	{
		GameHost.RunUntil(() => false, 1.5);
	}

	static void Await(Func<bool> done)
	{
		Assert.True(GameHost.RunUntil(done, 30));
		Settle();
	}

	// Near the left edge: the blank placeholder art makes some buttons overlap their right-hand neighbours.
	static void Click(GUIDrawRecord d)
	{
		Assert.NotNull(d);
		Assert.True(GameHost.Command(string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + 2, d.rect.y + d.rect.height / 2)));
		GameHost.RunUntil(() => false, 0.2);
	}

	[Fact]
	public void StartReachesTheLoginScreenWithThePatchedFiles()
	{
		Assert.True(m_run.reachedLogin);
		string list = Path.Combine(Environment.GetEnvironmentVariable("GAME_WWW_ROOT"), "dn2.example", "going", "v1", "ab_800e", "filelist.txt");
		string[] entries = File.ReadAllText(list).Split(',');
		for (int i = 0; i < entries.Length; i += 2)
		{
			FileInfo f = new FileInfo(Path.Combine(Application.persistentDataPath, entries[i]));
			Assert.True(f.Exists, entries[i]);
			Assert.Equal(long.Parse(entries[i + 1]), f.Length);
		}
	}

	[Fact]
	public void GuestSignUpFromTheLoginScreenReachesTheMainScene()
	{
		Assert.True(m_run.reachedLogin);
		// Whichever test of this game runs first signs up through SignUpAsGuest, which asserts each step.
		game_info gi = AtMain();
		Assert.Equal("HostTester", gi.curUser.name);
		Assert.True(gi.isOnline);
	}

	static void SignUpAsGuest(game_info gi, string nickname)
	{
		if (Application.loadedLevelName != "login")
		{
			Application.LoadLevel("login");
			Await(() => Drawn("Login_Btn_guest_no") != null);
		}
		SignUpToCreative(gi, nickname);
		Await(() => Drawn("Btn_Employ_no") != null);
		Click(Drawn("Btn_Employ_no"));
		Await(() => Drawn("gui/Btn_Yes_no") != null);
		Click(Drawn("gui/Btn_Yes_no"));

		Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == "main", 30));
		Settle();
	}

	// The login screen's guest button on a device without a saved guest: a nickname (checked on the server) and the country; registered and
	// logged in, in the creative scene.
	static void SignUpToCreative(game_info gi, string nickname)
	{
		Click(Drawn("Login_Btn_guest_no"));
		Await(() => Application.loadedLevelName == "creative" && gi.dlgNotify.IsShow());
		Click(Drawn("gui/Popup_Bg"));

		// Nickname (checked on the server), then the country.
		Await(() => GUI.draws.Any(d => d.kind == "textfield"));
		Click(GUI.draws.First(d => d.kind == "textfield"));
		GameHost.Command("type " + nickname);
		GameHost.RunUntil(() => false, 0.2);
		Click(Drawn("gui/Btn_Ok_no"));
		Await(() => Drawn("flag/5") != null);
		Click(Drawn("flag/5"));
		Click(Drawn("gui/Btn_Ok_no"));

		// Registered and logged in: the notice to pick the first character.
		Await(() => gi.isOnline && gi.dlgNotify.IsShow());
		Click(Drawn("gui/Popup_Bg"));
	}
}
