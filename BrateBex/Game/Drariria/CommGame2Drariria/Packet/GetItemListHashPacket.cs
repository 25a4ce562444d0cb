/*
 * Fetches a four-byte hash of the item list; the request is empty, and the reply is a result code
 * and the hash, with no transaction number in either direction.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// GetItemListHash
	internal class GetItemListHashPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  UInt32		m_hash;		// (1)  game server to client

		public GetItemListHashPacket()
		{
			m_code = 34;
		}
		
		public override Object	Clone()
		{
			GetItemListHashPacket		p;
			
			p = new GetItemListHashPacket();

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
