/*
 * Sends a transaction number and decodes a reply holding a result code and an optional
 * CharacterSlot. A one-byte existence flag, read whatever the result code is, decides whether a
 * serialized slot buffer follows.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyAddIapCharacterSlotPacket : CloneableSmartPacket
    {
        public UInt32   m_resultCode;

        public CharacterSlot m_characterSlot;

        public NotifyAddIapCharacterSlotPacket()
        {
            m_code          = 109;
        }

        public override object Clone()
        {
            // Only the transaction number is copied.
            return( new NotifyAddIapCharacterSlotPacket() { m_transNum = m_transNum }                                   );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_transNum );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            m_resultCode            = issStream.Decode4();

            byte dataExistence      = issStream.Decode1();

            // Any nonzero flag means the slot is present. With 0 no buffer is read, and
            // m_characterSlot stays null on a new instance.
            if( dataExistence > 0 )
            {
                SimpleStream readBuffer = new SimpleStream();

                m_characterSlot = new CharacterSlot();
                readBuffer.SetBuffer( issStream.DecodeBuffer(), true );
                m_characterSlot.DeSerialize( readBuffer );

            }

            return( issStream.CheckSignature() );
        }
    }
}
