/*
 * Sends per-slot changes to three skill values and reads back the result and remaining skill
 * points. The request is the transaction number, slot and three one-byte deltas. The reply echoes
 * the same fields after a result code and ends with the skill point byte.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class ChangeSkillValuePacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_slotID;		// (1)  client to game server
		/// <summary>
		/// Each delta is an unsigned byte, so a single change ranges from 0 to 255 and cannot hold
		/// a negative value.
		/// </summary>
		public  Byte		m_healthDelta;	// (1)  client to game server
		public  Byte		m_powerDelta;	// (1)  client to game server
		public  Byte		m_contactDelta;	// (1)  client to game server
		public  Byte		m_skillPoint;	// (1)  game server to client

		public ChangeSkillValuePacket()
		{
			m_code = 29;
		}
		
		public override Object	Clone()
		{
			ChangeSkillValuePacket		p;
			
			p = new ChangeSkillValuePacket();
			p.m_transNum = m_transNum;
			p.m_slotID = m_slotID;
			p.m_healthDelta = m_healthDelta;
			p.m_powerDelta = m_powerDelta;
			p.m_contactDelta = m_contactDelta;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_slotID);
			ossStream.Encode1(m_healthDelta);
			ossStream.Encode1(m_powerDelta);
			ossStream.Encode1(m_contactDelta);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			m_slotID = issStream.Decode1();
			m_healthDelta = issStream.Decode1();
			m_powerDelta = issStream.Decode1();
			m_contactDelta = issStream.Decode1();
			// m_skillPoint comes only from the reply and is not copied by Clone.
			m_skillPoint = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
