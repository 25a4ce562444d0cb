/*
 * Buys goods under code 101 with no slot ID, sending the goods code and an ANSI verification
 * string. The reply carries the result code, the echoed goods code, game money and a count byte
 * followed by that many 2-byte item codes.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

using BrateBex.Game.Drariria.CommGame2Drariria;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class BuyIapUserGoodsPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public UInt16 m_goodsCode;
        public UInt32 m_gameMoney;
        public List<UInt16> m_itemCodes;
        public string m_verifiCode;

        public BuyIapUserGoodsPacket()
        {
            m_code = 101;
        }

        public override object Clone()
        {
            BuyIapUserGoodsPacket packet = new BuyIapUserGoodsPacket();
            packet.m_transNum = m_transNum;
            packet.m_goodsCode = m_goodsCode;
            packet.m_verifiCode = m_verifiCode;
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
            ossStream.Encode2(m_goodsCode);
            ossStream.EncodeStringToAnsi( m_verifiCode );
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_transNum		= issStream.Decode2(			);
            m_resultCode	= issStream.Decode4(			);
            m_goodsCode		= issStream.Decode2(			);
            m_gameMoney		= issStream.Decode4(			);

            // Always allocated, so a zero count gives an empty list rather than null, unlike the
            // inventory-bearing purchase packets.
            m_itemCodes = new List<UInt16>();

            byte bExistSlotItems = issStream.Decode1();
            // Item codes are read straight from the packet stream, two bytes each, with no
            // embedded buffer; a count of 3 reads 6 bytes.
            for (byte i = 0; i < bExistSlotItems; i++)
            {
                m_itemCodes.Add(issStream.Decode2());
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
