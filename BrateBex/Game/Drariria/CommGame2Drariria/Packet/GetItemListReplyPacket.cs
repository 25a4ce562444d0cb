/*
 * Carries one chunk of item-list data; each reply is a result code, a raw byte buffer and a
 * last-chunk flag, and the packet writes nothing when encoded.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// GetItemList
	internal class GetItemListReplyPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  byte[]		m_buffer;			// (1)  game server to client
		public  Byte		m_isLastPacket;		// (2)  game server to client

		public GetItemListReplyPacket()
		{
			m_code = 33;
		}
		
		public override Object	Clone()
		{
			GetItemListReplyPacket		p;
			
			p = new GetItemListReplyPacket();

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();
			// Bytes are stored as received and are not parsed here.
			m_buffer = issStream.DecodeBuffer();
			m_isLastPacket = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
