/*
 * Sends a one-byte action code with the transaction number. The reply holds only the transaction
 * number and a result code, so m_actionCode keeps its request value after decoding.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class DoActionPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_actionCode;			// (1)  client to game server

		public DoActionPacket()
		{
			m_code = 94;
		}
		
		public override Object	Clone()
		{
			DoActionPacket		p;
			
			p = new DoActionPacket();
			p.m_transNum = m_transNum;
			p.m_actionCode = m_actionCode;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_actionCode);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
