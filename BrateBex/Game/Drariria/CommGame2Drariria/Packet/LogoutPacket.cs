/*
 * Has no payload in either direction. Encoding writes nothing, and decoding succeeds only when the
 * stream signature check passes.
 */
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class LogoutPacket : CloneableSmartPacket
    {
        public LogoutPacket()
        {
            m_code = 7;
        }

        public override object Clone()
        {
            return( new LogoutPacket() );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {

        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            return( issStream.CheckSignature() );
        }
    }
}
