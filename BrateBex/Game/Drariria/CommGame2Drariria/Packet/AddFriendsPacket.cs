/*
 * Sends a list of friend IDs under code 10 and reads back only the transaction number and a result
 * code.
 */
using System;
using System.Collections.Generic;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class AddFriendsPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public List<String> m_friendIDs;

        public AddFriendsPacket()
        {
            m_code = 10;
        }

        public override object Clone()
        {
            AddFriendsPacket packet = new AddFriendsPacket();
            packet.m_transNum = m_transNum;
            // The clone shares the same list object, so changes to one packet's list show up in
            // the other.
            packet.m_friendIDs = m_friendIDs;
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
            // The count is a single byte, and each ID follows it as an ANSI string.
            ossStream.Encode1( ( byte )m_friendIDs.Count );
            foreach ( String friendId in m_friendIDs )
            {
                ossStream.EncodeStringToAnsi( friendId );
            }
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_transNum = issStream.Decode2();
            m_resultCode = issStream.Decode4();

            return ( issStream.CheckSignature( ) );
        }
    }
}
