/*
 * Buys goods by code. The request is the transaction number plus the goods code; the reply returns
 * a result code, the echoed goods code, updated game money and a counted list of item codes.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using System.Collections.Generic;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Buy item
	internal class BuyUserGoodsPacket : CloneableSmartPacket
	{
		public  UInt32				m_resultCode;
		public  UInt16				m_goodsCode;			// (1)  client to game server
		public  UInt32				m_gameMoney;			// (3)  game server to client		for update my money
		public  List<UInt16>		m_itemCodes;			// (3)  game server to client

		public BuyUserGoodsPacket()
		{
			m_code = 39;
		}
		
		public override Object	Clone()
		{
			BuyUserGoodsPacket		p;
			
			p = new BuyUserGoodsPacket();
			p.m_transNum = m_transNum;
			p.m_goodsCode = m_goodsCode;
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode2(m_goodsCode);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			m_goodsCode = issStream.Decode2();
			m_gameMoney = issStream.Decode4();
			// A new list is built on every decode, so it is empty rather than null when the count
			// byte is 0; at most 255 two-byte codes follow.
			m_itemCodes = new List<UInt16>();
			
			Byte	count = issStream.Decode1();
			
			for (Byte i = 0; i < count; i++)
			{
				m_itemCodes.Add(issStream.Decode2());
			}
			
			return issStream.CheckSignature();
		}
	}
}
