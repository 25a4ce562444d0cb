/*
 * Cancels joining a room; the request holds only the transaction number, and the reply adds a
 * four-byte result code before the signature check.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Cancel joining room
	internal class CancelJoiningRoomPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;

		public CancelJoiningRoomPacket()
		{
			m_code = 49;
		}
		
		public override Object	Clone()
		{
			CancelJoiningRoomPacket		p;
			
			p = new CancelJoiningRoomPacket();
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
			// Read order follows the reply layout: a two-byte transaction number, then a four-byte
			// result.
			m_resultCode = issStream.Decode4();
	
			return issStream.CheckSignature();
		}
	}
}
