/*
 * Removes a rival by four-byte serial number; the reply repeats the transaction number and serial
 * after a result code.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Delete rival
	internal class DeleteRivalPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  UInt32		m_rivalSN;		// (1)  client to game server

		public DeleteRivalPacket()
		{
			m_code = 86;
		}
		
		public override Object	Clone()
		{
			DeleteRivalPacket		p;
			
			p = new DeleteRivalPacket();
			p.m_transNum = m_transNum;
			p.m_rivalSN = m_rivalSN;

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode4(m_rivalSN);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			// The decoded serial replaces the one that was sent, so after decoding m_rivalSN holds
			// the server's value.
			m_rivalSN = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
