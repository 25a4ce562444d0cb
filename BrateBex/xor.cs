/*
 * Static helpers that mask bytes and integers by XOR with a cycling key of UTF-8 bytes. Outside
 * the editor that key is the device's unique identifier, and the account key is that identifier
 * followed by an e-mail. The plain key is built once and cached in a static field, while the
 * account key is rebuilt on every XorAccount call. Xor walks its key backward and XorRev forward,
 * so each undoes itself but mixing the two does not restore data beyond one byte.
 */
using UnityEngine;

public class xor : MonoBehaviour
{
    static byte[] cryptKey = null;
    static void UpdateCryptKey()
    {
        if (cryptKey == null)
        {
            if (Application.isEditor)
            {
                cryptKey = System.Text.Encoding.UTF8.GetBytes("EDITOR_CRYPT_KEY_PLACEHOLDER");
            }
            else
            {
                cryptKey = System.Text.Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier);
            }
        }
    }

    static byte[] cryptAccountKey;
    static void UpdateCryptAccountKey(string email)
    {
        string u_Key = SystemInfo.deviceUniqueIdentifier + email;
        cryptAccountKey = System.Text.Encoding.UTF8.GetBytes(u_Key);
    }

    public static void XorAccount(byte[] convBytes, string email)
    {
        UpdateCryptAccountKey(email);

        // The key index runs backward and wraps. With a 3-byte key and 5 data bytes the indexes
        // are 2, 1, 0, 2, 1.
        int cryptKeyIlter = cryptAccountKey.Length - 1;
        for (int i = 0; i < convBytes.Length; i++)
        {
            convBytes[i] ^= cryptAccountKey[cryptKeyIlter];

            if (--cryptKeyIlter < 0)
                cryptKeyIlter = cryptAccountKey.Length - 1;
        }
    }

    public static void XorRev(byte[] convBytes)
    {
        UpdateCryptKey();

        // With a 3-byte key and 5 data bytes the indexes run 0, 1, 2, 0, 1.
        int cryptKeyIlter = 0;
        for (int i = 0; i < convBytes.Length; i++)
        {
            convBytes[i] ^= cryptKey[cryptKeyIlter];

            if (++cryptKeyIlter >= cryptKey.Length)
                cryptKeyIlter = 0;
        }
    }

    public static int XorRev(int src)
    {
        // BitConverter uses the machine's byte order, so the masked int depends on it.
        // XorRev(XorRev(x)) still returns x.
        byte[] convBytes = System.BitConverter.GetBytes(src);
        XorRev(convBytes);

        return System.BitConverter.ToInt32(convBytes, 0);
    }

    public static ushort XorRev(ushort src)
    {
        byte[] convBytes = System.BitConverter.GetBytes(src);
        XorRev(convBytes);

        return System.BitConverter.ToUInt16(convBytes, 0);
    }

    public static void Xor(byte[] convBytes)
    {
        UpdateCryptKey();

        int cryptKeyIlter = cryptKey.Length - 1;
        for (int i = 0; i < convBytes.Length; i++)
        {
            convBytes[i] ^= cryptKey[cryptKeyIlter];

            if (--cryptKeyIlter < 0)
                cryptKeyIlter = cryptKey.Length - 1;
        }
    }

    public static int Xor(int src)
    {
        byte[] convBytes = System.BitConverter.GetBytes(src);
        Xor(convBytes);

        return System.BitConverter.ToInt32(convBytes, 0);
    }

    public static ushort Xor(ushort src)
    {
        byte[] convBytes = System.BitConverter.GetBytes(src);
        Xor(convBytes);

        return System.BitConverter.ToUInt16(convBytes, 0);
    }

    public static byte Xor(byte src)
    {
        UpdateCryptKey();

        // This is the key byte that Xor(byte[]) uses first, so it matches element 0 of masking a
        // one-byte array.
        src = (byte)(cryptKey[cryptKey.Length - 1] ^ src);

        return src;
    }

    public static int XorAdd(int a, int b)
    {
        // Both operands are unmasked, added and masked again, so XorAdd(Xor(x), Xor(y)) equals
        // Xor(x + y). In an unchecked context an overflowing sum wraps.
        return Xor(Xor(a) + Xor(b));
    }

    public static int XorSub(int a, int b)
    {
        return Xor(Xor(a) - Xor(b));
    }
}
