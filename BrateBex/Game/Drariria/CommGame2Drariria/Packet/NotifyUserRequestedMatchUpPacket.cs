/*
 * Decodes a match-up request from an opponent: the transaction number, the opponent's match-up and
 * rival ranks, then a User deserialized from one buffer. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyUserRequestedMatchUpPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public UInt32   m_opponentMatchUpRank;
        public UInt32   m_opponentRivalRank;
        public User     m_opponent;

        public NotifyUserRequestedMatchUpPacket()
        {
            m_code          = 46;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum      = issStream.Decode2();

            m_opponentMatchUpRank   = issStream.Decode4();
            m_opponentRivalRank     = issStream.Decode4();

            // The ranks precede the buffer in the outer stream, so they must be read before the
            // buffer is decoded into m_opponent.
            SimpleStream    readBuffer = new SimpleStream();
            m_opponent      = new User();
            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );
            m_opponent.DeSerialize( readBuffer );

            return( issStream.CheckSignature() );
        }
    }
}
