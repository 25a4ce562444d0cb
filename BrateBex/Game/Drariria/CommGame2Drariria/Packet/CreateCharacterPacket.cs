/*
 * Creates a character in a slot. The request writes the transaction number, the slot ID, and the
 * character serialized into a nested buffer. The reply returns the result, the slot, the server's
 * copy of the character and updated game money.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Create character
	internal class CreateCharacterPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_slotID;			// (1)  client to game server
		public  Character	m_character;		// (2)  client to game server
		public  UInt32		m_gameMoney;		// (3)  game server to client

		public CreateCharacterPacket()
		{
			m_code = 13;
		}
		
		public override Object	Clone()
		{
			CreateCharacterPacket		p;
			
			p = new CreateCharacterPacket();
			p.m_transNum = m_transNum;
			p.m_slotID = m_slotID;
			p.m_character = m_character;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			
			SimpleStream		ss = new SimpleStream();

			ossStream.Encode1(m_slotID);
			m_character.Serialize(ss);
			ossStream.EncodeBuffer(ss.GetBufferPtr());
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			
			SimpleStream		ss = new SimpleStream();
			
			m_resultCode = issStream.Decode4();
			m_slotID = issStream.Decode1();
			// The character is rebuilt from the slot ID in the reply before its nested buffer is
			// deserialized into it, replacing any object set for the request.
			m_character = new Character(m_slotID);
			ss.SetBuffer(issStream.DecodeBuffer(), true);
			m_character.DeSerialize(ss);
			m_gameMoney = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
