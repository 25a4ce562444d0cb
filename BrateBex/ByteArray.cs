using System.IO;

/// <summary>
/// 웹 컬렉션의 네트워킹 기능을 도와줄 유틸리티 클래스.
/// ByteArray for C#
/// </summary>
public class ByteArray
{
  MemoryStream stream;
  BinaryWriter writer;

  public ByteArray()
  {
    stream = new MemoryStream();
    writer = new BinaryWriter(stream);
  }

  /// <summary>
  /// 바이트 단위로 배열에 정보를 추가.
  /// </summary>
  /// <param name="value">Value.</param>
  public void writeByte(byte value)
  {
    writer.Write(value);
  }

  /// <summary>
  /// 담겨 있는 바이트 배열 모두 가져오기.
  /// </summary>
  /// <returns>모든 바이트 배열</returns>
  public byte[] GetAllBytes()
  {
    // Copies from position 0 whatever the current position, so all bytes written so far are
    // returned.
    byte[] memData = new byte[stream.Length];
    stream.Position = 0;
    stream.Read(memData, 0, memData.Length);

    return memData;
  }
}
