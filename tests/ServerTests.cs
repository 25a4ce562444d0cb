/*
 * Drives NetCore end to end over loopback against the servers that StandIn provides. Each test
 * gets a fresh StandIn, NetCore and handler GameObject. The constructor points NetCore at the game
 * port and the handler, and Dispose releases them again. NetCore reports results by calling
 * Handler methods, which record them as strings. Expect pumps NetCore's non-public Update by
 * reflection until a matching string appears. One test adds a second DraririaProxyServer client
 * whose notifications go into a locked list that WaitFor polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using BrateBex.Game.Drariria.CommGame2Drariria;
using Servers;
using UnityEngine;
using Xunit;

// The stand-in servers, reached as the game reaches them: NetCore and DraririaProxyServer, events to a handler object.
[Collection("DraririaProxyServer")]
public class ServerTests : IDisposable
{
	// Records the messages NetCore sends to its handler object.
	public class Handler : MonoBehaviour
	{
		/// <summary>
		/// Expect searches this list and removes each event it returns, so one event satisfies only
		/// one Expect.
		/// </summary>
		public List<string> events = new List<string>();
		public void RetLogin(uint err) { events.Add("RetLogin " + err); }
		public void OnNetworkNotifyDefault(uint err) { events.Add("Default " + err); }
		/// <summary>
		/// Records nothing, so it can never satisfy Expect.
		/// </summary>
		public void SetErrCode(uint err) { }
		public void RetGetItemListHashFromServer(uint hash) { events.Add("Hash " + hash); }
		public void OnRequestedMatchup() { events.Add("OnRequestedMatchup"); }
		public void OnUserExitRoom(uint err) { events.Add("OnUserExitRoom"); }
		public void OnDisconnect(uint err) { events.Add("OnDisconnect " + err); }
	}

	/// <summary>
	/// Update is non-public, so it is called by reflection to run one frame outside Unity's loop.
	/// </summary>
	static readonly MethodInfo UPDATE = typeof(NetCore).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);

	readonly StandIn m_servers = new StandIn(0, 0);
	// Created without AddComponent: NetCore.Awake keeps only the first instance of a process.
	readonly NetCore m_net = new NetCore();
	readonly Handler m_handler = new GameObject("handler").AddComponent<Handler>();

	public ServerTests()
	{
		m_net.SetServerIp("127.0.0.1", m_servers.GamePort);
		m_net.InitNetCoreOutside(m_handler.gameObject, 5000);
	}

	public void Dispose()
	{
		// Releases in the reverse order of creation: the client first, then the servers, then the
		// handler object.
		m_net.ReleaseNetCore();
		m_servers.Dispose();
		UnityEngine.Object.DestroyImmediate(m_handler.gameObject);
	}

	// Runs NetCore's frames until the handler gets the event; fails on a disconnect or after 10 s.
	string Expect(string prefix)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.ElapsedMilliseconds < 10000)
		{
			UPDATE.Invoke(m_net, null);
			// Also matches OnDisconnect, so a dropped connection fails the assertion below at once
			// instead of waiting out the 10 s.
			string e = m_handler.events.Find(x => x.StartsWith(prefix) || x.StartsWith("OnDisconnect"));
			if (e != null)
			{
				m_handler.events.Remove(e);
				Assert.StartsWith(prefix, e);
				return e;
			}
			Thread.Sleep(10);
		}
		throw new TimeoutException("no " + prefix);
	}

	void RegisterAndLogin(string id, string nickname)
	{
		m_net.RegisterUser(1, 82, id, "pass1234", nickname);
		// Registration answers through OnNetworkNotifyDefault with error 0, and login answers
		// through RetLogin with error 0.
		Assert.Equal("Default 0", Expect("Default"));
		m_net.Login(1, id, "pass1234");
		Assert.Equal("RetLogin 0", Expect("RetLogin"));
	}

	[Fact]
	public void RegisterThenLoginDeliversTheUser()
	{
		RegisterAndLogin("first@test", "First");
		Assert.Equal("First", m_net.server.Me.Nickname);
		Assert.True(m_net.isOnline);
	}

	[Fact]
	public void WrongPasswordReachesTheErrorPath()
	{
		m_net.RegisterUser(1, 82, "second@test", "pass1234", "Second");
		Expect("Default");
		m_net.Login(1, "second@test", "wrong999");
		// A wrong password still reaches RetLogin, but with a non-zero code, and isOnline stays
		// false.
		Assert.Equal("RetLogin 130110006", Expect("RetLogin"));
		Assert.False(m_net.isOnline);
	}

	[Fact]
	public void BuyingAnItemLowersTheMoneyAndAddsTheItem()
	{
		RegisterAndLogin("third@test", "Third");
		// The hash, the item list and a character are each awaited before the next request, so
		// that Shop.Goods and the character slot exist before BuyGoods.
		m_net.GetItemListHashFromServer();
		Expect("Hash");
		m_net.GetItemListFromServer();
		Expect("Default 0");
		m_net.CreateCharacter(1, 1);
		Expect("Default 0");
		User me = m_net.server.Me;
		uint money = me.GameMoney;
		Goods goods = m_net.server.Shop.Goods[21];

		m_net.BuyGoods(1, 21);
		Assert.Equal("Default 0", Expect("Default"));
		// Relies on the User object held in me being updated in place. For example, with 1000
		// money and a Value of 300, 700 must remain.
		Assert.Equal(money - goods.Value, me.GameMoney);
		ItemGoods bought = goods.ItemGoods[21];
		Assert.Equal(bought.ItemQty, me.CharacterSlots[1].Character.Inventories[bought.ItemCode].GetTotalNoTimeItemQuantity());
	}

	[Fact]
	public void MatchUpRequestAndItsCancelReachTheOtherClient()
	{
		RegisterAndLogin("fourth@test", "Fourth");
		m_net.EnterChannel(CHANNEL_TYPE.SINGLE_A);
		Expect("Default 0");

		// A second client: another DraririaProxyServer, its events collected directly.
		DraririaProxyServer other = (DraririaProxyServer)Activator.CreateInstance(typeof(DraririaProxyServer), true);
		List<NOTIFY_EVENT_CODE> otherEvents = new List<NOTIFY_EVENT_CODE>();
		other.Initialize("127.0.0.1", m_servers.GamePort, 5000, 60 * 1000, 4);
		// Any notification with a non-zero error is stored as DISCONNECT_FROM_SERVER, which
		// WaitFor treats as failure. Log notifications are dropped.
		other.NotifyHandler = (code, err, data) => { if (code != NOTIFY_EVENT_CODE.DRARIRIA_LOG) lock (otherEvents) otherEvents.Add(err == 0 ? code : NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER); };
		try
		{
			User user = new User { TypeCode = 1, UserID = "fifth@test", Pwd = "pass1234", Nickname = "Fifth", CountryCode = 82 };
			other.RegisterUser(user);
			other.Login(user);
			WaitFor(otherEvents, NOTIFY_EVENT_CODE.DRARIRIA_LOGIN);
			other.Me.EnterChannel(CHANNEL_TYPE.SINGLE_A);
			WaitFor(otherEvents, NOTIFY_EVENT_CODE.DRARIRIA_ENTER_CHANNEL);

			// The request addresses the NetCore user by UserSN. NetCore must then see Fifth as its
			// opponent.
			other.Me.RequestMatchUp(m_net.server.Me.UserSN);
			Expect("OnRequestedMatchup");
			Assert.Equal("Fifth", m_net.server.Me.Opponent.Nickname);

			// the asker cancels: the player asked hears of it (the game closes its question)
			other.Me.ExitMatchUpRoom();
			Expect("OnUserExitRoom");
		}
		finally
		{
			// Runs even when an assertion fails, so the second client's connection is closed.
			other.Uninitialize();
		}
	}

	static void WaitFor(List<NOTIFY_EVENT_CODE> events, NOTIFY_EVENT_CODE code)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.ElapsedMilliseconds < 10000)
		{
			lock (events)
			{
				// A disconnect or error that was recorded ends the wait at once with a failed
				// assertion.
				Assert.DoesNotContain(NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER, events);
				// Remove consumes one occurrence, so a later wait for the same code needs a new
				// event.
				if (events.Remove(code))
					return;
			}
			Thread.Sleep(10);
		}
		throw new TimeoutException("no " + code);
	}
}
