/*
 * Encrypts and decrypts strings with DES, returning Base64 text from encryption and UTF-8 text
 * from decryption. The public wrappers supply a fixed key to the private routines. The
 * initialization vector comes from the Keys field. Any failure returns an empty string instead of
 * throwing.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public static class MyDESClass
{
    private static byte[] Keys = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    private static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // Only the first eight characters of the key are used. A key shorter than eight
            // characters makes Substring throw, which the catch turns into an empty string.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;

            byte[] bytes = Encoding.UTF8.GetBytes(encryptString);

            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            MemoryStream stream = new MemoryStream();

            CryptoStream stream2 = new CryptoStream(stream, provider.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);

            stream2.Write(bytes, 0, bytes.Length);
            // FlushFinalBlock writes the padded last block; without it the output would be
            // truncated.
            stream2.FlushFinalBlock();
            return Convert.ToBase64String(stream.ToArray());
        }
        catch
        {
            return string.Empty;
        }
    }

    private static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            // The key string's UTF-8 bytes are used as given, without trimming to eight
            // characters.
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
            byte[] rgbIV = Keys;
            // Input that is not valid Base64 throws here and so yields an empty string.
            byte[] inputBuffer = Convert.FromBase64String(decryptString);

            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            MemoryStream stream = new MemoryStream();
            CryptoStream stream2 = new CryptoStream(stream, provider.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);

            stream2.Write(inputBuffer, 0, inputBuffer.Length);
            stream2.FlushFinalBlock();
            return Encoding.UTF8.GetString(stream.ToArray());
        }
        catch
        {
            return string.Empty;
        }
    }

    public static string EncryptStr(string str)
    {
        return EncryptDES(str, "CHANGEME");
    }

    public static string DecryptStr(string str)
    {
        return DecryptDES(str, "CHANGEME");
    }
}
