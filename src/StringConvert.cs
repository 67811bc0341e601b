/*
 * Ordinal string equality, plus MD5 and SHA-1 digests of a string's UTF-8 bytes written as
 * lowercase hex; a null input hashes the same as an empty string.
 */
using System.Security.Cryptography;
using System.Text;

public static class StringConvert
{
    public static bool equals(string a, string b)
    {
        return string.Equals(a, b);
    }

    public static string MD5(string str)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            return toHex(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty)));
        }
    }

    public static string SHA1(string str)
    {
        using (var sha1 = System.Security.Cryptography.SHA1.Create())
        {
            return toHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty)));
        }
    }

    private static string toHex(byte[] data)
    {
        StringBuilder sb = new StringBuilder();
        foreach (byte b in data)
        {
            // "x2" gives two lowercase digits with a leading zero, so byte 10 becomes "0a" and a
            // 16-byte MD5 digest becomes 32 characters.
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
