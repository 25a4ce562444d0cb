using System;
using System.Collections.Generic;
using BrateBex.Foundation.Network;
using BrateBex.Foundation.Network.NWI;
using SimpleStreamSerializable = BrateBex.Foundation.Network.NWI.SimpleStream.SimpleStreamSerializable;
using SerializableEncoder = BrateBex.Foundation.Network.NWI.SimpleStream.SerializableEncoder;
using SerializableDecoder = BrateBex.Foundation.Network.NWI.SimpleStream.SerializableDecoder;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	public class ExpLvInfo
	{
		private uint m_expMax;
		private byte m_level;
		private byte m_generatedSP;

		public ExpLvInfo(uint expMax, byte level, byte generatedSP)
		{
			this.m_expMax = expMax;
			this.m_level = level;
			this.m_generatedSP = generatedSP;
		}

        /// <summary>
        /// Exp 최대치
        /// </summary>
        public uint ExpMax { get { return this.m_expMax; } }

        /// <summary>
        /// 레벨
        /// </summary>
		public byte Level { get { return this.m_level; } }

        /// <summary>
        /// 획득 SP
        /// </summary>
		public byte GeneratedSP { get { return this.m_generatedSP; } }
	}

    /// <summary>
    /// 경험치 - 레벨 정보
    /// </summary>
    public class ExpLevel : SimpleStreamSerializable, INwiSerializable
    {
		DraririaProxyServer m_server = null;
		uint m_hash = 0;
		uint m_hashFromServer = 0;

		/// <summary>
		/// Exp - Level 인포.
		/// </summary>
		Dictionary<byte, ExpLvInfo> m_expLvInfos = new Dictionary<byte, ExpLvInfo>();

      /// <summary>
      /// Constructor.
      /// </summary>
      public ExpLevel()
          : base((ushort)SERIALIZABLE_UID.EXP_LEVEL, 1, 1)
      {
      }

		/// <summary>
        /// Serialize (불필요).
		/// </summary>
      protected override bool OnSerialize(SerializableEncoder encoder, SimpleStream stream)
      {
          // The table is only received from the server, never sent, so encoding always reports
          // failure.
          return false;
      }

      /// <summary>
      /// DeSerialize -> message type( 17740 ) -> "Cust To Client: Level Progress Data" 전문의 데이터영역을 파싱한다.
      /// </summary>
      protected override bool OnDeSerialize(SerializableDecoder decoder, SimpleStream stream)
      {
          try
          {
			  //  ExpLevel 테이블의 HASH값을 설정한다.
			  m_expLvInfos.Clear();
			  // The stored hash is what IsDataSynchronizedByAsync compares against the server's
			  // value to decide whether the table is stale.
			  this.m_hash = decoder.Decode4();

              //  각 레벨마다 필요한 경험치 정보를 채워넣는다.
              byte level_cnt = decoder.Decode1();
              for (byte i = 0; i < level_cnt; i++)
              {
                  uint expMax = decoder.Decode4();
                  byte level = decoder.Decode1();
                  byte sp = decoder.Decode1();
                  ExpLvInfo expLvInfo = new ExpLvInfo(expMax, level, sp);
                  // Entries are keyed by the decoded level. A repeated level throws and the decode
                  // returns false.
                  m_expLvInfos.Add(expLvInfo.Level, expLvInfo);
              }
          }
          catch (System.Exception)
          {
              return false;
          }
          return decoder.IsValid();
      }

		#region internal class functions
		internal void SetServer(DraririaProxyServer server)
		{
			this.m_server = server;
		}
		internal void SetHashFromServer(uint hashFromServer)
		{
			this.m_hashFromServer = hashFromServer;
		}
		#endregion

      #region public class properties
      /// <summary>
      /// ExpLvInfo 컬렉션.
      /// </summary>
      public Dictionary<byte, ExpLvInfo> ExpLvInfos
      {
		  get { return this.m_expLvInfos; }
      }
      #endregion

		#region public class functions
		/// <summary>
		/// Hash(exp - level) 정보가 보유하고 있는 값(파라메터)와 동기화되어 있는지 확인하는 함수.
		/// </summary>
		/// <param name="hashFromServer">서버에서 내려온 HASH to Check.</param>
		/// <param name="isSync">(In/Out).</param>
		public void IsDataSynchronizedByAsync(UInt32 hashFromServer, ref bool isSync)
		{
			isSync = (this.m_hash == hashFromServer) ? true : false;
		}

		/// <summary>
		/// ExpLvInfo 정보를 서버에 요청한다.
		/// </summary>
		public void GetExpLvInfoFromServer()
		{
			this.m_server.GetExpLvInfo();
		}

		public void GetExpLvInfoHashFromServer()
		{
			// The second argument is true only when no server hash has been recorded yet, that is,
			// while it is still 0.
			this.m_server.GetExpLvInfoHash(this.m_hashFromServer, ((this.m_hashFromServer == 0) ? true : false));
		}
		#endregion
    }
}
