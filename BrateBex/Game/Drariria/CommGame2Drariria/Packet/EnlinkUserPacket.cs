/*
 * Links or unlinks a user account to a target account. The request sends the transaction number, a
 * link flag, a target type code, and the ANSI target ID and password. The reply echoes all of them
 * after a four-byte result code.
 */
using System;
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using BrateBex.Foundation.Network.NWI;

	internal class EnlinkUserPacket : CloneableSmartPacket
	{
		public	UInt32	m_resultCode;     //game server to client
		public	Byte	m_isEnlinking;    //client to game server
		public	Byte	m_targetTypeCode; //client to game server
		/// <summary>
		/// Both target strings start empty rather than null, so a packet built without setting them
		/// still has string values to encode.
		/// </summary>
		public	String	m_targetUserID = string.Empty; //client to game server
		public	String	m_targetPwd = string.Empty;   //client to game server

		public EnlinkUserPacket()
		{
			m_code = 11;
		}
		
		public override Object	Clone()
		{
			EnlinkUserPacket p = new EnlinkUserPacket();
			p.m_transNum = m_transNum;
			p.m_isEnlinking = m_isEnlinking;
			p.m_targetTypeCode = m_targetTypeCode;
			p.m_targetUserID = m_targetUserID;
			p.m_targetPwd = m_targetPwd;
			return p;
		}
		
		public override void DoEncoding(OSmartStream	stream)
		{
			stream.Encode2(m_transNum);
			stream.Encode1(m_isEnlinking);
			stream.Encode1(m_targetTypeCode);
			stream.EncodeStringToAnsi(m_targetUserID);
			stream.EncodeStringToAnsi(m_targetPwd);
		}

		public override bool DoDecoding(ISmartStream stream)
		{
			m_transNum = stream.Decode2();
			m_resultCode = stream.Decode4();
			m_isEnlinking = stream.Decode1();
			m_targetTypeCode = stream.Decode1();
			m_targetUserID = stream.DecodeAnsiToString();
			m_targetPwd = stream.DecodeAnsiToString();

			return stream.CheckSignature();
		}
	}
}
