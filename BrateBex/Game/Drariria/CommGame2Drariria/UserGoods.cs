/*
 * Describes one goods entry, a code, a cash flag and a value, together with a dictionary of
 * GoodsLimitMission entries keyed by mission code, for exchange over an NWI SimpleStream. The
 * mission entries follow a two-byte count and are written and read by each entry's own Serialize
 * or DeSerialize on the same stream. Both directions return false on any exception.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
public class UserGoods : BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable, BrateBex.Foundation.Network.NWI.INwiSerializable
{
	public UserGoods() : base(21831, 1, 1)
	{
	}

	protected override bool OnSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder encoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			encoder.Encode2(m_userGoodsCode);
			// Written as 1 or 0, but any nonzero byte reads back as true.
			encoder.Encode1(m_isCash ? (byte)(1) : (byte)(0));
			encoder.Encode4(m_value);
			// The count is cast to ushort, and each entry then serializes itself into the stream
			// right after it.
			encoder.Encode2((ushort)m_userGoodsLimitMission.Count);
			
			foreach(KeyValuePair<ushort, GoodsLimitMission> kv in m_userGoodsLimitMission)
			{
				kv.Value.Serialize(stream);
			}

			encoder.CheckFunction();
		}
		catch(System.Exception)
		{
			return false;
		}

		return true;
	}

	protected override bool OnDeSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder decoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			m_userGoodsCode = decoder.Decode2();
			m_isCash = decoder.Decode1() > 0 ? true : false;
			m_value = decoder.Decode4();

			ushort ugtCount = decoder.Decode2();

			for(ushort i = 0; i < ugtCount; i++)
			{
				GoodsLimitMission ugt = new GoodsLimitMission();
				ugt.DeSerialize(stream);
				// A repeated mission code makes Add throw, which ends decoding with false while
				// entries decoded before it stay in the dictionary.
				m_userGoodsLimitMission.Add(ugt.MissionCode, ugt);
			}
		}
		catch(System.Exception)
		{
			return false;
		}

		return decoder.IsValid();
	}

	public ushort UserGoodsCode
	{
		get
		{
			return m_userGoodsCode;
		}
	}

	public bool IsCash
	{
		get
		{
			return m_isCash;
		}
	}

	public uint Value
	{
		get
		{
			return m_value;
		}
	}

	public Dictionary<ushort, GoodsLimitMission> UGLMs
	{
		get
		{
			return m_userGoodsLimitMission;
		}
	}

	private ushort m_userGoodsCode;
	private bool m_isCash;
	private uint m_value;
	private Dictionary<ushort, GoodsLimitMission> m_userGoodsLimitMission = new Dictionary<ushort, GoodsLimitMission>();
}
}
