/*
 * Decodes a transaction number and one embedded buffer that becomes a new SwingData on every
 * decode. Encoding writes nothing, and success is decided by the signature check after the buffer
 * is consumed.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserPlayedSwingPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public SwingData  m_data;

        public NotifyUserPlayedSwingPacket()
        {
            m_code          = 57;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
			m_transNum              = issStream.Decode2();

            SimpleStream readBuffer = new SimpleStream();

            m_data = new SwingData();

            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

            m_data.DeSerialize( readBuffer );

            return (issStream.CheckSignature() );
        }
    }
}
