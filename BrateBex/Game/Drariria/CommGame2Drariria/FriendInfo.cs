/*
 * Holds one friend's user record, win and loss counts and a state byte, and reads and writes them
 * through SimpleStream. The public class only exposes read-only properties and forwards Serialize
 * and DeSerialize to the nested FriendInfoImpl. IncrementWinLose is the one way to change the
 * counts from outside.
 */
using System;
using BrateBex.Foundation.Network.NWI;


namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// 친구 정보.
	/// </summary>
	public class FriendInfo : ObjectInfo, INwiSerializable
	{
		private FriendInfoImpl m_impl = new FriendInfoImpl();

		/// <summary>
		/// 사용자 정보를 -읽어 온다(m_user과동일).
		/// </summary>
		public User FriendUserInfo
		{
			get { return m_impl.m_user; }
		}

		/// <summary>
		/// 전적을 읽어온다(m_win과동일).
		/// </summary>
		public uint Win
		{
			get { return m_impl.m_win; }
		}

		/// <summary>
		/// 전적을 읽어온다(m_lose과동일).
		/// </summary>
		public uint Lose
		{
			get { return m_impl.m_lose; }
		}

		/// <summary>
		/// 친구 상태를 읽어온다(m_friendStateCode과동일).
		/// </summary>
		public byte FriendStateCode
		{
			get { return m_impl.m_friendStateCode; }
		}

		public bool Serialize(SimpleStream stream)
		{
			return m_impl.Serialize(stream);
		}

		public bool DeSerialize(SimpleStream stream)
		{
			return m_impl.DeSerialize(stream);
		}

		/// <summary>
		/// Adds one to wins when isWin is true and otherwise to losses, so each call changes
		/// exactly one counter.
		/// </summary>
		internal void IncrementWinLose(bool isWin)
		{
			if(isWin)
				m_impl.m_win++;
			else
				m_impl.m_lose++;
		}

		private class FriendInfoImpl : SimpleStream.SimpleStreamSerializable
		{
			public User m_user;
			public UInt32 m_win = 0;
			public UInt32 m_lose = 0;
			public byte m_friendStateCode;

			public FriendInfoImpl() : base(17993,1,1)
			{
			}

			protected override bool OnSerialize(SimpleStream.SerializableEncoder encoder, SimpleStream stream)
			{
				try
				{
					// Nothing is encoded without a user, and the method then returns false. The
					// user record goes to the stream before the encoder's fields, and
					// OnDeSerialize reads them back in that same order.
					if (m_user != null)
					{
						m_user.Serialize(stream);
						encoder.Encode4(m_win);
						encoder.Encode4(m_lose);
						encoder.Encode1(m_friendStateCode);
						encoder.CheckFunction();

						return true;
					}
				}
				catch (Exception)
				{
				}

				return false;
			}

			protected override bool OnDeSerialize(SimpleStream.SerializableDecoder decoder, SimpleStream stream)
			{
				try
				{
					// A new User replaces any earlier one on every read. The result of its
					// DeSerialize is not checked, so success rests on the catch block and
					// decoder.IsValid().
					m_user = new User();
					m_user.DeSerialize(stream);
					m_win = decoder.Decode4();
					m_lose = decoder.Decode4();
					m_friendStateCode = decoder.Decode1();
				}
				catch (Exception)
				{
					return false;
				}

				return decoder.IsValid();
			}
		}
	}
}
