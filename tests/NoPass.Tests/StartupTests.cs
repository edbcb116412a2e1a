using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using NoPass.Controller;
using NoPass.Forms;
using NoPass.Observer;
using NoPass.Properties;
using NoPass.Utils;
using Xunit;

namespace NoPass.Tests
{
    /// <summary>
    /// The program as Program.Main joins it (TransController under ComController, the start
    /// window on a message loop of its own), against the device stand-in, once per run.
    /// </summary>
    public class StartupApp : IDisposable
    {
        public readonly StandIn Sa;
        public Search Search;
        public string[] FirstRows;
        /// <summary>What the first enrolment showed: most arcs marked, and the lift prompt.</summary>
        public int MaxProgress;
        public bool LiftPromptSeen;
        /// <summary>
        /// picked makes Connected pick only once per run. addedTrans records whether this fixture
        /// joined TransController to ComController and so must remove it.
        /// </summary>
        bool picked, addedTrans;

        public StartupApp()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Sa = new StandIn(null, "Alpha", "Beta=11:22:33:44");
            // Other fixtures in this run may have joined TransController to ComController already.
            List<ComObserver> joined = (List<ComObserver>)typeof(ComController)
                .GetField("mComObserver", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ComController.Instance());
            addedTrans = !joined.Contains(TransController.Instance());
            // Drops any transaction state left by an earlier fixture.
            TransController.Instance().Clear();
            Thread ui = new Thread(() =>
            {
                // The observer is joined on the UI thread before the start window exists.
                if (addedTrans)
                    ComController.Instance().AddObserver(TransController.Instance());
                Search = Search.Instance();
                Search.Shown += delegate { shown.Set(); };
                // Application.Run gives Search its message loop on this thread. Every later Invoke
                // and BeginInvoke runs here.
                Application.Run(Search);
            });
            ui.IsBackground = true;
            ui.Start();
            // The window gets 30 s to show, and the scan gets 60 s to list both devices.
            Assert.True(shown.WaitOne(30000));
            Until(() => Search.deviceList.Items.Count == 2, "two devices listed", 60000);
            // A snapshot for the listing test, which may run after the start window has been
            // handed over.
            FirstRows = Ui(() => Rows());
        }

        public MainFunction Main { get { return MainFunction.Instance(); } }

        public string[] Rows() { return Search.deviceList.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

        public T Ui<T>(Func<T> f) { return (T)Search.Invoke(f); }
        public void Ui(Action f) { Search.Invoke(f); }

        /// <summary>Runs a handler the designer wires, as the click does; a dialog it opens
        /// keeps running after this returns.</summary>
        public void Click(object form, string handler, EventArgs e = null)
        {
            // Only the form's own type is searched, with non-public bindings, because the
            // designer's handlers are private.
            MethodInfo m = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Sender is null and e defaults to EventArgs.Empty. BeginInvoke returns at once, so
            // the test keeps control while a dialog is up.
            Search.BeginInvoke(new Action(() => m.Invoke(form, new object[] { null, e ?? EventArgs.Empty })));
        }

        public void Until(Func<bool> cond, string what, int ms = 20000)
        {
            // The deadline uses wall-clock time. The condition is evaluated on the UI thread every
            // 20 ms.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!Ui(cond))
            {
                Assert.True(DateTime.Now < end, "timed out waiting: " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>The first device of the start window picked, linked and handed over.</summary>
        public void Connected()
        {
            // Every test may call this, but only the first one picks row 0; later tests reuse the
            // link.
            if (!picked)
            {
                picked = true;
                Ui(() =>
                {
                    Search.ConnectTo(0);
                    // From the pick on, this timer samples the main window every 10 ms on the UI
                    // thread, because the enrolment progress and the lift prompt pass before a
                    // test can look. It keeps only the highest percent seen and whether the prompt
                    // appeared.
                    System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 10 };
                    t.Tick += delegate
                    {
                        MaxProgress = Math.Max(MaxProgress, Main.FPPercentCount);
                        LiftPromptSeen |= Main.placeFP.Visible && Main.placeFP.Text == Resources.UpFingerText;
                    };
                    t.Start();
                });
            }
            Until(() => ComController.Instance().IsDevConnected() && Main.Visible, "link up");
        }

        /// <summary>Enrolled where needed, unlocked by the stand-in's matching finger, synced.</summary>
        public void Unlocked()
        {
            Connected();
            // The lock panel hides once the finger has matched.
            Until(() => Main.IsAuthed() && !Main.lockSoftware.Visible, "unlocked");
            // A stored Fp2 and a hidden Transparent window together mean the sync after unlocking
            // has finished.
            Until(() => DeviceManager.Instance().HasFp2(Util.DeviceFileType.CurrentDevice) && !Transparent.Instance().Visible, "sync done");
        }

        /// <summary>Locks the app and asks for the finger again.</summary>
        public void Unlock(Finger finger)
        {
            Click(Main, "lockForm_Click");
            Until(() => Main.lockSoftware.Visible, "locked");
            // The next finger is set after the lock shows and before label1_Click asks for one.
            Sa.NextFinger = finger;
            Click(Main, "label1_Click");
        }

        public bool WarningShows(string text)
        {
            WarningWindow w = WarningWindow.Instance();
            // The text may sit in any nested control, so the window's whole tree is searched.
            return w.Visible && Texts(w).Contains(text);
        }

        static IEnumerable<string> Texts(Control c)
        {
            // Yields c's own text, then its children's texts depth-first.
            return new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(Texts));
        }

        /// <summary>Leaves the controllers as it found them, for the fixtures that come after.</summary>
        public void Dispose()
        {
            Ui(() =>
            {
                // Search and Main come off both controllers before the link is dropped.
                foreach (ComObserver o in new ComObserver[] { Search, Main })
                    ComController.Instance().RemoveObserver(o);
                TransController.Instance().RemoveObserver(Search);
                TransController.Instance().RemoveObserver(Main);
                TransController.Instance().Clear();
                ComController.Instance().Disconnect();
                // TransController is removed only if this fixture added it, so an earlier
                // fixture's registration stays.
                if (addedTrans)
                    ComController.Instance().RemoveObserver(TransController.Instance());
            });
            DeviceFixture.Unlink(Sa);
        }
    }

    /// <summary>Test classes that drive the running app share one: [Collection("app")].</summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<StartupApp> { }

    [Collection("app")]
    public class StartupTests
    {
        readonly StartupApp app;
        public StartupTests(StartupApp app) { this.app = app; }

        [Fact]
        public void StartWindowFindsTheDongleAndListsNameMacAndSignalOfEachDevice()
        {
            // Each row holds the device name, its colon-separated address and its signal in dBm.
            Assert.Contains(app.FirstRows, r => r.StartsWith("Alpha") && r.Contains("86:AB:01:03:02:01") && r.Contains("-50 dBm"));
            Assert.Contains(app.FirstRows, r => r.StartsWith("Beta") && r.Contains("86:AB:44:33:22:11") && r.Contains("-56 dBm"));
        }

        [Fact]
        public void PickingADeviceConnectsItAndHandsOverToTheMainWindow()
        {
            app.Connected();
            Assert.False(app.Ui(() => app.Search.Visible));
            Assert.True(app.Ui(() => app.Main.Visible));
            Assert.NotNull(app.Sa.Linked);
            Assert.Equal(app.Sa.Linked.Name, DeviceManager.Instance().GetConnectedDeviceName());
        }

        [Fact]
        public void FirstFingerprintOnANewDeviceShowsProgressAndRegistersTheDevice()
        {
            app.Unlocked();
            // Both values come from the timer Connected started.
            Assert.True(app.MaxProgress > 0 && app.LiftPromptSeen);
            Assert.True(Search.Instance().isGatherFP);
            NoPass.Data.Device file = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            Assert.Equal(app.Sa.Linked.Mac, file.getAddress());
            // The stored Un is 16 long.
            Assert.Equal(16, file.getUn().Length);
            // The first enrolment leaves exactly one finger on the device.
            Assert.Equal(1, app.Sa.Linked.FpCount);
        }

        [Fact]
        public void UnlockingWithAWrongFingerAsksAgainAndTheRightOneUnlocks()
        {
            app.Unlocked();
            app.Unlock(Finger.Wrong);
            // A wrong finger brings up the retry prompt while the lock stays shown.
            app.Until(() => app.WarningShows(Resources.AuthFailTryAgainTip), "retry prompt");
            Assert.True(app.Ui(() => app.Main.lockSoftware.Visible));
            app.Ui(() => app.Main.Yes_Click(null, EventArgs.Empty)); // "try again"
            app.Until(() => !app.Main.lockSoftware.Visible && app.Main.Enabled, "unlocked");
        }

        [Fact]
        public void SyncAfterUnlockingWritesTheUserNameThenCopiesTheDeviceWhenItsVersionDiffers()
        {
            app.Unlocked();
            // The Fp2 saved in the CurrentDevice file equals the device's.
            Assert.Equal(app.Sa.Linked.Fp2, DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice).getFp2());
            int local = Util.GetSynDataVersion(), device = app.Sa.Linked.SyncVersion;
            TransController.Instance().WritePass("site", "https://site.example", "bob", "pw1");
            // One write raises both the local and the device sync version by one.
            app.Until(() => Util.GetSynDataVersion() == local + 1 && app.Sa.Linked.SyncVersion == device + 1, "written");
            app.Sa.Linked.SyncVersion = (byte)(local + 9); // changed elsewhere
            // Unlocking triggers the sync. Because the versions now differ, the device's data is
            // copied and the local version follows it.
            app.Unlock(Finger.Match);
            app.Until(() => Util.GetSynDataVersion() == app.Sa.Linked.SyncVersion, "device copied", 30000);
            app.Until(() => app.WarningShows(Resources.SynchronizeionDeviceDataSuccess), "told");
            app.Until(() => app.Main.Enabled, "told and closed");
        }

        [Fact]
        public void BatteryAndConnectionIconsFollowTheDevice()
        {
            app.Unlocked();
            app.Sa.Device.BatteryMv = 3500;
            // 3500 * 4096 / 6000 = 2389 by integer division. Low byte first, 2389 = 0x0955 gives
            // {0x55, 0x09}, so the expected percent comes from the same bytes the device sends.
            int raw = 3500 * 4096 / 6000;
            int percent = Util.GetBatteryPercent(new byte[] { (byte)raw, (byte)(raw >> 8) });
            TransController.Instance().RequestDeviceState();
            app.Until(() => app.Main.battery_percent.Text == percent + "%", "battery shown");

            Image connected = app.Ui(() => app.Main.mBleState.Image);
            // The icon changes on the drop, and changes again when the main window reconnects by
            // itself.
            ComController.Instance().Disconnect();
            app.Until(() => app.Main.mBleState.Image != connected, "disconnect icon");
            Image lost = app.Ui(() => app.Main.mBleState.Image);
            app.Until(() => ComController.Instance().IsDevConnected() && app.Main.mBleState.Image != lost, "reconnected by itself");
        }

        [Fact]
        public void DeviceWaitingForItsButtonShowsThePromptUntilPressed()
        {
            app.Unlocked();
            app.Sa.ButtonRequired = true;
            try
            {
                ComController.Instance().Disconnect(); // the main window connects again by itself
                app.Until(() => ConfirmButton.Instance().Visible, "button prompt");
                // The link must stay down while the prompt waits for the button.
                Assert.False(ComController.Instance().IsDevConnected());
                app.Sa.PressButton();
                app.Until(() => !ConfirmButton.Instance().Visible && ComController.Instance().IsDevConnected(), "prompt closed");
            }
            finally
            {
                app.Sa.ButtonRequired = false;
            }
        }

        [Fact]
        public void SwitchingDeviceSearchesAgainEnrolsThePickedOneAndKeepsTheOldOne()
        {
            app.Unlocked();
            NoPass.Data.Device old = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            Device other = app.Sa.Devices.First(d => d != app.Sa.Linked);
            // The app is locked first, then the switch is asked for from the main window.
            app.Click(app.Main, "lockForm_Click");
            app.Click(app.Main, "switchDevice_Click");
            app.Until(() => app.WarningShows("是否切换？"), "asked");
            app.Ui(() => app.Main.Yes_Click(null, EventArgs.Empty));
            // The start window searches again and lists the other device.
            app.Until(() => app.Search.Visible && app.Rows().Any(r => r.StartsWith(other.Name)), "searching again");
            app.Ui(() => app.Search.ConnectTo(Array.FindIndex(app.Rows(), r => r.StartsWith(other.Name))));
            app.Until(() => app.Main.Visible && !app.Search.Visible, "handed over");
            app.Unlocked();
            Assert.Same(other, app.Sa.Linked);
            // The new device becomes CurrentDevice, and the old one is kept as BackupDevice.
            Assert.Equal(other.Mac, DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice).getAddress());
            Assert.Equal(old.getAddress(), DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.BackupDevice).getAddress());
            Assert.StartsWith(other.Name + "\0", System.Text.Encoding.UTF8.GetString(other.NickName)); // its own name, not the last one's
        }

        [Fact]
        public void MinimiseThenShowFromTheTrayAndMaximiseToTheWorkingArea()
        {
            // Under Xvfb no window manager takes the window's state: what is checked here is
            // what the program itself does (ClosePic_Click ends the process, so it is not here).
            app.Unlocked();
            app.Click(app.Main, "MinPic_Click");
            app.Ui(() => app.Main.Hide()); // minimised, it is reached only from the tray
            app.Click(app.Main, "显示ToolStripMenuItem_Click");
            app.Until(() => app.Main.Visible, "shown from the tray menu");
            // A left click on the tray icon.
            app.Click(app.Main, "notifyIcon1_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            app.Click(app.Main, "maxPic_Click");
            // maxPic_Click sizes the window to the primary screen's working area.
            app.Until(() => app.Main.MaximumSize == Screen.PrimaryScreen.WorkingArea.Size, "maximised to the working area");
            // A second press toggles back; the window must stay shown and enabled.
            app.Click(app.Main, "maxPic_Click");
            app.Until(() => app.Main.Visible && app.Main.Enabled, "still there");
        }
    }
}
