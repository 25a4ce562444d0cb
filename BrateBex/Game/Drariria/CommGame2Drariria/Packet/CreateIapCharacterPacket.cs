/*
 * Same exchange as character creation, but the request also appends an ANSI verification string
 * after the serialized character. The reply has no verification field and matches the plain
 * creation reply.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Create character by IAP buy
	internal class CreateIapCharacterPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_slotID;			// (1)  client to game server
		public  Character	m_character;		// (2)  client to game server
		public  UInt32		m_gameMoney;		// (3)  game server to client
		public  string		m_verifiCode;		// (4)  client to game server

		public CreateIapCharacterPacket()
		{
			m_code = 104;
		}
		
		public override Object	Clone()
		{
			CreateIapCharacterPacket		p;
			
			p = new CreateIapCharacterPacket();
			p.m_transNum = m_transNum;
			p.m_slotID = m_slotID;
			p.m_character = m_character;
			p.m_verifiCode = m_verifiCode;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			
			SimpleStream		ss = new SimpleStream();

			ossStream.Encode1(m_slotID);
			m_character.Serialize(ss);
			// On the wire the verification string follows the character buffer, so this call must
			// stay after EncodeBuffer.
			ossStream.EncodeBuffer(ss.GetBufferPtr());
			ossStream.EncodeStringToAnsi(m_verifiCode);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			
			SimpleStream		ss = new SimpleStream();
			
			m_resultCode = issStream.Decode4();
			m_slotID = issStream.Decode1();
			// A new Character built from the reply's slot replaces the request's object, leaving
			// m_verifiCode as the only request-only field untouched by decoding.
			m_character = new Character(m_slotID);
			ss.SetBuffer(issStream.DecodeBuffer(), true);
			m_character.DeSerialize(ss);
			m_gameMoney = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
