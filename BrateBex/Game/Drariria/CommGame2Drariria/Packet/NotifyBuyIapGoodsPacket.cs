/*
 * Requests a goods purchase for a slot and decodes the updated state. The request is the
 * transaction number, slot ID and goods code. The reply echoes these after the result code, then
 * gives game money, four one-byte stats, a one-byte m_leftOrRight value and an optional inventory
 * list. Every field after the result code is read whatever its value.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyBuyIapGoodsPacket : CloneableSmartPacket
    {
        public UInt32                               m_resultCode;

        public byte                                 m_slotID;
        public UInt16                               m_goodsCode;

        public UInt32                               m_gameMoney;

        public byte                                 m_health;
        public byte                                 m_power;
        public byte                                 m_contact;
        public byte                                 m_skillPoint;
        
        public byte                                 m_leftOrRight;

        public Dictionary< UInt16, Inventory >      m_inventories;

        public NotifyBuyIapGoodsPacket()
        {
            m_code          = 106;
        }

        public override object Clone()
        {
            // Copies exactly the three fields DoEncoding writes; reply fields are left unset.
            return( new NotifyBuyIapGoodsPacket() { m_transNum = m_transNum, m_slotID = m_slotID, m_goodsCode = m_goodsCode }             );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
            ossStream.Encode1( m_slotID );
            ossStream.Encode2( m_goodsCode );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();
            m_slotID                = issStream.Decode1();
            m_goodsCode             = issStream.Decode2();

            m_gameMoney             = issStream.Decode4();

            m_health                = issStream.Decode1();
            m_power                 = issStream.Decode1();
            m_contact               = issStream.Decode1();
            m_skillPoint            = issStream.Decode1();
            
            m_leftOrRight           = issStream.Decode1();

            // The count is one byte, so at most 255 inventory entries arrive.
            byte inventoriesCount   = issStream.Decode1();

            // With a count of 0 no buffer is read and m_inventories stays null, so callers must
            // check it before use. Any nonzero count means the buffer holds that many Inventory
            // records back to back.
            if( inventoriesCount > 0 )
            {
                SimpleStream    readBuffer = new SimpleStream();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

                m_inventories           = new Dictionary<ushort, Inventory>();
                for( byte i = 0; i < inventoriesCount; ++i )
                {
                    Inventory inventory = new Inventory();
                    inventory.DeSerialize( readBuffer );
                    // Entries are keyed by ItemCode. Dictionary.Add throws if two entries share an
                    // ItemCode, which aborts the decode.
                    m_inventories.Add( inventory.ItemCode, inventory );
                }
            }
            return( issStream.CheckSignature() );
        }
    }
}
