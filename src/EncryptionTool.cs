/*
 * Encrypts and decrypts text with Triple DES so strings can make a round trip. Both methods hash
 * the key string's UTF-8 bytes with MD5 into the Triple DES key and use ECB with PKCS7 padding, so
 * text encrypted under one key string decrypts only under that same string. The ciphertext is
 * carried as Base64.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class EncryptionTool
{
    public static string EncryptString(string str, string key)
    {
        UTF8Encoding utf8 = new UTF8Encoding();
        MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
        //key加密3des
        byte[] key3Des = provider.ComputeHash(utf8.GetBytes(key));
        // The MD5 digest is 16 bytes, which is a valid Triple DES key length, so the key needs no
        // resizing.
        TripleDESCryptoServiceProvider p3Des = new TripleDESCryptoServiceProvider
        {
            Key = key3Des,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7 //补位方式
        };
        //待加密明文数组
        byte[] strData = utf8.GetBytes(str);
        byte[] resultData;
        try
        {
            //获得加密块
            ICryptoTransform transform = p3Des.CreateEncryptor();
            // One call encrypts the whole input and appends PKCS7 padding, so an empty string
            // still yields one full 8-byte block, which is 12 Base64 characters.
            resultData = transform.TransformFinalBlock(strData, 0, strData.Length);
        }
        finally
        {
            // There is no catch here, so an exception reaches the caller after both providers are
            // cleared.
            p3Des.Clear();
            provider.Clear();
        }
        return System.Convert.ToBase64String(resultData);
    }

    public static string DecryptString(string str, string key)
    {
        UTF8Encoding utf8 = new UTF8Encoding();
        MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
        //key加密3des
        byte[] key3Des = provider.ComputeHash(utf8.GetBytes(key));
        TripleDESCryptoServiceProvider p3Des = new TripleDESCryptoServiceProvider
        {
            Key = key3Des,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7 //补位方式
        };
        byte[] resultData;
        try
        {
            //待解码密文数组
            byte[] strData = System.Convert.FromBase64String(str);
            ICryptoTransform transform = p3Des.CreateDecryptor();
            resultData = transform.TransformFinalBlock(strData, 0, strData.Length);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            return "";
        }
        finally
        {
            p3Des.Clear();
            provider.Clear();
        }
        return utf8.GetString(resultData);
    }
}
