/*
 * Defines the payload types and request and notification packets that a client exchanges with the
 * game server. Each request packet sets its packet code in its constructor. DoEncoding writes the
 * request fields, and DoDecoding reads the server's reply in a fixed order, usually transaction
 * number, result code, then reply fields, before returning CheckSignature. Notification packets
 * have empty encoders and only decode. Nested objects such as PitchingData, inventories and the
 * opponent User travel as an embedded buffer that is unpacked through a SimpleStream. Each Clone
 * copies exactly the fields its DoEncoding writes and leaves reply fields at their defaults.
 */
using System;
using System.Collections.Generic;
using BrateBex.Foundation.Network;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    #region InnerObject Structs

    /// <summary>
    /// One pitch's values, serialized field by field through the SimpleStream encoder so that it
    /// can be embedded as a buffer in PlayPitchingPacket.
    /// </summary>
    public class PitchingData : SimpleStream.SimpleStreamSerializable, INwiSerializable
    {
        private float m_time;
        private byte m_ball;
        private float m_velocity;

        private float m_locusX;
        private float m_locusY;

        /// <summary>
        /// Passes the protocol type and the major and minor version constants from Premier to the
        /// serializable base.
        /// </summary>
        public PitchingData()
            : base((int)Premier.COMMGAME2DRARIRIA_PROTOCOLS.CommGame2DraririaProtoType, (int)Premier.COMMGAME2DRARIRIA_PROTOCOLS.CommGame2DraririaMajorVersion,
                (int)Premier.COMMGAME2DRARIRIA_PROTOCOLS.CommGame2DraririaMinorVersion) { }

		/// <summary>
		/// Writes the fields in the order time, ball, velocity, locusX, locusY. OnDeSerialize reads
		/// them back in the same order, so reordering either method shifts every later field.
		/// </summary>
		protected override bool OnSerialize(SimpleStream.SerializableEncoder encoder, SimpleStream stream)
		{
			try
			{
				encoder.Encode4(m_time);
				encoder.Encode1(m_ball);
				encoder.Encode4(m_velocity);

				encoder.Encode4(m_locusX);
				encoder.Encode4(m_locusY);

				encoder.CheckFunction();
			}
			catch (Exception)
			{
				// Any encoder exception is turned into a false result instead of propagating to
				// the caller.
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the fields in the order OnSerialize wrote them. An exception gives false.
		/// Otherwise the result is whatever the decoder's IsValid reports after the reads.
		/// </summary>
		protected override bool OnDeSerialize(SimpleStream.SerializableDecoder decoder, SimpleStream stream)
		{
			try
			{
				m_time = decoder.Decode4AsSingle();
				m_ball = decoder.Decode1();
				m_velocity = decoder.Decode4AsSingle();

				m_locusX = decoder.Decode4AsSingle();
				m_locusY = decoder.Decode4AsSingle();
			}
			catch (Exception)
			{
				return false;
			}
			return decoder.IsValid();
		}

        public float Time
        {
            get { return m_time; }
            set { m_time = value; }
        }
        public byte Ball
        {
            get { return m_ball; }
            set { m_ball = value; }
        }
        public float Velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; }
        }

        public float LocusX
        {
            get { return m_locusX; }
            set { m_locusX = value; }
        }
        public float LocusY
        {
            get { return m_locusY; }
            set { m_locusY = value; }
        }
    }

    /// <summary>
    /// Holds a goods code and a purchase timestamp packed into one 64-bit value, which is unpacked
    /// into a DateTime only when it is read.
    /// </summary>
    public class PurchaseOrder
    {
        public PurchaseOrder(ulong purchasedDate, ushort goodsCode)
        {
            m_purchasedDate = purchasedDate;
            m_goodsCode = goodsCode;
        }

        /// <summary>
        /// Unpacks the date from fixed bit ranges: year from bits 48–63, month from 40–47, day from
        /// 32–39, hour from 16–31, minute from 8–15 and second from 0–7. For example, 0x0C in bits
        /// 40–47 gives month 12.
        /// </summary>
        public DateTime PurchasedDate
        {
            get
            {
                int year = (int)((m_purchasedDate >> 48) & 0xFFFF);
                int month = (int)((m_purchasedDate >> 40) & 0xFF);
                int day = (int)((m_purchasedDate >> 32) & 0xFF);
                int hour = (int)((m_purchasedDate >> 16) & 0xFFFF);
                int minute = (int)((m_purchasedDate >> 8) & 0xFF);
                int second = (int)((m_purchasedDate >> 0) & 0xFF);

                // DateTime rejects out-of-range parts with ArgumentOutOfRangeException. A packed
                // value of zero gives year 0 and month 0, so the getter throws on it.
                return new DateTime(year, month, day, hour, minute, second);
            }
        }
        public ushort GoodsCode { get { return m_goodsCode; } }

        private ulong m_purchasedDate;
        private ushort m_goodsCode;
    };

    #endregion InnerObject Structs

    #region Packets

    namespace Packet
    {
		/// <summary>
		/// Registration request. Unlike most requests here, it encodes no transaction number, and
		/// its reply carries only a result code.
		/// </summary>
		class RegisterUserPacket : CloneableSmartPacket
		{
			public RegisterUserPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_registerUser; }

			public uint m_resultCode = (uint)0;

			public byte m_typeCode;
			public string m_userID;
			public string m_pwd;
			public string m_nickname;
			public ushort m_countryCode;
			public string m_email;

			/// <summary>
			/// Copies every field the encoder writes. The result code is left at its default.
			/// </summary>
			public override object Clone() {
				return new RegisterUserPacket() { m_typeCode = m_typeCode, m_userID = m_userID, m_pwd = m_pwd, m_nickname = m_nickname,
						m_countryCode = m_countryCode, m_email = m_email };
			}

			/// <summary>
			/// The user ID and password are written as ANSI strings and the nickname as Unicode.
			/// The order is type code, ID, password, nickname, country code, then the optional
			/// email.
			/// </summary>
			override public void DoEncoding(OSmartStream ossStream) {
				ossStream.Encode1(m_typeCode);
				ossStream.EncodeStringToAnsi(m_userID);
				ossStream.EncodeStringToAnsi(m_pwd);
				ossStream.EncodeStringToUnicode(m_nickname);
				ossStream.Encode2(m_countryCode);
				// The email string is appended only when the type code equals the email user type.
				// Any other type code produces a message that ends after the country code.
				if ((int)COMMGAME2DRARIRIA_USER_TYPECODES.email == m_typeCode)
				{
					ossStream.EncodeStringToAnsi(m_email);
				}
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_resultCode = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Ready-state request. Only the transaction number is sent, and the reply returns the
		/// result code and the ready flag.
		/// </summary>
		class SetReadyPacket : CloneableSmartPacket
		{
			public SetReadyPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_setReady; }

			public uint m_resultCode = (uint)0;
			public byte m_isReady = (byte)0;

			public override object Clone()
			{
				return new SetReadyPacket() { m_transNum = m_transNum };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
			}
			/// <summary>
			/// Reads the reply in the order transaction number, 4-byte result code, 1-byte ready
			/// flag. The signature check decides the return value.
			/// </summary>
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				m_isReady = issStream.Decode1();

				return issStream.CheckSignature();
			}
		}

        /// <summary>
        /// Server notification that a user changed ready state. Its DoEncoding is empty because the
        /// packet is only received.
        /// </summary>
        class NotifyUserSetReadyPacket : SmartPacket
        {
            /// <summary>
            /// Declared on this class itself and filled from the first two bytes of the
            /// notification.
            /// </summary>
            public ushort m_transNum;

            public NotifyUserSetReadyPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.notifyUserSetReady; }

            public byte m_isReady = (byte)0;
            public Int32 m_hp = (Int32)0;

            override public void DoEncoding(OSmartStream ossStream)
            {}
            override public bool DoDecoding(ISmartStream issStream)
            {
                m_transNum = issStream.Decode2();
                m_isReady = issStream.Decode1();
                // The unsigned 32-bit value is reinterpreted as signed, so 0xFFFFFFFF decodes as
                // -1 and 0x0000000A as 10.
                m_hp = (Int32)(UInt32)issStream.Decode4();
 
               return issStream.CheckSignature();
            }
        }

		/// <summary>
		/// Request that sends a 32-bit signal value. The reply echoes the signal after the result
		/// code.
		/// </summary>
		class SignalOthersPacket : CloneableSmartPacket
		{
			public SignalOthersPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_signalOthers; }

			public uint m_resultCode = (uint)0;
			public uint m_signal = (uint)0;

			public override object Clone()
			{
				return new SignalOthersPacket() { m_transNum = m_transNum, m_signal = m_signal };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode4(m_signal);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				m_signal = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Notification carrying the transaction number and the signal value sent by another user.
		/// </summary>
		class NotifyUserSignaledPacket : SmartPacket
		{
			public ushort m_transNum;

			public NotifyUserSignaledPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.notifyUserSignaled; }

			public uint m_signal = (uint)0;

			override public void DoEncoding(OSmartStream ossStream)
			{}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_signal = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Request that reports experience gained for a character slot. The reply adds the level,
		/// the maximum experience, the skill points and an optional inventory set.
		/// </summary>
		class ObtainCharacterPointPacket : CloneableSmartPacket
		{
			public ObtainCharacterPointPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_obtainCharacterPoint; }

			public uint m_resultCode = (uint)0;
			public byte m_slotID = (byte)0;
			public uint m_expDelta = (uint)0;
			public byte m_level = (byte)0;
			public uint m_expMax = (uint)0;
			public byte m_skillPoint = (byte)0;
			/// <summary>
			/// Stays as it was (null on a fresh packet) when the reply reports zero inventories.
			/// </summary>
			public Dictionary<ushort, Inventory> m_inventories = null;

			public override object Clone()
			{
				return new ObtainCharacterPointPacket() { m_transNum = m_transNum, m_slotID = m_slotID, m_expDelta = m_expDelta, };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode1(m_slotID);
				ossStream.Encode4(m_expDelta);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				m_slotID = issStream.Decode1();
				m_expDelta = issStream.Decode4();
				m_level = issStream.Decode1();
				m_expMax = issStream.Decode4();
				m_skillPoint = issStream.Decode1();

				// A one-byte count precedes the inventories, so at most 255 entries can arrive.
				// When the count is zero, no buffer is read.
				byte inventoriesSize = issStream.Decode1();
				if ((byte)0 < inventoriesSize)
				{
					SimpleStream stream = new SimpleStream();
					// All inventory entries arrive in a single embedded buffer. Each DeSerialize
					// call then consumes one entry from the shared SimpleStream, in sequence.
					stream.SetBuffer(issStream.DecodeBuffer(), true);

					m_inventories = new Dictionary<ushort, Inventory>();
					for (byte idx = (byte)0; idx < inventoriesSize; ++idx)
					{
						Inventory inven = new Inventory();
						inven.DeSerialize(stream);

						// Entries are keyed by item code. A second entry with the same code makes
						// Dictionary.Add throw ArgumentException, which aborts decoding.
						m_inventories.Add(inven.ItemCode, inven);
					}
				}

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Request sending a game-money amount. The reply returns the result code and an amount.
		/// </summary>
		class ObtainUserPointPacket : CloneableSmartPacket
		{
			public ObtainUserPointPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_obtainUserPoint; }

			public uint m_resultCode = (uint)0;
			public uint m_gameMoney = (uint)0;

			public override object Clone()
			{
				return new ObtainUserPointPacket() { m_transNum = m_transNum, m_gameMoney = m_gameMoney };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode4(m_gameMoney);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				m_gameMoney = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Match-up request against the opponent serial number. The reply adds a stadium-selection
		/// flag that is not part of the request.
		/// </summary>
		class RequestMatchUpPacket : CloneableSmartPacket
		{
			public RequestMatchUpPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_requestMatchUp; }

			public uint m_resultCode = (uint)0;
			public uint m_opponentSN = (uint)0;
            public byte m_isUserSelectStadium = (byte)0;

			public override object Clone()
			{
				return new RequestMatchUpPacket() { m_transNum = m_transNum, m_opponentSN = m_opponentSN };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode4(m_opponentSN);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
                m_isUserSelectStadium = issStream.Decode1();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Notification of the opponent's answer to a match-up, with the opponent's two rank values
		/// and, in some cases, the opponent's user data.
		/// </summary>
		class NotifyUserResponsedMatchUpPacket : SmartPacket
		{
			public ushort m_transNum;

			public NotifyUserResponsedMatchUpPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.notifyUserResponsedMatchUp; }

			public byte m_result = (byte)0;
			public uint m_opponentMatchUpRank = (uint)0;
			public uint m_opponentRivalRank = (uint)0;
			public User m_opponent = null;

			override public void DoEncoding(OSmartStream ossStream) { }
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_result = issStream.Decode1();
				m_opponentMatchUpRank = issStream.Decode4();
				m_opponentRivalRank = issStream.Decode4();

				// The opponent buffer is present only when the result byte is greater than 1. For
				// results 0 and 1, nothing more is read and m_opponent stays null. A result of 2
				// reads and deserializes the buffer.
				if (1 < m_result)
				{
					SimpleStream stream = new SimpleStream();
					m_opponent = new User();

					// The embedded buffer is wrapped in a SimpleStream so that User.DeSerialize
					// can read it as its own stream.
					stream.SetBuffer(issStream.DecodeBuffer(), true);
					m_opponent.DeSerialize(stream);
				}

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Accept-or-decline answer to a match-up. The reply echoes the flag and adds the
		/// stadium-selection flag.
		/// </summary>
		class ResponseMatchUpPacket : CloneableSmartPacket
		{
			public ResponseMatchUpPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_responseMatchUp; }

			public uint m_resultCode = (uint)0;
			public byte m_isOK = (byte)0;
            public byte m_isUserSelectStadium = (byte)0;

			public override object Clone()
			{
				return new ResponseMatchUpPacket() { m_transNum = m_transNum, m_isOK = m_isOK };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode1(m_isOK);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				m_isOK = issStream.Decode1();
                // This byte follows m_isOK in the reply and must be read after it to stay aligned.
                m_isUserSelectStadium = issStream.Decode1();

				return issStream.CheckSignature();
			}
		}

        /// <summary>
        /// Notification of the character slot another user picked.
        /// </summary>
        class NotifyUserSelectedCharacterPacket : SmartPacket
        {
            public ushort m_transNum;

            public NotifyUserSelectedCharacterPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.notifyUserSelectedCharacter; }

            public byte m_slotID = (byte)0;

            override public void DoEncoding(OSmartStream ossStream) { }
            override public bool DoDecoding(ISmartStream issStream)
            {
                m_transNum = issStream.Decode2();
                m_slotID = issStream.Decode1();

                return issStream.CheckSignature();
            }
        }

        /// <summary>
        /// Character selection request. The reply adds an eight-byte last-played value after the
        /// slot.
        /// </summary>
        class SelectCharacterPacket : CloneableSmartPacket
        {
            public SelectCharacterPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_selectCharacter; }

            public uint m_resultCode = (uint)0;
            public byte m_slotID = (byte)0;
            public UInt64 m_lastPlayedDate = (UInt64)0;

            public override object Clone()
            {
                return new SelectCharacterPacket() { m_transNum = m_transNum, m_slotID = m_slotID };
            }

            override public void DoEncoding(OSmartStream ossStream)
            {
                ossStream.Encode2(m_transNum);
                ossStream.Encode1(m_slotID);
            }
            override public bool DoDecoding(ISmartStream issStream)
            {
                m_transNum = issStream.Decode2();
                m_resultCode = issStream.Decode4();
                m_slotID = issStream.Decode1();
                m_lastPlayedDate = issStream.Decode8();

                return issStream.CheckSignature();
            }
        }

        /// <summary>
        /// Notification of a stadium selection, carrying the same slot, item and six effect bytes
        /// as the SelectStadiumPacket reply, but without a result code.
        /// </summary>
        class NotifyUserSelectedStadiumPacket : SmartPacket
        {
            public ushort m_transNum;

            public NotifyUserSelectedStadiumPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.notifyUserSelectedStadium; }

            public byte m_slotID = (byte)0;
            public byte m_itemSlotID = (byte)0;
            public ushort m_itemCode = (ushort)0;
            public byte m_stadiumEffectHealth = (byte)0;
            public byte m_stadiumEffectPower = (byte)0;
            public byte m_stadiumEffectContact = (byte)0;
            public byte m_stadiumEffectPowerUp = (byte)0;
            public byte m_stadiumEffectContactUp = (byte)0;
            public byte m_stadiumEffectPredict = (byte)0;

            override public void DoEncoding(OSmartStream ossStream) { }
            override public bool DoDecoding(ISmartStream issStream)
            {
                m_transNum = issStream.Decode2();
                m_slotID = issStream.Decode1();
                m_itemSlotID = issStream.Decode1();
                m_itemCode = issStream.Decode2();
                m_stadiumEffectHealth = issStream.Decode1();
                m_stadiumEffectPower = issStream.Decode1();
                m_stadiumEffectContact = issStream.Decode1();
                m_stadiumEffectPowerUp = issStream.Decode1();
                m_stadiumEffectContactUp = issStream.Decode1();
                m_stadiumEffectPredict = issStream.Decode1();

                return issStream.CheckSignature();
            }
        }

        /// <summary>
        /// Stadium selection by item code. The reply returns the slots used and six one-byte
        /// stadium effect values.
        /// </summary>
        class SelectStadiumPacket : CloneableSmartPacket
        {
            public SelectStadiumPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_selectStadium; }

            public uint m_resultCode = (uint)0;
            public byte m_slotID = (byte)0;
            public byte m_itemSlotID = (byte)0;
            public ushort m_itemCode = (ushort)0;
            public byte m_stadiumEffectHealth = (byte)0;
            public byte m_stadiumEffectPower = (byte)0;
            public byte m_stadiumEffectContact = (byte)0;
            public byte m_stadiumEffectPowerUp = (byte)0;
            public byte m_stadiumEffectContactUp = (byte)0;
            public byte m_stadiumEffectPredict = (byte)0;

            public override object Clone()
            {
                // Only the transaction number and item code are copied, matching what DoEncoding
                // sends.
                return new SelectStadiumPacket() { m_transNum = m_transNum, m_itemCode = m_itemCode };
            }

            override public void DoEncoding(OSmartStream ossStream)
            {
                ossStream.Encode2(m_transNum);
                ossStream.Encode2(m_itemCode);
            }
            override public bool DoDecoding(ISmartStream issStream)
            {
                m_transNum = issStream.Decode2();
                m_resultCode = issStream.Decode4();
                m_slotID = issStream.Decode1();
                m_itemSlotID = issStream.Decode1();
                m_itemCode = issStream.Decode2();
                m_stadiumEffectHealth = issStream.Decode1();
                m_stadiumEffectPower = issStream.Decode1();
                m_stadiumEffectContact = issStream.Decode1();
                m_stadiumEffectPowerUp = issStream.Decode1();
                m_stadiumEffectContactUp = issStream.Decode1();
                m_stadiumEffectPredict = issStream.Decode1();

                return issStream.CheckSignature();
            }
        }

		/// <summary>
		/// Sends one pitch. The PitchingData is serialized into its own SimpleStream and embedded
		/// as a buffer.
		/// </summary>
		class PlayPitchingPacket : CloneableSmartPacket
		{
			public PlayPitchingPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_playPitching; }

			public uint m_resultCode = (uint)0;
			public PitchingData m_data = null;

			public override object Clone()
			{
				// PitchingData is a class, so the clone shares the same instance, and later
				// changes to it are seen by both packets.
				return new PlayPitchingPacket() { m_transNum = m_transNum, m_data = m_data };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				SimpleStream stream = new SimpleStream();
				// m_data must be set before encoding, because calling Serialize on null throws
				// NullReferenceException.
				m_data.Serialize(stream);
				ossStream.EncodeBuffer(stream.GetBufferPtr());
			}
			/// <summary>
			/// The reply carries only the transaction number and result code. The pitch data is not
			/// echoed.
			/// </summary>
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Same embedded-buffer layout as PlayPitchingPacket, carrying NoticedHRData. m_data must
		/// be set before encoding.
		/// </summary>
		class PlayNoticedHRPacket : CloneableSmartPacket
		{
			public PlayNoticedHRPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_playNoticedHR; }

			public uint m_resultCode = (uint)0;
			public NoticedHRData m_data = null;

			public override object Clone()
			{
				return new PlayNoticedHRPacket() { m_transNum = m_transNum, m_data = m_data };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				SimpleStream stream = new SimpleStream();
				m_data.Serialize(stream);
				ossStream.EncodeBuffer(stream.GetBufferPtr());
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Same embedded-buffer layout as PlayPitchingPacket, carrying SwingData. m_data must be
		/// set before encoding.
		/// </summary>
		class PlaySwingPacket : CloneableSmartPacket
		{
			public PlaySwingPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_playSwing; }

			public uint m_resultCode = (uint)0;
			public SwingData m_data = null;

			public override object Clone()
			{
				return new PlaySwingPacket() { m_transNum = m_transNum, m_data = m_data };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				SimpleStream stream = new SimpleStream();
				m_data.Serialize(stream);
				ossStream.EncodeBuffer(stream.GetBufferPtr());
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Sends a ResultData buffer. The reply adds the opponent's HP.
		/// </summary>
		class PlayResultPacket : CloneableSmartPacket
		{
			public PlayResultPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_playResult; }

			public uint m_resultCode = (uint)0;
			public Int32 m_opponentHP = (Int32)0;
			public ResultData m_data = null;

			public override object Clone()
			{
				return new PlayResultPacket() { m_transNum = m_transNum, m_data = m_data };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				SimpleStream stream = new SimpleStream();
				m_data.Serialize(stream);
				ossStream.EncodeBuffer(stream.GetBufferPtr());
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				// Reinterpreted from unsigned to signed, so values with the top bit set decode as
				// negative HP, for example 0xFFFFFFFE as -2.
				m_opponentHP = (Int32)(UInt32)issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Reports a finished game's statistics. On success, the reply returns money, experience,
		/// level, skill points, inventories and item quantities.
		/// </summary>
		class SetUserRecordPacket : CloneableSmartPacket
		{
			public SetUserRecordPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_setUserRecord; }

			public uint m_resultCode = (uint)0;
			public byte m_slotID = (byte)0;
			public byte m_chrHealth = (byte)0;
			public byte m_chrPower = (byte)0;
			public byte m_chrContact = (byte)0;
			public byte m_itemHealth = (byte)0;
			public byte m_itemPower = (byte)0;
			public byte m_itemContact = (byte)0;
			/// <summary>
			/// The user stat values are signed here but sent as single bytes, so negative values
			/// keep their bit pattern on the wire.
			/// </summary>
			public sbyte m_userHealth = (sbyte)0;
			public sbyte m_userPower = (sbyte)0;
			public sbyte m_userContact = (sbyte)0;
			public ushort m_hrTotalCnt = (ushort)0;
			public ushort m_hrNoticedCnt = (ushort)0;
			public ushort m_hrCyclingCnt = (ushort)0;
			public ushort m_hrCrashCnt = (ushort)0;
			public ushort m_hrComboCnt = (ushort)0;
			public ushort m_foulCnt = (ushort)0;
			public ushort m_bestDist = (ushort)0;
			public uint m_bestScore = (uint)0;

			public uint m_gameMoney = (uint)0;
			public uint m_expDelta = (uint)0;
			public byte m_level = (byte)0;
			public uint m_expMax = (uint)0;
			public byte m_skillPoint = (byte)0;
			public Dictionary<ushort, Inventory> m_inventories = null;

			/// <summary>
			/// Maps item code to quantity. Only the low byte of each quantity is sent, and decoding
			/// fills it back from one byte.
			/// </summary>
			public Dictionary<ushort, uint> m_itemQuantity = null;

			public ushort m_stadiumItemCode = (ushort)0;

			public override object Clone()
			{
				return new SetUserRecordPacket()
				{
					m_transNum = m_transNum,
					m_slotID = m_slotID,
					m_chrHealth = m_chrHealth,
					m_chrPower = m_chrPower,
					m_chrContact = m_chrContact,
					m_itemHealth = m_itemHealth,
					m_itemPower = m_itemPower,
					m_itemContact = m_itemContact,
					m_userHealth = m_userHealth,
					m_userPower = m_userPower,
					m_userContact = m_userContact,
					m_hrTotalCnt = m_hrTotalCnt,
					m_hrNoticedCnt = m_hrNoticedCnt,
					m_hrCyclingCnt = m_hrCyclingCnt,
					m_hrCrashCnt = m_hrCrashCnt,
					m_hrComboCnt = m_hrComboCnt,
					m_foulCnt = m_foulCnt,
					m_bestDist = m_bestDist,
					m_bestScore = m_bestScore,
					m_itemQuantity = m_itemQuantity,
                    m_stadiumItemCode = m_stadiumItemCode,
				};
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode1(m_slotID);
				ossStream.Encode1(m_chrHealth);
				ossStream.Encode1(m_chrPower);
				ossStream.Encode1(m_chrContact);
				ossStream.Encode1(m_itemHealth);
				ossStream.Encode1(m_itemPower);
				ossStream.Encode1(m_itemContact);
				// The sbyte to byte cast keeps the bits, so -3 is written as 253.
				ossStream.Encode1((byte)m_userHealth);
				ossStream.Encode1((byte)m_userPower);
				ossStream.Encode1((byte)m_userContact);
				ossStream.Encode2(m_hrTotalCnt);
				ossStream.Encode2(m_hrNoticedCnt);
				ossStream.Encode2(m_hrCyclingCnt);
				ossStream.Encode2(m_hrCrashCnt);
				ossStream.Encode2(m_hrComboCnt);
				ossStream.Encode2(m_foulCnt);
				ossStream.Encode2(m_bestDist);
				ossStream.Encode4(m_bestScore);

				// A null or empty map is written as a single zero count byte, with no entries
				// after it.
				if (null == m_itemQuantity
				 || 0 == m_itemQuantity.Count)
					ossStream.Encode1((byte)0);
				else
				{
					// The count is cast to a byte, so it matches the number of entries that follow
					// only while the map holds 255 items or fewer.
					ossStream.Encode1((byte)m_itemQuantity.Count);
					foreach (KeyValuePair<ushort, uint> item in m_itemQuantity)
					{
						ossStream.Encode2(item.Key);
						// Only the low eight bits of each quantity are written. A quantity of 300
						// goes out as 44.
						ossStream.Encode1((byte)item.Value);
					}
				}

                // The stadium item code is written after the quantity list, as the last field of
                // the request.
                ossStream.Encode2(m_stadiumItemCode);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();

				m_resultCode = issStream.Decode4();

				// The body is read only when the result code is 0. On any other code, decoding
				// goes straight to the signature check and leaves the reply fields unchanged.
				if ((uint)0 == m_resultCode)
				{
					m_slotID = issStream.Decode1();
					m_gameMoney = issStream.Decode4();
					m_expDelta = issStream.Decode4();
					m_level = issStream.Decode1();
					m_expMax = issStream.Decode4();
					m_skillPoint = issStream.Decode1();

					byte inventoriesSize = issStream.Decode1();
					if ((byte)0 < inventoriesSize)
					{
						SimpleStream stream = new SimpleStream();
						stream.SetBuffer(issStream.DecodeBuffer(), true);

						m_inventories = new Dictionary<ushort, Inventory>();
						for (byte idx = (byte)0; idx < inventoriesSize; ++idx)
						{
							Inventory inven = new Inventory();
							inven.DeSerialize(stream);

							m_inventories.Add(inven.ItemCode, inven);
						}
					}

					// The item-quantity list follows the inventories. Each entry is a two-byte
					// code and a one-byte quantity, widened to uint. A duplicate code makes Add
					// throw.
					byte invQSize = issStream.Decode1();
					if ((byte)0 < invQSize)
					{
						m_itemQuantity = new Dictionary<ushort, uint>();
						for (byte idx = (byte)0; idx < invQSize; ++idx)
						{
							ushort key = issStream.Decode2();
							byte quantity = issStream.Decode1();
							m_itemQuantity.Add(key, (uint)quantity);
						}
					}
				}

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// One slot ID and skill-point pair, as decoded from the story-record reply.
		/// </summary>
		class SlotIDSp
		{
			public byte m_slotID = (byte)0;
			public byte m_sp = (byte)0;
		}

		/// <summary>
		/// Reports the outcome of a story stage. The reply returns money, an added slot, item codes
		/// and per-slot skill points.
		/// </summary>
		class SetUserStoryRecordPacket : CloneableSmartPacket
		{
			public SetUserStoryRecordPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_setUserStoryRecord; }

			public uint m_resultCode = (uint)0;
			public byte m_progressStory = (byte)0;
			public sbyte m_result = (sbyte)0;
			public byte m_nextStory = (byte)0;

			public uint m_gameMoney = (uint)0;
			public byte m_addedSlotID = (byte)0;
			public List<ushort> m_itemCodes = null;
			public List<SlotIDSp> m_sps = null;

			public override object Clone()
			{
				return new SetUserStoryRecordPacket()
				{
					m_transNum = m_transNum,
					m_progressStory = m_progressStory,
					m_result = m_result,
					m_nextStory = m_nextStory,
				};
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode1(m_progressStory);
				// The signed result is sent as its byte pattern. Decoding casts it back, so 0xFF
				// reads as -1.
				ossStream.Encode1((byte)m_result);
				ossStream.Encode1(m_nextStory);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();

				SimpleStream stream = new SimpleStream();

				m_resultCode = issStream.Decode4();
				m_progressStory = issStream.Decode1();
				m_result = (sbyte)issStream.Decode1();
				m_nextStory = issStream.Decode1();

				m_gameMoney = issStream.Decode4();
				m_addedSlotID = issStream.Decode1();

				// Both lists are created on every decode, so an empty reply gives empty lists
				// rather than null. Each list's length is a one-byte count of at most 255.
				m_itemCodes = new List<ushort>();
				byte codeSize = issStream.Decode1();
				for (byte idx = (byte)0; idx < codeSize; ++idx)
				{
					m_itemCodes.Add(issStream.Decode2());
				}

				m_sps = new List<SlotIDSp>();
				byte spSize = issStream.Decode1();
				// Each entry is two consecutive bytes, the slot ID first and then the skill
				// points.
				for (byte idx = (byte)0; idx < spSize; ++idx)
				{
					SlotIDSp spObj = new SlotIDSp();
					spObj.m_slotID = issStream.Decode1();
					spObj.m_sp = issStream.Decode1();

					m_sps.Add(spObj);
				}

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Item-use request for a slot, item code and quantity. The reply echoes all three after
		/// the result code.
		/// </summary>
		class UseItemPacket : CloneableSmartPacket
		{
			public UseItemPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_useItem; }

			public uint m_resultCode = (uint)0;
			public byte m_slotID = (byte)0;
			public ushort m_itemCode = (ushort)0;
			public uint m_quantity = (uint)0;

			public override object Clone()
			{
				return new UseItemPacket() { m_transNum = m_transNum, m_slotID = m_slotID, m_itemCode = m_itemCode, m_quantity = m_quantity };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
				ossStream.Encode1(m_slotID);
				ossStream.Encode2(m_itemCode);
				ossStream.Encode4(m_quantity);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();
				m_slotID = issStream.Decode1();
				m_itemCode = issStream.Decode2();
				m_quantity = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Request that carries only a transaction number. The reply returns only a result code.
		/// </summary>
		class ReadNoticePacket : CloneableSmartPacket
		{
			public ReadNoticePacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_readNotice; }

			public uint m_resultCode = (uint)0;

			public override object Clone()
			{
				return new ReadNoticePacket() { m_transNum = m_transNum, };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Sends option data as a Unicode string after the transaction number. The reply carries
		/// only the result code.
		/// </summary>
		class SetOptionDataPacket : CloneableSmartPacket
		{
			public SetOptionDataPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.req_setOptionData; }

			public uint m_resultCode = (uint)0;
			public string m_optionData = null;

			public override object Clone()
			{
				return new SetOptionDataPacket() { m_transNum = m_transNum, m_optionData = m_optionData, };
			}

			override public void DoEncoding(OSmartStream ossStream)
			{
				ossStream.Encode2(m_transNum);

				SimpleStream stream = new SimpleStream();
				ossStream.EncodeStringToUnicode(m_optionData);
			}
			override public bool DoDecoding(ISmartStream issStream)
			{
				m_transNum = issStream.Decode2();
				m_resultCode = issStream.Decode4();

				return issStream.CheckSignature();
			}
		}

		/// <summary>
		/// Packet with no payload in either direction, identified only by its code.
		/// </summary>
		class SyncPacket : SmartPacket
		{
			public SyncPacket() { m_code = (uint)COMMGAME2DRARIRIA_PACKETS.sync; }

			override public void DoEncoding(OSmartStream stream)
			{ }

			/// <summary>
			/// Nothing is read, so the result depends only on the signature check.
			/// </summary>
			override public bool DoDecoding(ISmartStream stream)
			{
				return stream.CheckSignature();
			}
		}
	}
    #endregion Packets
}
