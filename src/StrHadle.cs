/*
 * Static string helpers: EncryptDES and DecryptDES are inverse DES transforms that use Base64 text
 * as the ciphertext form and share Keys as the IV, so a string encrypted here decrypts only with
 * the same key. GetMD5Hash returns a lowercase hex MD5 digest.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

/// <summary>
/// 解密工具
/// </summary>
public static class StrHadle
{
    // 将下面的密钥设置成与word插件的密钥相对应
    private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };


    #region 可逆
    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="encryptString">待加密的字符串</param>
    /// <param name="encryptKey">加密密钥,要求为8位</param>
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // Only the first eight characters are used. A shorter key makes Substring throw, and
            // characters that encode to more than one UTF-8 byte give the DES key the wrong size;
            // either way the catch returns the input unchanged.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            // Base64 keeps the ciphertext bytes as printable text for storage.
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            return encryptString;
        }

    }
    /// <summary>
    /// DES解密字符串
    /// </summary>
    /// <param name="decryptString">待解密的字符串</param>
    /// <param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param>
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            // Input must be Base64 produced by EncryptDES with the same first eight key
            // characters; otherwise the catch logs the error and returns the input as given.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch (System.Exception error)
        {
            Debug.Log("Exception:" + error.Message);
            return decryptString;
        }
    }
    #endregion


    #region 不可逆 ---- md5
    /// <summary>
    /// MD5加密
    /// </summary>
    /// <param name="md5Hash">MD5.Create()</param>
    /// <param name="input">input</param>
    public static string GetMD5Hash(MD5 md5Hash, string input)
    {
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
        StringBuilder sBuilder = new StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            // x2 writes each byte as two lowercase hex digits, so MD5's 16 bytes give a
            // 32-character string.
            sBuilder.Append(data[i].ToString("x2"));
        }
        return sBuilder.ToString();
    }

    #endregion
}
