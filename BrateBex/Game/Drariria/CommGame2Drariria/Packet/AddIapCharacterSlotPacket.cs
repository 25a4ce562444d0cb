/*
 * Code 103 form of the character-slot request that also sends a verification string as ANSI text
 * after the transaction number. The reply has the same shape as AddCharacterSlotPacket: a result
 * code, a presence byte and an optional CharacterSlot buffer.
 */
using System;

using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

using BrateBex.Game.Drariria.CommGame2Drariria;


namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    internal class AddIapCharacterSlotPacket : CloneableSmartPacket
    {
        public UInt32 m_resultCode;
        public CharacterSlot m_characterSlot;
        public String m_verifiCode;

        public AddIapCharacterSlotPacket()
        {
            m_code = 103;
        }

        public override object Clone()
        {
            AddIapCharacterSlotPacket packet = new AddIapCharacterSlotPacket();
            packet.m_transNum = m_transNum;
            // Both the transaction number and the verification string are copied because
            // DoEncoding sends both.
            packet.m_verifiCode = m_verifiCode;
            return packet;
        }

        public override void DoEncoding(OSmartStream ossStream)
        {
            ossStream.Encode2(m_transNum);
            ossStream.EncodeStringToAnsi( m_verifiCode );
        }

        public override bool DoDecoding(ISmartStream issStream)
        {
            m_transNum		= issStream.Decode2();
            m_resultCode	= issStream.Decode4();
            byte bExistSlot = issStream.Decode1();
            if (bExistSlot > 0)
            {
                SimpleStream stream = new SimpleStream();
                m_characterSlot = new CharacterSlot();
                // The bytes from DecodeBuffer are wrapped in a SimpleStream so CharacterSlot can
                // decode them with its own SimpleStream-based decoding.
                stream.SetBuffer(issStream.DecodeBuffer(), true);

                m_characterSlot.DeSerialize(stream);
            }

            return ( issStream.CheckSignature( ) );
        }
    }
}
