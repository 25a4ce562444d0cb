/*
 * Carries a mission code and a grade, and reads and writes them as two single bytes in that order.
 * Goods keeps these objects keyed by MissionCode.
 */
using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;
using System;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class GoodsLimitMission : SimpleStreamSerializable
    {
        private byte m_missionCode;
        private byte m_grade;

        public GoodsLimitMission()
            : base(18252, 1, 1)
        {

        }

        protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
        {
            try
            {
                // Code comes before grade; OnDeSerialize has to read them in the same order.
                encoder.Encode1(m_missionCode);
                encoder.Encode1(m_grade);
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
                m_missionCode = decoder.Decode1();
                m_grade = decoder.Decode1();
            }
            catch (Exception)
            {
                return false;
            }

            // Decoding succeeds only if no exception occurred and the decoder reports itself
            // valid.
            return decoder.IsValid();
        }

        public byte MissionCode { get { return m_missionCode; } }
        public byte Grade { get { return m_grade; } }
    }
}
