/*
 * Receives device and transfer callbacks as an observer of ComController and TransController, and
 * also draws the form's own window frame and handles its tray, menu, timer and close actions. Each
 * observer callback posts its arguments to the form's UI thread with BeginInvoke and a matching
 * delegate field, then returns before that delegate runs. WndProc makes the borderless form
 * resizable at its edges and draggable from its background, and OnPaint draws the title band and
 * the left column. The two exit paths share one order: dispose the tray icon, clear the keyboard
 * hook, disconnect, save the battery percentage to the current-device record, clear the Decrypt
 * folder, then end the process. A timer counts ticks and raises an authentication prompt, and
 * SavedDataClassify sorts stored records into web, app, important and favorites lists by their
 * flag.
 */
#region using 引用
using System;
using System.Collections.Generic;
using System.Text;
using System.Media;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using NoPass.shadow;
using NoPass.Utils;
using NoPass.Observer;
using NoPass.Properties;
using NoPass.Forms;
using NoPass.Controller;
using NoPass.CustomView;
using NoPass.Data;
#endregion

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {

        #region ComObserver初始化接口
        /// <summary>
        /// BeginInvoke is asynchronous, so this callback returns at once and the delegate runs
        /// later on the thread that owns the form's handle. BeginInvoke throws if that handle has
        /// not been created yet. The same pattern holds for every callback below.
        /// </summary>
        public void onWritePassTransTimeout()
        {
            Logger.WriteLine("onWritePassTransTimeoutDelegate>>>>>>>>>>>>>>");
            this.BeginInvoke(onWritePassTransTimeoutDelegate);
        }

        /// <summary>
        /// Both values are passed on in this order, code first and then index, matching the
        /// delegate's parameter order.
        /// </summary>
        public void onWritePassTransResult(int code, int index)
        {
            this.BeginInvoke(onWritePassTransResultDelegate, code, index);
        }

        public void onWritePassFinish(String url, String username, Byte[] encryptedPass)
        {
            Logger.WriteLine("TransFactory onWritePassFinish url :" + url + ", username:" + username);
            this.BeginInvoke(onWritePassFinishDelegate, url, username, encryptedPass);
        }

        public void onWriteUnTransTimeout()
        {
            this.BeginInvoke(onWriteUnTransTimeoutDelegate);
        }

        public void onWriteUnTransResult(int code)
        {
            this.BeginInvoke(onWriteUnTransResultDelegate, code);
        }

        public void onWriteUnFinish(String url, String username, byte[] fp2)
        {

            this.BeginInvoke(onWriteUnFinishDelegate, url, username, fp2);
        }

        public void onReadPassTransTimeout()
        {
            this.BeginInvoke(onReadPassTransTimeoutDelegate);
        }

        public void onReadPassTransResult(int code)
        {
            this.BeginInvoke(onReadPassTransResultDelegate, code);
        }

        /// <summary>
        /// Only the password reaches the UI delegate, and url and username are dropped, so the
        /// delegate takes a single argument.
        /// </summary>
        public void onReadPassFinish(String url, String username, String password)
        {
            this.BeginInvoke(onReadPassFinishDelegate, password);
        }

        public void onModifyPassTransTimeout()
        {
            this.BeginInvoke(onModifyPassTransTimeoutDelegate);
        }

        public void onModifyPassTransResult(int code)
        {
            Logger.WriteLine("onModifyPassTransResult>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            this.BeginInvoke(onModifyPassTransResultDelegate, code);
        }

        /// <summary>
        /// The log line writes 0 for a null encryptedPass instead of dereferencing it, and the null
        /// is then forwarded unchanged.
        /// </summary>
        public void onModifyPassFinish(String url, String username, Byte[] encryptedPass)
        {
            Logger.WriteLine("MainFunction onModifyPassFinish:{0}", encryptedPass == null ? 0 : encryptedPass.Length);
            this.BeginInvoke(onModifyPassFinishDelegate, url, username, encryptedPass);
        }

        public void onDeletePassTransTimeout()
        {
            this.BeginInvoke(onDeletePassTransTimeoutDelegate);
        }

        /// <summary>
        /// The four values are forwarded in the order accountname, url, username, code, which
        /// differs from the order used in the log line.
        /// </summary>
        public void onDeletePassTransResult(String accountname, String url, String username, int code)
        {
            Logger.WriteLine("TransFactory onDeletePassTransResult url :" + url + ", username:" + username);
            this.BeginInvoke(onDeletePassTransResultDelegate, accountname, url, username, code);
        }

        public void onDumpTriadTransTimeout()
        {
            this.BeginInvoke(onDumpTriadTransTimeoutDelegate);
        }

        public void onDumpTriadTransResult(int code)
        {
            this.BeginInvoke(onDumpTriadTransResultDelegate, code);
        }


        /// <summary>
        /// The same List instance is handed to the UI delegate, so the handler sees the caller's
        /// list object rather than a snapshot.
        /// </summary>
        public void onDumpTriadFinish(List<Account> accounts)
        {
            this.BeginInvoke(onDumpTriadFinishDelegate, accounts);
        }


        //当固件升级失败时，关闭当前弹窗并提示失败
        public void CloseWarningWindow()
        {
            // The current singleton window is disposed before Instance() is asked again for a
            // window to show the failure message. Unlike the callbacks, this method does not go
            // through BeginInvoke.
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.UpgradeFailed, 0, this, 2000);
        }

        public void onUpgradeDevSoftTransResult(Byte fileId, int code)
        {
            this.BeginInvoke(onUpgradeDevSoftTransResultDelegate, fileId, code);
        }

        /// <summary>
        /// fileId is not forwarded, because the timeout delegate takes no arguments, unlike the
        /// result callback above.
        /// </summary>
        public void onUpgradeDevSoftTransTimeout(Byte fileId)
        {
            this.BeginInvoke(onUpgradeDevSoftTransTimeoutDelegate);
        }

        /// <summary>
        /// Progress notifications are accepted to satisfy the observer contract and are ignored.
        /// </summary>
        public void onIncrementProgress()
        {
        }
        public void onResetDeviceTransResult(int code)
        {
            this.BeginInvoke(onResetDeviceTransResultDelegate, code);
        }



        public void onResetDeviceTransTimeout()
        {
            this.BeginInvoke(onResetDeviceTransTimeoutDelegate);
        }


        public void onModifyNickNameResult(int code)
        {
            this.BeginInvoke(onModifyNickNameResultDelegate, code);
        }

        public void onModifyNickNameTransTimeout()
        {
            this.BeginInvoke(onModifyNickNameTransTimeoutDelegate);
        }

        public void onSynDeviceInfoResult(int code)
        {
            this.BeginInvoke(onSynDeviceInfoResultDelegate, code);
        }
        public void onSynDeviceInfoFinish(string deviceName, List<FPModuleName> fpModuleName)
        {
            this.BeginInvoke(onSynDeviceInfoFinishDelegate, deviceName, fpModuleName);
        }
        public void onSetFPModuleNameResult(int code)
        {
            this.BeginInvoke(onSetFPModuleNameResultDelegate, code);
        }

        public void onSynDeviceInfoTransTimeout()
        {
            this.BeginInvoke(onSynDeviceInfoTransTimeoutDelegate);
        }
        public void onSetFPModuleNameTimeout()
        {
            this.BeginInvoke(onSetFPModuleNameTimeoutDelegate);
        }

        public void onDeleteFPTransResult(int code)
        {
            this.BeginInvoke(onDeleteFPTransResultDelegate, code);
        }

        public void onDeleteFPTransTimeout()
        {
            this.BeginInvoke(onDeleteFPTransTimeoutDelegate);
        }
        /// <summary>
        /// Reads the desktop wallpaper path into a 300-character buffer and scales it to the
        /// primary screen for the lock screen background; the height gets an extra 10
        /// pixels.
        /// </summary>
        public void ScreenLockSet()
        {
            // The capacity of 300 must match the size passed to SystemParametersInfo on the next
            // line, because that is the buffer length the call is told it may fill.
            StringBuilder str = new StringBuilder(300);
            Util.SystemParametersInfo(Util.SPI_GETDESKWALLPAPER, 300, str, 0);
            String wallpaperPath = str.ToString();
            // Bitmap.FromFile throws if the returned path does not name a readable image file, so
            // the lock screen picture is only set when the wallpaper is a loadable file.
            LockScreen.Instance().ScreenLockPicture.Image = Util.ResizeImage((Bitmap)Bitmap.FromFile(wallpaperPath), Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height + 10, 1);
        }
        /// <summary>
        /// Both controllers drop this form as an observer before the lock screen appears, so no
        /// device or transfer callbacks reach the main form while it is locked. The form stays
        /// detached until it is added as an observer again.
        /// </summary>
        public void CtrlAndWToLockScreen()
        {
            //移除观察者
            ComController.Instance().RemoveObserver(this);
            TransController.Instance().RemoveObserver(this);

            LockScreen.Instance().Show();
        }
        #endregion

        #region PaintEvent

        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x0201;
            const int HTBOTTOMLEFT = 16;
            const int HTCAPTION = 2;
            switch (m.Msg)
            {
                // base.WndProc runs first so m.Result holds the default hit-test value. Only
                // points in the edge bands overwrite it, and the interior keeps what the base
                // returned.
                case Constants.WM_NCHITTEST:
                    base.WndProc(ref m);
                    // WM_NCHITTEST packs screen coordinates as two signed 16-bit halves of LParam,
                    // low word X and high word Y; they are read as signed here (a monitor left of
                    // or above the primary gives negative ones) and converted to client
                    // coordinates before the edge tests.
                    Point vPoint = new Point((short)((int)m.LParam & 0xFFFF),
                        (short)((int)m.LParam >> 16 & 0xFFFF));
                    vPoint = PointToClient(vPoint);
                    // Corners are tested before sides. For an 800x600 client area, (3, 300) gives
                    // the left edge, (3, 598) gives bottom-left and (797, 2) gives top-right. The
                    // bands are X or Y from 0 to 5 on the left and top, and the last five pixels
                    // on the right and bottom.
                    if (vPoint.X <= 5)
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)Guying_HTTOPLEFT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMLEFT;
                        else m.Result = (IntPtr)Guying_HTLEFT;
                    else if (vPoint.X >= ClientSize.Width - 5)
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)Guying_HTTOPRIGHT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)Guying_HTBOTTOMRIGHT;
                        else m.Result = (IntPtr)Guying_HTRIGHT;
                    else if (vPoint.Y <= 5)
                        m.Result = (IntPtr)Guying_HTTOP;
                    else if (vPoint.Y >= ClientSize.Height - 5)
                        m.Result = (IntPtr)Guying_HTBOTTOM;
                    break;
                // A left press that reaches the form itself is rewritten as a non-client press on
                // the caption, so Windows starts a window drag from any bare part of the form.
                case WM_LBUTTONDOWN:
                    m.Msg = Constants.WM_NCLBUTTONDOWN;
                    m.LParam = IntPtr.Zero;
                    m.WParam = new IntPtr(HTCAPTION);  
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// base.OnPaint is not called, so handlers attached to the form's Paint event are not
        /// raised. The code fills a 76-pixel band across the full width, draws the logo at its
        /// natural size at the top-left, and fills a 207-pixel-wide column below the band down to
        /// the bottom.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            Rectangle titleRec = new Rectangle(0, 0, this.Width, 76);
            g.FillRectangle(new SolidBrush(Color.FromArgb(55, 87, 152)), titleRec);
            g.DrawImage(Resources.logo1, 0, 0,Resources.logo1.Width, Resources.logo1.Height);
            g.FillRectangle(new SolidBrush(Color.FromArgb(52, 57, 61)), 0, 76, 207, this.Height - 76);
        }

        #endregion


        #region 按钮事件处理

        private void StopRectTimer_Tick(object sender, EventArgs e)
        {
        }
        private void FrmLocation_LocationChanged(object sender, EventArgs e)
        {
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button acts. A minimized form is shown and restored before
            // SwitchToThisWindow brings it to the front, and in any other state it is only brought
            // forward.
            if (e.Button == MouseButtons.Left)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.Show();
                    this.WindowState = FormWindowState.Normal;
                    SwitchToThisWindow(this.Handle, true);
                }
                else
                    SwitchToThisWindow(this.Handle, true);
            }
        }
        /// <summary>
        /// Unlike ClosePic_Click, this path does not close mSerialPort itself. It also removes
        /// Decrypt entirely with a recursive Directory.Delete instead of DeleteFolder.
        /// Environment.Exit(0) ends the process without the form's normal closing sequence.
        /// </summary>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().notifyIcon1.Dispose();
            MainFunction.Instance().keyhook.Hook_Clear();
            ComController.Instance().Disconnect();
            #region 保存电量
            // The device field is reloaded from file so the battery value is written onto the
            // stored current-device record. If no record loads (null), the battery is not saved.
            device = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                device.setBattery(batterypercent);
                DeviceManager.Instance().UpdateDevice(Util.DeviceFileType.CurrentDevice, device);
            }
            #endregion
            // "Decrypt" is relative, so it resolves against the process's current working
            // directory.
            if (Directory.Exists("Decrypt"))
            {
                Directory.Delete("Decrypt", true);
            }
            System.Environment.Exit(0);
        }

        public void 显示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            // Anchor is cleared only when the restored form's top edge is at or above screen
            // coordinate 0.
            if (this.Top <= 0)
            {
                this.Anchor = AnchorStyles.None;
            }
        }

        private void LockScreenSelect_Click(object sender, EventArgs e)
        {
            // The flag is set before the prompt is shown, so whichever code reads
            // WarningWindowClickFlag afterwards sees this value for the lock-screen question.
            WarningWindowClickFlag = 13;
            WarningWindow.Instance().Dispose();
            WarningWindow.Instance().ShowWarning(Resources.isLockScreen, 2, this, 0);
        }

        #region 窗体最大化，最小化时对左侧和右侧窗体的位置重置

        private void MinPic_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Empties dir recursively but never deletes dir itself. Files have their ReadOnly
        /// attribute cleared before deletion. Each subdirectory is emptied first, because
        /// Directory.Delete without recursion needs an empty folder.
        /// </summary>
        public static void DeleteFolder(string dir)
        {

            foreach (string d in Directory.GetFileSystemEntries(dir))
            {
                if (File.Exists(d))
                {
                    FileInfo fi = new FileInfo(d);
                    // The ReadOnly test searches the attribute names as text, and a match resets
                    // all attributes to Normal, not just ReadOnly.
                    if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                        fi.Attributes = FileAttributes.Normal;
                    File.Delete(d);//直接删除其中的文件  
                }
                else
                {
                    DirectoryInfo d1 = new DirectoryInfo(d);
                    // An already empty subdirectory skips the recursion and is deleted straight
                    // away.
                    if (d1.GetFileSystemInfos().Length != 0)
                    {
                        DeleteFolder(d1.FullName);////递归删除子文件夹
                    }
                    Directory.Delete(d);
                }
            }
        }

        #endregion

        private void ClosePic_Click(object sender, EventArgs e)
        {
            MainFunction.Instance().notifyIcon1.Dispose();
            MainFunction.Instance().keyhook.Hook_Clear();
            ComController.Instance().Disconnect();
            // After Disconnect the port is checked again and closed if it is still open.
            if (ComController.Instance().mSerialPort.IsOpen)
            {
                ComController.Instance().mSerialPort.Close();
            }
            #region 保存电量
            device = DeviceManager.Instance().LoadDeviceInfoFromFile(Util.DeviceFileType.CurrentDevice);
            if (device != null)
            {
                device.setBattery(batterypercent);
                DeviceManager.Instance().UpdateDevice(Util.DeviceFileType.CurrentDevice, device);
            }
            #endregion
            if (Directory.Exists("Decrypt"))
            {
                // DeleteFolder leaves the Decrypt directory itself in place but empty, whereas the
                // tray menu exit removes the folder.
                DeleteFolder("Decrypt");
            }
            System.Environment.Exit(0);
        }
        private void formMinMaxClose_MouseMove(object sender, MouseEventArgs e)
        {
            // The hovered button is identified by comparing sender against each PictureBox. Any
            // other sender changes nothing, and MouseLeave below restores the same three buttons.
            if (sender.Equals(this.minPic))
            {
                this.minPic.Image = Resources.min_move;
                this.minPic.BackColor = FormConstUtil.lightBlue;
            }
            else if (sender.Equals(this.maxPic))
            {
                this.maxPic.Image = Resources.max_move;
                this.maxPic.BackColor = FormConstUtil.lightBlue;
            }
            else if (sender.Equals(this.closePic))
            {
                this.closePic.Image = Resources.close_move;
                this.closePic.BackColor = Color.OrangeRed;
            }
        }

        private void formMinMaxClose_MouseLeave(object sender, EventArgs e)
        {
            if (sender.Equals(this.minPic))
            {
                this.minPic.Image = Resources.min_leave;
                this.minPic.BackColor = System.Drawing.Color.Transparent;
            }
            else if (sender.Equals(this.maxPic))
            {
                this.maxPic.Image = Resources.max_leave;
                this.maxPic.BackColor = System.Drawing.Color.Transparent;
            }
            else if (sender.Equals(this.closePic))
            {
                this.closePic.Image = Resources.close_leave;
                this.closePic.BackColor = System.Drawing.Color.Transparent;
            }
        }

        private void AppMange_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void AppMange_MouseLeave(object sender, EventArgs e)
        {
        }
        #endregion
        #region 计时器

        /// <summary>
        /// 计时超过30次之后，会自动调出验证弹窗
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            // Nothing here resets iOperCount. From the 31st tick on, every tick therefore disposes
            // and re-shows the prompt while the count stays above 30.
            iOperCount++;
            if (iOperCount > 30)
            {
                // The flag is set before the window is shown so the prompt's response can be told
                // apart from the lock-screen one, which uses flag 13.
                WarningWindowClickFlag = 5;
                WarningWindow.Instance().Dispose();
                WarningWindow.Instance().ShowWarning(Resources.AuthToOpen, 2, this, 0);
            }
            Logger.WriteLine(iOperCount.ToString());
        }
        #endregion

        #region 测试
        public void closeWaitingWindowDelegateMethod()
        {
            Transparent.Instance().Close();
        }

        /// <summary>
        /// Drawing goes through CreateGraphics rather than a Paint handler, so the content is not
        /// kept: the next repaint of the PictureBox erases it. Text is drawn at (60, 15) with a
        /// gray rule at y=39 from x=0 to 266.
        /// </summary>
        private void ReDrawContents(PictureBox pic, string text)
        {
            Font textFont = new Font("微软雅黑", 11, FontStyle.Bold);
            Graphics g = pic.CreateGraphics();
            g.Clear(Color.LightSeaGreen);
            pic.BackColor = Color.LightSeaGreen;
            g.DrawString(text, textFont, new SolidBrush(Color.White), new PointF(60, 15));
            g.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Gray)), new Point(0, 39), new Point(266, 39));
        }
        private String makePicName(String flag, String picname)
        {
            String MsgFlagtmp;
            Byte[] FlagValue = new byte[1];
            // The length is a character count cast to byte, so it wraps past 255; 300 characters
            // gives 44. For flag "A" and picname "abc", the result is "A", then the character for
            // byte 3 in the default encoding, then "abc".
            FlagValue[0] = (Byte)picname.Length;
            MsgFlagtmp = flag + Encoding.Default.GetString(FlagValue) + picname;
            return MsgFlagtmp;
        }
        #endregion
        //将保存的数据按WEB、APP、重要信息及收藏分类
        private void SavedDataClassify()
        {
            // The empty list is replaced straight away by the data read from UserData.dat, and the
            // three target lists are appended to, not cleared, so each call adds every matching
            // record again.
            List<PassWordLibInfo> userData = new List<PassWordLibInfo>();
            userData = Util.GetUserData("UserData.dat", false);
            foreach (PassWordLibInfo item in userData)
            {
                // The first MakeFlag argument selects the category, 0 web, 1 app or 2 important,
                // and a second argument of 1 also adds the record to favorites. The third argument
                // does not affect the outcome. A flag equal to MakeFlag(1, 1, 0) fails this test,
                // matches the app branch and lands in both APPInfo and FavoritesInfo, while flags
                // matching no branch are skipped.
                if (Util.byteToString(item.flag) == Util.MakeFlag(0, 0, 0) || Util.byteToString(item.flag) == Util.MakeFlag(0, 0, 1) || Util.byteToString(item.flag) == Util.MakeFlag(0, 1, 1) || Util.byteToString(item.flag) == Util.MakeFlag(0, 1, 0))
                {
                    this.WebInfo.Add(item);
                    if (Util.byteToString(item.flag) == Util.MakeFlag(0, 1, 1) || Util.byteToString(item.flag) == Util.MakeFlag(0, 1, 0))
                    {
                        this.FavoritesInfo.Add(item);
                    }
                }
                else if (Util.byteToString(item.flag) == Util.MakeFlag(1, 0, 0) || Util.byteToString(item.flag) == Util.MakeFlag(1, 0, 1) || Util.byteToString(item.flag) == Util.MakeFlag(1, 1, 1) || Util.byteToString(item.flag) == Util.MakeFlag(1, 1, 0))
                {
                    this.APPInfo.Add(item);
                    if (Util.byteToString(item.flag) == Util.MakeFlag(1, 1, 1) || Util.byteToString(item.flag) == Util.MakeFlag(1, 1, 0))
                    {
                        this.FavoritesInfo.Add(item);
                    }
                }
                else if (Util.byteToString(item.flag) == Util.MakeFlag(2, 0, 0) || Util.byteToString(item.flag) == Util.MakeFlag(2, 0, 1) || Util.byteToString(item.flag) == Util.MakeFlag(2, 1, 1) || Util.byteToString(item.flag) == Util.MakeFlag(2, 1, 0))
                {
                    this.ImportantInfo.Add(item);
                    if (Util.byteToString(item.flag) == Util.MakeFlag(2, 1, 1) || Util.byteToString(item.flag) == Util.MakeFlag(2, 1, 0))
                    {
                        this.FavoritesInfo.Add(item);
                    }
                }
            }
        }
        /// <summary>
        /// A single byte is decoded with Encoding.Default, the same conversion makePicName uses for
        /// its length byte.
        /// </summary>
        private String byteToString(byte Byte)
        {
            byte[] _byte = new byte[1];
            _byte[0] = Byte;
            return Encoding.Default.GetString(_byte);
        }

        #region LockScreen.cs部分自己所写的文件

        /// <summary>
        /// A fixed prompt is drawn at (70, 200) in a 15-point bold font on every paint of the
        /// panel, so it survives repaints, unlike ReDrawContents.
        /// </summary>
        private void Lock_Top_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawString("刷指纹查看密码", new Font("微软雅黑", 15, FontStyle.Bold), new SolidBrush(Color.White), new PointF(70, 200));
        }
        #endregion
    }
}
