/*
 * Decodes a transaction number and one embedded buffer, deserialized into a new PitchingData on
 * each decode. Nothing is conditional, and the payload's own layout is handled by
 * PitchingData.DeSerialize on a separate SimpleStream. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserPlayedPitchingPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public PitchingData  m_data;

        public NotifyUserPlayedPitchingPacket()
        {
            m_code          = 55;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
			m_transNum              = issStream.Decode2();

            SimpleStream readBuffer = new SimpleStream();

            m_data = new PitchingData();

            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

            m_data.DeSerialize( readBuffer );

            return (issStream.CheckSignature() );
        }
    }
}
