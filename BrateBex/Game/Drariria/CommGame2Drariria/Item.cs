/*
 * Describes one catalogue item: a 2-byte item code, a 1-byte type and a set of ItemCT entries
 * keyed by their CT code. Serialization writes the code, the type and a 2-byte count, then each
 * ItemCT writes itself onto the same stream. Decoding reads these back in the same order.
 */
using System;
using System.Collections.Generic;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class Item : SimpleStreamSerializable, INwiSerializable
    {
        private UInt16 m_itemCode;
        private byte m_itemTypeCode;
        private Dictionary<Byte, ItemCT> m_itemCTs = new Dictionary<Byte, ItemCT>( );

        public Item( )
            : base( 18772, 1, 1 )
        {
        }

        protected override bool OnSerialize( SerializableEncoder encoder, SimpleStream stream )
        {
            try
            {
                encoder.Encode2( m_itemCode );
                encoder.Encode1( m_itemTypeCode );
                encoder.Encode2( ( UInt16 )m_itemCTs.Count );
                foreach ( KeyValuePair<Byte, ItemCT> kv in m_itemCTs )
                {
                    kv.Value.Serialize( stream );
                }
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
                // Cleared first so a reused instance holds only the latest record's CT entries.
                m_itemCTs.Clear( );

                m_itemCode = decoder.Decode2( );
                m_itemTypeCode = decoder.Decode1( );

                UInt16 itemCTcount = decoder.Decode2( );

                for ( UInt16 i = 0; i < itemCTcount; i++ )
                {
                    ItemCT ct = new ItemCT( );
                    ct.DeSerialize( stream );
                    // Dictionary.Add throws on a repeated CT code, and the catch turns that into a
                    // false result.
                    m_itemCTs.Add( ct.CTCode, ct );
                }
            }
            catch ( Exception )
            {
                return false;
            }

            return decoder.IsValid( );
        }

        public UInt16 ItemCode { get { return m_itemCode; } }
        /// <summary>
        /// The stored byte is cast straight to ITEM_TYPE, so a value with no named member passes
        /// through unchanged.
        /// </summary>
        public ITEM_TYPE ItemTypeCode { get { return ( ITEM_TYPE )m_itemTypeCode; } }
        public Dictionary<Byte, ItemCT> ItemCTs { get { return m_itemCTs; } }

    }
}
