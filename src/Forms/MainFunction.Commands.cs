/*
 * Handles the main window's menu commands and the result callbacks for fingerprint authentication,
 * fingerprint enrollment, password reads and password edits. Most click handlers set
 * WarningWindowClickFlag and some action flags, then dispose the shared WarningWindow and show a
 * new prompt, or send a request through TransController. Password reads start GetPassWord on a
 * background thread, which posts getPassWordDelegate back to the UI thread. The flags isCopyPass,
 * isRun, isEdit and isEditSelect, set before a read, decide in onReadPassFinishDelegateMethod
 * whether the text is copied, used to open a page, shown, or put into an edit dialog. In the
 * gather, read and modify result methods, code 32 skips the failure handling.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.CustomView;
using NoPass.Data;
using NoPass.Observer;
using System.Diagnostics;
using mshtml;
using System.Runtime.InteropServices;

namespace NoPass.Forms
{
    public partial class MainFunction : shadow.SkinMain, ComObserver, TransObserver
    {
        /// <summary>
        /// Highlights chosen paragraphs of the Directions text, fills in the version labels and
        /// shows them, then offers a device update when one is needed.
        /// </summary>
        private void About_Click(object sender, EventArgs e)
        {
            // Splitting drops the newline separators and any empty lines, so segment lengths alone
            // no longer give character positions in Directions.Text. The offsets below add the
            // dropped separator characters back. The text must yield at least 12 non-empty
            // segments, or the indexing below throws.
            string[] textArray = this.Directions.Text.Split(new string[] { "\n\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            this.SetDirectionText(0, textArray[0].Length);
            // Segment 6 starts after segments 0 through 5 plus the 11 separator characters between
            // them. For example, with six segments of length 10 it starts at 71.
            int start = (((((textArray[0].Length + textArray[1].Length) + textArray[2].Length) + textArray[3].Length) + textArray[4].Length) + textArray[5].Length) + 11;
            this.SetDirectionText(start, textArray[6].Length);
            // Segment 9 follows segments 6, 7 and 8 plus 5 separator characters. The second offset
            // below adds 3 characters between segments 9, 10 and 11.
            start = (((start + textArray[6].Length) + textArray[7].Length) + textArray[8].Length) + 5;
            this.SetDirectionText(start, textArray[9].Length);
            start = ((start + textArray[9].Length) + textArray[10].Length) + 3;
            this.SetDirectionText(start, textArray[11].Length);
            // Builds "L<ver3>.<ver2>R<M0>.<M4>" after the prefix text. For example, values 1, 4, 2
            // and 7 give "L1.4R2.7".
            this.HardwareVersion.Text = NoPass.Properties.Resources.HardwareVersionText + "L" + DeviceSoftUpdater.Instance().getLocalDevVer(3) + "." + DeviceSoftUpdater.Instance().getLocalDevVer(2) + "R" + DeviceSoftUpdater.Instance().getM0Ver() + "." + DeviceSoftUpdater.Instance().getM4Ver();
            this.SoftwareVersion.Text = NoPass.Properties.Resources.SoftwareVersionText + NoPass.Properties.Resources.Version;
            this.WarningWindowClickFlag = 10;
            this.Directions.Visible = true;
            this.HardwareVersion.Visible = true;
            this.SoftwareVersion.Visible = true;
            // Here the update is only offered, so isAutoUpdata is false. Update() sets it true and
            // starts the upgrade without asking.
            if (DeviceSoftUpdater.Instance().NeedUpdate())
            {
                this.isAutoUpdata = false;
                this.mIsUpdate = true;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.UpdateYesOrNo, 2, this, 0);
            }
        }

        private void LockScreen_Click(object sender, EventArgs e)
        {
        }
        
        //恢复出厂设置
        private void Reset_Click(object sender, EventArgs e)
        {
            // Each command in this file tags its prompt with its own WarningWindowClickFlag value.
            // Reset uses 14, About 10, Synchrony 11, Recovery 12, delete 2 and fingerprint
            // re-entry 1.
            this.glassBack.ShowWaitingPanel();
            this.WarningWindowClickFlag = 14;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning("是否恢复出厂设置？", 2, this, 0);
        }
        
        /// <summary>
        /// Data recovery needs a connected dongle and device. It also needs a backup device record
        /// for which HasFp2 is true. Without that record, only the 2000-duration DataRecovery
        /// notice is shown and no question is asked.
        /// </summary>
        private void Recovery_Click(object sender, EventArgs e)
        {
            if (!Util.CheckDongleAndDeviceConnect(this))    return;

            // Recoverdata and flag 12 are set before the backup check, so they stay set even when
            // the method leaves early with the notice.
            this.Recoverdata = true;
            this.WarningWindowClickFlag = 12;

            if (!DeviceManager.Instance().HasFp2(Util.DeviceFileType.BackupDevice))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.DataRecovery, 0, this, 2000);
                return;
            }

            if (Util.CheckDongleAndDeviceConnect(this))
            {
                this.glassBack.ShowWaitingPanel();
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.RecoveryDataYesOrNo, 2, this, 0);
            }
        }

        /// <summary>
        /// Sets the same flag value (11) that Synchrony_Click uses for its prompt.
        /// </summary>
        public void CoverBack()
        {
            this.WarningWindowClickFlag = 11;
        }

        private void Synchrony_Click(object sender, EventArgs e)
        {
            this.glassBack.ShowWaitingPanel();
            // Clears the search results. While searchItem is non-empty, deleteData maps selected
            // rows through it instead of through the category lists.
            this.searchItem.Clear();

            if (!Util.CheckDongleAndDeviceConnect(this)) return;

            this.WarningWindowClickFlag = 11;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.SynchronyTextYesOrNo, 2, this, 0);

        }

        /// <summary>
        /// Prepares the fingerprint re-entry view before the question is shown. It resets the
        /// prompt text and colour, shows the finger controls, and draws the fingerprint outline in
        /// light gray.
        /// </summary>
        private void ReFingerprint_Click(object sender, EventArgs e)
        {
            if (!Util.CheckDongleAndDeviceConnect(this))    return;

            this.ReFingerprint = true;
            this.WarningWindowClickFlag = 1;

            PlaceFinger.ForeColor = Color.FromArgb(55, 87, 152);
            this.PlaceFinger.Text = NoPass.Properties.Resources.PlaceFingerText;
            this.FingerPicture.Visible = true;
            this.PlaceFinger.Visible = true;
            this.MoveFinger.Visible = true;
            this.Tips.Visible = true;

            FPLineData.Instance().drawGroup0(this.FingerPicture.CreateGraphics(), Color.LightGray);

            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.ReFingerprint, 2, this, 0);
        }
        
        /// <summary>
        /// Runs on the UI thread through BeginInvoke. If the secret is already on screen, it reuses
        /// it; otherwise it asks the device to read it.
        /// </summary>
        public void getPassWordDelegateMethod()
        {
            this.isAlreadyRead = false;

            // The eight-bullet mask means the value has not been read yet. Any other text in
            // showPassword counts as read. showInfo counts only for important-info items (infotype
            // 2 or favoritesFlag 3).
            if (showPassword.Text != "●●●●●●●●" ||
                (showInfo.Text != "●●●●●●●●" && (infotype == (byte)2 || favoritesFlag == (byte)3)))
            {
                this.isAlreadyRead = true;
                // Reuses the displayed text only for copy or run requests. It passes showInfo for
                // important info and showPassword for everything else, so the device is not asked
                // again.
                if (isCopyPass || isRun) onReadPassFinishDelegateMethod(infotype == 2 || favoritesFlag == 3 ? showInfo.Text : showPassword.Text);
            }
            else
            {
                // When isAuth is 1 the read needs a fingerprint on the device. A waiting panel and
                // a notice with a 20000 duration are shown instead of the spinner.
                if (isAuth == (byte)1)
                {
                    TransController.Instance().ReadPass(selectItemIndex, (byte)0);
                    glassBack.ShowWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("请刷指纹认证", 0, this, 20000);
                }
                else
                {
                    TransController.Instance().ReadPass(selectItemIndex, (byte)0);
                    Transparent.Instance().ShowRotation(this);
                }
            }
        }

        /// <summary>
        /// Thread entry for the copy, view and run handlers. It only posts getPassWordDelegate to
        /// the form's UI thread, because that delegate reads and changes controls.
        /// </summary>
        private void GetPassWord()
        {
            this.BeginInvoke(this.getPassWordDelegate);
        }

        /// <summary>
        /// Fills the shared UserOrURLData entry and appends it to URLInfo. The URL is stored with a
        /// leading "1", so "abc" is kept as "1abc".
        /// </summary>
        private void AddWebInfoToDatAndDevice(string title,string url,string username,string password)
        {
            UserOrURLData.ApplicationName = title;
            UserOrURLData.UserName = username; 
            UserOrURLData.URL = "1" + url;
            URLInfo.Add(UserOrURLData);
        }

        /// <summary>
        /// Clipboard.SetText throws on a null or empty string, so SelectUserName must hold text
        /// here. The same holds for selectItemUrl in the two URL copy handlers.
        /// </summary>
        private void CopyUsernameToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.SelectUserName);
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.CopyUsernameToClipboard+"\n"+this.SelectUserName, 0, this, 2000);
        }

        private void CopyPasswordToClipboard_Click(object sender, EventArgs e)
        {
            if (!Util.CheckDongleAndDeviceConnect(this))
                return ;

            // isCopyPass with isRun false makes onReadPassFinishDelegateMethod put the secret on
            // the clipboard instead of showing it.
            this.isRun = false;
            this.isCopyPass = true;

            (new Thread(new ThreadStart(this.GetPassWord))
            {
                IsBackground = true
            }).Start();

            // The spinner is shown for every item type except type 3.
            if (this.type != 3)
            {
                Transparent.Instance().ShowRotation(this);
            }
        }

        /// <summary>
        /// With isCopyPass and isEdit left unset, the read secret ends up in showPassword or
        /// showInfo.
        /// </summary>
        private void ViewPassword_Click(object sender, EventArgs e)
        {
            if (!Util.CheckDongleAndDeviceConnect(this)) return;

            this.isRun = false;

            (new Thread(new ThreadStart(this.GetPassWord)) { IsBackground = true }).Start();

            if (this.type != 3)
            {
                Transparent.Instance().ShowRotation(this);
            }
        }

        private void CopyAccount_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.selectItemUrl);
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.CopyUsernameToClipboard + "\n" + this.selectItemUrl, 0, this, 2000);
        }

        public void ShowRotation()
        {
            Transparent.Instance().ShowRotation(this);
        }

        /// <summary>
        /// Deletes every selected row from the device, one request at a time. It waits for each
        /// reply before sending the next.
        /// </summary>
        private void deleteData()
        {
            int i = 0;
            dataItemIndex.Clear();
            deleteSuccessCount = 0;

            // Two passes are needed. All selected rows are first turned into device indexes,
            // because each delete changes the lists the row positions refer to.
            for (int j = 0; j < infoList.SelectedItems.Count; ++j)
            {
                // While a search is shown, a selected row is a position in searchItem; otherwise
                // in the list of the current category. It is mapped to the device's own item index.
                if (searchItem.Count != 0)
                {
                    this.dataItemIndex.Add((int)this.searchItem[infoList.SelectedItems[j].Index].index);
                }
                else if (this.infotype == 0)
                {
                    this.dataItemIndex.Add((int)this.WebInfo[infoList.SelectedItems[j].Index].index);
                }
                else if (this.infotype == 1)
                {
                    this.dataItemIndex.Add((int)this.APPInfo[infoList.SelectedItems[j].Index].index);
                }
                else if (this.infotype == 2)
                {
                    this.dataItemIndex.Add((int)this.ImportantInfo[infoList.SelectedItems[j].Index].index);
                }
                else
                {
                    this.dataItemIndex.Add((int)this.FavoritesInfo[infoList.SelectedItems[j].Index].index);
                }
                
                // Holds the total number of selected items once the loop ends.
                this.deleteSelectCount = (byte)dataItemIndex.Count;

            }

            foreach (var index in dataItemIndex)
            {
                ++i;
                // A fresh event per item. WaitOne blocks this thread until the event is signalled,
                // so the selected item, list and search fields below stay valid for the reply to
                // this request.
                autoEvent = new AutoResetEvent(false);
                this.isDeletePass = true;
                this.selectItemIndex = (byte)index;
                // FindIndex gives -1 when the index is not in the current category list.
                // selectSearchIndex is -1 whenever no search is shown.
                this.selectListIndex = (infotype == 0 ? WebInfo : infotype == 1 ? APPInfo : infotype == 2 ? ImportantInfo : FavoritesInfo).FindIndex(p => p.index == index);
                this.selectSearchIndex = searchItem.FindIndex(p => p.index == index);
                TransController.Instance().DeletePass((byte)this.selectType, (byte)index);
                autoEvent.WaitOne();
            }
        }

        private void Delete1_Click(object sender, EventArgs e)
        {
            if (!Util.CheckDongleAndDeviceConnect(this)) return;
            this.WarningWindowClickFlag = 2;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.ConfirmDelete, 2, this, 0);
        }

        private void CopyURLToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.selectItemUrl);
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning("已复制网址到剪切板\n" + this.selectItemUrl, 0, this, 2000);
        }

        /// <summary>
        /// Clears cookies, then reads the password so that onReadPassFinishDelegateMethod can hand
        /// the credentials over and open the selected URL.
        /// </summary>
        private void Run_Click(object sender, EventArgs e)
        {
            this.isRun = true;
            Util.CleanCookie();
            this.CopyViewFlag = 3;
            (new Thread(new ThreadStart(this.GetPassWord))
            {
                IsBackground = true
            }).Start();

        }

        /// <summary>
        /// Animates the PlaceFinger label. It slides left out of view, re-enters from the right
        /// edge with PlaceUpFingerText, and stops when it reaches the centre again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Trace with form width 400 and label width 100, so the centre is 150. Ticks move Left
            // from 150 to 0, then to -150. Next it jumps to 400, then moves to 275, then to 150,
            // where the timer is toggled off.
            if (this.PlaceFinger.Left > -this.PlaceFinger.Width && this.PlaceFinger.Left <= this.Width / 2 - this.PlaceFinger.Width / 2)
            {
                // Moves left by one centre offset, (400-100)/2 = 150 in the example.
                this.PlaceFinger.Left = this.PlaceFinger.Left - (this.Width - this.PlaceFinger.Width) / 2;
            }
            else if (this.PlaceFinger.Left < -this.PlaceFinger.Width)
            {
                this.PlaceFinger.Left = this.Width;
                this.PlaceFinger.Text = this.PlaceUpFingerText;
            }
            else if (this.PlaceFinger.Left >= (this.Width - this.PlaceFinger.Width) / 2)
            {
                // Moves left by half the distance between the right edge and the centre column,
                // (400-150)/2 = 125 in the example. This takes two ticks from 400 to exactly 150.
                this.PlaceFinger.Left = this.PlaceFinger.Left - (this.Width - (this.Width - this.PlaceFinger.Width) / 2) / 2;
                if (this.PlaceFinger.Left == (this.Width - this.PlaceFinger.Width) / 2)
                {
                    this.timer1.Enabled = !this.timer1.Enabled;
                }
            }
        }

        /// <summary>
        /// Fetches the stored web entries through Util.GetStoredWebData into unmanaged memory. It
        /// copies count entries back into managed structs and adds them to WebInfoStored.
        /// </summary>
        public void GetWebStoredData()
        {
            // Holds at most 500 entries, so only a returned count up to 500 fits.
            Utils.Struct.WebInfo[] WebInf = new Utils.Struct.WebInfo[500];
            int count = 0;

            for (int i = 0; i < WebInf.Length; i++)
            {
                WebInf[i] = new Utils.Struct.WebInfo();
            }

            IntPtr[] info = new IntPtr[1];
            info[0] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Utils.Struct.WebInfo)) * 2);
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Utils.Struct.WebInfo)) * WebInf.Length);
            // Writes the address of the info[0] buffer into the first pointer-sized slot of ptr
            // before the call.
            Marshal.Copy(info, 0, ptr, 1);

            Util.GetStoredWebData(ptr, ref count);

            if (count != 0)
            {
                // Entry i is read at ptr + i * SizeOf(WebInfo). With a 200-byte struct, entry 3
                // starts 600 bytes in.
                for (int i = 0; i < count; i++)
                {
                    // ToInt64 keeps the full address in both 32-bit and 64-bit processes.
                    WebInf[i] = (Utils.Struct.WebInfo)Marshal.PtrToStructure((IntPtr)(ptr.ToInt64() + i * Marshal.SizeOf(typeof(Utils.Struct.WebInfo))), typeof(Utils.Struct.WebInfo));
                }

                WebInfoStored.Instance().AddItems(WebInf, count);
            }
        }

        /// <summary>
        /// Starts the device upgrade without a prompt when one is needed. Otherwise, if stroedcount
        /// is non-zero, it adds the pending infos entries to WebInfoStored.
        /// </summary>
        public void Update()
        {
            if (DeviceSoftUpdater.Instance().NeedUpdate())
            {
                this.mIsUpdate = true;
                this.UpgradeData = true;
                this.isAutoUpdata = true;
                this.TriggerUpgradeDevSoft();

            }
            else
            {
                if (stroedcount != 0)
                {
                    this.glassBack.ShowWaitingPanel();
                    WebInfoStored.Instance().AddItems(infos, stroedcount);
                }             
            }
        }
        /// <summary>
        /// Code 1 unlocks the main window and starts syncing device info. Every other code sets
        /// flag 5 and asks for another attempt: code 5 gets its own message, and all others get the
        /// generic failure text.
        /// </summary>
        public void onAuthFpTransResultMethod(int code)
        {
            Logger.WriteLog("指纹认证返回码：" + code);
            Logger.WriteLine("MainFunction onAuthFpTransResult:" + code);
            if (code == 1)
            {
                // Adds the minimise, maximise and close images to the form's controls.
                this.Controls.Add(minPic);
                this.Controls.Add(maxPic);
                this.Controls.Add(closePic);
                SetIsAuthed(true);
                RecordDeviceInfo();
                lockSoftware.Visible = false;

                // isAutoSynFP is set before SynDeviceInfo is called. The old spinner window is
                // disposed before a new spinner is shown.
                this.isAutoSynFP = true;
                TransController.Instance().SynDeviceInfo();
                Transparent.Instance().Dispose();
                Transparent.Instance().ShowRotation(this);
                BatteryPercent.BackColor = Color.FromArgb(55, 87, 152);
                deviceName.Text = "设备名：" + DeviceManager.Instance().GetConnectedDeviceName();

            }
            else
            {
                this.WarningWindowClickFlag = 5;

                if (code == 5)
                {
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.BrushFingerprintToAuth, 2, this, 0);
                }
                else
                {
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.AuthFailTryAgainTip, 2, this, 0);
                }
            }
        }

        /// <summary>
        /// Prompts for a retry only while the dongle and device are still connected.
        /// </summary>
        public void onAuthFpTransTimeoutMethod()
        {
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                this.WarningWindowClickFlag = 5;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.AuthFpTimeout, 2, this, 0);
            }
        }

        /// <summary>
        /// Handles the end of a fingerprint enrollment. Code 32 stores the new template under a
        /// name built from index; any other code resets the drawings and asks the user to try
        /// again.
        /// </summary>
        public void onGatherFpTransResultmMethod(int code, int index)
        {
            FPPercentCount = 0;
            if (code == 32)
            {
                this.isGatherFP = false;
                AddFP.Instance().Close();
                FPModuleName FPModuleNa = new FPModuleName();
                FPModuleNa.index = index;
                // The name is the resource prefix followed by the slot number. For example, index
                // 3 gives the prefix plus "3".
                FPModuleNa.name = Properties.Resources.FPModuleName + index;
                FPName.Add(FPModuleNa);
                Util.FPModuleSave(Properties.Resources.FPModuleName + index, index);

                addItemToFPManage(Properties.Resources.FPModuleName+ index);

                // The first enrollment on this path switches the view from the enrollment controls
                // to the device panel. It makes the connected device the current one and then
                // requests fingerprint authentication.
                if (!Search.Instance().isGatherFP)
                {
                    Search.Instance().isGatherFP = true;
                    currentDevice.Visible = true;
                    LOCK.Visible = true;
                    mBleState.Visible = true;
                    ulockTips.Visible = true;
                    FPPic.Visible= false;
                    FPTips.Visible = false;
                    placeFP.Visible = false;
                    switchDevice.Visible = true;
                    switchDevice.Text = "切换设备";
                    if (DeviceManager.Instance().IsSwitchUserState())
                    {
                        // The backup calls run before UpdateDevice replaces the current-device
                        // record below.
                        DeviceManager.Instance().BackupDeviceInfo();
                        Util.BackupUserData();
                    }
                    DeviceManager.Instance().GenerateUN(DeviceManager.Instance().GetConnectedDeviceMac());
                    Device tmp = new Device(DeviceManager.Instance().GetConnectedDeviceName(),
                                 DeviceManager.Instance().GetConnectedDeviceMac(),
                                 DeviceManager.Instance().GetUNStrFromNewDev(),
                                 (byte[])null, 80, (byte[])null);
                    DeviceManager.Instance().UpdateDevice(Util.DeviceFileType.CurrentDevice, tmp);
                    DeviceManager.Instance().SetIsSwitchUserState(false);
                    TransController.Instance().RequestAuthFp();
                   
                }

                currentDevice.Text = "当前设备：" + DeviceManager.Instance().GetConnectedDeviceName();
                this.glassBack.CloseWaitingPanel();
                WarningWindow.Instance().Dispose();
                return;
            }

            // A failed or unexpected code redraws every fingerprint outline in light gray. FPPic
            // is included only while the first enrollment has not finished.
            if (!Search.Instance().isGatherFP)
            {
                FPLineData.Instance().drawGroup0(this.FPPic.CreateGraphics(), Color.LightGray);
                placeFP.ForeColor = FormConstUtil.inBlue;
                this.placeFP.Text = NoPass.Properties.Resources.PlaceFingerText;
            }

            FPLineData.Instance().drawGroup0(this.FingerPicture.CreateGraphics(), Color.LightGray);
            AddFP.Instance().PlaceFinger.Text = NoPass.Properties.Resources.PlaceFingerText;
            AddFP.Instance().PlaceFinger.ForeColor = FormConstUtil.inBlue;
            FPLineData.Instance().drawGroup0(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray);
            this.WarningWindowClickFlag = 1;
            this.WindowTypeFlag = true;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.PrintFpFailed, 2, this, 0);
        }

        /// <summary>
        /// Unlike the result handler, this resets only the FingerPicture outline. The timeout
        /// message is shown only while still connected.
        /// </summary>
        public void onGatherFpTransTimeoutMethod()
        {
            Logger.WriteLine("onGatherFpTransTimeoutMethod>>>>>>>>>>>>>>>>>>>>>>>>>>");
            FPLineData.Instance().drawGroup0(this.FingerPicture.CreateGraphics(), Color.LightGray);
            this.WarningWindowClickFlag = 1;

            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.PrintFpTimeout, 2, this,0);
            }
        }

        /// <summary>
        /// Failure path of a password read; code 32 leaves early. The waiting window is kept while
        /// isCircle is true.
        /// </summary>
        public void onReadPassTransResultMehtod( int code)
        {
            selectPassword = "";
            if (!this.isCircle)
            {
                Transparent.Instance().CloseWaitingWindow();
            }
            WarningWindow.Instance().Dispose();
            
            if (code == 32)
            {
                return;
            }

            isCopyPass = false;
            isRun = false;
            // With two-step verification, isAuth flips between 0 and 1 on each failure. Any other
            // value is left alone.
            if (isTwoVerify)
            {
                if (isAuth == (byte)0)
                {
                    isAuth = (byte)1;
                }
                else if (isAuth == (byte)1)
                {
                    isAuth = (byte)0;
                }
            }
            glassBack.CloseWaitingPanel();
            Logger.WriteLine("get password fialed>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            Transparent.Instance().CloseWaitingWindow();
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.ReadPasswordFailed, 0, this, 2000);

        }

        /// <summary>
        /// Takes object so it matches the ParameterizedThreadStart signature; ToString gives the
        /// password text back. It fills the page login with the title of the selected URLInfo
        /// entry, that entry's user name and the password.
        /// </summary>
        private void FillBackData(object password)
        {
            AppWebInfo curInfo;

            do
            {
                curInfo = URLInfo[selectListIndex];
                
                if (Util.GetWebTitle(curInfo.URL) != "0")
                {
                    break;
                }
            } while (true);

            SelectAccount = Util.GetWebTitle(URLInfo[selectListIndex].URL);

            Util.BackFillData(SelectAccount, URLInfo[selectListIndex].UserName, password.ToString());
        }

        /// <summary>
        /// Decides by the flags what happens to the read secret. Copy returns right after copying;
        /// otherwise it is shown or used to open a page, and when isEdit is set it goes to an edit
        /// dialog or a modify request.
        /// </summary>
        public void onReadPassFinishDelegateMethod(string password)
        {

            selectPassword = password;

            if (isCopyPass)
            {
                // Web and app passwords and important info are copied the same way; only the label
                // in the message differs. If neither type matches, nothing is copied and
                // copyInfoName keeps its previous text.
                if (infotype == (byte)0 || infotype == (byte)1 || favoritesFlag == (byte)1 || favoritesFlag == (byte)2)
                {
                    copyInfoName = "密码";
                    Clipboard.SetText(password);
                }
                else if (infotype == (byte)2 || favoritesFlag == (byte)3)
                {
                    copyInfoName = "重要信息";
                    Clipboard.SetText(password);
                }

                isCopyPass = false;

                Transparent.Instance().CloseWaitingWindow();
                glassBack.CloseWaitingPanel();
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(copyInfoName + "已复制到剪切板", 0, this, 1000);
                return;

            }
            else
               if (!isEdit)
               {
                  glassBack.CloseWaitingPanel();

                  if (infotype == (byte)0 || infotype == (byte)1 || favoritesFlag == (byte)1 || favoritesFlag == (byte)2)
                  {
                      if (isRun == true)
                      {
                          Transparent.Instance().CloseWaitingWindow();

                          // The shared text is prefixed with its own length. User "bob" with
                          // password "pw" gives "UserName:bobPassWord:pw", which has 23
                          // characters, so "23UserName:bobPassWord:pw" is written.
                          string SaveString = "UserName:" + SelectUserName + "PassWord:" + password;
                          Util.WriteDataToShare(SaveString.Length + SaveString);
                          //Creat a new process to open a specified URL. But if iexplore.exe is running, it will be always at the top of bottom,
                          //rather than running the new process.
                          Process[] processByName = Process.GetProcessesByName("iexplore");

                          // With Internet Explorer already running, the URL goes to the shell's
                          // default handler. Otherwise IEXPLORE.EXE is started with the URL as its
                          // argument.
                          if (processByName.Length > 0)
                          {
                              Process.Start(selectItemUrl);
                          }
                          else
                          {
                              Process.Start("IEXPLORE.EXE", selectItemUrl);
                          }
                          isRun = false;

                      }
                      else
                      {
                          showPassword.Text = password;
                      }
                  }
                  else if (infotype == (byte)1 || favoritesFlag == (byte)2)
                  {
                      showPassword.Text = password;
                  }
                  else if (infotype == (byte)2 || favoritesFlag == (byte)3)
                  {
                      // Keeps the important text masked in the box even though the real value is
                      // now loaded.
                      showInfo.PasswordChar = '●';
                      this.showInfo.UseSystemPasswordChar = true;
                      showInfo.Text = password;
                  }
              }

             if (isEdit)
             {
                 // isEditSelect opens the edit dialog for the item type with the secret filled in.
                 // Otherwise the secret is sent back unchanged through ModifyPass with
                 // modifyItemIndex and modifyUrl.
                 if (isEditSelect)
                 {
                     if (infotype == (byte)0 || favoritesFlag == (byte)1)
                     {
                         WEB.Instance().passwordText.Text = password;
                         WEB.Instance().ShowDialog(this);
                     }
                     else if (infotype == (byte)1 || favoritesFlag == (byte)2)
                     {
                         APP.Instance().passwordText.Text = password;
                         APP.Instance().ShowDialog(this);
                     }
                     else if (infotype == (byte)2 || favoritesFlag == (byte)3)
                     {
                         Important.Instance().infoText.Text = password;
                         Important.Instance().ShowDialog(this);
                     }

                 }
                 else
                 {
                     isEdit = false;
                     TransController.Instance().ModifyPass(modifyItemIndex, modifyUrl, "", password);
                     if (!isCircle)
                     {
                         Transparent.Instance().ShowRotation(this);
                     }
                 }
             }

        }

        /// <summary>
        /// Clears the copy and run flags so the next read starts clean. The timeout notice is shown
        /// only while still connected.
        /// </summary>
        public void onReadPassTransTimeoutDelegateMethod()
        {
            isCopyPass = false;
            isRun = false;
            glassBack.CloseWaitingPanel();
            Transparent.Instance().CloseWaitingWindow();
            glassBack.CloseWaitingPanel();
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.ReadPasswordTimeout, 0, this, 2000);
            }
        }

        /// <summary>
        /// Code 32 counts as a saved change. It bumps the local sync data version and persists it,
        /// so 7 becomes 8.
        /// </summary>
        public void onModifyPassTransResultDelegateMethod(int code)
        {
            Transparent.Instance().CloseWaitingWindow();
            if (code == 32)
            {
                glassBack.CloseWaitingPanel();
                this.isEdit = false;
                localSynDataVersion++;
                Util.SaveSynDataVersion(localSynDataVersion);
                return;
            }

            // Other codes flip isAuth between 0 and 1 under two-step verification, set
            // DataHasSaved and show the failure notice. isEdit is cleared only on the two-step or
            // favourites paths.
            if (isTwoVerify)
            {
                glassBack.CloseWaitingPanel();
                this.isEdit = false;
                if (isAuth == (byte)0)
                {
                    isAuth = (byte)1;
                }
                else if (isAuth == (byte)1)
                {
                    isAuth = (byte)0;
                }
            }
            if (isFavClick == true)
            {
                glassBack.CloseWaitingPanel();
                this.isEdit = false;
            }

            DataHasSaved = true;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(NoPass.Properties.Resources.ModifyPasswordFailed, 0, this, 2000);
        }
    }
}
