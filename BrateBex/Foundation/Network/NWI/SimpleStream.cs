// A growable byte stream with one read/write position, shared by every object serialized into it.
// Each SimpleStreamSerializable writes a header, then its fields (little-endian), nested objects in between:
//   u16 uid, u8 major, u8 minor, u32 length of the whole object (header included, filled in by CheckFunction)
// Strings (EncodeString / DecodeString): u16 byte count, then UTF-16LE bytes. Reading past the end throws.
using System;
using System.IO;
using System.Text;

namespace BrateBex.Foundation.Network.NWI
{
	public class SimpleStream
	{
		private MemoryStream m_stream = new MemoryStream();
		private BinaryWriter m_writer;
		private BinaryReader m_reader;

		public SimpleStream()
		{
			SetStream(m_stream);
		}

		private void SetStream(MemoryStream stream)
		{
			m_stream = stream;
			m_writer = new BinaryWriter(stream);
			m_reader = new BinaryReader(stream);
		}

		// Reading starts at the front of buffer; isCopy false reads buffer in place.
		public virtual void SetBuffer(byte[] buffer, bool isCopy)
		{
			SetStream(isCopy ? new MemoryStream((byte[])buffer.Clone()) : new MemoryStream(buffer));
		}

		// Exactly the bytes written.
		public virtual byte[] GetBufferPtr()
		{
			return m_stream.ToArray();
		}

		public abstract class SimpleStreamSerializable
		{
			private ushort m_uid;
			private byte m_major;
			private byte m_minor;

			protected SimpleStreamSerializable(int uid, int major, int minor)
			{
				m_uid = (ushort)uid;
				m_major = (byte)major;
				m_minor = (byte)minor;
			}

			protected abstract bool OnSerialize(SerializableEncoder encoder, SimpleStream stream);
			protected abstract bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream);

			public bool Serialize(SimpleStream stream)
			{
				SerializableEncoder encoder = new SerializableEncoder(stream);
				encoder.Encode2(m_uid);
				encoder.Encode1(m_major);
				encoder.Encode1(m_minor);
				encoder.Encode4(0);
				return OnSerialize(encoder, stream);
			}

			public bool DeSerialize(SimpleStream stream)
			{
				SerializableDecoder decoder = new SerializableDecoder(stream);
				try
				{
					decoder.ReadHeader(m_uid, m_major, m_minor);
				}
				catch (Exception)
				{
					return false;
				}
				return OnDeSerialize(decoder, stream);
			}
		}

		public class SerializableEncoder
		{
			private SimpleStream m_stream;
			private long m_start;

			internal SerializableEncoder(SimpleStream stream)
			{
				m_stream = stream;
				m_start = stream.m_stream.Position;
			}

			public virtual void Encode1(byte value) { m_stream.m_writer.Write(value); }
			public virtual void Encode2(ushort value) { m_stream.m_writer.Write(value); }
			public virtual void Encode4(uint value) { m_stream.m_writer.Write(value); }
			public virtual void Encode4(float value) { m_stream.m_writer.Write(value); }
			public virtual void Encode8(ulong value) { m_stream.m_writer.Write(value); }

			public virtual void EncodeString(string value)
			{
				byte[] bytes = Encoding.Unicode.GetBytes(value);
				Encode2((ushort)bytes.Length);
				m_stream.m_writer.Write(bytes);
			}

			// Ends the object: writes its length into its header.
			public virtual void CheckFunction()
			{
				MemoryStream stream = m_stream.m_stream;
				long end = stream.Position;
				stream.Position = m_start + 4;
				Encode4((uint)(end - m_start));
				stream.Position = end;
			}
		}

		public class SerializableDecoder
		{
			private SimpleStream m_stream;
			private long m_start;
			private bool m_isHeaderValid;
			private uint m_length;

			internal SerializableDecoder(SimpleStream stream)
			{
				m_stream = stream;
				m_start = stream.m_stream.Position;
			}

			internal void ReadHeader(ushort uid, byte major, byte minor)
			{
				m_isHeaderValid = Decode2() == uid;
				m_isHeaderValid &= Decode1() == major;
				m_isHeaderValid &= Decode1() == minor;
				m_length = Decode4();
			}

			public virtual byte Decode1() { return m_stream.m_reader.ReadByte(); }
			public virtual ushort Decode2() { return m_stream.m_reader.ReadUInt16(); }
			public virtual uint Decode4() { return m_stream.m_reader.ReadUInt32(); }
			public virtual float Decode4AsSingle() { return m_stream.m_reader.ReadSingle(); }
			public virtual ulong Decode8() { return m_stream.m_reader.ReadUInt64(); }

			public virtual string DecodeString()
			{
				int size = Decode2();
				byte[] bytes = m_stream.m_reader.ReadBytes(size);
				if (bytes.Length != size)
				{
					throw new InvalidStreamException("string cut short in DecodeString()");
				}
				return Encoding.Unicode.GetString(bytes);
			}

			// The header names this object and everything written for it, nested objects included, has been read.
			public virtual bool IsValid()
			{
				return m_isHeaderValid && m_stream.m_stream.Position - m_start == m_length;
			}
		}
	}
}
