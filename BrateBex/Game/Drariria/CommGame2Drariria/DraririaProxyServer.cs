using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using BrateBex.Foundation.Network;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Game.Drariria.CommGame2Lhotse;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    /// <summary>
    /// One object per process holds one server connection, the send and watch threads started by
    /// Initialize, a read thread per connection, short-lived connect threads, and the logged-in
    /// user's state that the reply handlers keep up to date.
    /// </summary>
    public class DraririaProxyServer
    {
        // for Singleton
        static private volatile DraririaProxyServer m_instance = null;
        /// <summary>
        /// Lock object used only by Instance, so that the instance is created once even when the
        /// first calls race.
        /// </summary>
        static private object m_syncRoot = new object();
        /// <summary>
        /// Private, so Instance is the only way to obtain the object. All fields are set by their
        /// declarations; nothing connects until Initialize runs and a request is queued.
        /// </summary>
        private DraririaProxyServer() { }

        /// <summary>
        /// Double-checked creation: the unlocked test skips the lock once the instance exists, and
        /// m_instance is declared volatile so a thread that sees a non-null reference there sees a
        /// fully constructed object.
        /// </summary>
        static public DraririaProxyServer Instance
        {
            get
            {
                if (null == m_instance)
                {
                    lock (m_syncRoot)
                    {
                        // Second test inside the lock: when two threads both passed the unlocked
                        // test, only the first to enter creates the instance and the other returns
                        // it.
                        if (null == m_instance)
                            m_instance = new DraririaProxyServer();
                    }
                }
                return m_instance;
            }
        }

        // for Initialize
        private string m_serverIp = null;
        /// <summary>
        /// Connection settings copied in by Initialize. ConnectThread reads m_serverIp and
        /// m_serverPort again on every connect attempt, including the reconnects started by
        /// OnNotifyHandler.
        /// </summary>
        private int m_serverPort = 0;
        /// <summary>
        /// Milliseconds WatchPacketThread waits for a reply to the oldest sent request before
        /// reporting 130151008. It is also handed to the ranking proxy when a fresh login starts
        /// it.
        /// </summary>
        private int m_socketTimeout = 0;
        /// <summary>
        /// Milliseconds SendPacketThread waits for new work before sending a keep-alive. With 0 the
        /// thread waits without a limit, so no keep-alive is ever sent. Also handed to the ranking
        /// proxy at login.
        /// </summary>
        private int m_keepAliveInterval = 0;
        /// <summary>
        /// Copied into the Hello packet that ConnectThread sends on each new connection.
        /// </summary>
        private byte m_clientProductVer = 0;

        /// <summary>
        /// Read without a lock by every request method; while false they report 130150001 instead
        /// of queuing. Set under m_lockSocket by Initialize and cleared under m_lockDrariria by
        /// Uninitialize.
        /// </summary>
        private bool m_isInitialized = false;

        /// <summary>
        /// Points at this instance after Initialize. The thread starters, the keep-alive call and a
        /// few reply handlers go through it, so they depend on Initialize having run.
        /// </summary>
        private DraririaProxyServer m_server = null;
        /// <summary>
        /// Does its work only while not initialized; a second call returns 0 and changes nothing,
        /// so new settings need Uninitialize first. It first runs Uninitialize to stop and clear
        /// anything left over, then stores the settings and points the item shop, channel and
        /// exp-level tables at this instance under m_lockSocket, and finally clears the stop event
        /// and starts the watch and send threads. No connection is made here: the first queued
        /// request makes SendPacketThread start ConnectThread. The return value is always 0.
        /// </summary>
        public uint Initialize(string serverIp, int serverPort,
            int methodTimeout, int keepAliveInterval, byte clientProductVer)
        {
            if (m_isInitialized == false)
            {
                // Signals m_eventThreadStop, empties both packet lists, closes any socket and
                // forgets the user, so the new session starts from nothing.
                Uninitialize();

                lock (m_lockSocket)
                {
                    m_serverIp = serverIp;
                    m_serverPort = serverPort;
                    m_socketTimeout = methodTimeout;
                    m_keepAliveInterval = keepAliveInterval;
                    m_clientProductVer = clientProductVer;

                    m_server = this;
                    m_itemShop.SetServer(this);
                    m_channel.SetServer(this);
                    m_expLevel.SetServer(this);
                    
                    m_isInitialized = true;
                }

                // Must come after the Set made by Uninitialize above: the stop event is
                // manual-reset, so without this Reset the new threads would see it signaled and
                // exit on their first wait.
                m_eventThreadStop.Reset();
                StartWatchPacketThread();
                StartSendPacketThread();
            }

            return 0;
        }

        /// <summary>
        /// Ranking proxy. It stays null until a successful fresh LOGIN reply takes
        /// LhotseProxyServer.Instance and initializes it with the address carried in that reply;
        /// Uninitialize shuts it down and drops the reference.
        /// </summary>
        private BrateBex.Game.Drariria.CommGame2Lhotse.LhotseProxyServer m_rankingServer = null;
        /// <summary>
        /// Stops the send and watch threads and any connect loop through m_eventThreadStop,
        /// discards queued and waiting packets and the relogin copy, closes the socket, forgets the
        /// logged-in user and notices, and shuts down the ranking proxy. When nothing was
        /// initialized each step simply finds nothing to do.
        /// </summary>
        public void Uninitialize()
        {
            // Manual-reset, so it stays signaled: every thread waiting on it now or later sees
            // index 0 and ends, until Initialize resets it.
            m_eventThreadStop.Set();
            CleanupResource();

            lock (m_lockDrariria)
            {
                m_isInitialized = false;

                m_isLogin = false;
                m_me = null;
                m_notices = null;
            }

            // The reference is dropped after shutting the proxy down, so the next fresh login
            // takes the shared instance and initializes it again.
            if (m_rankingServer != null)
            {
                m_rankingServer.Uninitialize();
                m_rankingServer = null;
            }
        }

        
        // for packet system
        private void StartSendPacketThread()
        {
            // Cleared before the thread starts so a signal left from before does not trigger an
            // extra pass over the queue.
            m_eventSendPacket.Reset();
            // Goes through m_server, so this needs Initialize to have set that field first.
            Thread thread = new Thread(new ThreadStart(m_server.SendPacketThread));
            thread.Start();
            // Sleep(0) gives up the rest of this time slice, letting the new thread get scheduled
            // before the caller continues.
            Thread.Sleep(0);
        }

        private void StartWatchPacketThread()
        {
            m_eventWatchPacket.Reset();
            Thread thread = new Thread(new ThreadStart(m_server.WatchPacketThread));
            thread.Start();
            Thread.Sleep(0);
        }

        /// <summary>
        /// Started by ConnectThread once per new socket. Unlike the send and watch threads it does
        /// not watch m_eventThreadStop; it ends when reading from its socket fails or returns an
        /// error.
        /// </summary>
        private void StartReadPacketThread()
        {
            Thread thread = new Thread(new ThreadStart(m_server.ReadPacketThread));
            thread.Start();
            Thread.Sleep(0);
        }

        /// <summary>
        /// The game's callback for results, pushed events and log lines. Log and OnNotifyHandler
        /// skip it while it is null, so anything raised before it is set is lost.
        /// </summary>
        private NotifyServerEventHandler m_notifyHandler = null;
        /// <summary>
        /// The live connection, or null. It is assigned only under m_lockSocket (ConnectThread and
        /// CloseSocket), while SendPacketThread, LogToServer and ReadPacketThread use it without
        /// that lock.
        /// </summary>
        private DraririaSocket m_socket = null;
        /// <summary>
        /// Connection state. NONE: no usable connection; the next send signal starts ConnectThread
        /// and moves to CONNECT. READY: handshake done, queued requests are written. LOGIN:
        /// reconnecting after a timeout or drop while the stored login is replayed; the server's
        /// SYNC then returns it to READY. While CONNECT or LOGIN, SendPacketThread sends nothing.
        /// Logout and CleanupResource set NONE.
        /// </summary>
        private SOCKET_STATE m_socketState;
        /// <summary>
        /// Copy of the last Login request with m_isAlreadyLogined set to 1, kept so ConnectThread
        /// can log in again after a reconnect. This object owns it: Login replaces and disposes it,
        /// and Logout and CleanupResource dispose it and set null.
        /// </summary>
        private LoginPacket m_retryLoginPacket = null;
        /// <summary>
        /// True while a relogin sent by ConnectThread awaits its reply: the LOGIN handler then sets
        /// m_eventSyncPacket and leaves the waiting list alone. Login sets it false for an ordinary
        /// login.
        /// </summary>
        private bool m_isLoginPacketSync = false;
        /// <summary>
        /// Result and packet code of the last reply that recorded them. ConnectThread reads both
        /// after its Hello wait, and OnRecvPacket's final notification passes m_resultCode to the
        /// game.
        /// </summary>
        private uint m_resultCode = 0;
        private PACKET_CODE m_packetCode;

        /// <summary>
        /// Where locks nest, the order is m_lockDrariria, then m_lockSocket, then m_retryPackets or
        /// m_sendingPackets. OnRecvPacket calls OnNotifyHandler while it holds m_lockDrariria, and
        /// OnNotifyHandler takes the list locks while it holds m_lockSocket. Taking them in any
        /// other order can deadlock.
        /// </summary>
        private object m_lockSocket = new object();
        /// <summary>
        /// Manual-reset event that SendSyncPacket waits on. It is set by the HELLO reply, by a
        /// LOGIN reply during relogin and by OnErrorHandler, so being signaled alone does not prove
        /// a reply arrived.
        /// </summary>
        private NwiManualResetEvent m_eventSyncPacket = new NwiManualResetEvent(false);

        /// <summary>
        /// Requests queued but not yet written, oldest first. Guarded by locking the list object
        /// itself; PushPacketInQueue appends, SendPacketThread takes from the front, and the SYNC
        /// path inserts at the front.
        /// </summary>
        private List<RetryPacket> m_sendingPackets = new List<RetryPacket>();
        /// <summary>
        /// Requests written to the socket and awaiting their reply, in send order. Each entry keeps
        /// its original packet, so it can be written again after a relogin, and an event that is
        /// set when the entry is released. Guarded by locking the list object itself.
        /// </summary>
        private List<RetryPacket> m_retryPackets = new List<RetryPacket>();

        /// <summary>
        /// Manual-reset; signaled by Uninitialize to end the send thread, the watch thread and a
        /// running connect loop.
        /// </summary>
        private NwiManualResetEvent m_eventThreadStop = new NwiManualResetEvent(false);
        /// <summary>
        /// Manual-reset; set by ConnectCallback when a connect attempt completes, whether it
        /// succeeded or failed.
        /// </summary>
        private NwiManualResetEvent m_eventConnect = new NwiManualResetEvent(false);
        /// <summary>
        /// Auto-reset; wakes SendPacketThread for one pass when a request is queued, when a
        /// connection becomes READY, or when a SYNC requeues waiting requests.
        /// </summary>
        private NwiAutoResetEvent m_eventSendPacket = new NwiAutoResetEvent(false);
        /// <summary>
        /// Auto-reset; set just before each write so WatchPacketThread starts timing the waiting
        /// list.
        /// </summary>
        private NwiAutoResetEvent m_eventWatchPacket = new NwiAutoResetEvent(false);
        /// <summary>
        /// Manual-reset; set by OnErrorHandler so WatchPacketThread stops waiting for a reply that
        /// cannot arrive, and reset by ConnectThread when a new socket is made.
        /// </summary>
        private NwiManualResetEvent m_eventSocketError = new NwiManualResetEvent(false);

        // for drariria
        private object m_lockDrariria = new object();

        /// <summary>
        /// Set true by a successful LOGIN reply and cleared by Logout, Uninitialize and a
        /// DISCONNECT_FROM_SERVER notification.
        /// </summary>
        private bool m_isLogin = false;
        /// <summary>
        /// The logged-in user. Only a successful fresh LOGIN reply replaces it; the reply handlers
        /// in OnRecvPacket read and update it under m_lockDrariria.
        /// </summary>
        private User m_me = null;
        /// <summary>
        /// Replaced by a fresh LOGIN reply only when that reply carries at least one notice;
        /// otherwise the earlier list, or null, stays.
        /// </summary>
        private List<string> m_notices = null;
        /// <summary>
        /// Accumulator for replies split into chunks: item list, channel info, exp-level table and
        /// friend list. Their request methods reset it to an empty array, and each chunk is
        /// appended until the last one is deserialized, so only one chunked request should be
        /// outstanding at a time.
        /// </summary>
        private byte[] m_buffer = null;
        /// <summary>
        /// Number stamped on each numbered request. It is pre-incremented, so the first numbered
        /// request after a fresh login carries 1.
        /// </summary>
        private ushort m_sendTransNum = 0;
        /// <summary>
        /// Highest number seen on an accepted numbered reply or pushed event; numbered packets at
        /// or below it are ignored. It is sent with the relogin packet and reset to 0 together with
        /// m_sendTransNum on a fresh login.
        /// </summary>
        private ushort m_recvTransNum = 0;

        /// <summary>
        /// Shared item-table instance; Initialize points it at this proxy, and the item list and
        /// hash replies fill it.
        /// </summary>
        private ItemShop m_itemShop = ItemShop.Instance;
        private Channel m_channel = new Channel();
        private ExpLevel m_expLevel = new ExpLevel();

        /// <summary>
        /// Write-only. The handler is also copied into the ranking proxy at each fresh login, so it
        /// should be set before Login; a later change here does not reach the proxy until the next
        /// fresh login.
        /// </summary>
        public NotifyServerEventHandler NotifyHandler { set { m_notifyHandler = value; } }

        public bool IsLogin { get { return m_isLogin; } }

        public User Me { get { return m_me; } }

        public ItemShop Shop { get { return m_itemShop; } }

        public Channel Channel { get { return m_channel; } }
        
        public ExpLevel ExpLevel { get { return m_expLevel; } }

        /// <summary>
        /// Null until a login reply carries notices; Logout, Uninitialize and a fresh login without
        /// notices leave or set it accordingly.
        /// </summary>
        public List<string> Notices { get { return m_notices; } }

        /// <summary>
        /// Writes straight to the current socket, bypassing the queue, the waiting list and
        /// m_lockSocket, and expects no reply. Messages over 1000 characters, or calls made while
        /// there is no socket, are dropped without any report.
        /// </summary>
        public void LogToServer(string message)
        {
            if (m_socket != null && message.Length <= 1000)
            {
                LogToServerPacket packet = new LogToServerPacket();
                packet.m_message = message;
                m_socket.SendPacket(packet);
                // Disposed right after the write because no entry waits for a reply to it.
                packet.Dispose();
            }
        }

        /// <summary>
        /// Queues a user-ID check; the ID must be 4 to 50 characters, otherwise 130150005 is
        /// reported. Local errors are reported synchronously on the calling thread with false as
        /// the data. The request carries no number, and the server's answer later arrives as
        /// DRARIRIA_CHECK_USER_ID with data true when the ID exists.
        /// </summary>
        public void CheckUserID(byte typeCode, string userID)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CHECK_USER_ID;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else if (4 <= userID.Length && userID.Length <= 50)
            {
                CheckUserIDPacket packet = new CheckUserIDPacket();
                packet.m_typeCode = typeCode;
                packet.m_userID = userID;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150005;
            }

            // Every request method ends this way: a nonzero local error goes through
            // OnNotifyHandler at once, under the same event code the server's reply would use, so
            // the caller handles both outcomes in one place.
            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, false);
            }
        }

        /// <summary>
        /// Same flow as CheckUserID for a nickname of 2 to 12 characters; the reply's data is true
        /// when the nickname already exists.
        /// </summary>
        public void CheckNickname(string nickname)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CHECK_NICKNAME;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else if (2 <= nickname.Length && nickname.Length <= 12)
            {
                CheckNicknamePacket packet = new CheckNicknamePacket();
                packet.m_nickname = nickname;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150005;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, false);
            }
        }

        /// <summary>
        /// Queues a registration once the User reports its type code, user ID, password, nickname
        /// and country code valid; any invalid field gives 130150005 and a null user 130150004,
        /// both with null data. The e-mail is copied without a check, and the request carries no
        /// number.
        /// </summary>
        public void RegisterUser(User userInfo)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_REGISTER_USER;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else if (userInfo != null)
            {
                if (userInfo.IsTypeCodeValid == true
                    && userInfo.IsUserIDValid == true
                    && userInfo.IsPwdValid == true
                    && userInfo.IsNicknameValid == true
                    && userInfo.IsCountryCodeValid == true)
                {
                    RegisterUserPacket packet = new RegisterUserPacket();
                    packet.m_typeCode = userInfo.TypeCode;
                    packet.m_userID = userInfo.UserID;
                    packet.m_pwd = userInfo.Pwd;
                    packet.m_nickname = userInfo.Nickname;
                    packet.m_countryCode = userInfo.CountryCode;
                    packet.m_email = userInfo.Email;
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    errCode = 130150005;
                }
            }
            else
            {
                errCode = 130150004;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Queues a login and keeps a copy for relogin. Type code, user ID and password must be
        /// valid; nickname and country code are not checked. On success the reply handler replaces
        /// m_me, resets both transaction counters and starts the ranking proxy.
        /// </summary>
        public void Login(User user)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_LOGIN;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else if (user != null)
            {
                if (user.IsTypeCodeValid == true
                    && user.IsUserIDValid == true
                    && user.IsPwdValid == true)
                {
                    LoginPacket packet = new LoginPacket();
                    packet.m_user = user;
                    // 0 marks a fresh login: the reply handler then takes the user from the reply
                    // instead of keeping the current one.
                    packet.m_isAlreadyLogined = 0;

                    // Under m_lockSocket because ConnectThread reads and resends
                    // m_retryLoginPacket under the same lock during a relogin.
                    lock (m_lockSocket)
                    {
                        if (m_retryLoginPacket != null)
                            m_retryLoginPacket.Dispose();

                        // The clone is what ConnectThread resends after a reconnect; with the flag
                        // at 1 the reply handler keeps the current m_me and counters rather than
                        // replacing them.
                        m_retryLoginPacket = (LoginPacket)packet.Clone();
                        m_retryLoginPacket.m_isAlreadyLogined = 1;
                    }

                    // An ordinary login reply must release its waiting entry and reach the game,
                    // so the relogin sync path is switched off.
                    m_isLoginPacketSync = false;

                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    errCode = 130150005;
                }
            }
            else
            {
                errCode = 130150004;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Numbered request with no arguments; its reply is handled only if its number is above
        /// m_recvTransNum and carries no data beyond the result.
        /// </summary>
        public void ReadNotice()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_READ_NOTICE;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else
            {
                ReadNoticePacket packet = new ReadNoticePacket();
                packet.m_transNum = ++m_sendTransNum;

                PushPacketInQueue(ec, packet);
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }


        /// <summary>
        /// Forwards to the ranking proxy, which exists only after a successful fresh login. With no
        /// logged-in user it reports 130153002, with no proxy 130153003, and a nonzero code
        /// returned by the proxy call is reported here under LHOTSE_GET_RANKING as well.
        /// </summary>
        public void GetRanking(bool isArcade)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.LHOTSE_GET_RANKING;

            if (m_isInitialized)
            {
                if (m_me == null)
                {
                    errCode = 130153002;
                }
                else if (m_rankingServer == null)
                {
                    errCode = 130153003;
                }
                else
                {
                    // The logged-in user's serial number selects whose ranking is asked for.
                    errCode = m_rankingServer.GetUserRanking(m_me.UserSN, isArcade);
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Same checks and error codes as GetRanking, forwarding to the proxy's contest list; a
        /// nonzero return is reported under LHOTSE_GET_CONTEST_LIST.
        /// </summary>
        public void GetContestList()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.LHOTSE_GET_CONTEST_LIST;
            if (m_isInitialized)
            {
                if (m_me == null)
                {
                    errCode = 130153002;
                }
                else if (m_rankingServer == null)
                {
                    errCode = 130153003;
                }
                else
                {
                    errCode = m_rankingServer.GetContestList();
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Same checks as GetRanking for one contest's hall-of-fame list; a nonzero return is
        /// reported under LHOTSE_GET_HOF_LIST.
        /// </summary>
        public void GetHOFList(UInt16 contestNum)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.LHOTSE_GET_HOF_LIST;
            if (m_isInitialized)
            {
                if (m_me == null)
                {
                    errCode = 130153002;
                }
                else if (m_rankingServer == null)
                {
                    errCode = 130153003;
                }
                else
                {
                    errCode = m_rankingServer.GetHOFList(contestNum);
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }
        
        /// <summary>
        /// Splits a 32-bit honor value into sixteen 2-bit fields, lowest bits first, each 0 to 3.
        /// Example: 0x1B (binary 11011) gives element 0 = 3 from bits 0-1, element 1 = 2 from bits
        /// 2-3, element 2 = 1 from bits 4-5, and 0 in the other thirteen.
        /// </summary>
        public static byte[] ConvertHonorToArray(uint honorNum)
        {
            byte[] honorRecord = new byte[16];

            for (byte i = 0; i < 16; i++)
                honorRecord[i] = (byte)((honorNum >> (i * 2)) & 0x3);

            return honorRecord;
        }

        /// <summary>
        /// Writes a keep-alive directly, outside the queue, and only in READY; in any other state
        /// it sends nothing and returns 0. Returns 130151002 when READY but without a socket and
        /// 130150001 when not initialized. SendPacketThread calls it when its wait times out and
        /// ignores the result.
        /// </summary>
        internal uint KeepAlive()
        {
            uint errCode = 0;
            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    if (m_socketState == SOCKET_STATE.READY)
                    {
                        KeepAlivePacket packet = new KeepAlivePacket();
                        if (m_socket == null)
                            errCode = 130151002;

                        if (errCode == 0)
                            m_socket.SendPacket(packet);

                        packet.Dispose();
                    }
                }
            }
            else
            {
                errCode = 130150001;
            }
            return errCode;
        }

        /// <summary>
        /// Same pattern as KeepAlive with a close-connection packet: written directly, only in
        /// READY, with no local state change, so the socket stays open and the state stays READY
        /// here.
        /// </summary>
        internal uint CloseConnection()
        {
            uint errCode = 0;
            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    if (m_socketState == SOCKET_STATE.READY)
                    {
                        CloseConnectionPacket packet = new CloseConnectionPacket();
                        if (m_socket == null)
                            errCode = 130151002;

                        if (errCode == 0)
                            m_socket.SendPacket(packet);

                        packet.Dispose();
                    }
                }
            }
            else
            {
                errCode = 130150001;
            }

            return errCode;
        }

        /// <summary>
        /// Clears m_buffer before queuing so the chunked reply is assembled from empty; the reply
        /// deserializes the whole buffer into the item table. The request carries no number.
        /// </summary>
        internal void GetItemList()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_ITEM_LIST;

            if (m_isInitialized)
            {
                m_buffer = new byte[0];
                GetItemListPacket packet = new GetItemListPacket();
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// With fromServer true, queues a hash request whose reply stores the server's hash in the
        /// shop and passes it as data. With false, it reports the caller's own hash straight back
        /// as a successful DRARIRIA_GET_ITEM_LIST_HASH on the calling thread, with no network
        /// traffic.
        /// </summary>
        internal void GetItemListHash(uint hash, bool fromServer)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_ITEM_LIST_HASH;

            if (m_isInitialized)
            {
                if (fromServer == true)
                {
                    GetItemListHashPacket packet = new GetItemListHashPacket();
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    OnNotifyHandler(ec, 0, hash);
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Chunked like GetItemList; the assembled reply is deserialized into the channel table.
        /// </summary>
        internal void GetChannelInfo()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_CHANNEL_INFO;

            if (m_isInitialized)
            {
                m_buffer = new byte[0];
                GetChannelInfoPacket packet = new GetChannelInfoPacket();
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Same two paths as GetItemListHash for the channel table's hash.
        /// </summary>
        internal void GetChannelInfoHash(uint hash, bool fromServer)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_CHANNEL_INFO_HASH;

            if (m_isInitialized)
            {
                if (fromServer == true)
                {
                    GetChannelInfoHashPacket packet = new GetChannelInfoHashPacket();
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    OnNotifyHandler(ec, 0, hash);
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Chunked like GetItemList; the assembled reply is deserialized into the exp-level table.
        /// </summary>
        internal void GetExpLvInfo()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_EXP_LV_INFO;

            if (m_isInitialized)
            {
                m_buffer = new byte[0];
                GetExpLvInfoPacket packet = new GetExpLvInfoPacket();
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Same two paths as GetItemListHash for the exp-level table's hash.
        /// </summary>
        internal void GetExpLvInfoHash(uint hash, bool fromServer)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_EXP_LV_INFO_HASH;

            if (m_isInitialized)
            {
                if (fromServer == true)
                {
                    GetExpLvInfoHashPacket packet = new GetExpLvInfoHashPacket();
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    OnNotifyHandler(ec, 0, hash);
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Like RegisterUser without a nickname: type code, user ID, password and country code must
        /// be valid. Not numbered, so its reply is handled without the m_recvTransNum check.
        /// </summary>
        internal void ConvertUser(User userInfo)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CONVERT_USER;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else if (userInfo != null)
            {
                if (userInfo.IsTypeCodeValid == true
                    && userInfo.IsUserIDValid == true
                    && userInfo.IsPwdValid == true
                    && userInfo.IsCountryCodeValid == true)
                {
                    ConvertUserPacket packet = new ConvertUserPacket();
                    packet.m_typeCode = userInfo.TypeCode;
                    packet.m_userID = userInfo.UserID;
                    packet.m_pwd = userInfo.Pwd;
                    packet.m_countryCode = userInfo.CountryCode;
                    packet.m_email = userInfo.Email;
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    errCode = 130150005;
                }
            }
            else
            {
                errCode = 130150004;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Writes the logout packet directly, drops the relogin copy and sets NONE so no reconnect
        /// replays the login, then forgets the user and discards requests awaiting replies. The
        /// socket is left open and m_sendingPackets is not cleared.
        /// </summary>
        internal void Logout()
        {
            if (m_isInitialized)
            {
                lock (m_lockSocket)
                {
                    // 서버에 로그아웃 메시지 보냄
                    LogoutPacket packet = new LogoutPacket();
                    if (m_socket != null)
                        m_socket.SendPacket(packet);
                    packet.Dispose();

                    if (m_retryLoginPacket != null)
                    {
                        m_retryLoginPacket.Dispose();
                        m_retryLoginPacket = null;
                    }

                    m_socketState = SOCKET_STATE.NONE;
                }

                lock (m_lockDrariria)
                {
                    m_me = null;
                    m_notices = null;
                    m_isLogin = false;
                }

                // m_retryPackets
                lock (m_retryPackets)
                {
                    // Packets of requests still awaiting replies are disposed and the list
                    // emptied, so a later relogin has nothing to resend. The list lock is taken
                    // after m_lockDrariria has been released, in line with the lock order.
                    foreach (RetryPacket rp in m_retryPackets)
                        rp.m_packet.Dispose();

                    m_retryPackets.Clear();
                }
            }
        }

        /// <summary>
        /// Chunked and numbered: m_buffer is cleared, and the reply's chunks are assembled and then
        /// read into the user's friend group and requested-friend list.
        /// </summary>
        internal void GetFriendList()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_FRIEND_LIST;

            if (m_isInitialized)
            {
                m_buffer = new byte[0];
                GetFriendListPacket packet = new GetFriendListPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Accepts up to 100 IDs, each 4 to 50 characters; an empty array is queued as it is. More
        /// than 100 gives 130153001 and a null array 130150004. The transaction number is taken
        /// before the IDs are checked.
        /// </summary>
        internal void AddFriends(string[] friendIDs)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ADD_FRIEND;

            if (m_isInitialized)
            {
                if (friendIDs != null)
                {
                    if (friendIDs.Length <= 100)
                    {
                        AddFriendsPacket packet = new AddFriendsPacket();
                        packet.m_transNum = ++m_sendTransNum;
                        packet.m_friendIDs = new List<string>();

                        foreach (string friendID in friendIDs)
                        {
                            // The first ID outside 4 to 50 characters stops the loop; the partly
                            // filled packet is then disposed instead of queued, so nothing is
                            // sent.
                            if (friendID.Length < 4 || friendID.Length > 50)
                            {
                                errCode = 130150005;
                                break;
                            }

                            packet.m_friendIDs.Add(friendID);
                        }

                        if (errCode == 0)
                            PushPacketInQueue(ec, packet);
                        else
                            packet.Dispose();
                    }
                    else
                    {
                        errCode = 130153001;
                    }
                }
                else
                {
                    errCode = 130150004;
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Adds a rival by serial number, marked by m_isBySN = 1. Local errors pass true as the
        /// data; the reply stores the returned rival in the friend group.
        /// </summary>
        internal void AddRival(uint rivalSN)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ADD_RIVAL;

            if (m_isInitialized)
            {
                AddRivalPacket packet = new AddRivalPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_isBySN = 1;
                packet.m_rivalSN = rivalSN;

                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, true);
            }
        }

        /// <summary>
        /// Adds a rival by nickname of 2 to 12 characters, marked by m_isBySN = 0. Both overloads
        /// are answered as DRARIRIA_ADD_RIVAL and report local errors with true as the data.
        /// </summary>
        internal void AddRival(string nickname)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ADD_RIVAL;

            if (m_isInitialized)
            {
                if (nickname.Length >= 2 && nickname.Length <= 12)
                {
                    AddRivalPacket packet = new AddRivalPacket();
                    packet.m_transNum = ++m_sendTransNum;
                    packet.m_isBySN = 0;
                    packet.m_nickname = nickname;

                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    errCode = 130150005;
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, true);
            }
        }

        /// <summary>
        /// A successful reply removes the entry keyed by the given serial number from the friend
        /// group.
        /// </summary>
        internal void DeleteRival(uint rivalSN)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_DELETE_RIVAL;

            if (m_isInitialized)
            {
                DeleteRivalPacket packet = new DeleteRivalPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_rivalSN = rivalSN;

                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, true);
            }
        }

        /// <summary>
        /// Links the account described by userInfo; its type code, user ID and password must be
        /// valid. m_isEnlinking = 1 sets it apart from UnlinkUser, which uses the same event code.
        /// </summary>
        internal void EnlinkUser(User userInfo)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ENLINK_USER;
            if (m_isInitialized == false)
            {
                errCode = 130150001;
            }
            else if (userInfo != null)
            {
                if (userInfo.IsTypeCodeValid == true
                    && userInfo.IsUserIDValid == true
                    && userInfo.IsPwdValid == true)
                {
                    EnlinkUserPacket packet = new EnlinkUserPacket();
                    packet.m_transNum = ++m_sendTransNum;
                    packet.m_isEnlinking = 1;
                    packet.m_targetTypeCode = userInfo.TypeCode;
                    packet.m_targetUserID = userInfo.UserID;
                    packet.m_targetPwd = userInfo.Pwd;
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    errCode = 130150005;
                }
            }
            else
            {
                errCode = 130150004;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, true);
            }
        }

        /// <summary>
        /// Answered under DRARIRIA_ENLINK_USER as well, with false as the reply's data; local
        /// errors here also pass false.
        /// </summary>
        internal void UnlinkUser()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ENLINK_USER;

            if (m_isInitialized)
            {
                EnlinkUserPacket packet = new EnlinkUserPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_isEnlinking = 0;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, false);
            }
        }

        /// <summary>
        /// Numbered request; a successful reply that carries a slot adds it to the user's character
        /// slots and passes its SlotID as data.
        /// </summary>
        internal void AddCharacterSlot()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ADD_CHARACTER_SLOT;
            if (m_isInitialized)
            {
                AddCharacterSlotPacket packet = new AddCharacterSlotPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Purchase variant: the caller's purchase data goes into m_verifiCode. Its reply only
        /// reports the result; the slot itself is added by the NOTIFY_IAP_ADD_CHARACTER_SLOT push
        /// handled in OnRecvPacket.
        /// </summary>
        internal void AddCharacterSlotIap(String IapData)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_IAP_ADD_CHARACTER_SLOT;
            if (m_isInitialized)
            {
                AddIapCharacterSlotPacket packet = new AddIapCharacterSlotPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_verifiCode = IapData;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// A null character gives 130150004 and an invalid CT code 130150005. The reply only
        /// reports the result; the character is stored when NOTIFY_IAP_CREATE_CHARACTER arrives.
        /// </summary>
        internal void CreateCharacterIap(byte slotID, Character character, string IapData)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_IAP_CREATE_CHARACTER;
            if (m_isInitialized)
            {
                if (character != null)
                {
                    if (character.IsCTCodeValid == true)
                    {
                        CreateIapCharacterPacket packet = new CreateIapCharacterPacket();
                        packet.m_transNum = ++m_sendTransNum;
                        packet.m_slotID = slotID;
                        packet.m_character = character;
                        packet.m_verifiCode = IapData;
                        PushPacketInQueue(ec, packet);
                    }
                    else
                    {
                        errCode = 130150005;
                    }
                }
                else
                {
                    errCode = 130150004;
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Same checks as CreateCharacterIap. On success the reply sets the game money, stores the
        /// returned character in the slot linked to this instance, and recomputes the last played
        /// slot.
        /// </summary>
        internal void CreateCharacter(byte slotID, Character character)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CREATE_CHARACTER;
            if (m_isInitialized)
            {
                if (character != null)
                {
                    if (character.IsCTCodeValid == true)
                    {
                        CreateCharacterPacket packet = new CreateCharacterPacket();
                        packet.m_transNum = ++m_sendTransNum;
                        packet.m_slotID = slotID;
                        packet.m_character = character;
                        PushPacketInQueue(ec, packet);
                    }
                    else
                    {
                        errCode = 130150005;
                    }
                }
                else
                {
                    errCode = 130150004;
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply clears the character in that slot, keeping the slot itself, and
        /// recomputes the last played slot.
        /// </summary>
        internal void DeleteCharacter(byte slotID)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_DELETE_CHARACTER;
            if (m_isInitialized)
            {
                DeleteCharacterPacket packet = new DeleteCharacterPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Purchase variant of BuyUserGoods; the reply reports only the result, and money and
        /// stadiums are updated by the NOTIFY_IAP_BUY_USER_GOODS push.
        /// </summary>
        internal void BuyUserGoodsIap(ushort goodsCode, string IapData)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_USER_GOODS;
            if (m_isInitialized)
            {
                BuyIapUserGoodsPacket packet = new BuyIapUserGoodsPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_goodsCode = goodsCode;
                packet.m_verifiCode = IapData;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply sets the user's game money and stadium list from the reply.
        /// </summary>
        internal void BuyUserGoods(ushort goodsCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_BUY_USER_GOODS;
            if (m_isInitialized)
            {
                BuyUserGoodsPacket packet = new BuyUserGoodsPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_goodsCode = goodsCode;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Purchase variant of BuyGoods; the state update comes with the NOTIFY_IAP_BUY_GOODS push.
        /// </summary>
        internal void BuyGoodsIap(byte slotID, ushort goodsCode, string IapData)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_GOODS;
            if (m_isInitialized)
            {
                BuyIapGoodsPacket packet = new BuyIapGoodsPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_goodsCode = goodsCode;
                packet.m_verifiCode = IapData;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply sets the game money and the character's stats, and updates the
        /// slot's inventory when the reply carries one.
        /// </summary>
        internal void BuyGoods(byte slotID, ushort goodsCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_BUY_GOODS;
            if (m_isInitialized)
            {
                BuyGoodsPacket packet = new BuyGoodsPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_goodsCode = goodsCode;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply removes the given quantity of that item from the character in the
        /// slot.
        /// </summary>
        internal void UseItem(byte slotID, ushort itemCode, uint quantity)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_USE_ITEM;
            if (m_isInitialized)
            {
                UseItemPacket packet = new UseItemPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_itemCode = itemCode;
                packet.m_quantity = quantity;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply puts the item in the item slot and refreshes the character's item
        /// and stadium effect values.
        /// </summary>
        internal void EquipItem(byte slotID, byte itemSlotID, ushort itemCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_EQUIP_ITEM;
            if (m_isInitialized)
            {
                EquipItemPacket packet = new EquipItemPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_itemSlotID = itemSlotID;
                packet.m_itemCode = itemCode;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Purchase variant of BuySlotItem; the inventory and item-slot update comes with the
        /// NOTIFY_IAP_BUY_SLOT_ITEM push.
        /// </summary>
        internal void BuySlotItemIap(byte slotID, ushort goodsCode, byte itemSlotID, String IapData)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_SLOT_ITEM;
            if (m_isInitialized)
            {
                BuyIapSlotItemPacket packet = new BuyIapSlotItemPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_goodsCode = goodsCode;
                packet.m_itemSlotID = itemSlotID;
                packet.m_verifiCode = IapData;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply sets the game money and, when it carries an inventory, stores it,
        /// fills the item slot and removes the item used.
        /// </summary>
        internal void BuySlotItem(byte slotID, ushort goodsCode, byte itemSlotID)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_BUY_SLOT_ITEM;
            if (m_isInitialized)
            {
                BuySlotItemPacket packet = new BuySlotItemPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_goodsCode = goodsCode;
                packet.m_itemSlotID = itemSlotID;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Bundles the character's stats, effects and play counts into one numbered packet:
        /// itemEffect* go to m_item*, userEffect* to m_user*, and itemCode to m_stadiumItemCode. On
        /// success the reply adjusts exp, level and skill points, money and inventory, and removes
        /// the quantities listed in the reply's own item map.
        /// </summary>
        internal void SetUserRecord(byte chrHealth, byte chrPower, byte chrContact, byte itemEffectHealth, byte itemEffectPower, byte itemEffectContact, sbyte userEffectHealth, sbyte userEffectPower, sbyte userEffectContact,
            byte slotID, ushort hrTotalCnt, ushort hrNoticedCnt, ushort hrCyclingCnt, ushort hrCrashCnt, ushort hrComboCnt, ushort foulCnt, ushort bestDist, uint bestScore, Dictionary<ushort, uint> itemQuantity, ushort itemCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SET_USER_RECORD;
            if (m_isInitialized)
            {
                SetUserRecordPacket packet = new SetUserRecordPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_chrHealth = chrHealth;
                packet.m_chrPower = chrPower;
                packet.m_chrContact = chrContact;
                packet.m_itemHealth = itemEffectHealth;
                packet.m_itemPower = itemEffectPower;
                packet.m_itemContact = itemEffectContact;
                packet.m_userHealth = userEffectHealth;
                packet.m_userPower = userEffectPower;
                packet.m_userContact = userEffectContact;
                packet.m_hrTotalCnt = hrTotalCnt;
                packet.m_hrNoticedCnt = hrNoticedCnt;
                packet.m_hrCyclingCnt = hrCyclingCnt;
                packet.m_hrCrashCnt = hrCrashCnt;
                packet.m_hrComboCnt = hrComboCnt;
                packet.m_foulCnt = foulCnt;
                packet.m_bestDist = bestDist;
                packet.m_bestScore = bestScore;
                packet.m_itemQuantity = itemQuantity;
                packet.m_stadiumItemCode = itemCode;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply records the result for progressStory and 0 for nextStory, updates
        /// money, stadiums and skill points, and may add a new empty character slot.
        /// </summary>
        internal void SetUserStoryRecord(byte progressStory, sbyte result, byte nextStory)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SET_USER_STORY_RECORD;
            if (m_isInitialized)
            {
                SetUserStoryRecordPacket packet = new SetUserStoryRecordPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_progressStory = progressStory;
                packet.m_result = result;
                packet.m_nextStory = nextStory;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }


        /// <summary>
        /// On success the reply applies the three deltas together with the reply's remaining skill
        /// points to the character in the slot.
        /// </summary>
        internal void ChangeSkillValue(byte slotID, byte healthDelta, byte powerDelta, byte contactDelta)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CHANGE_SKILL_VALUE;
            if (m_isInitialized)
            {
                ChangeSkillValuePacket packet = new ChangeSkillValuePacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_healthDelta = healthDelta;
                packet.m_powerDelta = powerDelta;
                packet.m_contactDelta = contactDelta;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply adjusts the character's exp, level, max exp and skill points, and
        /// its inventory when one is sent.
        /// </summary>
        internal void ObtainCharacterPoint(byte slotID, uint expDelta)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_OBTAIN_CHARACTER_POINT;
            if (m_isInitialized)
            {
                ObtainCharacterPointPacket packet = new ObtainCharacterPointPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                packet.m_expDelta = expDelta;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// gameMoneyDelta is sent in m_gameMoney; the reply's m_gameMoney then replaces the user's
        /// money.
        /// </summary>
        internal void ObtainUserPoint(uint gameMoneyDelta)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_OBTAIN_USER_POINT;
            if (m_isInitialized)
            {
                ObtainUserPointPacket packet = new ObtainUserPointPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_gameMoney = gameMoneyDelta;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply replaces the user's record with the one from the server.
        /// </summary>
        internal void GetUserRecord()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_USER_RECORD;
            if (m_isInitialized)
            {
                GetUserRecordPacket packet = new GetUserRecordPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply replaces the user's story record.
        /// </summary>
        internal void GetUserStoryRecord()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_USER_STORY_RECORD;
            if (m_isInitialized)
            {
                GetUserStoryRecordPacket packet = new GetUserStoryRecordPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply passes its channel types to the game as data.
        /// </summary>
        internal void GetAvailableChannel()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_AVAILABLE_CHANNEL;
            if (m_isInitialized)
            {
                GetAvailableChannelPacket packet = new GetAvailableChannelPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// listCount is sent as given; on success the reply passes the purchase orders as data.
        /// </summary>
        internal void GetPurchaseOrderList(byte listCount)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_PURCHASE_ORDER_LIST;
            if (m_isInitialized)
            {
                GetPurchaseOrderListPacket packet = new GetPurchaseOrderListPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_listCount = listCount;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }


        /// <summary>
        /// On success the reply only records whether this user selects the stadium; the state
        /// changes to MATCHUP_ROOM when NOTIFY_USER_JOINED_ROOM arrives.
        /// </summary>
        internal void JoinMatchUpRoom()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_JOIN_MATCHUP_ROOM;
            if (m_isInitialized)
            {
                JoinMatchUpRoomPacket packet = new JoinMatchUpRoomPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply clears the opponent, sets MATCHUP_WAIT and stores the duel point
        /// from the reply.
        /// </summary>
        internal void ExitMatchUpRoom()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_EXIT_MATCHUP_ROOM;
            if (m_isInitialized)
            {
                ExitMatchUpRoomPacket packet = new ExitMatchUpRoomPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// The channel type is sent as a byte; success puts the user in MATCHUP_WAIT.
        /// </summary>
        internal void EnterChannel(CHANNEL_TYPE channelType)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_ENTER_CHANNEL;
            if (m_isInitialized)
            {
                EnterChannelPacket packet = new EnterChannelPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_channelType = (byte)channelType;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Success puts the user back in the LOGIN state.
        /// </summary>
        internal void ExitChannel()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_EXIT_CHANNEL;
            if (m_isInitialized)
            {
                ExitChannelPacket packet = new ExitChannelPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Kind and count are sent as bytes; on success the reply passes its user list as data.
        /// </summary>
        internal void GetMatchUpUserList(MATCHUP_USER_LIST_TYPE listKind, byte listCount)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_MATCHUP_USER_LIST;
            if (m_isInitialized)
            {
                GetMatchUpUserListPacket packet = new GetMatchUpUserListPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_listKind = (byte)listKind;
                packet.m_listCount = listCount;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply records whether this user selects the stadium and sets
        /// MATCHUP_ROOM.
        /// </summary>
        internal void RequestMatchUp(uint opponentSN)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_REQUEST_MATCHUP;
            if (m_isInitialized)
            {
                RequestMatchUpPacket packet = new RequestMatchUpPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_opponentSN = opponentSN;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// A nonzero isOK accepts. The reply notifies inline: the response first, then
        /// USER_JOINED_ROOM when the response succeeded with acceptance.
        /// </summary>
        internal void ResponseMatchUp(byte isOK)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_RESPONSE_MATCHUP;
            if (m_isInitialized)
            {
                ResponseMatchUpPacket packet = new ResponseMatchUpPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_isOK = isOK;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Numbered request with no arguments; the reply only reports its result.
        /// </summary>
        internal void CancelJoiningMatchUpRoom()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CANCEL_JOINING_MATCHUP_ROOM;

            if (m_isInitialized)
            {
                CancelJoiningRoomPacket packet = new CancelJoiningRoomPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply selects that slot's character together with the reply's last played
        /// date.
        /// </summary>
        internal void SelectCharacter(byte slotID)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SELECT_CHARACTER;
            if (m_isInitialized)
            {
                SelectCharacterPacket packet = new SelectCharacterPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_slotID = slotID;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply puts the stadium item into the slot named by the reply and
        /// refreshes the stadium effects.
        /// </summary>
        internal void SelectStadiumForMatchUpPlay(ushort itemCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SELECT_STADIUM;
            if (m_isInitialized)
            {
                SelectStadiumPacket packet = new SelectStadiumPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_itemCode = itemCode;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply stores the ready flag and moves to MATCHUP_READY once the opponent
        /// is ready too; the flag is passed as data either way.
        /// </summary>
        internal void SetReady()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SET_READY;
            if (m_isInitialized)
            {
                SetReadyPacket packet = new SetReadyPacket();
                packet.m_transNum = ++m_sendTransNum;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// The signal value goes to the other player, who receives it as USER_SIGNALED; this side's
        /// reply only reports the result.
        /// </summary>
        internal void SignalOthers(uint signal)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SIGNAL_OTHERS;
            if (m_isInitialized)
            {
                SignalOthersPacket packet = new SignalOthersPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_signal = signal;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Sends this side's pitch; the opponent's pitch arrives as USER_PLAYED_PITCHING with its
        /// data.
        /// </summary>
        internal void PlayPitching(PitchingData data)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_PITCHING;
            if (m_isInitialized)
            {
                PlayPitchingPacket packet = new PlayPitchingPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_data = data;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Sends this side's swing; the opponent's swing arrives as USER_PLAYED_SWING with its
        /// data.
        /// </summary>
        internal void PlaySwing(SwingData data)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_SWING;
            if (m_isInitialized)
            {
                PlaySwingPacket packet = new PlaySwingPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_data = data;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Sends this side's noticed-HR play; the opponent's arrives as USER_PLAYED_NOTICED_HR.
        /// </summary>
        internal void PlayNoticedHR(NoticedHRData data)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_NOTICED_HR;
            if (m_isInitialized)
            {
                PlayNoticedHRPacket packet = new PlayNoticedHRPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_data = data;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply sets the opponent's playing character HP from the reply.
        /// </summary>
        internal void PlayResult(ResultData data)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_RESULT;
            if (m_isInitialized)
            {
                PlayResultPacket packet = new PlayResultPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_data = data;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// The message must be 1 to 100 characters; an empty or longer one gives 130150005. The
        /// other side receives it as USER_CHATTED.
        /// </summary>
        internal void ChatMessage(string message)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_CHAT_MESSAGE;
            if (m_isInitialized)
            {
                if (message.Length > 0 && message.Length <= 100)
                {
                    ChatPacket packet = new ChatPacket();
                    packet.m_transNum = ++m_sendTransNum;
                    packet.m_message = message;
                    PushPacketInQueue(ec, packet);
                }
                else
                {
                    errCode = 130150005;
                }
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// Numbered request carrying one action code; the reply only reports its result.
        /// </summary>
        internal void DoAction(byte actionCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_DO_ACTION;
            if (m_isInitialized)
            {
                DoActionPacket packet = new DoActionPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_actionCode = actionCode;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }


        /// <summary>
        /// The string parameter is sent as the option data. The reply carries no number check.
        /// </summary>
        internal void SetOptionData(string actionCode)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_SET_OPTION_DATA;

            if (m_isInitialized)
            {
                SetOptionDataPacket packet = new SetOptionDataPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_optionData = actionCode;

                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// On success the reply passes the stored option data to the game as data; no number check
        /// applies to it.
        /// </summary>
        internal void GetOptionData()
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_OPTION_DATA;
            if (m_isInitialized)
            {
                GetOptionDataPacket packet = new GetOptionDataPacket();
                packet.m_transNum = ++m_sendTransNum;

                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        /// <summary>
        /// The input value is sent in the packet's m_resultCode field; the reply only reports its
        /// result.
        /// </summary>
        internal void GetEventChannel(uint input)
        {
            uint errCode = 0;
            NOTIFY_EVENT_CODE ec = NOTIFY_EVENT_CODE.DRARIRIA_GET_EVENT_CHANNEL;
            if (m_isInitialized)
            {
                GetEventChannelPacket packet = new GetEventChannelPacket();
                packet.m_transNum = ++m_sendTransNum;
                packet.m_resultCode = input;
                PushPacketInQueue(ec, packet);
            }
            else
            {
                errCode = 130150001;
            }

            if (errCode != 0)
            {
                OnNotifyHandler(ec, errCode, null);
            }
        }

        #region for packet system method

        /// <summary>
        /// Runs on its own thread, started by SendPacketThread for a first connect or by
        /// OnNotifyHandler for a reconnect. It holds m_lockSocket throughout, tries up to four
        /// times to connect and complete the Hello handshake, then either replays the stored login
        /// (state LOGIN) or becomes READY; on failure it reports DISCONNECT_FROM_SERVER.
        /// </summary>
        void ConnectThread()
        {
            uint errCode = DraririaErrCode.SUCCESS;
            // Four attempts in all. When every attempt times out, with 3000 ms connect waits and
            // 5000 ms pauses between attempts, the server is given up after about 4 × 3 + 3 × 5 =
            // 27 seconds and 130151002 is reported.
            const int connectRetryCount = 4;
            int leftRetryCount = connectRetryCount;

            Log(string.Format("ConnectThread() : START"));

            // Holding m_lockSocket for the whole loop makes KeepAlive, Logout, CloseSocket,
            // OnErrorHandler and OnNotifyHandler on other threads wait until the connect finishes.
            lock (m_lockSocket)
            {
                // Any earlier socket is closed, and the chunk buffer emptied so a half-received
                // chunked reply is not continued on the new connection.
                CloseSocket();
                m_buffer = new byte[0];

                while (true)
                {
                    try
                    {
                        Log(string.Format("ConnectThread() : Try connecting..."));

                        // Reset on every attempt so the callback of an earlier attempt is not
                        // taken for this one.
                        m_eventConnect.Reset();

                        TcpClient client = new TcpClient();
                        client.NoDelay = true;

                        // ConnectCallback signals m_eventConnect whether or not the attempt
                        // succeeds; the outcome is read from client.Connected below.
                        IAsyncResult ar = client.BeginConnect(m_serverIp, m_serverPort, new AsyncCallback(ConnectCallback), client);

                        // Index 0 is Uninitialize asking to stop; a completed attempt or the 3000
                        // ms timeout falls through to the Connected check.
                        int index = NwiWaitHandle.WaitAny(new NwiWaitHandle[] { m_eventThreadStop, m_eventConnect }, 3000);

                        if (index == 0)
                        {
                            Log("ConnectThread() : m_eventThreadStop signaled");
                            // Leaves with errCode unchanged. With no socket made, the success
                            // block below is skipped because m_socket is null, and a disconnect is
                            // reported only if an earlier attempt had set an error code.
                            break;
                        }
                        else if (client.Connected == true)
                        {
                            Log(string.Format("ConnectThread() : Connected"));

                            m_socket = new DraririaSocket(client);
                            // Handlers are attached before the read thread starts so the Hello
                            // answer and any error reach OnRecvPacket and OnErrorHandler.
                            m_socket.RecvPacketHandler = new RecvPacketHandler(OnRecvPacket);
                            m_socket.ErrHandler = new ErrorHandler(OnErrorHandler);
                            // An earlier error left this set; clearing it keeps WatchPacketThread
                            // from giving up at once on the new connection.
                            m_eventSocketError.Reset();

                            StartReadPacketThread();
                            // Gives the read thread 100 ms to start reading before the Hello goes
                            // out.
                            Thread.Sleep(100);

                            HelloPacket packet = new HelloPacket();
                            packet.m_ver1 = 1;
                            packet.m_ver2 = 3;
                            packet.m_clientProductVer = m_clientProductVer;

                            // Blocks up to 5000 ms for the HELLO reply, which OnRecvPacket signals
                            // through m_eventSyncPacket. A socket error also signals it, so the
                            // recorded packet code must then be HELLO, whose result code becomes
                            // the attempt's result; any other code gives 130152002.
                            errCode = SendSyncPacket(m_socket, packet, 5000);

                            if (errCode == DraririaErrCode.SUCCESS)
                            {
                                if (m_packetCode == PACKET_CODE.HELLO)
                                    errCode = m_resultCode;
                                else
                                    errCode = 130152002;
                            }

                            packet.Dispose();
                            // A connected attempt ends the loop whatever the handshake result; a
                            // failed handshake is not retried here but reported below.
                            break;
                        }
                        else
                        {
                            Log(string.Format("ConnectThread() : Not connected"));
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(string.Format("ConnectThread() : Exception={0}", ex.Message));
                        // An exception counts as a failed attempt with 130150008; the retry count
                        // then applies as for an attempt that did not connect.
                        errCode = 130150008;
                    }

                    if (--leftRetryCount <= 0)
                    {
                        errCode = 130151002;
                        break;
                    }

                    Thread.Sleep(5000);
                }

                // Only a completed handshake gets here with a socket; what follows depends on
                // whether this connect is a reconnect.
                if (errCode == DraririaErrCode.SUCCESS && m_socket != null)
                {
                    // LOGIN is set only by OnNotifyHandler's reconnect path, and a stored login
                    // exists only after Login, so together they mean the session has to be
                    // restored before queued work resumes.
                    if (m_retryLoginPacket != null && m_socketState == SOCKET_STATE.LOGIN)
                    {
                        Log(string.Format("ConnectThread() : Send Relogin Packet"));

                        // The relogin carries m_recvTransNum, the number of the last numbered
                        // packet accepted, and the flag that makes its reply keep the current
                        // user.
                        m_retryLoginPacket.m_recvTransNum = m_recvTransNum;
                        m_retryLoginPacket.m_isAlreadyLogined = 1;
                        // Makes the LOGIN reply set m_eventSyncPacket for the wait below and skip
                        // the waiting-list release, since this login is not in that list.
                        m_isLoginPacketSync = true;

                        // The state stays LOGIN afterwards. Queued requests are held until the
                        // server's SYNC makes OnNotifyHandler requeue the waiting ones and switch
                        // to READY.
                        errCode = SendSyncPacket(m_socket, m_retryLoginPacket, 5000);
                    }
                    else
                    {
                        // A first connect, or one without a stored login, becomes READY at once,
                        // and the send thread is woken for the requests that caused the connect.
                        m_socketState = SOCKET_STATE.READY;
                        m_eventSendPacket.Set();
                    }
                }

                if (errCode != DraririaErrCode.SUCCESS)
                {
                    // On failure the socket is dropped and DISCONNECT_FROM_SERVER is reported;
                    // with the state at NONE, OnNotifyHandler then clears both lists and the
                    // relogin copy, so queued requests are dropped rather than retried.
                    m_socketState = SOCKET_STATE.NONE;
                    CloseSocket();

                    OnNotifyHandler(NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER, errCode, null);
                }
            }

            Log(string.Format("ConnectThread() : END (EC={0}, SS={1})", errCode, m_socketState));
        }

        /// <summary>
        /// Sole consumer of m_sendingPackets. Each wake-up either starts a connection or, in READY,
        /// writes every queued request in order, moving each into m_retryPackets before the write
        /// so a reply that arrives at once finds its entry.
        /// </summary>
        private void SendPacketThread()
        {
            Log(string.Format("SendPacketThread() : START"));

            bool isStop = false;
            NwiWaitHandle[] handles = new NwiWaitHandle[2];
            handles[0] = m_eventThreadStop;
            handles[1] = m_eventSendPacket;

            while (isStop == false)
            {
                int index = 0;

                Log(string.Format("SendPacketThread() : Before WaitAny"));
                // Without a keep-alive interval the thread sleeps until stop or new work; with
                // one, an idle interval ends the wait with the timeout result handled by case 258.
                if (m_keepAliveInterval == 0)
                {
                    index = NwiWaitHandle.WaitAny(handles);
                }
                else
                {
                    index = NwiWaitHandle.WaitAny(handles, m_keepAliveInterval);
                }
                Log(string.Format("SendPacketThread() : After WaitAny : index={0}", index));

                switch (index)
                {
                    case 0:
                        isStop = true;
                        break;
                    case 1:
                        // During a connect or relogin nothing is sent; the requests stay queued
                        // until ConnectThread or the SYNC path sets READY and signals again.
                        if (m_socketState == SOCKET_STATE.CONNECT || m_socketState == SOCKET_STATE.LOGIN)
                        {
                            Log(string.Format("SendPacketThread() : SS={0}", m_socketState));
                        }
                        else
                        {
                            lock (m_lockSocket)
                            {
                                // With no socket, only state NONE starts a connect, switching to
                                // CONNECT first so later signals do not start a second
                                // ConnectThread.
                                if (m_socket == null)
                                {
                                    if (m_socketState == SOCKET_STATE.NONE)
                                    {
                                        m_socketState = SOCKET_STATE.CONNECT;

                                        Thread thread = new Thread(new ThreadStart(m_server.ConnectThread));
                                        thread.Start();
                                    }

                                    // Leaves the switch; queued requests wait for the signal
                                    // ConnectThread gives after the handshake.
                                    break;
                                }
                            }

                            // The state is checked before each packet, so a state change by
                            // another thread ends the loop after the current write.
                            while (m_socketState == SOCKET_STATE.READY)
                            {
                                RetryPacket rp = null;

                                lock (m_sendingPackets)
                                {
                                    Log(string.Format("SendPacketThread() : After lock(m_sendingPackets)"));

                                    if (m_sendingPackets.Count == 0)
                                    {
                                        Log(string.Format("SendPacketThread() : m_sendingPackets.Count == 0"));
                                        break;
                                    }

                                    rp = m_sendingPackets[0];
                                    // Taking the first element keeps call order. The list lock is
                                    // released before the write so callers can keep queuing
                                    // meanwhile.
                                    m_sendingPackets.Remove(rp);
                                }

                                // A clone is written and then disposed; the original stays in the
                                // entry so the same request can be written again after a relogin.
                                CloneableSmartPacket packet = (CloneableSmartPacket)rp.m_packet.Clone();

                                lock (m_retryPackets)
                                {
                                    Log(string.Format("SendPacketThread() : After lock(m_retryPackets)"));
                                    // Cleared so WatchPacketThread waits for the reply to this
                                    // write, including for entries requeued by a SYNC.
                                    rp.m_event.Reset();
                                    m_retryPackets.Add(rp);
                                }

                                try
                                {
                                    // Wakes the watch thread to time the waiting list against
                                    // m_socketTimeout.
                                    m_eventWatchPacket.Set();
                                    m_socket.SendPacket(packet);
                                }
                                catch (Exception ex)
                                {
                                    Log(string.Format("SendPacketThread() : Exception={0}", ex.Message));
                                    // A failed write leaves the entry in m_retryPackets and ends
                                    // this pass; the rest of the queue waits for the next signal.
                                    break;
                                }
                                finally
                                {
                                    packet.Dispose();
                                }

                                Log(string.Format("SendPacketThread() : SendPacket(). C={0}", rp.m_nec));
                            }
                        }
                        break;
                    // Reached when WaitAny returns 258, the value .NET uses for
                    // WaitHandle.WaitTimeout, meaning m_keepAliveInterval passed with no new work.
                    case 258:
                        // The returned code is ignored; KeepAlive writes only in READY.
                        m_server.KeepAlive();
                        break;
                    // Any other wait result ends this thread and reports 130150011 under
                    // DRARIRIA_SEND_PACKET_THREAD.
                    default:
                        isStop = true;
                        OnNotifyHandler(NOTIFY_EVENT_CODE.DRARIRIA_SEND_PACKET_THREAD, 130150011, null);
                        break;
                }
            }

            Log(string.Format("SendPacketThread() : END"));
        }

        /// <summary>
        /// Enforces the reply timeout. It waits only on the oldest entry of m_retryPackets: entries
        /// already released are dropped, and if the oldest gets no reply within m_socketTimeout its
        /// event code is reported with 130151008, which in READY makes OnNotifyHandler reconnect
        /// and relogin.
        /// </summary>
        private void WatchPacketThread()
        {
            Log(string.Format("WatchPacketThread() : START"));

            bool isStop = false;
            NwiWaitHandle[] handles = new NwiWaitHandle[2];
            handles[0] = m_eventThreadStop;
            handles[1] = m_eventWatchPacket;

            while (isStop == false)
            {
                Log(string.Format("WatchPacketThread() : Before WaitAny(handles)"));

                int index = NwiWaitHandle.WaitAny(handles);

                Log(string.Format("WatchPacketThread() : After WaitAny(handles) : index={0}", index));

                switch (index)
                {
                    case 0:
                        isStop = true;
                        break;
                    case 1:
                        // Repeats until the list is empty, the socket fails, stop is signaled or a
                        // timeout is reported, handling only the front entry on each pass.
                        while (true)
                        {
                            RetryPacket rp = null;

                            NwiWaitHandle[] handles2 = new NwiWaitHandle[3];
                            handles2[0] = m_eventThreadStop;
                            // Slot 1 lets a socket error end the wait at once instead of running
                            // into the timeout.
                            handles2[1] = m_eventSocketError;

                            lock (m_retryPackets)
                            {
                                Log(string.Format("WatchPacketThread() : After lock(m_retryPackets)"));

                                if (m_retryPackets.Count == 0)
                                {
                                    Log(string.Format("WatchPacketThread() : m_retryPackets.Count == 0"));
                                    break;
                                }

                                rp = m_retryPackets[0];

                                // An entry whose event is already set is disposed and removed
                                // without waiting, and the next one is examined.
                                if (rp.m_event.WaitOne(0) == true)
                                {
                                    rp.m_packet.Dispose();
                                    m_retryPackets.Remove(rp);
                                    Log(string.Format("WatchPacketThread() : rp.m_event signaled : {0}", rp.m_nec));
                                    // continue inside the lock leaves the lock and goes back to
                                    // the top of the while loop.
                                    continue;
                                }

                                handles2[2] = rp.m_event;
                            }
                            
                            Log(string.Format("WatchPacketThread() : Before WaitAny(handles2) : {0}", rp.m_nec));

                            // Waits outside the list lock so the read thread can release entries
                            // meanwhile.
                            int index2 = NwiWaitHandle.WaitAny(handles2, m_socketTimeout);

                            Log(string.Format("WatchPacketThread() : After WaitAny(handles2) : index2={0}, {1}", index2, rp.m_nec));

                            // 0 ends the thread, 1 (socket error) and a timeout end this pass, and
                            // 2 means the entry was released, so the loop looks at the new front
                            // of the list.
                            if (index2 == 0)
                            {
                                isStop = true;
                                break;
                            }
                            else if (index2 == 1)
                            {
                                // After a socket error the entries stay in the list until a SYNC
                                // requeues them or a disconnect clears them.
                                break;
                            }
                            else if (index2 == 2)
                            {
                            }
                            else
                            {
                                // Timeout: reported once, for the oldest entry only. In READY,
                                // OnNotifyHandler answers 130151008 with a reconnect and relogin
                                // instead of passing it on; in CONNECT or LOGIN it is dropped.
                                OnNotifyHandler(rp.m_nec, 130151008, null);
                                break;
                            }
                        }
                        break;
                    default:
                        isStop = true;
                        // Any other wait result ends this thread and reports 130150010 under
                        // DRARIRIA_WATCH_PACKET_THREAD.
                        OnNotifyHandler(NOTIFY_EVENT_CODE.DRARIRIA_WATCH_PACKET_THREAD, 130150010, null);
                        break;
                }
            }

            Log(string.Format("WatchSocketEvent() : END"));
        }

        /// <summary>
        /// Calls TriggerReading once, then OnReadCompleted with socket.ReadByte until a nonzero
        /// error comes back. OnRecvPacket, registered as the socket's RecvPacketHandler by
        /// ConnectThread, runs on this thread.
        /// </summary>
        private void ReadPacketThread()
        {
            Log("ReadPacketThread() : START");

            try
            {
                // ConnectThread holds m_lockSocket while it waits for the Hello reply this thread
                // reads, so the socket is taken once without the lock.
                DraririaSocket socket = m_socket;
                ERR_CODE errCode = socket.TriggerReading();
                if (errCode == 0)
                {
                    while (true)
                    {
                        errCode = socket.OnReadCompleted(socket.ReadByte);
                        if (errCode != 0)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log(string.Format("ReadPacketThread() : Exception={0}", ex.Message));
                // An exception is reported like a receive failure, which ends in a
                // DISCONNECT_FROM_SERVER notification filtered by OnNotifyHandler.
                OnErrorHandler(ERR_CODE.ERR_NETWORK_CANT_RECEIVE);
            }

            Log("ReadPacketThread() : END");
        }

        /// <summary>
        /// Signals first so ConnectThread wakes even when EndConnect throws; the exception is
        /// swallowed because ConnectThread judges the attempt by client.Connected.
        /// </summary>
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

        /// <summary>
        /// Takes m_lockSocket itself; callers that already hold it re-enter it, since a C# lock can
        /// be re-entered by the thread that holds it.
        /// </summary>
        private void CloseSocket()
        {
            lock (m_lockSocket)
            {
                if (m_socket != null)
                {
                    // Detached before Close so an error raised while closing is not routed into
                    // OnErrorHandler and reported as a new disconnect.
                    m_socket.ErrHandler = null;
                    m_socket.Close();
                    m_socket = null;
                }
            }
        }

        /// <summary>
        /// Drops every queued and waiting request, the relogin copy and the socket, and sets NONE.
        /// Waiting entries get their events set first, which wakes WatchPacketThread if it waits on
        /// one. Used by Uninitialize and by OnNotifyHandler on a disconnect.
        /// </summary>
        private void CleanupResource()
        {
            // The list locks are taken one at a time and released before m_lockSocket; when
            // OnNotifyHandler calls this it already holds m_lockSocket, which matches the
            // documented order.
            lock (m_retryPackets)
            {
                foreach (RetryPacket rp in m_retryPackets)
                {
                    rp.m_event.Set();
                    rp.m_packet.Dispose();
                }

                m_retryPackets.Clear();
            }

            lock (m_sendingPackets)
            {
                foreach (RetryPacket rp in m_sendingPackets)
                    rp.m_packet.Dispose();

                m_sendingPackets.Clear();
            }

            lock (m_lockSocket)
            {
                m_socketState = SOCKET_STATE.NONE;

                if (m_retryLoginPacket != null)
                {
                    m_retryLoginPacket.Dispose();
                    m_retryLoginPacket = null;
                }

                // CloseSocket tests for null again under the same lock.
                if (m_socket != null)
                {
                    CloseSocket();
                }
            }
        }

        /// <summary>
        /// Appends at the tail and wakes the send thread. The queue takes ownership of the packet,
        /// which is later disposed by the watch thread, by the release step in OnRecvPacket, by
        /// Logout or by CleanupResource, so callers do not dispose or reuse it.
        /// </summary>
        private void PushPacketInQueue(NOTIFY_EVENT_CODE code, CloneableSmartPacket packet)
        {
            lock (m_sendingPackets)
            {
                RetryPacket rp = new RetryPacket();
                rp.m_nec = code;
                rp.m_packet = packet;
                m_sendingPackets.Add(rp);
            }

            m_eventSendPacket.Set();
            Log(string.Format("m_eventSendPacket.Set() : EC={0}", code));
        }
        
        /// <summary>
        /// Writes one packet directly and blocks the calling thread until m_eventSyncPacket is set
        /// or timeout milliseconds pass; only the timeout gives 130151008. The caller keeps
        /// ownership of the packet. Used by ConnectThread while it holds m_lockSocket.
        /// </summary>
        private uint SendSyncPacket(DraririaSocket socket, SmartPacket packet, int timeout)
        {
            uint errCode = DraririaErrCode.SUCCESS;

            // Reset before the write so a signal from an earlier exchange does not end this wait
            // early.
            m_eventSyncPacket.Reset();

            socket.SendPacket(packet);

            if (m_eventSyncPacket.WaitOne(timeout) == false)
            {
                errCode = 130151008;
            }

            return errCode;
        }

        /// <summary>
        /// Called by the socket on a failure and by ReadPacketThread on an exception.
        /// </summary>
        private void OnErrorHandler(ERR_CODE errCode)
        {
            string errMsg = null;

            // Unblocks a SendSyncPacket wait and WatchPacketThread's reply wait before the
            // disconnect is reported.
            m_eventSyncPacket.Set();
            m_eventSocketError.Set();

            lock (m_lockSocket)
            {
                if (m_socket != null)
                    errMsg = m_socket.ErrorMessage;
            }

            // The socket's error code is cast to uint and reported with the socket's message as
            // data; OnNotifyHandler then decides by state whether this becomes a reconnect, is
            // dropped or clears everything.
            OnNotifyHandler(NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER, (uint)errCode, errMsg);
        }

        #endregion

        #region for drariria method

        /// <summary>
        /// Sends the text to the game handler as DRARIRIA_LOG with success; nothing is logged while
        /// no handler is set.
        /// </summary>
        public void Log(string msg)
        {
            if (m_notifyHandler != null)
                m_notifyHandler(NOTIFY_EVENT_CODE.DRARIRIA_LOG, DraririaErrCode.SUCCESS, msg);
        }

        /// <summary>
        /// Single exit for results and events. It logs the event, then under m_lockSocket lets the
        /// socket state decide: some codes are dropped, some become a reconnect, a SYNC during
        /// relogin resumes sending, and DISCONNECT_FROM_SERVER clears all state. What remains goes
        /// to the game handler outside that lock, with handler exceptions caught and logged. The
        /// game thread, the read thread and the watch and connect threads all call it.
        /// </summary>
        private void OnNotifyHandler(NOTIFY_EVENT_CODE code, uint errCode, object data)
        {
            if (m_notifyHandler != null)
            {
                if (code != NOTIFY_EVENT_CODE.DRARIRIA_LOG)
                {
                    if (code == NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER)
                        Log(string.Format("NC={0}, EC={1}, SS={2}, EM={3}", code, errCode, m_socketState, data));
                    else
                        Log(string.Format("NC={0}, EC={1}, SS={2}", code, errCode, m_socketState));
                }
            }

            lock (m_lockSocket)
            {
                switch (m_socketState)
                {
                    case SOCKET_STATE.READY:
                        // In READY, a reply timeout (130151008, as raised by WatchPacketThread) or
                        // either of the other two codes closes the socket and starts ConnectThread
                        // in LOGIN state. The game is not told, and queued and waiting requests
                        // are kept for the relogin.
                        if (errCode == 130151007
                            || errCode == 130151006
                            || errCode == 130151008)
                        {
                            CloseSocket();
                            m_socketState = SOCKET_STATE.LOGIN;
                            // The new ConnectThread waits for m_lockSocket, held here, and begins
                            // once this method returns.
                            Thread thread = new Thread(new ThreadStart(m_server.ConnectThread));
                            thread.Start();
                            return;
                        }
                        else if (errCode == 130120307)
                        {
                            // This code is dropped in READY, CONNECT and LOGIN alike; only in NONE
                            // does it reach the game.
                            return;
                        }
                        break;
                    case SOCKET_STATE.CONNECT:
                        // While connecting, the reply timeout and 130120307 are dropped;
                        // ConnectThread reports its own outcome.
                        if (errCode == 130120307
                           || errCode == 130151008)
                        {
                            return;
                        }
                        break;
                    case SOCKET_STATE.LOGIN:
                        if (errCode == 130120307
                           || errCode == 130151008)
                        {
                            return;
                        }
                        else if (errCode == DraririaErrCode.SUCCESS)
                        {
                            // The relogin's successful reply is not shown to the game; the session
                            // carries on as before.
                            if (code == NOTIFY_EVENT_CODE.DRARIRIA_LOGIN)
                            {
                                return;
                            }
                            else if (code == NOTIFY_EVENT_CODE.DRARIRIA_SYNC)
                            {
                                // Waiting entries move, in their original order, to the front of
                                // the send queue ahead of newer requests, so they are written
                                // again in send order. Example: waiting [A, B] and queued [C]
                                // become queued [A, B, C].
                                List<RetryPacket> moveinPackets = new List<RetryPacket>();

                                lock (m_retryPackets)
                                {
                                    foreach (RetryPacket rp in m_retryPackets)
                                        moveinPackets.Add(rp);
                                    m_retryPackets.Clear();
                                }

                                lock (m_sendingPackets)
                                {
                                    m_sendingPackets.InsertRange(0, moveinPackets);
                                }

                                // Sending resumes only here, after the server's SYNC.
                                m_socketState = SOCKET_STATE.READY;
                                m_eventSendPacket.Set();

                                return;
                            }
                        }
                        else if (code == NOTIFY_EVENT_CODE.DRARIRIA_LOGIN)
                        {
                            // Any other failed DRARIRIA_LOGIN while relogging in becomes
                            // DISCONNECT_FROM_SERVER. The cleanup below therefore runs, and the
                            // game sees a disconnect instead of a login error.
                            code = NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER;
                        }
                        break;
                    case SOCKET_STATE.NONE:
                        break;
                }

                // Reached by a real disconnect or by a failed relogin converted above. m_isLogin
                // is cleared here under m_lockSocket, not under m_lockDrariria.
                if (code == NOTIFY_EVENT_CODE.DISCONNECT_FROM_SERVER)
                {
                    // Clears both lists, the relogin copy and the socket and sets NONE, so the
                    // next request starts a fresh connection that has no login to replay.
                    CleanupResource();

                    m_isLogin = false;
                }
            }

            if (m_notifyHandler != null)
            {
                try
                {
                    // Failures are logged once more just before the handler runs.
                    if (errCode != DraririaErrCode.SUCCESS)
                    {
                        Log(string.Format("Call C={0}, EC={1}, SS={2}", code, errCode, m_socketState));
                    }

                    // The handler runs with m_lockSocket released; when called inline from
                    // OnRecvPacket, m_lockDrariria is still held around it.
                    m_notifyHandler(code, errCode, data);
                }
                catch (Exception ex)
                {
                    // A throwing handler cannot break the calling thread's loop; its exception is
                    // only logged.
                    Log(string.Format("Error occurred in the notify-handler : {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Runs on the read thread. State changes are made under m_lockDrariria. A case that leaves
        /// notifyCode as DRARIRIA_LOG produces no notification and releases nothing. The early
        /// returns (HELLO, SYNC, partial chunks, exited-room while already waiting) skip the
        /// release and notify step below.
        /// </summary>
        private ERR_CODE OnRecvPacket(SmartPacket packet)
        {
            // Only the default case changes this; it is the value handed back to the socket's read
            // loop.
            ERR_CODE errCode = ERR_CODE.ERR_SUCCESS;

            PACKET_CODE packetCode = (PACKET_CODE)packet.Code;
            // Left as DRARIRIA_LOG by cases that ignore the packet or notify inline, which skips
            // both the release and the notify step at the end.
            NOTIFY_EVENT_CODE notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_LOG;
            // isSyncEventLogin suppresses the final notification for cases that already notified
            // inline; isSyncEvent marks pushed events and sync replies that must not release
            // waiting entries.
            bool isSyncEventLogin = false;
            bool isSyncEvent = false;
            object extraData = null;

            Log(string.Format("OnRecvPacket : PacketCode={0}", packetCode));

            lock (m_lockDrariria)
            {
                switch (packetCode)
                {
                    #region HELLO, SYNC

                    // Answers ConnectThread's handshake: recording the code and result and then
                    // setting the event lets its SendSyncPacket wait return with them.
                    case PACKET_CODE.HELLO:
                        {
                            HelloPacket recvPacket = (HelloPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            m_eventSyncPacket.Set();
                            
                            // This result also reaches the game as LOWER_CLIENT_VERSION, besides
                            // failing the handshake, which ConnectThread then reports as a
                            // disconnect.
                            if (m_resultCode == 130121001)
                                OnNotifyHandler(NOTIFY_EVENT_CODE.LOWER_CLIENT_VERSION, m_resultCode, null);
                        }
                        // Returns before the release step because the Hello never enters the
                        // waiting list.
                        return errCode;
                    #endregion

                    #region ITEM_SHOP

                    case PACKET_CODE.GET_ITEM_LIST_REPLY:
                        {
                            GetItemListReplyPacket recvPacket = (GetItemListReplyPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_ITEM_LIST;

                            // Appends this chunk after the bytes collected so far. Example: an
                            // empty buffer plus a 300-byte chunk holds 300 bytes; a 200-byte last
                            // chunk then makes 500, which are deserialized together.
                            byte[] temp = new byte[m_buffer.Length + recvPacket.m_buffer.Length];
                            System.Array.Copy(m_buffer, temp, m_buffer.Length);
                            System.Array.Copy(recvPacket.m_buffer, 0, temp, m_buffer.Length, recvPacket.m_buffer.Length);
                            m_buffer = temp;

                            // A failed reply still has its chunk appended, but skips the wait for
                            // more and the deserialization, and is notified with its error.
                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                if (recvPacket.m_isLastPacket == 0)
                                {
                                    // Middle chunk: no notification, and the request's waiting
                                    // entry stays, so the whole chunked reply must arrive within
                                    // the watch thread's m_socketTimeout wait.
                                    return errCode;
                                }

                                SimpleStream stream = new SimpleStream();
                                stream.SetBuffer(m_buffer, false);

                                // The item table is rebuilt from the assembled bytes; the
                                // notification follows in the release and notify step.
                                m_itemShop.DeSerialize(stream);
                            }
                        }
                        break;
                    // extraData is set only on success, so a failed hash reply reaches the game
                    // with null data.
                    case PACKET_CODE.GET_ITEM_LIST_HASH:
                        {
                            GetItemListHashPacket recvPacket = (GetItemListHashPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_ITEM_LIST_HASH;
                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                extraData = recvPacket.m_hash;
                                m_server.Shop.SetHashFromServer(recvPacket.m_hash);
                            }
                        }
                        break;
                    #endregion

                    #region CHANNEL
                    // Same chunk handling as the item list, rebuilding the channel table.
                    case PACKET_CODE.GET_CHANNEL_INFO:
                        {
                            var recvPacket = (GetChannelInfoPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_CHANNEL_INFO;

                            byte[] temp = new byte[m_buffer.Length + recvPacket.m_buffer.Length];
                            System.Array.Copy(m_buffer, temp, m_buffer.Length);
                            System.Array.Copy(recvPacket.m_buffer, 0, temp, m_buffer.Length, recvPacket.m_buffer.Length);
                            m_buffer = temp;

                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                if (recvPacket.m_isLastPacket == 0)
                                {
                                    return errCode;
                                }

                                SimpleStream stream = new SimpleStream();
                                stream.SetBuffer(m_buffer, false);

                                m_channel.DeSerialize(stream);
                            }
                        }
                        break;
                    // Same as the item-list hash, stored in the channel table.
                    case PACKET_CODE.GET_CHANNEL_INFO_HASH:
                        {
                            var recvPacket = (GetChannelInfoHashPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_CHANNEL_INFO_HASH;
                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                extraData = recvPacket.m_hash;
                                m_server.Channel.SetHashFromServer(recvPacket.m_hash);
                            }
                        }
                        break;
                    #endregion

                    #region EXP LEVEL TABLE
                    // Same chunk handling as the item list, rebuilding the exp-level table.
                    case PACKET_CODE.GET_EXP_LV_INFO:
                        {
                            var recvPacket = (GetExpLvInfoPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_EXP_LV_INFO;

                            byte[] temp = new byte[m_buffer.Length + recvPacket.m_buffer.Length];
                            System.Array.Copy(m_buffer, temp, m_buffer.Length);
                            System.Array.Copy(recvPacket.m_buffer, 0, temp, m_buffer.Length, recvPacket.m_buffer.Length);
                            m_buffer = temp;

                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                if (recvPacket.m_isLastPacket == 0)
                                {
                                    return errCode;
                                }

                                SimpleStream stream = new SimpleStream();
                                stream.SetBuffer(m_buffer, false);

                                m_expLevel.DeSerialize(stream);
                            }
                        }
                        break;
                    // Same as the item-list hash, stored in the exp-level table.
                    case PACKET_CODE.GET_EXP_LV_INFO_HASH:
                        {
                            var recvPacket = (GetExpLvInfoHashPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_EXP_LV_INFO_HASH;
                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                extraData = recvPacket.m_hash;
                                m_server.ExpLevel.SetHashFromServer(recvPacket.m_hash);
                            }
                        }
                        break;
                    #endregion

                    #region REGISTER, LOGIN

                    // Not numbered: this reply and the next two are handled without the
                    // m_recvTransNum check.
                    case PACKET_CODE.CHECK_USER_ID:
                        {
                            CheckUserIDPacket recvPacket = (CheckUserIDPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CHECK_USER_ID;
                            extraData = (recvPacket.m_isExist > 0) ? true : false;
                        }
                        break;
                    case PACKET_CODE.CHECK_NICKNAME:
                        {
                            CheckNicknamePacket recvPacket = (CheckNicknamePacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CHECK_NICKNAME;
                            extraData = (recvPacket.m_isExist > 0) ? true : false;
                        }
                        break;
                    case PACKET_CODE.REGISTER_USER:
                        {
                            RegisterUserPacket recvPacket = (RegisterUserPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_REGISTER_USER;
                        }
                        break;
                    // Handles both an ordinary login and ConnectThread's relogin; the
                    // m_isAlreadyLogined flag echoed in the reply tells them apart.
                    case PACKET_CODE.LOGIN:
                        {
                            LoginPacket recvPacket = (LoginPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_LOGIN;

                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                // Fresh login (flag 0): the reply's user becomes m_me and the
                                // ranking proxy is started with the address from the reply.
                                if (recvPacket.m_isAlreadyLogined == 0)
                                {
                                    m_me = recvPacket.m_user;
                                    m_me.SetLastPlayedSlotID();
                                    m_me.SetStateCode(USER_STATE_CODE.LOGIN);
                                    m_me.SetServer(this);

                                    if (recvPacket.m_notices != null && recvPacket.m_notices.Count > 0)
                                        m_notices = recvPacket.m_notices;

                                    // An existing proxy is shut down before being initialized
                                    // again; otherwise the shared LhotseProxyServer instance is
                                    // taken.
                                    if (m_rankingServer != null)
                                        m_rankingServer.Uninitialize();
                                    else
                                        m_rankingServer = LhotseProxyServer.Instance;

                                    m_rankingServer.Initialize(
                                        recvPacket.m_rankingServerIp,
                                        recvPacket.m_rankingServerPort,
                                        m_socketTimeout,
                                        m_keepAliveInterval);

                                    // The proxy gets the handler current at this moment; setting
                                    // NotifyHandler later does not update it.
                                    m_rankingServer.NotifyHandler = m_notifyHandler;
                                }
                                else if (m_me == null)
                                {
                                    // A relogin reply with no user in memory becomes a failure
                                    // with 130153005, which during a relogin OnNotifyHandler turns
                                    // into a disconnect.
                                    m_resultCode = 130153005;
                                }
                            }

                            // Only during ConnectThread's relogin: wakes its SendSyncPacket and
                            // keeps this reply from releasing waiting entries.
                            if (m_isLoginPacketSync == true)
                            {
                                m_eventSyncPacket.Set();
                                isSyncEvent = true;
                            }

                            if (m_resultCode == DraririaErrCode.SUCCESS)
                            {
                                m_isLogin = true;

                                if (recvPacket.m_isAlreadyLogined == 0)
                                {
                                    // Counters restart only on a fresh login; after a relogin they
                                    // continue so numbering matches the ongoing session.
                                    m_sendTransNum = 0;
                                    m_recvTransNum = 0;
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.SYNC:
                        // Called while m_lockDrariria is held. In LOGIN state this requeues the
                        // waiting requests and goes to READY. In other states the event is passed
                        // to the game.
                        OnNotifyHandler(NOTIFY_EVENT_CODE.DRARIRIA_SYNC, DraririaErrCode.SUCCESS, null);
                        return errCode;
                        
                    // From here on, numbered packets are handled only when their number is above
                    // m_recvTransNum; repeats and stale ones are dropped with no notification and
                    // no release. Example: with m_recvTransNum at 7, a packet numbered 7 is
                    // ignored and one numbered 8 is handled and raises it to 8.
                    case PACKET_CODE.READ_NOTICE:
                        {
                            ReadNoticePacket recvPacket = (ReadNoticePacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_READ_NOTICE;
                            }
                        }
                        break;
                    #endregion

                    #region FRIENDLIST, DNA

                    // Chunked like the item list but also numbered, so every chunk must carry a
                    // new number, since each accepted chunk raises m_recvTransNum.
                    case PACKET_CODE.GET_FRIEND_LIST_REPLY:
                        {
                            GetFriendListReplyPacket recvPacket = (GetFriendListReplyPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_FRIEND_LIST;

                                byte[] temp = new byte[m_buffer.Length + recvPacket.m_buffer.Length];
                                System.Array.Copy(m_buffer, temp, m_buffer.Length);
                                System.Array.Copy(recvPacket.m_buffer, 0, temp, m_buffer.Length, recvPacket.m_buffer.Length);
                                m_buffer = temp;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    if (recvPacket.m_isLastPacket == 0)
                                    {
                                        return errCode;
                                    }

                                    SimpleStream stream = new SimpleStream();
                                    stream.SetBuffer(m_buffer, false);

                                    // Both lists are read from the same stream, friend group
                                    // first.
                                    m_me.FriendGroup.DeSerialize(stream);
                                    m_me.RequestedFriends.DeSerialize(stream);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.ADD_FRIENDS:
                        {
                            AddFriendsPacket recvPacket = (AddFriendsPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_ADD_FRIEND;
                            }
                        }
                        break;
                    case PACKET_CODE.ADD_RIVAL:
                        {
                            AddRivalPacket recvPacket = (AddRivalPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    // The new rival is stored in the friend group, keyed by its
                                    // UserSN (replacing its entry when it was listed already).
                                    m_me.FriendGroup.Friends[recvPacket.m_rival.FriendUserInfo.UserSN] = recvPacket.m_rival;
                                }

                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_ADD_RIVAL;
                            }
                        }
                        break;
                    case PACKET_CODE.DELETE_RIVAL:
                        {
                            DeleteRivalPacket recvPacket = (DeleteRivalPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.FriendGroup.Friends.Remove(recvPacket.m_rivalSN);
                                }

                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_DELETE_RIVAL;
                            }
                        }
                        break;
                    case PACKET_CODE.ENLINK_USER:
                        {
                            EnlinkUserPacket recvPacket = (EnlinkUserPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_ENLINK_USER;
                                // true for a link and false for an unlink. Both arrive under
                                // DRARIRIA_ENLINK_USER.
                                extraData = (recvPacket.m_isEnlinking > 0) ? true : false;
                            }
                        }
                        break;
                    case PACKET_CODE.ADD_CHARACTER_SLOT:
                        {
                            AddCharacterSlotPacket recvPacket = (AddCharacterSlotPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_ADD_CHARACTER_SLOT;

                                // A successful reply without a slot is notified with null data.
                                if (m_resultCode == DraririaErrCode.SUCCESS && recvPacket.m_characterSlot != null)
                                {
                                    // The new slot is keyed by its own SlotID, which is also
                                    // passed as data.
                                    m_me.CharacterSlots.Add(recvPacket.m_characterSlot.SlotID, recvPacket.m_characterSlot);
                                    extraData = recvPacket.m_characterSlot.SlotID;
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.CREATE_CHARACTER:
                        {
                            CreateCharacterPacket recvPacket = (CreateCharacterPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CREATE_CHARACTER;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    // The new character is linked to this instance before it is
                                    // stored in the slot.
                                    recvPacket.m_character.SetServer(this);

                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.CharacterSlots[recvPacket.m_slotID].SetCharacterInfo(recvPacket.m_character);
                                    m_me.SetLastPlayedSlotID();
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.DELETE_CHARACTER:
                        {
                            DeleteCharacterPacket recvPacket = (DeleteCharacterPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_DELETE_CHARACTER;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    // The slot remains and its character is cleared; the last
                                    // played slot is then recomputed.
                                    m_me.CharacterSlots[recvPacket.m_slotID].SetCharacterInfo(null);
                                    m_me.SetLastPlayedSlotID();
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.BUY_USER_GOODS:
                        {
                            var recvPacket = (BuyUserGoodsPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_BUY_USER_GOODS;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.UpdateStadiums(recvPacket.m_itemCodes);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.OBTAIN_USER_POINT:
                        {
                            var recvPacket = (ObtainUserPointPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_OBTAIN_USER_POINT;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.BUY_GOODS:
                        {
                            BuyGoodsPacket recvPacket = (BuyGoodsPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_BUY_GOODS;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    // Debug output goes to Unity's Debug.Log rather than through
                                    // Log.
                                    UnityEngine.Debug.Log("packetReply.m_power = " + recvPacket.m_power + ",  packetReply.m_contact ="+ recvPacket.m_contact+", packetReply.m_skillPoint="+ recvPacket.m_skillPoint);

                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateData(recvPacket.m_health, recvPacket.m_power, recvPacket.m_contact, recvPacket.m_skillPoint, recvPacket.m_leftOrRight);
                                    if (recvPacket.m_inventories != null)
                                        m_me.UpdateInventory(recvPacket.m_slotID, recvPacket.m_inventories);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.USE_ITEM:
                        {
                            UseItemPacket recvPacket = (UseItemPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_USE_ITEM;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.RemoveNoTimeItem(recvPacket.m_itemCode, recvPacket.m_quantity);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.EQUIP_ITEM:
                        {
                            EquipItemPacket recvPacket = (EquipItemPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_EQUIP_ITEM;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.ItemSlots[(ITEM_SLOT_ID)(recvPacket.m_itemSlotID)].SetData(recvPacket.m_itemCode);
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateItemEffectData(recvPacket.m_itemEffectHealth, recvPacket.m_itemEffectPower, recvPacket.m_itemEffectContact, recvPacket.m_itemEffectPowerUp, recvPacket.m_itemEffectContactUp, recvPacket.m_itemEffectPredict);
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateStadiumEffectData(recvPacket.m_stadiumEffectHealth, recvPacket.m_stadiumEffectPower, recvPacket.m_stadiumEffectContact, recvPacket.m_stadiumEffectPowerUp, recvPacket.m_stadiumEffectContactUp, recvPacket.m_stadiumEffectPredict);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.BUY_SLOT_ITEM:
                        {
                            BuySlotItemPacket recvPacket = (BuySlotItemPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_BUY_SLOT_ITEM;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    if (recvPacket.m_inventories != null)
                                    {
                                        m_me.UpdateInventory(recvPacket.m_slotID, recvPacket.m_inventories);
                                        // Only the first inventory entry, in the dictionary's
                                        // enumeration order, is put into the item slot; the break
                                        // stops after it.
                                        foreach (KeyValuePair<UInt16, Inventory> itemSet in recvPacket.m_inventories)
                                        {
                                            m_me.CharacterSlots[recvPacket.m_slotID].Character.ItemSlots[(ITEM_SLOT_ID)recvPacket.m_itemSlotID].SetData(itemSet.Key);
                                            break;
                                        }
                                        // The item used up by the purchase is then removed from
                                        // the character.
                                        m_me.CharacterSlots[recvPacket.m_slotID].Character.RemoveInventory(recvPacket.m_usedItemCode);
                                    }
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.CHANGE_SKILL_VALUE:
                        {
                            ChangeSkillValuePacket recvPacket = (ChangeSkillValuePacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CHANGE_SKILL_VALUE;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.AdjustSkillValueWithPoint(
                                        recvPacket.m_healthDelta, recvPacket.m_powerDelta, recvPacket.m_contactDelta, recvPacket.m_skillPoint);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.OBTAIN_CHARACTER_POINT:
                        {
                            ObtainCharacterPointPacket recvPacket = (ObtainCharacterPointPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_OBTAIN_CHARACTER_POINT;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.AdjustPointValue(
                                        recvPacket.m_expDelta, recvPacket.m_level, recvPacket.m_expMax, recvPacket.m_skillPoint);
                                    if (recvPacket.m_inventories != null)
                                        m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateInventory(recvPacket.m_inventories);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.SET_USER_RECORD:
                        {
                            SetUserRecordPacket recvPacket = (SetUserRecordPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SET_USER_RECORD;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.AdjustPointValue(
                                        recvPacket.m_expDelta, recvPacket.m_level, recvPacket.m_expMax, recvPacket.m_skillPoint);

                                    if (recvPacket.m_inventories != null)
                                        m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateInventory(recvPacket.m_inventories);

                                    m_me.SetGameMoney(recvPacket.m_gameMoney);

                                    if (recvPacket.m_itemQuantity != null)
                                    {
                                        foreach (KeyValuePair<UInt16, UInt32> itemSet in recvPacket.m_itemQuantity)
                                        {
                                            // Each item code in the reply's map is reduced by its
                                            // quantity.
                                            m_me.CharacterSlots[recvPacket.m_slotID].Character.RemoveNoTimeItem(itemSet.Key, itemSet.Value);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.SET_USER_STORY_RECORD:
                        {
                            SetUserStoryRecordPacket recvPacket = (SetUserStoryRecordPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SET_USER_STORY_RECORD;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    // The finished story stores its result; the next story is
                                    // stored with 0.
                                    m_me.StoryRecord.SetRecord(recvPacket.m_progressStory, recvPacket.m_result);
                                    m_me.StoryRecord.SetRecord(recvPacket.m_nextStory, 0);

                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.UpdateStadiums(recvPacket.m_itemCodes);

                                    foreach (var character in recvPacket.m_sps)
                                    {
                                        m_me.CharacterSlots[character.m_slotID].Character.SetSkillPoint(character.m_sp);
                                    }

                                    // 0 means no slot was added; otherwise an empty slot with that
                                    // ID is added.
                                    if (recvPacket.m_addedSlotID > 0)
                                    {
                                        CharacterSlot newChar = new CharacterSlot();
                                        {
                                            newChar.SetSlotID(recvPacket.m_addedSlotID);
                                        }
                                        m_me.CharacterSlots.Add(recvPacket.m_addedSlotID, newChar);
                                    }
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.GET_USER_RECORD:
                        {
                            GetUserRecordPacket recvPacket = (GetUserRecordPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_USER_RECORD;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.Record.SetRecordFromServer(recvPacket.m_userRecord);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.GET_USER_STORY_RECORD:
                        {
                            GetUserStoryRecordPacket recvPacket = (GetUserStoryRecordPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_USER_STORY_RECORD;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetUserStoryRecord(recvPacket.m_userStoryRecord);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.GET_AVAILABLE_CHANNEL:
                        {
                            GetAvailableChannelPacket recvPacket = (GetAvailableChannelPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_AVAILABLE_CHANNEL;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    extraData = recvPacket.m_channelTypes;
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.GET_PURCHASE_ORDER_LIST:
                        {
                            GetPurchaseOrderListPacket recvPacket = (GetPurchaseOrderListPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_PURCHASE_ORDER_LIST;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    extraData = recvPacket.m_purchaseOrders;
                                }
                            }
                        }
                        break;
                    // User state changes made in this switch: ENTER_CHANNEL to MATCHUP_WAIT,
                    // EXIT_CHANNEL to LOGIN, a request, acceptance or join to MATCHUP_ROOM, game
                    // start to MATCHUP_PLAY, both ready to MATCHUP_READY, game close back to
                    // MATCHUP_ROOM, and leaving, being left or being rejected to MATCHUP_WAIT.
                    case PACKET_CODE.ENTER_CHANNEL:
                        {
                            EnterChannelPacket recvPacket = (EnterChannelPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetStateCode(USER_STATE_CODE.MATCHUP_WAIT);
                                }

                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_ENTER_CHANNEL;
                            }
                        }
                        break;
                    case PACKET_CODE.EXIT_CHANNEL:
                        {
                            ExitChannelPacket recvPacket = (ExitChannelPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetStateCode(USER_STATE_CODE.LOGIN);
                                }
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_EXIT_CHANNEL;
                            }
                        }
                        break;
                    case PACKET_CODE.GET_MATCHUP_USER_LIST:
                        {
                            GetMatchUpUserListPacket recvPacket = (GetMatchUpUserListPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_MATCHUP_USER_LIST;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    extraData = recvPacket.m_users;
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.REQUEST_MATCHUP:
                        {
                            RequestMatchUpPacket recvPacket = (RequestMatchUpPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_REQUEST_MATCHUP;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetSelectingStadium(recvPacket.m_isUserSelectStadium);
                                    m_me.SetStateCode(USER_STATE_CODE.MATCHUP_ROOM);
                                }
                            }
                        }
                        break;
                    // Pushed by the server, not a reply: m_packetCode is left alone, the result is
                    // always success, and isSyncEvent keeps the waiting list intact. The other
                    // NOTIFY_ cases follow the same pattern.
                    case PACKET_CODE.NOTIFY_USER_REQUESTED_MATCHUP:
                        {
                            NotifyUserRequestedMatchUpPacket recvPacket = (NotifyUserRequestedMatchUpPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                // The opponent's last played slot and both ranks are filled in
                                // right after it is stored.
                                m_me.SetOpponent(recvPacket.m_opponent);
                                m_me.Opponent.SetLastPlayedSlotID();
                                m_me.Opponent.SetMatchUpRank(recvPacket.m_opponentMatchUpRank);
                                m_me.Opponent.SetRivalRank(recvPacket.m_opponentRivalRank);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_REQUESTED_MATCHUP;
                                isSyncEvent = true;
                                m_me.SetStateCode(USER_STATE_CODE.MATCHUP_ROOM);
                            }
                        }
                        break;
                    case PACKET_CODE.RESPONSE_MATCHUP:
                        {
                            ResponseMatchUpPacket recvPacket = (ResponseMatchUpPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_RESPONSE_MATCHUP;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    if (recvPacket.m_isOK > 0)
                                        m_me.SetSelectingStadium(recvPacket.m_isUserSelectStadium);
                                }

                                // Notifies inline, under m_lockDrariria. The response goes first,
                                // then USER_JOINED_ROOM if the response accepted. The release step
                                // below still trims the waiting list up to DRARIRIA_RESPONSE_MATCHUP
                                // but does not notify a second time.
                                OnNotifyHandler(notifyCode, m_resultCode, null);

                                if (m_resultCode == DraririaErrCode.SUCCESS && recvPacket.m_isOK > 0)
                                {
                                    m_me.SetStateCode(USER_STATE_CODE.MATCHUP_ROOM);
                                    OnNotifyHandler(NOTIFY_EVENT_CODE.USER_JOINED_ROOM, DraririaErrCode.SUCCESS, null);
                                }

                                isSyncEventLogin = true;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_RESPONSED_MATCHUP:
                        {
                            NotifyUserResponsedMatchUpPacket recvPacket = (NotifyUserResponsedMatchUpPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;

                                // notifyCode stays DRARIRIA_LOG in this case, so everything is
                                // delivered inline and the final step does nothing. Results other
                                // than OK and REJECT change no state.
                                REQUEST_MATCHUP_CODE code = (REQUEST_MATCHUP_CODE)recvPacket.m_result;
                                if (code == REQUEST_MATCHUP_CODE.OK)
                                {
                                    m_me.SetOpponent(recvPacket.m_opponent);
                                    m_me.Opponent.SetLastPlayedSlotID();
                                    m_me.Opponent.SetMatchUpRank(recvPacket.m_opponentMatchUpRank);
                                    m_me.Opponent.SetRivalRank(recvPacket.m_opponentRivalRank);
                                }
                                OnNotifyHandler(NOTIFY_EVENT_CODE.USER_RESPONSED_MATCHUP, DraririaErrCode.SUCCESS, code);

                                if (code == REQUEST_MATCHUP_CODE.OK)
                                {
                                    m_me.SetStateCode(USER_STATE_CODE.MATCHUP_ROOM);
                                    OnNotifyHandler(NOTIFY_EVENT_CODE.USER_JOINED_ROOM, DraririaErrCode.SUCCESS, null);
                                }
                                else if (code == REQUEST_MATCHUP_CODE.REJECT)
                                {
                                    m_me.SetStateCode(USER_STATE_CODE.MATCHUP_WAIT);
                                    OnNotifyHandler(NOTIFY_EVENT_CODE.USER_EXITED_ROOM, DraririaErrCode.SUCCESS, null);
                                }

                                isSyncEvent = true;
                                isSyncEventLogin = true;
                            }
                        }
                        break;
                    // Joining does not change the user state here; that happens when
                    // NOTIFY_USER_JOINED_ROOM arrives.
                    case PACKET_CODE.JOIN_MATCHUP_ROOM:
                        {
                            JoinMatchUpRoomPacket recvPacket = (JoinMatchUpRoomPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_JOIN_MATCHUP_ROOM;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetSelectingStadium(recvPacket.m_isUserSelectStadium);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_JOINED_ROOM:
                        {
                            NotifyUserJoinedPacket recvPacket = (NotifyUserJoinedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_me.SetOpponent(recvPacket.m_opponent);
                                m_me.SetStateCode(USER_STATE_CODE.MATCHUP_ROOM);
                                m_me.Opponent.SetLastPlayedSlotID();
                                m_me.Opponent.SetMatchUpRank(recvPacket.m_opponentMatchUpRank);
                                m_me.Opponent.SetRivalRank(recvPacket.m_opponentRivalRank);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_JOINED_ROOM;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.EXIT_MATCHUP_ROOM:
                        {
                            ExitMatchUpRoomPacket recvPacket = (ExitMatchUpRoomPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_EXIT_MATCHUP_ROOM;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetOpponent(null);
                                    m_me.SetStateCode(USER_STATE_CODE.MATCHUP_WAIT);
                                    m_me.SetDuelPoint(recvPacket.m_DP);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_EXITED_ROOM:
                        {
                            NotifyUserExitedPacket recvPacket = (NotifyUserExitedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;

                                // A leave already reflected in the state, for example after this
                                // user's own EXIT_MATCHUP_ROOM reply, is dropped silently; the
                                // number is still consumed.
                                if (m_me.StateCode == USER_STATE_CODE.MATCHUP_WAIT)
                                    return errCode;

                                m_me.SetDuelPoint(recvPacket.m_DP);
                                m_me.SetStateCode(USER_STATE_CODE.MATCHUP_WAIT);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_EXITED_ROOM;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.CANCEL_JOINING_ROOM:
                        {
                            CancelJoiningRoomPacket recvPacket = (CancelJoiningRoomPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CANCEL_JOINING_MATCHUP_ROOM;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_MATCHUP_GAME_STARTED:
                        {
                            NotifyMatchUpGameStartedPacket recvPacket = (NotifyMatchUpGameStartedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;

                                // This user's match-up abilities and effects and the opponent's HP
                                // are set from the start packet before the state becomes
                                // MATCHUP_PLAY.
                                m_me.PlayingCharacter.SetMatchUpAbility(recvPacket.m_myHP, recvPacket.m_power, recvPacket.m_contact);
                                m_me.PlayingCharacter.UpdateItemPC(recvPacket.m_itemPower, recvPacket.m_itemContact);
                                m_me.UpdateEffectPC(recvPacket.m_userPower, recvPacket.m_userContact);
                                m_me.Opponent.PlayingCharacter.SetHP(recvPacket.m_yourHP);


                                notifyCode = NOTIFY_EVENT_CODE.MATCHUP_GAME_STARTED;
                                isSyncEvent = true;
                                m_me.SetStateCode(USER_STATE_CODE.MATCHUP_PLAY);
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_ITEM_EXPIRED:
                        {
                            NotifyItemExpiredPacket recvPacket = (NotifyItemExpiredPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                Character character = m_me.CharacterSlots[recvPacket.m_slotID].Character;

                                m_recvTransNum = recvPacket.m_transNum;
                                character.ExpireTimeItem(recvPacket.m_purchaseOrderSN, recvPacket.m_itemCode, recvPacket.m_quantity);
                                character.UpdateHPC(recvPacket.m_health, recvPacket.m_power, recvPacket.m_contact);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.ITEM_EXPIRED;
                                isSyncEvent = true;
                                // The game receives the slot whose item expired as data.
                                extraData = recvPacket.m_slotID;
                            }
                        }
                        break;
                    case PACKET_CODE.SELECT_CHARACTER:
                        {
                            SelectCharacterPacket recvPacket = (SelectCharacterPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SELECT_CHARACTER;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SelectCharacter(recvPacket.m_slotID, recvPacket.m_lastPlayedDate);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_SELECTED_CHARACTER:
                        {
                            NotifyUserSelectedCharacterPacket recvPacket = (NotifyUserSelectedCharacterPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                // With no opponent the event still reaches the game, with
                                // 130153004 as the result; the same holds for the stadium and
                                // ready events below.
                                if (m_me.Opponent == null)
                                {
                                    m_resultCode = 130153004;
                                }
                                else
                                {
                                    m_me.Opponent.SetPlayingCharacter(recvPacket.m_slotID);
                                    m_resultCode = DraririaErrCode.SUCCESS;
                                }

                                notifyCode = NOTIFY_EVENT_CODE.USER_SELECTED_CHARACTER;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.SELECT_STADIUM:
                        {
                            SelectStadiumPacket recvPacket = (SelectStadiumPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SELECT_STADIUM;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.ItemSlots[(ITEM_SLOT_ID)recvPacket.m_itemSlotID].SetData(recvPacket.m_itemCode);
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateStadiumEffectData(recvPacket.m_stadiumEffectHealth, recvPacket.m_stadiumEffectPower, recvPacket.m_stadiumEffectContact, recvPacket.m_stadiumEffectPowerUp, recvPacket.m_stadiumEffectContactUp, recvPacket.m_stadiumEffectPredict);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_SELECTED_STADIUM:
                        {
                            NotifyUserSelectedStadiumPacket recvPacket = (NotifyUserSelectedStadiumPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                if (m_me.Opponent == null)
                                {
                                    m_resultCode = 130153004;
                                }
                                else
                                {
                                    m_me.Opponent.CharacterSlots[recvPacket.m_slotID].Character.ItemSlots[(ITEM_SLOT_ID)recvPacket.m_itemSlotID].SetData(recvPacket.m_itemCode);
                                    m_me.Opponent.CharacterSlots[recvPacket.m_slotID].Character.UpdateStadiumEffectData(recvPacket.m_stadiumEffectHealth, recvPacket.m_stadiumEffectPower, recvPacket.m_stadiumEffectContact, recvPacket.m_stadiumEffectPowerUp, recvPacket.m_stadiumEffectContactUp, recvPacket.m_stadiumEffectPredict);
                                    m_resultCode = DraririaErrCode.SUCCESS;
                                    extraData = recvPacket.m_itemCode;
                                }

                                notifyCode = NOTIFY_EVENT_CODE.USER_SELECTED_STADIUM;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.SET_READY:
                        {
                            SetReadyPacket recvPacket = (SetReadyPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SET_READY;

                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetReadyToPlay((recvPacket.m_isReady > 0) ? true : false);
                                    // MATCHUP_READY needs both sides ready; this is checked here
                                    // and again when the opponent's ready event arrives.
                                    if (m_me.IsReadyToPlay && m_me.Opponent.IsReadyToPlay)
                                        m_me.SetStateCode(USER_STATE_CODE.MATCHUP_READY);
                                }
                                // Passed whether or not the request succeeded.
                                extraData = (recvPacket.m_isReady > 0) ? true : false;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_SET_READY:
                        {
                            NotifyUserSetReadyPacket recvPacket = (NotifyUserSetReadyPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;

                                bool isReady = (recvPacket.m_isReady > 0) ? true : false;
                                if (m_me.Opponent == null)
                                {
                                    m_resultCode = 130153004;
                                }
                                else
                                {
                                    m_me.Opponent.SetReadyToPlay(isReady);
                                    m_me.Opponent.PlayingCharacter.SetHP(recvPacket.m_hp);
                                    if (m_me.IsReadyToPlay && m_me.Opponent.IsReadyToPlay)
                                        m_me.SetStateCode(USER_STATE_CODE.MATCHUP_READY);
                                    m_resultCode = DraririaErrCode.SUCCESS;
                                    extraData = isReady;
                                }

                                notifyCode = NOTIFY_EVENT_CODE.USER_SET_READY;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.SIGNAL_OTHERS:
                        {
                            SignalOthersPacket recvPacket = (SignalOthersPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SIGNAL_OTHERS;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_SIGNALED:
                        {
                            NotifyUserSignaledPacket recvPacket = (NotifyUserSignaledPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_SIGNALED;
                                isSyncEvent = true;
                                extraData = recvPacket.m_signal;
                            }
                        }
                        break;
                    case PACKET_CODE.PLAY_PITCHING:
                        {
                            PlayPitchingPacket recvPacket = (PlayPitchingPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_PITCHING;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_PLAYED_PITCHING:
                        {
                            NotifyUserPlayedPitchingPacket recvPacket = (NotifyUserPlayedPitchingPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_PLAYED_PITCHING;
                                isSyncEvent = true;
                                extraData = recvPacket.m_data;
                            }
                        }
                        break;
                    case PACKET_CODE.PLAY_SWING:
                        {
                            PlaySwingPacket recvPacket = (PlaySwingPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_SWING;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_PLAYED_SWING:
                        {
                            NotifyUserPlayedSwingPacket recvPacket = (NotifyUserPlayedSwingPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_PLAYED_SWING;
                                isSyncEvent = true;
                                extraData = recvPacket.m_data;
                            }
                        }
                        break;
                    case PACKET_CODE.PLAY_NOTICED_HR:
                        {
                            PlayNoticedHRPacket recvPacket = (PlayNoticedHRPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_NOTICED_HR;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_PLAYED_NOTICED_HR:
                        {
                            NotifyUserPlayedNoticedHRPacket recvPacket = (NotifyUserPlayedNoticedHRPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_PLAYED_NOTICED_HR;
                                isSyncEvent = true;
                                extraData = recvPacket.m_data;
                            }
                        }
                        break;
                    case PACKET_CODE.PLAY_RESULT:
                        {
                            PlayResultPacket recvPacket = (PlayResultPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_PLAY_RESULT;
                                if(m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.Opponent.PlayingCharacter.SetHP(recvPacket.m_opponentHP);
                                }
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_PLAYED_RESULT:
                        {
                            NotifyUserPlayedResultPacket recvPacket = (NotifyUserPlayedResultPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_me.PlayingCharacter.SetHP(recvPacket.m_myHP);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_PLAYED_RESULT;
                                isSyncEvent = true;
                                extraData = recvPacket.m_data;
                            }
                        }
                        break;
                    case PACKET_CODE.CHAT:
                        {
                            ChatPacket recvPacket = (ChatPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CHAT_MESSAGE;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_USER_CHATTED:
                        {
                            NotifyUserChattedPacket recvPacket = (NotifyUserChattedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.USER_CHATTED;
                                isSyncEvent = true;
                                extraData = recvPacket.m_message;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_MATCHUP_GAME_CLOSED:
                        {
                            NotifyMatchUpGameClosedPacket recvPacket = (NotifyMatchUpGameClosedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                // The packet's data is first filled with both players' current,
                                // pre-game values, so the game receives the old values together
                                // with the deltas.
                                recvPacket.m_data.SetMyData(m_me.DuelPoint, m_me.PlayingCharacter.Exp, m_me.GameMoney);
                                recvPacket.m_data.SetYourData(m_me.Opponent.DuelPoint, m_me.Opponent.PlayingCharacter.Exp, m_me.Opponent.GameMoney);

                                // The new duel point is the old one plus the delta, floored at 0,
                                // or 0 when the data marks the DP invalid. Example: 120 with a
                                // delta of 15 gives 135; a sum that casts to -20 gives 0. The
                                // opponent's value below is computed the same way.
                                int dp = (int)((recvPacket.m_data.IsInvalidDP == true) ? 0 : (recvPacket.m_data.MyDP + recvPacket.m_data.MyDPDelta));
                                m_me.SetSelectingStadium(recvPacket.m_isUserSelectStadium);
                                m_me.SetDuelPoint((uint)((dp > 0) ? dp : 0));
                                m_me.SetGameMoney(recvPacket.m_data.MyGM + recvPacket.m_data.MyGMDelta);
                                m_me.Record.SetWin(recvPacket.m_data.IsWin);
                                m_me.SetFriendWinLose(recvPacket.m_data.IsWin);
                                m_me.PlayingCharacter.AdjustPointValue(recvPacket.m_data.MyExpDelta, recvPacket.m_level, recvPacket.m_expMax, recvPacket.m_skillPoint);
                                m_me.PlayingCharacter.UpdateInventory(recvPacket.m_inventories);

                                dp = (int)((recvPacket.m_data.IsInvalidDP == true) ? 0 : (recvPacket.m_data.YourDP + recvPacket.m_data.YourDPDelta));
                                m_me.Opponent.SetDuelPoint((uint)((dp > 0) ? dp : 0));
                                m_me.Opponent.SetGameMoney(recvPacket.m_data.YourGM + recvPacket.m_data.YourGMDelta);
                                // The opponent gets only the exp delta; level, max exp and skill
                                // points are passed as 0.
                                m_me.Opponent.PlayingCharacter.AdjustPointValue(recvPacket.m_data.YourExpDelta, 0, 0, 0);

                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.MATCHUP_GAME_CLOSED;
                                isSyncEvent = true;
                                extraData = recvPacket.m_data;
                                m_me.SetStateCode(USER_STATE_CODE.MATCHUP_ROOM);
                            }
                        }
                        break;
                    case PACKET_CODE.DO_ACTION:
                        {
                            DoActionPacket recvPacket = (DoActionPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_DO_ACTION;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_TITLE_CHANGED:
                        {
                            NotifyTitleChangedPacket recvPacket = (NotifyTitleChangedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_me.SetTitle(recvPacket.m_title);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.TITLE_CHANGED;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_MATHCUP_RESET:
                        {
                            NotifyMatchUpResetPacket recvPacket = (NotifyMatchUpResetPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.MATCHUP_RESET;
                                isSyncEvent = true;
                                extraData = (recvPacket.m_isEnded > 0) ? true : false;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_MISSION_UPDATED:
                        {
                            var recvPacket = (NotifyMissionUpdatedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_me.SetEffectValues(recvPacket.m_effectHealth, recvPacket.m_effectPower, recvPacket.m_effectContact,
                                                     recvPacket.m_effectPowerUp, recvPacket.m_effectContactUp, recvPacket.m_effectPredict);
                                m_me.SetMission(recvPacket.m_missions);
                                m_me.SetHonors(recvPacket.m_honorNum);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.MISSION_UPDATED;
                                isSyncEvent = true;
                            }
                        }
                        break;

                    case PACKET_CODE.NOTIFY_RECORD_UPDATED:
                        {
                            var recvPacket = (NotifyRecordUpdatedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_me.SetUserRecord(recvPacket.m_userRecord);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.RECORD_UPDATED;
                                isSyncEvent = true;
                            }
                        }
                        break;

                    case PACKET_CODE.NOTIFY_CHARACTER_POINT_OBTAINED:
                        {
                            var recvPacket = (NotifyCharacterPointObtainedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                m_me.CharacterSlots[recvPacket.m_slotID].Character.AdjustPointValue(
                                        recvPacket.m_expDelta, recvPacket.m_level, recvPacket.m_expMax, recvPacket.m_skillPoint);
                                if (recvPacket.m_inventories != null)
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateInventory(recvPacket.m_inventories);
                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.CHARACTER_POINT_OBTAINED;
                                isSyncEvent = true;
                                // Packs the slot into the upper 32 bits and adds the exp delta
                                // below it. Example: slot 2 and a delta of 150 give 2 × 2^32 + 150
                                // = 8589934742.
                                extraData = (((ulong)recvPacket.m_slotID) << 32) + recvPacket.m_expDelta;

                            }
                        }
                        break;

                    case PACKET_CODE.NOTIFY_RANK_UPDATED:
                        {
                            var recvPacket = (NotifyRankUpdatedPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;

                                m_me.SetMatchUpRank(recvPacket.m_matchUpRank);
                                m_me.SetRivalRank(recvPacket.m_rivalRank);

                                m_resultCode = DraririaErrCode.SUCCESS;
                                notifyCode = NOTIFY_EVENT_CODE.RANK_UPDATED;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    // Purchase replies only carry the result; their state changes come with the
                    // NOTIFY_IAP_ pushes further down.
                    case PACKET_CODE.IAP_CREATE_CHARACTER:
                        {
                            CreateIapCharacterPacket recvPacket = (CreateIapCharacterPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_IAP_CREATE_CHARACTER;
                            }
                        }
                        break;
                    case PACKET_CODE.IAP_ADD_CHARACTER_SLOT:
                        {
                            AddIapCharacterSlotPacket recvPacket = (AddIapCharacterSlotPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_IAP_ADD_CHARACTER_SLOT;
                            }
                        }
                        break;
                    case PACKET_CODE.IAP_BUY_GOODS:
                        {
                            BuyIapGoodsPacket recvPacket = (BuyIapGoodsPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_GOODS;
                            }
                        }
                        break;
                    case PACKET_CODE.IAP_BUY_USER_GOODS:
                        {
                            BuyIapUserGoodsPacket recvPacket = (BuyIapUserGoodsPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_USER_GOODS;
                            }
                        }
                        break;
                    case PACKET_CODE.IAP_BUY_SLOT_ITEM:
                        {
                            BuyIapSlotItemPacket recvPacket = (BuyIapSlotItemPacket)packet;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_packetCode = packetCode;
                                m_recvTransNum = recvPacket.m_transNum;
                                m_resultCode = recvPacket.m_resultCode;
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_IAP_BUY_SLOT_ITEM;
                            }
                        }
                        break;
                    // Not numbered, like the option-data and event-channel replies at the end of
                    // the switch.
                    case PACKET_CODE.CONVERT_USER:
                        {
                            ConvertUserPacket recvPacket = (ConvertUserPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_CONVERT_USER;
                        }
                        break;
                    // These pushes record code and result before the number check, so a repeated
                    // one still overwrites m_resultCode even though it is otherwise ignored.
                    case PACKET_CODE.NOTIFY_IAP_CREATE_CHARACTER:
                        {
                            NotifyCreateIapCharacterPacket recvPacket = (NotifyCreateIapCharacterPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    recvPacket.m_character.SetServer(this);

                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.CharacterSlots[recvPacket.m_slotID].SetCharacterInfo(recvPacket.m_character);
                                    m_me.SetLastPlayedSlotID();
                                }
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_NOTIFY_IAP_CREATE_CHARACTER;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_IAP_ADD_CHARACTER_SLOT:
                        {
                            NotifyAddIapCharacterSlotPacket recvPacket = (NotifyAddIapCharacterSlotPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                if (m_resultCode == DraririaErrCode.SUCCESS && recvPacket.m_characterSlot != null)
                                {
                                    m_me.CharacterSlots.Add(recvPacket.m_characterSlot.SlotID, recvPacket.m_characterSlot);
                                }

                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_NOTIFY_IAP_ADD_CHARACTER_SLOT;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_IAP_BUY_GOODS:
                        {
                            NotifyBuyIapGoodsPacket recvPacket = (NotifyBuyIapGoodsPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.CharacterSlots[recvPacket.m_slotID].Character.UpdateData(recvPacket.m_health, recvPacket.m_power, recvPacket.m_contact, recvPacket.m_skillPoint, recvPacket.m_leftOrRight);
                                    if (recvPacket.m_inventories != null)
                                        m_me.UpdateInventory(recvPacket.m_slotID, recvPacket.m_inventories);
                                }
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_NOTIFY_IAP_ADD_CHARACTER_SLOT;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_IAP_BUY_USER_GOODS:
                        {
                            NotifyBuyIapUserGoodsPacket recvPacket = (NotifyBuyIapUserGoodsPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    m_me.UpdateStadiums(recvPacket.m_itemCodes);
                                }
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_NOTIFY_IAP_ADD_CHARACTER_SLOT;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    case PACKET_CODE.NOTIFY_IAP_BUY_SLOT_ITEM:
                        {
                            NotifyBuyIapSlotItemPacket recvPacket = (NotifyBuyIapSlotItemPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            if (m_recvTransNum < recvPacket.m_transNum)
                            {
                                m_recvTransNum = recvPacket.m_transNum;
                                if (m_resultCode == DraririaErrCode.SUCCESS)
                                {
                                    m_me.SetGameMoney(recvPacket.m_gameMoney);
                                    if (recvPacket.m_inventories != null)
                                    {
                                        m_me.UpdateInventory(recvPacket.m_slotID, recvPacket.m_inventories);
                                        foreach (KeyValuePair<UInt16, Inventory> itemSet in recvPacket.m_inventories)
                                        {
                                            m_me.CharacterSlots[recvPacket.m_slotID].Character.ItemSlots[(ITEM_SLOT_ID)recvPacket.m_itemSlotID].SetData(itemSet.Key);
                                            break;
                                        }
                                        m_me.CharacterSlots[recvPacket.m_slotID].Character.RemoveInventory(recvPacket.m_usedItemCode);
                                    }
                                }
                                notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_NOTIFY_IAP_ADD_CHARACTER_SLOT;
                                isSyncEvent = true;
                            }
                        }
                        break;
                    // Not numbered; the reply is handled whenever it arrives.
                    case PACKET_CODE.SET_OPTION_DATA:
                        {
                            SetOptionDataPacket recvPacket = (SetOptionDataPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_SET_OPTION_DATA;
                        }
                        break;
                    case PACKET_CODE.GET_OPTION_DATA:
                        {
                            GetOptionDataPacket recvPacket = (GetOptionDataPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_OPTION_DATA;
                            extraData = recvPacket.m_optionData;
                        }
                        break;
                    case PACKET_CODE.GET_EVENT_CHANNEL:
                        {
                            GetEventChannelPacket recvPacket = (GetEventChannelPacket)packet;
                            m_packetCode = packetCode;
                            m_resultCode = recvPacket.m_resultCode;
                            notifyCode = NOTIFY_EVENT_CODE.DRARIRIA_GET_EVENT_CHANNEL;
                        }
                        break;
                    #endregion

                    // Unknown packet codes return ERR_NO_IMPLEMENTATION to the read loop and
                    // notify nothing.
                    default:
                        errCode = ERR_CODE.ERR_NO_IMPLEMENTATION;
                        break;
                }
            }

            // SyncEvent 처리
            if (notifyCode != NOTIFY_EVENT_CODE.DRARIRIA_LOG)
            {
                // Only replies to this client's own requests release entries from the waiting
                // list. Pushed events set isSyncEvent and leave m_retryPackets untouched. Entries
                // are released from the front in send order, up to and including the first one
                // whose event code matches this reply. Anything ahead of that entry is dropped
                // with a "No response" log line, and the game gets no notification for it.
                // Example: the waiting list is [DRARIRIA_ENTER_CHANNEL, DRARIRIA_SET_READY,
                // DRARIRIA_CHAT_MESSAGE] and a SET_READY reply arrives. The first two are removed,
                // ENTER_CHANNEL is logged as unanswered, and CHAT_MESSAGE stays waiting. If no
                // entry matches, the whole list is emptied. This scheme depends on the server
                // answering in the order the requests were sent.
                if (isSyncEvent == false)
                {
                    lock (m_retryPackets)
                    {
                        // UnSyncEvent 중 에러를 발생시킴
                        foreach (RetryPacket rp in m_retryPackets.ToArray())
                        {
                            // Wakes the watch thread if it waits on this entry; it then finds the
                            // entry gone and moves on to the new front.
                            rp.m_event.Set();
                            rp.m_packet.Dispose();
                            m_retryPackets.Remove(rp);

                            // The matching entry has already been removed and disposed when the
                            // loop stops on it.
                            if (rp.m_nec == notifyCode)
                                break;

                            Log(string.Format("No response. NC={0}", rp.m_nec));
                        }
                    }
                }

                // isSyncEventLogin is set only by the two match-up response cases, which already
                // notified inline.
                if (isSyncEventLogin == false)
                {
                    // Called outside m_lockDrariria, on the read thread of the current connection.
                    OnNotifyHandler(notifyCode, m_resultCode, extraData);
                }
            }

            return errCode;
        }
        #endregion
    }
}
