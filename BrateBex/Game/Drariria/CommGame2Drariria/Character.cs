/*
 * Models a player character, the slot that may hold one, and a character template, each readable
 * from and writable to a SimpleStream. Character keeps its persisted state in a nested
 * CharacterImpl, whose OnSerialize and OnDeSerialize fix the wire order. Character adds local
 * match-up values, a lock for the inventory dictionary, and thin request methods that forward to a
 * DraririaProxyServer tagged with the character's slot ID. Internal setters let the proxy layer
 * patch stats and inventory without a full re-decode. CharacterSlot decodes an optional Character
 * and builds it with the slot's ID, and its SetServer passes the server on, which must happen
 * before any request method is called.
 */
using System;
using System.Collections.Generic;
using BrateBex.Foundation.Network.NWI;
using SimpleStreamSerializable = BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable;
using SerializableEncoder = BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder;
using SerializableDecoder = BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// 캐릭터 정보.
	/// </summary>
	public class Character : ObjectInfo, INwiSerializable
	{
		/// <summary>
		/// Null until SetServer runs; every request method dereferences it, so calling one earlier
		/// throws NullReferenceException.
		/// </summary>
		private DraririaProxyServer m_server = null;
		/// <summary>
		/// Set once by the constructor and sent as the first argument of each slot-specific
		/// request, so it tells the server which character the request applies to.
		/// </summary>
		private byte m_slotID;
		/// <summary>
		/// Not part of the serialized data; both SetHP and SetMatchUpAbility write it, so whichever
		/// ran last decides what HP returns.
		/// </summary>
		private int m_hitPoint;
		/// <summary>
		/// Local only: MatchUpPower and MatchUpContact are set together by SetMatchUpAbility and
		/// are never encoded.
		/// </summary>
		private byte m_matchUpPower;
		private byte m_matchUpContact;

		/// <summary>
		/// Holds every serialized field; the properties read straight from it and the internal
		/// Update/Adjust methods write into it.
		/// </summary>
		CharacterImpl m_impl = new CharacterImpl();
		/// <summary>
		/// Lock object for the inventory and item-slot dictionaries; the two copy getters and the
		/// inventory mutators take it, while the item-effect getters, GetItemsInInventory and
		/// serialization read m_inventories without it.
		/// </summary>
		string m_lockData = "lock_character_data";

		/// <summary>
		/// Constructor
		/// </summary>
		public Character(byte slotID)
		{
			// CharacterSlot's decoder passes its own decoded slot ID here, so a decoded character
			// and its slot agree on the ID.
			m_slotID = slotID;
		}

		#region public class fields
		/// <summary>
        /// 캐릭터SN (ReadOnly).
        /// </summary>
		public uint CharacterSN
        {
            get { return this.m_impl.m_characterSN; }
        }

		/// <summary>
		/// 캐릭터 템플릿코드.
		/// </summary>
		public byte CTCode
		{
			get { return this.m_impl.m_CTCode; }
			set
			{
				this.m_impl.m_CTCode = value;
                // Bit 2u of the inherited m_dataFlag records that CTCode was assigned;
                // IsCTCodeValid tests that bit and InvalidateCTCode clears it without touching the
                // stored code.
                this.m_dataFlag |= 2u;
			}
		}

		/// <summary>
		/// CT코드가 설정되어 있는지 여부.
		/// </summary>
		public bool IsCTCodeValid { get { return ((this.m_dataFlag & 2u) > 0) ? true : false; } }

		/// <summary>
		/// 현재 레벨 (ReadOnly).
		/// </summary>
		public byte Level
		{
			get { return this.m_impl.m_level; }
		}

		/// <summary>
		/// 현재 포인트 (ReadOnly: 전체포인트 - Exp).
		/// </summary>
        public uint Exp
		{
			get { return this.m_impl.m_exp; }
		}

		/// <summary>
        /// 다음 레벨가능 포인트 (ReadOnly).
		/// </summary>
        public uint ExpMax
		{
			get { return this.m_impl.m_expMax; }
		}

		/// <summary>
		/// Health (= 체력).
		/// </summary>
		public byte Health
		{
			get { return this.m_impl.m_health; }
		}

		/// <summary>
		/// Power (= 파워).
		/// </summary>
		public byte Power
		{
			get { return this.m_impl.m_power; }
		}

		/// <summary>
		/// Contact (= 컨택).
		/// </summary>
		public byte Contact
		{
			get { return this.m_impl.m_contact; }
		}

		/// <summary>
		/// 잔여 능력치 포인트 (ReadOnly).
		/// </summary>
		public byte SkillPoint
		{
			get { return this.m_impl.m_skillPoint; }
		}

		/// <summary>
		/// LeftPitcher (ReadOnly).
		/// </summary>
		public bool LeftPitcher
		{ 
			get
			{
				// m_leftOrRight packs handedness as bits, 0x01 for pitching left and 0x02 for
				// hitting left, so a value of 3 makes both LeftPitcher and LeftHitter true and 0
				// makes both false.
				return ((this.m_impl.m_leftOrRight & 0x01) > 0) ? true : false;
			}
		}

		/// <summary>
		/// LeftHitter (ReadOnly).
		/// </summary>
		public bool LeftHitter
		{
			get
			{
				return ((this.m_impl.m_leftOrRight & 0x02) > 0) ? true : false;
			}
		}

		/// <summary>
		/// 최근 플레이게임 날짜 (ReadOnly).
		/// </summary>
		public DateTime LastPlayedDate
		{
			get
			{
				// The packed ulong keeps the year in bits 48–63, month in 40–47, day in 32–39,
				// hour in 16–31, minute in 8–15 and second in 0–7, so a low byte of 0x0E yields
				// second 14. Unlike Converter.GetDateTime, which returns a default DateTime on bad
				// input, this getter lets the DateTime constructor throw
				// ArgumentOutOfRangeException when a field is out of range, such as month 0.
				int year = (int)((this.m_impl.m_lastPlayedDate >> 48) & 0xFFFF);
				int month = (int)((this.m_impl.m_lastPlayedDate >> 40) & 0xFF);
				int day = (int)((this.m_impl.m_lastPlayedDate >> 32) & 0xFF);
				int hour = (int)((this.m_impl.m_lastPlayedDate >> 16) & 0xFFFF);
				int minute = (int)((this.m_impl.m_lastPlayedDate >> 8) & 0xFF);
				int second = (int)(this.m_impl.m_lastPlayedDate & 0xFF);
				return new DateTime(year, month, day, hour, minute, second);
			}
		}

		/// <summary>
		/// 최근 플레이게임 날짜(Ulong 변환값) (ReadOnly).
		/// </summary>
		public ulong LastPlayedDateAsUlong
		{
			get
			{
				// Returns the packed value unchanged, without the range checks that the
				// LastPlayedDate conversion applies.
				return this.m_impl.m_lastPlayedDate;
			}
		}

		/// <summary>
		/// 아이템사용 Even타임 Health (ReadOnly).
		/// </summary>
		public byte ItemEffectHealth
		{
			get { return this.m_impl.m_itemEffectHealth; }
		}

		/// <summary>
		/// 아이템사용 Even타임 Power (ReadOnly).
		/// </summary>
		public byte ItemEffectPower
		{
			get { return this.m_impl.m_itemEffectPower; }
		}

		/// <summary>
		/// 아이템사용 Even타임 Contact (ReadOnly).
		/// </summary>
		public byte ItemEffectContact
		{
			get { return this.m_impl.m_itemEffectContact; }
		}

		/// <summary>
		/// 아이템사용 PowerUp (ReadOnly).
		/// </summary>
		public uint ItemEffectPowerUp
		{
			get
			{
				Inventory inven = null;
				uint val = 0;
				// The total is the stored power-up effect plus every held ITEM_POWER_UP unit,
				// timed and untimed; a stored effect of 2 with 3 untimed and 1 timed unit gives 6.
				// With no such inventory entry, only the stored effect is returned.
				if (this.m_impl.m_inventories.TryGetValue((ushort)ITEM_CODE.ITEM_POWER_UP, out inven))
				{
					val = inven.GetTotalNoTimeItemQuantity() + inven.GetTotalTimeItemQuantity();
				}

				return this.m_impl.m_itemEffectPowerUp + val;
			}
		}
		
		/// <summary>
		/// 아이템사용 ContactUp (ReadOnly).
		/// </summary>
		public uint ItemEffectContactUp
		{
			get
			{
				Inventory inven = null;
				uint val = 0;
				// Same sum as ItemEffectPowerUp, but using the ITEM_CONTACT_UP inventory entry.
				if (this.m_impl.m_inventories.TryGetValue((ushort)ITEM_CODE.ITEM_CONTACT_UP, out inven))
				{
					val = inven.GetTotalNoTimeItemQuantity() + inven.GetTotalTimeItemQuantity();
				}

				return this.m_impl.m_itemEffectContactUp + val;
			}
		}

		/// <summary>
		/// 아이템사용 Predict (ReadOnly).
		/// </summary>
		public uint ItemEffectPredict
		{
			get
			{
				Inventory inven = null;
				uint val = 0;
				// Same sum as ItemEffectPowerUp, but using the ITEM_PREDICT inventory entry.
				if (this.m_impl.m_inventories.TryGetValue((ushort)ITEM_CODE.ITEM_PREDICT, out inven))
				{
					val = inven.GetTotalNoTimeItemQuantity() + inven.GetTotalTimeItemQuantity();
				}

				return this.m_impl.m_itemEffectPredict + val;
			}
		}

		/// <summary>
		/// 스타디움사용 Even타임 Health (ReadOnly).
		/// </summary>
		public byte StadiumEffectHealth
		{
			get { return this.m_impl.m_stadiumEffectHealth; }
		}

		/// <summary>
		/// 스타디움사용 Even타임 Power (ReadOnly).
		/// </summary>
		public byte StadiumEffectPower
		{
			get { return this.m_impl.m_stadiumEffectPower; }
		}

		/// <summary>
		/// 스타디움사용 Even타임 Contact (ReadOnly).
		/// </summary>
		public byte StadiumEffectContact
		{
			get { return this.m_impl.m_stadiumEffectContact; }
		}

		/// <summary>
		/// 스타디움사용 PowerUp (ReadOnly).
		/// </summary>
		public byte StadiumEffectPowerUp
		{
			get
			{
				// Unlike the item-effect counterparts, the stadium values come only from the
				// stored byte, with no inventory quantity added.
				return this.m_impl.m_stadiumEffectPowerUp;
			}
		}
		
		/// <summary>
		/// 스타디움사용 ContactUp (ReadOnly).
		/// </summary>
		public byte StadiumEffectContactUp
		{
			get
			{
				return this.m_impl.m_stadiumEffectContactUp;
			}
		}

		/// <summary>
		/// 스타디움사용 Predict (ReadOnly).
		/// </summary>
		public byte StadiumEffectPredict
		{
			get
			{
				return this.m_impl.m_stadiumEffectPredict;
			}
		}

		/// <summary>
		/// 아이템 목록 (ReadOnly, ItemCode, 인벤토리목록).
		/// </summary>
		public Dictionary<ushort, Inventory> Inventories
		{
			get
			{
				// Builds a new dictionary under the lock so callers can enumerate it while the
				// mutators change m_inventories; the Inventory values are the same objects the
				// character holds, so changing one changes the character's inventory.
				Dictionary<ushort, Inventory> dict = new Dictionary<ushort, Inventory>();

				lock (m_lockData)
				{
					foreach (KeyValuePair<ushort, Inventory> i in m_impl.m_inventories)
					{
						dict.Add(i.Key, i.Value);
					}
				}

				return dict;
			}
		}

		/// <summary>
		/// 아이템 착용 슬롯목록 (ReadOnly).
		/// </summary>
		public Dictionary<ITEM_SLOT_ID, ItemSlot> ItemSlots
		{
			get
			{
				// Same snapshot approach as Inventories: a fresh dictionary filled from
				// m_itemSlots while the lock is held.
				Dictionary<ITEM_SLOT_ID, ItemSlot> dict = new Dictionary<ITEM_SLOT_ID, ItemSlot>();

				lock (m_lockData)
				{
					foreach (KeyValuePair<ITEM_SLOT_ID, ItemSlot> i in m_impl.m_itemSlots)
					{
						dict.Add(i.Key, i.Value);
					}
				}

				return dict;
			}
		}
		/// <summary>
		/// 캐릭터의 HP (ReadOnly).
		/// </summary>
		public int HP
		{
			// After SetMatchUpAbility, this returns the matched-up AI's hit points rather than the
			// value from SetHP.
			get { return m_hitPoint; }
		}
		/// <summary>
		/// 매치업된 AI의 Power
		/// </summary>
		public byte MatchUpPower
		{
			get { return m_matchUpPower; }
		}
		/// <summary>
		/// 매치업된 AI의 Contact
		/// </summary>
		public byte MatchUpContact
		{
			get { return m_matchUpContact; }
		}
		#endregion

		#region public class functions
		/// <summary>
		///  CT코드 무효화 처리함수.
		/// </summary>
		public void InvalidateCTCode()
		{
            // Clears only the flag bit; the stored CTCode byte stays and CTCode still returns it,
            // so only IsCTCodeValid reflects the change.
            this.m_dataFlag &= ~2u;
		}
		#endregion

		#region internal class functions
		internal void SetServer(DraririaProxyServer server)
		{
			// CharacterSlot.SetServer calls this for the character it holds.
			this.m_server = server;
		}
		internal void SetLastPlayedDate(ulong val)
		{
			// Expects the same packed layout that LastPlayedDate unpacks.
			m_impl.m_lastPlayedDate = val;
		}
		/// <summary>
		/// HP값을 설정한다
		/// </summary>
		internal void SetHP(int hitPoint)
		{
			m_hitPoint = hitPoint;
		}
		internal void AdjustSkillValueWithPoint(byte healthDelta, byte powerDelta, byte contactDelta, byte skillPoint)
		{
			// The three stats grow by the deltas, but skillPoint is replaced with the absolute
			// value given; in an unchecked context byte addition wraps, so health 250 plus delta
			// 10 stores 4.
			m_impl.m_health += healthDelta;
			m_impl.m_power += powerDelta;
			m_impl.m_contact += contactDelta;
			m_impl.m_skillPoint = skillPoint;
		}
		internal void AdjustPointValue(uint expDelta, byte level, uint expMax, byte skillPoint)
		{
			// Only exp is accumulated; level, expMax and skillPoint are replaced outright, so
			// these three must already hold their final values.
			m_impl.m_exp += expDelta;
			m_impl.m_level = level;
			m_impl.m_expMax = expMax;
			m_impl.m_skillPoint = skillPoint;
		}
		internal void UpdateItemEffectData(byte health, byte power, byte contact,
											byte powerUp, byte contactUp, byte predict)
		{
			// Stores the raw effect bytes; the PowerUp, ContactUp and Predict getters later add
			// the matching inventory quantities on top of these.
			m_impl.m_itemEffectHealth = health;
			m_impl.m_itemEffectPower = power;
			m_impl.m_itemEffectContact = contact;
			m_impl.m_itemEffectPowerUp = powerUp;
			m_impl.m_itemEffectContactUp = contactUp;
			m_impl.m_itemEffectPredict = predict;
		}
		internal void UpdateItemPC(byte power, byte contact)
		{
			// Overwrites only the item power and contact effects, leaving the item health effect
			// and the PowerUp, ContactUp and Predict values as they were.
			m_impl.m_itemEffectPower = power;
			m_impl.m_itemEffectContact = contact;
		}
		internal void UpdateStadiumEffectData(byte health, byte power, byte contact,
											byte powerUp, byte contactUp, byte predict)
		{
			// Replaces all six stadium effects at once; their getters return these bytes
			// unchanged.
			m_impl.m_stadiumEffectHealth = health;
			m_impl.m_stadiumEffectPower = power;
			m_impl.m_stadiumEffectContact = contact;
			m_impl.m_stadiumEffectPowerUp = powerUp;
			m_impl.m_stadiumEffectContactUp = contactUp;
			m_impl.m_stadiumEffectPredict = predict;
		}
		/// <summary>
		/// HPC 값을 리플래시한다
		/// </summary>
		internal void UpdateHPC(byte health, byte power, byte contact)
		{
			// Unlike AdjustSkillValueWithPoint, these are absolute values, and skill points and
			// handedness are left untouched.
			m_impl.m_health = health;
			m_impl.m_power = power;
			m_impl.m_contact = contact;
		}		
		internal void UpdateData(byte health, byte power, byte contact, byte skillPoint, byte leftOrRight)
		{
			// Full refresh of the base stats together with skill points and the handedness bits
			// that LeftPitcher and LeftHitter read.
			m_impl.m_health = health;
			m_impl.m_power = power;
			m_impl.m_contact = contact;
			m_impl.m_skillPoint = skillPoint;
			m_impl.m_leftOrRight = leftOrRight;
		}
		internal void SetSkillPoint(byte skillPoint)
		{
			m_impl.m_skillPoint = skillPoint;
		}
		/// <summary>
		/// 타임없는 아이템 인벤에서 수량만큼 삭제한다.
		/// </summary>
		internal void RemoveNoTimeItem(ushort itemCode, uint quantity)
		{
			lock (m_lockData)
			{
				Inventory inven = null;
				// An item code with no inventory entry is ignored.
				if (m_impl.m_inventories.TryGetValue(itemCode, out inven))
				{
					inven.RemoveNoTimeItem(quantity);

					//  인벤에 아이템이 남아있지 않으면 삭제해준다.
					if (inven.GetTotalTimeItemQuantity() == 0 && inven.GetTotalNoTimeItemQuantity() == 0)
					{
						m_impl.m_inventories.Remove(itemCode);
					}
				}
			}
		}
		/// <summary>
		/// 타임있는 아이템 수량만큼 인벤에서 삭제한다.
		/// </summary>
		internal void ExpireTimeItem(uint purchaseOrderSN, ushort itemCode, uint quantity)
		{
			lock (m_lockData)
			{
				Inventory inven = null;
				// Passes purchaseOrderSN with the quantity to Inventory.RemoveTimeItem; an item
				// code with no inventory entry is ignored.
				if (m_impl.m_inventories.TryGetValue(itemCode, out inven))
				{
					//  인벤에 아이템 수량만큼 삭제한다.
					inven.RemoveTimeItem(purchaseOrderSN, quantity);

					//  인벤에 아이템이 남아있지 않으면 삭제해준다.
					if (inven.GetTotalTimeItemQuantity() == 0 && inven.GetTotalNoTimeItemQuantity() == 0)
					{
						m_impl.m_inventories.Remove(itemCode);
					}
				}
			}
		}
		/// <summary>
		/// 인벤토리를 갱신한다.
		/// </summary>
		internal void UpdateInventory(Dictionary<ushort, Inventory> inventories)
		{
			lock (m_lockData)
			{
				foreach (KeyValuePair<ushort, Inventory> l in inventories)
				{
					Inventory inven = null;
					// An existing code is merged into the held Inventory through Add, so
					// quantities accumulate rather than being replaced; a new code stores the
					// caller's Inventory object itself, so later changes through either dictionary
					// affect both.
					if (m_impl.m_inventories.TryGetValue(l.Key, out inven))
					{
						inven.Add(l.Value);
					}
					else
					{
						m_impl.m_inventories.Add(l.Key, l.Value);
					}
				}
			}
		}
		internal void RemoveInventory(ushort itemCode)
		{
			lock (m_lockData)
			{
				// Drops the whole entry whatever quantities remain; Dictionary.Remove on a missing
				// key just returns false.
				m_impl.m_inventories.Remove(itemCode);
			}
		}
		/// <summary>
		/// 매치업 처리된 AI의 HP, Power, Contact를 설정한다
		/// </summary>
		internal void SetMatchUpAbility(int hp, byte power, byte contact)
		{
			// Overwrites the same m_hitPoint that SetHP writes, so HP afterwards reports the AI's
			// hit points.
			m_hitPoint = hp;
			m_matchUpPower = power;
			m_matchUpContact = contact;
		}
		#endregion

		#region interface member implementation of INwiSerializable
		public bool Serialize(SimpleStream stream)
		{
			return m_impl.Serialize(stream);
		}

		public bool DeSerialize(SimpleStream stream)
		{
			return m_impl.DeSerialize(stream);
		}
		#endregion

		#region public class functions (요청처리 함수)
		public void BuyGoods(ushort goodsCode)
		{
			// The requests in this region only call the proxy server, tagged with m_slotID; none
			// of them changes this object's state.
			m_server.BuyGoods(m_slotID, goodsCode);
		}

		/// <summary>
		/// 아이템 구입(IAP전문)
		/// </summary>
		public void BuyGoodsIap(ushort goodsCode, string IapData)
		{
			m_server.BuyGoodsIap(m_slotID, goodsCode, IapData);
		}
		public void UseItem(ushort itemCode, uint quantity)
		{
			m_server.UseItem(m_slotID, itemCode, quantity);
		}
		public void UseSkill(SKILL_TYPE skillType, uint quantity)
		{
			// Skills travel through the same UseItem request, with the SKILL_TYPE value cast to
			// ushort in the item-code position.
			m_server.UseItem(m_slotID, (ushort)skillType, quantity);
		}
		public void EquipItem(ITEM_SLOT_ID itemSlotID, ushort itemCode)
		{
			m_server.EquipItem(m_slotID, (byte)itemSlotID, itemCode);
		}
		public void BuySlotItem(ushort goodsCode, ITEM_SLOT_ID itemSlotID)
		{
			m_server.BuySlotItem(m_slotID, goodsCode, (byte)itemSlotID);
		}
		/// <summary>
		/// 슬롯 아이템 구입(IAP 전문)
		/// </summary>
		public void BuySlotItemIap(ushort goodsCode, ITEM_SLOT_ID itemSlotID, string IapData)
		{
			m_server.BuySlotItemIap(m_slotID, goodsCode, (byte)itemSlotID, IapData);
		}
		public void ChangeSkillValue(byte healthDelta, byte powerDelta, byte contactDelta)
		{
			// Only sends the deltas; AdjustSkillValueWithPoint is the internal method that applies
			// such deltas to the local stats.
			m_server.ChangeSkillValue(m_slotID, healthDelta, powerDelta, contactDelta);
		}
		public void ObtainCharacterPoint(uint expDelta)
		{
			m_server.ObtainCharacterPoint(m_slotID, expDelta);
		}
		public void SetRecord(byte chrHealth, byte chrPower, byte chrContact,
                        byte itemEffectHealth, byte itemEffectPower, byte itemEffectContact,
                        sbyte userEffectHealth, sbyte userEffectPower, sbyte userEffectContact,
                        ushort hrTotalCnt, ushort hrNoticedCnt, ushort hrCyclingCnt, ushort hrCrashCnt, ushort hrComboCnt,
                        ushort foulCnt, ushort bestDist, uint bestScore,
                        Dictionary<ushort, uint> itemQuantity, ushort itemCode)
		{
            // SetUserRecord takes the slot ID in the middle, after the user effect values and
            // before hrTotalCnt, so changing parameters here needs care with the positional order.
            m_server.SetUserRecord(chrHealth, chrPower, chrContact, itemEffectHealth, itemEffectPower, itemEffectContact,
                                                                    userEffectHealth, userEffectPower, userEffectContact,
                                                                    m_slotID, hrTotalCnt, hrNoticedCnt, hrCyclingCnt, hrCrashCnt, hrComboCnt,
                                                                    foulCnt, bestDist, bestScore, itemQuantity, itemCode);
		}
		#endregion

		#region public class functions (Gameflow 제안 함수)
		public void SetReady()
		{
			// The gameflow calls in this region pass no m_slotID; the server call takes only the
			// payload.
			m_server.SetReady();
		}

		public void PlayPitching(PitchingData data)
		{
			m_server.PlayPitching(data);
		}
		
		public void PlaySwing(SwingData data)
		{
            m_server.PlaySwing(data);
		}

		public void PlayNoticedHR(NoticedHRData data)
		{
            m_server.PlayNoticedHR(data);
		}
		
		public void PlayResult(ResultData data)
		{
            m_server.PlayResult(data);
		}
		#endregion
		public List<Inventory> GetItemsInInventory(ITEM_TYPE itemType)
		{
			// Filters by item type through the ItemShop singleton's catalog; inventory codes
			// missing from ItemShop.Instance.Items are skipped, and the list holds the character's
			// own Inventory objects. It reads m_inventories without taking m_lockData.
			List<Inventory> retVal = new List<Inventory>();

			ItemShop itemShop = ItemShop.Instance;

			foreach (KeyValuePair<ushort, Inventory> kv in m_impl.m_inventories)
			{
				Item item = null;
				if (itemShop.Items.TryGetValue(kv.Key, out item))
				{
					if (item.ItemTypeCode == itemType)
					{
						retVal.Add(kv.Value);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// 구조체 (CharacterImpl).
		/// </summary>
		class CharacterImpl : SimpleStreamSerializable
		{
			/// <summary>
			/// OnSerialize writes these fields and OnDeSerialize reads them in the same fixed
			/// order, so adding or reordering a field means changing both methods together.
			/// </summary>
			public uint m_characterSN;
			public byte m_CTCode;
			public byte m_level;
            public uint m_exp;
            public uint m_expMax;
			public byte m_health;
			public byte m_power;
			public byte m_contact;
			public byte m_skillPoint;
			public byte m_leftOrRight = 0;
			/// <summary>
			/// Packed date and time in the layout LastPlayedDate unpacks, carried on the wire as 8
			/// bytes.
			/// </summary>
			public ulong m_lastPlayedDate;
			public byte m_itemEffectHealth;
			public byte m_itemEffectPower;
			public byte m_itemEffectContact;
			public byte m_itemEffectPowerUp;
			public byte m_itemEffectContactUp;
			public byte m_itemEffectPredict;
			public byte m_stadiumEffectHealth;
			public byte m_stadiumEffectPower;
			public byte m_stadiumEffectContact;
			public byte m_stadiumEffectPowerUp;
			public byte m_stadiumEffectContactUp;
			public byte m_stadiumEffectPredict;
			public Dictionary<ushort, Inventory> m_inventories = new Dictionary<ushort, Inventory>();
			public Dictionary<ITEM_SLOT_ID, ItemSlot> m_itemSlots = new Dictionary<ITEM_SLOT_ID, ItemSlot>();

			/// <summary>
            /// Constructor
			/// </summary>
			public CharacterImpl()
				: base((ushort)SERIALIZABLE_UID.CHARACTER, 1, 1)
			{

			}

			/// <summary>
			/// Encode widths follow the field types: Encode1 for bytes, Encode4 for uints and
			/// Encode8 for the packed date; any exception becomes a false return.
			/// </summary>
			protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
			{
				try
				{
					//  메시지 인코딩 시작.

					encoder.Encode4(m_characterSN);
					encoder.Encode1(m_CTCode);
					encoder.Encode1(m_level);
					encoder.Encode4(m_exp);
					encoder.Encode4(m_expMax);
					encoder.Encode1(m_health);
					encoder.Encode1(m_power);
					encoder.Encode1(m_contact);
					encoder.Encode1(m_skillPoint);
					encoder.Encode1(m_leftOrRight);
					encoder.Encode8(m_lastPlayedDate);
					encoder.Encode1(m_itemEffectHealth);
					encoder.Encode1(m_itemEffectPower);
					encoder.Encode1(m_itemEffectContact);
					encoder.Encode1(m_itemEffectPowerUp);
					encoder.Encode1(m_itemEffectContactUp);
					encoder.Encode1(m_itemEffectPredict);
					encoder.Encode1(m_stadiumEffectHealth);
					encoder.Encode1(m_stadiumEffectPower);
					encoder.Encode1(m_stadiumEffectContact);
					encoder.Encode1(m_stadiumEffectPowerUp);
					encoder.Encode1(m_stadiumEffectContactUp);
					encoder.Encode1(m_stadiumEffectPredict);
					// Each collection is prefixed by a one-byte count, after which each element
					// serializes itself straight into the stream in dictionary enumeration order.
					encoder.Encode1((byte)m_inventories.Count);
					foreach (KeyValuePair<ushort, Inventory> kv in m_inventories)
					{
						kv.Value.Serialize(stream);
					}
					encoder.Encode1((byte)m_itemSlots.Count);
					foreach (KeyValuePair<ITEM_SLOT_ID, ItemSlot> l in m_itemSlots)
					{
						l.Value.Serialize(stream);
					}

					encoder.CheckFunction();

					//  메시지 인코딩 끝.
				}
				catch (System.Exception)
				{
					return false;
				}

				//  처리됨 반환.
				return true;
			}

			protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
			{
				try
				{
					// Clearing first makes a repeated decode replace the collections instead of
					// adding to them.
					m_inventories.Clear();
					m_itemSlots.Clear();

					//  메시지 디코딩 시작.

					m_characterSN = decoder.Decode4();
					m_CTCode = decoder.Decode1();
					m_level = decoder.Decode1();
					m_exp = decoder.Decode4();
					m_expMax = decoder.Decode4();
					m_health = decoder.Decode1();
					m_power = decoder.Decode1();
					m_contact = decoder.Decode1();
					m_skillPoint = decoder.Decode1();
					m_leftOrRight = decoder.Decode1();
					m_lastPlayedDate = decoder.Decode8();
					m_itemEffectHealth = decoder.Decode1();
					m_itemEffectPower = decoder.Decode1();
					m_itemEffectContact = decoder.Decode1();
					m_itemEffectPowerUp = decoder.Decode1();
					m_itemEffectContactUp = decoder.Decode1();
					m_itemEffectPredict = decoder.Decode1();
					m_stadiumEffectHealth = decoder.Decode1();
					m_stadiumEffectPower = decoder.Decode1();
					m_stadiumEffectContact = decoder.Decode1();
					m_stadiumEffectPowerUp = decoder.Decode1();
					m_stadiumEffectContactUp = decoder.Decode1();
					m_stadiumEffectPredict = decoder.Decode1();
					// Inventories are keyed by the decoded ItemCode; a duplicate code makes
					// Dictionary.Add throw, which the catch turns into a false result with the
					// earlier fields already overwritten.
					byte inventoryCnt = decoder.Decode1();
					for (byte i = 0; i < inventoryCnt; i++)
					{
						Inventory inven = new Inventory();
						inven.DeSerialize(stream);
						m_inventories.Add(inven.ItemCode, inven);
					}
					byte itemSlotCnt = decoder.Decode1();
					for (byte j = 0; j < itemSlotCnt; j++)
					{
						ItemSlot itemSlot = new ItemSlot();
						itemSlot.DeSerialize(stream);
						// Item slots are keyed by the decoded SlotID, and a duplicate slot ID is
						// handled the same way.
						m_itemSlots.Add(itemSlot.SlotID, itemSlot);
					}

					//  메시지 디코딩 끝.
				}
				catch (System.Exception)
				{
					return false;
				}

				//  처리됨 반환.
                return decoder.IsValid();
			}
		}
	}

	/// <summary>
	/// 캐릭터 슬롯.
	/// </summary>
    public class CharacterSlot : ObjectInfo, INwiSerializable
	{
		CharacterSlotImpl m_impl = new CharacterSlotImpl();

		/// <summary>
		/// 생성자.
		/// </summary>
		public CharacterSlot()
		{
		}
		#region public class fields
		/// <summary>
		/// 슬롯ID (ReadOnly).
		/// </summary>
		public byte SlotID
		{
			get
			{
				return m_impl.m_slotID;
			}
		}

		/// <summary>
		/// 캐릭터 (ReadOnly, 없으면 null).
		/// </summary>
		public Character Character
		{
			get
			{
				// Null when the decoded presence byte was zero, or before any decode or
				// SetCharacterInfo call.
				return m_impl.m_character;
			}
		}
		#endregion
		#region internal class functions
		internal void SetServer(DraririaProxyServer server)
		{
			// An empty slot has nothing to forward; for a filled slot this must run after
			// DeSerialize, because decoding creates a fresh Character with no server.
			if (null != this.m_impl.m_character)
				this.m_impl.m_character.SetServer(server);
		}
		internal void SetCharacterInfo(Character character)
		{
			// Does not change the character's own slot ID, which was fixed when it was
			// constructed.
			m_impl.m_character = character;
		}
		internal void SetSlotID(byte slotID)
		{
			// Changes only the slot's ID; a held character keeps the slot ID it was constructed
			// with.
			this.m_impl.m_slotID = slotID;
		}
		#endregion

		#region interface member implementation of INwiSerializable
		public bool Serialize(SimpleStream stream)
		{
			return m_impl.Serialize(stream);
		}

		public bool DeSerialize(SimpleStream stream)
		{
			return m_impl.DeSerialize(stream);
		}
		#endregion

		class CharacterSlotImpl : SimpleStreamSerializable
		{
			public byte m_slotID;
			public Character m_character;

			public CharacterSlotImpl()
				: base((ushort)SERIALIZABLE_UID.CHARACTER_SLOT, 1, 1)
			{

			}

			protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
			{
				try
				{
					//  메시지 인코딩 시작.
					byte hasCharacter = (byte)(m_character == null ? 0 : 1);
					encoder.Encode1(m_slotID);
					// A presence byte of 1 is followed by the full character data and 0 by
					// nothing, which tells the decoder whether to read a Character.
					encoder.Encode1(hasCharacter);
					if (hasCharacter > 0)
					{
						m_character.Serialize(stream);
					}
					encoder.CheckFunction();

					//  메시지 인코딩 끝.
				}
				catch (System.Exception)
				{
					return false;
				}

				//  처리됨 반환.
				return true;
			}

			protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
			{
				try
				{
					//  메시지 디코딩 시작.
					m_slotID = decoder.Decode1();
					byte hasCharacter = decoder.Decode1();
					if (hasCharacter > 0)
					{
						// Built with the slot ID just decoded, so its requests are tagged with
						// this slot; its server stays null until SetServer.
						m_character = new Character(m_slotID);
						m_character.DeSerialize(stream);
					}
					else
					{
						// Resetting to null keeps a slot that is decoded again from holding on to
						// an old character.
						m_character = null;
					}

					//  메시지 디코딩 끝.
				}
				catch (System.Exception)
				{
					return false;
				}

				//  처리됨 반환.
				return decoder.IsValid();
			}
		}
	}

	/// <summary>
	/// 캐릭터 템플릿
	/// </summary>
    public class CharacterTemplate : SimpleStreamSerializable, INwiSerializable
	{
		byte m_CTCode;
		string m_CTName;
		byte m_health;
		byte m_power;
		byte m_contact;
		byte m_healthMax;
		byte m_powerMax;
		byte m_contactMax;
		byte m_spPerHealth;
		byte m_spPerPower;
		byte m_spPerContact;
		byte m_MBS1LimitLevel;
		byte m_MBS2LimitLevel;
		byte m_leftOrRight;
        /// <summary>
        /// Not part of the serialized form; filled only through AddPitchBall and not cleared by
        /// OnDeSerialize.
        /// </summary>
        List<Item> m_pitchBalls = new List<Item>();

		public CharacterTemplate()
			: base((ushort)SERIALIZABLE_UID.CHARACTER_TEMP, 1, 1)
		{ }

		protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
		{
			try
			{
				//  메시지 인코딩 시작.

				encoder.Encode1(m_CTCode);
				// The template name goes through EncodeString and DecodeString; every other
				// template field is a single byte in the order OnDeSerialize mirrors.
				encoder.EncodeString(m_CTName);
				encoder.Encode1(m_health);
				encoder.Encode1(m_power);
				encoder.Encode1(m_contact);
				encoder.Encode1(m_healthMax);
				encoder.Encode1(m_powerMax);
				encoder.Encode1(m_contactMax);
				encoder.Encode1(m_spPerHealth);
				encoder.Encode1(m_spPerPower);
				encoder.Encode1(m_spPerContact);
				encoder.Encode1(m_MBS1LimitLevel);
				encoder.Encode1(m_MBS2LimitLevel);
				encoder.Encode1(m_leftOrRight);

				encoder.CheckFunction();

				//  메시지 인코딩 끝.
			}
			catch (System.Exception)
			{
				return false;
			}

			//  처리됨 반환.
			return true;
		}

		protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
		{
			try
			{
				//  메시지 디코딩 시작.

				m_CTCode = decoder.Decode1();
				m_CTName = decoder.DecodeString();
				m_health = decoder.Decode1();
				m_power = decoder.Decode1();
				m_contact = decoder.Decode1();
				m_healthMax = decoder.Decode1();
				m_powerMax = decoder.Decode1();
				m_contactMax = decoder.Decode1();
				m_spPerHealth = decoder.Decode1();
				m_spPerPower = decoder.Decode1();
				m_spPerContact = decoder.Decode1();
				m_MBS1LimitLevel = decoder.Decode1();
				m_MBS2LimitLevel = decoder.Decode1();
				m_leftOrRight = decoder.Decode1();

				//  메시지 디코딩 끝.
			}
			catch (System.Exception)
			{
				return false;
			}

			//  처리됨 반환.
			return decoder.IsValid();
		}

		#region internal class functions
		internal void AddPitchBall(Item pitchBall)
		{
			// No duplicate check; the same Item added twice appears twice in AvailablePitchBalls.
			m_pitchBalls.Add(pitchBall);
		}
	    #endregion

		#region public class properties
        /// <summary>
        /// CT코드.
        /// </summary>
		public byte CTCode
		{
			get { return this.m_CTCode; }
		}

        /// <summary>
        /// CT명.
        /// </summary>
		public string CTName { get { return this.m_CTName; } }

        /// <summary>
        /// CT생성 Health.
        /// </summary>
		public byte Health
		{
			get { return this.m_health; }
		}

      /// <summary>
      /// CT생성 Power.
      /// </summary>
		public byte Power
		{
			get { return this.m_power; }
		}

      /// <summary>
      /// CT생성 Contact.
      /// </summary>
		public byte Contact
		{
			get { return this.m_contact; }
		}

       /// <summary>
	   /// Health 최대값 (Read Only).
	   ///   -  이 값이 0이면 Game Data가 비어있거나 로드 되어진것 없이 처리되는 문제인 것이다.
       /// </summary>
		public byte HealthMax
		{
			get { return this.m_healthMax; }
		}

       /// <summary>
       /// Power 최대값 (Read Only).
       /// </summary>
		public byte PowerMax
		{
			get { return this.m_powerMax; }
		}

       /// <summary>
       /// Contact 최대값 (Read Only).
       /// </summary>
		public byte ContactMax
		{
			get { return this.m_contactMax; }
		}

      /// <summary>
      /// Health 성장에 필요한 SP값.
      /// </summary>
		public byte SpPerHealth
		{
			get { return this.m_spPerHealth; }
		}

      /// <summary>
      /// Power 성장에 필요한 SP값.
      /// </summary>
		public byte SpPerPower
		{
			get { return this.m_spPerPower; }
		}

      /// <summary>
      /// Contact 성장에 필요한 SP값.
      /// </summary>
		public byte SpPerContact
		{
			get { return this.m_spPerContact; }
		}

      /// <summary>
      /// Lv.N 뱅글#1 발동을 위한 Lv (Read Only).
      /// </summary>
		public byte MBS1LimitLevel
		{
			get { return this.m_MBS1LimitLevel; }
		}

     /// <summary>
     /// Lv.N 뱅글#2 발동을 위한 Lv (Read Only).
     /// </summary>
		public byte MBS2LimitLevel
		{
			get { return this.m_MBS2LimitLevel; }
		}

      /// <summary>
      /// 좌, 우 투타설정 (Read Only).
      /// 비트 KBIT_LEFT_PITCHER(0x01)가 설정되어있으면 좌투.
      /// 비트 KBIT_LEFT_HITTER(0x02)가 설정되어있으면 좌타.
      /// </summary>
		public byte LeftOrRight
		{
			get { return this.m_leftOrRight; }
		}

       /// <summary>
       /// 사용가능한 투구(강제구종) Collection.
       /// </summary>
		public List<Item> AvailablePitchBalls
		{
			// Returns the live list rather than a copy, unlike Character.Inventories, so a
			// caller's changes affect the template.
			get { return this.m_pitchBalls; }
		}
		#endregion
	}
}
