/*
 * Describes the match-up ranking request and its reply, with the same layout as the arcade ranking
 * packet except that each entry ends at the score. The request carries only m_userSN. The reply
 * fills m_resultCode, m_userRanking, an array of UserMatchUpRankingInfo entries and m_userIndex
 * before the signature check.
 */
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Lhotse
{
    public class UserMatchUpRankingInfo
    {
        public uint m_ranking;              // 내 등수

        public string m_nickname;
        public ushort m_countryCode;
        public uint m_honor;                // 명예
        public byte m_title;                // 칭호코드
        public uint m_score;                // 점수
    }
}

namespace BrateBex.Game.Drariria.CommGame2Lhotse.Packet
{
    internal class GetMatchUpRankingPacket : CloneableSmartPacket
    {
        public uint m_resultCode;           // 결과값
        public uint m_userSN;               // (조회할) 내 SN
        public uint m_userRanking;          // (유저의) 대결모드 랭킹
        public UserMatchUpRankingInfo[] m_infos;
        public byte m_userIndex;

        public GetMatchUpRankingPacket()
        {
            m_code = (uint)PACKET_CODE.GET_MATCHUP_RANKING;
        }

        /// <summary>
        /// Copies only the request field m_userSN, so the clone re-encodes the same query.
        /// </summary>
        public override object Clone()
        {
            GetMatchUpRankingPacket clone = new GetMatchUpRankingPacket();
            clone.m_userSN = m_userSN;
            return clone;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode4(m_userSN);
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_resultCode = issStream.Decode4();

            m_userSN = issStream.Decode4();
            m_userRanking = issStream.Decode4();

            // The count is a single byte, so there are at most 255 entries; zero yields an empty
            // array.
            byte cnt = issStream.Decode1();
            m_infos = new UserMatchUpRankingInfo[cnt];

            for (byte k = 0; k < cnt; k++)
            {
                m_infos[k] = new UserMatchUpRankingInfo();

                // There are five fields per entry in wire order; reading the arcade-only fields
                // here would shift every later read.
                m_infos[k].m_nickname = issStream.DecodeUnicodeToString();
                m_infos[k].m_countryCode = issStream.Decode2();
                m_infos[k].m_honor = issStream.Decode4();
                m_infos[k].m_title = issStream.Decode1();
                m_infos[k].m_score = issStream.Decode4();
            }

            m_userIndex = issStream.Decode1();

            // The result is the signature check made after m_userIndex is read.
            return issStream.CheckSignature();
        }
    }
}
