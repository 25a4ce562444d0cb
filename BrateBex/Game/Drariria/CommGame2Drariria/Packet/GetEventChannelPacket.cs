/*
 * Exchanges a transaction number and a four-byte result code. Unlike the other requests here, the
 * result code is also encoded and cloned, and the reply carries the same two fields.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using System.Collections.Generic;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class GetEventChannelPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;
		public  List<string>	m_friendIDs;			// (1)  game server to client

		public GetEventChannelPacket()
		{
			m_code = 113;
		}
		
		public override Object	Clone()
		{
			GetEventChannelPacket		p;
			
			p = new GetEventChannelPacket();
			p.m_transNum = m_transNum;
			p.m_resultCode = m_resultCode;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			// Whatever value the result code holds at encoding time is sent in the request.
			ossStream.Encode4(m_resultCode);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
