// Stand-in for the fingerprint password device: runs the device side of every transaction in
// shared/PROTOCOL.md section 2 (layouts from src/Transaction and src/Factory) on the state it
// keeps: records and their encrypted passwords, the user name blob fp2, up to three fingerprints
// and their names, its name, sync version, battery and firmware versions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public enum Finger { Match, Wrong, None }

    public class Record
    {
        public byte Index;
        public byte[] Url;
        public string User = "";
        public byte[] Cipher;
        public string Password { get { return Device.Text(Device.Aes(Device.K, Cipher, false)); } }
    }

    public class Device
    {
        /// <summary>The fixed key K ("CHANGEME" placeholder, as in the program's AesHelper).</summary>
        public static readonly byte[] K = Encoding.ASCII.GetBytes("CHANGEMECHANGEME");

        public string Name;
        public readonly string DefaultName;
        public readonly byte[] Mac;
        public byte Rssi;
        public int BatteryMv = 4100;
        public byte SyncVersion;
        /// <summary>What the next finger on the sensor does; back to Match once used.</summary>
        public Finger NextFinger = Finger.Match;
        /// <summary>Pause between enrolment steps.</summary>
        public int StepMs = 300;
        public readonly SortedDictionary<byte, Record> Records = new SortedDictionary<byte, Record>();
        /// <summary>Enrolled fingerprints 1..3 by their names; null is a free slot.</summary>
        public readonly string[] Fingers = new string[3];
        public byte[] NickName, Fp2;
        public string Un;
        /// <summary>Firmware version per file id: 2 is reported as M4, 3 as M0.</summary>
        public readonly Dictionary<byte, byte> Firmware = new Dictionary<byte, byte> { { 2, 1 }, { 3, 1 } };

        readonly StandIn mDongle;
        readonly List<byte> mIn = new List<byte>();
        List<KeyValuePair<byte, byte[]>> mGroup = new List<KeyValuePair<byte, byte[]>>();
        List<KeyValuePair<byte, byte[]>> mCmd;
        readonly Dictionary<byte, byte[]> mData = new Dictionary<byte, byte[]>();
        readonly Queue<byte[]> mOut = new Queue<byte[]>();
        bool mWaitAck;
        int mGen;

        internal Device(StandIn dongle, string spec, int n)
        {
            mDongle = dongle;
            string[] s = spec.Split('=');
            Name = DefaultName = s[0];
            Mac = new byte[] { 0x01, 0x02, 0x03, (byte)(n + 1), 0xAB, 0x86 };
            if (s.Length > 1)
            {
                string[] m = s[1].Split(':');
                for (int i = 0; i < 4; i++) Mac[i] = Convert.ToByte(m[i], 16);
            }
            Rssi = (byte)(-50 - 6 * n);
        }

        public int FpCount { get { return Fingers.Count(f => f != null); } }

        internal void Reset()
        {
            mIn.Clear();
            mGroup.Clear();
            Drop();
        }

        void Drop()
        {
            mCmd = null;
            mData.Clear();
            mOut.Clear();
            mWaitAck = false;
            mGen++;
        }

        internal void OnData(IEnumerable<byte> data)
        {
            mIn.AddRange(data);
            while (mIn.Count >= 2 && mIn.Count >= 2 + mIn[1])
            {
                byte tag = mIn[0];
                byte[] val = mIn.GetRange(2, mIn[1]).ToArray();
                mIn.RemoveRange(0, 2 + val.Length);
                OnPacket(tag, val);
            }
        }

        static bool IsCommand(byte tag)
        {
            return tag == 0x5A || tag == 0x80 || tag == 0x81 || tag == 0x85 || (tag >= 0x01 && tag <= 0x0B);
        }

        void OnPacket(byte tag, byte[] val)
        {
            if (tag == 0xF1) // the program got our group
            {
                mWaitAck = false;
                SendNext();
                return;
            }
            if (mGroup.Count == 0 && IsCommand(tag)) Drop(); // a new request ends what is left of the last
            if (tag != 0xF0)
            {
                mGroup.Add(new KeyValuePair<byte, byte[]>(tag, val));
                return;
            }
            List<KeyValuePair<byte, byte[]>> g = mGroup;
            mGroup = new List<KeyValuePair<byte, byte[]>>();
            if (g.Count == 0) // an empty value goes out as F0 00 alone: the user name or the password / UN
            {
                if (mCmd == null) return;
                byte c0 = mCmd[0].Key;
                g.Add(new KeyValuePair<byte, byte[]>(c0 == 0x0B || (c0 != 0x01 && c0 != 0x06 && !Has(0x14)) ? (byte)0x14 : (byte)0x12, new byte[0]));
            }
            if (IsCommand(g[0].Key)) mCmd = g;
            else if (mCmd == null) return;
            else mData[g[0].Key] = g.SelectMany(p => p.Value).ToArray();
            if (g.Exists(p => p.Key == 0x80)) // device state: the acknowledgement carries it
            {
                int raw = BatteryMv * 4096 / 6000;
                mDongle.SendData(new byte[] { 0xF1, 8, Fw(2), Fw(3), (byte)FpCount, 0, (byte)raw, (byte)(raw >> 8), SyncVersion, (byte)Records.Count });
                mCmd = null;
                return;
            }
            mDongle.SendData(new byte[] { 0xF1, 0 });
            byte c = mCmd[0].Key;
            byte[] v = mCmd[0].Value;
            bool ready = c == 0x01 ? Has(0x13) || Has(0x14)
                : c == 0x03 || c == 0x06 ? Has(0x13)
                : c == 0x05 ? v.Length == 2 || Has(0x14)
                : c == 0x0B && v.Length > 0 && (v[0] == 2 || v[0] == 3) ? Has(0x14)
                : c == 0x85 ? Has(0x16) : true;
            if (!ready) return;
            mCmd = null;
            Run(c, v);
            mData.Clear();
        }

        bool Has(byte tag) { return mData.ContainsKey(tag); }

        byte[] Get(byte tag) { return Has(tag) ? mData[tag] : null; }

        byte Fw(byte id) { return Firmware.ContainsKey(id) ? Firmware[id] : (byte)0; }

        void Run(byte c, byte[] v)
        {
            byte[] url = Get(0x10), user = Get(0x14), pw = Get(0x12);
            byte[] r = Get(0x13) != null && Get(0x13).Length == 16 ? Aes(K, Get(0x13), false) : null; // the temp key R
            bool pwOk = pw != null && pw.Length > 0 && pw.Length % 16 == 0 && r != null && url != null && url.Length >= 2;
            Record rec;
            switch (c)
            {
                case 0x81: // gather state: 0 = has fingerprints
                    Reply(0x91, (byte)(FpCount > 0 ? 0 : 1));
                    break;
                case 0x09:
                    Finger f = Take();
                    Reply(0xF9, (byte)(f == Finger.None ? 5 : f == Finger.Match && FpCount > 0 ? 1 : 2));
                    break;
                case 0x02:
                    Enrol();
                    break;
                case 0x01:
                    if (user != null) // user name: 10 01 91 | 14 nickname
                    {
                        bool ok = url != null && url.Length == 1 && url[0] == 0x91;
                        if (ok)
                        {
                            NickName = user;
                            Fp2 = Aes(K, user, true);
                        }
                        Reply(0xF2, (byte)(ok ? 0x20 : 0x21));
                        if (ok) Reply(0x15, Fp2);
                        break;
                    }
                    byte idx = FreeIndex();
                    if (!pwOk || idx == 0)
                    {
                        Reply(0xF2, 0x21);
                        break;
                    }
                    Store(idx, url, "", pw);
                    SyncVersion++;
                    Reply(0xF2, 0x20, idx);
                    Reply(0x15, pw);
                    break;
                case 0x03:
                    rec = v.Length == 2 ? Find(v[1]) : Find(url, user);
                    byte code = rec == null || r == null ? (byte)0x21 : (byte)0x20;
                    if (code == 0x20 && v.Length == 2 && (v[0] == 1 || (rec.Url[0] & 1) == 1) && Take() != Finger.Match) code = 0x22; // verify again: asked, or set in the record's flag (bit 0)
                    if (code == 0x20 && v.Length != 2) // by url: the user name UN comes under R
                    {
                        string un = pw == null ? null : Text(Aes(r, pw, false));
                        if (Un == null) Un = un;
                        else if (un != Un) code = 0x23;
                    }
                    Reply(0xF4, code);
                    if (code == 0x20) Reply(0x12, rec.Cipher);
                    break;
                case 0x06:
                    rec = v.Length == 2 ? Find(v[1]) : null;
                    if (rec == null || !pwOk)
                    {
                        Reply(0xF6, 0x21);
                        break;
                    }
                    Store(rec.Index, url, rec.User, pw);
                    SyncVersion++;
                    Reply(0xF6, 0x20);
                    Reply(0x15, pw);
                    break;
                case 0x05:
                    rec = v.Length == 2 ? Find(v[1]) : Find(url, user);
                    if (rec != null)
                    {
                        Records.Remove(rec.Index);
                        SyncVersion++;
                    }
                    Reply(0xF5, (byte)(rec != null ? 0x20 : 0x21));
                    break;
                case 0x07: // dump
                    foreach (Record x in Records.Values)
                    {
                        Reply(0x10, x.Url);
                        Reply(0x14, Encoding.UTF8.GetBytes(x.User));
                        Reply(0x15, x.Cipher);
                    }
                    Reply(0xF7, 0x20);
                    break;
                case 0x0B:
                    Manage(v, user);
                    break;
                case 0x85:
                    Reply(0xFA, Upgrade(v, Get(0x16)));
                    break;
            }
        }

        void Manage(byte[] v, byte[] name)
        {
            byte i = v.Length > 1 ? v[1] : (byte)0;
            bool fp = i >= 1 && i <= 3 && Fingers[i - 1] != null;
            switch (v.Length > 0 ? v[0] : 0)
            {
                case 4: // device info: 20, T, name length, name, then per fingerprint T, 1 + length, index, name
                    byte[] n = Encoding.UTF8.GetBytes(Name);
                    List<byte> o = new List<byte> { 0x20, 0x01, (byte)n.Length };
                    o.AddRange(n);
                    for (int k = 0; k < 3; k++)
                    {
                        if (Fingers[k] == null) continue;
                        byte[] f = Encoding.UTF8.GetBytes(Fingers[k]);
                        o.AddRange(new byte[] { 0x03, (byte)(f.Length + 1), (byte)(k + 1) });
                        o.AddRange(f);
                    }
                    Reply(0xFB, o.ToArray());
                    break;
                case 3: // name a fingerprint
                    fp = fp && name != null;
                    if (fp) Fingers[i - 1] = Text(name);
                    Reply(0xF5, (byte)(fp ? 0x20 : 0x21));
                    break;
                case 2: // rename the device (it must fit the scan record)
                    bool ok = name != null && name.Length > 0 && name.Length <= 24;
                    if (ok) Name = Text(name);
                    Reply(0xF5, (byte)(ok ? 0x20 : 0x21));
                    break;
                case 5:
                    if (fp) Fingers[i - 1] = null;
                    Reply(0xFB, (byte)(fp ? 0x20 : 0x21));
                    break;
                case 1: // reset
                    Records.Clear();
                    for (int k = 0; k < 3; k++) Fingers[k] = null;
                    NickName = Fp2 = null;
                    Un = null;
                    SyncVersion = 0;
                    Name = DefaultName;
                    Reply(0xFB, 0x20);
                    break;
                default:
                    Reply(0xFB, 0x21);
                    break;
            }
        }

        /// <summary>
        /// v: length (LE), file id, version, xor of the image. 2/3: firmware; 0x91: R, old UN, new UN
        /// (under R), fp2; 0x90: count (4 bytes), then per record password and url lengths (LE), url,
        /// password blob.
        /// </summary>
        byte Upgrade(byte[] v, byte[] img)
        {
            if (v.Length < 5 || img == null || img.Length != (v[0] | v[1] << 8) || img.Aggregate((byte)0, (a, b) => (byte)(a ^ b)) != v[4])
            {
                return 0x22;
            }
            if (v[2] == 2 || v[2] == 3)
            {
                Firmware[v[2]] = v[3];
                return 0x20;
            }
            if (v[2] == 0x91)
            {
                int a = (img.Length - 32) / 2;
                if (a <= 0 || a % 16 != 0 || img.Length != 32 + 2 * a) return 0x23;
                byte[] r = Aes(K, img.Take(16).ToArray(), false);
                Un = Text(Aes(r, img.Skip(16 + a).Take(a).ToArray(), false));
                Fp2 = img.Skip(16 + 2 * a).ToArray();
                NickName = Aes(K, Fp2, false);
                return 0x20;
            }
            if (v[2] != 0x90) return 0x21;
            int count = img.Length < 4 ? -1 : img[0] << 24 | img[1] << 16 | img[2] << 8 | img[3], p = 4;
            List<Record> add = new List<Record>();
            for (int k = 0; k < count && p + 4 <= img.Length; k++)
            {
                int pl = img[p] | img[p + 1] << 8, ul = img[p + 2] | img[p + 3] << 8;
                p += 4;
                if (p + ul + pl > img.Length || ul < 2) return 0x23;
                add.Add(new Record { Url = img.Skip(p).Take(ul).ToArray(), Cipher = img.Skip(p + ul).Take(pl).ToArray() });
                p += ul + pl;
            }
            if (count < 0 || add.Count != count || p != img.Length || Records.Count + count > 127) return 0x23;
            foreach (Record x in add) Store(FreeIndex(), x.Url, "", x.Cipher);
            SyncVersion++;
            return 0x20;
        }

        void Enrol()
        {
            if (FpCount == 3)
            {
                Reply(0xF3, 0x21);
                return;
            }
            int gen = mGen;
            Finger f = Take();
            List<int> steps = new List<int> { -1 }; // -1 place the finger, -2 lift it, else percent
            for (int p = 25; f != Finger.None && p <= 100; p += 25) steps.AddRange(p < 100 ? new[] { p, -2, -1 } : new[] { p });
            new Thread(() =>
            {
                foreach (int s in steps.Concat(new[] { 0x100 }))
                {
                    Thread.Sleep(StepMs);
                    lock (mDongle.Lock)
                    {
                        if (gen != mGen) return;
                        if (s != 0x100) Reply(0x93, (byte)s);
                        else if (f == Finger.None) Reply(0xF3, 0x05);
                        else
                        {
                            int i = Array.IndexOf(Fingers, null);
                            Fingers[i] = "";
                            Reply(0xF3, 0x20, (byte)(i + 1));
                        }
                    }
                }
            }) { IsBackground = true }.Start();
        }

        Finger Take()
        {
            Finger f = NextFinger;
            NextFinger = Finger.Match;
            return f;
        }

        byte FreeIndex()
        {
            for (byte i = 1; i <= 127; i++) if (!Records.ContainsKey(i)) return i;
            return 0;
        }

        void Store(byte idx, byte[] url, string user, byte[] cipher)
        {
            byte[] u = (byte[])url.Clone();
            u[1] = idx; // the record's index field
            Records[idx] = new Record { Index = idx, Url = u, User = user, Cipher = cipher };
        }

        Record Find(byte idx) { return Records.ContainsKey(idx) ? Records[idx] : null; }

        Record Find(byte[] url, byte[] user)
        {
            string u = user == null ? "" : Text(user);
            return url == null ? null : Records.Values.FirstOrDefault(x => x.Url.SequenceEqual(url) && (x.User == "" || x.User == u));
        }

        /// <summary>Queues one group: packets of at most 14 value bytes, then F0 00.</summary>
        void Reply(byte tag, params byte[] val)
        {
            List<byte> o = new List<byte>();
            int i = 0;
            do
            {
                int n = Math.Min(14, val.Length - i);
                o.Add(tag);
                o.Add((byte)n);
                o.AddRange(val.Skip(i).Take(n));
                i += n;
            } while (i < val.Length);
            o.Add(0xF0);
            o.Add(0x00);
            mOut.Enqueue(o.ToArray());
            if (!mWaitAck) SendNext();
        }

        void SendNext()
        {
            if (mOut.Count == 0) return;
            mWaitAck = true;
            mDongle.SendData(mOut.Dequeue());
        }

        /// <summary>AES-128-ECB with zero padding.</summary>
        public static byte[] Aes(byte[] key, byte[] data, bool encrypt)
        {
            if (key == null || data == null) return null;
            using (System.Security.Cryptography.Aes a = System.Security.Cryptography.Aes.Create())
            {
                a.Mode = CipherMode.ECB;
                a.Padding = PaddingMode.None;
                a.Key = key;
                byte[] d = new byte[(data.Length + 15) / 16 * 16];
                Array.Copy(data, d, data.Length);
                return (encrypt ? a.CreateEncryptor() : a.CreateDecryptor()).TransformFinalBlock(d, 0, d.Length);
            }
        }

        /// <summary>UTF-8 text up to the first zero byte.</summary>
        public static string Text(byte[] b)
        {
            return b == null ? null : Encoding.UTF8.GetString(b.TakeWhile(x => x != 0).ToArray());
        }

        static string Show(byte[] b)
        {
            return b == null ? "-" : string.Concat(b.Select(x => x >= 0x20 && x < 0x7F ? ((char)x).ToString() : "\\x" + x.ToString("X2")));
        }

        internal string Dump()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("device {0} mac {1} battery {2} mV sync {3} firmware M4 {4} M0 {5} next finger {6}\n", Name,
                BitConverter.ToString(Mac), BatteryMv, SyncVersion, Fw(2), Fw(3), NextFinger);
            s.AppendFormat("  fingerprints {0}\n  user name {1} fp2 {2} UN {3}\n", string.Join(", ", Fingers.Select((f, i) => f == null ? null : (i + 1) + " \"" + f + "\"").Where(x => x != null)),
                Show(NickName), Fp2 == null ? "-" : BitConverter.ToString(Fp2), Un ?? "-");
            foreach (Record x in Records.Values)
            {
                s.AppendFormat("  record {0}: {1} user \"{2}\" password \"{3}\"\n", x.Index, Show(x.Url), x.User, x.Password);
            }
            return s.ToString();
        }
    }
}
