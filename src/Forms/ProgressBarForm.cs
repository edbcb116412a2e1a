/*
 * Shows a borderless modal progress dialog for device software upgrades and keeps one shared
 * instance of it, which Instance() rebuilds whenever the previous one is null or disposed.
 * Transfer callbacks arrive through the TransObserver members. onIncrementProgress queues each
 * step onto the UI thread with BeginInvoke, and there the bar, the done/max counter and the
 * percentage are updated. Upgrade results for file ids 2 and 3 chain into each other through
 * DeviceSoftUpdater, and a failure is reported in a WarningWindow owned by this form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NoPass.Observer;
using NoPass.Utils;
using NoPass.Data;



namespace NoPass.Forms
{
    public partial class ProgressBarForm : TransObserver
    {
        /// <summary>
        /// Number of increment steps handled so far. It counts calls, not the summed val, and
        /// starts at zero on each new instance.
        /// </summary>
        private int mIdx;
        /// <summary>
        /// Last counter text given to label1, in the form done/max.
        /// </summary>
        private string mProgressText;

        /// <summary>
        /// Private so that callers go through Instance(), which owns the single shared form.
        /// </summary>
        private ProgressBarForm()
        {
            InitializeComponent();
        }

        private void ProgressBarForm_Load(object sender, EventArgs e)
            {
                // Only label2's size and position depend on the language. A value containing both
                // en and cn takes the English branch, and any other value keeps the designer
                // layout.
                if (Utils.Util.Language.Contains("en"))
                   {
                    this.label2.Size = new System.Drawing.Size(230, 20);
                    this.label2.Location = new System.Drawing.Point(40, 13);

                   } 
                   else if (Utils.Util.Language.Contains("cn"))
                   {
                    this.label2.Size = new System.Drawing.Size(140, 17);
                    this.label2.Location = new System.Drawing.Point(58, 16);
                    }
            
                InfoPicture.Image = Properties.Resources.info;
                progressBar1.Style = ProgressBarStyle.Continuous;
                // These delegates are the targets that ShowProgressBar, CloseProgressBar and
                // onIncrementProgress pass to BeginInvoke, and they stay null until Load has run.
                incrementProgressDelegate = new IncrementProgressDelegate(this.IncrementProgressDelegateMethod);
                onUpgradeDevSoftTransResultDelegate = new OnUpgradeDevSoftTransResultDelegate(this.onUpgradeDevSoftTransResultMethod);
                showDelegate = new ShowDelegate(this.showDelegateMethod);
                closeDelegate = new CloseDelegate(this.closeDelegateMethod);
            }

        public delegate void IncrementProgressDelegate(int val);

        public delegate void OnUpgradeDevSoftTransResultDelegate(byte fileId, int code);

        public delegate void ShowDelegate();

        public delegate void CloseDelegate();


        /// <summary>
        /// Call with a positive max before the first increment, because
        /// IncrementProgressDelegateMethod divides by Maximum. The counter keeps the current mIdx,
        /// so a fresh form set to 8 shows 0/8.
        /// </summary>
        public void SetMax(int max)
        {
            progressBar1.Maximum = max;
            mProgressText = mIdx + "/" + max;
            label1.Text = mProgressText;
        }

        
        public void IncrementProgressBy(int val)
        {
            // Update() repaints the bar at once rather than waiting for the next paint message.
            progressBar1.Increment(val);
            progressBar1.Update();
        }

        /// <summary>
        /// Runs on the UI thread through onIncrementProgress. The percentage uses integer division:
        /// with Maximum 8, the third call gives 3*100/8 = 37%, and the label reads 100% only when
        /// mIdx reaches Maximum.
        /// </summary>
        public void IncrementProgressDelegateMethod(int val)
        {
            IncrementProgressBy(val);
            mIdx++;
            mProgressText = mIdx + "/" + progressBar1.Maximum;
            Percent.Text = (mIdx * 100 / progressBar1.Maximum) + @"%";
            label1.Text = mProgressText;
        }
        public void onUpgradeDevSoftTransResultMethod(byte fileId,int code)
        {
            // Any code other than 32 counts as a failed upgrade. The current warning window is
            // disposed first, then the failure warning is shown with this form as its owner.
            if (code != 32)
            {
                Logger.WriteLine("Upgrade dev soft fail!!!");
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Properties.Resources.UpgradeFailed, 0, this, 2000);
                return;
            }
            // Files 3 and 2 chain. After one succeeds, its version is synced and the other file is
            // updated only if NeedUpdate reports that it needs it, so a run covers both files or
            // just one. Any other fileId does nothing.
            if (fileId == 3)
            {
                DeviceSoftUpdater.Instance().SyncVerToRemote(3);
                if (DeviceSoftUpdater.Instance().NeedUpdate((byte)2))
                    DeviceSoftUpdater.Instance().update(2);
            }
            else if (fileId == 2)
            {
                DeviceSoftUpdater.Instance().SyncVerToRemote(2);
                if (DeviceSoftUpdater.Instance().NeedUpdate((byte)3))
                    DeviceSoftUpdater.Instance().update(3);
            }
            
        }
        

        private static ProgressBarForm instance;

        /// <summary>
        /// Builds a new form when none exists or the last one was disposed. The Dispose override
        /// also clears instance when it closes a modal dialog, so the next call gets a fresh form.
        /// </summary>
        public static ProgressBarForm Instance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new ProgressBarForm();
            }
            return instance;
        }

        public ProgressBarForm.IncrementProgressDelegate incrementProgressDelegate;
        public ProgressBarForm.OnUpgradeDevSoftTransResultDelegate onUpgradeDevSoftTransResultDelegate;
        public ProgressBarForm.ShowDelegate showDelegate;
        public ProgressBarForm.CloseDelegate closeDelegate;

        /// <summary>
        /// Goes through the Dispose override, which closes a form shown modally instead, so that
        /// ShowDialog returns and the owner is enabled again.
        /// </summary>
        private void closeDelegateMethod()
        {
            Dispose();
        }

        private void showDelegateMethod()
        {
            this.ShowDialog(MainFunction.Instance());
        }

        /// <summary>
        /// ShowDialog blocks its thread until the dialog closes. From another thread the call is
        /// therefore queued with BeginInvoke and this method returns at once. The owner is the
        /// MainFunction form.
        /// </summary>
        public void ShowProgressBar()
        {
            if (InvokeRequired)
            {
                BeginInvoke(showDelegate);
            }
            else
            {
                this.ShowDialog(MainFunction.Instance());
            }
        }

        /// <summary>
        /// Follows the same thread rule as ShowProgressBar. On the UI thread, Dispose ends the
        /// modal loop through the override.
        /// </summary>
        public void CloseProgressBar()
        {
            if (InvokeRequired)
            {
                BeginInvoke(closeDelegate);
            }
            else
            {
                Dispose();
            }
        }

        /// <summary>
        /// Most TransObserver callbacks are left empty here; onIncrementProgress is the only one
        /// this form acts on.
        /// </summary>
        public void onComAdapt(bool success)
        {
        }

        public void onLeScan(string name, byte[] mac, byte rssi)
        {
        }

        public void onConnectStateChange(byte state)
        {
        }

        public void onDataRecv(Byte[] data)
        {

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

        public void onAuthFpTransTimeout()
        {
        }

        public void onAuthFpTransResult(int code)
        {
        }

        public void onWritePassTransTimeout()
        {
        }

        public void onWritePassTransResult(int code, int index)
        {

        }

        public void onWritePassTransResult(byte[] code)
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

        /// <summary>
        /// A step is dropped while the window handle does not yet exist, because BeginInvoke needs
        /// a handle. Each step advances the bar by 1.
        /// </summary>
        public void onIncrementProgress()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(incrementProgressDelegate, (int)1);
            }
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
    }
}
