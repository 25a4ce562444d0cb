/*
 * Asks whether a nickname already exists. The request is only the Unicode-encoded nickname; the
 * reply is a result code plus a one-byte existence flag.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class CheckNicknamePacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  string		m_nickname;			// (1)  client to game server
		public  Byte		m_isExist;			// (2)  game server to client

		public CheckNicknamePacket()
		{
			m_code = 62;
		}
		
		/// <summary>
		/// Unlike most packets here, neither Clone nor the wire format carries a transaction
		/// number.
		/// </summary>
		public override Object	Clone()
		{
			CheckNicknamePacket		p;
			
			p = new CheckNicknamePacket();
			p.m_nickname = m_nickname;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.EncodeStringToUnicode(m_nickname);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_resultCode = issStream.Decode4();
			m_isExist = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
