/*
 * Decodes a transaction number followed by one embedded buffer, which is always deserialized into
 * a new NoticedHRData. The layout matches the pitching and swing messages, differing only in code
 * and payload type. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserPlayedNoticedHRPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public NoticedHRData  m_data;

        public NotifyUserPlayedNoticedHRPacket()
        {
            m_code          = 59;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
			m_transNum              = issStream.Decode2();

            SimpleStream readBuffer = new SimpleStream();

            m_data = new NoticedHRData();

            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

            m_data.DeSerialize( readBuffer );

            return (issStream.CheckSignature() );
        }
    }
}
