/*
 * Holds one goods entry and converts it to and from a SimpleStream. OnSerialize writes the scalar
 * fields in a fixed order, then two counted lists: item goods and mission limits. Each element of
 * those lists is serialized straight into the same stream. OnDeSerialize reads the same order
 * back, so the two methods must change together. Decoding rebuilds both dictionaries, keyed by
 * each element's item code or mission code, and read-only properties expose the result.
 */
using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class Goods : SimpleStreamSerializable
    {
        private ushort m_goodsCode;
        private string m_goodsName;
        private uint m_timeAmount;
        private ulong m_startDate;
        private ulong m_endDate;
        private bool m_isCash;
        private uint m_value;
        private float m_value2;
        private bool m_isUser;
        private bool m_isInventory;
        private string m_contentsID1;
        private string m_contentsID2;
        private string m_contentsID3;
        private string m_contentsID4;
        private string m_contentsID5;
        private ushort m_sortNum;
        /// <summary>
        /// Filled during decoding, keyed by each element's ItemCode. Encoding writes the entries in
        /// dictionary enumeration order.
        /// </summary>
        private Dictionary<ushort, ItemGoods> m_itemGoods = new Dictionary<ushort, ItemGoods>();
        /// <summary>
        /// Keyed by each element's mission code, widened from byte to ushort.
        /// </summary>
        private Dictionary<ushort, GoodsLimitMission> m_goodsLimitMission = new Dictionary<ushort, GoodsLimitMission>();

        public Goods()
            : base(18255, 1, 1)
        {

        }

        protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
        {
            try
            {
                // Field order here is the wire format. OnDeSerialize reads the same sequence, so
                // any reordered or added field must be mirrored there.
                encoder.Encode2(m_goodsCode);
                encoder.EncodeString(m_goodsName);
                encoder.Encode4(m_timeAmount);
                encoder.Encode8(m_startDate);
                encoder.Encode8(m_endDate);
                // Booleans are written as a single byte, 1 or 0.
                encoder.Encode1(m_isCash ? (byte)1 : (byte)0);
                encoder.Encode4(m_value);
                // The float goes out through Encode4 and is read back with Decode4AsSingle.
                encoder.Encode4(m_value2);
                encoder.Encode1(m_isUser ? (byte)1 : (byte)0);
                encoder.Encode1(m_isInventory ? (byte)1 : (byte)0);
                encoder.EncodeString(m_contentsID1);
                encoder.EncodeString(m_contentsID2);
                encoder.EncodeString(m_contentsID3);
                encoder.EncodeString(m_contentsID4);
                encoder.EncodeString(m_contentsID5);
                encoder.Encode2(m_sortNum);

                // A 2-byte count comes before the elements, so the reader knows how many to
                // decode.
                encoder.Encode2((ushort)m_itemGoods.Count);
                foreach (KeyValuePair<ushort, ItemGoods> kv in m_itemGoods)
                {
                    // Elements are serialized into the stream itself rather than through this
                    // encoder, each going through its own SimpleStreamSerializable path.
                    kv.Value.Serialize(stream);
                }

                encoder.Encode2((ushort)m_goodsLimitMission.Count);
                foreach (KeyValuePair<ushort, GoodsLimitMission> kv in m_goodsLimitMission)
                {
                    kv.Value.Serialize(stream);
                }

                encoder.CheckFunction();
            }
            catch (Exception)
            {
                // Any exception during encoding yields false instead of propagating.
                return false;
            }

            return true;
        }

        protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
        {
            try
            {
                // Clearing first makes a reused instance hold only the entries just decoded. If
                // decoding fails partway, the object is left partly filled.
                m_itemGoods.Clear();
                m_goodsLimitMission.Clear();

                m_goodsCode = decoder.Decode2();
                m_goodsName = decoder.DecodeString();
                m_timeAmount = decoder.Decode4();
                m_startDate = decoder.Decode8();
                m_endDate = decoder.Decode8();
                // Any nonzero byte decodes as true, so a 2 reads as true even though encoding only
                // writes 1.
                m_isCash = decoder.Decode1() > 0 ? true : false;
                m_value = decoder.Decode4();
                m_value2 = decoder.Decode4AsSingle();
                m_isUser = decoder.Decode1() > 0 ? true : false;
                m_isInventory = decoder.Decode1() > 0 ? true : false;
                m_contentsID1 = decoder.DecodeString();
                m_contentsID2 = decoder.DecodeString();
                m_contentsID3 = decoder.DecodeString();
                m_contentsID4 = decoder.DecodeString();
                m_contentsID5 = decoder.DecodeString();
                m_sortNum = decoder.Decode2();

                ushort itemCount = decoder.Decode2();
                for (ushort i = 0; i < itemCount; ++i)
                {
                    ItemGoods item = new ItemGoods();
                    item.DeSerialize(stream);
                    // Dictionary.Add throws on a repeated item code, and the catch turns that into
                    // a false result.
                    m_itemGoods.Add(item.ItemCode, item);
                }

                itemCount = decoder.Decode2();
                for (ushort i = 0; i < itemCount; ++i)
                {
                    GoodsLimitMission gm = new GoodsLimitMission();
                    gm.DeSerialize(stream);
                    // The byte mission code is cast to ushort to fit the dictionary key; a
                    // repeated code fails the same way as above.
                    m_goodsLimitMission.Add((ushort)gm.MissionCode, gm);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Success also requires the decoder to report itself valid after all the reads.
            return decoder.IsValid();
        }


        public ushort GoodsCode { get { return m_goodsCode; } }
        public string GoodsName { get { return m_goodsName; } }
        public uint TimeAmount { get { return m_timeAmount; } }
        public ulong StartDate { get { return m_startDate; } }
        public ulong EndDate { get { return m_endDate; } }
        public bool IsCash { get { return m_isCash; } }
        public uint Value { get { return m_value; } }
        public float Value2 { get { return m_value2; } }
        public bool IsUserGoods { get { return m_isUser; } }
        public string ContentsID1 { get { return m_contentsID1; } }
        public string ContentsID2 { get { return m_contentsID2; } }
        public string ContentsID3 { get { return m_contentsID3; } }
        public string ContentsID4 { get { return m_contentsID4; } }
        public string ContentsID5 { get { return m_contentsID5; } }
        public ushort SortNum { get { return m_sortNum; } }
        public Dictionary<ushort, ItemGoods> ItemGoods { get { return m_itemGoods; } }
        public Dictionary<ushort, GoodsLimitMission> GLMs { get { return m_goodsLimitMission; } }
    }
}
