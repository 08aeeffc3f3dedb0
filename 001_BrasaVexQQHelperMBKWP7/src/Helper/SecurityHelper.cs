/*
 * Crypto helpers for the card: a SHA-1 hex digest used to check the password, and AES encryption
 * of strings to Base64 and back, with the key built from a UTF-8 string.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace BrasaVex.QQ.Helper.MBK.WP7.Helper
{
    internal static class SecurityHelper
    {
        /// <summary>
        /// The same IV is used for every encryption and decryption, so stored data only round-trips
        /// while it stays unchanged.
        /// </summary>
        private static byte[] m_iv = new byte[] { 0x36, 0x22, 0x0C, 0x4C, 0x2B, 0x62, 0x0C, 0x2B, 0x62, 0x61, 0x2D, 0x17, 0x53, 0x2F, 0x2E, 0x1C };

        internal static string SHA1Encrypt(string origin)
        {
            SHA1 sha1 = new SHA1Managed();
            byte[] password = Encoding.UTF8.GetBytes(origin);
            byte[] cryptpwd = sha1.ComputeHash(password);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < cryptpwd.Length - 1; i++)
            {
                // Each byte becomes two lowercase hex digits; PadLeft turns the "a" of 0x0a into
                // "0a".
                sb.Append(cryptpwd[i].ToString("x").PadLeft(2, '0'));
            }

            return sb.ToString();
        }

        internal static string AESEncrypt(string origin, string key)
        {
            byte[] aesValue = Encoding.UTF8.GetBytes(origin);
            byte[] aesKey = new byte[32];
            // The key's UTF-8 bytes are copied into a zeroed 32-byte buffer, giving an AES-256
            // key; a key longer than 32 bytes makes Array.Copy throw.
            Array.Copy(Encoding.UTF8.GetBytes(key), aesKey, Encoding.UTF8.GetBytes(key).Length);
            AesManaged aes = new AesManaged();
            aes.Key = aesKey;
            aes.IV = m_iv;
            ICryptoTransform trans = aes.CreateEncryptor();
            byte[] cryptValue = trans.TransformFinalBlock(aesValue, 0, aesValue.Length);
            return Convert.ToBase64String(cryptValue);
        }

        internal static string AESDecrypt(string origin, string key)
        {
            byte[] aesValue = Convert.FromBase64String(origin);
            byte[] aesKey = new byte[32];
            Array.Copy(Encoding.UTF8.GetBytes(key), aesKey, Encoding.UTF8.GetBytes(key).Length);
            AesManaged aes = new AesManaged();
            aes.Key = aesKey;
            aes.IV = m_iv;
            ICryptoTransform trans = aes.CreateDecryptor();
            // A wrong key usually fails here with a padding error rather than returning text.
            byte[] cryptValue = trans.TransformFinalBlock(aesValue, 0, aesValue.Length);
            return Encoding.UTF8.GetString(cryptValue, 0, cryptValue.Length);
        }
    }
}
