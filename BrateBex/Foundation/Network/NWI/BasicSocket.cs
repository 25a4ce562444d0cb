/*
 * Blocking wrapper around a TcpClient and its NetworkStream that owns one pooled IOBuffer for
 * received data. SetClient, which the second constructor also runs, swaps in a fresh pooled buffer
 * and the client's stream. Read appends stream bytes to that buffer, GetReceiveBuffer hands out a
 * copy, and Close releases both the client and the buffer. Separate lock objects guard the client
 * and the receive buffer.
 */
using System;
using System.Net.Sockets;

namespace BrateBex.Foundation.Network.NWI
{
	public class BasicSocket
	{
		protected TcpClient m_tcpClient;
		protected NetworkStream m_stream;
		protected IOBuffer m_receiveBuffer;
		protected Object m_lockTcpClient = new Object();
		protected Object m_lockReceiveBuffer = new Object();
		
		public BasicSocket()
		{
		}

		public BasicSocket(TcpClient tcpClient)
		{
			SetClient(tcpClient);
		}

		public void SetClient(TcpClient tcpClient)
		{
			if (m_receiveBuffer != null)
			{
				// The previous buffer's reference is dropped before a new pooled buffer replaces
				// it.
				m_receiveBuffer.ReleaseRef();
			}
			// allocate receive buffer
			m_receiveBuffer = IOBuffer.Alloc();
			
			// set and get stream
			m_tcpClient = tcpClient;
			try
			{
				m_stream = m_tcpClient.GetStream();
			}
			catch (Exception e)
			{
				// error
				throw new ArgumentException(e.ToString());
			}
		}
		
		public void Close()
		{
			lock (m_lockTcpClient)
			{
				if (m_tcpClient != null)
				{
					m_tcpClient.Close();
					// Both fields are nulled, so a second Close does nothing.
					m_tcpClient = null;
				}
			}
			lock (m_lockReceiveBuffer)
			{
				if (m_receiveBuffer != null)
				{
					m_receiveBuffer.ReleaseRef();
					m_receiveBuffer = null;
				}
			}
		}

		public IOBuffer Buffer
		{
			get
			{
				return m_receiveBuffer;
			}
		}

		public void ResetReceiveBuffer()
		{
			lock (m_lockReceiveBuffer)
			{
				m_receiveBuffer.Reset();
			}
		}
		
		public IOBuffer GetReceiveBuffer()
		{
			IOBuffer tempBuffer = null;
			
			// The clone is a separate pooled buffer holding the first Size bytes, so the caller
			// owns its reference and later reads do not change it.
			lock (m_lockReceiveBuffer)
			{
				// return clone of receive buffer
				tempBuffer = (IOBuffer)m_receiveBuffer.Clone();
			}
			
			return tempBuffer;
		}
		
		public int Read(int bytesToRead)
		{
			// read at the tail of buffer
			int readBytes = 0;

			// Bytes land after the current Size. NetworkStream.Read returns 0 once the peer has
			// closed, which leaves Size unchanged.
			lock (m_lockReceiveBuffer)
			{
				// read and increase receive buffer size
				readBytes = m_stream.Read(m_receiveBuffer.Buffer, m_receiveBuffer.Size, bytesToRead);
				m_receiveBuffer.Size += readBytes;
			}
			return readBytes;
		}
		
		public void Write(IOBuffer data)
		{
			// write from the head of buffer
			// IMPORTANT!!! Do not need to Sync. thus no lock
			try
			{
				m_stream.Write(data.Buffer, 0, data.Size);
			}
			catch (System.IO.IOException ioe)
			{
				throw ioe;
			}
			catch (Exception e)
			{
				// error
				throw new ArgumentException(e.ToString());
			}
		}
	}
}
