/*
 * Buys goods under code 35 for a character slot, sending the slot ID and goods code. The reply
 * echoes both, then gives game money, five single-byte stats and a count byte. When the count is
 * nonzero, that many Inventory records follow inside one embedded buffer, keyed by item code.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Game.Drariria.CommGame2Drariria;


namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class BuyGoodsPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public byte m_slotID;
        public UInt16 m_goodsCode;

        public UInt32 m_gameMoney;

        public byte m_health;
        public byte m_power;
        public byte m_contact;
        public byte m_skillPoint;
        public byte m_leftOrRight;
        
        public Dictionary<UInt16, Inventory> m_inventories;

        public BuyGoodsPacket()
        {
            m_code = 35;
        }

        public override object Clone()
        {
            BuyGoodsPacket packet = new BuyGoodsPacket();
            packet.m_transNum = m_transNum;
            packet.m_slotID = m_slotID;
            packet.m_goodsCode = m_goodsCode;
            // Only the three request fields are copied; the reply fields keep their defaults in
            // the clone.
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
            ossStream.Encode1(m_slotID);
            ossStream.Encode2(m_goodsCode);
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_transNum		= issStream.Decode2();
            m_resultCode	= issStream.Decode4();
            m_slotID		= issStream.Decode1();
            m_goodsCode		= issStream.Decode2();
            m_gameMoney		= issStream.Decode4();
            m_health		= issStream.Decode1();
            m_power			= issStream.Decode1();
            m_contact		= issStream.Decode1();
            m_skillPoint	= issStream.Decode1();
            m_leftOrRight	= issStream.Decode1();

            byte bExistInven = issStream.Decode1();
            // With a zero count no buffer is read and m_inventories stays null rather than empty.
            if ( bExistInven > 0 )
            {
                SimpleStream stream = new SimpleStream( );
                stream.SetBuffer( issStream.DecodeBuffer( ), true );
                m_inventories = new Dictionary<UInt16, Inventory>( );
                // bExistInven is both the presence flag and the record count, so 2 means two
                // Inventory records read one after another from the same SimpleStream.
                for ( byte i = 0; i < bExistInven; i++ )
                {
                    Inventory inventory = new Inventory();
                    inventory.DeSerialize( stream );
                    // A repeated item code makes Dictionary.Add throw, and nothing in this method
                    // catches it.
                    m_inventories.Add( inventory.ItemCode, inventory );
                }
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
