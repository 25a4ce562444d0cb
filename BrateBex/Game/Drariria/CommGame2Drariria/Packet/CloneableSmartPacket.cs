/*
 * Base for every packet here: adds a shallow member-wise Clone and a transaction number to
 * SmartPacket.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	public	class	CloneableSmartPacket : SmartPacket, ICloneable
	{

		public	CloneableSmartPacket()
		{

		}
		
		public virtual Object	Clone()
		{
			return MemberwiseClone();
		}
		
		public	UInt16		m_transNum;			// client internal use only...
		
	}
}
