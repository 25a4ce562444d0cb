/*
 * Requests the friend list with only a transaction number; decoding reads back that number and no
 * list data.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Get friend list
	internal class GetFriendListPacket : CloneableSmartPacket
	{
		public GetFriendListPacket()
		{
			m_code = 8;
		}
		
		public override Object	Clone()
		{
			GetFriendListPacket		p;
			
			p = new GetFriendListPacket();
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

			return issStream.CheckSignature();
		}
	}
}
