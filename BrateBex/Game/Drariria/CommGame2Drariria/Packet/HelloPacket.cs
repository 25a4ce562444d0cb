/*
 * Sends client version data and receives a result code. The request carries m_ver1, m_ver2 and one
 * byte of product version, with no transaction number. The reply holds only the 32-bit result
 * code, followed by the signature.
 */
using System;

using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
    class HelloPacket : CloneableSmartPacket
    {
        public UInt32   m_resultCode;
        public UInt16   m_ver1;
        public UInt16   m_ver2;
        public byte     m_clientProductVer = 0;

        public HelloPacket()
        {
            m_code = 1;
        }

        public override object Clone()
        {
            // Copies all three outbound fields, so a clone encodes exactly the same request.
            return( new HelloPacket( ) { m_ver1 = m_ver1, m_ver2 = m_ver2, m_clientProductVer = m_clientProductVer }   );
        }

        public override void DoEncoding( OSmartStream ossStream )
        {
            ossStream.Encode2( m_ver1 );
            ossStream.Encode2( m_ver2 );
            ossStream.Encode1( m_clientProductVer );
        }

        public override bool DoDecoding( ISmartStream issStream )
        {
            this.m_resultCode   = issStream.Decode4();
            return( issStream.CheckSignature() );
        }
    }
}
