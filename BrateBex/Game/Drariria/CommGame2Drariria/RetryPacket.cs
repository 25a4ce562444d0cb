/*
 * Pairs a packet to resend with its event code and an auto-reset event that starts unsignaled.
 */
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;


namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	// 재전송 메시지
	class RetryPacket
	{
		public NOTIFY_EVENT_CODE m_nec;
		public CloneableSmartPacket m_packet;
		public NwiAutoResetEvent m_event = new NwiAutoResetEvent(false);
	}
}
