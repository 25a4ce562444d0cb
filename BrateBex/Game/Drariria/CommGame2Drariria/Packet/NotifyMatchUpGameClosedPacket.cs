/*
 * Decodes an end-of-game message. It reads the transaction number, a stadium selection byte,
 * level, experience maximum, skill points and an inventory count. One buffer follows, holding that
 * many Inventory records and then a GameResultData. Encoding writes nothing.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyMatchUpGameClosedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public byte                                 m_isUserSelectStadium;
        public byte                                 m_level;
        public UInt32                               m_expMax;
        public byte                                 m_skillPoint;

        /// <summary>
        /// Initialized at declaration, so it is empty rather than null when the count is 0.
        /// </summary>
        public Dictionary<UInt16, Inventory>        m_inventories   = new Dictionary<ushort, Inventory>();

        public GameResultData                       m_data;

        public NotifyMatchUpGameClosedPacket()
        {
            m_code = 28;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {

        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_isUserSelectStadium   = issStream.Decode1();
            m_level                 = issStream.Decode1();
            m_expMax                = issStream.Decode4();
            m_skillPoint            = issStream.Decode1();
            byte inventoriesCount   = issStream.Decode1();

            // The buffer is read even for a count of 0, because GameResultData always follows the
            // inventories inside it. Dictionary.Add throws on a repeated ItemCode.
            SimpleStream readBuffer = new SimpleStream();
            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

            for( byte i = 0; i < inventoriesCount; ++i )
            {
                Inventory inventory = new Inventory();
                inventory.DeSerialize( readBuffer );
                m_inventories.Add( inventory.ItemCode, inventory );
            }

            m_data = new GameResultData();

            m_data.DeSerialize( readBuffer );

            return( issStream.CheckSignature() );
        }
    }
}
