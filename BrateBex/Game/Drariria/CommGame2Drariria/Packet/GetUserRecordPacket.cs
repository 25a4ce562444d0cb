/*
 * Requests a user record and decodes the reply. Encoding sends only the transaction number.
 * Decoding reads the echoed transaction number and a 32-bit result code. Only when that code is 0
 * does it unpack a UserRecord from an embedded buffer, and then it checks the stream signature.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class GetUserRecordPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        
        public UserRecord   m_userRecord;

        public GetUserRecordPacket()
        {
            m_code = 74;
        }

        public override object Clone()
        {
            // Only the transaction number is copied; m_resultCode and m_userRecord are reply data
            // that DoDecoding fills.
            return( new GetUserRecordPacket(){ m_transNum = m_transNum}                                            );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();

            // A nonzero result skips the buffer read, so on a freshly constructed packet
            // m_userRecord stays null and callers must test the result code first.
            if( m_resultCode == 0 )
            {
                SimpleStream readBuffer = new SimpleStream();

                m_userRecord = new UserRecord();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );
                m_userRecord.DeSerialize( readBuffer );
            }

            return( issStream.CheckSignature() );
        }
    }
}
