/*
 * Leaves the matchup room; the request is only the transaction number, and the reply adds a result
 * code and a four-byte m_DP value.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Exit from matchup room
	internal class ExitMatchUpRoomPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  UInt32		m_DP;

		public ExitMatchUpRoomPacket()
		{
			m_code = 20;
		}
		
		public override Object	Clone()
		{
			ExitMatchUpRoomPacket		p;
			
			// Clone keeps only the transaction number; m_DP is filled only by decoding.
			p = new ExitMatchUpRoomPacket();
			p.m_transNum = m_transNum;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			m_DP = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
