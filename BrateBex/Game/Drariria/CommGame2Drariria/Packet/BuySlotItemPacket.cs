/*
 * Carries a slot-item purchase. The request sends the transaction number, character slot, goods
 * code and item slot. The reply adds a result code, updated game money, a used item code and an
 * optional inventory list. DoEncoding writes only the request fields; DoDecoding reads the longer
 * reply in a fixed order and unpacks the inventories from a nested buffer.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using System.Collections.Generic;
	using BrateBex.Foundation.Network.NWI;
	
	
	// Buy slot item
	internal class BuySlotItemPacket : CloneableSmartPacket
	{
		public  UInt32		m_resultCode;
		public  Byte		m_slotID;			// (1)  client to game server
		public  UInt16		m_goodsCode;		// (2)  client to game server
		public  Byte		m_itemSlotID;		// (3)  client to game server
		public  UInt32		m_gameMoney;		// (4)  game server to client(for updating game money)
		public  UInt16		m_usedItemCode;		// (5)
		public  Dictionary<UInt16, Inventory>	m_inventories;		// (6)

		public BuySlotItemPacket()
		{
			m_code = 87;
		}
		
		/// <summary>
		/// Copies the transaction number and the three request fields only, so result, money, used
		/// item and inventories stay at their defaults in the copy.
		/// </summary>
		public override Object	Clone()
		{
			BuySlotItemPacket		p;
			
			p = new BuySlotItemPacket();
			p.m_transNum = m_transNum;
			p.m_slotID = m_slotID; 
			p.m_goodsCode = m_goodsCode; 
			p.m_itemSlotID = m_itemSlotID;


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_slotID);
			ossStream.Encode2(m_goodsCode);
			ossStream.Encode1(m_itemSlotID);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			SimpleStream			ss;
			Inventory				iv;
			Byte					count;

			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			m_slotID = issStream.Decode1();
			m_goodsCode = issStream.Decode2();
			m_itemSlotID = issStream.Decode1();
			m_gameMoney = issStream.Decode4();
			m_usedItemCode = issStream.Decode2();
			// The count byte limits the inventory list to 255 entries. At 0 no nested buffer is
			// read and m_inventories is not assigned, so it can be null after decoding.
			count = issStream.Decode1();

			if (count > 0)
			{
				ss = new SimpleStream();
				ss.SetBuffer(issStream.DecodeBuffer(), true);
				m_inventories = new Dictionary<UInt16, Inventory>();
				for (Byte i = 0; i < count; i++)
				{
					iv = new Inventory();
					iv.DeSerialize(ss);
					// Keyed by item code; Dictionary.Add throws if two inventories in one reply
					// share the same code.
					m_inventories.Add(iv.ItemCode, iv);
				}
			}

			return issStream.CheckSignature();
		}
	}
}
