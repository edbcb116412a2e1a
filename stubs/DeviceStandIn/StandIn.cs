// Stand-in for the USB BLE dongle: a pseudo-terminal linked as /dev/ttyUSB<n> that answers the
// dongle's serial commands (shared/PROTOCOL.md section 1) and carries the device packets of the
// linked Device (Device.cs) inside GATT writes and notifications.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class StandIn : IDisposable
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern int poll(long[] fds, IntPtr n, int timeout);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr n);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr n);
        [DllImport("libc")] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int unlink(string path);
        [DllImport("libc")] static extern IntPtr readlink(string path, byte[] buf, IntPtr n);
        [DllImport("libc")] static extern int access(string path, int mode);

        public string LinkName { get; private set; }
        public string PtsName { get; private set; }
        public readonly List<Device> Devices = new List<Device>();
        /// <summary>The device on the link, or null.</summary>
        public Device Linked { get; private set; }
        /// <summary>When set, the notify write after a connect waits for PressButton.</summary>
        public bool ButtonRequired;
        /// <summary>When set, the device ignores what the program writes (it never answers).</summary>
        public volatile bool Silent;
        /// <summary>How long a scan runs before the scan-end event.</summary>
        public int ScanMs = 3000;
        internal readonly object Lock = new object();
        int mMaster, mSlave, mScanGen;
        bool mScanning, mWaitButton;
        volatile bool mRun = true;

        /// <summary>
        /// link: the path to create (null: the first free /dev/ttyUSB7, 8, ...). devices: "name" or
        /// "name=AA:BB:CC:DD" (the first four MAC bytes; the last two are always AB 86).
        /// </summary>
        public StandIn(string link, params string[] devices)
        {
            foreach (string d in devices.Length > 0 ? devices : new[] { "FpDevice" })
            {
                Devices.Add(new Device(this, d, Devices.Count));
            }
            mMaster = posix_openpt(2 | 0x100);
            if (mMaster < 0 || grantpt(mMaster) != 0 || unlockpt(mMaster) != 0)
            {
                throw new IOException("no pseudo-terminal");
            }
            PtsName = Marshal.PtrToStringAnsi(ptsname(mMaster));
            // Holding the slave open keeps the master readable while the program has the port closed.
            mSlave = open(PtsName, 2 | 0x100);
            byte[] t = new byte[256];
            tcgetattr(mSlave, t);
            cfmakeraw(t);
            // A pseudo-terminal has no line speed, so any baud rate the program sets on the linked
            // port is accepted and has no effect, unlike the port of a real USB serial dongle.
            tcsetattr(mSlave, 0, t);
            for (int n = 7; LinkName == null && n < 100; n++)
            {
                string name = link ?? "/dev/ttyUSB" + n;
                if (access(name, 0) != 0 && (long)readlink(name, new byte[1], (IntPtr)1) >= 0)
                {
                    unlink(name); // left by a run that was killed
                }
                if (symlink(PtsName, name) == 0) LinkName = name;
                else if (link != null) break;
            }
            if (LinkName == null)
            {
                Dispose();
                throw new IOException("cannot create " + (link ?? "/dev/ttyUSB<n>"));
            }
            AppDomain.CurrentDomain.ProcessExit += delegate { Dispose(); };
            new Thread(ReadLoop) { IsBackground = true }.Start();
        }

        /// <summary>The linked device, else the first one: where fingers and the battery apply.</summary>
        public Device Device { get { return Linked ?? Devices[0]; } }

        public Finger NextFinger { set { lock (Lock) Device.NextFinger = value; } }

        public void PressButton()
        {
            lock (Lock)
            {
                if (mWaitButton)
                {
                    mWaitButton = false;
                    Notify(true);
                }
            }
        }

        public string Dump()
        {
            lock (Lock)
            {
                return "link " + LinkName + " -> " + PtsName + (Linked != null ? ", linked to " + Linked.Name : "")
                    + (mWaitButton ? ", waiting for the button" : "") + "\n" + string.Join("", Devices.Select(d => d.Dump()));
            }
        }

        public void Dispose()
        {
            if (!mRun) return;
            mRun = false;
            if (LinkName != null) unlink(LinkName);
            Thread.Sleep(250); // the read loop polls every 200 ms
            close(mSlave);
            close(mMaster);
        }

        void ReadLoop()
        {
            List<byte> buf = new List<byte>();
            byte[] b = new byte[4096];
            long[] pfd = new long[1];
            while (mRun)
            {
                pfd[0] = (uint)mMaster | (1L << 32); // struct pollfd { fd, events = POLLIN, revents }
                if (poll(pfd, (IntPtr)1, 200) <= 0) continue;
                int n = (int)read(mMaster, b, (IntPtr)b.Length);
                if (n <= 0) { Thread.Sleep(50); continue; }
                buf.AddRange(b.Take(n));
                while (buf.Count >= 4)
                {
                    if (buf[0] != 0x01) { buf.RemoveAt(0); continue; }
                    int len = 4 + buf[3];
                    if (buf.Count < len) break;
                    byte[] cmd = buf.GetRange(0, len).ToArray();
                    buf.RemoveRange(0, len);
                    lock (Lock) OnCommand(cmd);
                }
            }
        }

        void OnCommand(byte[] c)
        {
            switch (c[1] | c[2] << 8)
            {
                case 0xFC1B: // probe
                    Write(0x04, 0xFF, 0x09, 0x1B, 0x04, 0x00, 0x1B, 0xFC, 0x00, 0x00, 0x01, 0x00);
                    break;
                case 0xFE04:
                    Scan();
                    break;
                case 0xFE05:
                    mScanning = false;
                    Write(0x04, 0xFF, 0x06, 0x7F, 0x06, 0x00, 0x05, 0xFE, 0x00);
                    break;
                case 0xFE09:
                    Device d = Devices.Find(x => x.Mac.SequenceEqual(c.Skip(7).Take(6)));
                    if (d == null || Linked != null) break;
                    mScanning = false;
                    Linked = d;
                    d.Reset();
                    Write(new byte[] { 0x04, 0xFF, 0x13, 0x05, 0x06, 0x00, 0x00 }.Concat(d.Mac)
                        .Concat(new byte[] { 0x00, 0x00, 0x28, 0x00, 0x00, 0x00, 0xD0, 0x07, 0x00 }).ToArray());
                    break;
                case 0xFE0A:
                    if (Linked == null) break; // no link, no event (else disconnect -> rescan -> disconnect loops)
                    Linked.Reset();
                    Linked = null;
                    mWaitButton = false;
                    Write(0x04, 0xFF, 0x06, 0x06, 0x06, 0x00, 0x00, 0x00, 0x13);
                    break;
                case 0xFD90:
                    if (Linked != null) Write(0x04, 0xFF, 0x06, 0x11, 0x05, 0x1A, 0x00, 0x00, 0x00);
                    break;
                case 0xFD84:
                    if (Linked != null) Write(0x04, 0xFF, 0x06, 0x05, 0x05, 0x1A, 0x00, 0x00, 0x00);
                    break;
                case 0xFD92: // notify on: connected, or "press the device button" first
                    if (Linked == null) break;
                    mWaitButton = ButtonRequired;
                    Notify(!mWaitButton);
                    break;
                case 0xFDB6: // GATT write of one device packet
                    if (Linked != null && !mWaitButton && !Silent) Linked.OnData(c.Skip(8));
                    break;
            }
        }

        void Scan()
        {
            mScanning = true;
            int gen = ++mScanGen;
            foreach (Device d in Devices.Where(x => x != Linked))
            {
                byte[] name = Encoding.UTF8.GetBytes(d.Name);
                Write(new byte[] { 0x04, 0xFF, (byte)(15 + name.Length), 0x0D, 0x06, 0x00, 0x00, 0x00 }.Concat(d.Mac)
                    .Concat(new byte[] { d.Rssi, (byte)(name.Length + 2), (byte)(name.Length + 1), 0x09 }).Concat(name).ToArray());
            }
            new Thread(() =>
            {
                Thread.Sleep(ScanMs);
                lock (Lock)
                {
                    if (!mScanning || gen != mScanGen) return;
                    mScanning = false;
                    Write(0x04, 0xFF, 0x03, 0x01, 0x06, 0x00);
                }
            }) { IsBackground = true }.Start();
        }

        void Notify(bool on)
        {
            Write(0x04, 0xFF, 0x09, 0x1B, 0x05, 0x00, 0x00, 0x00, 0x03, 0x1A, 0x00, (byte)(on ? 1 : 0));
        }

        /// <summary>Device data as notifications of handle 0x0012, at most 20 bytes each.</summary>
        internal void SendData(byte[] data)
        {
            for (int i = 0; i < data.Length; i += 20)
            {
                byte[] part = data.Skip(i).Take(20).ToArray();
                Write(new byte[] { 0x04, 0xFF, (byte)(8 + part.Length), 0x1B, 0x05, 0x00, 0x00, 0x00, (byte)(2 + part.Length), 0x12, 0x00 }
                    .Concat(part).ToArray());
            }
        }

        void Write(params byte[] frame)
        {
            if (mRun) write(mMaster, frame, (IntPtr)frame.Length);
        }
    }
}
