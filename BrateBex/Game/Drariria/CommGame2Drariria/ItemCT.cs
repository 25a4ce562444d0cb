/*
 * Carries one per-CT record attached to an item: a CT code, six effect bytes, a level limit and
 * three strings. OnSerialize and OnDeSerialize walk the same fixed order, eight single bytes and
 * then three strings. Adding or moving a field means changing both methods together, along with
 * any peer that reads this record. Item decodes these records one after another from a shared
 * stream and keys them by CTCode.
 */
using System;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class ItemCT : SimpleStreamSerializable, INwiSerializable
    {
        private Byte m_CTCode;
        private byte m_effectHealth;
        private byte m_effectPower;
        private byte m_effectContact;
        private byte m_effectPowerUp;
        private byte m_effectContactUp;
        private byte m_effectPredict;
        private byte m_levelLimit;

        private String m_displayedName;
        private String m_param1;
        private String m_param2;

        public ItemCT( )
            : base( 18755, 1, 1 )
        {
        }

        protected override bool OnSerialize( SerializableEncoder encoder, SimpleStream stream )
        {
            try
            {
                // CTCode leads the record; Item uses it as the dictionary key and
                // ItemShop.SetProperties uses it to find the matching character template.
                encoder.Encode1( m_CTCode );
                encoder.Encode1( m_effectHealth );
                encoder.Encode1( m_effectPower );
                encoder.Encode1( m_effectContact );
                encoder.Encode1( m_effectPowerUp );
                encoder.Encode1( m_effectContactUp );
                encoder.Encode1( m_effectPredict );
                encoder.Encode1( m_levelLimit );
                // The three strings follow the byte block, so both sides depend on EncodeString
                // and DecodeString framing each string the same way.
                encoder.EncodeString( m_displayedName );
                encoder.EncodeString( m_param1 );
                encoder.EncodeString( m_param2 );
                encoder.CheckFunction( );
            }
            catch ( Exception )
            {
                return false;
            }

            return true;
        }

        protected override bool OnDeSerialize( SerializableDecoder decoder, SimpleStream stream )
        {
            try
            {
                m_CTCode = decoder.Decode1( );
                m_effectHealth = decoder.Decode1( );
                m_effectPower = decoder.Decode1( );
                m_effectContact = decoder.Decode1( );
                m_effectPowerUp = decoder.Decode1( );
                m_effectContactUp = decoder.Decode1( );
                m_effectPredict = decoder.Decode1( );
                m_levelLimit = decoder.Decode1( );
                m_displayedName = decoder.DecodeString( );
                m_param1 = decoder.DecodeString( );
                m_param2 = decoder.DecodeString( );
            }
            catch ( Exception )
            {
                // A decoder exception yields false; fields read before it hold new values while
                // the rest keep their old ones.
                return false;
            }

            return decoder.IsValid( );
        }

        public byte CTCode { get { return m_CTCode; } }
        public byte EffectHealth { get { return m_effectHealth; } }
        public byte EffectPower { get { return m_effectPower; } }
        public byte EffectContact { get { return m_effectContact; } }
        public byte EffectPowerUp { get { return m_effectPowerUp; } }
        public byte EffectContactUp { get { return m_effectContactUp; } }
        public byte EffectPredict { get { return m_effectPredict; } }
        public byte LevelLimit { get { return m_levelLimit; } }
        public String DisplayedName { get { return m_displayedName; } }
        public String Param1 { get { return m_param1; } }
        public String Param2 { get { return m_param2; } }
    }
}
