// Stand-in servers' wire: frames through the game's BasicSocket, SmartPacket and smart streams; objects in the game's SimpleStream layout.
using System;
using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace Servers
{
	/// <summary>
	/// One outgoing frame: the game's SmartPacket builds it, the body comes from the caller.
	/// </summary>
	class Frame : SmartPacket
	{
		Action<OSmartStream> m_body;

		public Frame(uint code, Action<OSmartStream> body)
		{
			m_code = code;
			m_body = body;
		}

		public override void DoEncoding(OSmartStream ossStream)
		{
			m_body(ossStream);
		}

		public static void Send(BasicSocket socket, uint code, Action<OSmartStream> body)
		{
			Frame frame = new Frame(code, body);
			frame.PrepareSendBuffer();
			try
			{
				socket.Write(frame.EncodedBuffer);
			}
			catch (Exception)
			{
				// A closed connection drops the frame; its reader ends the session.
			}
			frame.Dispose();
		}

		/// <summary>
		/// Reads the next frame as the client's sockets do: 4-byte header, then the body into the receive buffer.
		/// Returns false when the connection ends.
		/// </summary>
		public static bool Read(BasicSocket socket, out int code, out ISmartStream stream)
		{
			code = 0;
			stream = null;
			socket.ResetReceiveBuffer();
			if (!Fill(socket, 4))
				return false;
			byte[] head = socket.Buffer.Buffer;
			int length = (head[0] << 8) + head[1];
			code = (head[2] << 8) + head[3];
			socket.ResetReceiveBuffer();
			if (!Fill(socket, length))
				return false;
			stream = new ISmartStream();
			uint got = 0;
			stream.SetBuffer(socket.Buffer.Buffer, ref got);
			return got > 0;
		}

		static bool Fill(BasicSocket socket, int size)
		{
			while (socket.Buffer.Size < size)
			{
				if (socket.Read(size - socket.Buffer.Size) == 0)
					return false;
			}
			return true;
		}
	}

	/// <summary>
	/// An object in the layout one of the game's serializables reads (its OnDeSerialize), under that class's own header.
	/// The game classes only read these layouts, so the fields are written here.
	/// </summary>
	class Obj : SimpleStreamSerializable
	{
		Action<SerializableEncoder, SimpleStream> m_write;
		Action<SerializableDecoder> m_read;

		public Obj(int[] head, Action<SerializableEncoder, SimpleStream> write, Action<SerializableDecoder> read = null)
			: base(head[0], head[1], head[2])
		{
			m_write = write;
			m_read = read;
		}

		/// <summary>
		/// uid, major and minor of a game class, taken from the header its Serialize writes first.
		/// </summary>
		public static int[] Head(Func<SimpleStream, bool> serialize)
		{
			SimpleStream stream = new SimpleStream();
			serialize(stream);
			byte[] b = stream.GetBufferPtr();
			return new int[] { b[0] | (b[1] << 8), b[2], b[3] };
		}

		public static byte[] Bytes(params SimpleStreamSerializable[] objs)
		{
			SimpleStream stream = new SimpleStream();
			foreach (SimpleStreamSerializable o in objs)
				o.Serialize(stream);
			return stream.GetBufferPtr();
		}

		protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
		{
			m_write(encoder, stream);
			encoder.CheckFunction();
			return true;
		}

		protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
		{
			m_read(decoder);
			return decoder.IsValid();
		}
	}
}
