/*
 * Describes the contest list query, which sends an empty body. The reply is a result code followed
 * by a list of contests, each with a number and start and end dates.
 */
using System;
using System.Collections.Generic;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Lhotse.Packet
{
    internal class GetContestListPacket : CloneableSmartPacket
    {
        public uint m_resultCode;
        public List<ContestInfo> m_contestInfos;

        public GetContestListPacket()
        {
            m_code = (uint)PACKET_CODE.GET_CONTEST_LIST;

        }

        /// <summary>
        /// There are no request fields, so the clone has nothing to copy.
        /// </summary>
        public override object Clone()
        {
            GetContestListPacket clone = new GetContestListPacket();

            return clone;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {

        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            // A new list is made on every decode, so a count of zero leaves an empty list rather
            // than null.
            m_contestInfos = new List<ContestInfo>();

            m_resultCode = issStream.Decode4();

            ushort cnt = issStream.Decode2();
            for (ushort k = 0; k < cnt; k++)
            {
                ContestInfo info = new ContestInfo();

                info.m_contestNum = issStream.Decode2();
                // Each date arrives as a Decode8 value, which Converter.GetDateTime turns into a
                // DateTime.
                info.m_startDate = Converter.GetDateTime(issStream.Decode8());
                info.m_endDate = Converter.GetDateTime(issStream.Decode8());
                
                m_contestInfos.Add(info);
            }

            return issStream.CheckSignature();
        }
    }
}
