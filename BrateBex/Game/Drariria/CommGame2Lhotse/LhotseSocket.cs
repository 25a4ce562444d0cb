/*
 * Receives length-prefixed packets over a TcpClient in two phases and turns each one into a
 * decoded packet object. TriggerReading starts a 4-byte header read. Each finished read goes to
 * OnReadCompleted, which uses m_packetMode to either complete the header and ask for the body, or
 * complete the body and decode it. The body is decoded through the packet chosen by
 * CreateSmartPacket and then passed to m_recvPacketHandler. A successful handler restarts the
 * cycle through TriggerReading, and any non-success code from a finished read is also reported to
 * m_errHandler.
 */
using System;
using System.Net.Sockets;

using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using BrateBex.Game.Drariria.CommGame2Lhotse.Packet;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Lhotse
{
    internal class LhotseSocket : BasicSocket
    {
        /// <summary>
        /// Selects whether OnRecvPacketHeader or OnRecvPacketData handles the next finished read.
        /// </summary>
        private enum PACKET_MODE 
        {
            HEADER,
            DATA
        }

        private PACKET_MODE m_packetMode;
        
        /// <summary>
        /// Size and code come from the last header and stay set through the data phase, because
        /// only the next header overwrites them.
        /// </summary>
        private ushort m_recvPacketSize;
        private ushort m_recvPacketCode;
        private int m_readByte;

        private RecvPacketHandler m_recvPacketHandler;
        private ErrorHandler m_errHandler;

        private string m_errMessage;

        public LhotseSocket(TcpClient client) : base(client) {}

        public RecvPacketHandler RecvPacketHandler { set { m_recvPacketHandler = value; } }
        public ErrorHandler ErrHandler { set { m_errHandler = value; } }

        public  string ErrorMessage
        {
            get
            {
                return m_errMessage;
            }
        }

        /// <summary>
        /// Clears the buffer and starts a header read; with no client it returns
        /// ERR_NETWORK_CONNECTION_CLOSED without reading.
        /// </summary>
        public ERR_CODE TriggerReading()
        {
            ERR_CODE errCode = ERR_CODE.ERR_SUCCESS;

            if (m_tcpClient == null)
            {
                errCode = ERR_CODE.ERR_NETWORK_CONNECTION_CLOSED;
            }
            else
            {
                Buffer.Reset();
                errCode = IssueRecvPacketHeader();
            }

            return errCode;
        }

        /// <summary>
        /// PrepareSendBuffer runs before EncodedBuffer is written so that the write uses the
        /// packet's prepared form.
        /// </summary>
        public void SendPacket(SmartPacket packet)
        {
            packet.PrepareSendBuffer();

            try
            {
                Write(packet.EncodedBuffer);
            }
            catch (Exception)
            {
            }
        }

        public int ReadByte
        {
            get { return m_readByte; }
        }

        /// <summary>
        /// A zero-byte read is taken as the peer closing the connection, and no phase handler runs.
        /// </summary>
        public ERR_CODE OnReadCompleted(int readBytes)
        {
            ERR_CODE errCode = ERR_CODE.ERR_SUCCESS;

            if (readBytes == 0)
            {
                errCode = ERR_CODE.ERR_NETWORK_CONNECTION_CLOSED;
            }
            else
            {
                if (m_packetMode == PACKET_MODE.HEADER)
                {
                    errCode = OnRecvPacketHeader();
                }
                else
                {
                    errCode = OnRecvPacketData();
                }
            }

            if (errCode != ERR_CODE.ERR_SUCCESS && m_errHandler != null)
                m_errHandler(errCode);

            return errCode;
        }

        protected void OnWriteCompleted()
        {
        }

        /// <summary>
        /// Keeps the exception text for ErrorMessage and reports read and write failures as
        /// separate codes.
        /// </summary>
        protected void OnIOError(Exception e, bool isReading)
        {
            m_errMessage = e.Message;

            if (m_errHandler != null)
            {
                if (isReading)
                    m_errHandler(ERR_CODE.ERR_NETWORK_IO_READ);
                else
                    m_errHandler(ERR_CODE.ERR_NETWORK_IO_WRITE);
            }
        }

        private ERR_CODE IssueRecvPacketHeader()
        {
            m_packetMode = PACKET_MODE.HEADER;
            try
            {
                // Asks only for the header bytes still missing; after a 1-byte partial read it
                // requests 4 - 1 = 3.
                m_readByte = Read(4 - Buffer.Size);
            }
            catch (Exception e)
            {
                OnIOError(e, true);
                return ERR_CODE.ERR_NETWORK_CANT_RECEIVE;
            }
            return ERR_CODE.ERR_SUCCESS;
        }

        private ERR_CODE IssueRecvPacketData()
        {
            m_packetMode = PACKET_MODE.DATA;
            try
            {
                // Requests the rest of the body; with m_recvPacketSize 32 and 20 bytes buffered it
                // asks for 12.
                m_readByte = Read(m_recvPacketSize - Buffer.Size);
            }
            catch (Exception e)
            {
                OnIOError(e, true);
                return ERR_CODE.ERR_NETWORK_CANT_RECEIVE;
            }
            return ERR_CODE.ERR_SUCCESS;
        }

        private ERR_CODE OnRecvPacketHeader()
        {
            if (Buffer.Size < 4)
                return IssueRecvPacketHeader();

            byte[] buf = Buffer.Buffer;
            // Size and code are big-endian 16-bit values, so bytes 00 20 00 05 give size 32 and
            // code 5.
            m_recvPacketSize = (ushort)((buf[0] << 8) + buf[1]);
            m_recvPacketCode = (ushort)((buf[2] << 8) + buf[3]);
            
            // A size under 16 is rejected before any body read.
            if (m_recvPacketSize < 14 + 2) // packet size + signature
                return ERR_CODE.ERR_PACKET_SIZE;

            // The buffer is reset so that the body starts at offset zero.
            Buffer.Reset();
            return IssueRecvPacketData();
        }

        private ERR_CODE OnRecvPacketData()
        {
            ERR_CODE errCode = ERR_CODE.ERR_SUCCESS;

            if (m_recvPacketSize > Buffer.Size)
            {
                return IssueRecvPacketData();
            }

            ISmartStream iss = new ISmartStream();
            uint d = 0;
            // SetBuffer reports through d; zero is mapped to ERR_PACKET_SIZE.
            iss.SetBuffer(Buffer.Buffer, ref d);

            if (d != 0)
            {
                SmartPacket sp = CreateSmartPacket(m_recvPacketCode);

                if (sp != null)
                {
                    if (sp.DoDecoding(iss))
                    {
                        if (m_recvPacketHandler != null)
                        {
                            // Reading resumes only when a handler is set and returns success;
                            // otherwise no further read is issued here.
                            errCode = m_recvPacketHandler(sp);
                            if (errCode == ERR_CODE.ERR_SUCCESS)
                                TriggerReading();
                        }
                    }
                    else
                        errCode = ERR_CODE.ERR_PACKET_DATA;
                    // The packet is disposed whether or not decoding succeeded.
                    sp.Dispose();
                }
                else
                {
                    errCode = ERR_CODE.ERR_INVALID_PACKET_CODE;
                }
            }
            else
            {
                errCode = ERR_CODE.ERR_PACKET_SIZE;
            }

            iss.Dispose();
            return errCode;
        }

        /// <summary>
        /// Maps a header code to a new packet instance; any code outside these four returns null,
        /// which OnRecvPacketData turns into ERR_INVALID_PACKET_CODE.
        /// </summary>
        private SmartPacket CreateSmartPacket(ushort packetCode)
        {
            SmartPacket packet = null;

            switch ((PACKET_CODE)packetCode)
            {
                case PACKET_CODE.GET_MATCHUP_RANKING:
                    packet = new GetMatchUpRankingPacket();
                    break;
                case PACKET_CODE.GET_ARCADE_RANKING:
                    packet = new GetArcadeRankingPacket();
                    break;
                case PACKET_CODE.GET_CONTEST_LIST:
                    packet = new GetContestListPacket();
                    break;
                case PACKET_CODE.GET_HOF_LIST:
                    packet = new GetHOFListPacket();
                    break;
            }

            return packet;
        }
    }
}
