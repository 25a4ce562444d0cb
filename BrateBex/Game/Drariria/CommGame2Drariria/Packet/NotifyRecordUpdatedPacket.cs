/*
 * Decodes a transaction number and one embedded buffer. The buffer is always read and deserialized
 * into a new UserRecord, with no result code or presence flag. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyRecordUpdatedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public UserRecord                           m_userRecord;

        public NotifyRecordUpdatedPacket()
        {
            m_code = 73;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();

            SimpleStream readBuffer = new SimpleStream();

            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

            // A new UserRecord is created on every decode, so values taken from m_userRecord
            // earlier keep the old data.
            m_userRecord = new UserRecord();

            m_userRecord.DeSerialize( readBuffer );

            return( issStream.CheckSignature() );
        }
    }
}
