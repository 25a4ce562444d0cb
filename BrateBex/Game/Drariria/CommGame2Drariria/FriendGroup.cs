/*
 * Holds a friend list keyed by user SN and reads it from, or writes it to, a SimpleStream.
 * FriendGroup exposes the dictionary of its nested FriendGroupImpl and hands both directions of
 * serialization to it. The wire form is a two-byte count followed by each FriendInfo's own
 * serialized data.
 */
using System;
using System.Collections.Generic;
using BrateBex.Foundation.Network.NWI;
using SimpleStreamSerializable = BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable;
using SerializableEncoder = BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder;
using SerializableDecoder = BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	public class FriendGroup : ObjectInfo, INwiSerializable
	{
		FriendGroupImpl m_impl = new FriendGroupImpl();

		/// <summary>
		/// 생성자.
		/// </summary>
		public FriendGroup()
		{
		}

		/// <summary>
		/// 친구 목록.
		/// </summary>
		public Dictionary<UInt32, FriendInfo> Friends
		{
			get
			{
				// Returns the live dictionary, not a copy, so callers see and make changes
				// directly, and a later DeSerialize clears it in place.
				return this.m_impl.m_mapFriend;
			}
		}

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

		class FriendGroupImpl : SimpleStreamSerializable
		{
			public Dictionary<UInt32, FriendInfo> m_mapFriend = new Dictionary<UInt32, FriendInfo>();
			
			public FriendGroupImpl()
				: base((ushort)SERIALIZABLE_UID.FRIENDS, 1, 1)
			{
			}

			protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
			{
				try
				{
					// The count goes out as two bytes, wider than the one-byte counts that
					// Character uses for inventories.
					ushort listCount = (ushort)this.m_mapFriend.Count;
					encoder.Encode2(listCount);
					foreach (KeyValuePair<UInt32, FriendInfo> kv in this.m_mapFriend)
					{
						kv.Value.Serialize(stream);
					}
					encoder.CheckFunction();

					return true;
				}
				catch (System.Exception)
				{
				}
				return false;
			}

			protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
			{
				try
				{
					m_mapFriend.Clear();

					ushort listCount = decoder.Decode2();
					for (ushort i = 0; i < listCount; i++)
					{
						FriendInfo info = new FriendInfo();
						info.DeSerialize(stream);
						// Entries are keyed by the decoded friend's UserSN; a repeated SN makes
						// Dictionary.Add throw, and the catch returns false.
						m_mapFriend.Add(info.FriendUserInfo.UserSN, info);
					}
				}
				catch (System.Exception)
				{
					return false;
				}
				return decoder.IsValid();
			}
		}
	}
}
