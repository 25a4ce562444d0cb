/*
 * Reversibly scrambles a byte array in place, one little-endian 32-bit word at a time. Each word
 * is XORed with a key built from the seed, the table entry at word index modulo 16, and the
 * previous plaintext word. Bytes after the last whole word are left unchanged, and both methods
 * always return true.
 */
namespace BrateBex.Foundation.Network.NWI
{
	public static class NMCryptor
	{
		static uint[] m_randomVal =
		{
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000,
			0x00000000
		};
		
		public static bool EncryptBuffer(byte[] buffer, uint seed)
		{
			// calculate 4 byte basis
			uint size = (uint)buffer.Length / 4U;
			uint cseed = 0, randse = 0, val = 0;						
				
			for (uint i = 0; i < size; i++)
			{
				cseed = seed ^ m_randomVal[i & 0x0fU] ^ randse;
					
				val = (uint)(buffer[i * 4] + (buffer[i * 4 + 1] << 8) +
					(buffer[i * 4 + 2] << 16) + (buffer[i * 4 + 3] << 24));
				// Chaining uses the plaintext word, which DecryptBuffer recovers before storing
				// it, so both sides build the same key sequence.
				randse = val;
				val = (val ^ cseed);
				buffer[i * 4] = (byte)(val);
				buffer[i * 4 + 1] = (byte)(val >> 8);
				buffer[i * 4 + 2] = (byte)(val >> 16);
				buffer[i * 4 + 3] = (byte)(val >> 24);
			}
			
			return true;
		}
		
		public static bool DecryptBuffer(byte[] buffer, uint seed)
		{
			// calculate 4 byte basis
			uint size = (uint)buffer.Length / 4U;
			uint cseed = 0, randse = 0, val = 0;
				
			for (uint i = 0; i < size; i++)
			{
				cseed = seed ^ m_randomVal[i & 0x0fU] ^ randse;
				val = (uint)(buffer[i * 4] + (buffer[i * 4 + 1] << 8) +
					(buffer[i * 4 + 2] << 16) + (buffer[i * 4 + 3] << 24));
				val = (val ^ cseed);
				randse = val;
				buffer[i * 4] = (byte)(val);
				buffer[i * 4 + 1] = (byte)(val >> 8);
				buffer[i * 4 + 2] = (byte)(val >> 16);
				buffer[i * 4 + 3] = (byte)(val >> 24);
			}
				
			return true;
		}
	}
}
