/*
 * Deletes the character in one slot; the request is the transaction number and slot ID, and the
 * reply echoes both around a four-byte result code.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Delete character
	internal class DeleteCharacterPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_slotID;				// (1)  client to game server

		public DeleteCharacterPacket()
		{
			m_code = 14;
		}
		
		public override Object	Clone()
		{
			DeleteCharacterPacket		p;
			
			p = new DeleteCharacterPacket();
			p.m_transNum = m_transNum;
			p.m_slotID = m_slotID;

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_slotID);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			// The reply's slot overwrites the value that was sent.
			m_slotID = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
