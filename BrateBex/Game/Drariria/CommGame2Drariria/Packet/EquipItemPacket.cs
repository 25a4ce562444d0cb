/*
 * Equips the item in an item slot onto a character slot. The request writes the transaction
 * number, slot, item slot and a two-byte item code. The reply echoes those after a result code,
 * then adds two groups of six one-byte effect values: item effects first, stadium effects second.
 * Clone copies only the request fields.
 */
namespace BrateBex.Game.Drariria.CommGame2Drariria.Packet
{
	using System;
	using BrateBex.Foundation.Network.NWI;
	
	
	internal class EquipItemPacket : CloneableSmartPacket
	{
		public  UInt32			m_resultCode;
		public  Byte			m_slotID;				// (1)  client to game server
		public  Byte			m_itemSlotID;			// (2)  client to game server
		/// <summary>
		/// Although marked as server to client, the item code is also written by DoEncoding and
		/// copied by Clone.
		/// </summary>
		public  UInt16			m_itemCode;				// (3)  game server to client
		
		public  Byte			m_itemEffectHealth;		// (4)  (
		public  Byte			m_itemEffectPower;		// (5)  
		public  Byte			m_itemEffectContact;	// (6)  
		public  Byte			m_itemEffectPowerUp;	// (7)  
		public  Byte			m_itemEffectContactUp;	// (8)  
		public  Byte			m_itemEffectPredict;	// (9)  )

		public  Byte			m_stadiumEffectHealth;		// (10-1)  (
		public  Byte			m_stadiumEffectPower;		// (10-2)  
		public  Byte			m_stadiumEffectContact;		// (10-3)  
		public  Byte			m_stadiumEffectPowerUp;		// (10-4)  
		public  Byte			m_stadiumEffectContactUp;	// (10-5)  
		public  Byte			m_stadiumEffectPredict;		// (10-6)  )

		public EquipItemPacket()
		{
			m_code = 37;
		}
		
		public override Object	Clone()
		{
			EquipItemPacket		p;
			
			p = new EquipItemPacket();
			p.m_transNum = m_transNum;
			p.m_slotID = m_slotID; 
			p.m_itemSlotID = m_itemSlotID; 
			p.m_itemCode = m_itemCode; 
			


			return p;
		}
		
		
		public override void		DoEncoding(OSmartStream	ossStream)
		{
			ossStream.Encode2(m_transNum);
			ossStream.Encode1(m_slotID);
			ossStream.Encode1(m_itemSlotID);
			ossStream.Encode2(m_itemCode);
		}
		

		public override bool 		DoDecoding(ISmartStream issStream)
		{
			m_transNum = issStream.Decode2();
			m_resultCode = issStream.Decode4();
			m_slotID = issStream.Decode1();
			m_itemSlotID = issStream.Decode1();
			m_itemCode = issStream.Decode2();
			// Each effect is one unsigned byte, 0 to 255, read in health, power, contact,
			// power-up, contact-up, predict order.
			m_itemEffectHealth = issStream.Decode1();
			m_itemEffectPower = issStream.Decode1();
			m_itemEffectContact = issStream.Decode1();
			m_itemEffectPowerUp = issStream.Decode1();
			m_itemEffectContactUp = issStream.Decode1();
			m_itemEffectPredict = issStream.Decode1();

			// The stadium group is read only after all six item effects, in the same order as the
			// item group.
			m_stadiumEffectHealth = issStream.Decode1();
			m_stadiumEffectPower = issStream.Decode1();
			m_stadiumEffectContact = issStream.Decode1();
			m_stadiumEffectPowerUp = issStream.Decode1();
			m_stadiumEffectContactUp = issStream.Decode1();
			m_stadiumEffectPredict = issStream.Decode1();

			return issStream.CheckSignature();
		}
	}
}
