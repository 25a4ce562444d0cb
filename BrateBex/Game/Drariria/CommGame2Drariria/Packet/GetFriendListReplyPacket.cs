/*
 * Carries one chunk of friend-list data. Decoding reads the transaction number, a result code, a
 * raw byte buffer and a last-chunk flag; encoding writes only the transaction number.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Get friend list
	internal class GetFriendListReplyPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  byte[]		m_buffer;			// (1)  game server to client
		public  Byte		m_isLastPacket;		// (2)  game server to client

		public GetFriendListReplyPacket()
		{
			m_code = 9;
		}
		
		public override Object	Clone()
		{
			GetFriendListReplyPacket		p;
			
			p = new GetFriendListReplyPacket();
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
			// The buffer is stored unparsed; this class does not split it into friends.
			m_buffer = issStream.DecodeBuffer();
			m_isLastPacket = issStream.Decode1();


			return issStream.CheckSignature();
		}
	}
}
