/*
 * Fetches a four-byte hash for the channel info. The request has no payload, not even a
 * transaction number, and the reply is a result code and the hash.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// GetChannelInfoHash
	internal class GetChannelInfoHashPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;
		public  UInt32			m_hash;		// (1)  game server to client

		public GetChannelInfoHashPacket()
		{
			m_code = 79;
		}
		
		public override Object	Clone()
		{
			GetChannelInfoHashPacket		p;
			
			p = new GetChannelInfoHashPacket();

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();
			m_hash = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
