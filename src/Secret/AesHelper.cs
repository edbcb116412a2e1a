/*
 * Encrypts and decrypts byte arrays with AES in ECB mode with zero padding, under either a fixed
 * key built from an ASCII constant or a 16-byte random key held by the instance, and derives
 * 16-byte values from text with PBKDF2. Callers share one instance from Instance(). Its
 * constructor already draws the random key, so EncryptWithTmpKey and GetEncryptRandom work from
 * the first call, and a later Get16ByteRandom replaces that key for both. GetEncryptRandom returns
 * the random key encrypted under the fixed key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace NoPass.Secret
{
    /// <summary>
    /// AES-128-ECB with zero padding under the fixed device key, or under the temporary random
    /// key that Get16ByteRandom makes and GetEncryptRandom hands to the device.
    /// </summary>
    public class AesHelper
    {
        /// <summary>
        /// 密钥
        /// </summary>
        private const string KEY_128 = "CHANGEMECHANGEME";
        /// <summary>
        /// PBKDF2盐
        /// </summary>
        private const string SALT = "CHANGEME";

        private static AesHelper instance;
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so every
        /// caller shares its random key.
        /// </summary>
        public static AesHelper Instance()
        {
            if (instance == null)
                instance = new AesHelper();
            return instance;
        }

        /// <summary>
        /// The 16 ASCII bytes of KEY_128, which is the 128-bit length AES needs.
        /// </summary>
        private byte[] mKey = Encoding.ASCII.GetBytes(KEY_128);
        private byte[] mTmpKey;

        protected AesHelper()
        {
            Get16ByteRandom();
        }

        /// <summary>
        /// Replaces the temporary key with 16 new random bytes, so data encrypted under the old key
        /// no longer matches what EncryptWithTmpKey produces.
        /// </summary>
        public void Get16ByteRandom()
        {
            byte[] r = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(r);
            mTmpKey = r;
        }

        public byte[] GetEncryptRandom() { return Crypt(mKey, mTmpKey, true); }
        public byte[] Encrypt(byte[] data) { return Crypt(mKey, data, true); }
        public byte[] EncryptWithTmpKey(byte[] data) { return Crypt(mTmpKey, data, true); }
        public byte[] Decrypt(byte[] data) { return Crypt(mKey, data, false); }

        /// <summary>
        /// Rfc2898DeriveBytes uses HMAC-SHA1 by default here, with the ASCII salt and 1000
        /// iterations; the same text always yields the same 16 bytes.
        /// </summary>
        public byte[] EncryptPBKDF2(string hex)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(hex, Encoding.ASCII.GetBytes(SALT), 1000))
                return kdf.GetBytes(16);
        }

        private static byte[] Crypt(byte[] key, byte[] data, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                // Zero padding fills the last block with zero bytes: a 20-byte input encrypts to
                // 32 bytes, while 16 bytes stay 16. Decrypting leaves those zeros in place, so
                // callers must strip them.
                aes.Padding = PaddingMode.Zeros;
                aes.Key = key;
                using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                    return t.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
