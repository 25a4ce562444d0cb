using System;
using System.Net.Sockets;

namespace BrateBex.Foundation.Network.NWI
{
	/// <summary>
	/// Asynchronous reads and writes over the inherited NetworkStream, with results delivered
	/// through the On* hooks.
	/// </summary>
	public abstract class IOSocket : BasicSocket
	{
		private AsyncCallback m_callbackRead;
		private AsyncCallback m_callbackWrite;
		
		public IOSocket()
		{
			// setup callbacks
			m_callbackRead  = new AsyncCallback(ReadCallback);
			m_callbackWrite = new AsyncCallback(WriteCallback);
		}
		
		public IOSocket(TcpClient tcpClient) : base(tcpClient)
		{
			// setup callbacks
			m_callbackRead  = new AsyncCallback(ReadCallback);
			m_callbackWrite = new AsyncCallback(WriteCallback);
		}

		// -- callback functions
		private void ReadCallback(IAsyncResult ar)
		{
			int readBytes = 0;
			
			try
			{
				// about m_receiveBuffer, READ ONLY, no lock
				readBytes = m_stream.EndRead(ar);
				// modify size of buffer
				lock (m_lockReceiveBuffer)
				{
					// Only the Size update is under the lock. A zero count means the stream ended
					// and is still reported as a completion.
					m_receiveBuffer.Size += readBytes;
				}
				// For notification
				OnReadCompleted(readBytes);
			}
			catch (Exception e)
			{
				// For notification
				OnIOError(e, true);
			}
		}

		private void WriteCallback(IAsyncResult ar)
		{
			// The reference taken in Write is released in finally on both paths. OnWriteCompleted
			// runs only when EndWrite succeeds.
			IOBuffer state = (IOBuffer)ar.AsyncState;

			try
			{
				m_stream.EndWrite(ar);
			}
			catch (Exception e)
			{
				// For notification
				OnIOError(e, false);
				return;
			}
			finally
			{
				// release reference count to give back to free
				state.ReleaseRef();
			}
			// For notification
			OnWriteCompleted();
		}

		// -- functions
		public void Read(int bytesToRead)
		{
			// read at the tail of buffer
			try
			{
				lock (m_lockReceiveBuffer)
				{
					// Targets the shared receive buffer at its current Size, so a second Read
					// issued before the callback would aim at the same tail.
					m_stream.BeginRead(m_receiveBuffer.Buffer, m_receiveBuffer.Size, bytesToRead, m_callbackRead, null);
				}
			}
			catch (Exception e)
			{
				// For notification
				OnIOError(e, true);
			}
		}
		
		public void Write(IOBuffer data)
		{
			// write from the head of buffer
			// IMPORTANT!!! Do not need to Sync. thus no lock
			try
			{
				// add reference count for buffer to lock
				data.AddRef();
				// The extra reference keeps the buffer out of the pool while the send is pending;
				// WriteCallback releases it.
				m_stream.BeginWrite(data.Buffer, 0, data.Size, m_callbackWrite, data);
			}
			catch (Exception e)
			{
				// error
				OnIOError(e, false);
			}
		}

		// callbacks
		protected virtual void OnConnectCompleted() {}
		protected virtual void OnReadCompleted(int readBytes) {}
		protected virtual void OnWriteCompleted() {}
		protected virtual void OnIOError(Exception e, bool isReading) {}
	}
}
