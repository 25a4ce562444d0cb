/*
 * Requests the channels currently available. The request is only the transaction number; the reply
 * is a result code followed by a counted list of one-byte channel types.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using System.Collections.Generic;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class GetAvailableChannelPacket : CloneableSmartPacket
	{
		public  UInt32					m_resultCode;
		public  List<CHANNEL_TYPE>		m_channelTypes;		// (1)  game server to client

		public GetAvailableChannelPacket()
		{
			m_code = 75;
		}
		
		public override Object	Clone()
		{
			GetAvailableChannelPacket		p;
			
			p = new GetAvailableChannelPacket();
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
			
			Byte	count = issStream.Decode1();
			
			m_channelTypes = new List<CHANNEL_TYPE>();
			
			for (Byte i = 0; i < count; i++)
			{
				// The byte is cast to CHANNEL_TYPE without a range check, so values that match no
				// named member still enter the list.
				m_channelTypes.Add((CHANNEL_TYPE)issStream.Decode1());
			}

			return issStream.CheckSignature();
		}
	}
}
