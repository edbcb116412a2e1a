/*
 * Sets up the main window when it loads and carries out the yes and no buttons of the shared
 * warning dialog. The load handler first deletes a leftover log file and creates the working
 * folders. It then fills the image lists, lays out the fingerprint, version and help controls, and
 * sorts the stored entries. Next it creates the callback delegates and registers this form with
 * both controllers, the transfer controller last. WarningWindowClickFlag decides what a yes or no
 * press does, so whatever code opens a warning must set it first. Closing the form removes the
 * keyboard hook, disconnects, saves the last battery reading into the device record and ends the
 * process.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Management;
using NoPass.Observer;
using NoPass.Controller;
using NoPass.Utils;
using SearchOption = System.IO.SearchOption;
using NoPass.shadow;
using Label = System.Windows.Forms.Label;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        private void MainFunction_Load(object sender, EventArgs e)
        {
            // Removes a.log from the current working directory before any other setup, if the file
            // exists.
            if (File.Exists("a.log"))
            {
                File.Delete("a.log");
            } 
            // Running slot index into imgAll. It keeps counting across the three source lists
            // below, so each image added gets the next slot for its key name.
            int imgindex = 0;
            lockSoftware.BringToFront();
            this.Controls.Add(folderContainer);

            panel3.Size = new Size(205, 45);
            panel4.Size = new Size(205, 45);

            deviceName.Text = "设备名：" + DeviceManager.Instance().GetConnectedDeviceName();
            this.DragDrop += new DragEventHandler(item_DragDrop);
            this.DragEnter += new DragEventHandler(item_DragEnter);
            this.DoubleBuffered = true; //利用双缓冲来绘画

            
            // Graphics object for drawing straight onto the form outside Paint events. It is
            // created once here, from the form's state at load time.
            DrawFormContent = this.CreateGraphics();

            this.SizeChanged += new EventHandler(Form_main_SizeChanged);
            this.LocationChanged += new EventHandler(FrmLocation_LocationChanged);
            // Local timer that runs StopRectTimer_Tick every 100 ms. No field holds it, so nothing
            // in this method can stop it later.
            System.Windows.Forms.Timer stopRectTimer = new System.Windows.Forms.Timer();
            stopRectTimer.Tick += new EventHandler(StopRectTimer_Tick);
            stopRectTimer.Interval = 100;
            stopRectTimer.Enabled = true;

            //将从主界面菜单传入所有相应界面的文本赋值
            Run.Text = Properties.Resources.Run;
            Edit1.Text = Properties.Resources.Edit;
            CopyURL1.Text = Properties.Resources.CopyUrl;
            CopyUsername1.Text = Properties.Resources.CopyUsername;
            CopyPassword1.Text = Properties.Resources.CopyPassword;
            WatchPassword.Text = Properties.Resources.WatchPassword;
            Delete1.Text = Properties.Resources.Delete;

            localSynDataVersion = Util.GetSynDataVersion();

            // Each file in the relative WebFavicon folder adds its base name to filename and its
            // image to imageList1, in the same order. If the folder is missing, both lists are
            // left as they are.
            DirectoryInfo dirInfo = new DirectoryInfo("WebFavicon");
            if (dirInfo.Exists)
            {
                foreach (var item in dirInfo.GetFiles())
                {
                    // Strips the extension by length. For site.ico, Name has 8 characters and
                    // Extension .ico has 4, so Substring(0, 4) gives site.
                    filename.Add(((FileInfo)item).Name.Substring(0, item.Name.Length - item.Extension.Length));
                    imageList1.Images.Add(Util.ReadImageFile("WebFavicon/" + ((FileInfo)item).Name));
                }

                foreach (string key in imageList1.Images.Keys)
                {
                    Logger.WriteLine(key);
                }
            }

            // Creates the three library folders under safeBoxBackupPath plus Encrypt when they are
            // missing. Encrypt is appended with no separator, so safeBoxBackupPath must end in
            // one. CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(safeBoxBackupPath + "Encrypt\\图片库"))
            {
               Directory.CreateDirectory(safeBoxBackupPath + "Encrypt\\图片库");
            }

            if (!Directory.Exists(safeBoxBackupPath + "Encrypt\\文档库"))
            {
               Directory.CreateDirectory(safeBoxBackupPath + "Encrypt\\文档库");
            }

            if (!Directory.Exists(safeBoxBackupPath + "Encrypt\\视频库"))
            {
               Directory.CreateDirectory(safeBoxBackupPath + "Encrypt\\视频库");
            }

            // Decrypt is relative and so resolves against the current working directory, not the
            // backup path.
            if (!Directory.Exists("Decrypt"))
            {
               Directory.CreateDirectory("Decrypt");
            }

            // FPName keeps the full list from Util.GetFPModule, and each entry's name is passed to
            // addItemToFPManage in list order.
            FPName = Util.GetFPModule();
            foreach (var item in FPName)
            {
                addItemToFPManage(item.name);
            }

            
            //为imageList赋值
            foreach (string key in MainFunction.Instance().appImg.Images.Keys)
            {
                // imgAll merges appImg, webImg and securityImg in that order and keeps each key.
                // For example, with 2 app images the first web image lands at slot 2.
                imgAll.Images.Add(appImg.Images[key]);
                // SetKeyName uses imgindex before it is incremented, so the key goes onto the
                // image that was just added.
                imgAll.Images.SetKeyName(imgindex, key);
                imgindex++;

            }
            foreach (string key in MainFunction.Instance().webImg.Images.Keys)
            {
                imgAll.Images.Add(webImg.Images[key]);
                imgAll.Images.SetKeyName(imgindex, key);
                imgindex++;
            }
            foreach (string key in MainFunction.Instance().securityImg.Images.Keys)
            {
                imgAll.Images.Add(securityImg.Images[key]);
                imgAll.Images.SetKeyName(imgindex, key);
                imgindex++;
            }

            //实例化USB修改监视类对象，添加相应事件，将其以三秒的频率轮询USB事件，当USB发生变化的时候触发设置的事件
            devicemonitor.AddUSBEventWatcher(new EventArrivedEventHandler(DeviceMonitor.USBEventHandler),
                    new EventArrivedEventHandler(DeviceMonitor.USBEventHandler), new TimeSpan(0, 0, 3));

            // Centres the form in the primary screen's working area. A 1366-pixel-wide area and an
            // 800-pixel form give x = (1366 - 800) / 2 = 283.
            int x = (Screen.PrimaryScreen.WorkingArea.Width - Size.Width) / 2;
            int y = (Screen.PrimaryScreen.WorkingArea.Height - Size.Height) / 2;
            Location = new System.Drawing.Point(x, y);
            // The wait picture is configured in code and added to the form hidden.
            WaitPicture.BackColor = System.Drawing.Color.Transparent;
            WaitPicture.Location = new System.Drawing.Point(53, 161);
            WaitPicture.Name = "WaitPicture";
            WaitPicture.Size = new System.Drawing.Size(197, 209);
            WaitPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            WaitPicture.TabIndex = 0;
            WaitPicture.TabStop = false;
            this.Controls.Add(WaitPicture);
            WaitPicture.Visible = false;

            this.Controls.Add(Directions);
            this.Controls.Add(HardwareVersion);
            this.Controls.Add(SoftwareVersion);

            this.Directions.ForeColor = System.Drawing.SystemColors.GrayText;
            // The x position comes from the Fenvolin_HTBOTTOM constant, and y is fixed at 227.
            this.Directions.Location = new System.Drawing.Point(Fenvolin_HTBOTTOM, 227);
            this.Directions.Name = "Directions";
            this.Directions.Size = new System.Drawing.Size(293, 225);
            this.Directions.TabIndex = 4;
            this.Directions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Directions.DetectUrls = true;
            // Detected links open through richTextBox1_LinkClicked. Moving the mouse over the box
            // gives it focus through Directions_MouseMove.
            this.Directions.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            this.Directions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Directions_MouseMove);
            this.Directions.ReadOnly = true;

            HardwareVersion.ForeColor = System.Drawing.SystemColors.WindowFrame;
            HardwareVersion.Size = new System.Drawing.Size(200, Fenvolin_HTTOP);
            // Centres the 200-pixel label. With a form width of 300, x = (300 - 200) / 2 = 50.
            HardwareVersion.Location = new System.Drawing.Point((this.Width - HardwareVersion.Width) / 2, 200);
            HardwareVersion.Name = "HardwareVersion";
            HardwareVersion.TabIndex = 3;
            HardwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.SoftwareVersion.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.SoftwareVersion.Size = new System.Drawing.Size(200, Fenvolin_HTTOP);
            // Uses HardwareVersion.Width, which is also 200, so both version labels share the same
            // x and sit at y 178 and 200.
            this.SoftwareVersion.Location = new System.Drawing.Point((this.Width - HardwareVersion.Width) / 2, 178);
            this.SoftwareVersion.Name = "SoftwareVersion";
            this.SoftwareVersion.TabIndex = 2;
            this.SoftwareVersion.Text = Properties.Resources.SoftwareVersionText;
            this.SoftwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            FingerPicture.BackColor = System.Drawing.Color.White;
            FingerPicture.Location = new System.Drawing.Point(65, 170);
            FingerPicture.Name = "FingerPicture";
         
            FingerPicture.Size = new System.Drawing.Size(100, 50);
            FingerPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            FingerPicture.TabIndex = 3;
            FingerPicture.TabStop = false;
            // The Paint handler below clips the picture to an ellipse each time it is drawn.
            FingerPicture.Paint += new System.Windows.Forms.PaintEventHandler(FingerPicture_Paint);
            FingerPicture.Visible = false;

            PlaceFinger.AutoSize = false;
            PlaceFinger.BackColor = System.Drawing.Color.Transparent;
            PlaceFinger.Font = new System.Drawing.Font("微软雅黑", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            PlaceFinger.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            PlaceFinger.Size = new System.Drawing.Size(150, 30);
            // Centres the 150-pixel label. On a 300-pixel form, x = 75.
            PlaceFinger.Location = new System.Drawing.Point((this.Width - PlaceFinger.Width) / 2, 80);
            PlaceFinger.Name = "PlaceFinger";
            PlaceFinger.TabIndex = 4;
            PlaceFinger.Text = Properties.Resources.PlaceFingerText;
            PlaceFinger.Visible = false;
            PlaceFinger.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            MoveFinger.BackColor = System.Drawing.Color.Transparent;
            MoveFinger.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            MoveFinger.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(87)))), ((int)(((byte)(152)))));
            MoveFinger.Location = new System.Drawing.Point(0, 110);
            MoveFinger.Name = "MoveFinger";
            MoveFinger.Size = new System.Drawing.Size(300, 30);
            MoveFinger.TabIndex = 5;
            MoveFinger.Text = Properties.Resources.MoveFingerText;
            MoveFinger.Visible = false;
            MoveFinger.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            Tips.BackColor = System.Drawing.Color.Transparent;
            Tips.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Tips.Location = new System.Drawing.Point(35, 350);
            Tips.Name = "Tips";
            Tips.Size = new System.Drawing.Size(230, 100);
            Tips.TabIndex = Fenvolin_HTBOTTOMRIGHT;
            // Joins the three tip texts with newlines, so each appears on its own line of the 230
            // by 100 label.
            Tips.Text = Properties.Resources.Tipsf1 + "\n" + Properties.Resources.Tipsf2 + "\n" + Properties.Resources.Tipsf3;
            Tips.Visible = false;
            Tips.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.Controls.Add(PlaceFinger);
            this.Controls.Add(MoveFinger);
            this.Controls.Add(FingerPicture);
            this.Controls.Add(Tips);
            // The help box and version labels start hidden, like the fingerprint controls above.
            this.Directions.Visible = false;
            HardwareVersion.Visible = false;
            this.SoftwareVersion.Visible = false;

            SavedDataClassify();

            // WebInfo is ordered by filename and APPInfo by account after SavedDataClassify. Each
            // OrderBy builds a new list that replaces the field.
            WebInfo = WebInfo.OrderBy(s => s.filename).ToList();
            APPInfo = APPInfo.OrderBy(s => s.account).ToList();
            // Calls the click handler directly with null sender and null arguments, so that
            // handler must not depend on either.
            Favorites_Click(null, null);
            
            //更新电池电量
            oncebatterupdate = true;
            // The battery level read from the device is kept in batterypercent. OnClosing later
            // writes this value into the saved current device record.
            batterypercent = DeviceManager.Instance().GetBattery();
            PercentOfBattery(batterypercent);

            // Binds each result, timeout and finish callback to its handler method through a
            // delegate field of the matching type.
            onAuthFpTransResultDelegate = new OnAuthFpTransResultDelegate(onAuthFpTransResultMethod);
            onAuthFpTransTimeoutDelegate = new OnAuthFpTransTimeoutDelegate(onAuthFpTransTimeoutMethod);
            getPassWordDelegate = new GetPassWordDelegate(getPassWordDelegateMethod);
            onReadPassTransResultDelegate = new OnReadPassTransResultDelegate(onReadPassTransResultMehtod);
            onGatherFpTransResultDelegate = new OnGatherFpTransResultDelegate(onGatherFpTransResultmMethod);
            onGatherFpTransTimeoutDelegate = new OnGatherFpTransTimeoutDelegate(onGatherFpTransTimeoutMethod);
            onReadPassFinishDelegate = new OnReadPassFinishDelegate(onReadPassFinishDelegateMethod);
            onModifyPassTransResultDelegate = new OnModifyPassTransResultDelegate(onModifyPassTransResultDelegateMethod);
            onWritePassTransResultDelegate = new OnWritePassTransResultDelegate(onWritePassTransResultDelegateMethod);
            onWritePassFinishDelegate = new OnWritePassFinishDelegate(onWritePassFinishDelegateMethod);

            //实例化指纹锁设备，加载软件信息
            DeviceSoftUpdater.Instance().LoadSoftwareInfo();
            // From this call on, ComController notifies this form. The software info is loaded
            // just before it.
            ComController.Instance().AddObserver(this);

            onDeletePassTransResultDelegate = new OnDeletePassTransResultDelegate(onDeletePassTransResultDelegateMethod);
            onDeletePassTransTimeoutDelegate = new OnDeletePassTransTimeoutDelegate(onDeletePassTransTimeoutDelegateMethod);
            onModifyPassTransTimeoutDelegate = new OnModifyPassTransTimeoutDelegate(onModifyPassTransTimeoutDelegateMethod);
            onReadPassTransTimeoutDelegate = new OnReadPassTransTimeoutDelegate(onReadPassTransTimeoutDelegateMethod);
            onWritePassTransTimeoutDelegate = new OnWritePassTransTimeoutDelegate(onWritePassTransTimeoutDelegateMethod);
            onModifyPassFinishDelegate = new OnModifyPassFinishDelegate(onModifyPassFinishDelegateMethod);
            onGatherFpPercentDelegate = new OnGatherFpPercentDelegate(onGatherFpPercentDelegateMethod);
            onConnectStateChangeDelegate = new OnConnectStateChangeDelegate(onConnectStateChangeDelegateMethod);
            onDumpTriadTransResultDelegate = new OnDumpTriadTransResultDelegate(onDumpTriadTransResultDelegateMethod);
            onDumpTriadTransTimeoutDelegate = new OnDumpTriadTransTimeoutDelegate(onDumpTriadTransTimeoutDelegateMethod);
            onDumpTriadFinishDelegate = new OnDumpTriadFinishDelegate(onDumpTriadFinishDelegateMethod);
            onRequestDeviceStateTransSuccessDelegate = new OnRequestDeviceStateTransSuccessDelegate(onRequestDeviceStateTransSuccessDelegateMethod);
            closeTransparentWindowDelegate = new CloseTransparentWindowDelegate(closeTransparentWindowDelegateMethod);
            onUpgradeDevSoftTransResultDelegate = new OnUpgradeDevSoftTransResultDelegate(onUpgradeDevSoftTransResultDelegateMethod);
            onUpgradeDevSoftTransTimeoutDelegate = new OnUpgradeDevSoftTransTimeoutDelegate(onUpgradeDevSoftTransTimeoutDelegateMethod);
            showStoredWebDataDelegate = new ShowStoredWebDataDelegate(showStoredWebDataDelegateMethod);
            onResetDeviceTransResultDelegate = new OnResetDeviceTransResultDelegate(onResetDeviceTransResultDelegateMethod);
            onModifyNickNameResultDelegate = new OnModifyNickNameResultDelegate(onModifyNickNameResultDelegateMethod);
            onSetFPModuleNameResultDelegate = new OnSetFPModuleNameResultDelegate(onSetFPModuleNameResultDelegateMethod);
            onSynDeviceInfoResultDelegate = new OnSynDeviceInfoResultDelegate(onSynDeviceInfoResultDelegateMethod);
            onSynDeviceInfoFinishDelegate = new OnSynDeviceInfoFinishDelegate(onSynDeviceInfoFinishDelegateMethod);
            onSynDeviceInfoTransTimeoutDelegate = new OnSynDeviceInfoTransTimeoutDelegate(onSynDeviceInfoTransTimeoutDelegateMethod);
            onDeleteFPTransResultDelegate = new OnDeleteFPTransResultDelegate(onDeleteFPTransResultDelegateMethod);
            onModifyNickNameTransTimeoutDelegate = new OnModifyNickNameTransTimeoutDelegate(onModifyNickNameTransTimeoutDelegateMethod);
            onNotifyDelegate = new OnNotifyDelegate(onNotifyDelegateMethod); 

            onWriteUnTransTimeoutDelegate = new OnWriteUnTransTimeoutDelegate(onWriteUnTransTimeoutDelegateMethod);
            onWriteUnTransResultDelegate = new OnWriteUnTransResultDelegate(onWriteUnTransResultDelegateMethod);
            onWriteUnFinishDelegate = new OnWriteUnFinishDelegate(onWriteUnFinishDelegateMethod);
            onRequestDeviceStateTransTimeoutDelegate = new OnRequestDeviceStateTransTimeoutDelegate(onRequestDeviceStateTransTimeoutDelegateMethod);
            onResetDeviceTransTimeoutDelegate = new OnResetDeviceTransTimeoutDelegate(onResetDeviceTransTimeoutDelegateMethod);
            onSetFPModuleNameTimeoutDelegate = new OnSetFPModuleNameTimeoutDelegate(onSetFPModuleNameTimeoutDelegateMethod);
            onDeleteFPTransTimeoutDelegate = new OnDeleteFPTransTimeoutDelegate(onDeleteFPTransTimeoutDelegateMethod);

            // The connection state chooses both isBledisable and the icon shown in the mBleState
            // and connectState images.
            if (ComController.Instance().IsDevConnected())
            {
                isBledisable = false;

                mBleState.Image = Properties.Resources.connect;
                connectState.Image = Properties.Resources.connect;
            }
            else
            {
                isBledisable = true;
                mBleState.Image = Properties.Resources.disconnect;
                connectState.Image = Properties.Resources.disconnect;
            }

            // ScreenLockSet runs first, so SelectLockScreen holds its result when the keyboard
            // hook is started. OnClosing clears the hook.
            ScreenLockSet();
            if (SelectLockScreen)
            {
                Instance().keyhook.Hook_Start();
            }

            // The form starts unauthenticated. The transfer controller gets this form as an
            // observer only after every delegate above is bound.
            SetIsAuthed(false);
            TransController.Instance().AddObserver(this);
        }

        /// <summary>
        /// Re-registers this form with both controllers, for example after case 16 of Yes_Click
        /// removed it. When a device is connected, it shows the connected icons and requests
        /// fingerprint authentication. Otherwise it marks the link disabled and starts a scan.
        /// </summary>
        public void ConnectChangeDevice()
        {
            ComController.Instance().AddObserver(this);
            TransController.Instance().AddObserver(this);
            if (ComController.Instance().IsDevConnected() == true)
            {
                isBledisable = false;
                mBleState.Image = Properties.Resources.connect;
                connectState.Image = Properties.Resources.connect;

                TransController.Instance().RequestAuthFp();
            }
            else
            {
                isBledisable = true;
                ComController.Instance().StartScan();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Disposes the tray icon after the form has closed.
            notifyIcon1.Dispose();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Tears down in order: hides the tray icon, clears the keyboard hook, disconnects,
            // then saves the battery reading before Environment.Exit ends the process. Because the
            // process ends here, the close is never cancelled.
            notifyIcon1.Visible = false;
            Instance().keyhook.Hook_Clear();
            ComController.Instance().Disconnect();
            // Reloads the current device record from file. If none loads, the battery value is not
            // saved.
            device = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                device.setBattery(batterypercent);
                DeviceManager.Instance().UpdateDevice(Util.DeviceFileType.CurrentDevice, device);
            }
            System.Environment.Exit(0);
        }
        
        public void FingerPicture_Paint(object sender, PaintEventArgs e)
        {
            // The clip region is rebuilt on every paint from the picture's current size, so it
            // follows any resize.
            System.Drawing.Drawing2D.GraphicsPath objpath = new System.Drawing.Drawing2D.GraphicsPath();
            // Clips the fingerprint picture to an ellipse that starts slightly above and to the
            // left of the control and is widened by the Fenvolin offsets.
            objpath.AddEllipse(-2, -5, FingerPicture.Width + Fenvolin_HTLEFT, FingerPicture.Height + Fenvolin_HTBOTTOM);
            FingerPicture.Region = new Region(objpath);
        }

        

        public void CloseWarningInfoWindow()
        {
            // Closes the shared warning window singleton without changing WarningWindowClickFlag.
            WarningWindow.Instance().CloseWarningWindow();
        }
        
        //否按钮点退按钮后的对应动作
        public void No_Click(object sender, EventArgs e)
        {
            // Closes the waiting panel and clears WindowTypeFlag before the dispatch. A flag value
            // outside 1 to 19 matches no case and leaves the warning open.
            glassBack.CloseWaitingPanel();
            WindowTypeFlag = false;
            switch (WarningWindowClickFlag)
            {
                case 1://退出重刷
                    // Stops fingerprint recapture, disposes the AddFP form and hides all four
                    // capture controls before closing the warning.
                    ReFingerprint = false;
                    AddFP.Instance().Dispose();
                    FingerPicture.Visible = false;
                    PlaceFinger.Visible = false;
                    MoveFinger.Visible = false;
                    Tips.Visible = false;
                    WarningWindow.Instance().CloseWarningWindow();
                    break;
                case 2://取消密码填写
                    WarningWindow.Instance().CloseWarningWindow();
                    break;
                case 3://取消密码填写
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 4://退出验证指纹提示框
                case 5:
                    // Cases 4 and 5 reset both retry counters and re-enable the unlock tip with
                    // its label text.
                    reAuthCount = 0;
                    noFingerCount = 0;
                    WarningWindow.Instance().CloseWarningWindow();
                    ulockTips.Enabled = true;
                    ulockTips.text = "解锁";
                    break;

                case 6:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 7:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 8:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;
                
                case 9:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 10:
                case 11:
                case 12:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;
                
                case 13:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 14:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 15://指纹锁：退出锁屏界面
                    // Detaches LockScreen and this form from both controllers before the lock
                    // screen closes. It then restores the taskbar window found by the
                    // Shell_TrayWnd class and locks the workstation through Util.
                    TransController.Instance().RemoveObserver(LockScreen.Instance());
                    ComController.Instance().RemoveObserver(LockScreen.Instance());
                    TransController.Instance().RemoveObserver(this);
                    ComController.Instance().RemoveObserver(this);
                    Util.ShowWindow(Util.FindWindow("Shell_TrayWnd", null), Util.SW_RESTORE);
                    LockScreen.Instance().Close();
                    Util.LockWorkStation();
                    break;

                case 16:
                case 17:
                case 18:
                case 19:
                    WarningWindow.Instance().CloseWarningWindow();
                    break;
            }
        }

        public void closeRotaDelegateMethod()
        {
            // Shows the Transparent singleton as a modal dialog over this form. ShowDialog blocks
            // until that window closes.
            Transparent.Instance().ShowDialog(this);
        }
        //是按钮点退按钮后的对应动作
        public void Yes_Click(object sender, EventArgs e)
        {
            // Clears WindowTypeFlag, then WarningWindowClickFlag picks the confirm action, and
            // unmatched values do nothing. Several cases check the link with
            // Util.CheckDongleAndDeviceConnect before sending a request.
            WindowTypeFlag = false;
            switch (WarningWindowClickFlag)
            {
                case 1:     //「完成采集」
                    // Resets the capture progress count. Gathering is requested only when the
                    // connection check passes, but the warning closes either way.
                    FPPercentCount = 0;
                    WarningWindow.Instance().CloseWarningWindow();
                    if (Util.CheckDongleAndDeviceConnect(this))
                    {
                        TransController.Instance().RequestGatherFp();
                    }
                    break;
                case 2://「确认删除」，确认清空密码保险柜所有密码
                    WarningWindow.Instance().WarningWindowClose();
                    // isDeletePass is set before deleteData starts on a background thread, which
                    // does not keep the process alive. The rotation overlay is shown while that
                    // thread runs.
                    isDeletePass = true;
                    threadDeletePass = new Thread(deleteData);
                    threadDeletePass.IsBackground = true;
                    threadDeletePass.Start();
                    Transparent.Instance().ShowRotation(this);
                    break;

                case 3://「保存并退出「：保存本次操作后，退出窗体
                    WarningWindow.Instance().CloseWarningWindow();
                    // Close runs OnClosing above, which ends the whole process.
                    Close();

                    break;

                case 4://取消按钮功能为关闭按钮通知被强制关闭
                    // Removes this form from both controllers before requesting a gather, so this
                    // form receives no notifications for that request.
                    ComController.Instance().RemoveObserver(this);
                    TransController.Instance().RemoveObserver(this);
                    TransController.Instance().RequestGatherFp();
                    
                    WarningWindow.Instance().CloseWarningWindow();
                    break;

                case 5:
                    // The result of the connection check is not used here. Authentication is
                    // requested after both retry counters are reset.
                    Util.CheckDongleAndDeviceConnect(this);
                    WindowTypeFlag = true;
                    reAuthCount = 0;
                    noFingerCount = 0;
                    
                    WarningWindow.Instance().CloseWarningWindow();
                    TransController.Instance().RequestAuthFp();
                    break;

                case 6:
                    WarningWindow.Instance().CloseWarningWindow();
                    // Cases 6 to 9 pass the currently selected entry fields to the matching read,
                    // modify, write or delete request.
                    TransController.Instance().ReadPass(SelectUrl, SelectUserName);
                    break;

                case 7:
                    WarningWindow.Instance().CloseWarningWindow();
                    TransController.Instance().ModifyPass(selectItemIndex, SelectUrl, SelectUserName, ModifyPassWord);
                    break;

                case 8:
                    WarningWindow.Instance().CloseWarningWindow();
                    TransController.Instance().WritePass(SelectAccountName, SelectUrl, SelectUserName, ModifyPassWord);
                    break;

                case 9:
                    WarningWindow.Instance().CloseWarningWindow();
                    TransController.Instance().DeletePass(SelectAccountName, SelectUrl, SelectUserName);
                    break;

                case 10:     //「立即接受」
                    // UpgradeData is set to true before the upgrade starts. Case 12 sets it back
                    // to false.
                    UpgradeData = true;
                    WarningWindow.Instance().CloseWarningWindow();
                    TriggerUpgradeDevSoft();
                    break;

                case 11:     //「数据转储」
                    glassBack.CloseWaitingPanel();
                    if (Util.CheckDongleAndDeviceConnect(this))
                    {
                        TransController.Instance().DumpTriad();

                        WarningWindow.Instance().CloseWarningWindow();
                        Transparent.Instance().ShowRotation(this);
                    }
                    break;

                case 12://「数据恢复」
                    glassBack.CloseWaitingPanel();
                    UpgradeData = false;
                    WarningWindow.Instance().Dispose();
                    // Requests file recovery with the constant 0x91, then shows a fingerprint
                    // prompt with a timeout argument of 10000000.
                    TransController.Instance().RecoverFile(0x91);

                    WarningWindow.Instance().ShowWarning("请刷指纹进行数据恢复", 0, this, 10000000);
                    break;

                case 13://「继续使用」
                    WarningWindow.Instance().CloseWarningWindow();
                    // Minimizes the form, sets isEnter, reapplies the screen-lock settings and
                    // then sets up the lock shortcut.
                    WindowState = FormWindowState.Minimized;
                    isEnter = true;
                    ScreenLockSet();

                    CtrlAndWToLockScreen();
                    break;

                case 14://重置
                    glassBack.CloseWaitingPanel();
                    if (Util.CheckDongleAndDeviceConnect(this))
                    {
                        TransController.Instance().ResetDevice();
                    }
                    WarningWindow.Instance().CloseWarningWindow();

                    break;

                case 15://指纹锁：退出锁屏界面
                    LockScreen.Instance().ReAuthCount = 0;
                    LockScreen.Instance().NoFingerCount = 0;
                    WarningWindow.Instance().CloseWarningWindow();
                    TransController.Instance().RequestAuthFp();
                    break;

                case 16:     //「切换设备」

                    WarningWindow.Instance().CloseWarningWindow();

                    // Switches device in order: marks the switch, clears pending transfers,
                    // detaches the singleton form from both controllers and disconnects. It then
                    // hides the form and hands both controllers to the Search window.
                    Instance().isChangeDevice = true;
                    TransController.Instance().Clear();
                    DeviceManager.Instance().SetIsSwitchUserState(true);
                    ComController.Instance().RemoveObserver(Instance());
                    ComController.Instance().Disconnect();
                    TransController.Instance().RemoveObserver(Instance());
                    Instance().Hide();
                    //切换设备时打开设备搜索窗口进行搜索
                    ComController.Instance().AddObserver(Search.Instance());
                    TransController.Instance().AddObserver(Search.Instance());

                    Search.Instance().deviceList.Items.Clear();
                    Search.Instance().searchCount = 5;
                    // searchCount restarts at 5. timer1 is toggled rather than enabled, so it
                    // turns off if it was already running.
                    Search.Instance().timer1.Enabled = !Search.Instance().timer1.Enabled;
                    Search.Instance().glassCover.Visible = false;
                    Search.Instance().Show();
                    break;

                case 17://清空
                case 18:
                    WarningWindow.Instance().CloseWarningWindow();
                    // Cases 17 and 18 both delete files first and then folders.
                    file_Delete();
                    folder_Delete();
                    break;

                case 19:
                    WarningWindow.Instance().CloseWarningWindow();
                    recover_File();
                    break;
            }
        }

        //关闭按钮
        private void Out_Click(object sender, EventArgs e)
        {
            // Flag 3 makes a yes press on this prompt close the form through case 3 of Yes_Click.
            WarningWindowClickFlag = 3;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Properties.Resources.OutYesOrNo, 2, this, 0);
        }

        //设置相应文本属性
        private void SetDirectionText(int start, int end)
        {
            Directions.SelectionStart = start;
            // The second argument is used as a length, not an end index. SetDirectionText(10, 5)
            // formats characters 10 to 14.
            Directions.SelectionLength = end;
            Directions.SelectionFont = new Font("黑体 ", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Directions.SelectionColor = Color.Black;
        }

        private void Directions_MouseMove(object sender, MouseEventArgs e)
        {
            // Focuses the help box whenever the mouse moves over it.
            Directions.Focus();
        }
        //措施跳转url
        private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // If any process named iexplore is running, the link is opened by the shell's default
            // handler. Otherwise IEXPLORE.EXE is started with the link as its argument.
            Process[] processes = Process.GetProcessesByName("iexplore");
            if (processes.Length > 0)
            {
                Process.Start(e.LinkText);
            }
            else
            {
                Process.Start("IEXPLORE.EXE", e.LinkText);
            }
        }

        private void TriggerUpgradeDevSoft()
        {
            // The total counts packets for every part that needs updating, but only one update
            // starts, part 3 before part 2. For example, 40 packets for part 3 and 10 for part 2
            // set the bar's maximum to 50. The progress form is registered as an observer before
            // the update begins.
            int total = 0;
            if (DeviceSoftUpdater.Instance().NeedUpdate((byte)3))
            {
                total = DeviceSoftUpdater.Instance().getPacketCount(3);
            }
            if (DeviceSoftUpdater.Instance().NeedUpdate((byte)2))
            {
                total += DeviceSoftUpdater.Instance().getPacketCount(2);
            }
            TransController.Instance().AddObserver(ProgressBarForm.Instance());
            ProgressBarForm.Instance().SetMax(total);
            if (DeviceSoftUpdater.Instance().NeedUpdate((byte)3))
            {
                DeviceSoftUpdater.Instance().update(3);
            }
            else if (DeviceSoftUpdater.Instance().NeedUpdate((byte)2))
            {
                DeviceSoftUpdater.Instance().update(2);
            }

            ProgressBarForm.Instance().ShowProgressBar();
        }
    }
}
