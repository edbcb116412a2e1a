/*
 * A full-screen, topmost lock that covers the desktop until a fingerprint check on the paired
 * device succeeds. LockScreen_Load lays out the countdown and tip labels and registers the form
 * with ComController and TransController. It then starts a 200 ms timer that closes two named
 * processes and a one-second countdown, and hides the taskbar. When the countdown reaches zero,
 * the form asks for fingerprint authentication if the device is connected, or otherwise starts a
 * scan. onLeScan connects when the saved MAC appears, and a connect state of 0 then requests
 * authentication. Controller callbacks reach the delegate methods through BeginInvoke; a success
 * result hands both observer registrations to MainFunction, restores the taskbar and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NoPass.Controller;
using NoPass.Data;
using NoPass.Observer;
using NoPass.Properties;
using NoPass.Utils;
namespace NoPass.Forms
{
    /// <summary>
    /// Implements both observer interfaces but acts only on fingerprint-auth results and timeouts,
    /// connection state, scan hits and notify codes; every other callback is an empty body.
    /// </summary>
    public class LockScreen : Form, ComObserver, TransObserver
    {
        private IContainer components;

        /// <summary>
        /// Runs prokilltimer_Tick; it is owned by components, so Dispose stops it along with the
        /// form.
        /// </summary>
        private Timer prokilltimer;

        public PictureBox ScreenLockPicture;

        public PictureBox mBleState;

        /// <summary>
        /// Countdown label; its text is rewritten from time on every countdowntimer tick.
        /// </summary>
        private Label seconds = new Label();

        public Label tip = new Label();

        private Label tips = new Label();

        /// <summary>
        /// Seconds left before authentication starts, counted down from 30; the timer is switched
        /// off when it reaches 0, so the byte is never decremented below zero.
        /// </summary>
        public byte time = 30;

        private Timer countdowntimer;

        /// <summary>
        /// These four delegates are created in LockScreen_Load and passed to BeginInvoke by the
        /// matching observer callbacks.
        /// </summary>
        public LockScreen.OnAuthFpTransResultDelegate onAuthFpTransResultDelegate;

        public LockScreen.OnAuthFpTransTimeoutDelegate onAuthFpTransTimeoutDelegate;

        public LockScreen.OnConnectStateChangeDelegate onConnectStateChangeDelegate;

        public LockScreen.OnNotifyDelegate onNotifyDelegate;

        /// <summary>
        /// Single shared form, handed out by Instance().
        /// </summary>
        private static LockScreen instance;

        public Bitmap image;

        public int secondsposition;

        /// <summary>
        /// Set false on load and true only after an auth result of 1;
        /// onConnectStateChangeDelegateMethod requests a new fingerprint only while it is false.
        /// </summary>
        private bool mIsAuthed;

        /// <summary>
        /// Retry state for failed auth results: 0 means one automatic retry remains, and 1 means
        /// the retry was used and the yes/no prompt is up. KeyClickYAndN acts only while it is 1.
        /// </summary>
        public byte ReAuthCount;

        /// <summary>
        /// Reset to 0 together with ReAuthCount by ReBrush_Click.
        /// </summary>
        public byte NoFingerCount;

        /// <summary>
        /// Bit flags for the dwFlags argument of mouse_event; each is a distinct power of two, so
        /// they can be OR-ed together.
        /// </summary>
        private const int MOUSEEVENTF_MOVE = 1;

        private const int MOUSEEVENTF_LEFTDOWN = 2;

        private const int MOUSEEVENTF_LEFTUP = 4;

        private const int MOUSEEVENTF_RIGHTDOWN = 8;

        private const int MOUSEEVENTF_RIGHTUP = 16;

        private const int MOUSEEVENTF_MIDDLEDOWN = 32;

        private const int MOUSEEVENTF_MIDDLEUP = 64;

        private const int MOUSEEVENTF_ABSOLUTE = 32768;

        /// <summary>
        /// P/Invoke binding to the user32 mouse_event export.
        /// </summary>
        [DllImport("user32", EntryPoint="mouse_event")]
        private static extern int mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        /// <summary>
        /// Disposing components also disposes both timers, because each was constructed with
        /// this.components as its container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a borderless, topmost, maximized form holding the full-screen picture box and the
        /// connection indicator anchored top-right; both timers are created with their intervals
        /// set but left stopped.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.prokilltimer = new System.Windows.Forms.Timer(this.components);
            this.ScreenLockPicture = new System.Windows.Forms.PictureBox();
            this.mBleState = new System.Windows.Forms.PictureBox();
            this.countdowntimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ScreenLockPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBleState)).BeginInit();
            this.SuspendLayout();
            // 
            // prokilltimer
            // 
            this.prokilltimer.Interval = 200; // one pass over the process list takes ~15 ms on Mono; a 1 ms interval starves painting (a black lock screen)
            this.prokilltimer.Tick += new System.EventHandler(this.prokilltimer_Tick);
            // 
            // ScreenLockPicture
            // 
            this.ScreenLockPicture.BackColor = System.Drawing.Color.Transparent;
            this.ScreenLockPicture.Location = new System.Drawing.Point(2, -7);
            this.ScreenLockPicture.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ScreenLockPicture.Name = "ScreenLockPicture";
            this.ScreenLockPicture.Size = new System.Drawing.Size(424, 298);
            this.ScreenLockPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ScreenLockPicture.TabIndex = 18;
            this.ScreenLockPicture.TabStop = false;
            this.ScreenLockPicture.Click += new System.EventHandler(this.ScreenLockPicture_Click);
            // 
            // mBleState
            // 
            this.mBleState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mBleState.BackColor = System.Drawing.Color.Transparent;
            this.mBleState.Location = new System.Drawing.Point(710, 20);
            this.mBleState.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.mBleState.Name = "mBleState";
            this.mBleState.Size = new System.Drawing.Size(10, 10);
            this.mBleState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.mBleState.TabIndex = 19;
            this.mBleState.TabStop = false;
            // 
            // countdowntimer
            // 
            this.countdowntimer.Interval = 1000;
            this.countdowntimer.Tick += new System.EventHandler(this.countdowntimer_Tick);
            // 
            // LockScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(13F, 27F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(750, 402);
            this.Controls.Add(this.mBleState);
            this.Controls.Add(this.ScreenLockPicture);
            this.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Name = "LockScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LockScreen";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LockScreen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ScreenLockPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBleState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds a new form when none exists or the previous one has been disposed, so a lock
        /// started after a closed one begins with time at 30 and both counters at 0.
        /// </summary>
        public static LockScreen Instance()
        {
            if (LockScreen.instance == null || LockScreen.instance.IsDisposed)
            {
                LockScreen.instance = new LockScreen();
            }
            return LockScreen.instance;
        }

        /// <summary>
        /// Private so that Instance() is the only way to get the form.
        /// </summary>
        private LockScreen()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs once per form instance, so the observer registration, the timer starts and the
        /// taskbar hiding below happen once per lock.
        /// </summary>
        private void LockScreen_Load(object sender, EventArgs e)
        {
            if (Util.Language.Contains("en"))
            {
                // The offset from screen centre depends on the language. For example, on a
                // 1920-wide screen in English this gives 960 minus half the label width plus 185.
                // seconds.Width is read before the Size assignment below sets it to 80, so the
                // label's earlier width is used.
                this.secondsposition = Screen.PrimaryScreen.Bounds.Width / 2 - this.seconds.Width / 2 + 185;
            }
            else if (Util.Language.Contains("ja"))
            {
                this.secondsposition = Screen.PrimaryScreen.Bounds.Width / 2 - this.seconds.Width / 2 - 250;
            }
            else
            {
                this.secondsposition = Screen.PrimaryScreen.Bounds.Width / 2 - this.seconds.Width / 2 + 35;
            }
            this.seconds.Size = new System.Drawing.Size(80, 50);
            this.seconds.Text = this.time.ToString();
            this.seconds.ForeColor = System.Drawing.Color.Black;
            this.seconds.Font = new System.Drawing.Font("微软雅黑", 36F, System.Drawing.FontStyle.Bold);
            // Centres the label vertically using the new height of 50; on a 1080-high screen that
            // is (1080 - 50) / 2 = 515.
            this.seconds.Location = new System.Drawing.Point(this.secondsposition, (Screen.PrimaryScreen.Bounds.Height - this.seconds.Height) / 2);
            this.seconds.BackColor = System.Drawing.Color.Transparent;
            this.seconds.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tip.ForeColor = System.Drawing.Color.Black;
            this.tip.Size = new System.Drawing.Size(2000, 80);
            this.tip.Font = new System.Drawing.Font("微软雅黑", 24F, System.Drawing.FontStyle.Regular);
            // With a width of 2000, x is W/2 - 1000, e.g. -40 on a 1920-wide screen. The label
            // overhangs both edges, but its MiddleCenter text still sits at the screen's centre.
            this.tip.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - this.tip.Width / 2, (Screen.PrimaryScreen.Bounds.Height - this.tip.Height) / 2);
            this.tip.BackColor = System.Drawing.Color.Transparent;
            this.tip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tips.Text = Resources.Remindyou + "\n" + Resources.PressY + "\n" + Resources.PressN;
            this.tips.ForeColor = System.Drawing.Color.Black;
            this.tips.Size = new System.Drawing.Size(1000, 500);
            this.tips.Font = new System.Drawing.Font("微软雅黑", 36F, System.Drawing.FontStyle.Bold);
            this.tips.Location = new System.Drawing.Point(100, 100);
            this.tips.BackColor = System.Drawing.Color.Transparent;
            this.tips.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // tips and tip are children of the picture box rather than the form, so their
            // Transparent background shows the picture behind them.
            this.ScreenLockPicture.Controls.Add(this.tips);
            this.ScreenLockPicture.Controls.Add(this.tip);
            this.seconds.BringToFront();
            this.tips.Visible = false;
            // Stretches the picture box to the primary screen's full bounds so it covers
            // everything under the topmost form.
            this.ScreenLockPicture.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            // The delegates must exist before the AddObserver calls below, because the first
            // controller callback passes them to BeginInvoke.
            this.onAuthFpTransResultDelegate = new LockScreen.OnAuthFpTransResultDelegate(this.onAuthFpTransResultDelegateMethod);
            this.onAuthFpTransTimeoutDelegate = new LockScreen.OnAuthFpTransTimeoutDelegate(this.onAuthFpTransTimeoutDelegateMethod);
            this.onNotifyDelegate = new LockScreen.OnNotifyDelegate(this.onNotifyDelegateMethod);
            this.onConnectStateChangeDelegate = new LockScreen.OnConnectStateChangeDelegate(this.onConnectStateChangeDelegateMethod);
            this.mBleState.Paint += new System.Windows.Forms.PaintEventHandler(this.mBleState_Paint);
            // Initial indicator image; after this, onConnectStateChangeDelegateMethod keeps it
            // current.
            if (ComController.Instance().IsDevConnected())
            {
                this.mBleState.Image = Resources.connect;
            }
            else
            {
                this.mBleState.Image = Resources.disconnect;
            }
            this.SetIsAuthed(false);
            ComController.Instance().AddObserver(this);
            TransController.Instance().AddObserver(this);
            // The designer leaves this timer disabled and Load runs once per instance, so this
            // toggle turns it on.
            this.prokilltimer.Enabled = !this.prokilltimer.Enabled;
            this.countdowntimer.Start();
            // Hides the taskbar window. Every path that leaves the lock passes SW_RESTORE to show it again,
            // so a new exit path has to do the same.
            Util.ShowWindow(Util.FindWindow("Shell_TrayWnd", null), Util.SW_HIDE);
            // Puts the brush-fingerprint prompt in the shared WarningWindow, owned by this form.
            WarningWindow.Instance().ShowWarning(Resources.BrushFingerprintToAuth, 1, this,0);
        }

        private void LockScreen_MouseMove(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        private void LockScreen_Activated(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Handles the answer to the yes/no prompt, and only while ReAuthCount is 1; any other key
        /// value, or any call at another count, does nothing.
        /// </summary>
        public void KeyClickYAndN(string keyvalue)
        {
            if (this.ReAuthCount == 1)
            {
                if (keyvalue == "Y")
                {
                    this.tips.Visible = false;
                    this.tip.Visible = true;
                    // If the device is absent, ReAuthCount stays 1, so the user can answer again
                    // after the scan; when connected it drops to 0, which restores one automatic
                    // retry.
                    if (ComController.Instance().IsDevConnected())
                    {
                        this.ReAuthCount = 0;
                        this.tip.Text = Resources.FingerPrinting;
                        TransController.Instance().RequestAuthFp();
                    }
                    else
                    {
                        this.tip.Text = Resources.OpenDevice;
                        ComController.Instance().StartScan();
                    }
                }
                else if (keyvalue == "N")
                {
                    // "N" leaves the lock without a fingerprint: it calls Util.LockWorkStation,
                    // then brings MainFunction back and returns control to it.
                    Util.LockWorkStation();
                    MainFunction.Instance().Show();
                    MainFunction.Instance().WindowState = System.Windows.Forms.FormWindowState.Normal;
                    Util.ShowWindow(Util.FindWindow("Shell_TrayWnd", null), Util.SW_RESTORE);
                    // This form unregisters before MainFunction registers, so controller callbacks
                    // stop reaching the form that is closing.
                    ComController.Instance().RemoveObserver(this);
                    TransController.Instance().RemoveObserver(this);
                    TransController.Instance().AddObserver(MainFunction.Instance());
                    ComController.Instance().AddObserver(MainFunction.Instance());
                    this.Close();
                    // These MainFunction updates run after Close, because they touch only
                    // MainFunction and the controllers.
                    if (ComController.Instance().IsDevConnected())
                    {
                        MainFunction.Instance().mBleState.Image = Resources.connect;
                        if (!MainFunction.Instance().IsAuthed())
                        {
                            TransController.Instance().RequestAuthFp();
                        }
                    }
                    else
                    {
                        MainFunction.Instance().mBleState.Image = Resources.disconnect;
                    }
                    Util.ShowWindow(Util.FindWindow("Shell_TrayWnd", null), Util.SW_RESTORE);
                }
            }
        }

        /// <summary>
        /// Clips the indicator to an ellipse the size of the control, then draws a 5-pixel
        /// light-green ring in a fixed 32×32 box on top of the image.
        /// </summary>
        private void mBleState_Paint(object sender, PaintEventArgs e)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddEllipse(0, 0, this.mBleState.Width, this.mBleState.Height);
            this.mBleState.Region = new Region(graphicsPath);
            Pen pen = new Pen(Color.LightGreen, 5f);
            Rectangle rectangle = new Rectangle(0, 0, 32, 32);
            Graphics graphics = e.Graphics;
            this.mBleState.CreateGraphics();
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.DrawEllipse(pen, rectangle);
        }

        /// <summary>
        /// Every 200 ms, scans the process list for a process named taskmgr or cmd. It asks the
        /// first match to close its main window and stops, so at most one process is handled per
        /// tick.
        /// </summary>
        private void prokilltimer_Tick(object sender, EventArgs e)
        {
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                // A process that exits after GetProcesses has no name any more (InvalidOperationException).
                string name; try { name = process.ProcessName; } catch (InvalidOperationException) { continue; }
                if (name == "taskmgr" || name == "cmd")
                {
                    process.CloseMainWindow();
                    process.Dispose();
                    break;
                }
            }
        }

        private void SetIsAuthed(bool authed)
        {
            this.mIsAuthed = authed;
        }

        private bool IsAuthed()
        {
            return this.mIsAuthed;
        }

        /// <summary>
        /// Code 1 is success and code 5 brings up the yes/no prompt straight away. Any other code
        /// retries once: with ReAuthCount 0 it becomes 1 and a new request goes out; a second
        /// failure with 1 shows the prompt and returns.
        /// </summary>
        public void onAuthFpTransResultDelegateMethod(int code)
        {
            Logger.WriteLine("MainFunction onAuthFpTransResult:{0}", code);
            if (code == 1)
            {
                // On success the taskbar comes back and the observers move to MainFunction, which
                // then starts its own fingerprint request if it is connected and not yet authed.
                Util.ShowWindow(Util.FindWindow("Shell_TrayWnd", null), Util.SW_RESTORE);
                TransController.Instance().RemoveObserver(this);
                ComController.Instance().RemoveObserver(this);
                MainFunction.Instance().Show();
                MainFunction.Instance().WindowState = System.Windows.Forms.FormWindowState.Normal;
                TransController.Instance().AddObserver(MainFunction.Instance());
                ComController.Instance().AddObserver(MainFunction.Instance());
                if (ComController.Instance().IsDevConnected())
                {
                    MainFunction.Instance().mBleState.Image = Resources.connect;
                    if (!MainFunction.Instance().IsAuthed())
                    {
                        TransController.Instance().RequestAuthFp();
                    }
                }
                else
                {
                    MainFunction.Instance().mBleState.Image = Resources.disconnect;
                }
                // Marks the form authed before closing, so a connect-state change handled
                // afterwards does not start another request.
                this.SetIsAuthed(true);
                this.Close();
            }
            else if (code == 5)
            {
                MainFunction.Instance().WarningWindowClickFlag = 15;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("点击‘是’将继续认证指纹，\n点击‘否’将进入登录界面", 2, this,0);
            }
            else
            {
                if (this.ReAuthCount != 0)
                {
                    // ReAuthCount is never incremented past 1, so each further failure brings up
                    // the prompt again.
                    if (this.ReAuthCount == 1)
                    {
                        MainFunction.Instance().WarningWindowClickFlag = 15;
                        WarningWindow.Instance().Dispose();
                        WarningWindow.Instance().ShowWarning("点击‘是’将继续认证指纹，\n点击‘否’将进入登录界面", 2, this,0);
                    }
                    return;
                }
                this.ReAuthCount = (byte)(this.ReAuthCount + 1);
                TransController.Instance().RequestAuthFp();
            }
        }

        /// <summary>
        /// On a timeout, the request is resent and the timeout warning is shown, but only when
        /// Util.CheckDongleAndDeviceConnect returns true for this form.
        /// </summary>
        public void onAuthFpTransTimeoutDelegateMethod()
        {
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                TransController.Instance().RequestAuthFp();
                LockScreenWarningWindow.Instance().ShowWarning(Resources.AuthFpTimeout, this, false);
            }
        }

        /// <summary>
        /// State 1 only switches the indicator to disconnected, and any state other than 0 or 1 is
        /// ignored. State 0 is where a scan started by the countdown or by "Y" ends up: it requests
        /// a fingerprint if the form is not yet authed.
        /// </summary>
        public void onConnectStateChangeDelegateMethod(byte state)
        {
            Logger.WriteLine("onConnectStateChangeDelegateMethod>>>>>>>>>>>>>>>>>>>>>>>>{0}", state);
            if (state == 1)
            {
                this.mBleState.Image = Resources.disconnect;
                return;
            }
            if (state == 0)
            {
                // Closes any open ConfirmButton dialog when the connection comes up.
                ConfirmButton.Instance().Close();
                this.mBleState.Image = Resources.connect;
                if (!this.IsAuthed())
                {
                    LockScreenWarningWindow.Instance().Close();
                    this.tip.Text = Resources.FingerPrinting;
                    TransController.Instance().RequestAuthFp();
                }
            }
        }

        /// <summary>
        /// The code argument is ignored; each notify disposes the ConfirmButton instance and shows
        /// it modally over the lock.
        /// </summary>
        public void onNotifyDelegateMethod(int code)
        {
            ConfirmButton.Instance().Dispose();
            ConfirmButton.Instance().ShowDialog(this);
        }

        /// <summary>
        /// Callbacks with empty bodies are required by the observer interfaces and do nothing on
        /// the lock screen.
        /// </summary>
        public void onComAdapt(bool success)
        {
        }

        /// <summary>
        /// Logs both MACs, then reacts only when the scanned MAC matches the one DeviceManager
        /// holds for the connected device. It stops the scan before connecting, using the stored
        /// device name.
        /// </summary>
        public void onLeScan(string name, byte[] mac, byte rssi)
        {
            Logger.WriteLine("LockScreen onLeScan");
            Logger.WriteLine("on scan mac:{0}", BitConverter.ToString(mac));
            Logger.WriteLine("saved mac:{0}", BitConverter.ToString(DeviceManager.Instance().GetConnectedDeviceMac()));
            if (Util.IsSameArray(mac, DeviceManager.Instance().GetConnectedDeviceMac()))
            {
                Logger.WriteLine("GetConnectedDeviceMac>>>>>>>>>>>>>>>>>>>>>>>>>>>>>success");
                ComController.Instance().StopScan();
                ComController.Instance().Connect(mac, DeviceManager.Instance().GetConnectedDeviceName());
                ComController.Instance().ConnectImp(mac);
            }
        }

        /// <summary>
        /// BeginInvoke queues the handler on the form's thread and returns at once, so controller
        /// code never waits for UI work.
        /// </summary>
        public void onConnectStateChange(byte state)
        {
            this.BeginInvoke(this.onConnectStateChangeDelegate, new object[] { state });
        }

        public void onDataRecv(byte[] data)
        {
        }

        public void onNotify(byte code)
        {
            this.BeginInvoke(this.onNotifyDelegate, new object[] { code });
        }

        public void onRequestDeviceStateTransSuccess(byte[] val)
        {
        }

        public void onRequestDeviceStateTransTimeout()
        {
        }

        public void onRequestGatherStateTransResult(byte code)
        {
        }

        public void onRequestGatherStateTransTimeout()
        {
        }

        public void onGatherFpPercent(int percent)
        {
        }

        public void onGatherFpTransTimeout()
        {
        }

        public void onGatherFpTransResult(int code, int index)
        {
        }

        /// <summary>
        /// Same pattern as the other forwarders: the work happens in
        /// onAuthFpTransTimeoutDelegateMethod on the form's thread.
        /// </summary>
        public void onAuthFpTransTimeout()
        {
            this.BeginInvoke(this.onAuthFpTransTimeoutDelegate);
        }

        public void onAuthFpTransResult(int code)
        {
            this.BeginInvoke(this.onAuthFpTransResultDelegate, new object[] { code });
        }

        public void onResetDeviceTransResult(int code)
        {
        }

        public void onResetDeviceTransTimeout()
        {
        }

        public void onModifyNickNameResult(int code)
        {
        }

        public void onModifyNickNameTransTimeout()
        {
        }

        public void onWritePassTransTimeout()
        {
        }

        public void onWritePassTransResult(int code, int index)
        {
        }

        public void onWritePassFinish(string url, string username, byte[] encryptedPass)
        {
        }

        public void onWriteUnTransTimeout()
        {
        }

        public void onWriteUnTransResult(int code)
        {
        }

        public void onWriteUnFinish(string url, string username, byte[] fp2)
        {
        }

        public void onReadPassTransTimeout()
        {
        }

        public void onReadPassTransResult(int code)
        {
        }

        public void onReadPassFinish(string url, string username, string password)
        {
        }

        public void onModifyPassTransTimeout()
        {
        }

        public void onModifyPassTransResult(int code)
        {
        }

        public void onModifyPassFinish(string url, string username, byte[] encryptedPass)
        {
        }

        public void onDeletePassTransTimeout()
        {
        }

        public void onDeletePassTransResult(string accountname, string url, string username, int code)
        {
        }

        public void onDumpTriadTransTimeout()
        {
        }

        public void onDumpTriadTransResult(int code)
        {
        }

        public void onDumpTriadFinish(List<Account> accounts)
        {
        }

        public void onUpgradeDevSoftTransResult(byte fileId, int code)
        {
        }

        public void onUpgradeDevSoftTransTimeout(byte fileId)
        {
        }

        public void onIncrementProgress()
        {
        }

        public void onSynDeviceInfoResult(int code)
        {
        }

        public void onSynDeviceInfoFinish(string deviceName, List<FPModuleName> fpModuleName)
        {
        }

        public void onSynDeviceInfoTransTimeout()
        {
        }

        public void onSetFPModuleNameResult(int code)
        {
        }

        public void onSetFPModuleNameTimeout()
        {
        }

        public void onDeleteFPTransResult(int code)
        {
        }

        public void onDeleteFPTransTimeout()
        {
        }

        /// <summary>
        /// Decrements first and then tests, so starting from 30 the zero branch runs on the 30th
        /// tick, about 30 seconds after load.
        /// </summary>
        private void countdowntimer_Tick(object sender, EventArgs e)
        {
            this.time--;
            if (this.time == 0)
            {
                this.seconds.Text = this.time.ToString();
                this.seconds.Visible = false;
                // If the device is connected, the request goes out now; otherwise a scan starts,
                // and onLeScan followed by a state of 0 requests it later.
                if (ComController.Instance().IsDevConnected())
                {
                    this.tip.Text = Resources.FingerPrinting;
                    TransController.Instance().RequestAuthFp();
                }
                else
                {
                    this.tip.Text = Resources.OpenDevice;
                    ComController.Instance().StartScan();
                }
                // The timer is running whenever this branch is reached, so the toggle stops it and
                // the countdown happens only once.
                this.countdowntimer.Enabled = !this.countdowntimer.Enabled;
            }
            this.seconds.Text = this.time.ToString();
        }

        /// <summary>
        /// A manual retry: clears both counters so the automatic retry allowance starts over,
        /// closes the warning and sends a new fingerprint request.
        /// </summary>
        public void ReBrush_Click(object sender, EventArgs e)
        {
            this.tip.Text = Resources.FingerPrinting;
            this.ReAuthCount = 0;
            this.NoFingerCount = 0;
            WarningWindow.Instance().WarningWindowClose();
            TransController.Instance().RequestAuthFp();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Leaves the lock without authentication, doing no observer hand-off to MainFunction.
            this.Close();
            Util.ShowWindow(Util.FindWindow("Shell_TrayWnd", null), Util.SW_RESTORE);
        }

        private void ScreenLockPicture_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The parameter lists match the delegate methods above, and BeginInvoke hands the boxed
        /// values in the object array to them.
        /// </summary>
        public delegate void OnAuthFpTransResultDelegate(int code);

        public delegate void OnAuthFpTransTimeoutDelegate();

        public delegate void OnConnectStateChangeDelegate(byte state);

        public delegate void OnNotifyDelegate(int code);
    }
}
