/*
 * Carries one swing sample, namely a time, a result byte, three force components, three position
 * components and an event word, for exchange over an NWI SimpleStream. OnSerialize and
 * OnDeSerialize visit the fields in the same order, which is the only thing fixing the wire
 * layout. Both return false on any exception instead of throwing.
 */
using System;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
public class SwingData : BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable, BrateBex.Foundation.Network.NWI.INwiSerializable
{
	public SwingData() : base(21316, 1, 1)
	{
	}

	/// <summary>
	/// The six force and position floats are written with Encode4 between the result byte and the
	/// event. The matching reads use Decode4AsSingle so they come back as floats.
	/// </summary>
	protected override bool OnSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder encoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			encoder.Encode4(m_time);
			encoder.Encode1(m_result);
			encoder.Encode4(m_forceX);
			encoder.Encode4(m_forceY);
			encoder.Encode4(m_forceZ);
			encoder.Encode4(m_posX);
			encoder.Encode4(m_posY);
			encoder.Encode4(m_posZ);
			encoder.Encode4(m_event);
			encoder.CheckFunction();
		}
		catch(System.Exception)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Only m_event is read as an unsigned integer; reading it as a float, or a float as an
	/// integer, would misinterpret the same four bytes. Returns false on an exception, otherwise
	/// decoder.IsValid.
	/// </summary>
	protected override bool OnDeSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder decoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			m_time = decoder.Decode4AsSingle();
			m_result = decoder.Decode1();
			m_forceX = decoder.Decode4AsSingle();
			m_forceY = decoder.Decode4AsSingle();
			m_forceZ = decoder.Decode4AsSingle();
			m_posX = decoder.Decode4AsSingle();
			m_posY = decoder.Decode4AsSingle();
			m_posZ = decoder.Decode4AsSingle();
			m_event = decoder.Decode4();
		}
		catch(System.Exception)
		{
			return false;
		}

		return decoder.IsValid();
	}

	public float Time
	{
		get
		{
			return m_time;
		}

		set
		{
			m_time = value;
		}
	}

	public byte Result
	{
		get
		{
			return m_result;
		}

		set
		{
			m_result = value;
		}
	}

	public float ForceX
	{
		get
		{
			return m_forceX;
		}

		set
		{
			m_forceX = value;
		}
	}

	public float ForceY
	{
		get
		{
			return m_forceY;
		}

		set
		{
			m_forceY = value;
		}
	}

	public float ForceZ
	{
		get
		{
			return m_forceZ;
		}

		set
		{
			m_forceZ = value;
		}
	}

	public float PosX
	{
		get
		{
			return m_posX;
		}

		set
		{
			m_posX = value;
		}
	}

	public float PosY
	{
		get
		{
			return m_posY;
		}

		set
		{
			m_posY = value;
		}
	}

	public float PosZ
	{
		get
		{
			return m_posZ;
		}

		set
		{
			m_posZ = value;
		}
	}

	public uint Event
	{
		get
		{
			return m_event;
		}

		set
		{
			m_event = value;
		}
	}

	private float m_time;
	private byte m_result;
	private float m_forceX;
	private float m_forceY;
	private float m_forceZ;
	private float m_posX;
	private float m_posY;
	private float m_posZ;
	private uint m_event;
}
}
