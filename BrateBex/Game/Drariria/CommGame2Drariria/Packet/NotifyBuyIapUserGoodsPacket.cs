/*
 * Requests a goods purchase identified by goods code alone and decodes the result. The reply
 * echoes the transaction number and goods code after the result code. It then gives game money and
 * a list of 16-bit item codes, read straight from the stream rather than from an embedded buffer.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyBuyIapUserGoodsPacket : CloneableSmartPacket
    {
        public UInt32   m_resultCode;

        public UInt16               m_goodsCode;

        public UInt32   m_gameMoney;

        public List<UInt16>         m_itemCodes;

        public NotifyBuyIapUserGoodsPacket()
        {
            m_code          = 107;
        }

        public override object Clone()
        {
            // Copies the transaction number and goods code, the two fields DoEncoding writes.
            return( new NotifyBuyIapUserGoodsPacket() { m_transNum = m_transNum, m_goodsCode = m_goodsCode }             );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
            ossStream.Encode2( m_goodsCode );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();
            m_goodsCode             = issStream.Decode2();

            m_gameMoney             = issStream.Decode4();

            byte itemCodesCount = issStream.Decode1();
            // Always replaced with a new list, so it is empty, not null, when the count is 0. A
            // count of 3 reads three 2-byte codes.
            m_itemCodes             = new List<UInt16>();
            for( byte i = 0; i < itemCodesCount; ++i )
            {
                m_itemCodes.Add( issStream.Decode2() );
            }

            return( issStream.CheckSignature() );
        }
    }
}
