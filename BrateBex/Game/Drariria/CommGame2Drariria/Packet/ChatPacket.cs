/*
 * Sends one chat message as a Unicode string after the transaction number. The reply carries only
 * the transaction number and a result code, so decoding never fills m_message.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Chat Message
	internal class ChatPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  string		m_message;			// (1)  client to game server

		public ChatPacket()
		{
			m_code = 92;
		}
		
		public override Object	Clone()
		{
			ChatPacket		p;
			
			p = new ChatPacket();
			p.m_transNum = m_transNum;
			p.m_message = m_message;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.EncodeStringToUnicode(m_message);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
