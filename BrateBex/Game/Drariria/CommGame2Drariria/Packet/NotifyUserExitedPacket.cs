/*
 * Decodes a transaction number and a single 32-bit value stored in m_DP, with nothing conditional.
 * Encoding writes nothing, and the result is the signature check.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserExitedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public UInt32                               m_DP;

        public NotifyUserExitedPacket()
        {
            m_code = 21;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();

            m_DP                    = issStream.Decode4();

            return( issStream.CheckSignature() );
        }
    }
}
