/*
 * Fixed 32768-byte, reference-counted buffer used both to build outgoing data and to parse
 * received data, always in little-endian order. Size marks the end of valid bytes and is where
 * every Append, Encode and copy writes. Offset is a separate read position that the Decode methods
 * advance and check against Size. Append returns false when data will not fit, while Encode,
 * EncodeBuffer and Decode throw OverflowException. Alloc hands out instances with a count of 1,
 * and the release that brings the count to zero resets the buffer and gives it to IOBufferPool for
 * reuse.
 */
using System;
using System.Threading;

namespace BrateBex.Foundation.Network.NWI
{
	public class IOBuffer : ICloneable
	{
		/// <summary>
		/// Capacity of every buffer. All bounds checks compare against it, and the array never
		/// grows.
		/// </summary>
		private const int MAX_BUFFER_SIZE = 32768; // 32k
		
		private byte[] m_buffer;
		private int m_size;
		private int m_offset;
		/// <summary>
		/// Starts at 1 for the creator and changes only through Interlocked, so threads can share a
		/// buffer.
		/// </summary>
		private int m_cntReference;
		
		// Constructor must be finely accessible
		internal IOBuffer()
		{
			m_buffer = new byte[MAX_BUFFER_SIZE];
			
			// initialize
			m_size = 0;
			m_offset = 0;
			
			m_cntReference = 1;
		}
		
		// properties for get and set
		public byte[] Buffer
		{
			get
			{
				return m_buffer;
			}
			// Replaces the contents with a copy of value. A value longer than 32768 bytes throws
			// OverflowException after Reset has already emptied the buffer.
			set
			{
				// reset buffer
				Reset();
				// append to buffer
				CopyIntoBuffer(value, value.Length);
			}
		}

		public int Size
		{
			get
			{
				return m_size;
			}
			// Not checked against capacity or Offset. Socket code uses it to add the count of
			// received bytes written straight into the array.
			set
			{
				m_size = value;
			}
		}
		
		public int Offset
		{
			get
			{
				return m_offset;
			}
			set
			{
				m_offset = value;
			}
		}

		// interface of ICloneable
		public object Clone()
		{
			// The copy is a pooled buffer holding this buffer's first Size bytes. Offset is not
			// carried over, so the clone reads from its own start position.
			IOBuffer clone = IOBuffer.Alloc();
			// copy content to new buffer
			clone.Append(this);
			return clone;
		}

		/// <summary>
		/// Used by the Buffer setter and the array-taking Append overloads. It copies size bytes
		/// from the start of src to the tail and throws, rather than returning false, when they
		/// would pass capacity.
		/// </summary>
		private void CopyIntoBuffer(byte[] src, int size)
		{
			int availSize = size;
			
			if ((availSize + m_size) > IOBuffer.MAX_BUFFER_SIZE)
			{
				// error
				throw new System.OverflowException("buffer overflow in CopyIntoBuffer()");
			}
			
			// copy the buffer
			Array.Copy(src, 0, m_buffer, m_size, availSize);
			m_size += availSize; // move pos
		}
		
	
		public void Reset()
		{
			m_size = 0;
			m_offset = 0;
		}

		/// <summary>
		/// Overwrites bytes already inside Size and never extends it. False means the write would
		/// reach index Size or beyond.
		/// </summary>
		public bool Change(int index, byte value)
		{
			// do not grow
			if ((index < 0) || (index >= m_size))
			{
				return false;
			}
			
			m_buffer[index] = value;
			
			// success
			return true;
		}
		
		
		/// <summary>
		/// Both index and index+1 must lie below Size. With Size 4, index 2 is accepted and index 3
		/// is rejected.
		/// </summary>
		public bool Change(int index, ushort value)
		{
			// do not grow
			if ((index < 0) || ((index + 1) >= m_size))
			{
				return false;
			}
			
			m_buffer[index] = (byte)(value);
			m_buffer[index + 1] = (byte)(value >> 8);
			
			// success
			return true;
		}
		
		public bool Change(int index, uint value)
		{
			// do not grow
			if ((index < 0) || ((index + 3) >= m_size))
			{
				return false;
			}
			
			m_buffer[index] = (byte)(value);
			m_buffer[index + 1] = (byte)(value >> 8);
			m_buffer[index + 2] = (byte)(value >> 16);
			m_buffer[index + 3] = (byte)(value >> 24);
			
			// success
			return true;
		}
		
		public bool Change(int index, ulong value)
		{
			// do not grow
			if ((index < 0) || ((index + 7) >= m_size))
			{
				return false;
			}
			
			m_buffer[index] = (byte)(value);
			m_buffer[index + 1] = (byte)(value >> 8);
			m_buffer[index + 2] = (byte)(value >> 16);
			m_buffer[index + 3] = (byte)(value >> 24);
			m_buffer[index + 4] = (byte)(value >> 32);
			m_buffer[index + 5] = (byte)(value >> 40);
			m_buffer[index + 6] = (byte)(value >> 48);
			m_buffer[index + 7] = (byte)(value >> 56);
			
			// success
			return true;
		}
		

		/// <summary>
		/// Unlike Encode1, a full buffer is reported by returning false, and nothing is written.
		/// </summary>
		public bool Append(byte value)
		{
			if ((m_size + 1) > IOBuffer.MAX_BUFFER_SIZE)
			{
				return false;
			}
			
			// append to tail
			m_buffer[m_size++] = value;
			
			return true;
		}
		
		public bool Append(ushort value)
		{
			if ((m_size + 2) > IOBuffer.MAX_BUFFER_SIZE)
			{
				return false;
			}
			
			// append to tail
			m_buffer[m_size++] = (byte)(value);
			m_buffer[m_size++] = (byte)(value >> 8);
		
			return true;
		}
		
		public bool Append(uint value)
		{
			if ((m_size + 4) > IOBuffer.MAX_BUFFER_SIZE)
			{
				return false;
			}
			
			// append to tail
			m_buffer[m_size++] = (byte)(value);
			m_buffer[m_size++] = (byte)(value >> 8);
			m_buffer[m_size++] = (byte)(value >> 16);
			m_buffer[m_size++] = (byte)(value >> 24);
		
			return true;
		}
		
		public bool Append(ulong value)
		{
			if ((m_size + 8) > IOBuffer.MAX_BUFFER_SIZE)
			{
				return false;
			}
			
			// append to tail
			m_buffer[m_size++] = (byte)(value);
			m_buffer[m_size++] = (byte)(value >> 8);
			m_buffer[m_size++] = (byte)(value >> 16);
			m_buffer[m_size++] = (byte)(value >> 24);
			m_buffer[m_size++] = (byte)(value >> 32);
			m_buffer[m_size++] = (byte)(value >> 40);
			m_buffer[m_size++] = (byte)(value >> 48);
			m_buffer[m_size++] = (byte)(value >> 56);
		
			return true;
		}
		
		public void Append(IOBuffer buf)
		{
			CopyIntoBuffer(buf.Buffer, buf.Size);
		}
		
		public void Append(byte[] bytes)
		{
			CopyIntoBuffer(bytes, bytes.Length);
		}

		// encode the data into IOBuffer
		public void Encode1(byte value)
		{
			// check boundary
			if ((m_size + 1) > IOBuffer.MAX_BUFFER_SIZE)
			{
				throw new System.OverflowException("buffer overflow in Encode1()");
			}
			
			m_buffer[m_size++] = value;
		}

		
		public void Encode2(ushort value)
		{
			// check boundary
			if ((m_size + 2) > IOBuffer.MAX_BUFFER_SIZE)
			{
				throw new System.OverflowException("buffer overflow in Encode2()");
			}
			
			m_buffer[m_size++] = (byte)(value);
			m_buffer[m_size++] = (byte)(value >> 8);
		}
		
		public void Encode4(uint value)
		{
			// check boundary
			if ((m_size + 4) > IOBuffer.MAX_BUFFER_SIZE)
			{
				throw new System.OverflowException("buffer overflow in Encode4()");
			}
			
			m_buffer[m_size++] = (byte)(value);
			m_buffer[m_size++] = (byte)(value >> 8);
			m_buffer[m_size++] = (byte)(value >> 16);
			m_buffer[m_size++] = (byte)(value >> 24);
		}
		
		public void Encode8(ulong value)
		{
			// check boundary
			if ((m_size + 8) > IOBuffer.MAX_BUFFER_SIZE)
			{
				throw new System.OverflowException("buffer overflow in Encode8()");
			}
			
			m_buffer[m_size++] = (byte)(value);
			m_buffer[m_size++] = (byte)(value >> 8);
			m_buffer[m_size++] = (byte)(value >> 16);
			m_buffer[m_size++] = (byte)(value >> 24);
			m_buffer[m_size++] = (byte)(value >> 32);
			m_buffer[m_size++] = (byte)(value >> 40);
			m_buffer[m_size++] = (byte)(value >> 48);
			m_buffer[m_size++] = (byte)(value >> 56);
		}
		
		public void EncodeBuffer(byte[] buffer)
		{
			if ((m_size + buffer.Length) > IOBuffer.MAX_BUFFER_SIZE)
			{
				throw new System.OverflowException("buffer overflow in EncodeBuffer()");
			}
		
			// copy the buffer
			Array.Copy(buffer, 0, m_buffer, m_size, buffer.Length);
			
			// set index
			m_size += buffer.Length;
		}

		/// <summary>
		/// Copies only the first size bytes of buffer. Asking for more than buffer holds is also
		/// reported as OverflowException.
		/// </summary>
		public void EncodeBuffer(byte[] buffer, int size)
		{
			if ((buffer.Length < size) || ((m_size + size) > IOBuffer.MAX_BUFFER_SIZE))
			{
				throw new System.OverflowException("buffer overflow in EncodeBuffer()");
			}

			// copy the buffer
			Array.Copy(buffer, 0, m_buffer, m_size, size);
			
			// set index
			m_size += size;
		}

		// decode the data into IOBuffer
		public byte Decode1()
		{
			// check boundary
			if ((m_offset + 1) > m_size)
			{
				throw new System.OverflowException("buffer overflow in Decode1()");
			}
			
			byte ret = m_buffer[m_offset];
			
			// set index
			m_offset += 1;
			
			return ret;
		}

		public ushort Decode2()
		{
			// check boundary
			if ((m_offset + 2) > m_size)
			{
				throw new System.OverflowException("buffer overflow in Decode2()");
			}
			
			// Bytes 0x34, 0x12 at Offset decode to 0x1234, the inverse of Encode2.
			ushort ret = (ushort)(m_buffer[m_offset] + (m_buffer[m_offset + 1] << 8));
			
			// set index
			m_offset += 2;
			
			return ret;
		}

		public uint Decode4()
		{
			// check boundary
			if ((m_offset + 4) > m_size)
			{
				throw new System.OverflowException("buffer overflow in Decode4()");
			}
			
			uint ret = m_buffer[m_offset] + ((uint)m_buffer[m_offset + 1] << 8) + ((uint)m_buffer[m_offset + 2] << 16) + ((uint)m_buffer[m_offset + 3] << 24);

			// set index
			m_offset += 4;
		
			return ret;
		}

		public ulong Decode8()
		{
			// check boundary
			if ((m_offset + 8) > m_size)
			{
				throw new System.OverflowException("buffer overflow in Decode8()");
			}
			
			ulong ret = m_buffer[m_offset] + ((ulong)m_buffer[m_offset + 1] << 8) +
						((ulong)m_buffer[m_offset + 2] << 16) + ((ulong)m_buffer[m_offset + 3] << 24) +
						((ulong)m_buffer[m_offset + 4] << 32) + ((ulong)m_buffer[m_offset + 5] << 40) +
						((ulong)m_buffer[m_offset + 6] << 48) + ((ulong)m_buffer[m_offset + 7] << 56);
			
			// set index
			m_offset += 8;

			return ret;
		}

		/// <summary>
		/// Returns a new array, so later writes to this buffer do not affect it.
		/// </summary>
		public byte[] DecodeBuffer(int size)
		{
			// check boundary
			if (Offset + size > m_size)
			{
				throw new System.OverflowException("buffer overflow in DecodeBuffer(int)");
			}
			
			byte[] buf = new byte[size];
		
			// copy the buffer
			Array.Copy(m_buffer, m_offset, buf, 0, size);
		
			// set index
			m_offset += size;
		
			return buf;
		}

		// reference count control for memory management
		public int AddRef()
		{
			int retVal = Interlocked.Increment(ref m_cntReference);
			return retVal;
		}
		
		/// <summary>
		/// Only the release that brings the count to exactly 0 resets the buffer and pushes it onto
		/// the pool stack. The caller must not touch the buffer after that.
		/// </summary>
		public int ReleaseRef()
		{
			int retVal = Interlocked.Decrement(ref m_cntReference);

			if (retVal == 0)
			{
				// reset and place back
				this.Reset();
				IOBufferPool.Free(this);
			}

			return retVal;
		}
		
		/// <summary>
		/// Pops a pooled buffer and raises its count from 0 to 1, or constructs a new one with
		/// count 1 when the pool is empty.
		/// </summary>
		public static IOBuffer Alloc()
		{
			// allocate proper size of block of buffer
			// using in thread safe way
			return IOBufferPool.Alloc();
		}
	}
}
