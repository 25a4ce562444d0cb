/*
 * Requests buying an item into an item position of a slot and decodes the outcome. The request
 * writes the transaction number, slot ID, goods code and item slot ID, in that order. The reply
 * echoes them after the result code, then gives game money, a used item code and an optional
 * inventory list.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyBuyIapSlotItemPacket : CloneableSmartPacket
    {
        public UInt32   m_resultCode;

        public byte         m_slotID;
        public UInt16       m_goodsCode;
        
        public byte         m_itemSlotID;
        public UInt32   m_gameMoney;
        public UInt16                               m_usedItemCode;
        public Dictionary< UInt16, Inventory >      m_inventories;

        public NotifyBuyIapSlotItemPacket()
        {
            m_code          = 108;
        }

        public override object Clone()
        {
            // Copies the four fields DoEncoding writes and leaves the reply fields unset.
            return( new NotifyBuyIapSlotItemPacket() { m_transNum = m_transNum, m_slotID = m_slotID, m_goodsCode = m_goodsCode, m_itemSlotID = m_itemSlotID }             );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
            ossStream.Encode1( m_slotID );
            ossStream.Encode2( m_goodsCode );
            ossStream.Encode1( m_itemSlotID );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();
            m_slotID                = issStream.Decode1();
            m_goodsCode             = issStream.Decode2();
            m_itemSlotID            = issStream.Decode1();
            m_gameMoney             = issStream.Decode4();
            m_usedItemCode          = issStream.Decode2();
            // The count comes before the buffer. A count of 0 reads no buffer and leaves
            // m_inventories null. A count of 3 reads three Inventory records in order from one
            // buffer.
            byte inventoriesCount   = issStream.Decode1();

            if( inventoriesCount > 0 )
            {
                SimpleStream    readBuffer = new SimpleStream();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

                m_inventories           = new Dictionary<ushort, Inventory>();
                for( byte i = 0; i < inventoriesCount; ++i )
                {
                    Inventory inventory = new Inventory();
                    inventory.DeSerialize( readBuffer );
                    // Dictionary.Add throws if an ItemCode repeats within the buffer.
                    m_inventories.Add( inventory.ItemCode, inventory );
                }
            }

            return( issStream.CheckSignature() );
        }
    }
}
