/*
 * Client for a ranking server reached over TCP. A process-wide singleton, once Initialize has
 * stored the endpoint, sends ranking, contest-list and hall-of-fame requests and reports every
 * outcome through the NotifyHandler callback. Each request method takes m_lockSocket, opens a
 * connection on first use through GetConnectedSocket, sends its packet and returns at once.
 * Replies come back later on a reader thread and go to OnRecvPacket, which is registered as the
 * socket's receive handler; it fills in ranks and notifies. Opening a connection also starts a
 * keep-alive thread that calls KeepAlive. Network error codes close the socket, so the next
 * request reconnects.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Game.Drariria.CommGame2Lhotse.Packet;

namespace BrateBex.Game.Drariria.CommGame2Lhotse
{
    /// <summary>
    /// Connection state is held by the single instance from Instance. Call Initialize before any
    /// request, and set NotifyHandler to receive results and errors.
    /// </summary>
    public class LhotseProxyServer
    {
        /// <summary>
        /// This flag is set by Initialize and cleared by Uninitialize. Request methods and
        /// KeepAlive read it without a lock to decide whether to return ERR_NOT_INITIALIZED.
        /// </summary>
        private bool m_isInitialized = false;
        /// <summary>
        /// Set to this by Initialize; GetConnectedSocket binds the keep-alive and reader thread
        /// delegates through it.
        /// </summary>
        private LhotseProxyServer m_server = null;
        private NotifyServerEventHandler m_notifyHandler = null;

        /// <summary>
        /// This stop signal is shared with every KeepAliveThread. CloseSocket sets it, and
        /// GetConnectedSocket resets it before starting a new connection's threads.
        /// </summary>
        private NwiManualResetEvent m_eventThreadStop = new NwiManualResetEvent(false);
        private NwiManualResetEvent m_eventConnect = new NwiManualResetEvent(false);

        private IPAddress m_serverIp;
        private int m_serverPort;
        private int m_socketTimeout;
        private int m_keepAliveInterval;
        /// <summary>
        /// m_lockSocket guards m_socket and every send on it. m_lockLhotse guards the endpoint
        /// settings and the handling of received packets.
        /// </summary>
        private object m_lockSocket = new object();
        private LhotseSocket m_socket = null;

        private object m_lockLhotse = new object();

        /// <summary>
        /// These hold the result code and packet code of the last reply or error handled,
        /// overwritten on each one.
        /// </summary>
        uint m_resultCode = 0;
        PACKET_CODE m_packetCode = 0;

        #region Singleton
        /// <summary>
        /// The field is volatile so that the unlocked first null check in Instance sees a fully
        /// built object.
        /// </summary>
        private static volatile LhotseProxyServer m_instance = null;
        private static object m_syncRoot = new Object();

        private LhotseProxyServer()
        { }

        /// <summary>
        /// LhotseProxyServer 인스턴스를 반환합니다.
        /// </summary>
        public static LhotseProxyServer Instance
        {
            get
            {
                // Double-checked locking: the lock is taken only while no instance exists, and the
                // second check stops two threads that raced past the first one from both creating
                // an instance.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new LhotseProxyServer();
                        }
                    }
                }

                return m_instance;
            }
        }

        #endregion // Singleton

        /// <summary>
        /// Lhotse의 Proxy server를 초기화합니다.
        /// </summary>
        /// <param name="serverIp">서버IP</param>
        /// <param name="serverPort">서버PORT</param>
        /// <param name="methodTimeout">메소드 Timeout 설정</param>
        /// <param name="keepAliveInterval">Keep Alive 패킷 전송 주기(초)</param>
        /// <returns> 에러 코드 (Return이 0이면 성공) </returns>
        public uint Initialize(uint serverIp, int serverPort, int methodTimeout, int keepAliveInterval)
        {
            // Any previous connection and its threads are torn down first, so calling Initialize
            // again applies the new endpoint to the next connection.
            Uninitialize();

            lock (m_lockLhotse)
            {
                // The IPAddress(long) constructor takes the lowest byte of the value as the first
                // octet, e.g. 0x0100007F gives 127.0.0.1.
                m_serverIp = new IPAddress(serverIp);
                m_serverPort = serverPort;
                m_socketTimeout = methodTimeout;
                m_keepAliveInterval = keepAliveInterval;
                m_server = this;
                m_isInitialized = true;
            }

            return (uint)ERR_CODE.ERR_SUCCESS;
        }

        /// <summary>
        /// Lhotse proxy server를 해제합니다.
        /// </summary>
        public void Uninitialize()
        {
            // The socket is closed before the flags are cleared, and outside m_lockLhotse, because
            // CloseSocket takes m_lockSocket itself.
            CloseSocket();
            lock (m_lockLhotse)
            {
                m_server = null;
                m_isInitialized = false;
            }
        }

        /// <summary>
        /// 서버로부터 전송되는 요청 관련 notification을 처리하기 위한 callback handler
        /// </summary>
        public NotifyServerEventHandler NotifyHandler
        {
            set { m_notifyHandler = value; }
        }

        /// <summary>
        /// Keep alive packet을 전송한다. 이 메소드는 Keep alive thread에서 호출되는 메소드이다.
        /// </summary>
        /// <returns> 에러 코드 </returns>
        internal uint KeepAlive()
        {
            // Runs on the keep-alive thread and never reconnects. With no socket it returns
            // ERR_NETWORK_CANT_CONNECT.
            uint resultCode = 0;

            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    KeepAlivePacket sendPacket = new KeepAlivePacket();

                    if (m_socket == null)
                    {
                        resultCode = (uint)ERR_CODE.ERR_NETWORK_CANT_CONNECT;
                    }
                    else if (resultCode == 0)
                    {
                        m_socket.SendPacket(sendPacket);
                    }
                    // The packet is disposed whether or not it was sent.
                    sendPacket.Dispose();
                }
            }
            else
            {
                resultCode = (uint)ERR_CODE.ERR_NOT_INITIALIZED;
            }

            return resultCode;
        }

        #region Public method

        /// <summary>
        /// 유저 랭킹을 요청한다.
        /// </summary>
        /// <param name="userSN">유저의 SN</param>
        /// <returns> 에러 코드 </returns>
        public uint GetUserRanking(uint userSN, bool isArcade)
        {
            uint errCode = (uint)ERR_CODE.ERR_SUCCESS;
            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    SmartPacket packet = null;
                    if (isArcade)
                    {
                        packet = new GetArcadeRankingPacket() { m_userSN = userSN };
                    }
                    else
                    {
                        packet = new GetMatchUpRankingPacket() { m_userSN = userSN };
                    }

                    // With reconnect set, a missing socket is opened here, under the lock already
                    // held, so only one thread can connect at a time.
                    LhotseSocket lhotseSocket = GetConnectedSocket(true, 10000, ref errCode);
                    // A null socket means the connect failed or threw. Any code GetConnectedSocket
                    // produced is replaced with ERR_NETWORK_CANT_CONNECT.
                    if (lhotseSocket == null)
                    {
                        errCode = (uint)ERR_CODE.ERR_NETWORK_CANT_CONNECT;
                    }
                    else if (errCode == (uint)ERR_CODE.ERR_SUCCESS)
                    {
                        lhotseSocket.SendPacket(packet);
                    }
                    // The request packet is disposed on every path once the send has been
                    // attempted.
                    packet.Dispose();
                }
            }
            else
            {
                errCode = (uint)ERR_CODE.ERR_NOT_INITIALIZED;
            }

            // A failure is both returned and pushed through the notify handler under the request's
            // event code. On success, the data arrives later through OnRecvPacket.
            if (errCode != (uint)ERR_CODE.ERR_SUCCESS)
            {
                OnNotifyHandler(NOTIFY_EVENT_CODE.LHOTSE_GET_RANKING, errCode, null);
            }

            return errCode;
        }

        /// <summary>
        /// 열린 진행 상황을 요청한다.
        /// </summary>
        /// <returns> 에러 코드 </returns>
        public uint GetContestList()
        {
            uint errCode = (uint)ERR_CODE.ERR_SUCCESS;
            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    GetContestListPacket packet = new GetContestListPacket();

                    // Same on-demand connect as GetUserRanking; a null socket is reported as
                    // ERR_NETWORK_CANT_CONNECT.
                    LhotseSocket lhotseSocket = GetConnectedSocket(true, 10000, ref errCode);
                    if (lhotseSocket == null)
                    {
                        errCode = (uint)ERR_CODE.ERR_NETWORK_CANT_CONNECT;
                    }
                    else if (errCode == (uint)ERR_CODE.ERR_SUCCESS)
                    {
                        lhotseSocket.SendPacket(packet);
                    }
                    packet.Dispose();
                }
            }
            else
            {
                errCode = (uint)ERR_CODE.ERR_NOT_INITIALIZED;
            }

            if (errCode != (uint)ERR_CODE.ERR_SUCCESS)
            {
                OnNotifyHandler(NOTIFY_EVENT_CODE.LHOTSE_GET_CONTEST_LIST, errCode, null);
            }

            return errCode;
        }

        /// <summary>
        /// 명예의 전당 리스트를 요청한다.
        /// </summary>
        /// <returns> 에러 코드 </returns>
        public uint GetHOFList(ushort contestNum)
        {
            uint errCode = (uint)ERR_CODE.ERR_SUCCESS;
            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    GetHOFListPacket packet = new GetHOFListPacket();

                    // The contest number chooses which contest's hall of fame the server returns,
                    // presumably one of the m_contestNum values from a contest-list reply.
                    packet.m_contestNum = contestNum;

                    LhotseSocket lhotseSocket = GetConnectedSocket(true, 10000, ref errCode);
                    if (lhotseSocket == null)
                    {
                        errCode = (uint)ERR_CODE.ERR_NETWORK_CANT_CONNECT;
                    }
                    else if (errCode == (uint)ERR_CODE.ERR_SUCCESS)
                    {
                        lhotseSocket.SendPacket(packet);
                    }
                    packet.Dispose();
                }
            }
            else
            {
                errCode = (uint)ERR_CODE.ERR_NOT_INITIALIZED;
            }

            if (errCode != (uint)ERR_CODE.ERR_SUCCESS)
            {
                OnNotifyHandler(NOTIFY_EVENT_CODE.LHOTSE_GET_HOF_LIST, errCode, null);
            }

            return errCode;
        }

        #endregion

        #region Private method

        /// <summary>
        /// 서버로부터 수신되는 응답 패킷을 처리하기 위한 스레드 메소드이다.
        /// </summary>
        private void ReadPacketThread()
        {
            // The current socket is captured under the lock, so this thread keeps working on the
            // connection that started it even if m_socket is replaced.
            LhotseSocket socket;
            lock (m_lockSocket)
            {
                socket = m_socket;
            }
            if (socket != null)
            {
                // If reading cannot be started, the thread ends at once and no reply is ever
                // delivered for this connection.
                ERR_CODE result = socket.TriggerReading();
                if (result == ERR_CODE.ERR_SUCCESS)
                {
                    while (true)
                    {
                        lock (m_lockSocket)
                        {
                            // The thread exits once m_socket no longer refers to its socket, which
                            // happens after CloseSocket sets it to null or a reconnect replaces
                            // it.
                            if (m_socket != socket)
                            {
                                break;
                            }
                        }
                        // Each pass handles one read on the captured socket; any non-success
                        // result ends the loop and the thread.
                        result = socket.OnReadCompleted(socket.ReadByte);
                        if (result != ERR_CODE.ERR_SUCCESS)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// TCP connect의 callback 함수이다.
        /// </summary>
        /// <param name="ar">connect의 결과 객체</param>
        private void ConnectCallback(IAsyncResult ar)
        {
            m_eventConnect.Set();

            try
            {
                TcpClient client = (TcpClient)ar.AsyncState;
                client.EndConnect(ar);
            }
            catch (Exception)
            {
            }
        }

        private void CloseSocket()
        {
            // The same event was given to the keep-alive thread in GetConnectedSocket, so it is
            // signalled before the socket it sends on is closed.
            m_eventThreadStop.Set(); // call before LhotseSocket.Close

            lock (m_lockSocket)
            {
                if (m_socket != null)
                {
                    // The error handler is detached before Close, so later errors from this socket
                    // no longer reach OnErrorHandler, which would call back into CloseSocket
                    // through OnNotifyHandler.
                    m_socket.ErrHandler = null;
                    m_socket.Close();
                    m_socket = null;
                }
            }
        }

        /// <summary>
        /// 연결된 소켓을 리턴한다. 만약 연결 정보가 없다면 연결 요청을 한다.
        /// </summary>
        /// <param name="reconnect">연결 정보가 없을 때 재연결 여부, 연결이 Close 되었거나 TCP 연결이 Close 되었을 때</param>
        /// <param name="timeout">Connection timeout</param>
        /// <param name="errCode">OUTPUT, 처리 에러 코드</param>
        /// <returns>LhotseSocket, 이 정보가 null이면 연결이 안 되어있는 것이다.</returns>
        private LhotseSocket GetConnectedSocket(bool reconnect, int timeout, ref uint errCode)
        {
            // A connection is opened only when none exists. All callers shown hold m_lockSocket,
            // which keeps the check and the assignment of m_socket together.
            if (m_socket == null && reconnect)
            {
                try
                {
                    // The stop event, left set by the last CloseSocket, is cleared before the new
                    // keep-alive thread starts, so that thread does not stop straight away.
                    m_eventThreadStop.Reset();
                    TcpClient client = new TcpClient();
                    client.NoDelay = true;
                    // This connect blocks. A thrown exception is swallowed below, leaving m_socket
                    // null, which callers turn into ERR_NETWORK_CANT_CONNECT.
                    client.Connect(m_serverIp, m_serverPort);
                    
                    if (client.Connected)
                    {
                        m_socket = new LhotseSocket(client);
                        m_socket.RecvPacketHandler = new RecvPacketHandler(OnRecvPacket);
                        m_socket.ErrHandler = new ErrorHandler(OnErrorHandler);

                        // One keep-alive thread is started per connection, sending through
                        // KeepAlive at m_keepAliveInterval, and a reader thread is started for the
                        // replies.
                        KeepAliveThread keepAliveThread = new KeepAliveThread(new SendKAPacket(m_server.KeepAlive), m_eventThreadStop, m_keepAliveInterval);
                        new Thread(keepAliveThread.SendKeepAlive).Start();

                        new Thread(m_server.ReadPacketThread).Start();
                    }
                    else
                    {
                        client.Close();
                    }
                }
                catch (Exception)
                {//do nothing
                }
            }
            // Returns the existing socket, the newly connected one, or null when none could be
            // opened.
            return m_socket;
        }

        /// <summary>
        /// 서버로부터의 응답 패킷 처리간 발생한 에러를 처리한다.
        /// </summary>
        /// <param name="errCode">에러 코드</param>
        private void OnErrorHandler(ERR_CODE errCode)
        {
            string errMsg = null;
            // The error is recorded as the last result before it is reported.
            m_resultCode = (uint)errCode;

            lock (m_lockSocket)
            {
                if (m_socket != null)
                {
                    errMsg = m_socket.ErrorMessage;
                }
            }

            // Every socket error is reported under LHOTSE_GET_RANKING, whichever request was
            // pending. A network error code also closes the socket in OnNotifyHandler.
            OnNotifyHandler(NOTIFY_EVENT_CODE.LHOTSE_GET_RANKING, (uint)errCode, null);
        }

        /// <summary>
        /// Notify 핸들러를 이용해서 이벤트를 통보한다.
        /// </summary>
        /// <param name="code">패킷의 코드</param>
        /// <param name="errCode">에러 코드</param>
        private void OnNotifyHandler(NOTIFY_EVENT_CODE code, uint errCode, object data)
        {
            // Connection-level errors close the socket so the next request reconnects. Monitor
            // locks are reentrant, so the nested lock taken inside CloseSocket does not block
            // here.
            lock (m_lockSocket)
            {
                if (errCode == (uint)ERR_CODE.ERR_NETWORK_CONNECTION_CLOSED || errCode == (uint)ERR_CODE.ERR_NETWORK_CANT_CONNECT
                    || errCode == (uint)ERR_CODE.ERR_NETWORK_CANT_RECEIVE)
                {
                    CloseSocket();
                }
            }

            if (m_notifyHandler != null)
            {
                try
                {
                    // If the handler throws, a DRARIRIA_LOG event carrying the message goes to the
                    // same handler; an exception from that second call is not caught here.
                    m_notifyHandler(code, errCode, data);
                }
                catch (Exception e)
                {
                    m_notifyHandler(NOTIFY_EVENT_CODE.DRARIRIA_LOG, 0,
                        string.Format("Error occurred in the notify-handler : {0}", e.Message));
                }
            }
        }

        /// <summary>
        /// Lhotse 서버로부터 수신한 패킷을 처리하는 핸들러이다.
        /// </summary>
        /// <param name="packet">수신한 패킷</param>
        /// <returns> 에러 코드 </returns>
        private ERR_CODE OnRecvPacket(SmartPacket packet)
        {
            ERR_CODE result = ERR_CODE.ERR_SUCCESS;
            NOTIFY_EVENT_CODE notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_LOG;
            // Replies are handled one at a time under m_lockLhotse, and the notify call happens
            // while this lock is held.
            lock (m_lockLhotse)
            {
                m_packetCode = (PACKET_CODE)packet.Code;
                switch (m_packetCode)
                {
                    case PACKET_CODE.GET_MATCHUP_RANKING:
                        {
                            GetMatchUpRankingPacket recvPacket = (GetMatchUpRankingPacket)packet;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.LHOTSE_GET_RANKING;
                            if (m_resultCode == (uint)ERR_CODE.ERR_SUCCESS)
                            {
                                int nCountOfInfos = recvPacket.m_infos.Length;
                                // With fewer than 20 entries, ranks simply run 1, 2, 3 and so on
                                // in list order.
                                if (nCountOfInfos < 20)
                                {
                                    uint nCount = 0;
                                    foreach (UserMatchUpRankingInfo info in recvPacket.m_infos)
                                    {
                                        info.m_ranking = ++nCount;
                                    }
                                }
                                else
                                {
                                    // With 20 or more entries, the first ten are numbered 1 to 10,
                                    // then numbering restarts so that the entry at m_userIndex
                                    // gets m_userRanking. E.g. userIndex 15 and userRanking 120
                                    // give nIndex 5 and nBefore 114, so entry 10 gets 115 and
                                    // entry 15 gets 120.
                                    uint nCount = 0, nIndex = (uint)(recvPacket.m_userIndex - 10),
                                        nBefore = recvPacket.m_userRanking - nIndex - 1;
                                    foreach (UserMatchUpRankingInfo info in recvPacket.m_infos)
                                    {
                                        info.m_ranking = ++nCount;
                                        if (nCount == 10)
                                        {
                                            nCount = nBefore;
                                        }
                                    }
                                }
                            }
                            // The handler is called even when the result code is a failure, with
                            // the packet's info array as data.
                            OnNotifyHandler(notifyCode, m_resultCode, recvPacket.m_infos);
                            break;
                        }
                    case PACKET_CODE.GET_ARCADE_RANKING:
                        {
                            GetArcadeRankingPacket recvPacket = (GetArcadeRankingPacket)packet;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.LHOTSE_GET_RANKING;
                            if (m_resultCode == (uint)ERR_CODE.ERR_SUCCESS)
                            {
                                int nCountOfInfos = recvPacket.m_infos.Length;
                                if (nCountOfInfos < 20)
                                {
                                    uint nCount = 0;
                                    foreach (UserArcadeRankingInfo info in recvPacket.m_infos)
                                    {
                                        info.m_ranking = ++nCount;
                                    }
                                }
                                else
                                {
                                    // Same rank numbering as the match-up branch, applied to
                                    // arcade entries.
                                    uint nCount = 0, nIndex = (uint)(recvPacket.m_userIndex - 10),
                                        nBefore = recvPacket.m_userRanking - nIndex - 1;
                                    foreach (UserArcadeRankingInfo info in recvPacket.m_infos)
                                    {
                                        info.m_ranking = ++nCount;
                                        if (nCount == 10)
                                        {
                                            nCount = nBefore;
                                        }
                                    }
                                }
                            }
                            OnNotifyHandler(notifyCode, m_resultCode, recvPacket.m_infos);
                            break;
                        }
                    case PACKET_CODE.GET_CONTEST_LIST:
                        {
                            GetContestListPacket recvPacket = (GetContestListPacket)packet;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.LHOTSE_GET_CONTEST_LIST;
                            // Contest and hall-of-fame replies are passed to the handler
                            // unchanged, whatever their result code.
                            OnNotifyHandler(notifyCode, m_resultCode, recvPacket.m_contestInfos);
                            break;
                        }
                    case PACKET_CODE.GET_HOF_LIST:
                        {
                            GetHOFListPacket recvPacket = (GetHOFListPacket)packet;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.LHOTSE_GET_HOF_LIST;
                            OnNotifyHandler(notifyCode, m_resultCode, recvPacket.m_hofInfos);
                            break;
                        }
                    default:
                        {
                            // An unknown packet code is reported back to the socket that called
                            // this handler as ERR_NO_IMPLEMENTATION; no notify event is raised for
                            // it.
                            result = ERR_CODE.ERR_NO_IMPLEMENTATION;
                            break;
                        }
                }
            }
            return result;
        }
        #endregion
    }
}
