/*
 * Handles what the paired device and its transactions report back to the main window, and turns
 * those reports into icon changes, list contents, dialogs and local file updates. The observer
 * callbacks near the end forward each event through BeginInvoke to a matching DelegateMethod
 * handler, so the work runs on the thread that owns the form. Several handlers start the next
 * request themselves. In automatic sync, a device-info result may lead to WriteUn, then to
 * DumpTriad, whose finish rebuilds the account lists and UserData.dat. Fields such as
 * deviceSynDataVersion, synDataCount, localSynDataVersion, stroedcount, selectFpIndex and fpIndex
 * are written by one handler and read by others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using NoPass.Controller;
using NoPass.Observer;
using NoPass.Data;
using NoPass.Utils;
using NoPass.Secret;
using NoPass.shadow;
using NoPass.Properties;
using Microsoft.Win32;
using mshtml;
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain,NoPass.Observer.ComObserver,NoPass.Observer.TransObserver
    {
        /// <summary>
        /// Runs on the UI thread, queued by onConnectStateChange. A state of 1 is handled as a
        /// disconnect and 0 as a connect. Any other value changes nothing except closing the
        /// progress bar and waiting window at the end.
        /// </summary>
        public void onConnectStateChangeDelegateMethod(byte state) 
        {    
            Logger.WriteLine("设备状态onConnectStateChangeDelegateMethod>>>>>>>>>>>>>>>>>>>>>>>>{0}", state);
            if (state == 1)//断开
            {
                // The red icon is shown only when isBledisable is false; the connect branch clears
                // that flag again.
                if (!this.isBledisable)
                {
                    Logger.WriteLog("设备断开,设置为红灯");
                    this.mBleState.Image = Resources.disconnect;
                    this.connectState.Image = Resources.disconnect;
                }
                // If the link drops during a fingerprint re-capture that has not finished, the
                // capture pictures and tips are hidden and ReFingerprint is cleared. This keeps a
                // later reconnect from resuming an orphaned capture screen.
                if (!this.mIsGatherFinish && this.ReFingerprint)
                {
                    this.FingerPicture.Visible = false;
                    this.PlaceFinger.Visible = false;
                    this.MoveFinger.Visible = false;
                    this.Tips.Visible = false;
                    this.ReFingerprint = false;
                }
                // The version and directions labels are hidden only while an update is running and
                // not yet marked finished. onUpgradeDevSoftTransResultDelegateMethod sets
                // mIsUpdateFinish when file 2 succeeds.
                if(!this.mIsUpdateFinish && this.mIsUpdate)
                {
                    this.Directions.Visible = false;
                    this.HardwareVersion.Visible = false;
                    this.SoftwareVersion.Visible = false;
                }
            }
            else if (state == 0)//连接
            {
                Logger.WriteLog("设备连接,设置为绿灯");
                ConfirmButton.Instance().Close();
                
                //置标志位
                Util.isConnect = true;        
                this.isBledisable = false;
                this.mBleState.Image = Resources.connect;
                this.connectState.Image = Resources.connect;

                // Fingerprint authentication is requested only when the session is not yet authed
                // and the form is not in its own gather mode.
                if (!IsAuthed() && !this.isGatherFP)
                {
                    TransController.Instance().RequestAuthFp();
                }
                //握手之后，添加界面跳转，校验->采集
                if (!Search.Instance().isGatherFP)
                {
                    //指纹采集进度置0
                    this.FPPercentCount = 0;
                    FPLineData.Instance().drawGroup0(this.FPPic.CreateGraphics(), Color.LightGray);
                    placeFP.ForeColor = FormConstUtil.inBlue;
                    placeFP.Text = global::NoPass.Properties.Resources.PlaceFingerText;
                    TransController.Instance().RequestGatherFp();
                }
                if (this.isGatherFP)
                {
                    //指纹采集进度置0
                    this.FPPercentCount = 0;
                    AddFP.Instance().PlaceFinger.Text = global::NoPass.Properties.Resources.PlaceFingerText;
                    AddFP.Instance().PlaceFinger.ForeColor = FormConstUtil.inBlue;
                    FPLineData.Instance().drawGroup0(AddFP.Instance().FingerPic.CreateGraphics(), Color.LightGray);
                    TransController.Instance().RequestGatherFp();
                }
            }
            //关闭等待界面
            ProgressBarForm.Instance().CloseProgressBar();
            Transparent.Instance().CloseWaitingWindow();
        }

        /// <summary>
        /// Result of the DumpTriad transfer. Code 32 takes the success branch and stores
        /// deviceSynDataVersion, the value taken from the last device-state response. That stored
        /// value becomes the baseline for later version comparisons. Any other code closes the
        /// waiting UI and shows the failure warning.
        /// </summary>
        public void onDumpTriadTransResultDelegateMethod(int code)
        {
            Logger.WriteLine("onDumpTriadTransResultDelegateMethod>>>>>>>>>>>>>>>>>>>>>>>>>{0}", code);
            if (code == 32) 
            {
                Util.SaveSynDataVersion(this.deviceSynDataVersion);
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.SynchronizeionDeviceDataSuccess, 0, this, 2000);
            }
            else 
            {
                Transparent.Instance().CloseWaitingWindow();
                this.glassBack.CloseWaitingPanel();
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.SynchronizeionDeviceDataFailed, 0, this, 2000);
            }
            // Whether the dump succeeded or failed, stored web entries still waiting (stroedcount
            // not zero) are handed to WebInfoStored next, with the waiting panel shown.
            if (stroedcount != 0)
            {
                this.glassBack.ShowWaitingPanel();
                WebInfoStored.Instance().AddItems(infos, stroedcount);
            }
        }
        /// <summary>
        /// The timeout warning appears only if Util.CheckDongleAndDeviceConnect returns true for
        /// this form. The waiting panel and window are closed either way.
        /// </summary>
        public void onDumpTriadTransTimeoutDelegateMethod()
        {
            this.glassBack.CloseWaitingPanel();
            Transparent.Instance().CloseWaitingWindow();
             
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.SynchronizeionDeviceDataTimeout, 0, this, 2000);  //同步设备数据超时
            }

        }
        /// <summary>
        /// Receives the accounts read from the device and rebuilds the local copy. UserData.dat, a
        /// relative path under the working directory, is deleted first. WebInfo, APPInfo,
        /// ImportantInfo and FavoritesInfo are then refilled, and each processed account is
        /// appended as one JSON line.
        /// </summary>
        public void onDumpTriadFinishDelegateMethod(List<Account> accounts)
        {
            Transparent.Instance().CloseWaitingWindow();
            Logger.WriteLine("onDumpTriadFinish>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            string str = "UserData.dat";
            if (File.Exists(str))
            {
                File.Delete(str);
            }
            infoList.Items.Clear();
            WebInfo.Clear();
            APPInfo.Clear();
            ImportantInfo.Clear();
            FavoritesInfo.Clear();
            foreach (Account account in accounts)
            {
                string url = account.getUrl();
                // Accounts with an empty URL are skipped entirely. They go into no list and are
                // not written to the file.
                if (url == "")
                {
                    continue;
                }
                PassWordLibInfo libinfo = new PassWordLibInfo();
                // Util.DataSplit parses the URL field into a PassWordLibInfo. A custominfo2 of
                // "error" marks a parse that could not be used, so that account is skipped as
                // well.
                libinfo = Util.DataSplit(url);
                if (libinfo.custominfo2 == "error")
                {
                    continue;
                }
                // The first MakeFlag argument selects the category: 0 for web, 1 for app, 2 for
                // important. A second argument of 1 also adds the entry to favorites, and the
                // third argument may be 0 or 1. For example, MakeFlag(1, 1, 0) lands in APPInfo
                // and FavoritesInfo. A flag matching none of the twelve combinations joins no list
                // but is still written to the file below.
                if ((Util.byteToString(libinfo.flag) == Util.MakeFlag(0, 0, 0)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(0, 0, 1)) || ((Util.byteToString(libinfo.flag) == Util.MakeFlag(0, 1, 1)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(0, 1, 0))))
                {
                    WebInfo.Add(libinfo);
                    if ((Util.byteToString(libinfo.flag) == Util.MakeFlag(0, 1, 1)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(0, 1, 0)))
                    {
                        // Favorites mix all three categories, so custominfo2 is given a category
                        // label before the entry is added to FavoritesInfo.
                        libinfo.custominfo2 = "站点信息";
                        FavoritesInfo.Add(libinfo);
                    }
                    
                }
                else if ((Util.byteToString(libinfo.flag) == Util.MakeFlag(1, 0, 0)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(1, 0, 1)) || ((Util.byteToString(libinfo.flag) == Util.MakeFlag(1, 1, 1)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(1, 1, 0))))
                {
                     APPInfo.Add(libinfo);
                     if ((Util.byteToString(libinfo.flag) == Util.MakeFlag(1, 1, 1)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(1, 1, 0)))
                     {
                         libinfo.custominfo2 = "APP信息";
                         FavoritesInfo.Add(libinfo);
                     } 
                }
                else if ((Util.byteToString(libinfo.flag) == Util.MakeFlag(2, 0, 0)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(2, 0, 1)) || ((Util.byteToString(libinfo.flag) == Util.MakeFlag(2, 1, 1)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(2, 1, 0))))
                {
                    ImportantInfo.Add(libinfo);
                    if ((Util.byteToString(libinfo.flag) == Util.MakeFlag(2, 1, 1)) || (Util.byteToString(libinfo.flag) == Util.MakeFlag(2, 1, 0)))
                    {
                        libinfo.custominfo2 = "重要信息";
                        FavoritesInfo.Add(libinfo);
                    }
                    
                }
                // The visible list is cleared and refilled from the category chosen by infotype
                // after every account, then sorted. An infotype of 0, 1 or 2 picks web, app or
                // important; any other value shows favorites. Important entries are drawn with
                // securityImg.
                infoList.Items.Clear();
                if (this.infotype == 0) 
                {
                    this.deviceListAddItem(WebInfo, 0, null);
                }
                else if (this.infotype == 1) 
                {
                    this.deviceListAddItem(APPInfo, 1, null);
                }
                else if (this.infotype == 2) 
                {
                    this.deviceListAddItem(ImportantInfo, 2, this.securityImg);
                }
                else 
                {
                    this.deviceListAddItem(FavoritesInfo);
                }
                this.listSort(this.infotype);
                // The username on the Account object itself is replaced by Crypt.Encode's result
                // before serialization, so the JSON line holds the encoded form.
                account.setUsername(Crypt.Encode(account.getUsername()));
                string value = JsonConvert<Account>.ObjectToJson(account);
                // The writer opens in append mode. Because the file was deleted at the start, it
                // ends up with one line per processed account in device order.
                StreamWriter writer = new StreamWriter(str, true);
                writer.WriteLine(value);
                writer.Close();
            }
        }

        /// <summary>
        /// Maps a percent to one of ten battery images in steps of ten. The lower bound of each
        /// step is exclusive and the upper bound inclusive, except the first, which covers 0
        /// through 10. For example, 55 falls in the 50–60 step and 10 in the 0–10 step. Values
        /// below 0 or above 100 leave the image unchanged, but the text is always set.
        /// </summary>
        private void PercentOfBattery(int percent)
        {
            if (percent >= 0 && percent <= 10)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_0_10;
            }
            else if (percent > 10 && percent <= 20)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_10_20;
            }
            else if (percent > 20 && percent <= 30)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_20_30;
            }
            else if (percent > 30 && percent <= 40)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_30_40;
            }
            else if (percent > 40 && percent <= 50)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_40_50;
            }
            else if (percent > 50 && percent <= 60)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_50_60;
            }
            else if (percent > 60 && percent <= 70)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_60_70;
            }
            else if (percent > 70 && percent <= 80)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_70_80;
            }
            else if (percent > 80 && percent <= 90)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_80_90;
            }
            else if (percent > 90 && percent <= 100)
            {
                battery_percent.Image = NoPass.Properties.Resources.battery_90_100;
            }
            battery_percent.Text = percent.ToString() + "%";
        }

        /// <summary>
        /// Ignores changes smaller than 3 points from the last shown value, to keep the icon from
        /// flickering. With batterypercent at 50, a reading of 52 returns early (difference 2),
        /// while 53 or 47 updates both the stored value and the display.
        /// </summary>
        private void UpdateBatteryUI(int percent)
        {
            if(-3 < percent - batterypercent && percent - batterypercent < 3)
            {
                return;
            }
            batterypercent = percent;
            PercentOfBattery(batterypercent);
        }

        /// <summary>
        /// Parses a device-state response of at least three bytes. Byte 0 goes to the M4 version
        /// and byte 1 to the M0 version. The last two bytes are the sync data version and the sync
        /// data count, which are also passed to DeviceManager as index1 and index2.
        /// </summary>
        public void onRequestDeviceStateTransSuccessDelegateMethod(byte[] val)
        {
            if ((val != null) && (val.Length > 2))
            {          
                this.deviceSynDataVersion = val[val.Length - 2];
                this.synDataCount = val[val.Length - 1];
                NoPass.Utils.DeviceSoftUpdater.Instance().setM0Ver(val[1]);
                NoPass.Utils.DeviceSoftUpdater.Instance().setM4Ver(val[0]);
                NoPass.Utils.DeviceManager.Instance().setIndex1(val[val.Length - 2]);
                NoPass.Utils.DeviceManager.Instance().setIndex2(val[val.Length - 1]);
                // Bytes 4 and 5 are passed to Util.GetBatteryPercent. A result of zero or below
                // leaves the battery display as it was.
                int percent = Util.GetBatteryPercent(new byte[] { val[4], val[5] });
                if (percent > 0)
                {
                    UpdateBatteryUI(percent);
                }              
            }
        }
        public void closeTransparentWindowDelegateMethod()
        {}

        /// <summary>
        /// UI-thread target for the BeginInvoke in ShowStoredWebData. It passes the pending infos
        /// and stroedcount to WebInfoStored.
        /// </summary>
        public void showStoredWebDataDelegateMethod()
        {
            WebInfoStored.Instance().AddItems(infos, stroedcount);
        }

        /// <summary>
        /// Runs on the background thread started after a successful file-2 upgrade. It sleeps two
        /// seconds without blocking the UI, then queues showStoredWebDataDelegate on the form's
        /// thread if stored entries are pending.
        /// </summary>
        public void ShowStoredWebData()
        {
            Thread.Sleep(2000);
            if (stroedcount != 0)
            {
                BeginInvoke(this.showStoredWebDataDelegate);
            } 
            
        }
        /// <summary>
        /// Result of a file transfer to the device. On code 32 the fileId decides the next step,
        /// and every success path returns before the failure handling below. Failures of 145 or 144
        /// show the recover-data failure warning. Failures of any other id show the upgrade failure
        /// warning.
        /// </summary>
        public void onUpgradeDevSoftTransResultDelegateMethod(byte fileId, int code)
        {
            WarningWindow.Instance().CloseWarningWindow();
            Logger.WriteLine("onUpgradeDevSoftTransResultDelegateMethod --------------------------------------------------------------" + fileId.ToString());
            Logger.WriteLine("onUpgradeDevSoftTransResultDelegateMethod --------------------------------------------------------------" + code.ToString());
            if (code == 32)
            {
                // When file 145 succeeds, ProgressBarForm is registered as a transfer observer
                // before RecoverFile(144) starts. This lets it receive progress for that transfer.
                // The step count RecoverFile returns becomes the progress maximum, and the dialog
                // is shown modally over this form.
                if (fileId == (byte)145)
                {
                    TransController.Instance().AddObserver(ProgressBarForm.Instance());
                    int mStepLength = TransController.Instance().RecoverFile((byte)144);
                    ProgressBarForm.Instance().label2.Text = Resources.WaitingRecoverdata;
                    ProgressBarForm.Instance().SetMax(mStepLength);
                    ProgressBarForm.Instance().ShowDialog(this);
                }
                else if (fileId == (byte)144)
                {
                    // When file 144 succeeds, the recovery is complete. Recoverdata is cleared and
                    // both backup files are removed from the working directory before success is
                    // reported.
                    this.Recoverdata = false;
                    if (File.Exists("BackupDevice.dat"))
                    {
                        File.Delete("BackupDevice.dat");
                    }
                    if (File.Exists("BackupUserData.dat"))
                    {
                        File.Delete("BackupUserData.dat");
                    }
                    ProgressBarForm.Instance().CloseProgressBar();
                    this.glassBack.CloseWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning(Resources.RecoverDataSuccess, 0, this, 2000);
                }
                else if (fileId == (byte)3)
                {
                    // After file 3, the version is synced to remote. If file 2 also needs an
                    // update, that update starts and the method returns with the progress bar
                    // still open. The later result for file 2 finishes the sequence.
                    NoPass.Utils.DeviceSoftUpdater.Instance().SyncVerToRemote(fileId);
                    if (NoPass.Utils.DeviceSoftUpdater.Instance().NeedUpdate((byte)2))
                    {
                        NoPass.Utils.DeviceSoftUpdater.Instance().update(2);
                        return;
                    }
                    // The version text is built as local ver of file 3, ".", local ver of file 2,
                    // then "R", M0, ".", M4. For example, with 1, 4, 2 and 5 the suffix reads
                    // "L1.4R2.5".
                    HardwareVersion.Text = Resources.HardwareVersionText + "L" + NoPass.Utils.DeviceSoftUpdater.Instance().getLocalDevVer((byte)3).ToString() + "." + NoPass.Utils.DeviceSoftUpdater.Instance().getLocalDevVer((byte)2).ToString() + "R" + NoPass.Utils.DeviceSoftUpdater.Instance().getM0Ver().ToString() + "." + NoPass.Utils.DeviceSoftUpdater.Instance().getM4Ver().ToString();
                    ProgressBarForm.Instance().CloseProgressBar();
                    this.glassBack.CloseWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning(Resources.UpgradeSuccess, 0, this, 2000);
                    return;
                }
                else if (fileId == (byte)2)
                {
                    // Success on file 2 ends an update. mIsUpdateFinish is set so a later
                    // disconnect no longer hides the version labels. A background thread is also
                    // started to show stored web data after the two-second delay.
                    this.mIsUpdateFinish = true;
                    NoPass.Utils.DeviceSoftUpdater.Instance().SyncVerToRemote(fileId);
                    HardwareVersion.Text = Resources.HardwareVersionText + "L" + NoPass.Utils.DeviceSoftUpdater.Instance().getLocalDevVer((byte)3).ToString() + "." + NoPass.Utils.DeviceSoftUpdater.Instance().getLocalDevVer((byte)2).ToString() + "R" + NoPass.Utils.DeviceSoftUpdater.Instance().getM0Ver().ToString() + "." + NoPass.Utils.DeviceSoftUpdater.Instance().getM4Ver().ToString();
                    ProgressBarForm.Instance().CloseProgressBar();
                    Thread thread = new Thread(new ThreadStart(this.ShowStoredWebData));
                    thread.IsBackground = true;
                    thread.Start();
                    this.glassBack.CloseWaitingPanel();
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning(Resources.UpgradeSuccess, 0, this, 2000);
                }
                return;
            }
            if (fileId == (byte)145)
            {
                this.Recoverdata = false;
                ProgressBarForm.Instance().CloseProgressBar();
                this.glassBack.CloseWaitingPanel();
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.RecoverDataFailed, 0, this, 2000);
                return;
            }
            if (fileId == (byte)144)
            {
                this.Recoverdata = false;
                ProgressBarForm.Instance().CloseProgressBar();
                this.glassBack.CloseWaitingPanel();
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.RecoverDataFailed, 0, this, 2000);
                return;
            }
            ProgressBarForm.Instance().CloseProgressBar();
            this.glassBack.CloseWaitingPanel();
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.UpgradeFailed, 0, this, 2000);
            // In a manual update, the failure also hides the directions and version labels. In an
            // automatic update they stay as they were.
            if (!this.isAutoUpdata)
            {
                this.Directions.Visible = false;
                this.HardwareVersion.Visible = false;
                this.SoftwareVersion.Visible = false;
            }
            return;        
        }
        /// <summary>
        /// Which warning a transfer timeout shows depends on UpgradeData. When the flag is false,
        /// the timeout is treated as a recovery timeout and Recoverdata is cleared.
        /// </summary>
        public void onUpgradeDevSoftTransTimeoutDelegateMethod()
        {
            ProgressBarForm.Instance().CloseProgressBar();
            if (this.UpgradeData)
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.UpgradeTimeout, 0, this, 2000);
            }
            else
            {
                this.Recoverdata = false;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.RecoverDataTimeout, 0, this, 2000);
            }
            
        }
        /// <summary>
        /// On code 32 the device has been reset. The local device backup, user file and fingerprint
        /// file are deleted, and the connection and serial port are closed. Environment.Exit(0)
        /// then ends the whole process, so nothing after this branch runs.
        /// </summary>
        public void onResetDeviceTransResultDelegateMethod(int code)
        {
            if (code == 32)    
            {
                if (File.Exists(this.safeBoxBackupPath + Resources.FileNameDevice))
                {
                    File.Delete(this.safeBoxBackupPath + Resources.FileNameDevice);
                }
                if (File.Exists(Resources.FileNameUser))
                {
                    File.Delete(Resources.FileNameUser);
                }
                if (File.Exists(Resources.FileNameFP))
                {
                    File.Delete(Resources.FileNameFP);
                }
                ComController.Instance().Disconnect();
                // The port is closed only if it is still open, because Disconnect may already have
                // closed it.
                if(ComController.Instance().mSerialPort.IsOpen)
                {
                    ComController.Instance().mSerialPort.Close();
                }
                Environment.Exit(0);
            }
            else
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.ResetDeviceFailed, 0, this, 2000);
            }
        }
        /// <summary>
        /// The new name is read from the ModifyDeviceName dialog's text box, so that dialog must
        /// still hold the submitted text when this result arrives. The stored device record is
        /// updated only when the current device file loads.
        /// </summary>
        public void onModifyNickNameResultDelegateMethod(int code) 
        {
            Transparent.Instance().CloseWaitingWindow();
            if (code == 32)
            {
                this.glassBack.CloseWaitingPanel();
                if (this.deviceName != null)
                {
                    Device mDev = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
                    if (mDev != null)
                    {
                        mDev.setName(ModifyDeviceName.Instance().deviceName.Text);
                        DeviceManager.Instance().UpdateDevice(Util.DeviceFileType.CurrentDevice, mDev);
                    }
                }
                // The label prefix is a fixed Chinese caption. The dialog is closed only after its
                // text has been read, both here and above.
                this.deviceName.Text = "设备名：" + ModifyDeviceName.Instance().deviceName.Text;
                ModifyDeviceName.Instance().Close();
                WarningWindow.Instance().Dispose();
            }
            else
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("修改设备名失败", 0, this, 2000);
            }
        }
        /// <summary>
        /// Renames fingerprint slot fpIndex using the text in the FPManage dialog. FPName and
        /// fpManage.DropDownItems are kept in step at selectFpIndex: the list entry is removed and
        /// reinserted, and the menu item text is changed at the same position.
        /// </summary>
        public void onSetFPModuleNameResultDelegateMethod(int code)
        {
            Transparent.Instance().CloseWarningWindow(false);
            if (code == 32)
            {
                this.glassBack.CloseWaitingPanel();
                FPManage.Instance().Close();
                Util.ModifyFPModule(this.fpIndex, FPManage.Instance().FPName.Text);
                NoPass.Utils.FPModuleName name = new NoPass.Utils.FPModuleName(FPManage.Instance().FPName.Text, this.fpIndex);
                FPName.RemoveAt(this.selectFpIndex);
                FPName.Insert(this.selectFpIndex, name);
                fpManage.DropDownItems[this.selectFpIndex].Text = FPManage.Instance().FPName.Text;
                WarningWindow.Instance().Dispose();
            }
            else
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("修改指纹名称失败！", 0, this, 2000);
            }
        }
        /// <summary>
        /// In manual mode this only closes the waiting window and reports failure. In automatic
        /// mode it continues the startup sync chain whatever the code is.
        /// </summary>
        public void onSynDeviceInfoResultDelegateMethod(int code)
        {
            if (!this.isAutoSynFP)
            {
                Transparent.Instance().CloseWarningWindow(false);
            }
            else
            {
                // When SyncFP2 returns true, WriteUn has been sent and the chain resumes in
                // onWriteUnTransResultDelegateMethod, so nothing more happens here.
                if (!this.SyncFP2())
                {
                    // DumpTriad is requested only when the device's sync version differs from the
                    // local one and the device reports a non-zero data count. The local version is
                    // updated first. In every other case the waiting window closes and any pending
                    // stored web entries are shown.
                    if (this.localSynDataVersion != this.deviceSynDataVersion)
                    {                        
                        if (this.synDataCount != 0)
                        {
                            this.localSynDataVersion = this.deviceSynDataVersion;
                            TransController.Instance().DumpTriad();
                        }
                        else
                        {
                            Transparent.Instance().CloseWarningWindow(false);
                            if (stroedcount != 0)
                            {
                                this.glassBack.ShowWaitingPanel();
                                WebInfoStored.Instance().AddItems(infos, stroedcount);
                            }
                        }                        
                    }
                    else
                    {
                        Transparent.Instance().CloseWarningWindow(false);
                        if (stroedcount != 0)
                        {
                            this.glassBack.ShowWaitingPanel();
                            WebInfoStored.Instance().AddItems(infos, stroedcount);
                        }
                    }
                }
            }
            if (code == 32)
            {
                if(!this.isAutoSynFP)
                {
                    WarningWindow.Instance().Dispose();
                }
            }
            else
            {
                if (!this.isAutoSynFP)
                {
                    WarningWindow.Instance().Dispose();
                    WarningWindow.Instance().ShowWarning("同步设备信息和指纹信息失败！", 0, this, 2000);
                }
            }
        }
        /// <summary>
        /// Rebuilds the fingerprint name list and menu from what the device reports, and renames
        /// the current device record when a name is given.
        /// </summary>
        public void onSynDeviceInfoFinishDelegateMethod(string deviceName, List<NoPass.Utils.FPModuleName> fpModuleName)
        {
            this.FPName.Clear();
            if (File.Exists("FingerprintModule.dat"))
            {
                File.Delete("FingerprintModule.dat");
            }
            // The outer loop runs count − 1 times and always removes index 0, so every item except
            // the last one is removed. For example, 4 items leave 1: the item that was originally
            // last.
            if (this.fpManage.DropDownItems.Count > 1)
            {
                int count = this.fpManage.DropDownItems.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    for (int index = 0; index < 1; index++)
                    {
                        this.fpManage.DropDownItems.RemoveAt(index);
                    }
                }
            }
            if (deviceName != null)
            {
                Device mDev = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
                if (mDev != null)
                {
                    mDev.setName(deviceName);
                    DeviceManager.Instance().UpdateDevice(Util.DeviceFileType.CurrentDevice, mDev);
                }
            }
            // Each reported module is added to FPName and to the menu in device order, then saved
            // through Util.FPModuleSave. An empty name is replaced by a fixed prefix followed by
            // the module index.
            foreach (NoPass.Utils.FPModuleName name in fpModuleName)
            {
                this.FPName.Add(name);
                if (name.name == "")
                {
                    this.addItemToFPManage("指纹" + name.index);
                    Util.FPModuleSave("指纹" + name.index, name.index);
                }
                else
                {
                    this.addItemToFPManage(name.name);
                    Util.FPModuleSave(name.name, name.index);
                }
            }
        }
        /// <summary>
        /// The timeout warning is gated on Util.CheckDongleAndDeviceConnect, like the other timeout
        /// handlers in this file.
        /// </summary>
        public void onSynDeviceInfoTransTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWaitingWindow(); 
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("同步设备信息和指纹信息超时", 0, this, 2000);
            }       
        }
        /// <summary>
        /// On success the menu item and the FPName entry are both removed at selectFpIndex, which
        /// keeps them aligned. The stored module for fpIndex is deleted through
        /// Util.DeleteFPModule.
        /// </summary>
        public void onDeleteFPTransResultDelegateMethod(int code)
        {
            Transparent.Instance().CloseWaitingWindow();
            if (code == 32)
            {
                this.glassBack.CloseWaitingPanel();
                fpManage.DropDownItems.RemoveAt(this.selectFpIndex);
                FPManage.Instance().Close();
                Util.DeleteFPModule(this.fpIndex);
                FPName.RemoveAt(this.selectFpIndex);
                WarningWindow.Instance().Dispose();
            }
            else
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("删除指纹失败", 0, this, 2000);
            }
        }
        public void onModifyNickNameTransTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWaitingWindow();
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("修改设备名称超时", 0, this, 2000);
            }
        }
        /// <summary>
        /// The code value is not used. The ConfirmButton singleton is disposed and then shown again
        /// modally over this form.
        /// </summary>
        public void onNotifyDelegateMethod(int code)
        {
            ConfirmButton.Instance().Dispose();
            ConfirmButton.Instance().ShowDialog(this);
        }
        public void onWriteUnTransTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWarningWindow(false);
        }
        /// <summary>
        /// Continues the automatic sync after WriteUn, using the same version and count test as the
        /// automatic branch of onSynDeviceInfoResultDelegateMethod. The result code is not
        /// consulted here.
        /// </summary>
        public void onWriteUnTransResultDelegateMethod(int code)
        {
            if (this.localSynDataVersion != this.deviceSynDataVersion)
            {
                if (this.synDataCount != 0)
                {
                    this.localSynDataVersion = this.deviceSynDataVersion;
                    TransController.Instance().DumpTriad();
                }
                else
                {
                    Transparent.Instance().CloseWarningWindow(false);
                    if (stroedcount != 0)
                    {
                        this.glassBack.ShowWaitingPanel();
                        WebInfoStored.Instance().AddItems(infos, stroedcount);
                    }
                }
            }
            else
            {
                Transparent.Instance().CloseWarningWindow(false);
                if (stroedcount != 0)
                {
                    this.glassBack.ShowWaitingPanel();
                    WebInfoStored.Instance().AddItems(infos, stroedcount);
                }
            }
        }
        /// <summary>
        /// The fp2 bytes returned by the device are stored through DeviceManager.UpdateFp2, so a
        /// later SyncFP2 check finds them and does not write again.
        /// </summary>
        public void onWriteUnFinishDelegateMethod(string url, string username, byte[] fp2)
        {
            DeviceManager.Instance().UpdateFp2(fp2);
            Transparent.Instance().CloseWarningWindow(false);
        }
        public void onRequestDeviceStateTransTimeoutDelegateMethod()
        {
        }
        public void onResetDeviceTransTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWaitingWindow();
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("重置设备超时", 0, this, 2000);
            }  
        }
        public void onSetFPModuleNameTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWaitingWindow();
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("修改指纹名超时", 0, this, 2000);
            }  
        }
        public void onDeleteFPTransTimeoutDelegateMethod()
        {
            Transparent.Instance().CloseWaitingWindow();
            if (Util.CheckDongleAndDeviceConnect(this))
            {
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning("删除指纹超时", 0, this, 2000);
            }  
        }

        public void onComAdapt(bool success)
        {
        }

        /// <summary>
        /// Scan results are compared with the MAC of the saved connected device. Only a match stops
        /// scanning and connects, using the saved name. Other devices are logged and ignored.
        /// </summary>
        public void onLeScan(string name, byte[] mac, byte rssi)
        {
            Logger.WriteLine("MainFuction onLeScan");
            Logger.WriteLine("on scan mac:{0}", BitConverter.ToString(mac));
            Logger.WriteLine("saved mac:{0}", BitConverter.ToString(DeviceManager.Instance().GetConnectedDeviceMac()));
            if (Util.IsSameArray(mac,DeviceManager.Instance().GetConnectedDeviceMac()))
            {
                Logger.WriteLine("GetConnectedDeviceMac>>>>>>>>>>>>>>>>>>>>>>>>>>>>>success");
                ComController.Instance().StopScan();
                ComController.Instance().Connect(mac,DeviceManager.Instance().GetConnectedDeviceName());
                ComController.Instance().ConnectImp(mac);
            }
        }
        public void onDataRecv(byte[] data)
        {
        }

        /// <summary>
        /// Observer callbacks from here down use BeginInvoke, which queues the matching
        /// DelegateMethod on the thread that owns the form and returns without waiting.
        /// </summary>
        public void onConnectStateChange(byte state)
        {
            Logger.WriteLine("MainFunction onConnectStateChange:" + state);
            BeginInvoke(onConnectStateChangeDelegate, new object[] { state });
        }

        public void onNotify(byte code)
        {
            BeginInvoke(this.onNotifyDelegate, new object[] { code });
        }

        public void onRequestDeviceStateTransSuccess(byte[] val)
        {               
            BeginInvoke(this.onRequestDeviceStateTransSuccessDelegate, new object[] { val });
        }
        public void onRequestDeviceStateTransTimeout()
        {
            BeginInvoke(this.onRequestDeviceStateTransTimeoutDelegate);
        }

        public void onRequestGatherStateTransResult(byte code)
        {
        }

        public void onRequestGatherStateTransTimeout()
        {
        }

        public void onGatherFpPercent(int percent)
        {
            BeginInvoke(this.onGatherFpPercentDelegate, new object[] { percent });
        }

        public void onGatherFpTransTimeout()
        {
            Logger.WriteLine("onGatherFpTransTimeout >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" );
            BeginInvoke(this.onGatherFpTransTimeoutDelegate);
        }




        public void onGatherFpTransResult(int code, int index)
        {
            Logger.WriteLine("onGatherFpTransResult code:>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>{0}", code);
            BeginInvoke(this.onGatherFpTransResultDelegate, new object[] { code, index });
        }

        public void onAuthFpTransTimeout()
        {
            BeginInvoke(this.onAuthFpTransTimeoutDelegate);
        }




        /// <summary>
        /// Generates the UN from the connected MAC and builds a Device from the connected name, MAC
        /// and UN. A new record is saved only when no device is stored yet. If one is stored, only
        /// its nickname is synced and the built Device is not used.
        /// </summary>
        private void RecordDeviceInfo()
        {
            DeviceManager.Instance().GenerateUN(DeviceManager.Instance().GetConnectedDeviceMac());
            
            Device mDev = new Device(DeviceManager.Instance().GetConnectedDeviceName(), DeviceManager.Instance().GetConnectedDeviceMac(), DeviceManager.Instance().GetUNStrFromNewDev(), null, 50, null);

            if (DeviceManager.Instance().HasSaveDevice())
            {
                DeviceManager.Instance().SyncNickName(DeviceManager.Instance().GetConnectedDeviceName());
            }
            else
            {
                DeviceManager.Instance().SaveDevice(Util.DeviceFileType.CurrentDevice, mDev);
            }
        }
        //同步fp2
        private bool SyncFP2()
        {
            bool temp = false;
            if (!DeviceManager.Instance().HasFp2(Util.DeviceFileType.CurrentDevice))
            {
                if (ComController.Instance().IsDevConnected())
                {
                    TransController.Instance().WriteUn("", "", DeviceManager.Instance().GetUNStrFromNewDev(), DeviceManager.Instance().GetNickName());
                    temp = true;
                }
                else
                {
                    temp = false;
                }
            }
            return temp;
        }
        /// <summary>
        /// Queues fingerprint-authentication results to the UI-thread handler with the code as its
        /// only argument.
        /// </summary>
        public void onAuthFpTransResult(int code)
        {
            BeginInvoke(this.onAuthFpTransResultDelegate, new object[] { code });
        }
        
    }
}
