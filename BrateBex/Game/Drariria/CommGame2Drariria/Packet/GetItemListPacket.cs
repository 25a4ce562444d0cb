/*
 * Requests the item list with an empty payload; decoding only checks the signature, and Clone
 * returns a new instance with nothing copied.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// GetItemList
	internal class GetItemListPacket : CloneableSmartPacket
	{
		public GetItemListPacket()
		{
			m_code = 32;
		}
		
		public override Object	Clone()
		{
			GetItemListPacket		p;
			
			p = new GetItemListPacket();

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			return issStream.CheckSignature();
		}
	}
}
