/*
 * Wraps a connected Socket for asynchronous receive and send and reports results through virtual
 * hooks that a subclass overrides. Read starts a receive after the bytes already in an IOBuffer;
 * ReadCallback then grows that buffer's Size and calls OnReadCompleted. Write sends an IOBuffer's
 * first Size bytes, and WriteCallback ends the send before OnWriteCompleted. Every socket call
 * runs between Enter and Leave on m_lockTcpClient, and any exception, at start or at completion,
 * goes to OnIOError with a flag that tells reads from writes.
 */
using System;
using System.Net.Sockets;

namespace BrateBex.Foundation.Network.NWI
{
	public class AsyncSocket
	{
		private Socket m_asyncSocket;
		protected TimedLock m_lockTcpClient = new TimedLock();
		
		public AsyncSocket(Socket socket)
		{
			m_asyncSocket = socket;
		}

		public void Close()
		{
			m_lockTcpClient.Enter();
			try
			{
				if (m_asyncSocket != null)
				{
					m_asyncSocket.Close();
				}
			}
			finally
			{
				m_lockTcpClient.Leave();
			}
		}
		
		public void Read(int bytesToRead, IOBuffer bufReceive)
		{
			// read at the tail of buffer
			try
			{
				m_lockTcpClient.Enter();
				try
				{
					// Data lands at index Size, so Size plus bytesToRead must stay within the
					// 32768-byte array, or BeginReceive throws and the error reaches OnIOError.
					// The IOBuffer travels as the async state to ReadCallback.
					m_asyncSocket.BeginReceive(bufReceive.Buffer, bufReceive.Size, bytesToRead, 0, new AsyncCallback(ReadCallback), bufReceive);
				}
				finally
				{
					m_lockTcpClient.Leave();
				}
			}
			catch (Exception e)
			{
				OnIOError(e, true);
			}
		}
		
		public void Write(IOBuffer data)
		{
			// write from the head of buffer
			try
			{
				m_lockTcpClient.Enter();
				try
				{
					m_asyncSocket.BeginSend(data.Buffer, 0, data.Size, 0, new AsyncCallback(WriteCallback), m_asyncSocket);
				}
				finally
				{
					m_lockTcpClient.Leave();
				}
			}
			catch (Exception e)
			{
				// error
				OnIOError(e, false);
			}
		}
		
		private void ReadCallback(IAsyncResult ar)
		{
			int readBytes = 0;
			IOBuffer bufReceive = (IOBuffer)ar.AsyncState;
			
			try
			{
				m_lockTcpClient.Enter();
				try
				{
					// A count of 0, which a socket returns when the peer has shut down, is still
					// added and passed to OnReadCompleted.
					readBytes = m_asyncSocket.EndReceive(ar);
					// modify size of buffer
					bufReceive.Size += readBytes;
				}
				finally
				{
					m_lockTcpClient.Leave();
				}
				// complete receive
				OnReadCompleted(readBytes, bufReceive);
			}
			catch (Exception e)
			{
				// error
				OnIOError(e, true);
			}
		}
		
		private void WriteCallback(IAsyncResult ar)
		{
			Socket head = (Socket)ar.AsyncState;
			
			try
			{
				m_lockTcpClient.Enter();
				try
				{
					head.EndSend(ar);
				}
				finally
				{
					m_lockTcpClient.Leave();
				}
				OnWriteCompleted();
			}
			catch (Exception e)
			{
				// error
				OnIOError(e, false);
			}
		}
		
		// callbacks
		protected virtual void OnReadCompleted(int readBytes, IOBuffer bufReceive) {}
		protected virtual void OnWriteCompleted() {}
		protected virtual void OnIOError(Exception e, bool isReading) {}
	}
}
