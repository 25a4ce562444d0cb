/*
 * Requests a rival under code 85, naming them either by serial number or by nickname. It reads
 * back a FriendInfo when the result code is 0.
 */
using System;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

using BrateBex.Game.Drariria.CommGame2Drariria;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class AddRivalPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public byte m_isBySN;
        public UInt32 m_rivalSN;
        public String m_nickname;
        public FriendInfo m_rival;

        public AddRivalPacket()
        {
            m_code = 85;
        }

        public override object Clone()
        {
            AddRivalPacket packet = new AddRivalPacket();
            packet.m_transNum = m_transNum;
            packet.m_isBySN = m_isBySN;
            packet.m_rivalSN = m_rivalSN;
            packet.m_nickname = m_nickname;

            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2( m_transNum );
            ossStream.Encode1( m_isBySN );
            // m_isBySN chooses the form: any nonzero value sends the 4-byte SN, and zero sends the
            // nickname as Unicode. The other field is not sent.
            if ( m_isBySN > 0 )
            {
                ossStream.Encode4( m_rivalSN );
            }
            else
            {
                ossStream.EncodeStringToUnicode( m_nickname );
            }
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_transNum		= issStream.Decode2();
            m_resultCode	= issStream.Decode4();

            // On a nonzero result no buffer is read and m_rival is left unassigned, which is null
            // on a fresh packet, so check m_resultCode before using it.
            if ( m_resultCode == 0 )
            {
                m_rival = new FriendInfo( );
                SimpleStream stream = new SimpleStream( );

                stream.SetBuffer( issStream.DecodeBuffer( ), true );
                m_rival.DeSerialize( stream );
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
