/*
 * Requests a user story record by transaction number. The reply gives the echoed transaction
 * number and a result code. Only on result 0 does it carry an embedded buffer, which is
 * deserialized into a new UserStoryRecord before the signature check.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class GetUserStoryRecordPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        
        public UserStoryRecord   m_userStoryRecord;

        public GetUserStoryRecordPacket()
        {
            m_code = 91;
        }

        public override object Clone()
        {
            // Copies only the transaction number, the one field DoEncoding writes.
            return( new GetUserStoryRecordPacket(){ m_transNum = m_transNum}                                            );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();

            // With a nonzero result no buffer is read, so m_userStoryRecord stays null on a new
            // instance.
            if( m_resultCode == 0 )
            {
                SimpleStream readBuffer = new SimpleStream();

                m_userStoryRecord = new UserStoryRecord();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );
                m_userStoryRecord.DeSerialize( readBuffer );
            }

            return( issStream.CheckSignature() );
        }
    }
}
