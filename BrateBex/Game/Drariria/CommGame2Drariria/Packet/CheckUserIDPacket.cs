/*
 * Checks whether a user ID exists for a given type code. The request is the type byte followed by
 * the ID as an ANSI string; the reply is a result code and a one-byte existence flag.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class CheckUserIDPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_typeCode;			// (1)  client to game server
		public  string		m_userID;			// (2)  client to game server
		public  Byte		m_isExist;			// (3)  game server to client

		public CheckUserIDPacket()
		{
			m_code = 4;
		}
		
		/// <summary>
		/// No transaction number is copied or encoded for this exchange.
		/// </summary>
		public override Object	Clone()
		{
			CheckUserIDPacket		p;
			
			p = new CheckUserIDPacket();
			p.m_typeCode = m_typeCode;
			p.m_userID = m_userID;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode1(m_typeCode);
			ossStream.EncodeStringToAnsi(m_userID);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();
			m_isExist = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
