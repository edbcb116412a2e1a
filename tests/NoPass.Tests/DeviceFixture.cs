using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using DeviceStandIn;
using NoPass.Controller;
using NoPass.Observer;
using Xunit;

namespace NoPass.Tests
{
    /// <summary>
    /// Test classes that talk to the device join this collection: [Collection("device")].
    /// </summary>
    [CollectionDefinition("device")]
    public class DeviceCollection : ICollectionFixture<DeviceFixture> { }

    /// <summary>
    /// Starts the dongle+device stand-in once per test run and connects the program's
    /// ComController to it the way the search window does (TransController registered as in
    /// Program.Main, AdaptCom, StartScan, Connect + ConnectImp). The stand-in goes when the
    /// collection ends: the program takes the first port that answers, in the order the system
    /// lists them, so no other collection's stand-in may be linked when it searches.
    /// </summary>
    public class DeviceFixture : ComObserver, IDisposable
    {
        public const string Name = "FpTest";
        private static StandIn sStandIn;
        private volatile bool mAdapted, mAdaptFailed, mConnected;
        private volatile byte[] mMac;

        public StandIn StandIn { get { return sStandIn; } }
        public Device Device { get { return sStandIn.Device; } }

        public DeviceFixture()
        {
            lock (typeof(DeviceFixture))
            {
                if (sStandIn != null)
                    return;
                sStandIn = new StandIn(null, Name);
                ComController com = ComController.Instance();
                com.AddObserver(TransController.Instance());
                com.AddObserver(this);
                com.AdaptCom();
                Assert.True(WaitFor(() => mAdapted || mAdaptFailed, 60000) && mAdapted, "no dongle found");
                com.StartScan();
                Assert.True(WaitFor(() => mMac != null, 10000), "device not found by the scan");
                com.Connect(mMac, Name);
                com.ConnectImp(mMac);
                Assert.True(WaitFor(() => mConnected, 10000), "device did not connect");
                Assert.NotNull(sStandIn.Linked);
                com.RemoveObserver(this);
            }
        }

        public void Dispose()
        {
            ComController.Instance().Disconnect();
            Unlink(sStandIn);
            sStandIn = null;
        }

        /// <summary>After a Disconnect: waits for the link to drop, stops the rescan that follows
        /// and removes the stand-in.</summary>
        public static void Unlink(StandIn sa)
        {
            Assert.True(WaitFor(() => !ComController.Instance().IsDevConnected(), 20000), "link dropped");
            Thread.Sleep(200);
            ComController.Instance().StopScan();
            sa.Dispose();
        }

        /// <summary>Polls until the condition holds; false when ms pass first.</summary>
        public static bool WaitFor(Func<bool> done, int ms)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done())
            {
                if (w.ElapsedMilliseconds > ms)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }

        void ComObserver.onComAdapt(bool success) { if (success) mAdapted = true; else mAdaptFailed = true; }
        void ComObserver.onLeScan(string name, byte[] mac, byte rssi) { if (name == Name) mMac = mac; }
        void ComObserver.onConnectStateChange(byte state) { if (state == 0) mConnected = true; }
        void ComObserver.onDataRecv(byte[] data) { }
        void ComObserver.onNotify(byte code) { }
    }

    /// <summary>Reaches the program's own non-public members, as the handlers and fields are.</summary>
    public static class Reflect
    {
        public static object Static(Type t, string field)
        {
            return t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        public static object Get(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(field);
        }

        public static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(method);
        }
    }
}
