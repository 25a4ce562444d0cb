/*
 * Frames a TCP byte stream into typed game packets and sends encoded packets back. Reading
 * alternates between two phases kept in m_packetMode. First a four-byte header gives the body size
 * and the packet code. Then the body is read into the shared Buffer, decoded into the SmartPacket
 * subclass that the code selects, and passed to the receive handler. TriggerReading starts the
 * cycle, and each completed read must be reported through OnReadCompleted, which sends the bytes
 * to the header or body step and may issue the next read. Non-success results and I/O exceptions
 * from OnIOError go to the error handler, while SendPacket only logs its write exceptions.
 */
using System;
using BrateBex.Foundation.Network;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    internal class DraririaSocket : BasicSocket
    {
        /// <summary>
        /// Says which phase the next completed read belongs to. OnReadCompleted branches on it, and
        /// each Issue method sets it before calling Read so that the completion is parsed the right
        /// way.
        /// </summary>
        private enum PACKET_MODE
        {
            /// <summary>
            /// Collecting the four-byte header that holds the body size and the packet code.
            /// </summary>
            HEADER,
            /// <summary>
            /// Collecting the body, whose length came from the last header.
            /// </summary>
            DATA,
        }

        // Packet mode.
        private PACKET_MODE m_packetMode;

        // Received packet size.
        private ushort m_recvPacketSize;

        // Received packet code.
        private ushort m_recvPacketCode;

        // Readbyte.
        private int m_readByte;

        // Recv packet handler.
        private RecvPacketHandler	    m_recvPacketHandler;

        // Error handler.
        private ErrorHandler			m_errHandler;

        /// <summary>
        /// Holds the text of the last I/O exception or unknown-code message. It is only ever
        /// overwritten, never cleared, so it may describe an earlier error.
        /// </summary>
        private string				m_errMessage;


        // Constructor.
        public DraririaSocket( System.Net.Sockets.TcpClient client ) : base( client )
        {

        }

        /// <summary>
        /// Write-only. It receives each decoded packet, and only a success result from it leads
        /// this socket to issue the next header read.
        /// </summary>
        public RecvPacketHandler RecvPacketHandler
        {
            set
            {
                m_recvPacketHandler = value;
            }
        }

        /// <summary>
        /// Write-only. When it is left null, errors are still returned to callers of
        /// OnReadCompleted, but no handler is notified.
        /// </summary>
        public ErrorHandler ErrHandler
        {
            set
            {
                m_errHandler = value;
            }
        }

        /// <summary>
        /// Lets whoever handles an error code read the detail behind it.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_errMessage;
            }
        }

        /// <summary>
        /// Exposes whatever the last Read call returned, as stored by the two Issue methods.
        /// </summary>
        public int ReadByte
        {
            get
            {
                return m_readByte;
            }
        }



        /// @brief Trigger reading.
        public ERR_CODE TriggerReading()
        {
            ERR_CODE err = ERR_CODE.ERR_SUCCESS;

            // Emptying the buffer first makes the header read request all four bytes (4 - 0). It
            // also keeps leftover bytes from an earlier packet out of the new header.
            Buffer.Reset( );

            // The result only reports whether issuing the read threw; the header bytes themselves
            // arrive later through OnReadCompleted.
            err = IssueRecvPacketHeader( );

            return err;
        }

        /// @brief Send packet.
	    public void SendPacket( SmartPacket packet )
        {
            // Encoding has to happen first, because Write sends EncodedBuffer as PrepareSendBuffer
            // leaves it.
            packet.PrepareSendBuffer();

            try
            {
                this.Write(packet.EncodedBuffer);
            }
            catch (Exception e)
            {
                // Write exceptions are logged and swallowed. The caller gets no result and the
                // error handler is not called, unlike read failures.
                DraririaProxyServer.Instance.Log(string.Format("AnnaSocket.SendPacket : Exception={0}", e.Message));
            }
        }

        /// @brief Read completed.
        public ERR_CODE OnReadCompleted(int readBytes)
        {
            ERR_CODE err = ERR_CODE.ERR_SUCCESS;

            // A completed read of zero bytes means the peer has closed the connection, so no
            // parsing is attempted.
            if (readBytes == 0)
            {
                // Socket is closed already.
                err = ERR_CODE.ERR_NETWORK_CONNECTION_CLOSED;
            }
            else
            {
                // The mode set by the last Issue call decides how the bytes now in Buffer are
                // read.
                if (m_packetMode == PACKET_MODE.HEADER)
                {
                    // Recieved packet header.
                    err = OnRecvPacketHeader();
                }
                else
                {
                    // Recieved packet data.
                    err = OnRecvPacketData();
                }
            }

            // Every failure on this path reaches the handler here once, including parse errors
            // such as ERR_PACKET_SIZE, and the same code is also returned.
            if (err != ERR_CODE.ERR_SUCCESS && m_errHandler != null)
            {
                m_errHandler(err);
            }

            return err;
        }

        // Write completed.
        protected void OnWriteCompleted()
        {
        }

        // IO error.
        protected void OnIOError(Exception e, bool isReading)
        {
            // The message is stored before the handler runs, so the handler can read it through
            // ErrorMessage.
            m_errMessage = e.Message;

            if (m_errHandler != null)
            {
                // The caller's isReading flag picks which of the two I/O codes is reported.
                if (isReading)
                {
                    // Read error.
                    m_errHandler(ERR_CODE.ERR_NETWORK_IO_READ);
                }
                else
                {
                    // Write error.
                    m_errHandler(ERR_CODE.ERR_NETWORK_IO_WRITE);
                }
            }
        }


        /// @brief Issue to recieve the packet header.
        private ERR_CODE IssueRecvPacketHeader()
        {
            // The mode is set before Read so that the completion which follows is treated as
            // header bytes.
            m_packetMode = PACKET_MODE.HEADER;

            try
            {
                // Asks only for the header bytes still missing: with 1 of 4 bytes already in
                // Buffer, it requests 3.
                m_readByte = this.Read(4 - Buffer.Size);
            }
            catch (Exception)
            {
                // An exception leaves the mode as HEADER and returns a read error, which
                // OnReadCompleted then forwards to the error handler.
                return ERR_CODE.ERR_NETWORK_IO_READ;
            }

            return ERR_CODE.ERR_SUCCESS;
        }

        /// @brief Issue to recieve the packet data.
        private ERR_CODE IssueRecvPacketData()
        {
            // The mode is set before Read so that the completion is handed to OnRecvPacketData.
            m_packetMode = PACKET_MODE.DATA;

            try
            {
                // Requests the rest of the body: with a size of 40 and 25 bytes already buffered,
                // it asks for 15.
                m_readByte = this.Read(m_recvPacketSize - Buffer.Size);
            }
            catch (Exception)
            {
                return ERR_CODE.ERR_NETWORK_IO_READ;
            }

            return ERR_CODE.ERR_SUCCESS;
        }


        /// @brief Recieved packet header.
        private ERR_CODE OnRecvPacketHeader()
        {
            // A partial header keeps the socket in the header phase and asks for the remaining
            // bytes.
            if (Buffer.Size < 4)
            {
                return IssueRecvPacketHeader();
            }

            // Both header fields are big-endian 16-bit values: bytes 0x00 0x28 give size 40, and
            // bytes 0x00 0x05 give code 5.
            m_recvPacketSize	= (ushort)((Buffer.Buffer[0] << 8) + Buffer.Buffer[1]);
            // A size below 16 is rejected just after this, and no further read is issued for that
            // header.
            m_recvPacketCode    = (ushort)((Buffer.Buffer[2] << 8) + Buffer.Buffer[3]);

            // Invalid check recv packet size.
            if (m_recvPacketSize < 16)
            {
                // Invalid packet size.
                return ERR_CODE.ERR_PACKET_SIZE;
            }

            // Clearing the buffer drops the header, so the body is stored from index 0 and
            // Buffer.Size counts body bytes only.
            Buffer.Reset();

            return IssueRecvPacketData();
        }

        /// @brief Received packet data.
        private ERR_CODE OnRecvPacketData()
        {
            ERR_CODE err = ERR_CODE.ERR_SUCCESS;

            // Until Buffer holds the full size given by the header, the socket keeps reading the
            // remainder.
            if (m_recvPacketSize > Buffer.Size)
            {
                return IssueRecvPacketData();
            }

            // Create the input stream.
            ISmartStream stream = new ISmartStream();
            uint bufferLength = 0;

            // SetBuffer reports through bufferLength how much of Buffer it took. Zero is treated
            // as a size error below.
            stream.SetBuffer(Buffer.Buffer, ref bufferLength);

            if (bufferLength > 0)
            {
                // The code from the header selects the packet class; a null result means the code
                // has no mapping.
                SmartPacket packet = CreateSmartPacket(m_recvPacketCode);

                if (packet != null)
                {
                    // Decode the packet.
                    if (packet.DoDecoding(stream))
                    {
                        // Handle the packet.
                        if (m_recvPacketHandler != null)
                        {
                            // The handler's code becomes this method's result, so a handler
                            // failure also reaches the error handler in OnReadCompleted.
                            err = m_recvPacketHandler(packet);

                            // Trigger next packet.
                            if (err == ERR_CODE.ERR_SUCCESS)
                            {
                                // The reset and the new header read happen only after successful
                                // handling. With no handler set, no further read is issued from
                                // here.
                                Buffer.Reset();

                                err = IssueRecvPacketHeader();
                            }
                        }
                    }
                    else
                    {
                        // A packet whose body fails to decode is reported as a data error rather
                        // than a code error.
                        err = ERR_CODE.ERR_PACKET_DATA;
                    }

                    // The packet is disposed once the handler returns, so a handler should not
                    // keep it beyond its own call.
                    packet.Dispose();
                }
                else
                {
                    // The code goes into ErrorMessage so the error handler can report which code
                    // was unknown.
                    m_errMessage = string.Format("Received invalid packet code ({0})", m_recvPacketCode);
                    err = ERR_CODE.ERR_INVALID_PACKET_CODE;
                }
            }
            else
            {
                // An empty stream buffer counts as a size error, the same code an undersized
                // header gets.
                err = ERR_CODE.ERR_PACKET_SIZE;
            }

            // Destroy the stream.
            stream.Dispose();
            return err;
        }

        /// @brief Create the SmartPacket.
        private SmartPacket CreateSmartPacket(ushort packetCode)
        {
            SmartPacket packet = null;

            // The raw header value is cast to PACKET_CODE. Any value without a case leaves packet
            // null, which OnRecvPacketData reports as ERR_INVALID_PACKET_CODE.
            switch ((PACKET_CODE)packetCode)
            {
                // Each case builds a fresh, empty instance, whose fields are filled afterwards by
                // DoDecoding from the body stream.
                case PACKET_CODE.HELLO: packet = new Drariria.CommGame2Drariria.Packet.HelloPacket(); break;
                case PACKET_CODE.CLOSE_CONNECTION: packet = new Drariria.CommGame2Drariria.Packet.CloseConnectionPacket(); break;
                case PACKET_CODE.KEEP_ALIVE: packet = new Drariria.CommGame2Drariria.Packet.KeepAlivePacket(); break;
                case PACKET_CODE.CHECK_USER_ID: packet = new Drariria.CommGame2Drariria.Packet.CheckUserIDPacket(); break;
                case PACKET_CODE.REGISTER_USER: packet = new Drariria.CommGame2Drariria.Packet.RegisterUserPacket(); break;
                case PACKET_CODE.LOGIN: packet = new Drariria.CommGame2Drariria.Packet.LoginPacket(); break;
                case PACKET_CODE.LOGOUT: packet = new Drariria.CommGame2Drariria.Packet.LogoutPacket(); break;


                case PACKET_CODE.GET_FRIEND_LIST: packet = new Drariria.CommGame2Drariria.Packet.GetFriendListPacket(); break;
                case PACKET_CODE.GET_FRIEND_LIST_REPLY: packet = new Drariria.CommGame2Drariria.Packet.GetFriendListReplyPacket(); break;
                case PACKET_CODE.ADD_FRIENDS: packet = new Drariria.CommGame2Drariria.Packet.AddFriendsPacket(); break;

                case PACKET_CODE.ENLINK_USER: packet = new Drariria.CommGame2Drariria.Packet.EnlinkUserPacket(); break;

                case PACKET_CODE.ADD_CHARACTER_SLOT: packet = new Drariria.CommGame2Drariria.Packet.AddCharacterSlotPacket(); break;
                case PACKET_CODE.CREATE_CHARACTER: packet = new Drariria.CommGame2Drariria.Packet.CreateCharacterPacket(); break;
                case PACKET_CODE.DELETE_CHARACTER: packet = new Drariria.CommGame2Drariria.Packet.DeleteCharacterPacket(); break;

                case PACKET_CODE.ENTER_CHANNEL: packet = new Drariria.CommGame2Drariria.Packet.EnterChannelPacket(); break;
                case PACKET_CODE.JOIN_MATCHUP_ROOM: packet = new Drariria.CommGame2Drariria.Packet.JoinMatchUpRoomPacket(); break;
                case PACKET_CODE.SIGNAL_OTHERS: packet = new Drariria.CommGame2Drariria.Packet.SignalOthersPacket(); break;
                case PACKET_CODE.NOTIFY_USER_SIGNALED: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserSignaledPacket(); break;
                case PACKET_CODE.NOTIFY_USER_JOINED_ROOM: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserJoinedPacket(); break;
                case PACKET_CODE.EXIT_MATCHUP_ROOM: packet = new Drariria.CommGame2Drariria.Packet.ExitMatchUpRoomPacket(); break;
                case PACKET_CODE.NOTIFY_USER_EXITED_ROOM: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserExitedPacket(); break;
                case PACKET_CODE.EXIT_CHANNEL: packet = new Drariria.CommGame2Drariria.Packet.ExitChannelPacket(); break;
                case PACKET_CODE.SET_READY: packet = new Drariria.CommGame2Drariria.Packet.SetReadyPacket(); break;
                case PACKET_CODE.NOTIFY_USER_SET_READY: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserSetReadyPacket(); break;
                case PACKET_CODE.NOTIFY_MATCHUP_GAME_STARTED: packet = new Drariria.CommGame2Drariria.Packet.NotifyMatchUpGameStartedPacket(); break;
                case PACKET_CODE.NOTIFY_RANK_UPDATED: packet = new Drariria.CommGame2Drariria.Packet.NotifyRankUpdatedPacket(); break;
                case PACKET_CODE.NOTIFY_MATCHUP_GAME_CLOSED: packet = new Drariria.CommGame2Drariria.Packet.NotifyMatchUpGameClosedPacket(); break;
                case PACKET_CODE.CHANGE_SKILL_VALUE: packet = new Drariria.CommGame2Drariria.Packet.ChangeSkillValuePacket(); break;
                case PACKET_CODE.GET_MATCHUP_USER_LIST: packet = new Drariria.CommGame2Drariria.Packet.GetMatchUpUserListPacket(); break;
                case PACKET_CODE.OBTAIN_CHARACTER_POINT: packet = new Drariria.CommGame2Drariria.Packet.ObtainCharacterPointPacket(); break;

                case PACKET_CODE.GET_ITEM_LIST: packet = new Drariria.CommGame2Drariria.Packet.GetItemListPacket(); break;
                case PACKET_CODE.GET_ITEM_LIST_REPLY: packet = new Drariria.CommGame2Drariria.Packet.GetItemListReplyPacket(); break;
                case PACKET_CODE.GET_ITEM_LIST_HASH: packet = new Drariria.CommGame2Drariria.Packet.GetItemListHashPacket(); break;
                case PACKET_CODE.BUY_GOODS: packet = new Drariria.CommGame2Drariria.Packet.BuyGoodsPacket(); break;
                case PACKET_CODE.USE_ITEM: packet = new Drariria.CommGame2Drariria.Packet.UseItemPacket(); break;
                case PACKET_CODE.EQUIP_ITEM: packet = new Drariria.CommGame2Drariria.Packet.EquipItemPacket(); break;
                case PACKET_CODE.SET_USER_RECORD: packet = new Drariria.CommGame2Drariria.Packet.SetUserRecordPacket(); break;
                case PACKET_CODE.BUY_USER_GOODS: packet = new Drariria.CommGame2Drariria.Packet.BuyUserGoodsPacket(); break;
                case PACKET_CODE.OBTAIN_USER_POINT: packet = new Drariria.CommGame2Drariria.Packet.ObtainUserPointPacket(); break;
                case PACKET_CODE.NOTIFY_ITEM_EXPIRED: packet = new Drariria.CommGame2Drariria.Packet.NotifyItemExpiredPacket(); break;
                case PACKET_CODE.SET_USER_STORY_RECORD: packet = new Drariria.CommGame2Drariria.Packet.SetUserStoryRecordPacket(); break;

                case PACKET_CODE.REQUEST_MATCHUP: packet = new Drariria.CommGame2Drariria.Packet.RequestMatchUpPacket(); break;
                case PACKET_CODE.NOTIFY_USER_REQUESTED_MATCHUP: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserRequestedMatchUpPacket(); break;
                case PACKET_CODE.RESPONSE_MATCHUP: packet = new Drariria.CommGame2Drariria.Packet.ResponseMatchUpPacket(); break;
                case PACKET_CODE.NOTIFY_USER_RESPONSED_MATCHUP: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserResponsedMatchUpPacket(); break;

                case PACKET_CODE.CANCEL_JOINING_ROOM: packet = new Drariria.CommGame2Drariria.Packet.CancelJoiningRoomPacket(); break;
                case PACKET_CODE.SELECT_CHARACTER: packet = new Drariria.CommGame2Drariria.Packet.SelectCharacterPacket(); break;
                case PACKET_CODE.NOTIFY_USER_SELECTED_CHARACTER: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserSelectedCharacterPacket(); break;
                case PACKET_CODE.SELECT_STADIUM: packet = new Drariria.CommGame2Drariria.Packet.SelectStadiumPacket(); break;
                case PACKET_CODE.NOTIFY_USER_SELECTED_STADIUM: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserSelectedStadiumPacket(); break;

                case PACKET_CODE.PLAY_PITCHING: packet = new Drariria.CommGame2Drariria.Packet.PlayPitchingPacket(); break;
                case PACKET_CODE.NOTIFY_USER_PLAYED_PITCHING: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserPlayedPitchingPacket(); break;
                case PACKET_CODE.PLAY_SWING: packet = new Drariria.CommGame2Drariria.Packet.PlaySwingPacket(); break;
                case PACKET_CODE.NOTIFY_USER_PLAYED_SWING: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserPlayedSwingPacket(); break;
                case PACKET_CODE.PLAY_NOTICED_HR: packet = new Drariria.CommGame2Drariria.Packet.PlayNoticedHRPacket(); break;
                case PACKET_CODE.NOTIFY_USER_PLAYED_NOTICED_HR: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserPlayedNoticedHRPacket(); break;
                case PACKET_CODE.PLAY_RESULT: packet = new Drariria.CommGame2Drariria.Packet.PlayResultPacket(); break;
                case PACKET_CODE.NOTIFY_USER_PLAYED_RESULT: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserPlayedResultPacket(); break;

                case PACKET_CODE.CHECK_NICKNAME: packet = new Drariria.CommGame2Drariria.Packet.CheckNicknamePacket(); break;
                case PACKET_CODE.NOTIFY_TITLE_CHANGED: packet = new Drariria.CommGame2Drariria.Packet.NotifyTitleChangedPacket(); break;
                case PACKET_CODE.NOTIFY_MATHCUP_RESET: packet = new Drariria.CommGame2Drariria.Packet.NotifyMatchUpResetPacket(); break;
                case PACKET_CODE.NOTIFY_MISSION_UPDATED: packet = new Drariria.CommGame2Drariria.Packet.NotifyMissionUpdatedPacket(); break;
                case PACKET_CODE.NOTIFY_RECORD_UPDATED: packet = new Drariria.CommGame2Drariria.Packet.NotifyRecordUpdatedPacket(); break;
                case PACKET_CODE.GET_USER_RECORD: packet = new Drariria.CommGame2Drariria.Packet.GetUserRecordPacket(); break;

                case PACKET_CODE.GET_AVAILABLE_CHANNEL: packet = new Drariria.CommGame2Drariria.Packet.GetAvailableChannelPacket(); break;

                case PACKET_CODE.GET_PURCHASE_ORDER_LIST: packet = new Drariria.CommGame2Drariria.Packet.GetPurchaseOrderListPacket(); break;

                case PACKET_CODE.GET_CHANNEL_INFO_HASH: packet = new Drariria.CommGame2Drariria.Packet.GetChannelInfoHashPacket(); break;
                case PACKET_CODE.GET_CHANNEL_INFO: packet = new Drariria.CommGame2Drariria.Packet.GetChannelInfoPacket(); break;

                case PACKET_CODE.GET_EXP_LV_INFO_HASH: packet = new Drariria.CommGame2Drariria.Packet.GetExpLvInfoHashPacket(); break;
                case PACKET_CODE.GET_EXP_LV_INFO: packet = new Drariria.CommGame2Drariria.Packet.GetExpLvInfoPacket(); break;

                case PACKET_CODE.NOTIFY_CHARACTER_POINT_OBTAINED: packet = new Drariria.CommGame2Drariria.Packet.NotifyCharacterPointObtainedPacket(); break;

                case PACKET_CODE.SYNC: packet = new Drariria.CommGame2Drariria.Packet.SyncPacket(); break;

                case PACKET_CODE.ADD_RIVAL: packet = new Drariria.CommGame2Drariria.Packet.AddRivalPacket(); break;
                case PACKET_CODE.DELETE_RIVAL: packet = new Drariria.CommGame2Drariria.Packet.DeleteRivalPacket(); break;

                case PACKET_CODE.BUY_SLOT_ITEM: packet = new Drariria.CommGame2Drariria.Packet.BuySlotItemPacket(); break;

                case PACKET_CODE.READ_NOTICE: packet = new Drariria.CommGame2Drariria.Packet.ReadNoticePacket(); break;
                case PACKET_CODE.GET_USER_STORY_RECORD: packet = new Drariria.CommGame2Drariria.Packet.GetUserStoryRecordPacket(); break;

                case PACKET_CODE.CHAT: packet = new Drariria.CommGame2Drariria.Packet.ChatPacket(); break;
                case PACKET_CODE.NOTIFY_USER_CHATTED: packet = new Drariria.CommGame2Drariria.Packet.NotifyUserChattedPacket(); break;

                case PACKET_CODE.DO_ACTION: packet = new Drariria.CommGame2Drariria.Packet.DoActionPacket(); break;

                case PACKET_CODE.LOG_TO_SERVER: packet = new Drariria.CommGame2Drariria.Packet.LogToServerPacket(); break;

                case PACKET_CODE.IAP_CREATE_CHARACTER: packet = new Drariria.CommGame2Drariria.Packet.CreateIapCharacterPacket(); break;
                case PACKET_CODE.IAP_ADD_CHARACTER_SLOT: packet = new Drariria.CommGame2Drariria.Packet.AddIapCharacterSlotPacket(); break;
                case PACKET_CODE.IAP_BUY_GOODS: packet = new Drariria.CommGame2Drariria.Packet.BuyIapGoodsPacket(); break;
                case PACKET_CODE.IAP_BUY_USER_GOODS: packet = new Drariria.CommGame2Drariria.Packet.BuyIapUserGoodsPacket(); break;
                case PACKET_CODE.IAP_BUY_SLOT_ITEM: packet = new Drariria.CommGame2Drariria.Packet.BuyIapSlotItemPacket(); break;
                case PACKET_CODE.CONVERT_USER: packet = new Drariria.CommGame2Drariria.Packet.ConvertUserPacket(); break;
                case PACKET_CODE.NOTIFY_IAP_CREATE_CHARACTER: packet = new Drariria.CommGame2Drariria.Packet.NotifyCreateIapCharacterPacket(); break;
                case PACKET_CODE.NOTIFY_IAP_ADD_CHARACTER_SLOT: packet = new Drariria.CommGame2Drariria.Packet.NotifyAddIapCharacterSlotPacket(); break;
                case PACKET_CODE.NOTIFY_IAP_BUY_GOODS: packet = new Drariria.CommGame2Drariria.Packet.NotifyBuyIapGoodsPacket(); break;
                case PACKET_CODE.NOTIFY_IAP_BUY_USER_GOODS: packet = new Drariria.CommGame2Drariria.Packet.NotifyBuyIapUserGoodsPacket(); break;
                case PACKET_CODE.NOTIFY_IAP_BUY_SLOT_ITEM: packet = new Drariria.CommGame2Drariria.Packet.NotifyBuyIapSlotItemPacket(); break;


                case PACKET_CODE.SET_OPTION_DATA: packet = new Drariria.CommGame2Drariria.Packet.SetOptionDataPacket(); break;
                case PACKET_CODE.GET_OPTION_DATA: packet = new Drariria.CommGame2Drariria.Packet.GetOptionDataPacket(); break;

                case PACKET_CODE.GET_EVENT_CHANNEL: packet = new Drariria.CommGame2Drariria.Packet.GetEventChannelPacket(); break;

            }

            return packet;
        }
    }
}
