/*
 * Holds a time and a direction byte. The properties set them for an outgoing record, and decoding
 * fills them for an incoming one.
 */
using System;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class NoticedHRData : SimpleStreamSerializable, INwiSerializable
    {
        private float m_time;
        private byte m_direction;

        public NoticedHRData()
            : base(20040, 1, 1)
        {
        }

        protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
        {
            try
            {
                // Time is sent through Encode4 and read back with Decode4AsSingle, so both sides
                // treat it as a 4-byte single-precision value followed by one direction byte.
                encoder.Encode4(m_time);
                encoder.Encode1(m_direction);
                encoder.CheckFunction();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
        {
            try
            {
                m_time = decoder.Decode4AsSingle();
                m_direction = decoder.Decode1();
            }
            catch (Exception)
            {
                return false;
            }

            // Success needs the decoder's IsValid check after both reads, not just the absence of
            // exceptions.
            return decoder.IsValid();
        }

        public float Time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        public byte Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }
    }
}
