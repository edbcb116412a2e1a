using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using NoPass.Controller;
using NoPass.Data;
using NoPass.Forms;
using NoPass.Utils;
using Xunit;

namespace NoPass.Tests
{
    /// <summary>
    /// The program as Program.Main joins it (TransController under ComController, the start
    /// window run by a message loop of its own), against the device stand-in, once per run.
    /// </summary>
    public class StartupApp : IDisposable
    {
        public readonly StandIn Sa = new StandIn(null, "Alpha", "Beta=11:22:33:44");
        public Search Search;

        public StartupApp()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                ComController.Instance().AddObserver(TransController.Instance());
                Search = Search.Instance();
                Search.Shown += delegate { shown.Set(); };
                Application.Run(Search);
            });
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(30000));
        }

        public MainFunction Main { get { return MainFunction.Instance(); } }

        public T Ui<T>(Func<T> f) { return (T)Search.Invoke(f); }
        public void Ui(Action f) { Search.Invoke(f); }

        /// <summary>Calls a handler the designer wires, as the click would.</summary>
        public void Click(object form, string handler, EventArgs e = null)
        {
            MethodInfo m = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Ui(() => m.Invoke(form, new object[] { null, e ?? EventArgs.Empty }));
        }

        public void Until(Func<bool> cond, string what, int ms = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!Ui(cond))
            {
                Assert.True(DateTime.Now < end, "timed out waiting: " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>A device picked from the start window and linked (the first pick: Alpha).</summary>
        public void Connected()
        {
            if (Sa.Linked == null)
            {
                Until(() => Search.deviceList.Items.Count == 2, "two devices listed", 40000);
                Ui(() => Search.ConnectTo(0));
            }
            Until(() => ComController.Instance().IsDevConnected() && Main.Visible, "link up");
        }

        /// <summary>Enrolled if needed and unlocked by the stand-in's matching finger.</summary>
        public void Unlocked()
        {
            Connected();
            Until(() => Main.IsAuthed() && !Main.lockSoftware.Visible, "unlocked");
            Until(() => DeviceManager.Instance().HasFp2(Util.DeviceFileType.CurrentDevice), "sync done");
        }

        public NoPass.Data.Device CurrentFile()
        {
            return DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
        }

        public void Dispose()
        {
            Sa.Dispose();
        }
    }

    public class StartupTests : IClassFixture<StartupApp>
    {
        readonly StartupApp app;
        public StartupTests(StartupApp app) { this.app = app; }

        [Fact]
        public void J1_StartWindowFindsTheDongleAndListsTheDevicesTheScanFinds()
        {
            app.Until(() => app.Search.deviceList.Items.Count == 2, "two devices listed", 40000);
            string[] rows = app.Ui(() => app.Search.deviceList.Items.Cast<object>().Select(o => o.ToString()).ToArray());
            Assert.Contains(rows, r => r.StartsWith("Alpha") && r.Contains("86:AB:01:03:02:01") && r.Contains("-50 dBm"));
            Assert.Contains(rows, r => r.StartsWith("Beta") && r.Contains("86:AB:44:33:22:11") && r.Contains("-56 dBm"));
        }

        [Fact]
        public void J2_PickingANewDeviceConnectsItAndHandsOverToTheMainWindow()
        {
            app.Connected();
            Assert.False(app.Ui(() => app.Search.Visible));
            Assert.True(app.Ui(() => app.Main.Visible && app.Main.Enabled));
            Assert.Equal("Alpha", DeviceManager.Instance().GetConnectedDeviceName());
            Assert.Same(app.Sa.Devices[0], app.Sa.Linked);
            app.Unlocked();
            Thread.Sleep(1000);
            Console.WriteLine("capture: " + app.Ui(() => app.Search.deviceList.Capture) + " enabled " + app.Ui(() => app.Main.Enabled) + " open " + app.Ui(() => string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.Name + ":" + f.Visible + ":" + f.Enabled))));
            var t = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            var inst = t.GetField("Instance", BindingFlags.Static | BindingFlags.NonPublic);
            var grab = t.GetField("Grab", BindingFlags.Static | BindingFlags.NonPublic);
            Console.WriteLine("grab " + (grab == null ? "?" : grab.GetValue(null)?.ToString()));
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)) if (f.Name.Contains("rab") || f.Name.Contains("odal")) Console.WriteLine(f.Name + "=" + f.GetValue(null));
        }
    }
}
