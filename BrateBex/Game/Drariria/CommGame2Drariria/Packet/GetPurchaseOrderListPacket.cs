/*
 * Requests purchase orders by sending a one-byte list count. It decodes a reply of result code and
 * a counted list in which each order is an eight-byte order number followed by a two-byte SKU
 * code.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using System.Collections.Generic;
	using BrateBex.Foundation.Network.NWI;
	
	
	// IAP:  Get purchase order list
	internal class GetPurchaseOrderListPacket : CloneableSmartPacket
	{
		public  UInt32					m_resultCode;
		public  Byte					m_listCount;				// (1)  client to game server
		public  List<PurchaseOrder>		m_purchaseOrders;			// (2)  game server to client

		public GetPurchaseOrderListPacket()
		{
			m_code = 78;
		}
		
		public override Object	Clone()
		{
			GetPurchaseOrderListPacket		p;
			
			p = new GetPurchaseOrderListPacket();
			p.m_transNum = m_transNum;
			p.m_listCount = m_listCount;

			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_listCount);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			// The list is created before anything is read, so it is empty rather than null when
			// the count is 0. The reply's count byte limits it to 255 orders and is not checked
			// against m_listCount.
			m_purchaseOrders = new List<PurchaseOrder>();

			m_resultCode = issStream.Decode4();
			
			Byte	count = issStream.Decode1();
			
			for (Byte i = 0; i < count; i++)
			{
				UInt64			orderNum = issStream.Decode8();
				UInt16			skuCode = issStream.Decode2();

				PurchaseOrder	po = new PurchaseOrder(orderNum, skuCode);
                m_purchaseOrders.Add(po);
			}
			
			return issStream.CheckSignature();
		}
	}
}
