/*
 * Requests a list of matchup users by kind and requested count. It decodes a reply of result code,
 * the echoed kind and count, an actual user count, and users serialized back to back in one nested
 * buffer.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using System.Collections.Generic;
	using BrateBex.Foundation.Network.NWI;
	
	
	// GetMatchUpUserList
	internal class GetMatchUpUserListPacket : CloneableSmartPacket
	{
		public  UInt32				m_resultCode;
		public  Byte				m_listKind;				// (1)  client to game server
		public  Byte				m_listCount;			// (2)  client to game server
		public  List<User>			m_users;				// (3)  game server to client

		public GetMatchUpUserListPacket()
		{
			m_code = 30;
		}
		
		public override Object	Clone()
		{
			GetMatchUpUserListPacket		p;
			
			p = new GetMatchUpUserListPacket();
			p.m_transNum = m_transNum;
			p.m_listKind = m_listKind; 
			p.m_listCount = m_listCount;

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_listKind);
			ossStream.Encode1(m_listCount);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			User			u;
			SimpleStream	ss;
			Byte			count;
			
			m_transNum = issStream.Decode2();
			ss = new SimpleStream();
			m_users = new List<User>();
			m_resultCode = issStream.Decode4();
			m_listKind = issStream.Decode1();
			m_listCount = issStream.Decode1();
			
			count = issStream.Decode1();
			// The nested buffer is read whatever the count, including 0. Each User then
			// deserializes from this one stream, so users must appear in order with nothing
			// between them.
			ss.SetBuffer(issStream.DecodeBuffer(), true);
			
			for (Byte i = 0; i < count; i++)
			{
				u = new User();
				u.DeSerialize(ss);
				m_users.Add(u);
			}
			
			return issStream.CheckSignature();
		}
	}
}
