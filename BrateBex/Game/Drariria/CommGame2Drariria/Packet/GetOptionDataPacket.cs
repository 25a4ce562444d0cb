/*
 * Requests option data with only the transaction number; the reply returns the transaction number,
 * a result code and the option data as a Unicode string.
 */
using System;
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using BrateBex.Foundation.Network.NWI;
	
	
	// Option data
	internal class GetOptionDataPacket : CloneableSmartPacket
	{
		public	UInt32 m_resultCode;
		public	string m_optionData; 
		
		public GetOptionDataPacket()
		{
			m_code = 112;
		}
		
		public override Object	Clone()
		{
			GetOptionDataPacket	p = new GetOptionDataPacket();
			p.m_transNum = m_transNum;
			// m_optionData is the only reply field that Clone carries over.
			p.m_optionData = m_optionData;
			return p;
		}
		
		public override void DoEncoding(OSmartStream stream)
		{
			stream.Encode2(m_transNum);
		}

		public override bool DoDecoding(ISmartStream stream)
		{
			m_transNum = stream.Decode2();
			m_resultCode = stream.Decode4();
			m_optionData = stream.DecodeUnicodeToString();
			return stream.CheckSignature();
		}
	}
}
