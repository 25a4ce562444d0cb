/*
 * Carries a list of friend ID strings, written as a two-byte count followed by each string in list
 * order. The public class exposes the list itself and hands Serialize and DeSerialize to the
 * nested FriendRequestImpl.
 */
using System;
using System.Collections.Generic;



namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// 친구요청 정보.
	/// </summary>
	public class FriendRequest : BrateBex.Foundation.Network.NWI.ObjectInfo, BrateBex.Foundation.Network.NWI.INwiSerializable
	{
		private FriendRequestImpl m_impl = new FriendRequestImpl();

		/// <summary>
		/// 친구 id리스트를 읽어 온다(m_friendIDs과동일).
		/// </summary>
		public List<string> FriendIDs
		{
			// Returns the live list and not a copy, so IDs added here are what Serialize writes.
			get { return m_impl.m_friendIDs; }
		}

		public bool Serialize(BrateBex.Foundation.Network.NWI.SimpleStream stream)
		{
			return m_impl.Serialize(stream);
		}

		public bool DeSerialize(BrateBex.Foundation.Network.NWI.SimpleStream stream)
		{
			return m_impl.DeSerialize(stream);
		}
		
		private class FriendRequestImpl : BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable
		{
			public List<string> m_friendIDs = new List<string>();

			public FriendRequestImpl()
				: base(18002, 1, 1)
			{
			}

			protected override bool OnSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder encoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
			{
				try
				{
					// The count is written in two bytes, 0 to 65535. The reader takes exactly this
					// many strings after it, so it must come before them.
					UInt16 count = (UInt16)m_friendIDs.Count;
					encoder.Encode2(count);
					foreach (string s in m_friendIDs)
						encoder.EncodeString(s);

					encoder.CheckFunction();

					return true;
				}
				catch (Exception)
				{
				}

				return false;
			}

			protected override bool OnDeSerialize(BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder decoder, BrateBex.Foundation.Network.NWI.SimpleStream stream)
			{
				try
				{
					// Clearing first keeps a reused object from appending to IDs from an earlier
					// read. A count of 0 leaves the list empty.
					m_friendIDs.Clear();
					UInt16 count = decoder.Decode2();
					for (UInt16 i = 0; i < count; i++)
						m_friendIDs.Add(decoder.DecodeString());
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
