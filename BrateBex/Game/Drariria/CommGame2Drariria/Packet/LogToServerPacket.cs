/*
 * Sends one text message to the peer, written with EncodeStringToUnicode. The reply carries
 * nothing beyond the signature.
 */
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class LogToServerPacket : CloneableSmartPacket
    {
        public LogToServerPacket()
        {
            m_code          = 96;
        }

        public string   m_message;

        public override object Clone()
        {
            // The clone does not carry m_message, so it encodes whatever m_message is set to
            // afterwards.
            return( new LogToServerPacket() );
        }

        public override void DoEncoding( OSmartStream stream )
        {
            stream.EncodeStringToUnicode( this.m_message );
        }

        public override bool DoDecoding( ISmartStream stream )
        {
            return( stream.CheckSignature() );
        }
    }
}
