/*
 * Holds a mission code and a grade as two single bytes, written and read in that order over an NWI
 * SimpleStream. The byte-taking constructor presets the code before any decode. User keys its
 * mission dictionary by byte, the same type as this code.
 */
using System;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
public class UserMission : BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable, BrateBex.Foundation.Network.NWI.INwiSerializable
{
	public UserMission() : base(21837, 1, 1)
	{
	}

	public UserMission(byte missionCode) : base(21837, 1, 1)
	{
		m_missionCode = missionCode;
	}

	protected override bool OnSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder encoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
	{
		try
		{
			encoder.Encode1(m_missionCode);
			encoder.Encode1(m_grade);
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
			m_missionCode = decoder.Decode1();
			m_grade = decoder.Decode1();
		}
		catch(System.Exception)
		{
			return false;
		}

		// A caught exception returns false; otherwise validity is left to decoder.IsValid.
		return decoder.IsValid();
	}

	public byte MissionCode
	{
		get
		{
			return m_missionCode;
		}
	}

	public byte Grade
	{
		get
		{
			return m_grade;
		}
	}

	private byte m_missionCode;
	private byte m_grade;
}
}
