/*
 * Checks the client's Drariria wire formats without a running server. Written builds SimpleStream
 * objects from a uid header and fields written by the caller, and LoginUser reads a login user
 * back the way a server would. Bytes and Stream turn objects into raw buffers and back. Frame and
 * Body wrap an OSmartStream into a frame and strip the frame header again. The tests read a login
 * reply through a loopback TCP socket, parse a login request back, round-trip the item shop, and
 * check that a cut body or a wrong uid is rejected.
 */
using System;
using System.Net;
using System.Net.Sockets;
using BrateBex.Foundation.Network.NWI;
using BrateBex.Game.Drariria.CommGame2Drariria;
using BrateBex.Game.Drariria.CommGame2Drariria.Packet;
using Xunit;

public class NetworkTests
{
	// A serialized object as a server writes it: the header of the given uid, then the fields.
	class Written : SimpleStream.SimpleStreamSerializable
	{
		Action<SimpleStream.SerializableEncoder, SimpleStream> m_write;
		public Written(int uid, int minor, Action<SimpleStream.SerializableEncoder, SimpleStream> write) : base(uid, 1, minor) { m_write = write; }
		/// <summary>
		/// Runs the caller's writer and then CheckFunction. Reading is refused: OnDeSerialize
		/// returns false, so these objects can only be written.
		/// </summary>
		protected override bool OnSerialize(SimpleStream.SerializableEncoder encoder, SimpleStream stream) { m_write(encoder, stream); encoder.CheckFunction(); return true; }
		protected override bool OnDeSerialize(SimpleStream.SerializableDecoder decoder, SimpleStream stream) { return false; }
	}

	// A user read back by a server from the Login request: type code, ID, password.
	class LoginUser : SimpleStream.SimpleStreamSerializable
	{
		public byte m_typeCode; public string m_id, m_pwd;
		/// <summary>
		/// Uses the same uid, 21833, that the login reply test gives its Written user record.
		/// </summary>
		public LoginUser() : base(21833, 1, 1) { }
		protected override bool OnSerialize(SimpleStream.SerializableEncoder encoder, SimpleStream stream) { return false; }
		protected override bool OnDeSerialize(SimpleStream.SerializableDecoder decoder, SimpleStream stream)
		{
			// Reads in the order the login request writes its fields: one byte, then two strings.
			// The result comes from decoder.IsValid after all three reads.
			m_typeCode = decoder.Decode1(); m_id = decoder.DecodeString(); m_pwd = decoder.DecodeString();
			return decoder.IsValid();
		}
	}

	static byte[] Bytes(params SimpleStream.SimpleStreamSerializable[] objects)
	{
		SimpleStream stream = new SimpleStream();
		// Objects are written back to back into one stream. Bytes(user, mission) therefore yields
		// both records concatenated, which is the form EncodeBuffer sends in the login reply.
		foreach (SimpleStream.SimpleStreamSerializable o in objects) o.Serialize(stream);
		return stream.GetBufferPtr();
	}

	static SimpleStream Stream(byte[] bytes)
	{
		SimpleStream stream = new SimpleStream();
		stream.SetBuffer(bytes, true);
		return stream;
	}

	static byte[] Frame(OSmartStream oss, uint code)
	{
		IOBuffer frame = oss.MakeFrame(code);
		// Only the first frame.Size bytes of the IOBuffer are kept as the frame.
		return frame.Buffer.AsSpan(0, frame.Size).ToArray();
	}

	static ISmartStream Body(byte[] frame)
	{
		ISmartStream iss = new ISmartStream();
		uint len = 0;
		// Drops the header. The length that ISmartStream reports must equal the frame length minus
		// the header, so a frame whose body length disagrees fails here.
		iss.SetBuffer(frame.AsSpan(SmartPacket.FRAME_HEADER_SIZE).ToArray(), ref len);
		Assert.Equal((uint)(frame.Length - SmartPacket.FRAME_HEADER_SIZE), len);
		return iss;
	}

	[Fact]
	public void LoginReplyReadByTheSocketFillsLoginPacketAndUser()
	{
		Written user = new Written(21833, 1, (e, s) =>
		{
			// The values are chosen to be asserted below, for example 5000 as GameMoney.
			e.Encode4(77); e.EncodeString("닉네임"); e.Encode2(82); e.Encode1(0); e.Encode4(5000); e.Encode1(3); e.Encode4(10); e.Encode1(1);
			for (int i = 0; i < 6; i++) e.Encode1(0);
			e.Encode4(0); e.Encode1(0); e.Encode1(0);
			e.Encode1(0);
			// A byte 1 and then one nested 0x4353 object. Its first byte, 2, comes back as
			// CharacterSlots[2].SlotID.
			e.Encode1(1); new Written(0x4353, 1, (e2, s2) => { e2.Encode1(2); e2.Encode1(0); }).Serialize(s);
		});
		OSmartStream oss = new OSmartStream();
		// The fourth and fifth values come back as m_rankingServerIp and m_rankingServerPort.
		oss.Encode4(0); oss.Encode1(0); oss.Encode4(0x0100007F); oss.Encode2(50032);
		oss.Encode1(1); oss.EncodeStringToUnicode("공지");
		// The buffer holds the user record and then a mission record: bytes 8 and 4 give
		// Missions[8].Grade == 4.
		oss.Encode1(1); oss.EncodeBuffer(Bytes(user, new Written(21837, 1, (e, s) => { e.Encode1(8); e.Encode1(4); })));
		oss.Encode4(12); oss.Encode4(3);
		// Code 6 is the same code that the login request test finds in frame bytes 2 and 3.
		byte[] frame = Frame(oss, 6);

		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		TcpClient client = new TcpClient() { ReceiveTimeout = 5000 };
		client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
		using (TcpClient server = listener.AcceptTcpClient())
		{
			// The frame is written before DraririaSocket exists, so the bytes are already waiting
			// when reading starts.
			server.GetStream().Write(frame, 0, frame.Length);
			DraririaSocket socket = new DraririaSocket(client);
			LoginPacket login = null;
			// Returns a code other than success. That stops the read loop, and seeing the same
			// code asserted afterwards proves the handler ran.
			socket.RecvPacketHandler = p => { login = (LoginPacket)p; return ERR_CODE.ERR_NO_IMPLEMENTATION; };
			ERR_CODE err = socket.TriggerReading();
			while (err == ERR_CODE.ERR_SUCCESS) err = socket.OnReadCompleted(socket.ReadByte);
			socket.Close();
			listener.Stop();

			Assert.Equal(ERR_CODE.ERR_NO_IMPLEMENTATION, err);
			Assert.Equal(0x0100007Fu, login.m_rankingServerIp);
			Assert.Equal(50032, login.m_rankingServerPort);
			Assert.Equal(new[] { "공지" }, login.m_notices);
			Assert.Equal("닉네임", login.m_user.Nickname);
			Assert.Equal(5000u, login.m_user.GameMoney);
			Assert.Equal(2, login.m_user.CharacterSlots[2].SlotID);
			Assert.Equal(4, login.m_user.Missions[8].Grade);
			Assert.Equal(12u, login.m_user.Record.Win);
		}
	}

	[Fact]
	public void LoginRequestFrameParsesBackToItsCodeAndFields()
	{
		User user = new User();
		user.TypeCode = 1; user.UserID = "player@mail"; user.Pwd = "secret";
		LoginPacket packet = new LoginPacket() { m_isAlreadyLogined = 1, m_recvTransNum = 9, m_user = user };
		packet.PrepareSendBuffer();
		byte[] frame = packet.EncodedBuffer.Buffer.AsSpan(0, packet.EncodedBuffer.Size).ToArray();
		packet.Dispose();

		// The first two bytes are a big-endian count of the bytes after the first four. The next
		// two bytes hold the packet code, 6.
		Assert.Equal(frame.Length - 4, (frame[0] << 8) + frame[1]);
		Assert.Equal(6, (frame[2] << 8) + frame[3]);
		ISmartStream iss = Body(frame);
		// Body order: m_isAlreadyLogined as one byte (1), m_recvTransNum as two bytes (9), then
		// the user record as a buffer.
		Assert.Equal(1, iss.Decode1());
		Assert.Equal(9, iss.Decode2());
		LoginUser read = new LoginUser();
		Assert.True(read.DeSerialize(Stream(iss.DecodeBuffer())));
		Assert.True(iss.CheckSignature());
		Assert.Equal((byte)1, read.m_typeCode);
		Assert.Equal("player@mail", read.m_id);
		Assert.Equal("secret", read.m_pwd);
	}

	[Fact]
	public void ItemShopComesBackEqualThroughSimpleStream()
	{
		byte[] written = Bytes(new Written(18771, 2, (e, s) =>
		{
			e.Encode4(0xABCD); e.Encode2(0);
			e.Encode2(1); new Written(18772, 1, (e2, s2) => { e2.Encode2(7); e2.Encode1(2); e2.Encode2(0); }).Serialize(s);
			e.Encode2(0);
		}));
		// ItemShop.Instance is one shared object, so this state stays after the test. Type byte 2
		// of item 7 must come back as CHRT_USE_ITEM.
		Assert.True(ItemShop.Instance.DeSerialize(Stream(written)));
		Assert.Equal(ITEM_TYPE.CHRT_USE_ITEM, ItemShop.Instance.Items[7].ItemTypeCode);

		SimpleStream again = new SimpleStream();
		Assert.True(ItemShop.Instance.Serialize(again));
		// The bytes must be identical, so every field that was read is written back in the same
		// order and width.
		Assert.Equal(written, again.GetBufferPtr());
	}

	[Fact]
	public void CutBodyFailsCheckSignature()
	{
		OSmartStream full = new OSmartStream();
		full.Encode4(0);
		OSmartStream cut = new OSmartStream();
		cut.Encode2(0);

		// A four-byte body decodes. The same frame code with only two body bytes makes DoDecoding
		// return false.
		Assert.True(new HelloPacket().DoDecoding(Body(Frame(full, 1))));
		Assert.False(new HelloPacket().DoDecoding(Body(Frame(cut, 1))));
	}

	[Fact]
	public void WrongUidFailsIsValid()
	{
		Action<SimpleStream.SerializableEncoder, SimpleStream> mission = (e, s) => { e.Encode1(8); e.Encode1(4); };

		// The fields are the same and only the uid differs. UserMission accepts 21837 and rejects
		// 21838.
		Assert.True(new UserMission().DeSerialize(Stream(Bytes(new Written(21837, 1, mission)))));
		Assert.False(new UserMission().DeSerialize(Stream(Bytes(new Written(21838, 1, mission)))));
	}
}
