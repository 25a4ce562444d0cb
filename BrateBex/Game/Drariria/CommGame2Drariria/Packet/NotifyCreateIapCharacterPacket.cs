/*
 * Requests creating a character in a slot and decodes the result. The request writes the
 * transaction number, slot ID and a serialized Character. The reply reads the transaction number,
 * result code, slot ID, a Character buffer and game money, with no branch on the result code.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyCreateIapCharacterPacket : CloneableSmartPacket
    {
        public UInt32   m_resultCode;

        public byte     m_slotID;
        public Character m_character;

        public UInt32   m_gameMoney;

        public NotifyCreateIapCharacterPacket()
        {
            m_code          = 110;
        }

        public override object Clone()
        {
            // Copies the three outbound fields; the reply-only m_gameMoney is left unset.
            return( new NotifyCreateIapCharacterPacket() { m_transNum = m_transNum, m_slotID = m_slotID, m_character = m_character }           );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
            // The buffer is created before the slot ID is written but filled afterwards, so the
            // wire order is the slot ID, then the character buffer. m_character must be non-null
            // here.
            SimpleStream    writeBuffer = new SimpleStream();

            ossStream.Encode1( m_slotID );

            m_character.Serialize( writeBuffer );
            ossStream.EncodeBuffer( writeBuffer.GetBufferPtr() );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum                  = issStream.Decode2();

            SimpleStream readBuffer     = new SimpleStream();
            m_resultCode                = issStream.Decode4();
            m_slotID                    = issStream.Decode1();
            // Character is constructed from the slot ID, which is why the slot ID is decoded
            // before the buffer.
            m_character                 = new Character( m_slotID );
            readBuffer.SetBuffer( issStream.DecodeBuffer(), true );
            m_character.DeSerialize( readBuffer );

            m_gameMoney                 = issStream.Decode4();

            return (issStream.CheckSignature() );
        }
    }
}
