/*
 * Decodes the transaction number followed by two 32-bit rank values, match-up rank first and rival
 * rank second. Encoding writes nothing, and success depends only on the signature check.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyRankUpdatedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public UInt32                               m_matchUpRank;
        public UInt32                               m_rivalRank;

        public NotifyRankUpdatedPacket()
        {
            m_code = 26;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            // The read order must match the sender's, since swapping these two lines would
            // silently swap the ranks.
            m_matchUpRank           = issStream.Decode4();
            m_rivalRank             = issStream.Decode4();

            return( issStream.CheckSignature() );
        }
    }
}
