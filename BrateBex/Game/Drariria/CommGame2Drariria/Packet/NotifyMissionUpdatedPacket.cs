/*
 * Decodes a mission update made of six signed one-byte effect values, a 32-bit honor number and an
 * optional set of missions. The missions come from one embedded buffer and are keyed by
 * MissionCode. Encoding writes nothing.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyMissionUpdatedPacket : SmartPacket
    {
        public UInt16                               m_transNum;

        public sbyte                                m_effectHealth;
        public sbyte                                m_effectPower;
        public sbyte                                m_effectContact;
        public sbyte                                m_effectPowerUp;
        public sbyte                                m_effectContactUp;
        public sbyte                                m_effectPredict;

        public UInt32                               m_honorNum;

        public Dictionary< byte, UserMission>       m_missions;

        public NotifyMissionUpdatedPacket()
        {
            m_code = 71;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();

            // Each byte is cast to sbyte, so 255 arrives as -1 and 128 as -128, while 0 to 127 are
            // unchanged.
            m_effectHealth          = (sbyte)issStream.Decode1();
            m_effectPower           = (sbyte)issStream.Decode1();
            m_effectContact         = (sbyte)issStream.Decode1();
            m_effectPowerUp         = (sbyte)issStream.Decode1();
            m_effectContactUp       = (sbyte)issStream.Decode1();
            m_effectPredict         = (sbyte)issStream.Decode1();

            m_honorNum              = issStream.Decode4();

            byte missionCount       = issStream.Decode1();
            // A count of 0 reads no buffer and leaves m_missions null, so callers must check for
            // null. For a count of 2 the buffer is read as two UserMission records in order.
            // Dictionary.Add throws if two records share a MissionCode.
            if( missionCount > 0 )
            {
                SimpleStream readBuffer = new SimpleStream();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );

                m_missions              = new Dictionary< byte, UserMission>();
                for( byte i = 0; i < missionCount; ++i )
                {
                    UserMission mission = new UserMission();
                    mission.DeSerialize( readBuffer );
                    m_missions.Add( mission.MissionCode, mission );
                }
            }

            return( issStream.CheckSignature() );
        }
    }
}
