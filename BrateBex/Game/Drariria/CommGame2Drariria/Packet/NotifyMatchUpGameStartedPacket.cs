/*
 * Decodes a game start message holding both sides' HP, the base and item power and contact values,
 * and signed user power and contact values. Encoding writes nothing.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class NotifyMatchUpGameStartedPacket : SmartPacket
    {
        public UInt16   m_transNum;

        public int      m_myHP;
        public int      m_yourHP;

        public byte     m_power;
        public byte     m_contact;

        public byte     m_itemPower;
        public byte     m_itemContact;

        public sbyte    m_userPower;
        public sbyte    m_userContact;

        public NotifyMatchUpGameStartedPacket()
        {
            m_code = 25;
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            m_transNum              = issStream.Decode2();
            // The 32-bit values are cast to int. In C#'s default unchecked context a value above
            // int.MaxValue wraps to a negative number, e.g. 0xFFFFFFFF becomes -1.
            m_myHP                  = (int)issStream.Decode4();
            m_yourHP                = (int)issStream.Decode4();

            m_power                 = issStream.Decode1();
            m_contact               = issStream.Decode1();
            m_itemPower             = issStream.Decode1();
            m_itemContact           = issStream.Decode1();
            // The bytes are reinterpreted as signed, so 0 to 127 keep their value and 128 to 255
            // become -128 to -1; for example, 250 becomes -6.
            m_userPower             = (sbyte)issStream.Decode1();
            m_userContact           = (sbyte)issStream.Decode1();

            return( issStream.CheckSignature() );
        }
    }
}
