using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NoPass.Forms
{
    public partial class MainFunction
    {
        /// <summary>
        /// The safe box's file cipher. Encrypt writes destDir + "enc" + the source's name: a random
        /// salt and IV, then the file under AES-256-CBC (PKCS7) with a key derived from the key
        /// string by PBKDF2. Decrypt reads such a file and writes destDir + its name less the
        /// leading "enc", as the callers expect; a wrong key throws CryptographicException.
        /// destDir ends with a separator ('\\' or '/'), as all callers pass it.
        /// </summary>
        internal void Encrypt(string src, string key, string destDir)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            using (Aes aes = MakeFileCipher(key, salt))
            using (FileStream input = File.OpenRead(src))
            using (FileStream output = File.Create(destDir + "enc" + SafeBoxFileName(src)))
            {
                output.Write(salt, 0, salt.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cs = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    input.CopyTo(cs);
            }
        }

        internal void Decrypt(string src, string key, string destDir)
        {
            string name = SafeBoxFileName(src);
            string dst = destDir + (name.StartsWith("enc") ? name.Substring(3) : name);
            try
            {
                using (FileStream input = File.OpenRead(src))
                {
                    byte[] salt = new byte[16], iv = new byte[16];
                    if (input.Read(salt, 0, 16) != 16 || input.Read(iv, 0, 16) != 16)
                        throw new CryptographicException("not a safe box file: " + src);
                    using (Aes aes = MakeFileCipher(key, salt))
                    using (CryptoStream cs = new CryptoStream(input, aes.CreateDecryptor(aes.Key, iv), CryptoStreamMode.Read))
                    using (FileStream output = File.Create(dst))
                        cs.CopyTo(output);
                }
            }
            catch (CryptographicException)
            {
                File.Delete(dst);   // leave no half-decrypted file behind
                throw;
            }
        }

        private static Aes MakeFileCipher(string key, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(key), salt, 10000))
                aes.Key = kdf.GetBytes(32);
            return aes;
        }

        /// <summary>The last part of a path that may use either separator (Path.GetFileName on Mono splits only at '/').</summary>
        private static string SafeBoxFileName(string path)
        {
            return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }
    }
}
