/*
 * Encrypts bytes to Base64 text and decrypts Base64 text back to bytes with AES, rebuilding the
 * key and IV from the same key and salt on every call.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Pin.Handler
{
    /// <summary>
    /// AES 加解密，密钥与向量由 key 和 salt 导出，密文以 Base64 表示
    /// </summary>
    public static class SimpleAes
    {
        public static string Encrypt(byte[] data, string key, string salt)
        {
            using (var aes = Create(key, salt))
            using (var encryptor = aes.CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static byte[] Decrypt(string data, string key, string salt)
        {
            // Text that is not valid Base64 throws a FormatException here, before any AES object
            // is created.
            byte[] encrypted = Convert.FromBase64String(data);
            using (var aes = Create(key, salt))
            using (var decryptor = aes.CreateDecryptor())
            {
                return decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
            }
        }

        private static Aes Create(string key, string salt)
        {
            var aes = Aes.Create();
            // The key is read first (32 bytes) and the IV next (16 bytes) from one derivation
            // stream. Keeping that order makes the same key and salt always yield the same pair,
            // which is what lets Decrypt undo Encrypt.
            using (var derive = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes(salt)))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }
    }
}
