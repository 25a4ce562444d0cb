using System;
using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    /// <summary>
    /// User Record
    /// </summary>
    public class UserRecord : SimpleStreamSerializable, ICloneable
    {
        /// <summary>
        /// The value constructor never sets the eight fields from m_matchupHrSum to m_loseInferior.
        /// They stay zero until OnDeSerialize or SetRecordFromServer fills them.
        /// </summary>
        private uint m_win = 0; // 승리횟수
        private uint m_lose = 0; // 패배 횟수
        private uint m_hrTotalSum = 0; // 전체 사이클 히트 합계
        private ushort m_hrTotalMax = 0; // 전체 사이클 히트 최대
        private uint m_hrNoticedSum = 0; // 주목 사이클 히트 합계
        private ushort m_hrNoticedMax = 0; // 주목 사이클 히트 최대
        private uint m_hrCyclingSum = 0; // 사이클링 히트 성공 합계
        private ushort m_hrCyclingMax = 0; // 사이클링 히트 성공 최대
        private uint m_hrCrashSum = 0; // 크래시 히트 합계
        private ushort m_hrCrashMax = 0; // 크래시 히트 최대
        private ushort m_hrComboMax = 0; // 콤보홈런 최대
        private uint m_foulSum = 0; // 파울 합계
        private ushort m_bestDistance = 0; // 최고 비거리
        private uint m_bestScoreArcade = 0; // ARCADE 최고 기록
        private uint m_bestScoreMatchup = 0; // MATCH UP 최고 기록
        private uint m_progressArcade = 0; // ARCADE 진행 정보
        private uint m_matchupHrSum = 0; // 매치업 모드 전체 타석 홈런 합계
        private uint m_matchupPaSum = 0; // 매치업 모드 전체 타석 합계
        private uint m_matchupMHrSum = 0; // 매치업 모드 매직 타석 홈런 합계
        private uint m_matchupMPaSum = 0; // 매치업 모드 매직 타석 합계
        private uint m_winStreakMax = 0; // 연승 최대
        private uint m_winSuperior = 0; // 우세승
        private uint m_winInferior = 0; // 열세승
        private uint m_loseInferior = 0; // 열세패

        /// <summary>
        /// Class constructor
        /// </summary>
        public UserRecord() : base(21842, 1, 1)
        { }

        /// <summary>
        /// 유저 정보를 설정합니다.
        /// </summary>
        /// <param name="win">승리</param>
        /// <param name="lose">패배</param>
        /// <param name="hrTotalSum">전체 사이클 홈런 합계</param>
        /// <param name="hrTotalMax">전체 사이클 홈런 최고</param>
        /// <param name="hrNoticedSum">주목 사이클 홈런 합계</param>
        /// <param name="hrNoticedMax">주목 사이클 홈런 최고</param>
        /// <param name="hrCyclingSum">사이클링 히트 성공 합계</param>
        /// <param name="hrCyclingMax">사이클링 히트 성공 최고</param>
        /// <param name="hrCrashSum">크래시 히트 합계</param>
        /// <param name="hrCrashMax">크래시 히트 최고</param>
        /// <param name="hrComboMax">콤보홈런 최대</param>
        /// <param name="foulSum">파울 합계</param>
        /// <param name="bestDistance">최고 비거리</param>
        /// <param name="bestScoreArcade">ARCADE 최고 기록</param>
        /// <param name="bestScoreMatchup">MATCH UP 최고 기록</param>
        /// <param name="progressArcade">ARCADE 진행 정보</param>
        public UserRecord(uint win, uint lose,
                uint hrTotalSum, ushort hrTotalMax, uint hrNoticedSum, ushort hrNoticedMax,
                uint hrCyclingSum, ushort hrCyclingMax, uint hrCrashSum, ushort hrCrashMax, ushort hrComboMax,
                uint foulSum, ushort bestDistance,
                uint bestScoreArcade, uint bestScoreMatchup, uint progressArcade)
                : base(21842, 1, 1)
        {
            // Only the sixteen values passed in are stored. A record built here has zero matchup
            // totals, so BA and MagicBA read 0.0 until server data is applied.
            m_win = win;
            m_lose = lose;
            
            m_hrTotalSum = hrTotalSum;
            m_hrTotalMax = hrTotalMax;
            m_hrNoticedSum = hrNoticedSum;
            m_hrNoticedMax = hrNoticedMax;
            m_hrCyclingSum = hrCyclingSum;
            m_hrCyclingMax = hrCyclingMax;
            m_hrCrashSum = hrCrashSum;
            m_hrCrashMax = hrCrashMax;
            m_hrComboMax = hrComboMax;

            m_foulSum = foulSum;
            m_bestDistance = bestDistance;

            m_bestScoreArcade = bestScoreArcade;
            m_bestScoreMatchup = bestScoreMatchup;
            m_progressArcade = progressArcade;
        }

        /// <summary>
        /// Every field declared in this class is a value type, so the shallow copy shares none of
        /// them with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 게임내 유저 레코드의 Serialize
        /// </summary>
        /// <param name="encoder"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
        {
            // The wire layout is 18 Encode4 values followed by 6 Encode2 values, in exactly this
            // order. OnDeSerialize must read the same widths in the same order. Moving or resizing
            // one field here shifts every field after it on the reader side.
            try
            {
                encoder.Encode4(m_win);
                encoder.Encode4(m_lose);

                encoder.Encode4(m_hrTotalSum);
                encoder.Encode2(m_hrTotalMax);
                encoder.Encode4(m_hrNoticedSum);
                encoder.Encode2(m_hrNoticedMax);
                encoder.Encode4(m_hrCyclingSum);
                encoder.Encode2(m_hrCyclingMax);
                encoder.Encode4(m_hrCrashSum);
                encoder.Encode2(m_hrCrashMax);
                encoder.Encode2(m_hrComboMax);

                encoder.Encode4(m_foulSum);
                encoder.Encode2(m_bestDistance);

                encoder.Encode4(m_bestScoreArcade);
                encoder.Encode4(m_bestScoreMatchup);
                encoder.Encode4(m_progressArcade);

                encoder.Encode4(m_matchupHrSum);
                encoder.Encode4(m_matchupPaSum);
                encoder.Encode4(m_matchupMHrSum);
                encoder.Encode4(m_matchupMPaSum);

                encoder.Encode4(m_winStreakMax);
                encoder.Encode4(m_winSuperior);
                encoder.Encode4(m_winInferior);
                encoder.Encode4(m_loseInferior);

                encoder.CheckFunction();
            }
            catch (Exception)
            {
                // Any exception during encoding becomes a false result rather than reaching the
                // caller.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 게임내 유저 레코드의 DeSerialize
        /// </summary>
        /// <param name="decoder"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
        {
            // This must mirror OnSerialize field for field. Fields read before an exception keep
            // their new values. A failed decode can therefore leave the record part new and part
            // old.
            try
            {
                m_win = decoder.Decode4();
                m_lose = decoder.Decode4();

                m_hrTotalSum = decoder.Decode4();
                m_hrTotalMax = decoder.Decode2();
                m_hrNoticedSum = decoder.Decode4();
                m_hrNoticedMax = decoder.Decode2();
                m_hrCyclingSum = decoder.Decode4();
                m_hrCyclingMax = decoder.Decode2();
                m_hrCrashSum = decoder.Decode4();
                m_hrCrashMax = decoder.Decode2();
                m_hrComboMax = decoder.Decode2();

                m_foulSum = decoder.Decode4();
                m_bestDistance = decoder.Decode2();

                m_bestScoreArcade = decoder.Decode4();
                m_bestScoreMatchup = decoder.Decode4();
                m_progressArcade = decoder.Decode4();

                m_matchupHrSum = decoder.Decode4();
                m_matchupPaSum = decoder.Decode4();
                m_matchupMHrSum = decoder.Decode4();
                m_matchupMPaSum = decoder.Decode4();

                m_winStreakMax = decoder.Decode4();
                m_winSuperior = decoder.Decode4();
                m_winInferior = decoder.Decode4();
                m_loseInferior = decoder.Decode4();
            }
            catch (Exception)
            {
                return false;
            }

            // Even when no exception occurred, success still depends on the decoder's own validity
            // check.
            return decoder.IsValid();
        }

        /// <summary>
        /// Copies every field of ur into this instance in place, so anything holding a reference to
        /// this record sees the server values. ur must not be null.
        /// </summary>
        internal void SetRecordFromServer(UserRecord ur)
        {
            m_win = ur.m_win;
            m_lose = ur.m_lose;

            m_hrTotalSum = ur.m_hrTotalSum;
            m_hrTotalMax = ur.m_hrTotalMax;
            m_hrNoticedSum = ur.m_hrNoticedSum;
            m_hrNoticedMax = ur.m_hrNoticedMax;
            m_hrCyclingSum = ur.m_hrCyclingSum;
            m_hrCyclingMax = ur.m_hrCyclingMax;
            m_hrCyclingMax = ur.m_hrCyclingMax;
            m_hrCrashSum = ur.m_hrCrashSum;
            m_hrCrashMax = ur.m_hrCrashMax;
            m_hrComboMax = ur.m_hrComboMax;

            m_foulSum = ur.m_foulSum;
            m_bestDistance = ur.m_bestDistance;

            m_bestScoreArcade = ur.m_bestScoreArcade;
            m_bestScoreMatchup = ur.m_bestScoreMatchup;
            m_progressArcade = ur.m_progressArcade;

            m_matchupHrSum = ur.m_matchupHrSum;
            m_matchupPaSum = ur.m_matchupPaSum;
            m_matchupMHrSum = ur.m_matchupMHrSum;
            m_matchupMPaSum = ur.m_matchupMPaSum;

            m_winStreakMax = ur.m_winStreakMax;
            m_winSuperior = ur.m_winSuperior;
            m_winInferior = ur.m_winInferior;
            m_loseInferior = ur.m_loseInferior;
        }

        /// <summary>
        /// Only one of the two counters changes. Streak and superior/inferior counts are left
        /// untouched. In an unchecked context the counter wraps to 0 after uint.MaxValue.
        /// </summary>
        internal void SetWin(bool isWin)
        {
            if (isWin)
            {
                ++m_win;
            }
            else
            {
                ++m_lose;
            }
        }

        /// <summary>
        /// Replaces both counters outright instead of adding to them.
        /// </summary>
        internal void SetWin(uint win, uint lose)
        {
            m_win = win;
            m_lose = lose;
        }

        /// <summary>
        /// 승수
        /// </summary>
        public uint Win { get { return m_win; } }
        /// <summary>
        /// 패수
        /// </summary>
        public uint Lose { get { return m_lose; } }

        /// <summary>
        /// 사이클 전체 타석 홈런 합계(성공+실패횟수)
        /// </summary>
        public uint HrTotalSum { get { return m_hrTotalSum; } }
        /// <summary>
        /// 사이클 전체 타석 홈런 최대(성공+실패횟수)
        /// </summary>
        public ushort HrTotalMax { get { return m_hrTotalMax; } }
        /// <summary>
        /// 사이클 주목 타석 홈런 합계(성공+실패횟수)
        /// </summary>
        public uint HrNoticedSum { get { return m_hrNoticedSum; } }
        /// <summary>
        /// 사이클 주목 타석 홈런 최대(성공+실패횟수)
        /// </summary>
        public ushort HrNoticedMax { get { return m_hrNoticedMax; } }
        /// <summary>
        /// 사이클링 히트 성공 합계 
        /// </summary>
        public uint HrCyclingSum { get { return m_hrCyclingSum; } }
        /// <summary>
        /// 사이클링 히트 성공 최대
        /// </summary>
        public ushort HrCyclingMax { get { return m_hrCyclingMax; } }
        /// <summary>
        /// 크래시 히트 합계
        /// </summary>
        public uint HrCrashSum { get { return m_hrCrashSum; } }
        /// <summary>
        /// 크래시 히트 최대
        /// </summary>
        public ushort HrCrashMax { get { return m_hrCrashMax; } }
        /// <summary>
        /// 콤보홈런 최대
        /// </summary>
        public ushort HrComboMax { get { return m_hrComboMax; } }
        /// <summary>
        /// 파울 합계 
        /// </summary>
        public uint FoulSum { get { return m_foulSum; } }
        /// <summary>
        /// 최고 비거리
        /// </summary>
        public ushort BestDistance { get { return m_bestDistance; } }

        /// <summary>
        /// ARCADE 최고 기록
        /// </summary>
        public uint BestScoreArcade { get { return m_bestScoreArcade; } }
        /// <summary>
        /// MATCHUP 최고 기록
        /// </summary>
        public uint BestScoreMatchup { get { return m_bestScoreMatchup; } }
        /// <summary>
        /// ARCADE 진행 정보
        /// </summary>
        public uint ProgressArcade { get { return m_progressArcade; } }

        /// <summary>
        /// 매치업 모드 전체 타석 홈런 비율
        /// </summary>
        public float BA
        {
            // A zero plate-appearance total returns 0.0 instead of dividing by zero. The result is
            // a ratio, not a percentage: 3 home runs in 12 plate appearances gives 0.25.
            get
            {
                if (m_matchupPaSum != 0)
                {
                    return (float)m_matchupHrSum / (float)m_matchupPaSum;
                }
                return 0.0f;
            }
        }
        /// <summary>
        /// 매치업 모드 매직 타석 홈런 비율
        /// </summary>
        public float MagicBA
        {
            // Same zero guard as BA, applied to the magic plate-appearance totals. For example, 1
            // home run in 4 magic plate appearances gives 0.25.
            get
            {
                if (m_matchupMPaSum != 0)
                {
                    return (float)m_matchupMHrSum / (float)m_matchupMPaSum;
                }
                return 0.0f;
            }
        }

        /// <summary>
        /// 연승 최대
        /// </summary>
        public uint WinStreakMax { get { return m_winStreakMax; } }
        /// <summary>
        /// 우세승
        /// </summary>
        public uint WinSuperior { get { return m_winSuperior; } }
        /// <summary>
        /// 열세승
        /// </summary>
        public uint WinInferior { get { return m_winInferior; } }
        /// <summary>
        /// 열세패
        /// </summary>
        public uint LoseInferior { get { return m_loseInferior; } }
    }
}
