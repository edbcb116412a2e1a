/*
 * Main application window, created once and reused, that lays out a lock-screen header, an account
 * list and a file area and ties them to a connected device. The private constructor adds
 * code-built controls on top of the designer layout, wires shared hover and paint handlers, and
 * fills six website category lists from embedded resources. Reload clears cached account and URL
 * data, resets the authenticated flag, registers with the communication and transfer controllers,
 * then asks for fingerprint authentication or starts a scan. Resizing stretches panels beyond a
 * 1000 by 655 baseline and rebuilds the file area for the category in selectFileType.
 */
namespace NoPass.Forms
{
    using global::NoPass.Controller;
    using global::NoPass.Controls;
    using global::NoPass.CustomView;
    using global::NoPass.Data;
    using global::NoPass.Observer;
    using global::NoPass.Properties;
    using global::NoPass.shadow;
    using global::NoPass.Utils;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.Serialization.Json;
    using System.Threading;
    using System.Windows.Forms;

    public partial class MainFunction : SkinMain, ComObserver, TransObserver
    {
        private ContextMenuStrip Menu = new ContextMenuStrip();
        public Guid IID_IHTMLDocument = new Guid("626FC520-A41E-11CF-A731-00A0C9082637");
        /// <summary>
        /// Width in pixels of one entry in the list-style file view. It starts at 500 and is
        /// recomputed in MainFunction_SizeChanged as 500 plus the width beyond 1000, so a 1200-wide
        /// form gives 700.
        /// </summary>
        private int itemSize = 500;
        public Label currentDevice = new Label();
        public Label LOCK = new Label();
        public PictureBox openIcon = new PictureBox();
        public PictureBox grayPic = new PictureBox();
        public LinkLabel switchDevice = new LinkLabel();
        private Label SoftwareVersion = new Label();
        private Label HardwareVersion = new Label();
        private RichTextBox Directions = new RichTextBox();
        private OpaqueCommand cmd = new OpaqueCommand();
        public byte AppWebFlag = 1;
        private Button Yes = new Button();
        private Button No = new Button();
        private Panel SetupWarningPanel = new Panel();
        private Label SetupWarningText = new Label();
        private List<AppWebInfo> UserInfo = new List<AppWebInfo>();
        public List<AppWebInfo> URLInfo = new List<AppWebInfo>();
        private AppWebInfo UserOrURLData = new AppWebInfo();
        private PictureBox FingerPicture = new PictureBox();
        private Label PlaceFinger = new Label();
        private Label MoveFinger = new Label();
        private Label Tips = new Label();
        /// <summary>
        /// Semi-transparent overlay that covers the whole form. It starts hidden, and
        /// MainFunction_SizeChanged keeps its size equal to the form's size.
        /// </summary>
        public LoadingPanel glassBack = new LoadingPanel();
        private Panel AppWebListLine = new Panel();
        private int lastPanelVeticalScrollValue = -1;
        private PictureBox WaitPicture = new PictureBox();
        public KeyHook keyhook = new KeyHook();
        public MouseHook mousehook = new MouseHook();
        private SetScreenLockInfo lockScreeninfo = new SetScreenLockInfo();
        private DeviceMonitor devicemonitor = new DeviceMonitor();
        private List<string> filename = new List<string>();
        public List<PassWordLibInfo> APPInfo = new List<PassWordLibInfo>();
        public List<PassWordLibInfo> ImportantInfo = new List<PassWordLibInfo>();
        public List<PassWordLibInfo> WebInfo = new List<PassWordLibInfo>();
        public List<PassWordLibInfo> FavoritesInfo = new List<PassWordLibInfo>();
        public List<FPModuleName> FPName = new List<FPModuleName>();
        private bool isAutoSynFP = true;
        private bool isAutoSynUN = true;
        private bool isBigPicSelect = true;
        /// <summary>
        /// Backup folder under the user's Documents folder. The constructor fills it in, so it is
        /// empty only before construction.
        /// </summary>
        public string safeBoxBackupPath = "";
        /// <summary>
        /// Six website category lists (emails through tools), each filled in the constructor by
        /// parsing one embedded resource.
        /// </summary>
        public List<WebItem> emails = new List<WebItem>();
        public List<WebItem> entertainment = new List<WebItem>();
        public List<WebItem> forum = new List<WebItem>();
        public List<WebItem> shopping = new List<WebItem>();
        public List<WebItem> social = new List<WebItem>();
        public List<WebItem> tools = new List<WebItem>();
        public ModuleInfo moduleInfo = new ModuleInfo();
        private Device device = new Device();
        /// <summary>
        /// Starts unsignaled, so the first WaitOne on it blocks until some code calls Set.
        /// </summary>
        public AutoResetEvent autoEvent = new AutoResetEvent(false);
        private List<int> dataItemIndex = new List<int>();
        public int selectListIndex = 0x3e8;
        private string selectPassword = "";
        private int eachPercent = 6;
        private List<OfenUsedData> ofenuseddata = new List<OfenUsedData>();
        private List<string> mypicname = new List<string>();
        private List<string> myvideoname = new List<string>();
        private List<string> mydocname = new List<string>();
        public byte infotype = 0xff;
        private List<string> viewFolderName = new List<string>();
        private byte favoritesFlag = 0xff;
        public byte column = 0xff;
        public byte sortStyle = 0xff;
        private string copyInfoName = "";
        private bool isPain = true;
        private string encFileName = "";
        private string selectFileName = "";
        private List<string> multipleSelectFileName = new List<string>();
        private List<string> multipleSelectFolderName = new List<string>();
        private List<string> selectFolderName = new List<string>();
        private List<string> selectFileNameList = new List<string>();
        private byte clickCount = 0xff;
        private Panel folderPanel = new Panel();
        private string folderName = "";
        private string folderSelectName = "";
        private string filepath = "";
        private int moveIndex = 1;
        private Panel slectPanel = new Panel();
        /// <summary>
        /// Selects the file category to redraw: 0 for pictures, 1 for videos, 2 for documents. The
        /// starting value 0xff matches none of these, so a resize does not rebuild the file area
        /// until a category has been chosen.
        /// </summary>
        private byte selectFileType = 0xff;
        private Color titleClickBackColor = Color.FromArgb(0x27, 0x3f, 0x71);
        public List<PassWordLibInfo> searchItem = new List<PassWordLibInfo>();
        private TextBox m_tb = new TextBox();
        private string sourceFilePath = "";
        private List<string> sourceFilePathList = new List<string>();
        private string cutFolderName = "";

        /// <summary>
        /// Private so that Instance is the only way to create the form. Every step here depends on
        /// the designer-created controls, so InitializeComponent must run first.
        /// </summary>
        private MainFunction()
        {
            this.InitializeComponent();
            // User painting, painting only in WM_PAINT and optimized double buffering together
            // make the form draw into an off-screen buffer, which avoids flicker while it is
            // resized or repainted.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // The resize handler is attached before glassBack and the other controls are set up. A
            // resize raised during construction would therefore run against partly configured
            // controls.
            base.SizeChanged += new EventHandler(this.MainFunction_SizeChanged);
            this.MyPicImageList.ImageSize = new Size(0x23, 0x23);
            this.MyVideoImageList.ImageSize = new Size(0x23, 0x23);
            this.MyDocImageList.ImageSize = new Size(0x23, 0x23);
            this.addToFav.Text = Resources.AddToFavorite;
            this.CopyAccount1.Text = Resources.CopyAccount;
            // The custom sorter and the shared Sort.ListView_ColumnClick handler together let a
            // column header click re-sort the account list.
            this.infoList.ListViewItemSorter = new ListViewColumnSorter();
            this.infoList.ColumnClick += new ColumnClickEventHandler(Sort.ListView_ColumnClick);
            this.Controls.Add(this.lockSoftware);
            this.lockSoftware.BringToFront();
            this.searchContent.KeyUp += new KeyEventHandler(this.toolStripTextBox1_KeyUp);
            this.currentDevice.BackColor = Color.FromArgb(0xee, 0xee, 0xee);
            // This location is overwritten further down, and grayPic ends up at (0, 0).
            this.grayPic.Location = new Point(3, 0);
            this.currentDevice.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.currentDevice.Location = new Point(300, 0x40);
            this.currentDevice.Name = "label2";
            this.currentDevice.Size = new Size(400, 0x15);
            this.currentDevice.TabIndex = 0x10;
            // The label reads "current device:" followed by whatever name DeviceManager reports
            // when the form is built. It is not refreshed here when the device changes.
            this.currentDevice.Text = "当前设备：" + DeviceManager.Instance().GetConnectedDeviceName();
            this.currentDevice.Anchor = AnchorStyles.Top;
            this.currentDevice.TextAlign = ContentAlignment.MiddleCenter;
            this.openIcon.BackColor = Color.Transparent;
            this.openIcon.Location = new Point(0x1b0, 0x5f);
            this.openIcon.Name = "openIcon";
            this.openIcon.Size = new Size(0x88, 0x88);
            this.openIcon.TabIndex = 0x10;
            this.openIcon.TabStop = false;
            this.openIcon.Image = Resources.company_logo;
            this.openIcon.Anchor = AnchorStyles.Top;
            this.grayPic.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.grayPic.BackColor = Color.FromArgb(0xee, 0xee, 0xee);
            this.grayPic.Location = new Point(0, 0);
            this.grayPic.Name = "grayPic";
            this.grayPic.Size = new Size(0x3e8, 0x71);
            this.grayPic.TabIndex = 8;
            this.grayPic.TabStop = false;
            // Pressing on the gray header strip goes to the same handler as the lockSoftware
            // header.
            this.grayPic.MouseDown += new MouseEventHandler(this.lockSoftware_MouseDown);
            this.LOCK.ForeColor = FormConstUtil.foreColor;
            this.LOCK.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.LOCK.Location = new Point(0x35, 0x29);
            this.LOCK.Size = new Size(0x6b, 0x29);
            this.LOCK.Name = "button3";
            this.LOCK.TabIndex = 0x11;
            // Label text meaning "lock screen". LOCK_Click handles the click, and the custom paint
            // and hover handlers draw its look.
            this.LOCK.Text = "锁屏";
            this.LOCK.Click += new EventHandler(this.LOCK_Click);
            this.LOCK.BackColor = FormConstUtil.gray;
            this.LOCK.TextAlign = ContentAlignment.MiddleCenter;
            this.LOCK.Image = Resources.lock_screen;
            this.LOCK.Paint += new PaintEventHandler(this.LOCK_Paint);
            this.LOCK.MouseMove += new MouseEventHandler(this.LOCK_MouseMove);
            this.LOCK.MouseLeave += new EventHandler(this.LOCK_MouseLeave);
            // Some properties of the loading spinner are assigned twice. The later assignments
            // win, so it draws 8 spokes 6 pixels thick between radii 15 and 18. It stays hidden
            // and inactive until other code turns it on.
            this.loadingCircle2 = new LoadingCircle();
            this.loadingCircle2.Active = false;
            this.loadingCircle2.Color = Color.FromArgb(0x37, 0x57, 0x98);
            this.loadingCircle2.InnerCircleRadius = 8;
            this.loadingCircle2.Location = new Point(0x1b6, 0xf2);
            this.loadingCircle2.Name = "loadingCircle2";
            this.loadingCircle2.NumberSpoke = 0x18;
            this.loadingCircle2.OuterCircleRadius = 9;
            this.loadingCircle2.RotationSpeed = 100;
            this.loadingCircle2.Size = new Size(60, 0x38);
            this.loadingCircle2.SpokeThickness = 4;
            this.loadingCircle2.StylePreset = LoadingCircle.StylePresets.IE7;
            this.loadingCircle2.TabIndex = 0x11;
            this.loadingCircle2.Text = "loadingCircle2";
            this.loadingCircle2.Visible = false;
            this.loadingCircle2.NumberSpoke = 8;
            this.loadingCircle2.SpokeThickness = 6;
            this.loadingCircle2.InnerCircleRadius = 15;
            this.loadingCircle2.OuterCircleRadius = 18;
            this.switchDevice.Anchor = AnchorStyles.Top;
            this.switchDevice.Font = new Font("微软雅黑", 10f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.switchDevice.Image = Resources.switch_device;
            this.switchDevice.ImageAlign = ContentAlignment.MiddleLeft;
            this.switchDevice.LinkBehavior = LinkBehavior.NeverUnderline;
            this.switchDevice.Location = new Point(450, 0x1d4);
            this.switchDevice.Name = "label5";
            this.switchDevice.Size = new Size(100, 0x19);
            this.switchDevice.TabIndex = 80;
            // Text meaning "switch to a new device". switchDevice_Click handles the click.
            this.switchDevice.Text = "切换新设备";
            this.switchDevice.ActiveLinkColor = FormConstUtil.inBlue;
            this.switchDevice.LinkColor = Color.Black;
            this.switchDevice.MouseMove += new MouseEventHandler(this.switchDevice_MouseMove);
            this.switchDevice.MouseLeave += new EventHandler(this.switchDevice_MouseLeave);
            this.switchDevice.Click += new EventHandler(this.switchDevice_Click);
            this.switchDevice.TextAlign = ContentAlignment.MiddleRight;
            // An alpha of 0x7d, which is 125 out of 255, makes the overlay roughly half
            // transparent.
            this.glassBack.Alpha = 0x7d;
            this.glassBack.BackColor = FormConstUtil.glassCoverColor;
            this.glassBack.Location = new Point(0, 0);
            this.glassBack.Name = "loadingPanel1";
            // Sized from the form's current size. Later changes are picked up by
            // MainFunction_SizeChanged.
            this.glassBack.Size = new Size(base.Width, base.Height);
            this.glassBack.TabIndex = 6;
            this.glassBack.Text = "loadingPanel1";
            this.glassBack.TransparentBG = true;
            this.glassBack.Visible = false;
            // The spinner is added before glassBack and then brought to the front, so it draws
            // above the overlay when both are shown.
            this.Controls.Add(this.loadingCircle2);
            this.Controls.Add(this.glassBack);
            this.loadingCircle2.BringToFront();
            // The device label, lock button, logo, switch link and window buttons are moved into
            // the lockSoftware header, so they are positioned relative to it and not to the form.
            this.lockSoftware.Controls.Add(this.currentDevice);
            this.lockSoftware.Controls.Add(this.LOCK);
            this.lockSoftware.Controls.Add(this.openIcon);
            this.lockSoftware.Controls.Add(this.switchDevice);
            this.lockSoftware.Controls.Add(this.minPic);
            this.lockSoftware.Controls.Add(this.maxPic);
            this.lockSoftware.Controls.Add(this.closePic);
            this.ulockTips.BackColor = Color.FromArgb(0x37, 0x57, 0x98);
            this.Controls.Add(this.folderContainer);
            this.Controls.Add(this.lockSoftware);
            this.folderContainer.Click += new EventHandler(this.folderContainer_Click);
            this.folderContainer.MouseDown += new MouseEventHandler(this.folderContainer_MouseDown);
            this.Controls.Add(this.folderContainer);
            // DragEnter and DragDrop handlers let files be dropped onto the file area.
            this.folderContainer.DragDrop += new DragEventHandler(this.folderContainer_DragDrop);
            this.folderContainer.DragEnter += new DragEventHandler(this.folderContainer_DragEnter);
            Util.ControlTrans(this.grayPic, null);
            Util.ControlTrans(this.openIcon, Resources.company_logo);
            this.infoList.MouseDown += new MouseEventHandler(this.infoList_MouseDown);
            this.infoList.Click += new EventHandler(this.infoList_Click);
            this.infoList.ItemCheck += new ItemCheckEventHandler(this.infoList_ItemCheck);
            // The six copy and show-password buttons share one pair of hover handlers. Changing
            // copyUrl_MouseMove or copyUrl_MouseLeave changes the hover look of all six.
            this.copyUrl.MouseMove += new MouseEventHandler(this.copyUrl_MouseMove);
            this.copyUrl.MouseLeave += new EventHandler(this.copyUrl_MouseLeave);
            this.copyUsername.MouseMove += new MouseEventHandler(this.copyUrl_MouseMove);
            this.copyUsername.MouseLeave += new EventHandler(this.copyUrl_MouseLeave);
            this.copyInfo.MouseMove += new MouseEventHandler(this.copyUrl_MouseMove);
            this.copyInfo.MouseLeave += new EventHandler(this.copyUrl_MouseLeave);
            this.copyPassword.MouseMove += new MouseEventHandler(this.copyUrl_MouseMove);
            this.copyPassword.MouseLeave += new EventHandler(this.copyUrl_MouseLeave);
            this.plainText.MouseMove += new MouseEventHandler(this.copyUrl_MouseMove);
            this.plainText.MouseLeave += new EventHandler(this.copyUrl_MouseLeave);
            this.infoPlain.MouseMove += new MouseEventHandler(this.copyUrl_MouseMove);
            this.infoPlain.MouseLeave += new EventHandler(this.copyUrl_MouseLeave);
            this.toolTip1.SetToolTip(this.delete, Resources.Delete);
            this.toolTip1.SetToolTip(this.edit, Resources.Edit);
            // Tooltip texts mean favorite, second verification, copy URL, copy account, copy
            // password, copy info and show password.
            this.toolTip1.SetToolTip(this.favoritesSwitch, "收藏");
            this.toolTip1.SetToolTip(this.verifyAgainSwitch, "二次验证");
            this.toolTip1.SetToolTip(this.copyUrl, "复制网址到剪切板");
            this.toolTip1.SetToolTip(this.copyUsername, "复制账号到剪切板");
            this.toolTip1.SetToolTip(this.copyPassword, "复制密码到剪切板");
            this.toolTip1.SetToolTip(this.copyInfo, "复制信息到剪切板");
            this.toolTip1.SetToolTip(this.plainText, "显示密码");
            this.toolTip1.SetToolTip(this.infoPlain, "显示密码");
            this.toolTip1.Active = true;
            this.folderContainer.PreviewKeyDown += new PreviewKeyDownEventHandler(this.folderContainer_PreviewKeyDown);
            this.lockForm.MouseMove += new MouseEventHandler(this.lockForm_MouseMove);
            this.lockForm.MouseLeave += new EventHandler(this.lockForm_MouseLeave);
            // The add and setting buttons reuse lockForm's hover handlers, so the three toolbar
            // buttons highlight the same way.
            this.add.MouseMove += new MouseEventHandler(this.lockForm_MouseMove);
            this.add.MouseLeave += new EventHandler(this.lockForm_MouseLeave);
            this.setting.MouseMove += new MouseEventHandler(this.lockForm_MouseMove);
            this.setting.MouseLeave += new EventHandler(this.lockForm_MouseLeave);
            this.showPanel.Paint += new PaintEventHandler(this.showPanel_Paint);
            this.lockForm.Paint += new PaintEventHandler(this.lockForm_Paint);
            this.add.Paint += new PaintEventHandler(this.add_Paint);
            this.setting.Paint += new PaintEventHandler(this.setting_Paint);
            // Both context menus share one Closed handler and one custom renderer.
            this.contextMenuStrip6.Closed += new ToolStripDropDownClosedEventHandler(this.contextMenuStrip6_Closed);
            this.contextMenuStrip7.Closed += new ToolStripDropDownClosedEventHandler(this.contextMenuStrip6_Closed);
            this.contextMenuStrip6.Renderer = new MyMenuRender();
            this.contextMenuStrip7.Renderer = new MyMenuRender();
            // Minimize, maximize and close share hover handlers, as do edit and delete further
            // down.
            this.minPic.MouseMove += new MouseEventHandler(this.formMinMaxClose_MouseMove);
            this.minPic.MouseLeave += new EventHandler(this.formMinMaxClose_MouseLeave);
            this.maxPic.MouseMove += new MouseEventHandler(this.formMinMaxClose_MouseMove);
            this.maxPic.MouseLeave += new EventHandler(this.formMinMaxClose_MouseLeave);
            this.closePic.MouseMove += new MouseEventHandler(this.formMinMaxClose_MouseMove);
            this.closePic.MouseLeave += new EventHandler(this.formMinMaxClose_MouseLeave);
            // Column widths are 300 and 400 pixels; the headers mean "app name" and "type".
            this.infoList.Columns.Add("应用名", 300, HorizontalAlignment.Left);
            this.infoList.Columns.Add("类型", 400, HorizontalAlignment.Left);
            this.edit.MouseMove += new MouseEventHandler(this.lowbarItem_MouseMove);
            this.edit.MouseLeave += new EventHandler(this.lowbarItem_MouseLeave);
            this.delete.MouseMove += new MouseEventHandler(this.lowbarItem_MouseMove);
            this.delete.MouseLeave += new EventHandler(this.lowbarItem_MouseLeave);
            this.infoList.isDrawLine = true;
            // Built by plain concatenation, so the path ends with a backslash and callers can
            // append a file name directly.
            this.safeBoxBackupPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\NoPass\Backups\";
            // The lists were just created empty, so each of these checks passes at construction.
            // They only stop a second fill of a list that already has items.
            if (this.emails.Count == 0)
            {
                string[] separator = new string[] { "\n" };
                // Each embedded resource holds one JSON object per line. RemoveEmptyEntries drops
                // blank lines, and each remaining line becomes one WebItem. The shared collection
                // field is overwritten by each category in turn.
                this.collection = Resources.email.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in this.collection)
                {
                    WebItem item = JsonConvert<WebItem>.JsonToObject(str);
                    this.emails.Add(item);
                }
            }
            if (this.entertainment.Count == 0)
            {
                string[] strArray2 = new string[] { "\n" };
                this.collection = Resources.entertainment.Split(strArray2, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str2 in this.collection)
                {
                    WebItem item2 = JsonConvert<WebItem>.JsonToObject(str2);
                    this.entertainment.Add(item2);
                }
            }
            if (this.forum.Count == 0)
            {
                string[] strArray4 = new string[] { "\n" };
                this.collection = Resources.forum.Split(strArray4, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str3 in this.collection)
                {
                    WebItem item3 = JsonConvert<WebItem>.JsonToObject(str3);
                    this.forum.Add(item3);
                }
            }
            if (this.shopping.Count == 0)
            {
                string[] strArray6 = new string[] { "\n" };
                this.collection = Resources.shopping.Split(strArray6, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str4 in this.collection)
                {
                    WebItem item4 = JsonConvert<WebItem>.JsonToObject(str4);
                    this.shopping.Add(item4);
                }
            }
            if (this.social.Count == 0)
            {
                string[] strArray8 = new string[] { "\n" };
                this.collection = Resources.social.Split(strArray8, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str5 in this.collection)
                {
                    WebItem item5 = JsonConvert<WebItem>.JsonToObject(str5);
                    this.social.Add(item5);
                }
            }
            if (this.tools.Count == 0)
            {
                string[] strArray10 = new string[] { "\n" };
                this.collection = Resources.tools.Split(strArray10, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str6 in this.collection)
                {
                    WebItem item6 = JsonConvert<WebItem>.JsonToObject(str6);
                    this.tools.Add(item6);
                }
            }
        }

        /// <summary>
        /// Draws a 1-pixel red circle inside a 137 by 137 square whose corner is at the control's
        /// origin.
        /// </summary>
        private void openIcon_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle rect = new Rectangle();
            rect.Width = 0x89;
            rect.Height = 0x89;
            graphics.DrawEllipse(new Pen(new SolidBrush(Color.Red), 1f), rect);
        }

        /// <summary>
        /// Lazily creates the single form on first call. Every later call returns that same object,
        /// so its state persists between uses.
        /// </summary>
        public static MainFunction Instance()
        {
            if (instance == null)
            {
                instance = new MainFunction();
            }
            return instance;
        }

        /// <summary>
        /// mIsAuthed is cleared by Reload. IsAuthed only reports it and never changes it.
        /// </summary>
        private void SetIsAuthed(bool authed)
        {
            this.mIsAuthed = authed;
        }

        public bool IsAuthed()
        {
            return this.mIsAuthed;
        }

        /// <summary>
        /// Panel widths and heights grow or shrink one-for-one with the form size beyond a 1000 by
        /// 655 baseline. For example, a 1200 by 755 form makes searchPanel 365 + 200 = 565 wide and
        /// folderContainer 790 + 200 = 990 wide and 576 + 100 = 676 tall.
        /// </summary>
        private void MainFunction_SizeChanged(object sender, EventArgs e)
        {
            this.glassBack.Size = new Size(base.Width, base.Height);
            this.searchPanel.Size = new Size(0x16d + (base.Width - 0x3e8), this.searchPanel.Height);
            this.infoList.Size = new Size(0x315 + (base.Width - 0x3e8), this.infoList.Height);
            this.showPanel.Size = new Size(0x31e + (base.Width - 0x3e8), this.showPanel.Height);
            this.pictureBox4.Size = new Size(0x31e + (base.Width - 0x3e8), this.pictureBox4.Height);
            this.searchContent.Size = new Size(0x134 + (base.Width - 0x3e8), this.searchContent.Height);
            // p1 to p4 are kept at a fixed 1 by 30 whatever the form size.
            this.p1.Size = new Size(1, 30);
            this.p2.Size = new Size(1, 30);
            this.p3.Size = new Size(1, 30);
            this.p4.Size = new Size(1, 30);
            this.folderContainerTitle.Size = new Size(0x315 + (base.Width - 0x3e8), this.folderContainerTitle.Height);
            this.folderContainer.Size = new Size(0x316 + (base.Width - 0x3e8), 0x240 + (base.Height - 0x28f));
            // Rebuilding is skipped while minimized. A minimized form reports tiny sizes that
            // would give negative widths and a wasted rebuild.
            if (base.WindowState != FormWindowState.Minimized)
            {
                // isBigPicSelect picks the icon view (AddDir and AddItemsToEncFileContainer).
                // Otherwise the list view (folderItems and fileItems) is used, which first
                // recomputes itemSize from the new width.
                if (this.isBigPicSelect)
                {
                    // Clearing removes every child, including the title bar. The title is added
                    // back before the items, so it stays first in the container.
                    this.folderContainer.Controls.Clear();
                    this.folderContainer.Controls.Add(this.folderContainerTitle);
                    // Only categories 0, 1 and 2 trigger a rebuild. Any other value, including the
                    // starting 0xff, leaves the container holding just the title.
                    if (this.selectFileType == 0)
                    {
                        this.getPicDir();
                        this.AddDir(this.picChildDir);
                        this.AddItemsToEncFileContainer(this.mypicname, this.MyPicImageList);
                    }
                    else if (this.selectFileType == 1)
                    {
                        this.getVideoDir();
                        this.AddDir(this.videoChildDir);
                        this.AddItemsToEncFileContainer(this.myvideoname, this.MyVideoImageList);
                    }
                    else if (this.selectFileType == 2)
                    {
                        this.getDocDir();
                        this.AddDir(this.docChildDir);
                        this.AddItemsToEncFileContainer(this.mydocname, this.MyDocImageList);
                    }
                }
                else
                {
                    // With a width of 1000 this gives the default 500, and a 1100-wide form gives
                    // 600.
                    this.itemSize = 500 + (base.Width - 0x3e8);
                    this.folderContainer.Controls.Clear();
                    this.folderContainer.Controls.Add(this.folderContainerTitle);
                    if (this.selectFileType == 0)
                    {
                        this.getPicDir();
                        this.folderItems(this.picChildDir);
                        this.fileItems(this.myPic, this.MyPicImageList);
                    }
                    else if (this.selectFileType == 1)
                    {
                        this.getVideoDir();
                        this.folderItems(this.videoChildDir);
                        this.fileItems(this.myVideo, this.MyVideoImageList);
                    }
                    else if (this.selectFileType == 2)
                    {
                        this.getDocDir();
                        this.folderItems(this.docChildDir);
                        this.fileItems(this.myDoc, this.MyDocImageList);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the form back in its unauthenticated starting state and restarts device handling.
        /// It must run before the form can react to device or transfer events, since it registers
        /// the form with both controllers.
        /// </summary>
        public void Reload()
        {
            // Clears cached account and URL entries, so nothing from an earlier session stays
            // visible until the device sends data again.
            this.UserInfo.Clear();
            this.URLInfo.Clear();
            this.SetIsAuthed(false);
            // The form registers as an observer with both controllers on every Reload call.
            ComController.Instance().AddObserver(this);
            TransController.Instance().AddObserver(this);
            // With a device already connected, the connection icons are set and fingerprint
            // authentication is requested right away. Without one, a scan starts, and the
            // connection is expected to come back through the observer callbacks.
            if (ComController.Instance().IsDevConnected())
            {
                this.isBledisable = true;
                this.mBleState.Image = Resources.connect;
                this.connectState.Image = Resources.connect;
                TransController.Instance().RequestAuthFp();
            }
            else
            {
                this.isBledisable = false;
                ComController.Instance().StartScan();
            }
        }

        /// <summary>
        /// When minimized, the window is hidden and removed from the taskbar, leaving only the tray
        /// icon visible.
        /// </summary>
        private void Form_main_SizeChanged(object sender, EventArgs e)
        {
            if (base.WindowState == FormWindowState.Minimized)
            {
                this.notifyIcon1.Visible = true;
                base.Hide();
                this.ShowInTaskbar = false;
            }
        }
    }
}
