/*
 * Encrypts and decrypts text with AES under one fixed key. Encrypt makes a fresh random IV per
 * call, puts it in front of the cipher text and returns the whole as Base64. Decrypt reverses this
 * by reading the first 16 bytes back as the IV. Either side can therefore read what the other
 * wrote.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AssemblyCSharp
{
    /// <summary>
    /// Encrypts request and response bodies with AES; the text travels as Base64 of the IV followed
    /// by the cipher text. The game's server uses this same file.
    /// </summary>
    public static class Encryptor
    {
        /// <summary>
        /// The byte length of this UTF-8 string sets the AES key size.
        /// </summary>
        private static readonly byte[] key = Encoding.UTF8.GetBytes("enet-game-api-body-key-32-bytes!");

        public static string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                // With the default CBC mode and PKCS7 padding, the 2-byte text "hi" pads to 16
                // cipher bytes. After the 16-byte IV that is 32 bytes, or 44 Base64 characters.
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string cipherText)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                byte[] iv = new byte[16];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                // The cipher text starts right after the IV, so its length is data.Length - 16.
                // Input shorter than 16 bytes throws when the IV is copied.
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
