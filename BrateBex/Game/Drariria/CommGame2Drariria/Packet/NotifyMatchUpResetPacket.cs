/*
 * Decodes two fields: the transaction number and a one-byte m_isEnded value, kept as a raw byte
 * for the caller to test. Encoding writes nothing, and the result is the signature check.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyMatchUpResetPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public byte                                 m_isEnded;

        public NotifyMatchUpResetPacket()
        {
            m_code = 70;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_isEnded               = issStream.Decode1();

            return( issStream.CheckSignature() );
        }
    }
}
