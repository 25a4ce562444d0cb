using System;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Lhotse
{
    /// <summary>
    /// Plain holder for one contest from a contest-list response. The fields are public and not
    /// checked against each other.
    /// </summary>
    public class ContestInfo 
    {
        /// <summary>
        /// 대회 수
        /// </summary>
        public ushort m_contestNum;
        /// <summary>
        /// 시작 날짜
        /// </summary>
        public DateTime m_startDate;
        /// <summary>
        /// 끝 날짜
        /// </summary>
        public DateTime m_endDate;

        /// <summary> Class Constructor </summary>
        public ContestInfo() 
        { }
    };

    /// <summary>
    /// Hall of Fame info : 명예의 전당 정보
    /// </summary>
    public class HOFInfo
    {
        #region SPECIFIED IN DDL
        /// <summary>
        /// The field types and order in this region follow the DDL and must stay in step with it.
        /// </summary>
        public byte m_rank; // 순위
        public ushort m_countryCode; // 국가 코드
        public string m_nickname; // 닉네임
        public uint m_score; // 점수
        public uint m_honor; // 명예 점수
        public byte m_title; // 타이틀
        #endregion

        /// <summary> Class Constructor </summary>
        public HOFInfo()
        { }
    }
}
