/*
 * Requests entry to a channel by one-byte channel type; the reply gives the transaction number, a
 * result code and the channel type echoed back.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Enter a channel
	internal class EnterChannelPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;
		public  Byte			m_channelType;		// (1)  client to game server

		public EnterChannelPacket()
		{
			m_code = 15;
		}
		
		public override Object	Clone()
		{
			EnterChannelPacket		p;
			
			p = new EnterChannelPacket();
			p.m_transNum = m_transNum;
			p.m_channelType = m_channelType;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_channelType);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			// The echoed type overwrites the requested one in this object.
			m_channelType = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
