/*
 * Keeps the process-wide item catalogue: character templates, items and goods, each in a
 * dictionary keyed by its code, plus a hash of the decoded catalogue. Instance creates the one
 * shop lazily. OnDeSerialize replaces all three tables from a record laid out as the hash followed
 * by count-prefixed templates, items and goods. It finishes by linking pitch-ball items to their
 * templates. The server requests and GetGoodsInfo go through a DraririaProxyServer that must first
 * be given with SetServer.
 */
using System;
using System.Collections.Generic;

using static BrateBex.Foundation.Network.NWI.SimpleStream;
using BrateBex.Foundation.Network.NWI;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    public class ItemShop : SimpleStreamSerializable, INwiSerializable
    {
        private Dictionary<byte, CharacterTemplate> m_characterTemplates = new Dictionary<byte, CharacterTemplate>();
        private Dictionary<ushort, Item> m_items = new Dictionary<ushort, Item>();
        private Dictionary<ushort, Goods> m_goods = new Dictionary<ushort, Goods>();
        private DraririaProxyServer m_server;
        private uint m_hash;
        private uint m_hashFromServer;

        /// <summary>
        /// volatile, so a thread that reads a non-null reference outside the lock also sees a fully
        /// constructed shop.
        /// </summary>
        private static volatile ItemShop m_instance;
        private static object m_syncRoot = new object();

        private ItemShop()
            : base(18771, 1, 2)
        {
        }

        public static ItemShop Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the shop exists, and
                // the inner test stops two threads that both saw null from each building one.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new ItemShop();
                    }
                }
                return m_instance;
            }
        }

        protected override bool OnSerialize( SerializableEncoder encoder, SimpleStream stream )
        {
            try
            {
                encoder.Encode4( m_hash );

                // Each section is a 2-byte count followed by entries that serialize themselves
                // onto the stream; the order hash, templates, items, goods must match
                // OnDeSerialize.
                encoder.Encode2( ( UInt16 )m_characterTemplates.Count );
                foreach ( KeyValuePair<byte, CharacterTemplate> kv in m_characterTemplates )
                {
                    kv.Value.Serialize( stream );
                }

                encoder.Encode2( ( UInt16 )m_items.Count );
                foreach ( KeyValuePair<UInt16, Item> kv in m_items )
                {
                    kv.Value.Serialize( stream );
                }

                encoder.Encode2( ( UInt16 )m_goods.Count );
                foreach ( KeyValuePair<UInt16, Goods> kv in m_goods )
                {
                    kv.Value.Serialize( stream );
                }

                encoder.CheckFunction( );
            }
            catch ( Exception )
            {
               
                return false;
            }

            return true;
        }

        protected override bool OnDeSerialize( SerializableDecoder decoder, SimpleStream stream )
        {
            try
            {
                UInt16 count = 0;

                // All three tables are emptied before reading, so a failed decode leaves only the
                // entries read before the exception.
                m_characterTemplates.Clear();
                m_items.Clear();
                m_goods.Clear();

                m_hash = decoder.Decode4();

                count = decoder.Decode2();
                for (UInt16 i = 0; i < count; i++)
                {
                    CharacterTemplate ct = new CharacterTemplate();
                    ct.DeSerialize(stream);
                    m_characterTemplates.Add(ct.CTCode, ct);
                }

                count = decoder.Decode2();
                for (UInt16 i = 0; i < count; i++)
                {
                    Item item = new Item();
                    item.DeSerialize(stream);
                    m_items.Add(item.ItemCode, item);
                }

                count = decoder.Decode2();
                for (UInt16 i = 0; i < count; i++)
                {
                    Goods goods = new Goods();
                    goods.DeSerialize(stream);
                    m_goods.Add(goods.GoodsCode, goods);
                }

                // Runs last because it needs both templates and items in place; a decode that
                // throws earlier skips it.
                SetProperties();
            }
            catch (Exception)
            {
                return false;
            }

            return decoder.IsValid();
        }

        /// <summary>
        /// Hands each CHRT_PITCH_BALL item to the template of every CT code it lists and skips
        /// codes with no template. Example: an item listing CT codes 2 and 5, where only 2 has a
        /// template, is added to template 2 only.
        /// </summary>
        private void SetProperties()
        {
            foreach (KeyValuePair<UInt16, Item> kv in m_items)
            {
                if (kv.Value.ItemTypeCode == ITEM_TYPE.CHRT_PITCH_BALL)
                {
                    foreach (KeyValuePair<byte, ItemCT> kvIct in kv.Value.ItemCTs)
                    {
                        if (m_characterTemplates.ContainsKey(kvIct.Value.CTCode))
                        {
                            m_characterTemplates[kvIct.Value.CTCode].AddPitchBall(kv.Value);
                        }
                    }
                }
            }
        }

        internal void SetServer( DraririaProxyServer server ) { m_server = server; }
        internal void SetHashFromServer( uint hashFromServer ) { m_hashFromServer = hashFromServer; }

        public Dictionary<Byte, CharacterTemplate> CharacterTemplates { get { return m_characterTemplates; } }
        public Dictionary<ushort, Item> Items { get { return m_items; } }
        public Dictionary<ushort, Goods> Goods { get { return m_goods; } }

        /// <summary>
        /// Only compares the passed hash with the decoded one and writes the result into isSync.
        /// </summary>
        public void IsDataSynchronizedByAsync(uint hashFromServer, ref bool isSync)
        {
            isSync = ( m_hash == hashFromServer );
        }

        public void GetItemListFromServer()
        {
            m_server.GetItemList();
        }
        public void GetItemListHashFromServer()
        {
            // The flag is true exactly when the stored server hash is 0, as it is until
            // SetHashFromServer stores another value.
            m_server.GetItemListHash(m_hashFromServer, m_hashFromServer == 0? true: false);
        }

        /// <summary>
        /// Appends to goodsInfos, without clearing it, each goods holding an item of itemType whose
        /// CT list includes ctCode; ctCode 0 accepts any item of that type. It reads
        /// m_server.Shop's tables, not this instance's, and always returns 0.
        /// </summary>
        public uint GetGoodsInfo( byte ctCode, ITEM_TYPE itemType, List<Goods> goodsInfos )
        {
            foreach ( KeyValuePair<UInt16, Goods> kvGoods in m_server.Shop.Goods )
            {
                foreach ( KeyValuePair<UInt16, ItemGoods> kvItemGoods in kvGoods.Value.ItemGoods )
                {
                    bool bContain = false;

                    // The indexer needs every item code a goods lists to exist in the item table;
                    // an absent code throws KeyNotFoundException out of this method.
                    Item item = m_server.Shop.Items[ kvItemGoods.Value.ItemCode ];
                    if ( item.ItemTypeCode == itemType )
                    {
                        if ( ctCode == 0 )
                        {
                            bContain = true;
                        }
                        else
                        {
                            foreach ( KeyValuePair<byte, ItemCT> kvItemCT in item.ItemCTs )
                            {
                                if ( kvItemCT.Value.CTCode == ctCode )
                                {
                                    bContain = true;
                                    break;
                                }
                            }
                        }
                    }

                    if ( bContain == true )
                    {
                        goodsInfos.Add( kvGoods.Value );
                        // Stops at the first matching item so each goods is added once. Example:
                        // items A (CT 1) and B (CT 3) of itemType with ctCode 3: A fails, B
                        // matches, and the goods is added once.
                        break;
                    }
                }
            }

            return 0;
        }
    }
}
