/*
 * Buys an item for an item slot of a character slot under code 102. The request sends the slot ID,
 * goods code, item slot ID and an ANSI verification string. The reply echoes those IDs, then gives
 * game money, the code of the item used, and a count byte. When the count is nonzero, that many
 * Inventory records follow in one buffer.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Game.Drariria.CommGame2Drariria;


namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class BuyIapSlotItemPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public byte m_slotID;
        public UInt16 m_goodsCode;
        public byte m_itemSlotID;
        public UInt32 m_gameMoney;
        public UInt16 m_usedItemCode;
        
        public Dictionary<UInt16, Inventory> m_inventories;
        public string m_verifiCode;
        
        public BuyIapSlotItemPacket()
        {
            m_code = 102;
        }

        public override object Clone()
        {
            BuyIapSlotItemPacket packet = new BuyIapSlotItemPacket();
            packet.m_transNum = m_transNum;
            packet.m_slotID = m_slotID;
            packet.m_goodsCode = m_goodsCode;
            packet.m_itemSlotID = m_itemSlotID;
            // All four request fields are copied so the clone encodes the same request; the reply
            // fields keep their defaults.
            packet.m_verifiCode = m_verifiCode;
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
            ossStream.Encode1(m_slotID);
            ossStream.Encode2(m_goodsCode);
            ossStream.Encode1(m_itemSlotID);
            ossStream.EncodeStringToAnsi( m_verifiCode );
		}

		public override bool DoDecoding(ISmartStream issStream)
		{
			m_transNum			= issStream.Decode2();
			m_resultCode		= issStream.Decode4();
			m_slotID	 		= issStream.Decode1();
			m_goodsCode 		= issStream.Decode2();
			m_itemSlotID		= issStream.Decode1();
			m_gameMoney		    = issStream.Decode4();
			// Read between game money and the inventory count; moving it would shift every later
			// field.
			m_usedItemCode      = issStream.Decode2( );

			byte bExistInven = issStream.Decode1();
			if ( bExistInven > 0 )
			{
                SimpleStream stream = new SimpleStream( );
                stream.SetBuffer( issStream.DecodeBuffer( ), true );
                m_inventories = new Dictionary<UInt16, Inventory>( );
                // The count byte sets how many Inventory records are decoded in sequence; zero
                // leaves m_inventories null.
                for ( byte i = 0; i < bExistInven; i++ )
                {
                    Inventory inventory = new Inventory();
                    inventory.DeSerialize( stream );
                    m_inventories.Add( inventory.ItemCode, inventory );
                }
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
