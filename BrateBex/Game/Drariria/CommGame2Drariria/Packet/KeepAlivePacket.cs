/*
 * Carries no payload in either direction. Encoding writes nothing, and decoding only returns the
 * stream's signature check.
 */
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class KeepAlivePacket : CloneableSmartPacket
    {
        public KeepAlivePacket()
        {
            m_code = 3;
        }
        public override object Clone()
        {
            // The packet has no fields of its own, so a new instance is a complete copy.
            return (new KeepAlivePacket());
        }

        public override void DoEncoding( OSmartStream stream )
        {
        }

        public override bool DoDecoding( ISmartStream stream )
        {
            return (stream.CheckSignature() );
        }
    }
}
