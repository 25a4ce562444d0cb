/*
 * Request with code 12 that sends only the transaction number. The reply carries a result code
 * and, when a presence byte is nonzero, a CharacterSlot decoded from an embedded buffer.
 */
using System;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

using BrateBex.Game.Drariria.CommGame2Drariria;


namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class AddCharacterSlotPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public CharacterSlot m_characterSlot;

        public AddCharacterSlotPacket()
        {
            m_code = 12;
        }

        public override object Clone()
        {
            AddCharacterSlotPacket packet = new AddCharacterSlotPacket();
            // Only the transaction number is copied, since it is the only field DoEncoding sends.
            packet.m_transNum = m_transNum;
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_transNum		= issStream.Decode2();
            m_resultCode	= issStream.Decode4();
            byte bExistSlot = issStream.Decode1();
            // A zero presence byte means no buffer is read, and m_characterSlot stays as it was,
            // which is null on a fresh packet.
            if (bExistSlot > 0)
            {
                SimpleStream stream = new SimpleStream();
                m_characterSlot = new CharacterSlot();
                stream.SetBuffer(issStream.DecodeBuffer(), true);

                m_characterSlot.DeSerialize(stream);
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
