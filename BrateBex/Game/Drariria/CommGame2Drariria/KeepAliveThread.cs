/*
 * Runs a blocking loop that calls the keep-alive handler once per interval until the shared stop
 * event is set.
 */
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    internal class KeepAliveThread
    {
        private NwiManualResetEvent m_eventThreadStop;
        private SendKAPacket m_sendKAPacketHandler;
        private int m_keepAliveInterval;

        public KeepAliveThread(SendKAPacket handler, NwiManualResetEvent eventThreadStop, int keepAliveInterval)
        {
            m_sendKAPacketHandler = handler;
            m_eventThreadStop = eventThreadStop;
            m_keepAliveInterval = keepAliveInterval;
        }

        public void SendKeepAlive()
        {
            // Reset comes first, so a stop signal raised before the loop starts is discarded.
            // WaitOne returns false when the interval passes without a stop.
            m_eventThreadStop.Reset();

            while (!m_eventThreadStop.WaitOne(m_keepAliveInterval))
            {
                if (m_sendKAPacketHandler != null)
                {
                    m_sendKAPacketHandler();
                }
            }
        }
    }
}
