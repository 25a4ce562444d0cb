/*
 * Decodes a fixed-layout message about one item in a character slot. It reads the transaction
 * number, slot ID, a 32-bit purchase order number, the item code and a 32-bit quantity. Three
 * one-byte stats follow in the order health, power, contact. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyItemExpiredPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public byte                                 m_slotID;
        public UInt32                               m_purchaseOrderSN;
        public UInt16                               m_itemCode;
        public UInt32                               m_quantity;

        public byte                                 m_health;
        public byte                                 m_power;
        public byte                                 m_contact;

        public NotifyItemExpiredPacket()
        {
            m_code = 41;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {

        }

        /// <summary>
        /// There are no counts or optional parts, so a successful decode fills every field. The
        /// read order must match the sender's layout exactly.
        /// </summary>
        public override bool DoDecoding( ISmartStream issStream )
        {
			m_transNum              = issStream.Decode2();

            m_slotID                = issStream.Decode1();
            m_purchaseOrderSN       = issStream.Decode4();
            m_itemCode              = issStream.Decode2();
            m_quantity              = issStream.Decode4();

            m_health                = issStream.Decode1();
            m_power                 = issStream.Decode1();
            m_contact               = issStream.Decode1();

            return (issStream.CheckSignature() );
        }
    }
}
