/*
 * Runs each TransController job end to end against the shared fixture's device and then checks two
 * things: the calls the Recorder observer received, and the state left in the device's records,
 * finger slots, names and firmware. xUnit builds a new class instance for every test. The
 * constructor therefore resets the shared device and registers a fresh Recorder, and Dispose
 * undoes both. Tests start a job, then block in Recorder.Wait until the named callback arrives.
 * They clear the recorder between jobs because Wait returns the first matching call. The final
 * test slots a Holder in among the ComController observers to delay a device answer on the serial
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DeviceStandIn;
using NoPass.Controller;
using NoPass.Data;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Utils;
using Xunit;
using Device = DeviceStandIn.Device;

namespace NoPass.Tests
{
    /// <summary>
    /// Every device job through TransController and the program's own transactions, against the
    /// device stand-in over the serial path; each checks what the observer hears and what the
    /// device holds afterwards.
    /// </summary>
    [Collection("device")]
    public class TransactionTests : IDisposable
    {
        private readonly DeviceFixture fx;
        private readonly Device dev;
        private readonly Recorder rec = new Recorder();
        /// <summary>
        /// Fetched from the singleton on every use, so the observer added in the constructor and
        /// removed in Dispose is on the same controller that runs every job.
        /// </summary>
        private TransController tc { get { return TransController.Instance(); } }

        public TransactionTests(DeviceFixture fixture)
        {
            fx = fixture;
            dev = fixture.Device;
            dev.StepMs = 20;
            // Starts each test with no stored passwords and one enrolled, unnamed finger. A null
            // slot is free and an empty string is enrolled without a name. Several tests rely on
            // this: enrolment expects index 2 and the gather-state query expects code 0.
            dev.Records.Clear();
            for (int i = 0; i < 3; i++)
                dev.Fingers[i] = null;
            dev.Fingers[0] = "";
            // Pairs with RemoveObserver in Dispose; without it, recorders from finished tests
            // would keep collecting calls from later tests on the shared controller.
            tc.AddObserver(rec);
        }

        public void Dispose()
        {
            tc.RemoveObserver(rec);
            // Undone here as well as left to the timeout test itself, so a failure there cannot
            // leave every later test with a device that never answers.
            fx.StandIn.Silent = false;
        }

        private static string Url(byte index, string site)
        {
            // The index is part of the built URL packet. Expected URLs are rebuilt with the index
            // the device assigned: writes pass 0, while reads, deletes and the backup dump compare
            // against Url(index, site).
            return TransPacketFactory.Instance().makeUrl(Util.MakeFlag(0, 0, 0), index, "web_default", site, "other", "https://" + site, "bob", "", 3);
        }

        // Writes one password through the program and returns the index the device gave it.
        private byte Write(string site, string password)
        {
            // Cleared first so the Wait below finds this write's result and not one from an
            // earlier Write in the same test.
            rec.Clear();
            tc.WritePass(site, Url(0, site), "", password);
            // The second argument of the write result is the slot index the device chose for the
            // record.
            int index = (int)rec.Wait("onWritePassTransResult")[1];
            // Waiting for the finish callback as well ensures the whole job has ended before the
            // caller starts another one.
            rec.Wait("onWritePassFinish");
            return (byte)index;
        }

        [Fact]
        public void GatherStateTellsWhetherTheDeviceHasFingerprints()
        {
            tc.RequestGatherState();
            // Gather state comes back as a byte, hence the cast. It is 0 while slot 0 is enrolled,
            // and after that slot is freed the second query gives 1.
            Assert.Equal((byte)0, rec.Wait("onRequestGatherStateTransResult")[0]);
            byte[] state = (byte[])rec.Wait("onRequestDeviceStateTransSuccess")[0];
            Assert.Equal(8, state.Length);
            dev.Fingers[0] = null;
            // Without this clear, the Wait below would return the first query's 0 again.
            rec.Clear();
            tc.RequestGatherState();
            Assert.Equal((byte)1, rec.Wait("onRequestGatherStateTransResult")[0]);
        }

        [Fact]
        public void EnrolReportsProgressAndTheNewFingerprintIndex()
        {
            tc.RequestGatherFp();
            object[] result = rec.Wait("onGatherFpTransResult");
            // 0x20 is the code every successful job in this class is expected to report. Index 2
            // is the next free slot counted from 1, because slot 1 (Fingers[0]) was taken by the
            // constructor.
            Assert.Equal(new object[] { 0x20, 2 }, result);
            // The exact progress sequence is asserted: four steps rising by 25 to 100, each
            // percentage preceded by -1 and the first three followed by -2.
            Assert.Equal(new[] { -1, 25, -2, -1, 50, -2, -1, 75, -2, -1, 100 }, rec.All("onGatherFpPercent").Select(a => (int)a[0]));
            // The new finger lands unnamed in array slot 1, the slot reported as index 2.
            Assert.Equal("", dev.Fingers[1]);
        }

        [Fact]
        public void CheckFingerMatchesTheEnrolledFingerAndRejectsAnother()
        {
            tc.RequestAuthFp();
            // With the enrolled finger the check reports 1. After NextFinger is set to Wrong, the
            // second check reports 2.
            Assert.Equal(1, rec.Wait("onAuthFpTransResult")[0]);
            rec.Clear();
            fx.StandIn.NextFinger = Finger.Wrong;
            tc.RequestAuthFp();
            Assert.Equal(2, rec.Wait("onAuthFpTransResult")[0]);
        }

        [Fact]
        public void WrittenPasswordIsStoredAndReadsBackByIndexByUrlAndByOneClickLogin()
        {
            byte index = Write("mail.example", "s3cret-pass");
            // The device stores the plaintext password under the returned index. The count is 1
            // because the constructor emptied Records.
            Assert.Equal("s3cret-pass", dev.Records[index].Password);
            Assert.Equal(1, dev.Records.Count);

            rec.Clear();
            tc.ReadPass(index, 0);
            // Read by index; the finish callback's third argument carries the decrypted password.
            Assert.Equal(0x20, rec.Wait("onReadPassTransResult")[0]);
            Assert.Equal("s3cret-pass", rec.Wait("onReadPassFinish")[2]);

            // Generates the user-name string for this device's MAC before the read by URL. The
            // assertion after the read expects the device to hold that same string.
            DeviceManager.Instance().GenerateUN(dev.Mac);
            rec.Clear();
            tc.ReadPass(Url(index, "mail.example"), "");
            // Read by URL with an empty user name; the finish callback echoes the URL and user
            // name it was given, followed by the password.
            Assert.Equal(new object[] { Url(index, "mail.example"), "", "s3cret-pass" }, rec.Wait("onReadPassFinish"));
            Assert.Equal(DeviceManager.Instance().GetUNStrFromNewDev(), dev.Un);

            rec.Clear();
            // The same record is read again through WatchPass with the user name "bob" that Url
            // put into the packet.
            tc.WatchPass(Url(index, "mail.example"), "bob");
            Assert.Equal("s3cret-pass", rec.Wait("onReadPassFinish")[2]);
        }

        [Fact]
        public void ModifiedPasswordReplacesTheStoredOne()
        {
            byte index = Write("shop.example", "old-pass");
            rec.Clear();
            tc.ModifyPass(index, Url(index, "shop.example"), "", "new-pass-2");
            Assert.Equal(0x20, rec.Wait("onModifyPassTransResult")[0]);
            byte[] blob = (byte[])rec.Wait("onModifyPassFinish")[2];
            Assert.Equal("new-pass-2", dev.Records[index].Password);
            // The encrypted blob reported to the observer must equal the cipher the device stored
            // for the record.
            Assert.Equal(dev.Records[index].Cipher, blob);
        }

        [Fact]
        public void DeleteRemovesAPasswordByIndexAndByUrl()
        {
            byte first = Write("a.example", "pw-a");
            byte second = Write("b.example", "pw-b");
            rec.Clear();
            tc.DeletePass(0, first);
            // Deleting by index reports nulls in place of account name, URL and user name.
            // Deleting by URL below echoes all three back.
            Assert.Equal(new object[] { null, null, null, 0x20 }, rec.Wait("onDeletePassTransResult"));
            Assert.False(dev.Records.ContainsKey(first));

            rec.Clear();
            tc.DeletePass("b.example", Url(second, "b.example"), "bob");
            Assert.Equal(new object[] { "b.example", Url(second, "b.example"), "bob", 0x20 }, rec.Wait("onDeletePassTransResult"));
            // Both records written in this test are gone, and the constructor started with none.
            Assert.Empty(dev.Records);
        }

        [Fact]
        public void BackupDumpReturnsTheAccountsWritten()
        {
            byte a = Write("one.example", "pw-1");
            byte b = Write("two.example", "pw-2");
            rec.Clear();
            tc.DumpTriad();
            Assert.Equal(0x20, rec.Wait("onDumpTriadTransResult")[0]);
            List<Account> accounts = (List<Account>)rec.Wait("onDumpTriadFinish")[0];
            // Accounts come back in the order they were written, each URL carrying the index the
            // device assigned.
            Assert.Equal(new[] { Url(a, "one.example"), Url(b, "two.example") }, accounts.Select(x => x.getUrl()));
            // The dumped account's password field holds the device's cipher bytes, not the
            // plaintext.
            Assert.Equal(dev.Records[b].Cipher, accounts[1].getPassword());
        }

        [Fact]
        public void WriteUserNameStoresTheNicknameAndReturnsFp2()
        {
            tc.WriteUn("", "", "un", "Alice");
            Assert.Equal(0x20, rec.Wait("onWriteUnTransResult")[0]);
            // The third finish argument is the device's Fp2; the nickname is stored as bytes and
            // decoded with Device.Text.
            byte[] fp2 = (byte[])rec.Wait("onWriteUnFinish")[2];
            Assert.Equal(dev.Fp2, fp2);
            Assert.Equal("Alice", Device.Text(dev.NickName));
        }

        [Fact]
        public void SyncDeviceInfoGivesTheDeviceAndFingerprintNames()
        {
            dev.Name = "Desk";
            dev.Fingers[0] = "thumb";
            dev.Fingers[2] = "ring";
            tc.SynDeviceInfo();
            Assert.Equal(0x20, rec.Wait("onSynDeviceInfoResult")[0]);
            object[] info = rec.Wait("onSynDeviceInfoFinish");
            Assert.Equal("Desk", info[0]);
            // Only named slots are listed, numbered from 1. Slot 2 is free (null) and is skipped,
            // which gives "1 thumb" and "3 ring".
            Assert.Equal(new[] { "1 thumb", "3 ring" }, ((List<FPModuleName>)info[1]).Select(f => f.index + " " + f.name));
            // The device is shared with later tests, so its fixture name is put back.
            dev.Name = DeviceFixture.Name;
        }

        [Fact]
        public void FingerprintNameIsSetOnTheDevice()
        {
            // Finger indexes are counted from 1, so index 1 names Fingers[0].
            tc.SetFPModuleName(1, "index finger");
            Assert.Equal(0x20, rec.Wait("onSetFPModuleNameResult")[0]);
            Assert.Equal("index finger", dev.Fingers[0]);
        }

        [Fact]
        public void RenameGivesTheDeviceItsNewName()
        {
            tc.ModifyNickName("Office");
            Assert.Equal(0x20, rec.Wait("onModifyNickNameResult")[0]);
            Assert.Equal("Office", dev.Name);
            dev.Name = DeviceFixture.Name;
        }

        [Fact]
        public void DeleteFingerprintFreesItsSlot()
        {
            dev.Fingers[1] = "spare";
            // DeleteFP(2) frees Fingers[1] and leaves the finger in Fingers[0] untouched.
            tc.DeleteFP(2);
            Assert.Equal(0x20, rec.Wait("onDeleteFPTransResult")[0]);
            Assert.Null(dev.Fingers[1]);
            Assert.Equal("", dev.Fingers[0]);
        }

        [Fact]
        public void ResetClearsTheDevice()
        {
            Write("gone.example", "pw");
            rec.Clear();
            tc.ResetDevice();
            Assert.Equal(0x20, rec.Wait("onResetDeviceTransResult")[0]);
            Assert.Empty(dev.Records);
            // Reset clears both the stored passwords and the enrolled fingers.
            Assert.Equal(0, dev.FpCount);
        }

        [Fact]
        public void UpgradeSendsTheM0ImageWithProgress()
        {
            DeviceSoftUpdater up = DeviceSoftUpdater.Instance();
            // Software info is loaded only when entry 3 is not already known, because the updater
            // is a singleton shared across tests.
            if (up.getDeviceSoftwareById(3) == null)
                up.LoadSoftwareInfo();
            // Zeroing the device's version for image 3 makes the final assertion show that the
            // update wrote the new version.
            dev.Firmware[3] = 0;
            // update returns its step count, which must equal the image's packet count. One
            // onIncrementProgress call arrives per packet. The recorder needs no clear because it
            // is new for this test.
            int steps = up.update(3);
            Assert.Equal(up.getPacketCount(3), steps);
            Assert.Equal(new object[] { (byte)3, 0x20 }, rec.Wait("onUpgradeDevSoftTransResult"));
            Assert.Equal(steps, rec.All("onIncrementProgress").Count);
            Assert.Equal(up.getDeviceSoftwareById(3).getVer(), dev.Firmware[3]);
        }

        [Fact]
        public void RestoreSendsTheKeyFileThenTheBackedUpAccounts()
        {
            DeviceManager dm = DeviceManager.Instance();
            dm.GenerateUN(dev.Mac);
            string un = dm.GetUNStrFromNewDev();
            byte[] fp2 = Encoding.ASCII.GetBytes("fp2-of-old-dev..");
            // Writes the device backup as one JSON line in the working directory. This is the file
            // that RecoverFile(0x91) sends, and its fp2 and user-name string must end up on the
            // device.
            File.WriteAllText("BackupDevice.dat", JsonConvert<NoPass.Data.Device>.ObjectToJson(new NoPass.Data.Device("old", dev.Mac, un, fp2, 100, null)) + "\n");
            byte[] blob = new byte[16];
            // Writes one account backup whose URL carries index 9 and whose cipher is a 16-byte
            // blob; RecoverFile(0x90) sends it.
            File.WriteAllText("BackupUserData.dat", JsonConvert<URLUserNameInfo>.ObjectToJson(new URLUserNameInfo(Url(9, "kept.example"), "bob", blob)) + "\n");
            try
            {
                // The key file goes first, and both recoveries report through the upgrade result
                // callback with their file id.
                Assert.True(tc.RecoverFile(0x91) > 0);
                Assert.Equal(new object[] { (byte)0x91, 0x20 }, rec.Wait("onUpgradeDevSoftTransResult"));
                Assert.Equal(fp2, dev.Fp2);
                Assert.Equal(un, dev.Un);

                rec.Clear();
                tc.RecoverFile(0x90);
                Assert.Equal(new object[] { (byte)0x90, 0x20 }, rec.Wait("onUpgradeDevSoftTransResult"));
                DeviceStandIn.Record r = dev.Records.Values.Single();
                // The device stores the URL with the index it assigned, not the 9 in the backup,
                // so the expected URL is rebuilt from r.Index.
                Assert.Equal(Url(r.Index, "kept.example"), Encoding.UTF8.GetString(r.Url));
                Assert.Equal(blob, r.Cipher);
            }
            finally
            {
                // The backup files are removed even when an assertion fails, so they cannot feed a
                // later restore.
                File.Delete("BackupDevice.dat");
                File.Delete("BackupUserData.dat");
            }
        }

        [Fact]
        public void SilentDeviceEndsInTheJobsTimeout()
        {
            // With Silent set the device never answers, so the wait below allows 15 seconds
            // instead of the default 5.
            fx.StandIn.Silent = true;
            tc.RequestAuthFp();
            rec.Wait("onAuthFpTransTimeout", 15000);
            // Only the job's own timeout is reported; the device-state prelude run before it must
            // not report a timeout of its own.
            Assert.Empty(rec.All("onRequestDeviceStateTransTimeout"));
        }

        [Fact]
        public void EnrolRequestedWhileTheDeviceAnswersAnEarlierRequestStillEnrols()
        {
            // The device's answer to the first request's device-state prelude is held on the
            // serial thread until the second request's prelude has sent part of its group.
            Holder hold = new Holder();
            ComController com = ComController.Instance();
            // Removing tc and adding it back after hold registers hold ahead of tc on the com
            // controller, so hold receives the data first.
            com.RemoveObserver(tc);
            com.AddObserver(hold);
            com.AddObserver(tc);
            try
            {
                tc.RequestAuthFp();
                // Caught means the first answer has arrived and the serial thread is now blocked
                // inside Holder.onDataRecv.
                Assert.True(hold.Caught.WaitOne(5000), "the first answer");
                tc.RequestGatherFp();
                // Reads the controller's current transaction by reflection and waits until its
                // first send group has sent past packet 0. This shows the second request's prelude
                // is under way before the held answer is let go.
                Assert.True(DeviceFixture.WaitFor(() => ((NoPass.Transaction.Transaction)Reflect.Get(tc, "mCurTrans")).mTransToSendGroups[0].mTransLastSendPacketIdx > 0, 5000));
                hold.Release.Set();
                // Even with the answers interleaved, enrolment must finish with the usual code and
                // index 2.
                Assert.Equal(new object[] { 0x20, 2 }, rec.Wait("onGatherFpTransResult", 15000));
            }
            finally
            {
                // Set again so a failed assertion above cannot leave the serial thread blocked.
                // Setting the event a second time does no harm.
                hold.Release.Set();
                com.RemoveObserver(hold);
            }
        }

        /// <summary>Holds the device's data on the serial thread until released.</summary>
        private class Holder : ComObserver
        {
            /// <summary>
            /// Manual-reset events stay set once signalled, so after Release every later onDataRecv
            /// returns at once.
            /// </summary>
            public readonly ManualResetEvent Caught = new ManualResetEvent(false), Release = new ManualResetEvent(false);

            public void onDataRecv(byte[] data)
            {
                Caught.Set();
                // Blocks whichever thread delivers the data, delaying tc, which was registered
                // after this observer.
                Release.WaitOne();
            }

            public void onComAdapt(bool success) { }
            public void onLeScan(string name, byte[] mac, byte rssi) { }
            public void onConnectStateChange(byte state) { }
            public void onNotify(byte code) { }
        }

        /// <summary>Records every observer call as its name and arguments.</summary>
        private class Recorder : TransObserver
        {
            /// <summary>
            /// Calls are kept in arrival order. Every access is under a lock, because calls are
            /// recorded on other threads while the test reads them.
            /// </summary>
            private readonly List<KeyValuePair<string, object[]>> mCalls = new List<KeyValuePair<string, object[]>>();

            private void On(string name, params object[] args)
            {
                lock (mCalls)
                    mCalls.Add(new KeyValuePair<string, object[]>(name, args));
            }

            public void Clear() { lock (mCalls) mCalls.Clear(); }

            public List<object[]> All(string name)
            {
                lock (mCalls)
                    return mCalls.Where(c => c.Key == name).Select(c => c.Value).ToList();
            }

            public object[] Wait(string name, int ms = 5000)
            {
                // Polls until at least one call with the name arrives. On timeout, the failure
                // message lists the names of all calls recorded so far.
                Assert.True(DeviceFixture.WaitFor(() => All(name).Count > 0, ms), name + " not called; calls: " + string.Join(", ", All2()));
                // Returns the first matching call, not the latest, which is why tests clear the
                // recorder before repeating a job.
                return All(name)[0];
            }

            private IEnumerable<string> All2() { lock (mCalls) return mCalls.Select(c => c.Key).ToList(); }

            /// <summary>
            /// Arguments are boxed as their declared types, so a byte argument compares equal only
            /// to a byte: tests write (byte)0 for gather state and (byte)3 for the file id.
            /// </summary>
            public void onRequestDeviceStateTransSuccess(byte[] val) { On("onRequestDeviceStateTransSuccess", val); }
            public void onRequestDeviceStateTransTimeout() { On("onRequestDeviceStateTransTimeout"); }
            public void onRequestGatherStateTransResult(byte code) { On("onRequestGatherStateTransResult", code); }
            public void onRequestGatherStateTransTimeout() { On("onRequestGatherStateTransTimeout"); }
            public void onGatherFpPercent(int percent) { On("onGatherFpPercent", percent); }
            public void onGatherFpTransTimeout() { On("onGatherFpTransTimeout"); }
            public void onGatherFpTransResult(int code, int index) { On("onGatherFpTransResult", code, index); }
            public void onAuthFpTransTimeout() { On("onAuthFpTransTimeout"); }
            public void onAuthFpTransResult(int code) { On("onAuthFpTransResult", code); }
            public void onWritePassTransTimeout() { On("onWritePassTransTimeout"); }
            public void onWritePassTransResult(int code, int index) { On("onWritePassTransResult", code, index); }
            public void onWritePassFinish(string url, string username, byte[] encryptedPass) { On("onWritePassFinish", url, username, encryptedPass); }
            public void onWriteUnTransTimeout() { On("onWriteUnTransTimeout"); }
            public void onWriteUnTransResult(int code) { On("onWriteUnTransResult", code); }
            public void onWriteUnFinish(string url, string username, byte[] fp2) { On("onWriteUnFinish", url, username, fp2); }
            public void onReadPassTransTimeout() { On("onReadPassTransTimeout"); }
            public void onReadPassTransResult(int code) { On("onReadPassTransResult", code); }
            public void onReadPassFinish(string url, string username, string password) { On("onReadPassFinish", url, username, password); }
            public void onModifyPassTransTimeout() { On("onModifyPassTransTimeout"); }
            public void onModifyPassTransResult(int code) { On("onModifyPassTransResult", code); }
            public void onModifyPassFinish(string url, string username, byte[] encryptedPass) { On("onModifyPassFinish", url, username, encryptedPass); }
            public void onDeletePassTransTimeout() { On("onDeletePassTransTimeout"); }
            public void onDeletePassTransResult(string accountname, string url, string username, int code) { On("onDeletePassTransResult", accountname, url, username, code); }
            public void onDumpTriadTransTimeout() { On("onDumpTriadTransTimeout"); }
            public void onDumpTriadTransResult(int code) { On("onDumpTriadTransResult", code); }
            public void onDumpTriadFinish(List<Account> accounts) { On("onDumpTriadFinish", accounts); }
            public void onUpgradeDevSoftTransResult(byte fileId, int code) { On("onUpgradeDevSoftTransResult", fileId, code); }
            public void onUpgradeDevSoftTransTimeout(byte fileId) { On("onUpgradeDevSoftTransTimeout", fileId); }
            public void onIncrementProgress() { On("onIncrementProgress"); }
            public void onResetDeviceTransResult(int code) { On("onResetDeviceTransResult", code); }
            public void onResetDeviceTransTimeout() { On("onResetDeviceTransTimeout"); }
            public void onModifyNickNameResult(int code) { On("onModifyNickNameResult", code); }
            public void onModifyNickNameTransTimeout() { On("onModifyNickNameTransTimeout"); }
            public void onSynDeviceInfoResult(int code) { On("onSynDeviceInfoResult", code); }
            public void onSynDeviceInfoFinish(string deviceName, List<FPModuleName> fpModuleName) { On("onSynDeviceInfoFinish", deviceName, fpModuleName); }
            public void onSynDeviceInfoTransTimeout() { On("onSynDeviceInfoTransTimeout"); }
            public void onSetFPModuleNameResult(int code) { On("onSetFPModuleNameResult", code); }
            public void onSetFPModuleNameTimeout() { On("onSetFPModuleNameTimeout"); }
            public void onDeleteFPTransResult(int code) { On("onDeleteFPTransResult", code); }
            public void onDeleteFPTransTimeout() { On("onDeleteFPTransTimeout"); }
        }
    }
}
