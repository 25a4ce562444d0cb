/*
 * Keeps a player's story-mode results as one StoryRecord per episode and chapter, keyed by a
 * one-byte code with the episode in the high four bits and the chapter in the low four.
 * UserStoryRecord writes its map as a one-byte count followed by a code byte and a result byte per
 * entry, and reads the same layout back into the dictionary. SetRecord only ever raises a stored
 * result, SetRecordAsGold overwrites every stored result, and GetStoryRecord rebuilds the code to
 * find a record.
 */
using System;
using System.Collections.Generic;
using BrateBex.Foundation.Network.NWI;
using static BrateBex.Foundation.Network.NWI.SimpleStream;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
    /// <summary>
    /// Storymode play record
    /// </summary>
    public class StoryRecord
    {
        /// <summary>
        /// Episode and chapter are stored separately; only values 0 to 15 pass through the packed
        /// code unchanged.
        /// </summary>
        private byte m_episode;
        private byte m_chapter;

        // result
        private STORY_MODE_RESULT m_result;

        public StoryRecord()
        { }
        
        /// <summary>
        /// Shifts the episode into the upper nibble and masks the chapter into the lower one, e.g.
        /// episode 2 and chapter 3 give 0x23, which is 35. An episode above 15 loses its high bits
        /// in the byte cast.
        /// </summary>
        public static byte GetEAC(byte episode, byte chapter)
        {
            return (byte)((episode << 4) + (chapter & 0x0F));
        }

        public byte EpisodeAndChapter
        {
            get { return StoryRecord.GetEAC(m_episode, m_chapter); }
            // Unpacks a code, the inverse of GetEAC: 35 gives episode 35 >> 4 = 2 and chapter 35 &
            // 0x0F = 3. Any byte round-trips exactly through this setter and the getter.
            set
            {
                m_episode = (byte)(value >> 4);
                m_chapter = (byte)(value & 0x0F);
            }
        }
        /// <summary>
        /// Episode
        /// </summary>
        public byte Episode
        {
            get { return m_episode; }
            set { m_episode = value; }
        }
        /// <summary>
        /// Chapter
        /// </summary>
        public byte Chapter
        {
            get { return m_chapter; }
            set { m_chapter = value; }
        }
        /// <summary>
        /// 결과 
        /// </summary>
        public STORY_MODE_RESULT Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
    }

    /// <summary>
    /// Story record
    /// </summary>
    public class UserStoryRecord : SimpleStreamSerializable
    {
        // key is EAC(episode & chapter)
        Dictionary<byte, StoryRecord> m_records = new Dictionary<byte, StoryRecord>();

        public UserStoryRecord()
            : base(21843, 1, 1)
        { }

        /// <summary>
        /// 게임내 유저 레코드의 Serialize
        /// </summary>
        /// <param name="encoder"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
        {
            try
            {
                // The count is written as a single byte, so this layout carries up to 255 entries;
                // each entry then takes two bytes, code first and result second, the same order
                // OnDeSerialize reads.
                encoder.Encode1((byte)m_records.Count);

                foreach (KeyValuePair<byte, StoryRecord> kv in m_records)
                {
                    // The code comes from the record rather than the dictionary key; the two match
                    // for records added through SetRecord or OnDeSerialize, because both insert
                    // under the record's own EpisodeAndChapter.
                    encoder.Encode1(kv.Value.EpisodeAndChapter);
                    encoder.Encode1((byte)kv.Value.Result);
                }

                encoder.CheckFunction();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 게임내 유저 레코드의 DeSerialize
        /// </summary>
        /// <param name="decoder"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
        {
            try
            {
                // Decoded entries are added to whatever the dictionary already holds. A code that
                // is read twice, or one that is already present, makes Add throw, and the catch
                // turns that into a false result.
                byte recordCount = decoder.Decode1();
                for (byte idx = 0 ; idx < recordCount ; ++idx)
                {
                    StoryRecord record = new StoryRecord();

                    record.EpisodeAndChapter = decoder.Decode1();
                    record.Result = (STORY_MODE_RESULT)decoder.Decode1();

                    m_records.Add(record.EpisodeAndChapter, record);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Once every entry is read, the decoder's own validity check decides the result.
            return decoder.IsValid();
        }

        // 이미 존재하면 큰결과를 남겨서 교체한다.
        internal void SetRecord(byte eac, sbyte result)
        {
            StoryRecord record = null;
            // For an existing record, the higher numeric result is kept: if 2 is stored and 1
            // arrives, 2 stays; if 3 arrives, it replaces 2. An equal value leaves the record as
            // it is.
            if (m_records.TryGetValue(eac, out record))
            {
                if ((byte)(record.Result) < (byte)result)
                {
                    record.Result = (STORY_MODE_RESULT)(byte)result;
                }
            }
            else
            {
                // There is no record for this code yet, so one is created. Setting
                // EpisodeAndChapter from eac and then reading it back as the key gives eac again.
                record = new StoryRecord();
                record.EpisodeAndChapter = eac;
                record.Result = (STORY_MODE_RESULT)(byte)result;

                m_records.Add(record.EpisodeAndChapter, record);
            }
        }

        internal void SetRecordAsGold()
        {
            // Only the stored records' results change, not the dictionary itself, so assigning
            // inside the enumeration is allowed. Chapters without a record stay absent.
            foreach (KeyValuePair<byte, StoryRecord> kv in m_records)
            {
                kv.Value.Result = STORY_MODE_RESULT.GOLD;
            }
        }

        public int GetRecordCount()
        {
            return m_records.Count;
        }

        /// <summary>
        /// Get episode and chapter. 
        /// </summary>
        /// <param name="episode"></param>
        /// <param name="chapter"></param>
        /// <returns></returns>
        public StoryRecord GetStoryRecord(byte episode, byte chapter)
        {
            // Rebuilds the same packed code that SetRecord and OnDeSerialize use as the key, so
            // that the lookup matches.
            byte eac = StoryRecord.GetEAC(episode, chapter);
            StoryRecord record = null;
            m_records.TryGetValue(eac, out record);

            // if record doesn't exist, then return null
            return record;
        }


    }
}
