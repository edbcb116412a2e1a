/*
 * Turns strings into Base64 DES ciphertext and back, using a fixed key and IV that are
 * ASCII-encoded on every call. Encode and Decode invert each other only because both build their
 * transforms from the same two constants.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NoPass.Secret {
    class Crypt
    {
        /// <summary>
        /// 密钥
        /// </summary>
        private const string KEY_64 = "CHANGEME";
        /// <summary>
        /// 偏移量
        /// </summary>
        private const string IV_64 = "CHANGEME";

        /**
         * DES对称加密
         */
        public static string Encode(string data)
        {
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            int i = cryptoProvider.KeySize;
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);

            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            sw.Flush();
            // FlushFinalBlock writes the padded last block; without it the output would lack its
            // final bytes and would not decrypt.
            cst.FlushFinalBlock();
            sw.Flush();
            // GetBuffer can be longer than the data written, so only the first ms.Length bytes are
            // encoded.
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);

        }
        /**
         * DES解密
         */
        public static string Decode(string data)
        {
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);
            byte[] byEnc;
            try
            {
                // Only Base64 errors are caught and mapped to null; a wrong key or bad padding
                // fails inside ReadToEnd and throws.
                byEnc = Convert.FromBase64String(data);
            }
            catch
            {
                return null;
            }

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            return sr.ReadToEnd();

        }
    }
}
