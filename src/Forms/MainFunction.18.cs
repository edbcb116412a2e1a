using System;

namespace NoPass.Forms
{
    public partial class MainFunction
    {
        internal void Encrypt(string src, string key, string destDir) { }
        internal void Decrypt(string src, string key, string destDir) { }
    }
}
