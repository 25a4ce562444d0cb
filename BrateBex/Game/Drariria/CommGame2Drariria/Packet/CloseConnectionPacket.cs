/*
 * Signals closing the connection; there is no payload in either direction, so encoding writes
 * nothing and decoding only checks the signature.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class CloseConnectionPacket : CloneableSmartPacket
	{

		public CloseConnectionPacket()
		{
			m_code = 2;
		}
		
		public override Object	Clone()
		{
			CloseConnectionPacket		p;
			
			p = new CloseConnectionPacket();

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
