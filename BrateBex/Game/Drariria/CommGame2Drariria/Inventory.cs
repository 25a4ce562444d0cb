/*
 * Holds one item code's stock as a list of InventoryDetail entries, filled by decoding a server
 * record and then edited in place. OnDeSerialize reads the item code and a count-prefixed run of
 * (purchase order, quantity, time) triples. It folds every zero-time triple into one merged entry,
 * which goes after the timed ones. The removal methods and the two total getters sort entries by
 * whether TimeAmount is zero. Add appends another inventory's entries, so after merging, several
 * zero-time entries can coexist.
 */
using System;
using System.Collections.Generic;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class Inventory : SimpleStreamSerializable, INwiSerializable
    {
        private UInt16 m_itemCode;
        private List<InventoryDetail> m_items = new List<InventoryDetail>( );

        public Inventory( )
            : base( 18774, 1, 1 )
        {
        }

        protected override bool OnSerialize( SerializableEncoder encoder, SimpleStream stream )
        {
            return true;
        }

        protected override bool OnDeSerialize( SerializableDecoder decoder, SimpleStream stream )
        {
            try
            {
                // Collects every zero-time triple under purchase order 0. Example: triples
                // (5,3,0), (7,2,0), (9,4,60) leave items [(9,4,60), (0,5,0)].
                InventoryDetail noTimeItem = new InventoryDetail( 0, 0, 0 );

                // m_items is not cleared first, so a second decode into the same instance appends
                // to the entries already held.
                m_itemCode = decoder.Decode2( );

                UInt16 itemQty = decoder.Decode2( );
                for ( UInt16 i = 0; i < itemQty; ++i )
                {
                    UInt32 purchaseOrderSN = decoder.Decode4( );
                    UInt32 quantity = decoder.Decode4( );
                    UInt32 timeAmount = decoder.Decode4( );
                    if ( timeAmount == 0 )
                    {
                        noTimeItem.AddQuantity( quantity );
                        continue;
                    }

                    InventoryDetail item = new InventoryDetail( purchaseOrderSN, quantity, timeAmount );
                    m_items.Add( item );
                }
                // Added only when at least one zero-time unit was read, and always after the timed
                // entries.
                if ( noTimeItem.Quantity > 0 )
                {
                    m_items.Add( noTimeItem );
                }
            }
            catch ( Exception )
            {
                // Any decoder exception becomes false; entries added before it stay in m_items.
                return false;
            }

            return decoder.IsValid( );
        }

        /// <summary>
        /// Takes units from zero-time entries in list order and moves on when one empties. Example:
        /// entries of 3 and 4 with a request of 5 remove the 3-entry, restart with 2 left, and
        /// shrink the 4-entry to 2. A request above the total empties every zero-time entry and the
        /// rest is dropped.
        /// </summary>
        internal void RemoveNoTimeItem( uint quantity )
        {
            if ( quantity == 0 )
                return;

            bool bSearch = true;
            while ( bSearch )
            {
                bSearch = false;
                foreach ( InventoryDetail item in m_items )
                {
                    if ( item.TimeAmount == 0 )
                    {
                        if ( quantity < item.Quantity )
                        {
                            item.RemoveQuantity( quantity );
                            quantity = 0;
                        }
                        else if ( quantity == item.Quantity )
                        {
                            // Each branch breaks right after changing the list, because continuing
                            // a foreach over a List after Remove would throw; the outer while
                            // restarts the scan instead.
                            m_items.Remove( item );
                            quantity = 0;
                        }
                        else
                        {
                            quantity -= item.Quantity;
                            m_items.Remove( item );
                            bSearch = true;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first timed entry with a matching purchase order is touched; a quantity at or
        /// above its stock removes the entry instead of leaving zero.
        /// </summary>
        internal void RemoveTimeItem( uint purchaseOrderSN, uint quantity )
        {
            if ( quantity == 0 )
                return;

            foreach ( InventoryDetail item in m_items )
            {
                if ( item.TimeAmount != 0 && item.PurchaseOrderSN == purchaseOrderSN )
                {
                    if ( quantity < item.Quantity )
                    {
                        item.RemoveQuantity( quantity );
                    }
                    else
                    {
                        m_items.Remove( item );
                    }
                    break;
                }
            }
        }

        internal uint GetTotalNoTimeItemQuantity( )
        {
            uint totalQuantity = 0;
            foreach ( InventoryDetail item in m_items )
            {
                if ( item.TimeAmount == 0 )
                {
                    totalQuantity += item.Quantity;
                }
            }
            return totalQuantity;
        }

        internal uint GetTotalTimeItemQuantity( )
        {
            uint totalQuantity = 0;
            foreach ( InventoryDetail item in m_items )
            {
                if ( item.TimeAmount != 0 )
                {
                    totalQuantity += item.Quantity;
                }
            }
            return totalQuantity;
        }

        /// <summary>
        /// Entries are shared, not copied, so quantity changes made through either inventory act on
        /// the same objects; this inventory's ItemCode is kept.
        /// </summary>
        internal void Add( Inventory inven )
        {
            foreach ( InventoryDetail detail in inven.m_items )
            {
                m_items.Add( detail );
            }
        }

        public UInt16 ItemCode { get { return m_itemCode; } }
        public List<InventoryDetail> Items { get { return m_items; } }
    }

    public class InventoryDetail
    {
        private uint m_purchaseOrderSN;
        private uint m_quantity;
        private uint m_timeAmount;

        public InventoryDetail( uint purchaseOrderSN, uint quantity, uint timeAmount )
        {
            m_purchaseOrderSN = purchaseOrderSN;
            m_quantity = quantity;
            m_timeAmount = timeAmount;
        }

        /// <summary>
        /// Clamps at zero: removing 7 from 5 leaves 0 instead of wrapping the unsigned value.
        /// </summary>
        internal void RemoveQuantity( uint quantity )
        {
            if ( m_quantity >= quantity )
                m_quantity -= quantity;
            else
                m_quantity = 0;
        }

        internal void AddQuantity( uint quantity )
        {
            m_quantity += quantity;
        }

        public uint PurchaseOrderSN { get { return m_purchaseOrderSN; } }
        public uint Quantity { get { return m_quantity; } }
        public uint TimeAmount { get { return m_timeAmount; } }
    }
}
