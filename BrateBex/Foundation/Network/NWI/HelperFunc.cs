/*
 * Writes unsigned integers into byte arrays low byte first and reads them back, relying on the
 * array's own bounds checks.
 */
namespace BrateBex.Foundation.Network.NWI
{
	public class HelperFunc
	{

		public static void AssignValueToBuffer(byte value, byte[] buffer, int offset)
		{
			buffer[offset] = value;
		}
		
		public static void AssignValueToBuffer(ushort value, byte[] buffer, int offset)
		{
			for (int i = 0; i < 2; i++)
				buffer[offset + i] = (byte)(value >> (i * 8));
		}
		
		public static void AssignValueToBuffer(uint value, byte[] buffer, int offset)
		{
			for (int i = 0; i < 4; i++)
				buffer[offset + i] = (byte)(value >> (i * 8));
		}
		
		public static void AssignValueToBuffer(ulong value, byte[] buffer, int offset)
		{
			for (int i = 0; i < 8; i++)
				buffer[offset + i] = (byte)(value >> (i * 8));
		}
		
		public static ulong ExtractValueFromBuffer(byte[] buffer, int offset, int length)
		{
			ulong ret = 0;
			// Byte i is shifted left by 8*i, so bytes 0x34, 0x12 with length 2 give 0x1234. Length
			// must be at most 8, because a ulong shift uses only the low six bits of its count.
			for (int i = 0; i < length; i++)
				ret += ((ulong)buffer[offset + i] << (i * 8));
			return ret;
		}
	}
}
