/*
 * Encrypts text with AES under a key derived by MD5 from a passphrase, giving an uppercase hex
 * string that Decrypt turns back into text, and adds helpers for SQL quote doubling and MD5
 * password hashes. Encrypt and Decrypt both build their cipher through Create, so the same key
 * string on both sides yields the same Key and IV.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 加密解密、SQL字符转义
/// </summary>
public class BaseBN
{
    private const string DefaultKey = "sapOAkey";

    public static string Encrypt(string s)
    {
        return Encrypt(s, DefaultKey);
    }

    /// <summary>
    /// 对称加密，结果为十六进制（可直接放入地址和Cookie）
    /// </summary>
    public static string Encrypt(string s, string key)
    {
        using (Aes aes = Create(key))
        {
            byte[] data = Encoding.UTF8.GetBytes(s ?? "");
            byte[] enc = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            // BitConverter gives pairs such as "0A-1B"; removing the dashes leaves two hex digits
            // per byte, so 16 cipher bytes become 32 characters.
            return BitConverter.ToString(enc).Replace("-", "");
        }
    }

    public static string Decrypt(string s)
    {
        return Decrypt(s, DefaultKey);
    }

    /// <summary>
    /// 解密，密文无效时返回空串
    /// </summary>
    public static string Decrypt(string s, string key)
    {
        try
        {
            // An odd length drops the last digit. A null string, bad hex, or a wrong length or
            // padding all land in the catch and give an empty string.
            byte[] data = new byte[s.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            }
            using (Aes aes = Create(key))
            {
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
        catch
        {
            return "";
        }
    }

    private static Aes Create(string key)
    {
        Aes aes = Aes.Create();
        using (MD5 md5 = MD5.Create())
        {
            // MD5 always yields 16 bytes, so the cipher is AES-128 whatever the passphrase length.
            aes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            // The IV is the MD5 of the key bytes, so it is fixed for a given key, and equal
            // plaintexts encrypt to equal hex.
            aes.IV = md5.ComputeHash(aes.Key);
        }
        return aes;
    }

    /// <summary>
    /// 单引号加倍，用于 '...' 字符串中
    /// </summary>
    public static string Format(string s)
    {
        return (s ?? "").Replace("'", "''");
    }

    /// <summary>
    /// MD5（十六进制），用于密码
    /// </summary>
    public static string MD5Encrypt(string s)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s ?? ""));
            return BitConverter.ToString(hash).Replace("-", "");
        }
    }
}
