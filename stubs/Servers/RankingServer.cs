// Stand-in ranking server: answers the client's LhotseProxyServer (LhotseSocket) from the records the game server was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BrateBex.Foundation.Network.NWI;

namespace Servers
{
	class RankingServer
	{
		const int MAX_LIST = 19;		// the client numbers a list of under 20 entries 1, 2, 3 ...
		const int MAX_HOF = 10;
		const ushort CONTEST = 1;		// one contest: this month, ranked by arcade score

		public GameServer game;
		readonly TcpListener m_listener;

		public RankingServer(int port)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

		public void Stop()
		{
			m_listener.Stop();
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			BasicSocket socket = new BasicSocket(client);
			try
			{
				while (Frame.Read(socket, out int code, out ISmartStream i))
				{
					lock (game.gate)
						Handle(socket, code, i);
				}
			}
			catch (Exception)
			{
				// the connection broke
			}
			socket.Close();
		}

		void Handle(BasicSocket socket, int code, ISmartStream i)
		{
			switch (code)
			{
				case 0x48:	// GET_MATCHUP_RANKING: by DP (the client shows the score as the player's DP)
				case 0x5F:	// GET_ARCADE_RANKING: by best arcade score
					{
						uint sn = i.Decode4();
						bool arcade = code == 0x5F;
						Func<Account, uint> score = a => arcade ? a.record[Account.BEST_ARCADE] : a.dp;
						List<Account> all = game.accounts.OrderByDescending(score).ToList();
						List<Account> top = all.Take(MAX_LIST).ToList();
						Frame.Send(socket, (uint)code, o =>
						{
							o.Encode4(0);
							o.Encode4(sn);
							o.Encode4((uint)(all.FindIndex(a => a.sn == sn) + 1));
							o.Encode1((byte)top.Count);
							foreach (Account a in top)
							{
								o.EncodeStringToUnicode(a.nickname);
								o.Encode2(a.countryCode);
								o.Encode4(0);		// honors
								o.Encode1(0);		// title
								o.Encode4(score(a));
								if (arcade)
								{
									o.Encode1(a.arcadeCT);
									o.Encode2(a.arcadeStadium);
								}
							}
							o.Encode1((byte)Math.Max(0, top.FindIndex(a => a.sn == sn)));
						});
					}
					break;
				case 0x61:	// GET_CONTEST_LIST
					{
						DateTime now = DateTime.Now;
						DateTime start = new DateTime(now.Year, now.Month, 1);
						Frame.Send(socket, (uint)code, o =>
						{
							o.Encode4(0);
							o.Encode2(1);
							o.Encode2(CONTEST);
							o.Encode8(Account.Date(start));
							o.Encode8(Account.Date(start.AddMonths(1).AddSeconds(-1)));
						});
					}
					break;
				case 0x62:	// GET_HOF_LIST: the best arcade scores
					{
						ushort contest = i.Decode2();
						List<Account> top = game.accounts.Where(a => a.record[Account.BEST_ARCADE] > 0)
							.OrderByDescending(a => a.record[Account.BEST_ARCADE]).Take(MAX_HOF).ToList();
						Frame.Send(socket, (uint)code, o =>
						{
							o.Encode4(0);
							o.Encode2(contest);
							o.Encode1((byte)top.Count);
							for (int k = 0; k < top.Count; k++)
							{
								o.Encode1((byte)(k + 1));
								o.Encode2(top[k].countryCode);
								o.EncodeStringToUnicode(top[k].nickname);
								o.Encode4(top[k].record[Account.BEST_ARCADE]);
								o.Encode4(0);		// honors
								o.Encode1(0);		// title
							}
						});
					}
					break;
			}
		}
	}
}
