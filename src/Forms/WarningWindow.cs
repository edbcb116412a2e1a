/*
 * Shows a borderless modal message box through one shared window from Instance(), in a layout
 * picked by hasbutton. 0 has no buttons and is closed by a background timer thread, 1 is a
 * single-button layout, and 2 shows Yes and No wired to MainFunction. ShowWarning lays out and
 * shows the window directly on the UI thread. From another thread it stores the text, layout and
 * owner in fields and queues showWarningDelegateMethod with BeginInvoke. The delegates it relies
 * on exist only after WarningWindow_Load has run, and each close method here ends in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Data;
using NoPass.Controller;
using NoPass.Transaction;
using NoPass.Utils;
using System.Runtime.InteropServices;
using System.Threading;
using NoPass.Observer;

namespace NoPass.Forms
{
    public partial class WarningWindow : Form
    {
        private const int CS_DropSHADOW = 0x20000;
        private const int GCL_STYLE = (-26);
        //设置窗口的非客户端属性。
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);
        //返回与指定窗口相关联的一个32位值。
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetClassLong(IntPtr hwnd, int nIndex);

        public delegate void CloseDelegate();
        public delegate void CloseNoButtonWindowDelegate();
        public delegate void ShowWarningDelegate(int time);
        public delegate void mm(int time);
        //点击确定返回 1 退出  0取消
        public string warninginfo;
        public byte WarningWindowClickFlag;

        public WarningWindow warningwindow;

        public CloseDelegate closeDelegate;
        public CloseNoButtonWindowDelegate closeNoButtonWindowDelegate;
        public ShowWarningDelegate showWarningDelegate;
        public mm hh;

        private static WarningWindow instance;
        private string warningtext;
        //有几个按钮
        private byte hasbutton;
        private Form parent;


        /// <summary>
        /// Private, so windows come only from Instance(). Yes and No are wired to MainFunction's
        /// handlers here, and their starting colours match the ones restored on mouse leave.
        /// </summary>
        private WarningWindow()
        {
            InitializeComponent();
            Yes.Click += new System.EventHandler(MainFunction.Instance().Yes_Click);
            No.Click += new System.EventHandler(MainFunction.Instance().No_Click);
            Yes.BackColor = FormConstUtil.inBlue;
            No.BackColor = FormConstUtil.gray;
            No.MouseMove += No_MouseMove;
            No.MouseLeave += No_MouseLeave;
            Yes.MouseMove += Yes_MouseMove;
            Yes.MouseLeave += Yes_MouseLeave;
        }

        static Mutex mutex = null;

        public static WarningWindow Instance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new WarningWindow();
            return instance;
        }

        /// <summary>
        /// Runs on first show, inside ShowDialog. The three delegates are created only here, so
        /// ShowWarning's off-thread branch and WaitTime need the window to have loaded once. The
        /// designer part adds only Complete, No and Yes to Controls, so WarningText joins the form
        /// here.
        /// </summary>
        private void WarningWindow_Load(object sender, EventArgs e)
        {


            this.Controls.Add(WarningText);
            this.Icon = Properties.Resources.logo;
            this.showWarningDelegate = new ShowWarningDelegate(this.showWarningDelegateMethod);
            this.closeDelegate = new CloseDelegate(closeDelegateMethod);
            this.closeNoButtonWindowDelegate = new CloseNoButtonWindowDelegate(closeNoButtonWindowDelegateMethod);
            Complete.Click += LockScreen.Instance().ReBrush_Click;
        }

        public void closeNoButtonWindowDelegateMethod()
        {
            this.Dispose();
        }

        /// <summary>
        /// Auto-close timer for the button-less layout, run on a background thread. It sleeps the
        /// given milliseconds. Because it starts before ShowDialog creates the handle, it then
        /// waits until the handle and close delegate exist or the window is disposed. From this
        /// thread the close is queued onto the UI thread. Finally it signals MainFunction's
        /// autoEvent when isDeletePass is set.
        /// </summary>
        private void WaitTime(object time)
        {
            System.Threading.Thread.Sleep(Convert.ToInt32(time));
            SpinWait.SpinUntil(() => (this.IsHandleCreated && this.closeNoButtonWindowDelegate != null) || this.IsDisposed);
            if (this.IsHandleCreated)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(closeNoButtonWindowDelegate);

                }
                else
                {
                    this.Dispose();
                }
            }
            if (MainFunction.Instance().isDeletePass)
            {
                MainFunction.Instance().autoEvent.Set();
            }
        }
        /// <summary>
        /// UI-thread half of ShowWarning's off-thread branch, reading the fields it stored. Layouts
        /// 1 and 2 move WarningText into BackPanel. Layout 0 centres it, sets the warning
        /// background and starts WaitTime. Any other value only sets the text.
        /// </summary>
        public void showWarningDelegateMethod(int time)
        {
            WarningText.Text = warningtext;
            if (hasbutton == 1)
            {
                this.BackgroundImage = null;
                BackPanel.Location = new Point(8, 8);
                BackPanel.Controls.Add(WarningText);
            }
            else if (hasbutton == 2)
            {
                this.BackgroundImage = null;
                BackPanel.Location = new Point(8, 8);
                BackPanel.Controls.Add(WarningText);
                Yes.Visible = true;
                No.Visible = true;
            }
            else if (hasbutton == 0)
            {
                // With the 250x120 borderless form and the 240x75 label this gives (5, 22).
                WarningText.Location = new Point((this.Width - WarningText.Width) / 2, (this.Height - WarningText.Height) / 2);  //信息的坐位置
                this.Controls.Add(WarningText);
                this.BackgroundImage = Properties.Resources.warning;
                Yes.Visible = false;
                No.Visible = false;
                new System.Threading.Thread(WaitTime) { IsBackground = true }.Start((object)time);
            }
            // ShowDialog throws on a form that is already visible, so it is hidden first.
            this.Visible = false;
            // Blocks until closed; the owner here is always MainFunction's instance, not the
            // stored parent.
            ShowDialog(MainFunction.Instance());
            Dispose();
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="warningtext"></param>
        /// <param name="hasbutton"></param>
        /// <param name="parent"></param>
        /// <param name="time"></param>
        public void ShowWarning(string warningtext, byte hasbutton, Form parent, int time)
        {
            // Off the UI thread the values go into fields and the call returns at once; on the UI
            // thread it blocks until the window closes.
            if (this.InvokeRequired)
            {
                this.warningtext = warningtext;
                this.hasbutton = hasbutton;
                this.parent = parent;
                // Queued on the shared instance rather than on this; showWarningDelegate is null
                // until Load has run.
                instance.BeginInvoke(showWarningDelegate, time);
            }
            else
            {
                WarningText.Text = warningtext;

                if (hasbutton == 1)
                {
                    this.BackgroundImage = null;
                    BackPanel.Location = new Point(8, 8);
                    BackPanel.Controls.Add(WarningText);
                    Yes.Visible = false;
                    No.Visible = false;
                    // Only this path makes Complete visible; its click is handled by LockScreen.
                    Complete.Visible = true;
                }
                else if (hasbutton == 2)
                {
                    this.BackgroundImage = null;
                    BackPanel.Location = new Point(8, 8);
                    BackPanel.Controls.Add(WarningText);
                    Yes.Visible = true;
                    No.Visible = true;
                }
                else if (hasbutton == 0)
                {
                    WarningText.Location = new Point((this.Width - WarningText.Width) / 2, (this.Height - WarningText.Height) / 2);  //信息的坐位置
                    this.Controls.Add(WarningText);
                    Complete.Visible = false;
                    Yes.Visible = false;
                    No.Visible = false;
                    new System.Threading.Thread(WaitTime) { IsBackground = true }.Start((object)time);
                }
                this.Visible = false;
                ShowDialog(parent);
                Dispose();
            }
        }

        public void closeDelegateMethod()
        {
            Dispose();
        }

        public void CloseWarningWindow()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(closeDelegate);
            }
            else
            {
                this.Dispose();
            }
        }
        /// <summary>
        /// Returns at once. CloseWarningWindow runs on a new background thread, where
        /// InvokeRequired is true once the handle exists, so the close is queued onto the UI
        /// thread.
        /// </summary>
        public void WarningWindowClose()
        {
            new Thread(CloseWarningWindow) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Draws only a one-pixel inBlue frame; Width-1 and Height-1 keep the right and bottom
        /// edges inside the window. base.OnPaint is not called, so Paint handlers are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(FormConstUtil.inBlue)), 0, 0, this.Width - 1, this.Height - 1);
        }

        private void No_MouseMove(object sender, MouseEventArgs e)
        {
            No.BackColor = FormConstUtil.lightBlue;
        }

        private void No_MouseLeave(object sender, EventArgs e)
        {
            No.BackColor = FormConstUtil.gray;
        }

        private void Yes_MouseMove(object sender, MouseEventArgs e)
        {
            Yes.BackColor = FormConstUtil.lightBlue;
        }

        private void Yes_MouseLeave(object sender, EventArgs e)
        {
            Yes.BackColor = FormConstUtil.inBlue;
        }

    }
}
