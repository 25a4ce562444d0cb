/*
 * Leaves the current channel; the request carries only the transaction number, and the reply adds
 * a result code.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Exit channel
	internal class ExitChannelPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;			// (0)  game server to client

		public ExitChannelPacket()
		{
			m_code = 22;
		}
		
		public override Object	Clone()
		{
			ExitChannelPacket		p;
			
			p = new ExitChannelPacket();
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
			// No other reply field follows the result before the signature check.
			m_resultCode = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
