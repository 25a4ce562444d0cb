/*
 * Receives channel info as raw buffer chunks. Each reply holds a result code, a byte buffer and a
 * flag marking the last chunk; the request sends nothing.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// GetChannelInfo
	internal class GetChannelInfoPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;
		public  byte[]			m_buffer;			// (1)  game server to client
		public  Byte			m_isLastPacket;		// (2)  game server to client

		public GetChannelInfoPacket()
		{
			m_code = 80;
		}
		
		public override Object	Clone()
		{
			GetChannelInfoPacket		p;
			
			p = new GetChannelInfoPacket();

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();
			// The bytes are stored as they arrive; this class does not parse them.
			m_buffer = issStream.DecodeBuffer();
			m_isLastPacket = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
