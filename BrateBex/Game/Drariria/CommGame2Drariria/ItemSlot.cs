/*
 * Ties an equipment slot ID to the item code placed in it, encoded as one byte for the slot and
 * then two bytes for the code.
 */
using System;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class ItemSlot : SimpleStreamSerializable, INwiSerializable
    {
        private ITEM_SLOT_ID m_slotID;
        private UInt16 m_itemCode;

        public ItemSlot( )
            : base( 18771, 1, 1 )
        {
        }

        protected override bool OnSerialize( SerializableEncoder encoder, SimpleStream stream )
        {
            try
            {
                encoder.Encode1( (byte)m_slotID );
                encoder.Encode2( m_itemCode );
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
                // The byte is cast straight to ITEM_SLOT_ID, so a value outside the enum's named
                // members is kept as it is.
                m_slotID = ( ITEM_SLOT_ID )decoder.Decode1( );
                m_itemCode = decoder.Decode2( );
            }
            catch ( Exception )
            {
                return false;
            }

            return decoder.IsValid( );
        }

        /// <summary>
        /// Changes only the item code; the slot ID is set only by decoding.
        /// </summary>
        internal void SetData( ushort itemCode ) { m_itemCode = itemCode; }

        public ITEM_SLOT_ID SlotID { get { return m_slotID; } }
        public UInt16 ItemCode { get { return m_itemCode; } }
    }
}
