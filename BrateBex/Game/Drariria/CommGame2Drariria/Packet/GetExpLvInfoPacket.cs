/*
 * Receives ExpLv info in chunks; the request is empty, and each reply is a result code, a raw byte
 * buffer and a last-chunk flag.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class GetExpLvInfoPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;
		public  byte[]			m_buffer;			// (1)  game server to client
		public  Byte			m_isLastPacket;		// (2)  game server to client

		public GetExpLvInfoPacket()
		{
			m_code = 82;
		}
		
		public override Object	Clone()
		{
			GetExpLvInfoPacket		p;
			
			p = new GetExpLvInfoPacket();

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();
			m_buffer = issStream.DecodeBuffer();
			// The flag is read after the whole buffer, matching its position on the wire.
			m_isLastPacket = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
