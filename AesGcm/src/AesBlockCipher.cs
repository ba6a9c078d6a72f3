using System;
using System.Security.Cryptography;

namespace AesGcm
{
    /// <summary>
    /// AES-128 on 16-byte blocks, in place. The block work is the framework's AES (ECB, no padding).
    /// </summary>
    public static class AesBlockCipher
    {
        public const int ENCRYPT = 1;
        public const int DECRYPT = 0;

        /// <summary>
        /// Keeps the 16-byte cipher key in exp_key; the framework expands it for each block.
        /// </summary>
        public static void aes128_expand_key(byte[] exp_key, byte[] key)
        {
            Array.Copy(key, exp_key, 16);
        }

        public static void aes128_encrypt_block(byte[] exp_key, byte[] block)
        {
            aes128_encrypt(block, exp_key);
        }

        /// <summary>
        /// Encrypts every whole 16-byte block of data in place.
        /// </summary>
        public static void aes128_encrypt(byte[] data, byte[] key)
        {
            Transform(data, key, true);
        }

        public static void aes128_decrypt(byte[] data, byte[] key)
        {
            Transform(data, key, false);
        }

        private static void Transform(byte[] data, byte[] key, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = key;
                using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                {
                    int length = data.Length - data.Length % 16;
                    transform.TransformBlock(data, 0, length, data, 0);
                }
            }
        }
    }
}
