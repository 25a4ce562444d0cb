/*
 * Converts an account by sending a type code, an ANSI user ID and password, and a two-byte country
 * code, with an email added only for type 2; the reply is just a result code.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class ConvertUserPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_typeCode;			// (1)  client to game server
		public  string		m_userID;			// (2)  client to game server
		public  string		m_pwd;				// (3)  client to game server
		public  UInt16		m_countryCode;		// (4)  client to game server
		public  string		m_email;			// (5)  client to game server

		public ConvertUserPacket()
		{
			m_code = 105;
		}
		
		public override Object	Clone()
		{
			ConvertUserPacket		p;
			
			p = new ConvertUserPacket();
			p.m_typeCode = m_typeCode;
			p.m_userID = m_userID;
			p.m_pwd = m_pwd;
			p.m_countryCode = m_countryCode;
			p.m_email = m_email;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode1(m_typeCode);
			ossStream.EncodeStringToAnsi(m_userID);
			ossStream.EncodeStringToAnsi(m_pwd);
			ossStream.Encode2(m_countryCode);
			
			// The email is written only when the type code is 2; for any other type m_email is
			// ignored even if it is set.
			if (m_typeCode == 2)
			{
				ossStream.EncodeStringToAnsi(m_email);
			}
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();

			return issStream.CheckSignature();
		}
	}
}
