/*
 * Decodes a transaction number, a 32-bit HP value and one buffer holding a ResultData. Encoding
 * writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserPlayedResultPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public int    m_myHP;

        public ResultData  m_data;

        public NotifyUserPlayedResultPacket()
        {
            m_code          = 61;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
			m_transNum              = issStream.Decode2();

			// The value is cast from UInt32 to int. In the default unchecked context, values above
			// int.MaxValue come out negative, e.g. 0xFFFFFFFE gives -2.
			m_myHP                  = (int)issStream.Decode4();

            SimpleStream readBuffer = new SimpleStream();

            m_data = new ResultData();

            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

            m_data.DeSerialize( readBuffer );

            return (issStream.CheckSignature() );
        }
    }
}
