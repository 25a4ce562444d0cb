// Stand-in game server and ranking server on 127.0.0.1: `dotnet run --project stubs/Servers [gamePort] [rankingPort] [dataFile]`.
using System;
using System.IO;
using System.Threading;

namespace Servers
{
	public sealed class StandIn : IDisposable
	{
		// stubs/www/ServerInfo.xml names the game port; the Login reply names the ranking port.
		public const int GAME_PORT = 50031, RANKING_PORT = 50032;

		readonly GameServer m_game;
		readonly RankingServer m_ranking;

		// Port 0 takes a free port. The tables come from data.json beside the program unless a file is named.
		public StandIn(int gamePort = GAME_PORT, int rankingPort = RANKING_PORT, string dataFile = null)
		{
			Data data = Data.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
			m_ranking = new RankingServer(rankingPort);
			m_game = new GameServer(data, gamePort, m_ranking.Port);
			m_ranking.game = m_game;
		}

		public int GamePort { get { return m_game.Port; } }
		public int RankingPort { get { return m_ranking.Port; } }

		public void Dispose()
		{
			m_game.Stop();
			m_ranking.Stop();
		}

		static void Main(string[] args)
		{
			StandIn servers = new StandIn(args.Length > 0 ? int.Parse(args[0]) : GAME_PORT, args.Length > 1 ? int.Parse(args[1]) : RANKING_PORT,
				args.Length > 2 ? args[2] : null);
			Console.WriteLine("game server 127.0.0.1:{0}, ranking server 127.0.0.1:{1}", servers.GamePort, servers.RankingPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
