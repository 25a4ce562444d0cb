/*
 * Logs a user in. The request sends the already-logged-in flag, a received transaction number and
 * a serialized User. The reply always gives a result code, the flag and a ranking server address
 * and port. Only for result 0 with the flag at 0 does it add notices, the user with missions, and
 * match-up win and loss counts.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class LoginPacket : CloneableSmartPacket
    {
        public UInt32               m_resultCode;
        public byte                 m_isAlreadyLogined;
        public UInt16               m_recvTransNum;
        public UInt32               m_rankingServerIp;
        public UInt16               m_rankingServerPort;
		public List<String>         m_notices;

        public User                 m_user;

        public LoginPacket()
        {
            m_code              = 6;
        }

        public override object Clone()
        {
            // Copies the flag and m_user but not m_recvTransNum.
            return( new LoginPacket() { m_isAlreadyLogined = m_isAlreadyLogined, m_user = m_user }                  );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode1( m_isAlreadyLogined );
            ossStream.Encode2( m_recvTransNum );

            // m_user must be set before encoding; it is serialized into its own buffer, which is
            // written as one block.
            SimpleStream writeBuffer = new SimpleStream();
            m_user.Serialize( writeBuffer );
            ossStream.EncodeBuffer( writeBuffer.GetBufferPtr() );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            // The list is created before any read, so m_notices is empty rather than null when the
            // result is nonzero or the user is already logged in.
            m_notices = new List<String>();

            m_resultCode            = issStream.Decode4();
            m_isAlreadyLogined      = issStream.Decode1();
            m_rankingServerIp       = issStream.Decode4();
            m_rankingServerPort     = issStream.Decode2();
            if( m_resultCode == 0 && m_isAlreadyLogined == 0 )
            {
				// The count is one byte, so there are at most 255 notices.
				byte noticesCount = issStream.Decode1();
				for( byte i = 0; i < noticesCount; ++i )
				{
					m_notices.Add( issStream.DecodeUnicodeToString() );
				}

				m_user = new User();
				SimpleStream readBuffer = new SimpleStream();
                // The mission count is read before the buffer, and the missions are read from the
                // same buffer right after the User. For a count of 2, the buffer is read as the
                // User followed by two UserMission records. Dictionary.Add throws if two missions
                // share a MissionCode.
                byte missionsCount = issStream.Decode1();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );
                m_user.DeSerialize( readBuffer );

                for( byte i = 0; i < missionsCount; ++i )
                {
                    UserMission mission = new UserMission();
                    mission.DeSerialize( readBuffer );
                    m_user.Missions.Add( mission.MissionCode, mission );
                }


                // These two counts follow the buffer in the outer stream and are applied to
                // m_user.Record once the buffer has been consumed.
                UInt32  matchUpWinCount = issStream.Decode4();
                UInt32  matchUpLoseCount = issStream.Decode4();
                m_user.Record.SetWin( matchUpWinCount, matchUpLoseCount );

            }

            return( issStream.CheckSignature() );
        }
    }
}
