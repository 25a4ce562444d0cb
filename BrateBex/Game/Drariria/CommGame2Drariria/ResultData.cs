/*
 * Carries one play result as a fixed sequence of fields that the NWI SimpleStream framework writes
 * and reads through OnSerialize and OnDeSerialize. Both methods walk the fields in the same order,
 * so that order alone defines the wire layout, and the read sequence must match the write
 * sequence. Eight boolean outcomes share one byte, m_flags, with one bit per property from 0x01 up
 * to 0x80. An exception in either direction becomes a false return instead of propagating.
 */
using System;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
public class ResultData : BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable, BrateBex.Foundation.Network.NWI.INwiSerializable
{
	public ResultData() : base(21060, 1, 1)
	{
	}

	/// <summary>
	/// Writes the fields in a fixed order and ends with CheckFunction, which sits inside the try so
	/// its exception also yields false. Moving a line here without the same change in OnDeSerialize
	/// shifts every later field on the reading side.
	/// </summary>
	protected override bool OnSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder encoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			encoder.Encode4(m_time);
			encoder.Encode1(m_result);
			encoder.Encode4(m_score);
			encoder.Encode2(m_distance);
			encoder.Encode1(m_specialBallId);
			encoder.Encode2(m_comboNum);
			encoder.Encode1(m_crowdState);
			encoder.Encode4(m_gameMoney);
			encoder.Encode1(m_flags);
			encoder.CheckFunction();
		}
		catch(System.Exception)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Reads the same sequence back; m_time is read with Decode4AsSingle to match the float written
	/// by Encode4. A caught exception returns false, otherwise the result is whatever
	/// decoder.IsValid reports, so a read that completes without throwing can still fail.
	/// </summary>
	protected override bool OnDeSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder decoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			m_time = decoder.Decode4AsSingle();
			m_result = decoder.Decode1();
			m_score = decoder.Decode4();
			m_distance = decoder.Decode2();
			m_specialBallId = decoder.Decode1();
			m_comboNum = decoder.Decode2();
			m_crowdState = decoder.Decode1();
			m_gameMoney = decoder.Decode4();
			m_flags = decoder.Decode1();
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

	public uint Score
	{
		get
		{
			return m_score;
		}

		set
		{
			m_score = value;
		}
	}

	public ushort Distance
	{
		get
		{
			return m_distance;
		}

		set
		{
			m_distance = value;
		}
	}

	public byte SpecialBallId
	{
		get
		{
			return m_specialBallId;
		}

		set
		{
			m_specialBallId = value;
		}
	}

	public ushort ComboNum
	{
		get
		{
			return m_comboNum;
		}

		set
		{
			m_comboNum = value;
		}
	}

	public byte CrowdState
	{
		get
		{
			return m_crowdState;
		}

		set
		{
			m_crowdState = value;
		}
	}

	public uint GameMoney
	{
		get
		{
			return m_gameMoney;
		}

		set
		{
			m_gameMoney = value;
		}
	}

	/// <summary>
	/// Each flag property here and below reads or changes one bit of m_flags and leaves the other
	/// seven untouched: setting ORs the bit in, clearing ANDs with its complement. Example: setting
	/// CyclingLeft and Crash gives 0x01 | 0x10 = 0x11, and clearing Crash then ANDs with 0xEF,
	/// leaving 0x01.
	/// </summary>
	public bool CyclingLeft
	{
		get
		{
			return (m_flags & 0x01) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x01;
			}
			else
			{
				m_flags &= 0xFE;
			}
		}
	}

	public bool CyclingCenter
	{
		get
		{
			return (m_flags & 0x02) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x02;
			}
			else
			{
				m_flags &= 0xFD;
			}
		}
	}

	public bool CyclingRight
	{
		get
		{
			return (m_flags & 0x04) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x04;
			}
			else
			{
				m_flags &= 0xFB;
			}
		}
	}

	public bool OOPHR
	{
		get
		{
			return (m_flags & 0x08) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x08;
			}
			else
			{
				m_flags &= 0xF7;
			}
		}
	}

	public bool Crash
	{
		get
		{
			return (m_flags & 0x10) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x10;
			}
			else
			{
				m_flags &= 0xEF;
			}
		}
	}

	public bool HitPoll
	{
		get
		{
			return (m_flags & 0x20) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x20;
			}
			else
			{
				m_flags &= 0xDF;
			}
		}
	}

	public bool NoticedHR
	{
		get
		{
			return (m_flags & 0x40) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x40;
			}
			else
			{
				m_flags &= 0xBF;
			}
		}
	}

	public bool MagicBall
	{
		get
		{
			return (m_flags & 0x80) > 0 ? true : false;
		}

		set
		{
			if(value)
			{
				m_flags |= 0x80;
			}
			else
			{
				m_flags &= 0x7F;
			}
		}
	}

	private float m_time;
	private byte m_result;
	private uint m_score;
	private ushort m_distance;
	private byte m_specialBallId;
	private ushort m_comboNum;
	private byte m_crowdState;
	private uint m_gameMoney;
	/// <summary>
	/// Holds all eight flag bits and is sent as a single byte, so the flag properties reach the
	/// wire only through this field.
	/// </summary>
	private byte m_flags;
}
}
