/*
 * Describes the arcade-mode ranking request and its reply. The request sends only the user serial
 * number. The reply is read field by field into a result code, the user's ranking, an array of
 * UserArcadeRankingInfo entries and a trailing index byte. LhotseSocket creates this packet from
 * the reply's header code and calls DoDecoding on the received body.
 */
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Lhotse
{
    /// <summary>
    /// One decoded ranking entry; unlike UserMatchUpRankingInfo it also carries m_CTCode and
    /// m_stadiumCode after the score.
    /// </summary>
    public class UserArcadeRankingInfo
    {
        public uint m_ranking;              // 내 등수

        public string m_nickname;
        public ushort m_countryCode;
        public uint m_honor;                // 명예
        public byte m_title;                // 칭호코드
        public uint m_score;                // 점수

        public byte m_CTCode;
        public ushort m_stadiumCode;
    }
}

namespace BrateBex.Game.Drariria.CommGame2Lhotse.Packet
{
    internal class GetArcadeRankingPacket : CloneableSmartPacket
    {
        public uint m_resultCode;           // 결과값
        public uint m_userSN;               // (조회할) 내 SN
        public uint m_userRanking;          // (유저의) 아케이드 랭킹
        public UserArcadeRankingInfo[] m_infos;
        public byte m_userIndex;

        public GetArcadeRankingPacket()
        {
            m_code = (uint)PACKET_CODE.GET_ARCADE_RANKING;
        }

        /// <summary>
        /// Copies only m_userSN, the single field DoEncoding writes, so a clone resends the same
        /// query; decoded reply fields are not carried over.
        /// </summary>
        public override object Clone()
        {
            GetArcadeRankingPacket clone = new GetArcadeRankingPacket();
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

            // The entry count is one byte, so a reply holds at most 255 entries, and a count of
            // zero gives an empty array rather than null.
            byte cnt = issStream.Decode1();
            m_infos = new UserArcadeRankingInfo[cnt];

            for (byte k = 0; k < cnt; k++)
            {
                m_infos[k] = new UserArcadeRankingInfo();

                // Fields are read in exact wire order, so moving any of these lines misreads every
                // value after it.
                m_infos[k].m_nickname = issStream.DecodeUnicodeToString();
                m_infos[k].m_countryCode = issStream.Decode2();
                m_infos[k].m_honor = issStream.Decode4();
                m_infos[k].m_title = issStream.Decode1();
                m_infos[k].m_score = issStream.Decode4();
                m_infos[k].m_CTCode = issStream.Decode1();
                m_infos[k].m_stadiumCode = issStream.Decode2();
            }

            m_userIndex = issStream.Decode1();

            // Decoding succeeds only if the signature check passes after every field, including
            // m_userIndex, has been consumed.
            return issStream.CheckSignature();
        }
    }

}
