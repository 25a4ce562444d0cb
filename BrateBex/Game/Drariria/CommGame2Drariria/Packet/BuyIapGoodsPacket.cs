/*
 * Code 100 form of the goods purchase that adds a verification string, sent as ANSI after the slot
 * ID and goods code. The reply layout matches BuyGoodsPacket: the echoed slot and goods code, game
 * money, five stat bytes, and a count byte. When the count is nonzero, that many Inventory records
 * follow in one buffer.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Game.Drariria.CommGame2Drariria;


namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class BuyIapGoodsPacket : CloneableSmartPacket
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
        public string m_verifiCode;

        public BuyIapGoodsPacket()
        {
            m_code = 100;
        }

        public override object Clone()
        {
            BuyIapGoodsPacket packet = new BuyIapGoodsPacket();
            packet.m_transNum = m_transNum;
            packet.m_slotID = m_slotID;
            packet.m_goodsCode = m_goodsCode;
            // The verification string is copied along with the other request fields, so the clone
            // encodes the same request.
            packet.m_verifiCode = m_verifiCode;
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
            ossStream.Encode1(m_slotID);
            ossStream.Encode2(m_goodsCode);
            ossStream.EncodeStringToAnsi( m_verifiCode );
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
            // A zero count skips the buffer entirely and leaves m_inventories null, so callers
            // must handle null.
            if ( bExistInven > 0 )
            {
                SimpleStream stream = new SimpleStream( );
                stream.SetBuffer( issStream.DecodeBuffer( ), true );
                m_inventories = new Dictionary<UInt16, Inventory>( );
                for ( byte i = 0; i < bExistInven; i++ )
                {
                    Inventory inventory = new Inventory();
                    // Each pass decodes the next record from where the previous one stopped in the
                    // shared stream.
                    inventory.DeSerialize( stream );
                    // Records are keyed by Inventory.ItemCode, so each record must carry a
                    // distinct item code or Dictionary.Add throws.
                    m_inventories.Add( inventory.ItemCode, inventory );
                }
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
