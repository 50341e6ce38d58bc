/*
 * Decrypts the data payloads of server replies. ResBase.ToObj calls AESDecrypt for a data value
 * that is not plain JSON: Base64 text of AES-256 ciphertext in ECB mode with PKCS7 padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JALNEREL.Lib
{
    public static class SecureTool
    {
        #region - AES -
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="text">Base64密文</param>
        /// <param name="key">密钥, UTF-8字节补零或截断到32字节</param>
        /// <returns>UTF-8明文</returns>
        public static string AESDecrypt(string text, string key)
        {
            // Bad Base64 or ciphertext throws; ToObj's catch turns that into default(T).
            byte[] cipher = Convert.FromBase64String(text);
            byte[] keyBytes = new byte[32];
            byte[] given = Encoding.UTF8.GetBytes(key);
            Array.Copy(given, keyBytes, Math.Min(given.Length, keyBytes.Length));
            using (var aes = Aes.Create())
            {
                aes.Key = keyBytes;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
        #endregion
    }
}
