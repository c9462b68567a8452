/*
 * Hashes text as UTF-8 with SHA-256 into 64 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace MineZo.Client.Utilities;

public static class CryptoUtils
{
    public static string ToSHA256(string text)
    {
        return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
