/// <summary>
/// val holds the bits and len how many of them count.
/// </summary>
class BitString {
	public int val;
	public int len;
}
