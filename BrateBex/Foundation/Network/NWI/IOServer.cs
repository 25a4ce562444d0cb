/*
 * Listens for TCP connections on every local address and passes each accepted client to
 * OnAccepted, which subclasses override. Start begins listening and posts an asynchronous accept,
 * and each completed accept posts the next. Dispose and the accept callback share a lock and a
 * disposed flag, so no accept is posted after disposal.
 */
using System;
using System.Net;
using System.Net.Sockets;
namespace BrateBex.Foundation.Network.NWI
{
    public abstract class IOServer : IDisposable {
        #region members
        private TcpListener m_listener;
        private AsyncCallback m_callbackAccept;
        private bool m_disposed;
        /// <summary>
        /// Lock object shared by Dispose and AcceptCallback; it guards m_disposed and m_listener.
        /// </summary>
        private string m_lockDisposed;
        #endregion
        #region constructor/destructor
        public IOServer(int port) {
            m_callbackAccept = new AsyncCallback(AcceptCallback);
            m_listener = new TcpListener(IPAddress.Any, port);
            m_disposed = false;
            m_lockDisposed = "disposed lock";
        }

        ~IOServer() {
            Dispose(false);        
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs from Dispose or the finalizer; nulling the listener makes a repeat call skip the
        /// close.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            lock ( m_lockDisposed ) {
                if ( disposing ) {
                    // Managed objects
                }
                // Unmanaged
                if ( m_listener != null ) {
                    m_listener.Server.Close();
                    m_listener.Stop();
                    m_listener = null; 
                }
                m_disposed = true;
            }
        }
        #endregion
        #region public method
        private void BeginAcceptSocket() {
            m_listener.BeginAcceptTcpClient(m_callbackAccept, null);
        }
        
        private void AcceptCallback(IAsyncResult ar) {
            lock ( m_lockDisposed ) {
                // Skipping when disposed keeps the callback away from the nulled listener.
                if (!m_disposed ) {
                    TcpClient socket = null;
                    try {
                        socket = m_listener.EndAcceptTcpClient( ar );
                        OnAccepted(socket);
                    } catch (Exception) {
                        // A failed accept or handler drops this client only; accepting goes on.
                        if ( socket != null ) {
                            socket.Close();
                        }
                    }
                    // Posted after success or failure, so one bad client doesn't end the loop.
                    BeginAcceptSocket();                    
                }
            }
        }

        public void Start() {
            m_listener.Start();
            BeginAcceptSocket();
        }
        #endregion

        #region virtual method
        /// <summary>
        /// Runs inside the lock, so the next accept waits until it returns.
        /// </summary>
        protected virtual void OnAccepted(TcpClient client) {}
        #endregion
    }
}
