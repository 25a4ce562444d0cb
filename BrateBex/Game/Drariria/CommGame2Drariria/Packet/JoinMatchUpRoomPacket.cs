/*
 * Requests entry to a match-up room by transaction number. The reply carries the echoed
 * transaction number and a result code. Only on result 0 does it also carry one byte, read into
 * m_isUserSelectStadium.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class JoinMatchUpRoomPacket : CloneableSmartPacket
    {
        public UInt32   m_resultCode;
        public byte     m_isUserSelectStadium;

        public JoinMatchUpRoomPacket()
        {
            m_code = 16;
        }

        public override object Clone()
        {
            return( new JoinMatchUpRoomPacket(){ m_transNum = m_transNum}                                            );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();

            // The extra byte is read only for a successful result, so on failure
            // m_isUserSelectStadium keeps its previous value.
            if( m_resultCode == 0 )
            {
                m_isUserSelectStadium   = issStream.Decode1();
            }

            return( issStream.CheckSignature() );
        }
    }
}
