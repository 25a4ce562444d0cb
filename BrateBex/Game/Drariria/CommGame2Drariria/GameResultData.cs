using System;
using BrateBex.Foundation.Network.NWI;


namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// 게임결과데이터.
	/// </summary>
	public class GameResultData : SimpleStream.SimpleStreamSerializable, INwiSerializable
	{
		private byte m_win = 0;
		private sbyte m_myDPDelta = 0;
		private UInt16 m_myExpDelta = 0;
		private UInt16 m_myGMDelta = 0;
		private sbyte m_yourDPDelta = 0;
		private UInt16 m_yourExpDelta = 0;
		private UInt16 m_yourGMDelta = 0;
		private bool m_isInvalidDP = false;
		private bool m_isOppoExited = false;

		// ui상에서 사용을 위한 값들
		private uint m_myDP;
		private uint m_myExp;
		private uint m_myGM;
		private uint m_yourDP;
		private uint m_yourExp;
		private uint m_yourGM;

		/// <summary>
		/// The base arguments identify this object's wire format and must match the peer's.
		/// </summary>
		public GameResultData()
			: base(18258, 1, 1)
		{
		}

		protected override bool OnSerialize(SimpleStream.SerializableEncoder encoder, SimpleStream stream)
		{
			try
			{
				// Field order and widths must match OnDeSerialize exactly: 1, 1, 2, 2, 1, 2, 2,
				// then one flag byte, 12 bytes in all.
				encoder.Encode1(m_win);
				// Signed deltas travel as raw bytes, e.g. -3 goes out as 0xFD and is cast back to
				// -3 on read.
				encoder.Encode1((byte)m_myDPDelta);
				encoder.Encode2(m_myExpDelta);
				encoder.Encode2(m_myGMDelta);
				encoder.Encode1((byte)m_yourDPDelta);
				encoder.Encode2(m_yourExpDelta);
				encoder.Encode2(m_yourGMDelta);

				// Bit 0 carries the invalid-DP flag and bit 1 the opponent-exited flag; both set
				// gives 0x03.
				byte flag = 0;
				if (m_isInvalidDP)
					flag |= 0x1;
				if (m_isOppoExited)
					flag |= 0x2;
				encoder.Encode1(flag);
				encoder.CheckFunction();
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		protected override bool OnDeSerialize(SimpleStream.SerializableDecoder decoder, SimpleStream stream)
		{
			try
			{
				m_win = decoder.Decode1();
				m_myDPDelta = (sbyte)decoder.Decode1();
				m_myExpDelta = decoder.Decode2();
				m_myGMDelta = decoder.Decode2();
				m_yourDPDelta = (sbyte)decoder.Decode1();
				m_yourExpDelta = decoder.Decode2();
				m_yourGMDelta = decoder.Decode2();

				byte flag = decoder.Decode1();
				// Flags are only ever set here, never cleared, so reusing an instance keeps
				// earlier true values.
				if ((flag & 0x1) > 0)
					m_isInvalidDP = true;
				if ((flag & 0x2) > 0)
					m_isOppoExited = true;
			}
			catch (Exception)
			{
				return false;
			}

			return decoder.IsValid();
		}

		/// <summary>
		/// Sets the current totals shown alongside the deltas; they do not affect serialization.
		/// </summary>
		internal void SetMyData(uint dp, uint exp, uint gm)
		{
			m_myDP = dp;
			m_myExp = exp;
			m_myGM = gm;
		}

		internal void SetYourData(uint dp, uint exp, uint gm)
		{
			m_yourDP = dp;
			m_yourExp = exp;
			m_yourGM = gm;
		}

		/// <summary>
		/// 승리 했는지 여부(m_win과동일).
		/// </summary>
		public bool IsWin
		{
			get
			{
				// Any nonzero byte counts as a win, not just 1.
				if (m_win > 0)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// 내 DP변경값(m_myDPDelta과동일).
		/// </summary>
		public sbyte MyDPDelta
		{
			get { return m_myDPDelta; }
		}

		/// <summary>
		/// 내 경험치 변경값(m_myExpDelta과동일).
		/// </summary>
		public UInt16 MyExpDelta
		{
			get { return m_myExpDelta; }
		}

		/// <summary>
		/// 내 포인트 변경값(m_myGMDelta과동일).
		/// </summary>
		public UInt16 MyGMDelta
		{
			get { return m_myGMDelta; }
		}

		/// <summary>
		/// 상대 DP변경값(m_yourDPDelta과동일).
		/// </summary>
		public sbyte YourDPDelta
		{
			get { return m_yourDPDelta; }
		}

		/// <summary>
		/// 상대 경험치 변경값(m_yourExpDelta과동일).
		/// </summary>
		public UInt16 YourExpDelta
		{
			get { return m_yourExpDelta; }
		}

		/// <summary>
		/// 상대 포인트 변경값(m_yourGMDelta과동일).
		/// </summary>
		public UInt16 YourGMDelta
		{
			get { return m_yourGMDelta; }
		}

		/// <summary>
		/// 내 현재 DP.
		/// </summary>
		public UInt32 MyDP
		{
			get { return m_myDP; }
		}

		/// <summary>
		/// 내 현재 경험치.
		/// </summary>
		public UInt32 MyExp
		{
			get { return m_myExp; }
		}

		/// <summary>
		/// 내 현재 포인트.
		/// </summary>
		public UInt32 MyGM
		{
			get { return m_myGM; }
		}

		/// <summary>
		/// 상대 현재 DP.
		/// </summary>
		public UInt32 YourDP
		{
			get { return m_yourDP; }
		}

		/// <summary>
		/// 상대 현재 경험치.
		/// </summary>
		public UInt32 YourExp
		{
			get { return m_yourExp; }
		}

		/// <summary>
		/// 상대 현재 포인트.
		/// </summary>
		public UInt32 YourGM
		{
			get { return m_yourGM; }
		}

		/// <summary>
		/// 게임 중 DP가 -가 되어 DP값을 0으로 강제 조정했는지 찹(m_isInvalidDP과동일).
		/// </summary>
		public bool IsInvalidDP
		{
			get { return m_isInvalidDP; }
		}

		/// <summary>
		/// 상대가 게임을 나가서 DP을 얻었는지 여부(m_isOppoExited과동일).
		/// </summary>
		public bool IsOpponentExited
		{
			get { return m_isOppoExited; }
		}

	}
}
