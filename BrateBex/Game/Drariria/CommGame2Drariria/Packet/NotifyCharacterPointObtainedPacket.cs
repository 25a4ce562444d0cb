/*
 * Decodes a message about a character slot's experience, level and skill points; encoding writes
 * nothing. It reads the transaction number, slot ID, experience delta, level, experience maximum
 * and skill points. An optional inventory list packed in one buffer follows.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    /// <summary>
    /// Derives from SmartPacket rather than CloneableSmartPacket, declares its own m_transNum and
    /// overrides no Clone.
    /// </summary>
    class NotifyCharacterPointObtainedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public byte                                 m_slotID;
        public UInt32                               m_expDelta;
        public byte                                 m_level;
        public UInt32                               m_expMax;
        public byte                                 m_skillPoint;

        public Dictionary< UInt16, Inventory >      m_inventories;

        public NotifyCharacterPointObtainedPacket()
        {
            m_code = 83;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {

        }

        public override bool DoDecoding( ISmartStream issStream )
        {
			m_transNum              = issStream.Decode2();
            m_slotID                = issStream.Decode1();
            m_expDelta              = issStream.Decode4();
            m_level                 = issStream.Decode1();
            m_expMax                = issStream.Decode4();
            m_skillPoint            = issStream.Decode1();

            byte inventoriesCount   = issStream.Decode1();

            // A count of 0 reads no buffer and leaves m_inventories null. Otherwise the buffer
            // holds exactly that many Inventory records, and a repeated ItemCode makes
            // Dictionary.Add throw.
            if( inventoriesCount > 0 )
            {
                SimpleStream    readBuffer = new SimpleStream();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

                m_inventories           = new Dictionary< ushort, Inventory >();
                for( byte i = 0; i < inventoriesCount; ++i )
                {
                    Inventory   inventory = new Inventory();
                    inventory.DeSerialize( readBuffer );
                    m_inventories.Add( inventory.ItemCode, inventory );
                }
            }

            return (issStream.CheckSignature() );
        }
    }
}
