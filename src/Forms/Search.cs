using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Controller;
using NoPass.Data;
using NoPass.Observer;
using NoPass.Properties;
using NoPass.Utils;

namespace NoPass.Forms
{
    /// <summary>
    /// The start window: finds the dongle, lists the devices the scan finds (name, MAC, signal)
    /// and, once the user picks one, connects to it and hands over to MainFunction. MainFunction
    /// shows it again to switch devices (MainFunction.LoadAndWarnings.cs, case 16).
    /// </summary>
    public class Search : Form, ComObserver, TransObserver
    {
        private static Search instance;
        public static Search Instance()
        {
            if (instance == null)
                instance = new Search();
            return instance;
        }
        public ListBox deviceList;
        /// <summary>Seconds left in the search countdown shown at the top.</summary>
        public int searchCount;
        public Timer timer1;
        /// <summary>Covers the list while the picked device is being connected.</summary>
        public Control glassCover;
        /// <summary>The picked device already holds a fingerprint, so MainFunction unlocks with
        /// it instead of enrolling a first one.</summary>
        public bool isGatherFP;
        private Label tip = new Label();
        private Button retry = new Button();
        private DeviceItem picked;

        /// <summary>One row of deviceList.</summary>
        private class DeviceItem
        {
            public string name;
            public byte[] mac;
            public byte rssi;
            public override string ToString()
            {
                // The MAC comes least significant byte first; rssi is a signed dBm value.
                byte[] m = (byte[])mac.Clone();
                Array.Reverse(m);
                sbyte dbm = (sbyte)rssi;
                return name + "    " + BitConverter.ToString(m).Replace("-", ":") + "    " + dbm + " dBm"
                    + (dbm < -90 ? "  " + Resources.Signal : "");
            }
        }

        private Search()
        {
            Text = "NoPass";
            Icon = Resources.logo;
            ClientSize = new Size(380, 420);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = new Font("微软雅黑", 10f);
            tip.SetBounds(12, 10, 260, 30);
            tip.TextAlign = ContentAlignment.MiddleLeft;
            tip.ForeColor = FormConstUtil.inBlue;
            retry.SetBounds(280, 10, 88, 30);
            retry.Text = Resources.Reload;
            retry.Visible = false;
            retry.Click += retry_Click;
            deviceList = new ListBox();
            deviceList.SetBounds(12, 48, 356, 360);
            deviceList.IntegralHeight = false;
            deviceList.MouseClick += deviceList_MouseClick;
            LoadingPanel cover = new LoadingPanel();
            cover.BackColor = FormConstUtil.glassCoverColor;
            cover.Alpha = 0x7d;
            cover.Bounds = ClientRectangle;
            cover.Visible = false;
            glassCover = cover;
            timer1 = new Timer();
            timer1.Interval = 1000;
            timer1.Tick += timer1_Tick;
            Controls.AddRange(new Control[] { glassCover, tip, retry, deviceList });
            Load += Search_Load;
        }

        private void Search_Load(object sender, EventArgs e)
        {
            ComController.Instance().AddObserver(this);
            TransController.Instance().AddObserver(this);
            if (DeviceManager.Instance().HasBondDevice())
                DeviceManager.Instance().SetDefaultConnectedInfo();
            tip.Text = Resources.InSearching;
            ComController.Instance().AdaptCom();
        }

        /// <summary>Counts the search down; at 0 the list stays and the user is asked to pick.
        /// The scan itself goes on until a device is picked.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (searchCount > 0)
                searchCount--;
            if (searchCount > 0)
            {
                tip.Text = Resources.InSearching + searchCount;
                return;
            }
            timer1.Enabled = false;
            tip.Text = Resources.SelectDeviceText;
            retry.Visible = true;
        }

        /// <summary>Looks for the dongle again after it was missing, or searches again.</summary>
        private void retry_Click(object sender, EventArgs e)
        {
            retry.Visible = false;
            tip.Text = Resources.InSearching;
            if (!ComController.Instance().IsComAdapted())
            {
                ComController.Instance().AdaptCom();
                return;
            }
            deviceList.Items.Clear();
            StartSearch();
        }

        private void StartSearch()
        {
            ComController.Instance().StartScan();
            searchCount = 5;
            tip.Text = Resources.InSearching + searchCount;
            timer1.Enabled = true;
        }

        private void deviceList_MouseClick(object sender, MouseEventArgs e)
        {
            int i = deviceList.IndexFromPoint(e.Location);
            // After the list has let go of the mouse: a window hidden while it holds the mouse
            // keeps it from every other window (Mono).
            if (i >= 0)
                BeginInvoke(new Action<int>(ConnectTo), i);
        }

        /// <summary>
        /// Stops the scan and connects to the picked device; the cover stays up until the link
        /// is up and the device has said whether it holds fingerprints.
        /// </summary>
        internal void ConnectTo(int row)
        {
            picked = (DeviceItem)deviceList.Items[row];
            timer1.Enabled = false;
            glassCover.Visible = true;
            glassCover.BringToFront();
            ComController.Instance().StopScan();
            ComController.Instance().Connect(picked.mac, picked.name);
            ComController.Instance().ConnectImp(picked.mac);
            MainFunction.Instance(); // built while the device connects
        }

        /// <summary>
        /// Hands over to MainFunction: its lock panel shows the unlock prompt for a device that
        /// has its fingerprint, else the enrolment figure (onGatherFpTransResultmMethod turns them
        /// round after the first enrolment); then it hears of the link that came up before it
        /// listened.
        /// </summary>
        private void HandOver(bool hasFingerprint)
        {
            if (picked == null)
                return;
            isGatherFP = hasFingerprint;
            picked = null;
            DeviceManager.Instance().SetNickName(null); // the last device's name is read again from the new device's file
            ComController.Instance().RemoveObserver(this);
            TransController.Instance().RemoveObserver(this);
            MainFunction main = MainFunction.Instance();
            main.FPPic.Visible = main.FPTips.Visible = main.placeFP.Visible = !isGatherFP;
            main.currentDevice.Visible = main.LOCK.Visible = main.mBleState.Visible = main.ulockTips.Visible = isGatherFP;
            bool switching = main.isChangeDevice;
            main.isChangeDevice = false;
            main.Show();
            Application.DoEvents(); // the main window paints before the enrolment figure is drawn on it
            Hide();
            if (switching)
                main.ConnectChangeDevice(); // listens again and asks for the finger
            if (!switching || !isGatherFP)
                main.onConnectStateChange(0);
        }

        private void AddOrUpdate(string name, byte[] mac, byte rssi)
        {
            foreach (DeviceItem it in deviceList.Items)
            {
                if (Util.IsSameArray(it.mac, mac))
                {
                    it.rssi = rssi;
                    deviceList.Items[deviceList.Items.IndexOf(it)] = it;
                    return;
                }
            }
            deviceList.Items.Add(new DeviceItem { name = name, mac = mac, rssi = rssi });
        }

        public void onComAdapt(bool success)
        {
            BeginInvoke(new Action(delegate
            {
                if (success)
                {
                    StartSearch();
                    return;
                }
                tip.Text = Resources.InsertBluetoothAdapter;
                retry.Visible = true;
            }));
        }
        public void onLeScan(string name, byte[] mac, byte rssi)
        {
            BeginInvoke(new Action(delegate { AddOrUpdate(name, mac, rssi); }));
        }
        public void onConnectStateChange(byte state)
        {
            if (state == 0 && picked != null)
            {
                BeginInvoke(new Action(() => ConfirmButton.Instance().Close()));
                TransController.Instance().RequestGatherState();
            }
        }
        public void onDataRecv(byte[] data) { }
        /// <summary>The device waits for its button before it accepts the link.</summary>
        public void onNotify(byte code)
        {
            BeginInvoke(new Action(() =>
            {
                ConfirmButton.Instance().Dispose();
                ConfirmButton.Instance().ShowDialog(this);
            }));
        }
        public void onRequestDeviceStateTransSuccess(byte[] val) { }
        public void onRequestDeviceStateTransTimeout() { }
        /// <summary>Code 0: the device already holds fingerprints.</summary>
        public void onRequestGatherStateTransResult(byte code)
        {
            BeginInvoke(new Action<bool>(HandOver), code == 0);
        }
        public void onRequestGatherStateTransTimeout()
        {
            BeginInvoke(new Action(() => HandOver(DeviceManager.Instance().IsBondedDevice(DeviceManager.Instance().GetConnectedDeviceMac()))));
        }
        public void onGatherFpPercent(int percent) { }
        public void onGatherFpTransTimeout() { }
        public void onGatherFpTransResult(int code, int index) { }
        public void onAuthFpTransTimeout() { }
        public void onAuthFpTransResult(int code) { }
        public void onWritePassTransTimeout() { }
        public void onWritePassTransResult(int code, int index) { }
        public void onWritePassFinish(string url, string username, byte[] encryptedPass) { }
        public void onWriteUnTransTimeout() { }
        public void onWriteUnTransResult(int code) { }
        public void onWriteUnFinish(string url, string username, byte[] fp2) { }
        public void onReadPassTransTimeout() { }
        public void onReadPassTransResult(int code) { }
        public void onReadPassFinish(string url, string username, string password) { }
        public void onModifyPassTransTimeout() { }
        public void onModifyPassTransResult(int code) { }
        public void onModifyPassFinish(string url, string username, byte[] encryptedPass) { }
        public void onDeletePassTransTimeout() { }
        public void onDeletePassTransResult(string accountname, string url, string username, int code) { }
        public void onDumpTriadTransTimeout() { }
        public void onDumpTriadTransResult(int code) { }
        public void onDumpTriadFinish(List<Account> accounts) { }
        public void onUpgradeDevSoftTransResult(byte fileId, int code) { }
        public void onUpgradeDevSoftTransTimeout(byte fileId) { }
        public void onIncrementProgress() { }
        public void onResetDeviceTransResult(int code) { }
        public void onResetDeviceTransTimeout() { }
        public void onModifyNickNameResult(int code) { }
        public void onModifyNickNameTransTimeout() { }
        public void onSynDeviceInfoResult(int code) { }
        public void onSynDeviceInfoFinish(string deviceName, List<NoPass.Utils.FPModuleName> fpModuleName) { }
        public void onSynDeviceInfoTransTimeout() { }
        public void onSetFPModuleNameResult(int code) { }
        public void onSetFPModuleNameTimeout() { }
        public void onDeleteFPTransResult(int code) { }
        public void onDeleteFPTransTimeout() { }
    }
}
