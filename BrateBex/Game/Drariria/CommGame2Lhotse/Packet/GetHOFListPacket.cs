/*
 * Describes the hall-of-fame query for one contest. The request sends m_contestNum. The reply
 * returns the result code and contest number, then lists ranked entries only when the result code
 * is zero.
 */
using System.Collections.Generic;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Lhotse.Packet
{
    internal class GetHOFListPacket : CloneableSmartPacket
    {
        public uint m_resultCode;
        public ushort m_contestNum;
        public List<HOFInfo> m_hofInfos;

        public GetHOFListPacket()
        {
            m_code = (uint)PACKET_CODE.GET_HOF_LIST;
        }

        /// <summary>
        /// Copies m_contestNum, the only field DoEncoding writes.
        /// </summary>
        public override object Clone()
        {
            GetHOFListPacket clone = new GetHOFListPacket();
            clone.m_contestNum = m_contestNum;
            return clone;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_contestNum);
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_resultCode = issStream.Decode4();
            m_contestNum = issStream.Decode2();

            // On a non-zero result no entry data is read and m_hofInfos keeps its previous value,
            // which is null on a new packet, so callers must check m_resultCode first.
            if (m_resultCode == 0)
            {
                m_hofInfos = new List<HOFInfo>();
                byte cnt = issStream.Decode1();
                for (byte k = 0; k < cnt; k++)
                {
                    HOFInfo info = new HOFInfo();
                    
                    // Entry order differs from the ranking packets: rank comes first, nickname
                    // follows country code, and score precedes honor.
                    info.m_rank = issStream.Decode1();
                    info.m_countryCode = issStream.Decode2();
                    info.m_nickname = issStream.DecodeUnicodeToString();
                    info.m_score = issStream.Decode4();
                    info.m_honor = issStream.Decode4();
                    info.m_title = issStream.Decode1();
                    
                    m_hofInfos.Add(info);
                }
            }

            return issStream.CheckSignature();
        }
    }
}
