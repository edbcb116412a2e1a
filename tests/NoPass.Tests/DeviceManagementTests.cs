using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DeviceStandIn;
using NoPass.Controller;
using NoPass.Data;
using NoPass.Factory;
using NoPass.Forms;
using NoPass.Utils;
using Xunit;
using static NoPass.Tests.Reflect;
using Device = DeviceStandIn.Device;
using Record = DeviceStandIn.Record;

namespace NoPass.Tests
{
    /// <summary>
    /// The settings-menu jobs need the program as a user has it (singletons, files in the working
    /// folder and under $HOME, one device linked) and the reset ends the program, so they run in
    /// a test process of their own (DM_CHILD set): there the program starts from Program.Main
    /// against the device stand-in, and each test clicks through MainFunction's own handlers. In
    /// the main run each test reports what its twin did in that process.
    /// </summary>
    public class DmApp : IDisposable
    {
        /// <summary>
        /// Set only in the child runners that Run starts. It decides whether the constructor starts
        /// the program or the child processes.
        /// </summary>
        public static readonly bool Child = Environment.GetEnvironmentVariable("DM_CHILD") != null;
        public StandIn Sa;
        /// <summary>
        /// Read from MainFunction's private static instance once Program.Main has created it. Ui,
        /// Click and Press all marshal through it.
        /// </summary>
        public MainFunction Mf;
        /// <summary>Main run: test name -> failure text of the twin ("" when it passed).</summary>
        public readonly Dictionary<string, string> Results = new Dictionary<string, string>();
        /// <summary>
        /// Main run only. ResetOut is the file the reset child's exit handler writes, and Log is
        /// the output of the "all" child, quoted when a test has no result.
        /// </summary>
        public string ResetOut, Log;
        /// <summary>
        /// Exit code of the reset child. The reset test expects 0, from the program ending the
        /// process itself.
        /// </summary>
        public int ResetExit;
        /// <summary>
        /// True only when the reset child's runner wrote its XML report, which happens only if the
        /// runner reached its end.
        /// </summary>
        public bool ResetRunnerFinished;

        public DmApp()
        {
            // In the main run the program is never started in this process; only the children run
            // it.
            if (!Child)
            {
                RunChildren();
                return;
            }
            // The runner moved to the test folder; the program runs from a folder of its own, as installed.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.ini"), Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Language.ini"));
            // Relative files such as UserData.dat and FingerprintModule.dat then land in the
            // child's own HOME folder. Run creates that folder fresh, so each child starts with no
            // local files.
            Environment.CurrentDirectory = Environment.GetEnvironmentVariable("HOME");
            try
            {
                Start();
            }
            catch
            {
                Dispose(); // the stand-in's pty reader would keep the runner from ending
                throw;
            }
        }

        private void Start()
        {
            // DmOne is picked at start and DmTwo stays unlinked for the device-switch test. The
            // short scan and step times keep the waits short.
            Sa = new StandIn(null, "DmOne", "DmTwo") { ScanMs = 600 };
            Sa.Devices.ForEach(d => d.StepMs = 20);
            // Program.Main is non-public, so it is found by reflection. It runs on an STA thread,
            // as WinForms needs, and the thread is marked background so it does not keep the
            // process alive.
            Thread ui = new Thread(() => typeof(MainFunction).Assembly.GetType("NoPass.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Picking DmOne in the start window links it and hands over to MainFunction, whose
            // instance is only then read.
            Pick("DmOne");
            Mf = (MainFunction)Static(typeof(MainFunction), "instance");
            // On a fresh HOME the program enrols a finger and unlocks. An Fp2 stored for the
            // current device marks the first sync as done, and 30 s are allowed for it.
            Until(() => Mf.IsAuthed() && DeviceManager.Instance().HasFp2(Util.DeviceFileType.CurrentDevice), "unlocking", 30000);
            Idle();
        }

        public void Dispose()
        {
            if (Sa != null) Sa.Dispose();
        }

        // ---- main run: the twins, in processes of their own ----

        private void RunChildren()
        {
            // A unique temp folder keeps the reports, logs and HOMEs of this run apart from any
            // other run.
            string dir = Path.Combine(Path.GetTempPath(), "nopass-dm-" + Guid.NewGuid().ToString("N"));
            string xml = Path.Combine(dir, "r.xml"), resetXml = Path.Combine(dir, "reset.xml");
            string cls = typeof(DeviceManagementTests).FullName;
            // The first child runs every test of the class except the A_reset_* ones, because
            // those end the process. Its report goes to r.xml.
            Run(dir, "all", "-class " + cls + " -nomethod " + cls + ".A_reset_* -xml " + xml, null);
            Log = File.ReadAllText(Path.Combine(dir, "all.log"));
            // With no XML report the runner did not finish. Results then stays empty, and Job
            // reports each test as "did not run" along with the log.
            if (File.Exists(xml))
                foreach (XElement t in XDocument.Load(xml).Descendants("test"))
                    Results[t.Attribute("method").Value] = t.Attribute("result").Value == "Pass" ? "" : (string)t.Element("failure") ?? t.Attribute("result").Value;
            ResetOut = Path.Combine(dir, "reset.out");
            // Only the reset run gets DM_OUT, so its exit handler has somewhere to write the
            // device state.
            ResetExit = Run(dir, "reset", "-method " + cls + ".A_reset_* -xml " + resetXml, ResetOut);
            // A missing reset.xml means the program ended the runner before the runner could write
            // its report.
            ResetRunnerFinished = File.Exists(resetXml);
        }

        private static int Run(string dir, string name, string args, string outFile)
        {
            // Each child gets a HOME folder named after it, with its log beside it as name +
            // ".log".
            string home = Path.Combine(dir, name);
            Directory.CreateDirectory(home);
            // exec makes mono take the shell's place, so the process that is waited for and killed
            // is mono itself. $0 and $1 receive this runner's path and the test assembly's path.
            // "-parallel none" runs the tests one after another.
            ProcessStartInfo p = new ProcessStartInfo("sh", "-c 'exec mono \"$0\" \"$1\" -parallel none -noshadow " + args + " > " + home + ".log 2>&1' "
                + Environment.GetCommandLineArgs()[0] + " " + new Uri(typeof(DmApp).Assembly.CodeBase).LocalPath) { UseShellExecute = false };
            p.EnvironmentVariables["DM_CHILD"] = "1";
            p.EnvironmentVariables["HOME"] = home;
            if (outFile != null) p.EnvironmentVariables["DM_OUT"] = outFile;
            using (Process c = Process.Start(p))
            {
                // Each child gets 5 minutes. On timeout it is killed and waited for, so that
                // ExitCode can be read.
                if (!c.WaitForExit(300000)) { c.Kill(); c.WaitForExit(); }
                return c.ExitCode;
            }
        }

        // ---- the twin process: the program and what a user does in it ----

        public static void Until(Func<bool> done, string what, int ms = 20000)
        {
            // TickCount wraps around, but the unchecked int subtraction still gives the elapsed
            // ms. The condition is polled every 30 ms, and a timeout throws instead of asserting.
            for (int t = Environment.TickCount; !done(); Thread.Sleep(30))
                if (Environment.TickCount - t > ms) throw new TimeoutException("waiting for " + what);
        }

        /// <summary>
        /// Invoke blocks until the UI thread has run f. Use it for reads and short calls, not for
        /// handlers that open a modal dialog; those go through Click.
        /// </summary>
        public T Ui<T>(Func<T> f) { return (T)Mf.Invoke(f); }
        public void Ui(Action a) { Mf.Invoke(a); }
        /// <summary>Runs a handler on the UI thread as a click does, without waiting (it may open a dialog).</summary>
        public void Click(object form, string handler, object sender = null) { Mf.BeginInvoke((Action)(() => Call(form, handler, sender, EventArgs.Empty))); }

        /// <summary>Clicks a control (a picture-box button) on the UI thread, without waiting.</summary>
        public void Press(object form, string control) { Mf.BeginInvoke((Action)(() => Call(Get(form, control), "OnClick", EventArgs.Empty))); }

        public Device Dev { get { return Sa.Device; } }

        /// <summary>Picks the named device in the start window once it is listed.</summary>
        public void Pick(string name)
        {
            Search s = null;
            int row = -1;
            // Search's static instance stays null until it is created. Assigning s inside the
            // condition keeps the window for the next wait.
            Until(() => (s = (Search)Static(typeof(Search), "instance")) != null && s.IsHandleCreated && s.Visible, "the start window");
            // Rows are matched by how their text starts, so "DmOne" finds its row whatever else
            // the row shows. The index is read on the UI thread.
            Until(() => (row = (int)s.Invoke((Func<int>)(() => s.deviceList.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(name))))) >= 0, name + " listed");
            s.Invoke((Action)(() => s.ConnectTo(row)));
        }

        /// <summary>No transaction running or waiting, and no dialog up.</summary>
        public void Idle(int ms = 20000)
        {
            // Both TransController's running and queued transaction fields must be empty. The form
            // check runs on the UI thread, which owns Application.OpenForms.
            Until(() => Get(TransController.Instance(), "mCurTrans") == null && Get(TransController.Instance(), "mCacheTrans") == null
                && Ui(() => !Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Modal)), "the program to be idle", ms);
        }

        /// <summary>Waits for the message window to show the text.</summary>
        public void Message(string text)
        {
            Until(() => Ui(() =>
            {
                // The static instance may be null, or disposed after the window closed.
                WarningWindow w = (WarningWindow)Static(typeof(WarningWindow), "instance");
                return w != null && !w.IsDisposed && w.Visible && ((Label)Get(w, "WarningText")).Text == text;
            }), "the message " + text);
        }

        /// <summary>Answers the yes/no message window with yes.</summary>
        public void Yes(string text)
        {
            Message(text);
            // Yes_Click is MainFunction's handler, so the answer goes through Mf and not through
            // the message window.
            Click(Mf, "Yes_Click");
        }

        /// <summary>Saves a website entry the way the add dialog does (MainFunction files it and UserData.dat).</summary>
        public void Write(string name, string url, string user, string pw)
        {
            // The record text comes from the same factory call the add dialog uses; every argument
            // except name and url is a fixed test value.
            string record = TransPacketFactory.Instance().makeUrl(Util.MakeFlag(0, 0, 0), 0, "web_default", name, "work", url, user, "", 3);
            Ui(() => TransController.Instance().WritePass(name, record, user, pw));
            // The entry shows in MainFunction's WebInfo only once the write transaction has been
            // answered.
            Until(() => Ui(() => Mf.WebInfo.Any(p => p.account == name)), "the entry " + name);
            Idle();
        }

        /// <summary>The fingerprint menu entries above "add".</summary>
        public string[] FpMenu()
        {
            // Only the addfp item is left out, so the result is the enrolled names in menu order.
            return Ui(() => Mf.fpManage.DropDownItems.Cast<ToolStripItem>().Where(i => i != Mf.addfp).Select(i => i.Text).ToArray());
        }

        /// <summary>Enrols fingerprints through the menu until the device has n.</summary>
        public void Fingers(int n)
        {
            // Enrols one finger per round. If the device already has n or more, nothing happens.
            while (Dev.FpCount < n)
            {
                int had = Dev.FpCount;
                Click(Mf, "addfp_Click");
                // A round ends only when the device count has risen and the main window's FPName
                // list agrees with it.
                Until(() => Dev.FpCount > had && Ui(() => Mf.FPName.Count) == Dev.FpCount, "an enrolment");
                Idle();
            }
        }
    }

    /// <summary>
    /// One DmApp per run of this class, so within a child all tests share one program and its
    /// state.
    /// </summary>
    public class DeviceManagementTests : IClassFixture<DmApp>
    {
        private readonly DmApp app;
        private MainFunction mf { get { return app.Mf; } }

        public DeviceManagementTests(DmApp app)
        {
            this.app = app;
            // xUnit builds a new instance for each test. Waiting here lets the previous test's
            // transactions and dialogs settle first.
            if (DmApp.Child) app.Idle();
        }

        /// <summary>In the twin process runs the job; in the main run reports how the twin did.</summary>
        private void Job(Action job, [CallerMemberName] string name = null)
        {
            // [CallerMemberName] fills name with the test method's name, which is the key
            // RunChildren stored.
            if (DmApp.Child)
                job();
            else
                Assert.True(app.Results.ContainsKey(name) && app.Results[name] == "", name + " in its own process: " + (app.Results.ContainsKey(name) ? app.Results[name] : "did not run\n" + app.Log));
        }

        /// <summary>
        /// A missing file reads as an empty string.
        /// </summary>
        private static string Dat(string file) { return File.Exists(file) ? File.ReadAllText(file) : ""; }

        [Fact]
        public void Copying_the_device_accounts_to_the_PC_rewrites_UserData() => Job(() =>
        {
            app.Write("Dump1", "https://dump1.example/", "ann", "pw-dump-1");
            app.Write("Dump2", "https://dump2.example/", "ben", "pw-dump-2");
            // Emptying UserData.dat first means every entry found afterwards was written by the
            // copy.
            File.WriteAllText("UserData.dat", "");
            app.Click(mf, "Synchrony_Click");
            app.Yes(Properties.Resources.SynchronyTextYesOrNo);
            app.Message(Properties.Resources.SynchronizeionDeviceDataSuccess);
            app.Idle();
            List<URLUserNameInfo> saved = Util.GetUserData("UserData.dat");
            // The copy writes exactly one saved entry per device record.
            Assert.Equal(app.Dev.Records.Count, saved.Count);
            foreach (Record r in app.Dev.Records.Values)
                Assert.Contains(saved, s => s.password.SequenceEqual(r.Cipher) && s.url == System.Text.Encoding.UTF8.GetString(r.Url));
            Assert.Subset(new HashSet<string>(app.Ui(() => mf.WebInfo.Select(p => p.account).ToList())), new HashSet<string> { "Dump1", "Dump2" });
            // After the copy, the local sync version equals the device's.
            Assert.Equal(app.Dev.SyncVersion, Util.GetSynDataVersion());
        });

        [Fact]
        public void Restoring_onto_a_fresh_device_moves_the_accounts_with_the_progress_bar() => Job(() =>
        {
            app.Write("Keep1", "https://keep1.example/", "cat", "pw-keep-1");
            // Devices[1] is DmTwo, which has not been linked until now.
            Device old = app.Dev, fresh = app.Sa.Devices[1];
            // Switch to the fresh device: it enrols the first finger and the old files become the backup.
            app.Click(mf, "switchDevice_Click");
            app.Yes("是否切换？");
            app.Pick("DmTwo");
            DmApp.Until(() => app.Sa.Linked == fresh && fresh.Fp2 != null && app.Ui(() => mf.IsAuthed()), "the fresh device unlocked", 30000);
            app.Idle();
            // The old device's files were kept as the backup set.
            Assert.True(File.Exists("BackupUserData.dat") && DeviceManager.Instance().HasFp2(Util.DeviceFileType.BackupDevice));
            Assert.Empty(fresh.Records);

            ProgressBarForm bar = null;
            app.Click(mf, "Recovery_Click");
            app.Yes(Properties.Resources.RecoveryDataYesOrNo);
            // The bar is read through reflection and kept, so its counters can be checked after it
            // closes.
            DmApp.Until(() => (bar = app.Ui(() => (ProgressBarForm)Reflect.Static(typeof(ProgressBarForm), "instance"))) != null && app.Ui(() => bar.Visible), "the progress bar");
            app.Message(Properties.Resources.RecoverDataSuccess);
            app.Idle();
            Assert.Equal(old.Records.Count, fresh.Records.Count);
            // Each old record must be matched on the fresh device by cipher and by URL bytes from
            // the third byte on. The first two URL bytes are not compared.
            Assert.All(old.Records.Values, r => Assert.Contains(fresh.Records.Values, f => f.Cipher.SequenceEqual(r.Cipher) && f.Url.Skip(2).SequenceEqual(r.Url.Skip(2))));
            Assert.Equal(DeviceManager.Instance().GetUNStrFromNewDev(), fresh.Un);
            Assert.Equal(old.NickName, fresh.NickName);
            // mIdx reaching progressBar1.Maximum means every step the bar planned was taken.
            Assert.Equal(app.Ui(() => ((ProgressBar)Reflect.Get(bar, "progressBar1")).Maximum), (int)Reflect.Get(bar, "mIdx"));
            // A successful restore deletes both backup files.
            Assert.False(File.Exists("BackupUserData.dat") || File.Exists("BackupDevice.dat"));
        });

        [Fact]
        public void Renaming_the_device_renames_it_on_the_device_and_in_the_PC_files() => Job(() =>
        {
            app.Click(mf, "modifyDeviceName_Click");
            DmApp.Until(() => app.Ui(() => ModifyDeviceName.Instance().Visible), "the rename dialog");
            // The text is set on the UI thread before the save handler reads it.
            app.Ui(() => ModifyDeviceName.Instance().deviceName.Text = "Desk key");
            app.Click(ModifyDeviceName.Instance(), "save_Click");
            app.Idle();
            Assert.Equal("Desk key", app.Dev.Name);
            Assert.Equal("Desk key", DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice).getName());
            // The main window shows the new name after its fixed prefix.
            Assert.Equal("设备名：Desk key", app.Ui(() => mf.deviceName.Text));
        });

        [Fact]
        public void Reading_the_device_name_and_fingerprint_names_replaces_the_local_ones() => Job(() =>
        {
            // At least two fingers are needed so that two filled slots can be renamed.
            app.Fingers(2);
            app.Dev.Name = "Renamed elsewhere";
            string[] f = app.Dev.Fingers;
            // a is the first filled index and b the next filled one after it. For example, with
            // indexes 0 and 1 filled, a=0 and b=1.
            int a = Array.FindIndex(f, x => x != null), b = Array.FindIndex(f, a + 1, x => x != null);
            f[a] = "左手";
            // An empty name exercises the default the program shows instead.
            f[b] = "";
            app.Click(mf, "synDnumAndFPInfo_Click");
            app.Idle();
            // Slots are 1-based: Fingers[i-1] is slot i. For example, with only indexes 0 and 1
            // filled, slots are {1,2}, and slot 2 is expected to show the default text followed by
            // 2.
            int[] slots = Enumerable.Range(1, 3).Where(i => f[i - 1] != null).ToArray();
            string[] expect = slots.Select(i => f[i - 1] == "" ? "指纹" + i : f[i - 1]).ToArray();
            Assert.Equal(expect, app.FpMenu());
            // FingerprintModule.dat, which the sync writes, must list the same names.
            Assert.Equal(expect, Util.GetFPModule().Select(x => x.name).ToArray());
            Assert.Equal(slots, app.Ui(() => mf.FPName.Select(x => x.index).ToArray()));
            // The CurrentDevice file takes the name read from the device.
            Assert.Equal("Renamed elsewhere", DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice).getName());
        });

        [Fact]
        public void A_fingerprint_is_renamed_and_deleted_from_its_menu_entry() => Job(() =>
        {
            app.Fingers(2);
            // Syncing first makes the menu and FPName follow the device's slot order.
            app.Click(mf, "synDnumAndFPInfo_Click");
            app.Idle();
            ToolStripItem second = app.Ui(() => mf.fpManage.DropDownItems[1]);
            // FPName[1].index is the slot behind the second menu entry; Fingers is indexed by slot
            // - 1.
            byte slot = (byte)app.Ui(() => mf.FPName[1].index);
            // FP_Click receives the menu item as sender; that tells it which finger the dialog is
            // for.
            app.Click(mf, "FP_Click", second);
            DmApp.Until(() => app.Ui(() => FPManage.Instance().Visible), "the fingerprint dialog");
            Assert.Equal(second.Text, app.Ui(() => FPManage.Instance().FPName.Text));
            app.Ui(() => FPManage.Instance().FPName.Text = "Right thumb");
            // save and delete are picture-box controls, so they are pressed through their OnClick.
            app.Press(FPManage.Instance(), "save");
            app.Idle();
            Assert.Equal("Right thumb", app.Dev.Fingers[slot - 1]);
            Assert.Equal("Right thumb", app.FpMenu()[1]);
            Assert.Contains(Util.GetFPModule(), f => f.index == slot && f.name == "Right thumb");

            int count = app.Dev.FpCount;
            app.Click(mf, "FP_Click", app.Ui(() => mf.fpManage.DropDownItems[1]));
            DmApp.Until(() => app.Ui(() => FPManage.Instance().Visible), "the fingerprint dialog");
            app.Press(FPManage.Instance(), "delete");
            app.Idle();
            Assert.Null(app.Dev.Fingers[slot - 1]);
            Assert.Equal(count - 1, app.Dev.FpCount);
            Assert.DoesNotContain("Right thumb", app.FpMenu());
            Assert.DoesNotContain(Util.GetFPModule(), f => f.index == slot);
            // After the delete, the menu and the FPName list are still the same length.
            Assert.Equal(app.FpMenu().Length, app.Ui(() => mf.FPName.Count));
        });

        [Fact]
        public void Another_fingerprint_is_enrolled_and_a_fourth_refused() => Job(() =>
        {
            app.Dev.Fingers[2] = null; // deleted on another PC: the sync below catches up
            app.Click(mf, "synDnumAndFPInfo_Click");
            app.Idle();
            int had = app.Dev.FpCount;
            // Adds exactly one finger beyond what the device has after the sync.
            app.Fingers(had + 1);
            Assert.Equal(had + 1, app.FpMenu().Length);
            Assert.Equal(had + 1, Util.GetFPModule().Count);
            // Fills the device to three fingers, so the next add must be refused with the limit
            // message.
            app.Fingers(3);
            app.Click(mf, "addfp_Click");
            app.Message("指纹已到上限");
            app.Idle();
            // The refused add leaves the count at three.
            Assert.Equal(3, app.Dev.FpCount);
            Assert.Equal(3, app.FpMenu().Length);
        });

        [Fact]
        public void Cancelling_a_failed_enrolment_ends_its_dialog_and_gives_the_main_window_back() => Job(() =>
        {
            // Freeing slot 3 makes addfp start an enrolment instead of refusing.
            app.Dev.Fingers[2] = null;
            app.Click(mf, "synDnumAndFPInfo_Click");
            app.Idle();
            // With Finger.None as the next finger, the enrolment ends in the failure message
            // awaited below.
            app.Sa.NextFinger = Finger.None;
            app.Click(mf, "addfp_Click");
            app.Message("录入指纹失败！");
            // No_Click is MainFunction's handler for the message window's other answer.
            app.Click(mf, "No_Click");
            app.Idle();
            Assert.False(app.Ui(() => Application.OpenForms.OfType<AddFP>().Any(f => f.Visible)));
            Assert.True(app.Ui(() => mf.Enabled));
        });

        [Fact]
        public void The_firmware_is_upgraded_with_the_progress_bar_and_the_device_reports_it() => Job(() =>
        {
            // Lowering these two firmware bytes and asking for the device state makes the program
            // see an older device, so the upgrade has something to do.
            app.Dev.Firmware[2] = 0;
            app.Dev.Firmware[3] = 0;
            app.Ui(() => TransController.Instance().RequestDeviceState());
            app.Idle();
            ProgressBarForm bar = null;
            app.Click(mf, "deviceUpdate_Click");
            app.Yes(Properties.Resources.UpdateYesOrNo);
            DmApp.Until(() => (bar = app.Ui(() => (ProgressBarForm)Reflect.Static(typeof(ProgressBarForm), "instance"))) != null && app.Ui(() => bar.Visible), "the progress bar");
            app.Message(Properties.Resources.UpgradeSuccess);
            app.Idle();
            Assert.Equal(1, app.Dev.Firmware[3]);
            Assert.Equal(1, app.Dev.Firmware[2]);
            // (len + 13) / 14 is len / 14 rounded up; for example, 30 bytes give 43 / 14 = 3
            // packets. The bar counts the packets of M0 and M5 together.
            int packets = (Properties.Resources.M0.Length + 13) / 14 + (Properties.Resources.M5.Length + 13) / 14;
            Assert.Equal(packets, app.Ui(() => ((ProgressBar)Reflect.Get(bar, "progressBar1")).Maximum));
            Assert.Equal(packets, (int)Reflect.Get(bar, "mIdx"));
            // The state is read again so that NeedUpdate and the version label see the upgraded
            // bytes.
            app.Ui(() => TransController.Instance().RequestDeviceState());
            app.Idle();
            Assert.False(DeviceSoftUpdater.Instance().NeedUpdate());
            Assert.EndsWith("L1.1R1.1", app.Ui(() => ((Label)Reflect.Get(mf, "HardwareVersion")).Text));
        });

        [Fact]
        public void A_reset_clears_the_device_removes_the_local_files_and_ends_the_program()
        {
            // In the main run this test only checks what the reset child left behind.
            if (!DmApp.Child)
            {
                Assert.False(app.ResetRunnerFinished, "the program did not end after the reset (its own process ran to the end)");
                Assert.Equal(0, app.ResetExit);
                // The exit handler below writes this line: no fingers, records or sync version
                // left, the name unchanged, and none of the three files present.
                Assert.Equal("fingers 0 records 0 sync 0 name DmOne files False", File.ReadAllText(app.ResetOut));
                return;
            }
            app.Write("Gone", "https://gone.example/", "dan", "pw-gone");
            app.Fingers(2);
            // documentPath is private to DeviceManager. CurrentDevice.dat lies there, while
            // UserData.dat and FingerprintModule.dat sit in the working folder.
            string device = DeviceManager.Instance().GetType().GetField("documentPath", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(DeviceManager.Instance()) + "CurrentDevice.dat";
            Assert.True(File.Exists(device) && File.Exists("UserData.dat") && File.Exists("FingerprintModule.dat"));
            Device d = app.Dev;
            // Once the program ends the process, this handler is the only way to report. It writes
            // the device state and the files' presence to DM_OUT for the main run.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => File.WriteAllText(Environment.GetEnvironmentVariable("DM_OUT"),
                string.Format("fingers {0} records {1} sync {2} name {3} files {4}", d.FpCount, d.Records.Count, d.SyncVersion, d.Name,
                    File.Exists(device) || File.Exists("UserData.dat") || File.Exists("FingerprintModule.dat")));
            app.Click(mf, "Reset_Click");
            app.Yes("是否恢复出厂设置？");
            // The program should end the process during this sleep. Reaching the assert means it
            // is still running.
            Thread.Sleep(20000);
            Assert.True(false, "the program did not end");
        }

        [Fact]
        public void About_shows_the_local_and_device_firmware_versions() => Job(() =>
        {
            app.Click(mf, "about_Click_1");
            DmApp.Until(() => app.Ui(() => About.Instance().Visible), "the about box");
            Assert.Equal("L1.1R1.1", app.Ui(() => About.Instance().HardwareVersion.Text));
            Assert.Equal(Properties.Resources.Version, app.Ui(() => About.Instance().SoftwareVersion.Text));
            // Closed before Idle checks for open dialogs.
            app.Click(About.Instance(), "close_Click");
            app.Idle();
        });
    }
}
