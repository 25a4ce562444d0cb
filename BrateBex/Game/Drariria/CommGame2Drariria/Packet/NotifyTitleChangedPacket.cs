/*
 * Decodes a transaction number and a one-byte title value, kept as a raw byte. Encoding writes
 * nothing, and decode success comes from the signature check alone.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyTitleChangedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        /// <summary>
        /// The value is a single byte on the wire, so its range is 0 to 255.
        /// </summary>
        public byte                                 m_title;

        public NotifyTitleChangedPacket()
        {
            m_code = 65;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_title                 = issStream.Decode1();

            return( issStream.CheckSignature() );
        }
    }
}
