/*
 * Pairs an item code with a quantity, written as 2 bytes then 4 bytes and read back in the same
 * order.
 */
using System;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class ItemGoods : SimpleStreamSerializable, INwiSerializable
    {
        private UInt16 m_itemCode;
        private UInt32 m_itemQty;

        public ItemGoods( )
            : base( 18759, 1, 1 )
        {
        }

        protected override bool OnSerialize( SerializableEncoder encoder, SimpleStream stream )
        {
            try
            {
                encoder.Encode2( m_itemCode );
                encoder.Encode4( m_itemQty );
                encoder.CheckFunction( );
            }
            catch ( Exception )
            {
                return false;
            }

            return true;
        }

        protected override bool OnDeSerialize( SerializableDecoder decoder, SimpleStream stream )
        {
            try
            {
                m_itemCode = decoder.Decode2( );
                // ItemShop.GetGoodsInfo looks this ItemCode up in the shop's item table, so the
                // code must name an item that table holds.
                m_itemQty = decoder.Decode4( );
            }
            catch ( Exception )
            {
                return false;
            }

            // Success depends on the decoder's own IsValid check after both reads, not only on the
            // absence of exceptions.
            return decoder.IsValid( );
        }

        public UInt16 ItemCode { get { return m_itemCode; } }
        public UInt32 ItemQty { get { return m_itemQty; } }
    }
}
