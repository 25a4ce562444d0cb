/*
 * Decodes a chat message: the transaction number followed by one string read with
 * DecodeUnicodeToString, the same decoder LoginPacket uses for notices. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserChattedPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public String   m_message;

        public NotifyUserChattedPacket()
        {
            m_code = 93;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();

            m_message               = issStream.DecodeUnicodeToString();

            return( issStream.CheckSignature() );
        }
    }
}
