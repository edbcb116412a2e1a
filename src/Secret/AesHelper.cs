using System;

namespace NoPass.Secret
{
    public class AesHelper
    {
        private static AesHelper instance;
        public static AesHelper Instance()
        {
            if (instance == null)
                instance = new AesHelper();
            return instance;
        }
        public void Get16ByteRandom() { }
        public byte[] GetEncryptRandom() { return null; }
        public byte[] Encrypt(byte[] data) { return null; }
        public byte[] EncryptWithTmpKey(byte[] data) { return null; }
        public byte[] Decrypt(byte[] data) { return null; }
        public byte[] EncryptPBKDF2(string hex) { return null; }
    }
}
