// Frame of one packet, as PrepareSendBuffer writes it and DraririaSocket / LhotseSocket read it:
//   bytes 0-1   body length N, big-endian u16 (16 <= N <= 32764)
//   bytes 2-3   packet code, big-endian u16
//   bytes 4..   body, N bytes:
//     0-1       N again, little-endian u16 (ISmartStream.SetBuffer gets the whole receive array and reads N here)
//     2-3       packet code, little-endian u16
//     4-13      reserved, zero (body header is 14 bytes, so an empty body is 14 + 2 = 16 bytes)
//     14..N-3   fields in DoEncoding order, little-endian; EncodeBuffer and the strings write a u16 byte count, then the bytes
//               (Ansi strings as UTF-8, Unicode strings as UTF-16LE)
//     N-2..N-1  signature 'N' 'W'
// A reply is built the same way: write its fields into an OSmartStream, then MakeFrame(code); a body is read with
// new ISmartStream() + SetBuffer(body, ref len), the Decode calls, then CheckSignature().
using System;
using System.Text;

namespace BrateBex.Foundation.Network.NWI
{
	public interface ISmartPacket
	{
	}

	public class SmartPacket
	{
		public const int FRAME_HEADER_SIZE = 4;
		public const int BODY_HEADER_SIZE = 14;
		public const ushort SIGNATURE = 0x574E; // 'N' 'W'

		protected uint m_code;
		private IOBuffer m_encodedBuffer;

		public SmartPacket()
		{
		}

		public uint Code { get { return m_code; } }

		public IOBuffer EncodedBuffer { get { return m_encodedBuffer; } }

		public virtual void DoEncoding(OSmartStream ossStream)
		{
		}

		public virtual bool DoDecoding(ISmartStream issStream)
		{
			return issStream.CheckSignature();
		}

		// Runs again for every resend, so the previous frame is released first.
		public void PrepareSendBuffer()
		{
			Dispose();
			OSmartStream ossStream = new OSmartStream();
			DoEncoding(ossStream);
			m_encodedBuffer = ossStream.MakeFrame(m_code);
		}

		// Releases only the frame buffer; referenced objects (shared by clones) stay.
		public void Dispose()
		{
			if (m_encodedBuffer != null)
			{
				m_encodedBuffer.ReleaseRef();
				m_encodedBuffer = null;
			}
		}
	}

	public class OSmartStream
	{
		private IOBuffer m_buffer;

		public OSmartStream()
		{
			m_buffer = IOBuffer.Alloc();
			m_buffer.EncodeBuffer(new byte[SmartPacket.FRAME_HEADER_SIZE + SmartPacket.BODY_HEADER_SIZE]);
		}

		public virtual void Encode1(byte value) { m_buffer.Encode1(value); }
		public virtual void Encode2(ushort value) { m_buffer.Encode2(value); }
		public virtual void Encode4(uint value) { m_buffer.Encode4(value); }
		public virtual void Encode8(ulong value) { m_buffer.Encode8(value); }

		public virtual void EncodeBuffer(byte[] buffer)
		{
			m_buffer.Encode2((ushort)buffer.Length);
			m_buffer.EncodeBuffer(buffer);
		}

		public virtual void EncodeStringToAnsi(string value) { EncodeBuffer(Encoding.UTF8.GetBytes(value)); }
		public virtual void EncodeStringToUnicode(string value) { EncodeBuffer(Encoding.Unicode.GetBytes(value)); }

		// Ends the body with the signature, fills both headers and hands the whole frame to the caller, who releases it.
		public virtual IOBuffer MakeFrame(uint code)
		{
			m_buffer.Encode2(SmartPacket.SIGNATURE);
			int length = m_buffer.Size - SmartPacket.FRAME_HEADER_SIZE;
			byte[] buf = m_buffer.Buffer;
			buf[0] = (byte)(length >> 8);
			buf[1] = (byte)length;
			buf[2] = (byte)(code >> 8);
			buf[3] = (byte)code;
			m_buffer.Change(SmartPacket.FRAME_HEADER_SIZE, (ushort)length);
			m_buffer.Change(SmartPacket.FRAME_HEADER_SIZE + 2, (ushort)code);
			IOBuffer frame = m_buffer;
			m_buffer = null;
			return frame;
		}
	}

	public class ISmartStream
	{
		private byte[] m_buffer;
		private int m_end;		// end of the fields, where the signature starts
		private int m_offset;
		private bool m_overrun;	// a read went past the fields: CheckSignature fails

		public ISmartStream()
		{
		}

		// buf holds one body from index 0; len gets its length, 0 if the body is too short or cut.
		public virtual void SetBuffer(byte[] buf, ref uint len)
		{
			int length = (int)HelperFunc.ExtractValueFromBuffer(buf, 0, 2);
			len = 0;
			if (length < SmartPacket.BODY_HEADER_SIZE + 2 || length > buf.Length)
			{
				return;
			}
			m_buffer = buf;
			m_end = length - 2;
			m_offset = SmartPacket.BODY_HEADER_SIZE;
			m_overrun = false;
			len = (uint)length;
		}

		private ulong Decode(int size)
		{
			if (m_offset + size > m_end)
			{
				m_overrun = true;
				return 0;
			}
			ulong value = HelperFunc.ExtractValueFromBuffer(m_buffer, m_offset, size);
			m_offset += size;
			return value;
		}

		public virtual byte Decode1() { return (byte)Decode(1); }
		public virtual ushort Decode2() { return (ushort)Decode(2); }
		public virtual uint Decode4() { return (uint)Decode(4); }
		public virtual ulong Decode8() { return Decode(8); }

		public virtual byte[] DecodeBuffer()
		{
			int size = Decode2();
			if (m_offset + size > m_end)
			{
				m_overrun = true;
				return new byte[0];
			}
			byte[] buf = new byte[size];
			Array.Copy(m_buffer, m_offset, buf, 0, size);
			m_offset += size;
			return buf;
		}

		public virtual string DecodeAnsiToString() { return Encoding.UTF8.GetString(DecodeBuffer()); }
		public virtual string DecodeUnicodeToString() { return Encoding.Unicode.GetString(DecodeBuffer()); }

		// True when the fields were read exactly up to the signature and the signature is there.
		public virtual bool CheckSignature()
		{
			return !m_overrun && m_offset == m_end && HelperFunc.ExtractValueFromBuffer(m_buffer, m_end, 2) == SmartPacket.SIGNATURE;
		}

		public virtual void Dispose()
		{
			m_buffer = null;
		}
	}
}
