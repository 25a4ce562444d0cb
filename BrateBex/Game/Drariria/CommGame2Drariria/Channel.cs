/*
 * Holds the win and loss rewards of each channel, keyed by CHANNEL_TYPE, and reads or writes them
 * as one SimpleStream object. The stored hash tells whether the table matches the server.
 * IsDataSynchronizedByAsync compares that hash with the one the caller passes in. Both server
 * requests need SetServer to have been called first.
 */
using System;
using System.Collections.Generic;
using BrateBex.Foundation.Network;
using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// 채널 한 개의 승패 보상 정보
	/// </summary>
	public class ChannelInfo
	{
		private byte m_titleMin, m_titleMax;
		private sbyte m_dpWin, m_dpLose;
		private ushort m_expWin, m_expLose;
		private byte m_gmWin, m_gmLose;

		public ChannelInfo(byte titleMin, byte titleMax, sbyte dpWin, sbyte dpLose, ushort expWin, ushort expLose, byte gmWin, byte gmLose)
		{
			m_titleMin = titleMin; m_titleMax = titleMax;
			m_dpWin = dpWin; m_dpLose = dpLose;
			m_expWin = expWin; m_expLose = expLose;
			m_gmWin = gmWin; m_gmLose = gmLose;
		}

		public byte TitleMin { get { return m_titleMin; } }
		public byte TitleMax { get { return m_titleMax; } }
		public sbyte DpWin { get { return m_dpWin; } }
		public sbyte DpLose { get { return m_dpLose; } }
		public ushort ExpWin { get { return m_expWin; } }
		public ushort ExpLose { get { return m_expLose; } }
		public byte GmWin { get { return m_gmWin; } }
		public byte GmLose { get { return m_gmLose; } }
	}

	/// <summary>
	/// 채널 정보 테이블 (uid 17230 "CN"). Layout: u32 hash, u8 count, then per channel u8 CHANNEL_TYPE, u8 TitleMin,
	/// u8 TitleMax, i8 DpWin, i8 DpLose, u16 ExpWin, u16 ExpLose, u8 GmWin, u8 GmLose. Serialize writes the same, for the cache file.
	/// </summary>
	public class Channel : SimpleStreamSerializable, INwiSerializable
	{
		DraririaProxyServer m_server = null;
		uint m_hash = 0;
		uint m_hashFromServer = 0;

		/// <summary>
		/// A type that repeats in the input overwrites its earlier entry.
		/// </summary>
		Dictionary<CHANNEL_TYPE, ChannelInfo> m_channelInfos = new Dictionary<CHANNEL_TYPE, ChannelInfo>();

		public Channel()
			: base(17230, 1, 1)
		{
		}

		protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
		{
			encoder.Encode4(m_hash);
			// The count is one byte, so the format carries at most 255 channels.
			encoder.Encode1((byte)m_channelInfos.Count);
			foreach (KeyValuePair<CHANNEL_TYPE, ChannelInfo> kv in m_channelInfos)
			{
				encoder.Encode1((byte)kv.Key);
				encoder.Encode1(kv.Value.TitleMin);
				encoder.Encode1(kv.Value.TitleMax);
				// Signed values go out as their byte pattern: -5 is written as 0xFB and read back
				// as -5 by the sbyte cast in OnDeSerialize.
				encoder.Encode1((byte)kv.Value.DpWin);
				encoder.Encode1((byte)kv.Value.DpLose);
				encoder.Encode2(kv.Value.ExpWin);
				encoder.Encode2(kv.Value.ExpLose);
				encoder.Encode1(kv.Value.GmWin);
				encoder.Encode1(kv.Value.GmLose);
			}
			// Must come after every field: it patches the object length into the header written by
			// Serialize.
			encoder.CheckFunction();
			return true;
		}

		protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
		{
			try
			{
				// Cleared first so entries from an earlier load don't mix with this one.
				m_channelInfos.Clear();
				this.m_hash = decoder.Decode4();

				byte count = decoder.Decode1();
				for (byte i = 0; i < count; i++)
				{
					CHANNEL_TYPE type = (CHANNEL_TYPE)decoder.Decode1();
					// C# evaluates arguments left to right, so the Decode calls follow the field
					// order of the layout.
					ChannelInfo info = new ChannelInfo(decoder.Decode1(), decoder.Decode1(), (sbyte)decoder.Decode1(), (sbyte)decoder.Decode1(),
						decoder.Decode2(), decoder.Decode2(), decoder.Decode1(), decoder.Decode1());
					m_channelInfos[type] = info;
				}
			}
			catch (System.Exception)
			{
				// A read past the end of the stream throws and lands here.
				return false;
			}
			// True only if the header matched and exactly the object's length was read; a wrong
			// uid or version is caught only here, after the fields were read.
			return decoder.IsValid();
		}

		internal void SetServer(DraririaProxyServer server)
		{
			this.m_server = server;
		}
		internal void SetHashFromServer(uint hashFromServer)
		{
			this.m_hashFromServer = hashFromServer;
		}

		public Dictionary<CHANNEL_TYPE, ChannelInfo> ChannelInfos
		{
			get { return this.m_channelInfos; }
		}

		public void IsDataSynchronizedByAsync(UInt32 hashFromServer, ref bool isSync)
		{
			// Compares the loaded hash with the argument, not with m_hashFromServer.
			isSync = (this.m_hash == hashFromServer);
		}

		public void GetChannelInfoFromServer()
		{
			this.m_server.GetChannelInfo();
		}

		public void GetChannelInfoHashFromServer()
		{
			// The second argument is true while no server hash has been set.
			this.m_server.GetChannelInfoHash(this.m_hashFromServer, this.m_hashFromServer == 0);
		}
	}
}
